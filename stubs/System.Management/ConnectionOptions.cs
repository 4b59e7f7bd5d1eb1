// Stand-in for System.Management.ConnectionOptions (WMI connection settings) on Linux/Mono.
namespace System.Management
{
    /// <summary>
    /// Connection settings of a scope. This machine is always queried locally with the rights of the
    /// running process, so the values are kept but change nothing.
    /// </summary>
    public class ConnectionOptions
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public ImpersonationLevel Impersonation { get; set; }

        public bool EnablePrivileges { get; set; }
    }
}
