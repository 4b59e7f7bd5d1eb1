// Stand-in for System.Management.ManagementPath (a WMI object path) on Linux/Mono.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Parses "[\\server\]namespace:Class.Key="value",Key2="value"" or a bare class name.
    /// </summary>
    public class ManagementPath
    {
        public ManagementPath(string path)
        {
            Keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string rest = path ?? "";
            int colon = rest.IndexOf(':');
            if (colon >= 0)
            {
                NamespacePath = WmiProvider.NormalizeNamespace(rest.Substring(0, colon));
                rest = rest.Substring(colon + 1);
            }

            int dot = rest.IndexOf('.');
            ClassName = dot >= 0 ? rest.Substring(0, dot) : rest;
            if (dot >= 0)
            {
                // Unquoted numeric keys, valid in WMI paths, are dropped in this stub.
                foreach (Match m in Regex.Matches(rest.Substring(dot + 1), "(\\w+)=\"((?:[^\"\\\\]|\\\\.)*)\""))
                {
                    Keys[m.Groups[1].Value] = Regex.Unescape(m.Groups[2].Value);
                }
            }
        }

        public string ClassName { get; private set; }

        internal string NamespacePath { get; private set; }

        internal Dictionary<string, string> Keys { get; private set; }
    }
}
