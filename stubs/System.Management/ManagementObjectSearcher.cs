// Stand-in for System.Management.ManagementObjectSearcher (runs a WQL query) on Linux/Mono.
namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly ManagementScope m_Scope;
        private readonly ObjectQuery m_Query;

        public ManagementObjectSearcher(ObjectQuery query)
            : this(new ManagementScope(WmiProvider.CimV2), query)
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            m_Scope = scope;
            m_Query = query;
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(WmiProvider.Query(m_Scope, m_Query.QueryString));
        }
    }
}
