// Stand-in for System.Management.ManagementObject (a WMI instance or class, with methods) on Linux/Mono.
namespace System.Management
{
    public class ManagementObject : ManagementBaseObject
    {
        private readonly ManagementPath m_Path;
        private bool m_Bound;

        internal ManagementObject(ManagementScope scope, string className)
            : base(className)
        {
            Scope = scope;
            m_Bound = true;
        }

        public ManagementObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : base(path.ClassName)
        {
            m_Path = path;
            Scope = path.NamespacePath != null ? new ManagementScope(path.NamespacePath, scope == null ? null : scope.Options) : scope;
        }

        public ManagementScope Scope { get; set; }

        internal new ManagementObject Add(string propertyName, object value)
        {
            base.Add(propertyName, value);
            return this;
        }

        /// <summary>
        /// Binds the object to the instance its path names (or checks that the class exists).
        /// </summary>
        public void Get()
        {
            if (m_Bound)
            {
                return;
            }

            CopyFrom(WmiProvider.GetObject(Scope.NamespacePath, WmiClassName, m_Path.Keys));
            m_Bound = true;
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return WmiProvider.MethodParameters(Scope.NamespacePath, WmiClassName, methodName);
        }

        /// <summary>
        /// The options argument is ignored here, as the constructor's ObjectGetOptions is; in
        /// System.Management they carry settings such as a timeout.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            Get();
            return WmiProvider.Invoke(Scope.NamespacePath, this, methodName, inParameters);
        }
    }
}
