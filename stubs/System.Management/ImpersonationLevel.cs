// Stand-in for System.Management.ImpersonationLevel (WMI impersonation levels) on Linux/Mono.
namespace System.Management
{
    public enum ImpersonationLevel
    {
        Default = 0,
        Anonymous = 1,
        Identify = 2,
        Impersonate = 3,
        Delegate = 4
    }
}
