// Stand-in for System.Management.ManagementBaseObject (a WMI object's properties) on Linux/Mono.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject(string className)
        {
            WmiClassName = className;
        }

        internal string WmiClassName { get; private set; }

        /// <summary>
        /// Value of a property of the object's class (null when it has no value); an unknown name throws
        /// "Not found" as WMI does.
        /// </summary>
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set
            {
                GetPropertyValue(propertyName);
                m_Properties[propertyName] = value;
            }
        }

        public object GetPropertyValue(string propertyName)
        {
            object value;
            if (!m_Properties.TryGetValue(propertyName, out value))
            {
                throw new ManagementException("Not found: " + WmiClassName + "." + propertyName);
            }

            return value;
        }

        internal ManagementBaseObject Add(string propertyName, object value)
        {
            m_Properties[propertyName] = value;
            return this;
        }

        internal void CopyFrom(ManagementBaseObject other)
        {
            foreach (KeyValuePair<string, object> p in other.m_Properties)
            {
                m_Properties[p.Key] = p.Value;
            }
        }
    }
}
