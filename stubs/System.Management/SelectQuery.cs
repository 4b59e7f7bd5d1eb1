// Stand-in for System.Management.SelectQuery (a WQL SELECT query) on Linux/Mono.
namespace System.Management
{
    public class SelectQuery : ObjectQuery
    {
        public SelectQuery(string queryOrClassName)
            : base(queryOrClassName)
        {
        }
    }
}
