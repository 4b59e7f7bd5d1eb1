// Stand-in for WMI's root\cimv2 classes (Win32_*) behind System.Management, answered from this Linux machine.
using System.Collections.Generic;
using System.Diagnostics;

namespace System.Management
{
    /// <summary>
    /// root\cimv2: Win32_LogicalDisk, Win32_LogicalDiskToPartition, Win32_Volume, Win32_DiskDrive (from
    /// LinuxVolumes), Win32_ComputerSystem (/sys/class/dmi/id), Win32_OperatingSystem (/etc/os-release,
    /// /proc/sys/kernel/osrelease) with its method Win32Shutdown, which runs the command line of the setting
    /// SYSMGMT_SHUTDOWN_COMMAND ("{0}" = Flags) and otherwise refuses with 50 (ERROR_NOT_SUPPORTED).
    /// </summary>
    internal static class CimV2Provider
    {
        /// <summary>
        /// Instances are given only the properties added below, so reading any other Win32 property
        /// through the indexer throws Not found, while Windows fills each class's full property
        /// set; a class not listed here gives null.
        /// </summary>
        internal static List<ManagementObject> Instances(ManagementScope scope, string className)
        {
            List<ManagementObject> list = new List<ManagementObject>();
            string host = @"\\" + Environment.MachineName + @"\root\cimv2:";
            switch (className.ToLowerInvariant())
            {
                case "win32_logicaldisk":
                    foreach (LinuxVolume v in LinuxVolumes.Volumes())
                    {
                        if (v.DriveLetter != null)
                        {
                            ulong[] sizes = LinuxVolumes.SizeAndFree(v.MountPoint) ?? new ulong[] { (ulong)v.PartitionBytes, 0 };
                            list.Add(New(scope, className)
                                .Add("DeviceID", v.DriveLetter)
                                .Add("VolumeName", v.Label ?? "")
                                .Add("Description", v.Disk.Name.StartsWith("sr") ? "CD-ROM Disc" : v.Disk.Removable ? "Removable Disk" : "Local Fixed Disk")
                                .Add("FileSystem", v.FileSystem)
                                .Add("Size", sizes[0])
                                .Add("FreeSpace", sizes[1]));
                        }
                    }

                    return list;
                case "win32_logicaldisktopartition":
                    foreach (LinuxVolume v in LinuxVolumes.Volumes())
                    {
                        if (v.DriveLetter != null)
                        {
                            // Antecedent names Win32_DiskPartition paths with zero-based partition
                            // numbers, but this provider answers no Win32_DiskPartition query.
                            list.Add(New(scope, className)
                                .Add("Antecedent", host + "Win32_DiskPartition.DeviceID=\"Disk #" + v.Disk.Index + ", Partition #" + v.PartitionIndex + "\"")
                                .Add("Dependent", host + "Win32_LogicalDisk.DeviceID=\"" + v.DriveLetter + "\""));
                        }
                    }

                    return list;
                case "win32_volume":
                    foreach (LinuxVolume v in LinuxVolumes.Volumes())
                    {
                        list.Add(New(scope, className)
                            .Add("DeviceID", @"\\?\Volume{" + v.VolumeGuid + @"}\")
                            .Add("Label", v.Label)
                            .Add("DriveLetter", v.DriveLetter)
                            .Add("FileSystem", v.FileSystem)
                            .Add("Capacity", (ulong)v.PartitionBytes));
                    }

                    return list;
                case "win32_diskdrive":
                    foreach (LinuxDisk d in LinuxVolumes.Disks())
                    {
                        list.Add(New(scope, className)
                            .Add("DeviceID", @"\\.\PHYSICALDRIVE" + d.Index)
                            .Add("Index", (uint)d.Index)
                            .Add("Caption", d.Caption));
                    }

                    return list;
                case "win32_computersystem":
                    list.Add(New(scope, className)
                        .Add("Name", Environment.MachineName)
                        .Add("Manufacturer", LinuxVolumes.Read("/sys/class/dmi/id/sys_vendor"))
                        .Add("Model", LinuxVolumes.Read("/sys/class/dmi/id/product_name")));
                    return list;
                case "win32_operatingsystem":
                    list.Add(New(scope, className)
                        .Add("Caption", OsReleaseName())
                        .Add("Version", LinuxVolumes.Read("/proc/sys/kernel/osrelease")));
                    return list;
                default:
                    return null;
            }
        }

        internal static ManagementBaseObject MethodParameters(string className, string methodName)
        {
            if (string.Equals(className, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase)
                && string.Equals(methodName, "Win32Shutdown", StringComparison.OrdinalIgnoreCase))
            {
                return new ManagementBaseObject("__PARAMETERS").Add("Flags", null).Add("Reserved", null);
            }

            return null;
        }

        internal static ManagementBaseObject Invoke(ManagementObject instance, string methodName, ManagementBaseObject inParams)
        {
            if (MethodParameters(instance.WmiClassName, methodName) == null)
            {
                return null;
            }

            // Flags only fill the command's "{0}" and Reserved is never read; nothing here acts on
            // the flags as Windows does, and the command's exit code becomes ReturnValue.
            uint result = 50;
            string command = Environment.GetEnvironmentVariable("SYSMGMT_SHUTDOWN_COMMAND");
            if (!string.IsNullOrEmpty(command))
            {
                ProcessStartInfo psi = new ProcessStartInfo("/bin/sh", "-c \"" + string.Format(command, inParams["Flags"]).Replace("\"", "\\\"") + "\"");
                psi.UseShellExecute = false;
                using (Process p = Process.Start(psi))
                {
                    p.WaitForExit();
                    result = (uint)p.ExitCode;
                }
            }

            return new ManagementBaseObject("__PARAMETERS").Add("ReturnValue", result);
        }

        private static ManagementObject New(ManagementScope scope, string className)
        {
            return new ManagementObject(scope, className);
        }

        private static string OsReleaseName()
        {
            foreach (string line in (LinuxVolumes.Read("/etc/os-release") ?? "").Split('\n'))
            {
                if (line.StartsWith("PRETTY_NAME="))
                {
                    return line.Substring(12).Trim('"');
                }
            }

            return null;
        }
    }
}
