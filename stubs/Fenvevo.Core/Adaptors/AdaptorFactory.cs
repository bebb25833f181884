// Stand-in for the Fenvevo.Core framework's adaptor factory: hands out SNMP adaptors and targets.
using System.Collections;
using Fenvevo.Core.Adaptors.Interfaces;
using Fenvevo.Core.Adaptors.Snmp;

namespace Fenvevo.Core.Adaptors
{
    /// <summary>Receives the replies of an asynchronous SNMP request.</summary>
    public interface ISnmpListener
    {
        void onSNMPResponse(SnmpData data);
        void onClose(int reqid);
    }

    public class AdaptorFactory
    {
        private static readonly AdaptorFactory instance = new AdaptorFactory();

        public static AdaptorFactory Instance
        {
            get { return instance; }
        }

        public object GetAdaptor(string kind)
        {
            return kind == "Snmp" ? new SnmpAdaptor() : null;
        }

        public object GetTarget(string kind, Hashtable configuration)
        {
            return kind == "Snmp" ? new SnmpTarget(configuration) : null;
        }

        public ISnmpAdaptor GetSnmpAdaptor()
        {
            return new SnmpAdaptor();
        }

        public void FreeAdaptor(object adaptor)
        {
            SnmpAdaptor snmp = adaptor as SnmpAdaptor;
            if (snmp != null)
                snmp.StopAllSessions();
        }
    }
}
