/*
 * Talks SOAP to one service on a device. Each public method turns its arguments into
 * ServiceNamespace elements, Call wraps them in an envelope and POSTs it, and Answer hands back
 * the operation's Response element, from which the method reads its result. Transport failures,
 * bodies that are not SOAP envelopes and device Faults all reach the caller as a
 * SoapControllerException; only Logout and GetWorkflowCount turn that into a return value. The one
 * piece of shared state is sessionId: InitProc sets it, every later call carries it in the header,
 * and Logout clears it, so InitProc comes first wherever the device wants a session. Subclasses
 * fix the port and the expected service name through the protected constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using log4net;
using SELLELOR.Controller.SoapController.Exceptions;
using SELLELOR.Controller.SoapController.ValueObject;
using SELLELOR.Data.DeviceInfoData.ValueObject;

namespace SELLELOR.Controller.SoapController
{
    /// <summary>
    /// The SOAP 1.1 client the device's two services share. Each method is posted as the
    /// operation of its own name to http://device:port/ (https when the device's
    /// CommunicationMethod is SSL), with the session InitProc opened in the header; the answer is
    /// the operation's name plus "Response", or a Fault whose faultstring is the device's result
    /// code. A workflow travels as a WorkflowSettingsValue element holding an element for each
    /// property and field that has a value (a list as Item elements, an enum by its name).
    /// </summary>
    public abstract class SoapServiceClient : ISoapContoller
    {
        public static readonly XNamespace SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// Every operation, argument and answer element is qualified with this namespace, and the
        /// SOAPAction header is built from it. An answer in any other namespace is not found by
        /// Answer and ends as a communication error.
        /// </summary>
        public static readonly XNamespace ServiceNamespace = "urn:sellelor:device";
        /// <summary>
        /// Milliseconds, set as request.Timeout in Call: 10000 gives ten seconds each for
        /// GetRequestStream and GetResponse before they fail with a WebException that carries no
        /// response.
        /// </summary>
        private const int Timeout = 10000;
        private static readonly ILog logger = LogManager.GetLogger("SELLELOR.log");

        private readonly DeviceSettingsValue settings;
        private readonly string serviceName;
        private readonly string url;
        /// <summary>
        /// Null while no session is open, and then Call sends no Header at all; InitProc sets it
        /// from the device's answer and Logout clears it.
        /// </summary>
        private string sessionId;

        protected SoapServiceClient(DeviceSettingsValue settings, int port, string serviceName)
        {
            this.settings = settings;
            this.serviceName = serviceName;
            string host = settings.IPAddress;
            if (host.Contains(":") && !host.StartsWith("["))
                host = "[" + host + "]";
            string scheme = settings.CommunicationMethod == DeviceSettingsValue.COMMUNICATION_METHOD.SSL ? "https" : "http";
            url = scheme + "://" + host + ":" + port + "/";
        }

        /// <summary>
        /// A refused login throws SoapControllerException with the device's result code, and an
        /// answer without SessionId stores null and returns false. When a session is already open,
        /// this call still carries the old id in its header, and the new id replaces it.
        /// </summary>
        public bool InitProc()
        {
            XElement answer = Call("InitProc", Element("UserName", settings.CommunicationData.strUserName),
                                   Element("Password", settings.CommunicationData.strPassword));
            sessionId = (string)answer.Element(ServiceNamespace + "SessionId");
            return sessionId != null;
        }

        /// <summary>
        /// Returns false without calling the device when no session is open. The finally clears
        /// sessionId whether the call succeeds or throws, so after any Logout the next calls go
        /// without a session header; only a SoapControllerException becomes false, any other
        /// exception still propagates.
        /// </summary>
        public bool Logout()
        {
            if (sessionId == null)
                return false;
            try
            {
                Call("Logout");
                return true;
            }
            catch (SoapControllerException ex)
            {
                logger.Error("SoapServiceClient : Logout() : " + ex.Message);
                return false;
            }
            finally
            {
                sessionId = null;
            }
        }

        /// <summary>
        /// AccessLevel is parsed ignoring case. A missing element reaches Enum.Parse as null and
        /// throws ArgumentNullException, an unknown name throws ArgumentException, so the method
        /// returns true or throws, never false.
        /// </summary>
        public bool GetUserInfomation(ref UserInformation userInformation)
        {
            string level = (string)Call("GetUserInfomation").Element(ServiceNamespace + "AccessLevel");
            userInformation.accessLevel = (AccessLevel)Enum.Parse(typeof(AccessLevel), level, true);
            return true;
        }

        /// <summary>
        /// Unlike GetUserInfomation, this parse is case-sensitive: the status must match the enum
        /// member's name exactly.
        /// </summary>
        public bool GetAuthStatus(ref AuthenticationStatus authenticationStatus)
        {
            string status = (string)Call("GetAuthStatus").Element(ServiceNamespace + "AuthStatus");
            authenticationStatus = (AuthenticationStatus)Enum.Parse(typeof(AuthenticationStatus), status);
            return true;
        }

        /// <summary>
        /// Device and transport errors give -1. An answer lacking Count is not caught and throws
        /// from the int conversion instead.
        /// </summary>
        public int GetWorkflowCount()
        {
            try
            {
                return (int)Call("GetWorkflowCount").Element(ServiceNamespace + "Count");
            }
            catch (SoapControllerException ex)
            {
                logger.Error("SoapServiceClient : GetWorkflowCount() : " + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Confirms that the port hosts the service this subclass was built for. The name must
        /// equal serviceName exactly (ordinal), and a missing ServiceName compares as null and also
        /// throws with result code SERVICE_NOT_FOUND.
        /// </summary>
        public string GetServiceInformation()
        {
            string name = (string)Call("GetServiceInformation").Element(ServiceNamespace + "ServiceName");
            if (name != serviceName)
                throw new SoapControllerException("SERVICE_NOT_FOUND", url + " runs " + name + ", not " + serviceName);
            return name;
        }

        /// <summary>
        /// Each WorkflowSettingsValue child of the answer becomes one entry, in document order;
        /// other children are skipped, and an answer with none gives an empty list.
        /// </summary>
        public List<WorkflowSettingsValue> GetWorkflowList()
        {
            List<WorkflowSettingsValue> workflows = new List<WorkflowSettingsValue>();
            foreach (XElement workflow in Call("GetWorkflowList").Elements(ServiceNamespace + "WorkflowSettingsValue"))
                workflows.Add((WorkflowSettingsValue)FromXml(workflow, typeof(WorkflowSettingsValue)));
            return workflows;
        }

        public WorkflowSettingsValue GetWorkflow(int workflowNumber, string sharePassword)
        {
            XElement answer = Call("GetWorkflow", Element("WorkflowNumber", workflowNumber), Element("SharePassword", sharePassword));
            return (WorkflowSettingsValue)FromXml(answer.Element(ServiceNamespace + "WorkflowSettingsValue"), typeof(WorkflowSettingsValue));
        }

        /// <summary>
        /// The workflow goes through ToXml, which calls GetType on it, so it must not be null; the
        /// result is the number the device assigned.
        /// </summary>
        public int AddWorkflow(WorkflowSettingsValue workflow)
        {
            return (int)Call("AddWorkflow", ToXml("WorkflowSettingsValue", workflow)).Element(ServiceNamespace + "WorkflowNumber");
        }

        /// <summary>
        /// Returns true or throws: any device refusal arrives from Call as SoapControllerException.
        /// </summary>
        public bool DeleteWorkflow(int workflowNumber)
        {
            Call("DeleteWorkflow", Element("WorkflowNumber", workflowNumber));
            return true;
        }

        /// <summary>
        /// A null value gives an empty element. An object[] such as Call's arguments adds each item
        /// as content, so an operation with no arguments is sent as an empty element.
        /// </summary>
        private static XElement Element(string name, object value)
        {
            return new XElement(ServiceNamespace + name, value);
        }

        private XElement Call(string operation, params object[] arguments)
        {
            // The Header appears only while a session is open, because XElement drops null
            // content. After InitProc, GetWorkflowCount sends Envelope/Header/SessionId followed
            // by Envelope/Body/GetWorkflowCount.
            XElement envelope = new XElement(SoapNamespace + "Envelope",
                sessionId == null ? null : new XElement(SoapNamespace + "Header", Element("SessionId", sessionId)),
                new XElement(SoapNamespace + "Body", Element(operation, arguments)));
            byte[] body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            try
            {
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                // The quoted SOAPAction is the namespace, '#' and the operation: GetWorkflow gives
                // "urn:sellelor:device#GetWorkflow" with the quotes.
                request.Headers.Add("SOAPAction", "\"" + ServiceNamespace.NamespaceName + "#" + operation + "\"");
                request.Timeout = Timeout;
                // The device is reached directly on the local network, never through a proxy.
                request.Proxy = null;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                using (WebResponse response = request.GetResponse())
                {
                    return Answer(response, operation);
                }
            }
            catch (WebException ex)
            {
                // A WebException with a response means the device answered with an error status,
                // and SOAP faults come back that way (HTTP 500). That body goes through Answer
                // like a success, becoming a SoapControllerException with the fault's code, or
                // COMMUNICATION_ERROR when it is no SOAP envelope.
                if (ex.Response == null)
                {
                    // A call cut off (a timeout, or its thread aborted) frees its connection to the device.
                    request.Abort();
                    throw new SoapControllerException(SoapControllerException.COMMUNICATION_ERROR, url + " " + operation + ": " + ex.Message);
                }
                using (ex.Response)
                {
                    return Answer(ex.Response, operation);
                }
            }
        }

        /// <summary>
        /// Checks in order: the body must parse as XML, a Fault wins over anything else, and only
        /// then must the operation's Response element exist. The faultstring is read unqualified,
        /// as SOAP 1.1 writes it, and becomes the exception's code; a Fault without one gives a
        /// null code. A root with no Body falls through to the missing-Response error.
        /// </summary>
        private XElement Answer(WebResponse response, string operation)
        {
            XElement body;
            try
            {
                body = XDocument.Load(response.GetResponseStream()).Root.Element(SoapNamespace + "Body");
            }
            catch (XmlException ex)
            {
                throw new SoapControllerException(SoapControllerException.COMMUNICATION_ERROR, url + " " + operation + ": " + ex.Message);
            }
            XElement fault = body == null ? null : body.Element(SoapNamespace + "Fault");
            if (fault != null)
                throw new SoapControllerException((string)fault.Element("faultstring"), url + " " + operation + ": " + (string)fault.Element("faultstring"));
            XElement answer = body == null ? null : body.Element(ServiceNamespace + operation + "Response");
            if (answer == null)
                throw new SoapControllerException(SoapControllerException.COMMUNICATION_ERROR, url + " gave no " + operation + "Response");
            return answer;
        }

        /// <summary>
        /// Strings, primitives and enums become text in the invariant culture, so 1.5 is written
        /// 1.5 whatever the machine's culture. For other objects, properties come before fields,
        /// and nested objects recurse the same way. A null member is left out entirely, so after
        /// FromXml that member keeps whatever the type's constructor gave it.
        /// </summary>
        private static XElement ToXml(string name, object value)
        {
            XElement element = Element(name, null);
            Type type = value.GetType();
            if (value is string || type.IsPrimitive || type.IsEnum)
            {
                element.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            else if (value is IList)
            {
                foreach (object item in (IList)value)
                {
                    if (item != null)
                        element.Add(ToXml("Item", item));
                }
            }
            else
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    object member = property.GetValue(value, null);
                    if (member != null)
                        element.Add(ToXml(property.Name, member));
                }
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object member = field.GetValue(value);
                    if (member != null)
                        element.Add(ToXml(field.Name, member));
                }
            }
            return element;
        }

        /// <summary>
        /// Rebuilds an object from ToXml's output. Enums are parsed by exact, case-sensitive name
        /// and primitives with the invariant culture; any other type is made with its parameterless
        /// constructor and filled from the child elements. Children are matched by local name,
        /// ignoring namespace, to a public property first and a field second, and a child matching
        /// neither is skipped.
        /// </summary>
        private static object FromXml(XElement element, Type type)
        {
            if (type == typeof(string))
                return element.Value;
            if (type.IsEnum)
                return Enum.Parse(type, element.Value);
            if (type.IsPrimitive)
                return Convert.ChangeType(element.Value, type, CultureInfo.InvariantCulture);
            object value = Activator.CreateInstance(type);
            foreach (XElement child in element.Elements())
            {
                PropertyInfo property = type.GetProperty(child.Name.LocalName);
                FieldInfo field = type.GetField(child.Name.LocalName);
                // A list takes every child as an entry of its first generic argument, whatever the
                // child is named. That is why this check comes before the property and field
                // matches.
                if (value is IList)
                    ((IList)value).Add(FromXml(child, type.GetGenericArguments()[0]));
                else if (property != null)
                    property.SetValue(value, FromXml(child, property.PropertyType), null);
                else if (field != null)
                    field.SetValue(value, FromXml(child, field.FieldType));
            }
            return value;
        }
    }
}
