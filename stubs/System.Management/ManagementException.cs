// Stand-in for System.Management.ManagementException (WMI errors) on Linux/Mono.
namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message)
            : base(message)
        {
        }
    }
}
