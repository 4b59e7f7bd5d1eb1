// Stand-in for the WMI service (query parsing and class dispatch) behind System.Management on Linux/Mono.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Answers the WMI classes the program queries, from this machine's own facts:
    /// root\cimv2 through CimV2Provider, root\WMI through WmiRootProvider.
    /// Understands "SELECT * FROM Class" with an optional "WHERE Property = 'value'".
    /// </summary>
    internal static class WmiProvider
    {
        internal const string CimV2 = @"root\cimv2";
        internal const string RootWmi = @"root\WMI";

        /// <summary>
        /// Only SELECT * with at most one equality test parses. Other WQL that WMI accepts, such as
        /// column lists or AND, throws "Invalid query" here.
        /// </summary>
        private static readonly Regex WqlSelect = new Regex(
            @"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*'((?:[^'\\]|\\.)*)')?\s*$",
            RegexOptions.IgnoreCase);

        internal static string NormalizeNamespace(string path)
        {
            string ns = (path ?? "").Trim();
            // A server name is dropped, so every path names this machine.
            if (ns.StartsWith(@"\\"))
            {
                int slash = ns.IndexOf('\\', 2);
                ns = slash < 0 ? "" : ns.Substring(slash + 1);
            }

            if (string.Equals(ns, CimV2, StringComparison.OrdinalIgnoreCase) || ns.Length == 0)
            {
                return CimV2;
            }

            if (string.Equals(ns, RootWmi, StringComparison.OrdinalIgnoreCase))
            {
                return RootWmi;
            }

            return ns;
        }

        internal static List<ManagementObject> Query(ManagementScope scope, string wql)
        {
            Match m = WqlSelect.Match(wql ?? "");
            if (!m.Success)
            {
                throw new ManagementException("Invalid query: " + wql);
            }

            List<ManagementObject> all = Instances(scope, m.Groups[1].Value);
            if (!m.Groups[2].Success)
            {
                return all;
            }

            string property = m.Groups[2].Value;
            string value = Regex.Replace(m.Groups[3].Value, @"\\(.)", "$1");
            return all.FindAll(o => o[property] != null && string.Equals(o[property].ToString(), value, StringComparison.OrdinalIgnoreCase));
        }

        internal static List<ManagementObject> Instances(ManagementScope scope, string className)
        {
            List<ManagementObject> list;
            if (scope.NamespacePath == CimV2)
            {
                list = CimV2Provider.Instances(scope, className);
            }
            else if (scope.NamespacePath == RootWmi)
            {
                list = WmiRootProvider.Instances(scope, className);
            }
            else
            {
                throw new ManagementException("Invalid namespace: " + scope.NamespacePath);
            }

            if (list == null)
            {
                throw new ManagementException("Invalid class: " + className);
            }

            return list;
        }

        /// <summary>
        /// The instance whose key properties equal the given keys; without keys, an empty object if the class exists.
        /// </summary>
        internal static ManagementBaseObject GetObject(string ns, string className, Dictionary<string, string> keys)
        {
            List<ManagementObject> all = Instances(new ManagementScope(ns), className);
            if (keys.Count == 0)
            {
                return new ManagementBaseObject(className);
            }

            foreach (ManagementObject o in all)
            {
                bool match = true;
                foreach (KeyValuePair<string, string> key in keys)
                {
                    object v = o[key.Key];
                    match &= v != null && string.Equals(v.ToString(), key.Value, StringComparison.OrdinalIgnoreCase);
                }

                if (match)
                {
                    return o;
                }
            }

            throw new ManagementException("Not found: " + className);
        }

        internal static ManagementBaseObject MethodParameters(string ns, string className, string methodName)
        {
            ManagementBaseObject inParams = ns == CimV2 ? CimV2Provider.MethodParameters(className, methodName) : WmiRootProvider.MethodParameters(className, methodName);
            if (inParams == null)
            {
                throw new ManagementException("Method not found: " + className + "." + methodName);
            }

            return inParams;
        }

        internal static ManagementBaseObject Invoke(string ns, ManagementObject instance, string methodName, ManagementBaseObject inParams)
        {
            if (inParams == null)
            {
                inParams = MethodParameters(ns, instance.WmiClassName, methodName);
            }

            ManagementBaseObject outParams = ns == CimV2 ? CimV2Provider.Invoke(instance, methodName, inParams) : WmiRootProvider.Invoke(instance, methodName, inParams);
            if (outParams == null)
            {
                throw new ManagementException("Method not found: " + instance.WmiClassName + "." + methodName);
            }

            return outParams;
        }
    }
}
