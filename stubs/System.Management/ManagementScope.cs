// Stand-in for System.Management.ManagementScope (a WMI namespace on this machine) on Linux/Mono.
namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path, ConnectionOptions options)
        {
            NamespacePath = WmiProvider.NormalizeNamespace(path);
            Options = options ?? new ConnectionOptions();
        }

        internal ManagementScope(string path)
            : this(path, null)
        {
        }

        public ConnectionOptions Options { get; set; }

        internal string NamespacePath { get; private set; }
    }
}
