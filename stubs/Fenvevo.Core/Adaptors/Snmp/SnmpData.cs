// Stand-in for the Fenvevo.Core framework's SNMP response and value types.
using System.Collections.Generic;
using System.Text;

namespace Fenvevo.Core.Adaptors.Snmp
{
    public class SnmpData
    {
        private readonly List<SnmpValue> values = new List<SnmpValue>();

        internal SnmpData(SnmpTarget target, SnmpWrapper.OperationStatus status, int errorStatus)
        {
            Target = target;
            OpStatus = status;
            ErrorStatus = errorStatus;
        }

        public SnmpTarget Target { get; private set; }
        public int ErrorStatus { get; private set; }
        public SnmpWrapper.OperationStatus OpStatus { get; internal set; }

        internal void Add(SnmpValue value)
        {
            values.Add(value);
        }

        public SnmpValue ToValue(int index)
        {
            return index < values.Count ? values[index] : null;
        }
    }

    public class SnmpValue
    {
        public SnmpValue()
        {
            Type = (int)SnmpWrapper.ValueType.NULL;
            Octet = new byte[0];
        }

        /// <summary>The BER tag of the value.</summary>
        public int Type { get; set; }

        /// <summary>The value's content octets.</summary>
        public byte[] Octet { get; private set; }

        /// <summary>The content read as a signed big-endian number.</summary>
        public long Num
        {
            get
            {
                if (Type == (int)SnmpWrapper.ValueType.INTEGER)
                    return Ber.ToNumber(Octet);
                long num = 0;
                foreach (byte b in Octet)
                    num = (num << 8) | b;
                return num;
            }
        }

        public void SetValue(byte[] value)
        {
            Octet = value ?? new byte[0];
        }

        public override string ToString()
        {
            switch (Type)
            {
                case (int)SnmpWrapper.ValueType.STRING:
                    return Encoding.UTF8.GetString(Octet);
                case (int)SnmpWrapper.ValueType.OID:
                    return Ber.DecodeOid(Octet);
                case (int)SnmpWrapper.ValueType.NULL:
                    return "";
                default:
                    return Num.ToString();
            }
        }
    }
}
