/*
 * Wraps one BcdObject of the boot configuration store, found by its Id and StoreFilePath keys. The
 * constructor builds the WMI object path and creates a ManagementObject for it. GetElement then
 * fills the method's in-parameters, invokes the method on that object and unpacks its
 * out-parameters.
 */
namespace ROOT.WMI
{
    using System;
    using System.ComponentModel;
    using System.Management;

    // Early-bound class of the WMI class root\WMI:BcdObject (an object of the boot configuration store),
    // in the form mgmtclassgen generates, with the members eRySvc uses.
    public class BcdObject : System.ComponentModel.Component
    {
        private static string CreatedWmiNamespace = "root\\WMI";

        private static string CreatedClassName = "BcdObject";

        private ManagementObject PrivateLateBoundObject;

        public BcdObject(ManagementScope mgmtScope, string keyId, string keyStoreFilePath)
        {
            this.InitializeObject(mgmtScope, new ManagementPath(BcdObject.ConstructPath(keyId, keyStoreFilePath)), null);
        }

        private static string ConstructPath(string keyId, string keyStoreFilePath)
        {
            string strPath = CreatedWmiNamespace + ":" + CreatedClassName;
            // Produces root\WMI:BcdObject.Id="<keyId>",StoreFilePath="<keyStoreFilePath>", with
            // both values inserted as they are, without escaping.
            strPath = string.Concat(strPath, string.Concat(".Id=", string.Concat("\"", string.Concat(keyId, "\""))));
            strPath = string.Concat(strPath, string.Concat(",StoreFilePath=", string.Concat("\"", string.Concat(keyStoreFilePath, "\""))));
            return strPath;
        }

        private void InitializeObject(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
        {
            this.PrivateLateBoundObject = new ManagementObject(mgmtScope, path, getOptions);
        }

        public bool GetElement(uint Type, out ManagementBaseObject Element)
        {
            ManagementBaseObject inParams = PrivateLateBoundObject.GetMethodParameters("GetElement");
            inParams["Type"] = Type;
            ManagementBaseObject outParams = PrivateLateBoundObject.InvokeMethod("GetElement", inParams, null);
            Element = ((ManagementBaseObject)(outParams["Element"]));
            // Element is taken from the out-parameters whatever the outcome; the result is the
            // method's ReturnValue converted to bool.
            return System.Convert.ToBoolean(outParams["ReturnValue"]);
        }
    }
}
