// Part of the device stand-in (a network multifunction printer): what the device holds, read
// from a text file and changed by SET requests and by its SOAP services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Fenvevo.Core.Adaptors.Snmp;

namespace DeviceStandIn
{
    /// <summary>
    /// The device's MIB values, accounts and workflows. File lines: "oid type value" (type
    /// string, hex or int), "account user password [level [state]]" (level ADMIN or USER, state
    /// NORMAL, LOCKED_OUT, PASSWORD_POLICY or PASSWORD_EXPIRED), "community read write",
    /// "authentication OFF|LOCAL|NETWORK", "workflow-max count", "workflow owner name"; '#'
    /// starts a comment.
    /// </summary>
    public class Device
    {
        public const string LockOid = ".1.3.6.1.4.1.1347.42.24.1.6.0";

        public readonly SortedDictionary<string, SnmpValue> Mib = new SortedDictionary<string, SnmpValue>(new OidComparer());
        public readonly Dictionary<string, string> Accounts = new Dictionary<string, string>();
        public string ReadCommunity = "public";
        public string WriteCommunity = "public";
        public string Authentication = "OFF";
        public int WorkflowMax = 20;
        // The workflows by number, each the WorkflowSettingsValue element the program sent.
        public readonly SortedDictionary<int, XElement> Workflows = new SortedDictionary<int, XElement>();

        public static Device Load(string path)
        {
            return Parse(File.ReadAllLines(path));
        }

        public static Device Parse(IEnumerable<string> lines)
        {
            Device device = new Device();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] parts = line.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                string rest = parts.Length > 2 ? parts[2] : "";
                if (parts[0] == "account")
                    device.Accounts[parts[1]] = rest;
                else if (parts[0] == "community")
                {
                    device.ReadCommunity = parts[1];
                    device.WriteCommunity = rest;
                }
                else if (parts[0] == "authentication")
                    device.Authentication = parts[1];
                else if (parts[0] == "workflow-max")
                    device.WorkflowMax = int.Parse(parts[1]);
                else if (parts[0] == "workflow")
                    device.AddWorkflow(new XElement(SoapService.Namespace + "WorkflowSettingsValue",
                        new XElement(SoapService.Namespace + "WorkflowName", rest), new XElement(SoapService.Namespace + "OwnerName", parts[1])));
                else
                    device.Mib[Normalize(parts[0])] = Value(parts[1], rest);
            }
            return device;
        }

        /// <summary>
        /// Stores a workflow under the lowest free number, which it returns. A workflow with a
        /// share password is opened only with it.
        /// </summary>
        public int AddWorkflow(XElement workflow)
        {
            int number = 1;
            while (Workflows.ContainsKey(number))
                number++;
            workflow.SetElementValue(SoapService.Namespace + "WorkflowNumber", number);
            bool password = ((string)workflow.Element(SoapService.Namespace + "SharePassword") ?? "").Length > 0;
            workflow.SetElementValue(SoapService.Namespace + "AccessPermissionData", password ? "PASSWORD" : "FREE");
            Workflows[number] = workflow;
            return number;
        }

        public static string Normalize(string oid)
        {
            return "." + oid.Trim().TrimStart('.');
        }

        private static SnmpValue Value(string type, string text)
        {
            SnmpValue value = new SnmpValue();
            switch (type)
            {
                case "string":
                    value.Type = (int)SnmpWrapper.ValueType.STRING;
                    value.SetValue(Encoding.UTF8.GetBytes(text));
                    break;
                case "hex":
                    value.Type = (int)SnmpWrapper.ValueType.STRING;
                    value.SetValue(Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(i * 2, 2), 16)).ToArray());
                    break;
                case "int":
                    value.Type = (int)SnmpWrapper.ValueType.INTEGER;
                    value.SetValue(Ber.NumberContent(long.Parse(text)));
                    break;
                default:
                    throw new FormatException("Unknown value type " + type);
            }
            return value;
        }

        /// <summary>
        /// A SET of the login lock OID: a login message ([length][user][length][password], plus
        /// 0x01 for local authentication) with a listed account unlocks ("F"); with another
        /// account it is refused; any other value is stored as sent (the 15 x 'F' lock).
        /// </summary>
        public bool SetLock(byte[] message)
        {
            int userLength = message.Length > 0 ? message[0] : 0;
            if (message.Length > userLength + 1)
            {
                int passwordLength = message[userLength + 1];
                int rest = message.Length - (userLength + 2 + passwordLength);
                if (rest == 0 || (rest == 1 && message[message.Length - 1] == 0x01))
                {
                    string user = Encoding.UTF8.GetString(message, 1, userLength);
                    string password = Encoding.UTF8.GetString(message, userLength + 2, passwordLength);
                    string listed;
                    if (!Accounts.TryGetValue(user, out listed) || listed.Split(' ')[0] != password)
                        return false;
                    message = Encoding.UTF8.GetBytes("F");
                }
            }
            SnmpValue value = new SnmpValue();
            value.Type = (int)SnmpWrapper.ValueType.STRING;
            value.SetValue(message);
            Mib[LockOid] = value;
            return true;
        }

        private class OidComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                uint[] a = x.TrimStart('.').Split('.').Select(uint.Parse).ToArray();
                uint[] b = y.TrimStart('.').Split('.').Select(uint.Parse).ToArray();
                for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
                {
                    if (a[i] != b[i])
                        return a[i].CompareTo(b[i]);
                }
                return a.Length.CompareTo(b.Length);
            }
        }
    }
}
