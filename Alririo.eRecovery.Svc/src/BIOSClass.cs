/*
 * Reports whether the BIOS has a D2D Recovery setting that is switched on. GetD2DEnableStatus
 * scans the settings that WMI returns and stops at the first one whose name matches. It passes
 * what it finds to LogResult. LogResult writes that only when bLogValue is set, as one key of an
 * INI file in the public OEM folder.
 */
using System;
using System.IO;
using System.Management;

namespace Alririo.eRecovery.Svc
{
    /// <summary>
    /// Reads the BIOS option "D2D Recovery" (restore from the hidden partition at boot) through WMI:
    /// namespace root\WMI, class BIOSSetting, one instance per option with Name and CurrentValue.
    /// </summary>
    internal class BIOSClass
    {
        /// <summary>
        /// False by default. Set it before calling GetD2DEnableStatus to have its findings written
        /// to eRySvcLog.ini.
        /// </summary>
        public bool bLogValue = false;

        /// <summary>
        /// Get the D2D Recovery option of the BIOS
        /// </summary>
        /// <returns>true if the option exists and is enabled</returns>
        public bool GetD2DEnableStatus()
        {
            try
            {
                ManagementScope scope = new ManagementScope(@"root\WMI", new ConnectionOptions());
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM BIOSSetting"));
                foreach (ManagementObject setting in searcher.Get())
                {
                    string name = setting["Name"] == null ? "" : setting["Name"].ToString();
                    // Spaces, underscores and hyphens are removed before a case-insensitive
                    // compare, so "D2D Recovery", "D2D_Recovery" and "d2d-recovery" all match.
                    if (string.Compare(name.Replace(" ", "").Replace("_", "").Replace("-", ""), "D2DRecovery", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        string value = setting["CurrentValue"] == null ? "" : setting["CurrentValue"].ToString();
                        LogResult("GetD2DEnableStatus: " + name + " = " + value);
                        // Any value that begins with Enable, such as "Enabled", counts as on,
                        // while "Disable" gives false.
                        return value.StartsWith("Enable", StringComparison.OrdinalIgnoreCase);
                    }
                }
            }
            catch (ManagementException e)
            {
                // Only WMI errors are caught here and read as disabled; other exceptions reach the
                // caller.
                LogResult("GetD2DEnableStatus exception: " + e.Message);
                return false;
            }

            LogResult("GetD2DEnableStatus: no D2D Recovery option");
            return false;
        }

        private void LogResult(string szLogMessage)
        {
            if (!bLogValue)
            {
                return;
            }

            // Uses %Public% when it is set and %ALLUSERSPROFILE% otherwise, then appends
            // \OEM\Recovery Management.
            string DefaultPublicDocumentPath = System.Environment.GetEnvironmentVariable("Public") == null ? System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + @"\OEM\Recovery Management" : System.Environment.GetEnvironmentVariable("Public") + @"\OEM\Recovery Management";
            try
            {
                if (!Directory.Exists(DefaultPublicDocumentPath))
                {
                    Directory.CreateDirectory(DefaultPublicDocumentPath);
                }

                DateTime logTime = DateTime.Now;
                // The message itself is the key and the value is 0, in section BIOSClass. The time
                // with milliseconds keeps keys apart, and the catch below ignores any exception
                // from creating the folder.
                eRyImport.WritePrivateProfileString("BIOSClass", logTime.ToString() + " " + logTime.Millisecond.ToString() + " Message: " + szLogMessage, "0", DefaultPublicDocumentPath + @"\eRySvcLog.ini");
            }
            catch
            {
                return;
            }
        }
    }
}
