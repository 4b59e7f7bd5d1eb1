// Stand-in for System.Management.InvokeMethodOptions (WMI method-call options) on Linux/Mono.
namespace System.Management
{
    public class InvokeMethodOptions
    {
    }
}
