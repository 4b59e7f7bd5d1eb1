// Stand-in for System.Management.ManagementClass (a WMI class and its instances) on Linux/Mono.
namespace System.Management
{
    public class ManagementClass : ManagementObject
    {
        public ManagementClass(string path)
            : base(new ManagementScope(WmiProvider.CimV2), new ManagementPath(path), null)
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(WmiProvider.Instances(Scope, WmiClassName));
        }
    }
}
