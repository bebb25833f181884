// Part of the device stand-in (a network multifunction printer): one of its SOAP services, the
// application platform (port 8080) or the sheet extension (port 9090), answering the program's
// SOAP 1.1 requests over HTTP from the Device it is given. Requests are answered one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace DeviceStandIn
{
    public class SoapService
    {
        public const int ApplicationPlatformPort = 8080;
        public const int SheetExtensionPort = 9090;
        public static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        public static readonly XNamespace Namespace = "urn:sellelor:device";

        // What GetWorkflowList tells of each workflow.
        private static readonly string[] Listed = { "WorkflowNumber", "WorkflowName", "OwnerName", "PublicityData", "AccessPermissionData", "SharePassword" };

        private readonly Device device;
        private readonly string name;
        private readonly HttpListener listener = new HttpListener();
        // Open sessions: session id -> user.
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

        /// <summary>
        /// name is what GetServiceInformation tells: "application-platform" or "sheet-extension".
        /// </summary>
        public SoapService(IPAddress address, int port, string name, Device device)
        {
            this.device = device;
            this.name = name;
            // Only plain HTTP is served, so SoapServiceClient, which posts https for a device
            // whose CommunicationMethod is SSL, gets no SOAP answer from this listener.
            listener.Prefixes.Add("http://" + address + ":" + port + "/");
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("SOAP " + name + ": " + e.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            XElement reply;
            try
            {
                XElement envelope = XElement.Load(context.Request.InputStream);
                XElement request = envelope.Element(Soap + "Body").Elements().First();
                XElement header = envelope.Element(Soap + "Header");
                string session = header == null ? null : (string)header.Element(Namespace + "SessionId");
                lock (device)
                {
                    reply = new XElement(Namespace + request.Name.LocalName + "Response", Operation(request, session));
                }
                context.Response.StatusCode = 200;
            }
            catch (Exception e)
            {
                // A refusal carries the device's result code; anything else is a bad request.
                reply = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"),
                                     new XElement("faultstring", e is Refusal ? e.Message : "BAD_REQUEST_ERROR"));
                context.Response.StatusCode = 500;
            }
            XElement answer = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName),
                                           new XElement(Soap + "Body", reply));
            byte[] body = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            using (Stream output = context.Response.OutputStream)
            {
                output.Write(body, 0, body.Length);
            }
        }

        private object Operation(XElement request, string session)
        {
            switch (request.Name.LocalName)
            {
                case "GetServiceInformation":
                    return Value("ServiceName", name);
                case "GetAuthStatus":
                    return Value("AuthStatus", device.Authentication);
                case "InitProc":
                    return Value("SessionId", LogIn((string)request.Element(Namespace + "UserName"), (string)request.Element(Namespace + "Password")));
            }

            string user;
            if (session == null || !sessions.TryGetValue(session, out user))
            {
                user = null;
                if (device.Authentication != "OFF")
                    throw new Refusal("NOT_AUTHENTICATED_ERROR");
            }
            int number = (int?)request.Element(Namespace + "WorkflowNumber") ?? 0;
            switch (request.Name.LocalName)
            {
                case "Logout":
                    if (session != null)
                        sessions.Remove(session);
                    return null;
                case "GetUserInfomation":
                    // While authentication is off everyone has the administrator's rights.
                    return Value("AccessLevel", user == null ? "ADMIN" : Account(user).ElementAtOrDefault(1) ?? "ADMIN");
                case "GetWorkflowCount":
                    return Value("Count", device.Workflows.Count);
                case "GetWorkflowList":
                    return device.Workflows.Values.Select(w => new XElement(w.Name, w.Elements().Where(e => Listed.Contains(e.Name.LocalName)))).ToList();
                case "GetWorkflow":
                    XElement workflow = Workflow(number);
                    string password = (string)workflow.Element(Namespace + "SharePassword") ?? "";
                    if (password.Length > 0 && (string)request.Element(Namespace + "SharePassword") != password)
                        throw new Refusal("INVALID_PASSWORD_ERROR");
                    return workflow;
                case "AddWorkflow":
                    if (device.Workflows.Count >= device.WorkflowMax)
                        throw new Refusal("LIST_FULL_ERROR");
                    return Value("WorkflowNumber", device.AddWorkflow(new XElement(request.Element(Namespace + "WorkflowSettingsValue"))));
                case "DeleteWorkflow":
                    Workflow(number);
                    device.Workflows.Remove(number);
                    return null;
                default:
                    throw new Refusal("UNKNOWN_OPERATION_ERROR");
            }
        }

        /// <summary>
        /// Checks an account as the device does and opens a session for it.
        /// </summary>
        private string LogIn(string user, string password)
        {
            string[] account = Account(user);
            if (account == null)
                throw new Refusal("INVALID_USERID_ERROR");
            string state = account.ElementAtOrDefault(2) ?? "NORMAL";
            if (state == "LOCKED_OUT")
                throw new Refusal("LOCKED_OUT_ERROR");
            if ((account.ElementAtOrDefault(0) ?? "") != password)
                throw new Refusal("INVALID_PASSWORD_ERROR");
            if (state == "PASSWORD_POLICY")
                throw new Refusal("PASSWORD_POLICY_ERROR");
            if (state == "PASSWORD_EXPIRED")
                throw new Refusal("PASSWORD_EXPIRED_ERROR");
            string session = Guid.NewGuid().ToString("N");
            sessions[session] = user;
            return session;
        }

        /// <summary>password, level, state of the account; null when there is none.</summary>
        private string[] Account(string user)
        {
            string account;
            if (user == null || !device.Accounts.TryGetValue(user, out account))
                return null;
            return account.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private XElement Workflow(int number)
        {
            XElement workflow;
            if (!device.Workflows.TryGetValue(number, out workflow))
                throw new Refusal("WORKFLOW_NOT_FOUND_ERROR");
            return workflow;
        }

        private static XElement Value(string name, object value)
        {
            return new XElement(Namespace + name, value);
        }

        /// <summary>A request the device refuses; the message is its result code.</summary>
        private class Refusal : Exception
        {
            public Refusal(string resultCode)
                : base(resultCode)
            {
            }
        }
    }
}
