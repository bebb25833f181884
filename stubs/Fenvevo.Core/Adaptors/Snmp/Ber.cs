// Part of the Fenvevo.Core stand-in: BER encoding of SNMP v1/v2c messages (RFC 1157, RFC 3416).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Fenvevo.Core.Adaptors.Snmp
{
    /// <summary>One decoded SNMP v1/v2c message.</summary>
    public class SnmpMessage
    {
        public const int GET = 0xA0, GETNEXT = 0xA1, RESPONSE = 0xA2, SET = 0xA3;

        public int Version;
        public string Community;
        public int PduType;
        public int RequestId;
        public int ErrorStatus;
        public int ErrorIndex;
        public List<string> Oids = new List<string>();
        public List<SnmpValue> Values = new List<SnmpValue>();

        public byte[] Encode()
        {
            MemoryStream bindings = new MemoryStream();
            for (int i = 0; i < Oids.Count; i++)
            {
                SnmpValue value = Values[i] ?? new SnmpValue();
                byte[] binding = Concat(Ber.Tlv(0x06, Ber.EncodeOid(Oids[i])), Ber.Tlv(value.Type, value.Octet));
                byte[] sequence = Ber.Tlv(0x30, binding);
                bindings.Write(sequence, 0, sequence.Length);
            }
            byte[] pdu = Ber.Tlv(PduType, Concat(Ber.Integer(RequestId), Ber.Integer(ErrorStatus),
                Ber.Integer(ErrorIndex), Ber.Tlv(0x30, bindings.ToArray())));
            return Ber.Tlv(0x30, Concat(Ber.Integer(Version), Ber.Tlv(0x04, Encoding.UTF8.GetBytes(Community ?? "")), pdu));
        }

        /// <summary>Decodes a v1/v2c message; throws on anything else.</summary>
        public static SnmpMessage Decode(byte[] data, int length)
        {
            int pos = 0;
            byte[] message = Ber.Read(data, ref pos, length, 0x30);
            pos = 0;
            SnmpMessage m = new SnmpMessage();
            m.Version = (int)Ber.ToNumber(Ber.Read(message, ref pos, message.Length, 0x02));
            m.Community = Encoding.UTF8.GetString(Ber.Read(message, ref pos, message.Length, 0x04));
            m.PduType = message[pos];
            byte[] pdu = Ber.Read(message, ref pos, message.Length, -1);
            pos = 0;
            m.RequestId = (int)Ber.ToNumber(Ber.Read(pdu, ref pos, pdu.Length, 0x02));
            m.ErrorStatus = (int)Ber.ToNumber(Ber.Read(pdu, ref pos, pdu.Length, 0x02));
            m.ErrorIndex = (int)Ber.ToNumber(Ber.Read(pdu, ref pos, pdu.Length, 0x02));
            byte[] bindings = Ber.Read(pdu, ref pos, pdu.Length, 0x30);
            pos = 0;
            while (pos < bindings.Length)
            {
                byte[] binding = Ber.Read(bindings, ref pos, bindings.Length, 0x30);
                int bpos = 0;
                m.Oids.Add(Ber.DecodeOid(Ber.Read(binding, ref bpos, binding.Length, 0x06)));
                SnmpValue value = new SnmpValue();
                value.Type = binding[bpos];
                value.SetValue(Ber.Read(binding, ref bpos, binding.Length, -1));
                m.Values.Add(value);
            }
            return m;
        }

        private static byte[] Concat(params byte[][] parts)
        {
            MemoryStream stream = new MemoryStream();
            foreach (byte[] part in parts)
                stream.Write(part, 0, part.Length);
            return stream.ToArray();
        }
    }

    public static class Ber
    {
        public static byte[] Tlv(int tag, byte[] content)
        {
            MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)tag);
            int length = content.Length;
            if (length < 0x80)
            {
                stream.WriteByte((byte)length);
            }
            else
            {
                List<byte> bytes = new List<byte>();
                for (; length > 0; length >>= 8)
                    bytes.Insert(0, (byte)length);
                stream.WriteByte((byte)(0x80 | bytes.Count));
                stream.Write(bytes.ToArray(), 0, bytes.Count);
            }
            stream.Write(content, 0, content.Length);
            return stream.ToArray();
        }

        public static byte[] Integer(long value)
        {
            return Tlv(0x02, NumberContent(value));
        }

        /// <summary>The shortest two's complement big-endian octets of value.</summary>
        public static byte[] NumberContent(long value)
        {
            List<byte> bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            }
            while (!((value == 0 && (bytes[0] & 0x80) == 0) || (value == -1 && (bytes[0] & 0x80) != 0)));
            return bytes.ToArray();
        }

        public static long ToNumber(byte[] content)
        {
            long num = content.Length > 0 && (content[0] & 0x80) != 0 ? -1 : 0;
            foreach (byte b in content)
                num = (num << 8) | b;
            return num;
        }

        /// <summary>Reads one TLV at pos (checking its tag unless expectedTag is -1) and returns its content.</summary>
        public static byte[] Read(byte[] data, ref int pos, int end, int expectedTag)
        {
            if (pos + 2 > end || (expectedTag >= 0 && data[pos] != expectedTag))
                throw new FormatException("Unexpected BER element");
            pos++;
            int length = data[pos++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | data[pos++];
            }
            if (length < 0 || pos + length > end)
                throw new FormatException("BER length out of range");
            byte[] content = new byte[length];
            Array.Copy(data, pos, content, 0, length);
            pos += length;
            return content;
        }

        /// <summary>Encodes a dotted OID, with or without the leading dot.</summary>
        public static byte[] EncodeOid(string oid)
        {
            string[] parts = oid.Trim().TrimStart('.').Split('.');
            MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)(int.Parse(parts[0]) * 40 + int.Parse(parts[1])));
            for (int i = 2; i < parts.Length; i++)
            {
                uint n = uint.Parse(parts[i]);
                List<byte> bytes = new List<byte>();
                bytes.Insert(0, (byte)(n & 0x7F));
                for (n >>= 7; n > 0; n >>= 7)
                    bytes.Insert(0, (byte)(0x80 | (n & 0x7F)));
                stream.Write(bytes.ToArray(), 0, bytes.Count);
            }
            return stream.ToArray();
        }

        /// <summary>Decodes OID content octets to the dotted form with a leading dot.</summary>
        public static string DecodeOid(byte[] content)
        {
            if (content.Length == 0)
                return "";
            StringBuilder sb = new StringBuilder();
            sb.Append('.').Append(content[0] / 40).Append('.').Append(content[0] % 40);
            uint n = 0;
            for (int i = 1; i < content.Length; i++)
            {
                n = (n << 7) | (uint)(content[i] & 0x7F);
                if ((content[i] & 0x80) == 0)
                {
                    sb.Append('.').Append(n);
                    n = 0;
                }
            }
            return sb.ToString();
        }
    }
}
