// Stand-in for the Fenvevo.Core framework's synchronous SNMP adaptor interface.
using Fenvevo.Core.Adaptors.Snmp;

namespace Fenvevo.Core.Adaptors.Interfaces
{
    public interface ISnmpAdaptor
    {
        SnmpData SendGet(SnmpTarget target, string oid);
        SnmpData SendGetNext(SnmpTarget target, string oid);
        SnmpData SendSet(SnmpTarget target, string oid, SnmpValue value);
    }
}
