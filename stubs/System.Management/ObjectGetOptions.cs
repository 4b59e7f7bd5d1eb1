// Stand-in for System.Management.ObjectGetOptions (WMI object-retrieval options) on Linux/Mono.
namespace System.Management
{
    public class ObjectGetOptions
    {
    }
}
