// Stand-in for WMI's root\WMI classes (BcdObject, BIOSSetting) behind System.Management, answered from this Linux machine.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    /// <summary>
    /// root\WMI.
    /// BcdObject: the boot manager {9dea862c-5cdd-4e70-acc1-f32b344d4795}, whose application device
    /// (element 0x11000001) is the partition mounted at /boot/efi, /efi or /boot (else the one at "/"), and
    /// whose default object (element 0x23000003) is this installation's loader; the loader's id is
    /// /etc/machine-id written as a GUID and its application device is the partition mounted at "/".
    /// BIOSSetting (Name, CurrentValue): the firmware setup options Linux shows under
    /// /sys/class/firmware-attributes/*/attributes/*/current_value; options the machine does not show are
    /// taken from the setting SYSMGMT_BIOS_SETTINGS ("Name=Value;Name=Value").
    /// </summary>
    internal static class WmiRootProvider
    {
        internal const string BootMgrId = "{9dea862c-5cdd-4e70-acc1-f32b344d4795}";
        private const uint ApplicationDevice = 0x11000001;
        private const uint DefaultObject = 0x23000003;

        internal static List<ManagementObject> Instances(ManagementScope scope, string className)
        {
            List<ManagementObject> list = new List<ManagementObject>();
            if (string.Equals(className, "BcdObject", StringComparison.OrdinalIgnoreCase))
            {
                list.Add(new ManagementObject(scope, "BcdObject").Add("Id", BootMgrId).Add("StoreFilePath", "").Add("Type", 0x10100002u));
                string loader = LoaderId();
                if (loader != null)
                {
                    list.Add(new ManagementObject(scope, "BcdObject").Add("Id", loader).Add("StoreFilePath", "").Add("Type", 0x10200003u));
                }

                return list;
            }

            if (string.Equals(className, "BIOSSetting", StringComparison.OrdinalIgnoreCase))
            {
                HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                if (Directory.Exists("/sys/class/firmware-attributes"))
                {
                    foreach (string driver in Directory.GetDirectories("/sys/class/firmware-attributes"))
                    {
                        string attributes = Path.Combine(driver, "attributes");
                        foreach (string attr in Directory.Exists(attributes) ? Directory.GetDirectories(attributes) : new string[0])
                        {
                            string value = LinuxVolumes.Read(attr + "/current_value");
                            if (value != null && names.Add(Path.GetFileName(attr)))
                            {
                                list.Add(new ManagementObject(scope, "BIOSSetting").Add("Name", Path.GetFileName(attr)).Add("CurrentValue", value));
                            }
                        }
                    }
                }

                foreach (string pair in (Environment.GetEnvironmentVariable("SYSMGMT_BIOS_SETTINGS") ?? "").Split(';'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0 && names.Add(pair.Substring(0, eq).Trim()))
                    {
                        list.Add(new ManagementObject(scope, "BIOSSetting").Add("Name", pair.Substring(0, eq).Trim()).Add("CurrentValue", pair.Substring(eq + 1).Trim()));
                    }
                }

                return list;
            }

            return null;
        }

        /// <summary>
        /// Only GetElement is answered. Other BcdObject methods, which WMI has, give null here and
        /// so "Method not found".
        /// </summary>
        internal static ManagementBaseObject MethodParameters(string className, string methodName)
        {
            if (string.Equals(className, "BcdObject", StringComparison.OrdinalIgnoreCase)
                && string.Equals(methodName, "GetElement", StringComparison.OrdinalIgnoreCase))
            {
                return new ManagementBaseObject("__PARAMETERS").Add("Type", null);
            }

            return null;
        }

        internal static ManagementBaseObject Invoke(ManagementObject instance, string methodName, ManagementBaseObject inParams)
        {
            if (MethodParameters(instance.WmiClassName, methodName) == null)
            {
                return null;
            }

            uint type = Convert.ToUInt32(inParams["Type"]);
            string id = instance["Id"].ToString();
            bool bootMgr = string.Equals(id, BootMgrId, StringComparison.OrdinalIgnoreCase);
            ManagementBaseObject element = null;
            if (type == ApplicationDevice)
            {
                string device = bootMgr ? (DevicePath("/boot/efi") ?? DevicePath("/efi") ?? DevicePath("/boot") ?? DevicePath("/")) : DevicePath("/");
                if (device != null)
                {
                    ManagementBaseObject data = new ManagementBaseObject("BcdDevicePartitionData").Add("DeviceType", 2u).Add("Path", device);
                    element = new ManagementBaseObject("BcdDeviceElement").Add("Type", type).Add("ObjectId", id).Add("StoreFilePath", "").Add("Device", data);
                }
            }
            else if (type == DefaultObject && bootMgr && LoaderId() != null)
            {
                element = new ManagementBaseObject("BcdObjectElement").Add("Type", type).Add("ObjectId", id).Add("StoreFilePath", "").Add("Id", LoaderId());
            }

            return new ManagementBaseObject("__PARAMETERS").Add("Element", element).Add("ReturnValue", element != null);
        }

        private static string LoaderId()
        {
            string machineId = LinuxVolumes.Read("/etc/machine-id") ?? LinuxVolumes.Read("/var/lib/dbus/machine-id");
            Guid guid;
            return machineId != null && Guid.TryParseExact(machineId, "N", out guid) ? guid.ToString("B") : null;
        }

        private static string DevicePath(string mountPoint)
        {
            string majorMinor = LinuxVolumes.DeviceMountedAt(mountPoint);
            if (majorMinor == null)
            {
                return null;
            }

            foreach (LinuxVolume v in LinuxVolumes.Volumes())
            {
                if (v.MajorMinor == majorMinor)
                {
                    return v.DevicePath;
                }
            }

            return null;
        }
    }
}
