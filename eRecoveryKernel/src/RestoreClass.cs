/*
 * Prepares and starts a disk-to-disk restore. Callers set the plugin service object, hidden
 * partition numbers and path, and restore type through setters, then call D2DRestore. D2DRestore
 * marks the hidden partition bootable through the plugin and writes a Restore.dat INI file under
 * the hidden partition path. Launch3rdPartyTool runs each command stored in a registry key, using
 * LaunchThirdPartyTool to split it into executable and arguments and GetWorkingFolder to pick its
 * folder. D2DReboot asks WMI for a reboot. Every step logs through StartLog, which writes only
 * while logging is switched on.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Principal;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Globalization;
using System.Management;

namespace eRecoveryKernel
 {
    public class RestoreClass
    {
        /// <summary>
        /// Gates StartLog; false by default, so nothing is logged until bLogValue sets it.
        /// </summary>
        bool                        bLog;
        /// <summary>
        /// Selects the Source and SelectedOS values D2DRestore writes to Restore.dat.
        /// </summary>
        D2D_RESTORE_TYPE_ENUM       D2DRestoreType;
        /// <summary>
        /// Supplies the disk and partition numbers for SetHiddenPartitionActive.
        /// </summary>
        PARTITION_INFO              HiddenPartitionInfo;
        /// <summary>
        /// Performs the boot-partition change and the Restore.dat writes. While it is null,
        /// SetHiddenPartitionActive reports success without acting and SetRestoreDat returns false.
        /// </summary>
        Alririo.eRecovery.Svc.eRySvc   eRyPluginObject;
        /// <summary>
        /// Folder that SetRestoreDat appends the Restore.dat file name to.
        /// </summary>
        string                      szHiddenPartitionPath;
        PLATFORM_BRAND              BrandEnum;
        DUAL_LOAD_INFO              DualLoadInfo;

        /// <summary>
        /// Same defaults as the brand constructor, except that BrandEnum keeps its zero value,
        /// UNKNOWN.
        /// </summary>
        public RestoreClass()
        {
            bLog = false;
            D2DRestoreType = D2D_RESTORE_TYPE_ENUM.UNKNOWN;
            HiddenPartitionInfo = new PARTITION_INFO();
            eRyPluginObject = null;
            szHiddenPartitionPath = "";
            DualLoadInfo = new DUAL_LOAD_INFO();
        }

        public RestoreClass(PLATFORM_BRAND PlatformBrandEnum)
        {
            bLog = false;
            D2DRestoreType = D2D_RESTORE_TYPE_ENUM.UNKNOWN;
            HiddenPartitionInfo = new PARTITION_INFO();
            eRyPluginObject = null;
            szHiddenPartitionPath = "";
            BrandEnum = PlatformBrandEnum;
            DualLoadInfo = new DUAL_LOAD_INFO();
        }

        /// Basic methods
        public bool bLogValue
        {
            // Set this before the other setters, because their log lines are dropped while it is
            // false.
            set { bLog = value; }
        }

        public DUAL_LOAD_INFO DualLoadInfoValue
        {
            set { DualLoadInfo = value; }
        }

        /// <summary>
        /// The setter logs value.ToString() before storing the value, so passing null throws
        /// NullReferenceException and leaves the field unchanged.
        /// </summary>
        public Alririo.eRecovery.Svc.eRySvc eRyPluginObjectValue
        {
            set
            {
                StartLog("RestoreClass: set eRyPluginObjectValue");
                StartLog("eRyPluginObjectValue = " + value.ToString());
                eRyPluginObject = value;
            }
        }

        /// <summary>
        /// The only property with a getter; D2DRestore reads the stored value to choose the
        /// Restore.dat entries.
        /// </summary>
        public D2D_RESTORE_TYPE_ENUM D2DRestoreTypeValue
        {
            get
            {
                return D2DRestoreType;
            }
            set
            {
                StartLog("RestoreClass: set D2DRestoreTypeValue");
                StartLog("D2DRestoreTypeValue = " + value.ToString());
                D2DRestoreType = value;
            }
        }

        /// <summary>
        /// Like the plugin setter, this calls ToString on the value before storing it.
        /// </summary>
        public PARTITION_INFO HiddenPartitionInfoValue
        {
            set
            {
                StartLog("RestoreClass: HiddenPartitionInfoValue = " + value.ToString());
                HiddenPartitionInfo = value;
            }
        }

        /// <summary>
        /// SetRestoreDat appends a backslash and Restore.dat, so "X:" becomes "X:\Restore.dat".
        /// </summary>
        public String HiddenPartitionPathValue
        {
            set
            {
                StartLog("RestoreClass: set HiddenPartitionPathValue");
                StartLog("HiddenPartitionPathValue = " + value);
                szHiddenPartitionPath = value;
            }
        }

        /// <summary>
        /// Activates the hidden partition first, then records the restore choice. Returns false
        /// only when activation fails. A failed Restore.dat write is logged, and the method still
        /// returns true.
        /// </summary>
        public bool D2DRestore()
        {
            StartLog("RestoreClass: D2DRestore()");

            // Passes the partition number plus one, so a stored nPartitionNumber of 0 reaches the
            // plugin as partition 1.
            if (false == SetHiddenPartitionActive(HiddenPartitionInfo.nDiskNumber, HiddenPartitionInfo.nPartitionNumber+1))
            {
                return false;
            }

            String szRestoreType, szScenario;
            // PARTIAL_RESTORE gives PR_Info with scenario 1, and DUAL_LOAD_SECOND_OS gives FD_Info
            // with scenario 2. Every other value gives FD_Info with scenario 1, including UNKNOWN
            // and USER_BACKUP, which reach the default branch.
            switch (D2DRestoreType)
            {
                case D2D_RESTORE_TYPE_ENUM.FACTORY_DEFAULT:
                    szRestoreType = "FD_Info";
                    szScenario = "1";
                    break;
                case D2D_RESTORE_TYPE_ENUM.PARTIAL_RESTORE:
                    szRestoreType = "PR_Info";
                    szScenario = "1";
                    break;
                case D2D_RESTORE_TYPE_ENUM.DUAL_LOAD_FIRST_OS:
                    szRestoreType = "FD_Info";
                    szScenario = "1";
                    break;
                case D2D_RESTORE_TYPE_ENUM.DUAL_LOAD_SECOND_OS:
                    szRestoreType = "FD_Info";
                    szScenario = "2";
                    break;
                default:
                    szRestoreType = "FD_Info";
                    szScenario = "1";
                    break;
            }

            // DirectRestore is always written as Yes, and the remaining seven keys are all written
            // as 1024.
            if(false == SetRestoreDat(szRestoreType, szScenario, "Yes", "1024", "1024", "1024", "1024", "1024", "1024", "1024") )
            {
                StartLog("SetRestoreDat fail.");
            }
 
            // Returns true whatever SetRestoreDat returned; that failure shows only in the log.
            return true;
        }

        /// <summary>
        /// Hands the numbers unchanged to the plugin's diskpart-based call and returns its result.
        /// </summary>
        public bool SetHiddenPartitionActive(int DiskNumber, int PartitionNumber)
        {
            StartLog("RestoreClass: SetHiddenPartitionActive()");
            StartLog("DiskNumber = " + DiskNumber.ToString());
            StartLog("PartitionNumber = " + PartitionNumber.ToString());

            // The && short-circuits, so with no plugin object nothing is called and the method
            // falls through to true.
            if ((null != eRyPluginObject) && (false == eRyPluginObject.SetBootFormHiddenPartitionDiskpart(DiskNumber, PartitionNumber)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false as soon as WMI reports a computer model on a fixed list. It returns true
        /// otherwise, including when the model is missing or the query throws.
        /// </summary>
        bool CheckWMISupported()
        {
            string szModel = "";
            try
            {                
                // Win32_ComputerSystem normally yields one instance, but every returned instance
                // is checked.
                ObjectQuery ComputerSystemQuery = new ObjectQuery("Select * from Win32_ComputerSystem");
                ManagementObjectSearcher ComputerSystemSearcher = new ManagementObjectSearcher(ComputerSystemQuery);                
                if (null != ComputerSystemSearcher)
                {
                    foreach (ManagementObject mObj in ComputerSystemSearcher.Get())
                    {
                        if (null != mObj["Model"])
                        {
                            // Upper-cases with a fixed en-US culture that ignores user overrides,
                            // so lower-case model text matches the upper-case cases whatever the
                            // machine's locale.
                            szModel = mObj["Model"].ToString().ToUpper(new CultureInfo("en-US", false));
                            StartLog(szModel);
                            // Eight listed model names return false; any other name falls through
                            // to the next instance.
                            switch (szModel)
                            {
                                case "DX4300":
                                    return false;
                                case "IXTREME M5120":
                                    return false;
                                case "SX2300":
                                    return false;
                                case "IMEDIA S3210":
                                    return false;
                                case "IPOWER G5650":
                                    return false;
                                case "IPOWER G5660":
                                    return false;
                                case "IXTREME M3720":
                                    return false;
                                case "IMEDIA S1720":
                                    return false;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch
            {                
            }

            // WMI exceptions are swallowed above, so a failed query counts as supported.
            return true;
        }

        /// <summary>
        /// Writes the ten values as INI entries into Restore.dat. Each parameter is named
        /// Section_Key for the entry it fills. Stops at the first failed write and returns false,
        /// leaving earlier keys in place. Returns false without writing when no plugin object is
        /// set.
        /// </summary>
        public bool SetRestoreDat(String eRecovery_Source, 
                                    String eRecovery_SelectedOS, 
                                    String Action_DirectRestore, 
                                    String DiscType_IsUser, 
                                    String TotalDisc_DiscNumber, 
                                    String DiscKind_DiscKind, 
                                    String ToolDisc_ToolDiscEnd, 
                                    String ImageDisc_ImageDiscEnd, 
                                    String PatchDisc_PatchDiscEnd, 
                                    String PatchDisc_Exist)
        {
            StartLog("RestoreClass: SetRestoreDat()");
            StartLog("eRecovery_Source = " + eRecovery_Source);
            StartLog("eRecovery_SelectedOS =" + eRecovery_SelectedOS);
            StartLog("Action_DirectRestore = " + Action_DirectRestore);
            StartLog("DiscType_IsUser = " + DiscType_IsUser);
            StartLog("TotalDisc_DiscNumber = " + TotalDisc_DiscNumber);
            StartLog("DiscKind_DiscKind = " + DiscKind_DiscKind);
            StartLog("ToolDisc_ToolDiscEnd = " + ToolDisc_ToolDiscEnd);
            StartLog("ImageDisc_ImageDiscEnd = " + ImageDisc_ImageDiscEnd);
            StartLog("PatchDisc_PatchDiscEnd = " + PatchDisc_PatchDiscEnd);
            StartLog("PatchDisc_Exist = " + PatchDisc_Exist);

            String szPathRestoreInfo;

            // With szHiddenPartitionPath "X:" this yields "X:\Restore.dat".
            szPathRestoreInfo = szHiddenPartitionPath + "\\Restore.dat";

            // Only the plugin object writes the file.
            if (null != eRyPluginObject)
            {
                //[eRecovery]
                //Source=
                //SelectedOS=
                if (false == eRyPluginObject.AdminWritePrivateProfileString("eRecovery", "Source", eRecovery_Source, szPathRestoreInfo))
                {
                    return false;
                }

                if (false == eRyPluginObject.AdminWritePrivateProfileString("eRecovery", "SelectedOS", eRecovery_SelectedOS, szPathRestoreInfo))
                {
                    return false;
                }
                //[Action]
                //DirectRestore=
                if (false == eRyPluginObject.AdminWritePrivateProfileString("Action", "DirectRestore", Action_DirectRestore, szPathRestoreInfo))
                {
                    return false;
                }
                //[DiscType]
                //IsUser=
                if (false == eRyPluginObject.AdminWritePrivateProfileString("DiscType", "IsUser", DiscType_IsUser, szPathRestoreInfo))
                {
                    return false;
                }
                //[TotalDisc]
                //DiscNumber=
                if (false == eRyPluginObject.AdminWritePrivateProfileString("TotalDisc", "DiscNumber", TotalDisc_DiscNumber, szPathRestoreInfo))
                {
                    return false;
                }
                //[DiscKind]
                //DiscKind=
                if (false == eRyPluginObject.AdminWritePrivateProfileString("DiscKind", "DiscKind", DiscKind_DiscKind, szPathRestoreInfo))
                {
                    return false;
                }
                //[ToolDisc]
                //ToolDiscEnd=
                if (false == eRyPluginObject.AdminWritePrivateProfileString("ToolDisc", "ToolDiscEnd", ToolDisc_ToolDiscEnd, szPathRestoreInfo))
                {
                    return false;
                }
                //[ImageDisc]
                //ImageDiscEnd=
                if (false == eRyPluginObject.AdminWritePrivateProfileString("ImageDisc", "ImageDiscEnd", ImageDisc_ImageDiscEnd, szPathRestoreInfo))
                {
                    return false;                    
                }
                //[PatchDisc]
                //PatchDiscEnd=
                //Exist=
                if (false == eRyPluginObject.AdminWritePrivateProfileString("PatchDisc", "PatchDiscEnd", PatchDisc_PatchDiscEnd, szPathRestoreInfo))
                {
                    return false;
                }
                if (false == eRyPluginObject.AdminWritePrivateProfileString("PatchDisc", "Exist", PatchDisc_Exist, szPathRestoreInfo))
                {
                    return false;
                }

                // Reached only after all ten writes succeed.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs every value under HKLM\SOFTWARE\OEM\D2DAction as a command, one after another, each
        /// blocking until its process exits. Returns false only when the key cannot be opened;
        /// launch failures are logged and the loop continues.
        /// </summary>
        public bool Launch3rdPartyTool()
        {
            // OpenSubKey opens the key read-only and returns null when it does not exist.
            RegistryKey D2DActionRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\D2DAction");

            if (null != D2DActionRegKey)
            {
                String[] RegOEMValueNames = D2DActionRegKey.GetValueNames();
                foreach (String RegOEMValueName in RegOEMValueNames)
                {
                    // Values that are not strings are launched using their ToString text.
                    Object LuanchCommandObject = D2DActionRegKey.GetValue(RegOEMValueName);                    
                    if (null != LuanchCommandObject)
                    {
                        // Each call waits for its tool to exit, so the tools run one at a time,
                        // never in parallel.
                        if (false == LaunchThirdPartyTool(LuanchCommandObject.ToString()))
                        {
                            StartLog("LaunchThirdPartyTool fail. Command = " + LuanchCommandObject.ToString());
                        }
                    }
                }
                D2DActionRegKey.Close();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits the command into executable path and arguments, using a leading quote or else the
        /// first space, then starts the tool hidden and waits for it. Returns false when the path
        /// is not an existing file or starting the process throws.
        /// </summary>
        public bool LaunchThirdPartyTool(String szLaunchCommand)
        {
            int nIndex = 0;

            //remove leading blanks;
            nIndex = szLaunchCommand.IndexOf(" ");
            // Strips leading spaces one at a time; tabs are not removed. A command of only spaces
            // ends as an empty string, which later fails File.Exists and returns false.
            while (nIndex == 0)
            {
                szLaunchCommand = szLaunchCommand.Substring(nIndex + 1, szLaunchCommand.Length - nIndex - 1);
                nIndex = szLaunchCommand.IndexOf(" ");
            }

            //get first paramter;
            nIndex = szLaunchCommand.IndexOf("\"");
            String szProcessPath, szArgs;
            // Quoted form. For "\"C:\Tools\a.exe\" /s", both strings first drop the opening quote;
            // the closing quote at index 14 gives path C:\Tools\a.exe and arguments " /s", trimmed
            // below to "/s".
            if (nIndex == 0)
            {
                szProcessPath = szLaunchCommand.Substring(nIndex + 1);
                szArgs = szLaunchCommand.Substring(nIndex + 1);

                //remove "
                nIndex = szProcessPath.IndexOf("\"");
                if (nIndex != -1)
                {
                    szProcessPath = szProcessPath.Substring(0, nIndex);
                    // A closing quote that is the last character leaves no arguments.
                    if (szArgs.Length != nIndex+1)
                    {
                        szArgs = szArgs.Substring(nIndex + 1, szArgs.Length - nIndex - 1);
                    }
                    else
                    {
                        szArgs = "";
                    }
                }
                else
                {
                    // With no closing quote, everything after the opening quote is the path and
                    // there are no arguments.
                    szArgs = "";
                }

                //remove leading blanks;
                if (szArgs.Length != 0)
                {
                    nIndex = szArgs.IndexOf(" ");
                    while (nIndex == 0)
                    {
                        szArgs = szArgs.Substring(nIndex + 1);
                        nIndex = szArgs.IndexOf(" ");
                    }
                }
            }
            else
            {
                // Unquoted form splits at the first space, so "a.exe -x" gives path a.exe and
                // arguments -x. An unquoted path containing spaces is cut at its first space.
                nIndex = szLaunchCommand.IndexOf(" ");
                if (nIndex != -1)
                {
                    szProcessPath = szLaunchCommand.Substring(0, nIndex);
                    // A single trailing space, as in "a.exe ", leaves nothing after it, so the
                    // arguments are empty.
                    if (nIndex+1 != szLaunchCommand.Length)
                    {
                        szArgs = szLaunchCommand.Substring(nIndex + 1, szLaunchCommand.Length - nIndex - 1);
                    }
                    else
                    {
                        szArgs = "";
                    }

                    if (szArgs.Length != 0)
                    {
                        nIndex = szArgs.IndexOf(" ");
                        while (nIndex == 0)
                        {
                            szArgs = szArgs.Substring(nIndex + 1);
                            nIndex = szArgs.IndexOf(" ");
                        }
                    }
                }
                else
                {
                    // With no space at all, the whole command is the path.
                    szProcessPath = szLaunchCommand;
                    szArgs = "";
                }
            }

            // The assertion runs only in debug builds; elsewhere an empty path reaches
            // File.Exists, which returns false for it.
            Debug.Assert(0 < szProcessPath.Length);

            if (true == File.Exists(szProcessPath))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(szProcessPath);
                String szWorkingFolder = "";
                try
                {
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    //set arguments
                    if (0 != szArgs.Length)
                    {
                        startInfo.Arguments = szArgs;
                    }

                    //set working folder
                    if(true == GetWorkingFolder(szProcessPath, ref szWorkingFolder))
                    {
                        startInfo.WorkingDirectory = szWorkingFolder;
                    }

                    Process process = System.Diagnostics.Process.Start(startInfo);                    
                    // Blocks with no timeout until the tool exits, which also holds up the
                    // caller's loop.
                    process.WaitForExit();
                    process.Dispose();
                }
                catch
                {
                    // Any exception while configuring, starting or waiting on the process becomes
                    // false.
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Derives a path's folder: everything before the last backslash, or else everything up to
        /// and including a colon. Returns false for a bare file name and leaves szWorkingFolder
        /// unchanged.
        /// </summary>
        public bool GetWorkingFolder(String szProcessPath, ref String szWorkingFolder)
        {
            int nIndex = 0;
            String szBackup = szProcessPath;

            // Only checks that some backslash exists; the loop below finds the last one.
            nIndex = szProcessPath.IndexOf("\\");
            if (-1 != nIndex)
            {
                // Scans from the end. For C:\Tools\a.exe the last backslash is at index 8, and
                // removing from there leaves C:\Tools; C:\a.exe leaves C:.
                for (int i = szBackup.Length - 1; i >= 0; i--)
                {
                    if (0 == String.Compare(szBackup, i, "\\", 0, 1))
                    {
                        nIndex = i;
                        szBackup = szBackup.Remove(nIndex, (szBackup.Length - i));
                        break;
                    }
                }
                szWorkingFolder = szBackup;
            }
            else
            {
                nIndex = szProcessPath.IndexOf(":");
                if (-1 != nIndex)
                {
                    // For C:a.exe this gives C:.
                    szWorkingFolder = szProcessPath.Substring(0, nIndex + 1);
                }
                else
                {
                    // A bare name such as a.exe has no folder to derive.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Requests a reboot through WMI Win32Shutdown and returns true whenever no exception
        /// escapes; WMI exceptions are not caught here.
        /// </summary>
        public bool D2DReboot()
        {
            StartLog("RestoreClass: D2DReboot()");

            ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
            // Binds the class object before its scope options and method parameters are used.
            mc.Get();

            // Enables required security privilege.
            mc.Scope.Options.EnablePrivileges = true;
            ManagementBaseObject inParams = mc.GetMethodParameters("Win32Shutdown");

            // Flags: // 0 (0x0) Log Off 
            // 4 (0x4) Forced Log Off (0 + 4) 
            // 1 (0x1) Shutdown 
            // 5 (0x5) Forced Shutdown (1 + 4) 
            // 2 (0x2) Reboot 
            // 6 (0x6) Forced Reboot (2 + 4) 
            // 8 (0x8) Power Off 
            // 12 (0xC) Forced Power Off (8 + 4) 
            inParams["Flags"] = ((int)0x02).ToString(); // reboot here. 
            // The call is made on each instance GetInstances returns. InvokeMethod's result is
            // discarded, so a refused shutdown still returns true.
            foreach (ManagementObject mo in mc.GetInstances())
            {
                mo.InvokeMethod("Win32Shutdown", inParams, null);
            }

            return true;
        }

        /// <summary>
        /// Adds one entry per call to KernelLog.ini under the Public folder, or under
        /// ALLUSERSPROFILE when Public is not defined. Does nothing while bLog is false.
        /// </summary>
        public void StartLog(String LogString)
        {
            if (true == bLog)
            {
                DateTime CurrentTime = DateTime.Now;
                // Adding the tick count makes repeated messages separate keys rather than one key
                // written again.
                String szTime = CurrentTime.ToString() + " " + CurrentTime.Millisecond.ToString() + " nSec " + CurrentTime.Ticks.ToString() + " Ticks ";
                String szLogPath;

                if (null == Environment.GetEnvironmentVariable("Public"))
                {
                    szLogPath = Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management\\KernelLog.ini";
                }
                else
                {
                    szLogPath = Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management\\KernelLog.ini";
                }

                // The INI write needs the folder to exist, so the folder is created when the log
                // file is missing.
                if (false == File.Exists(szLogPath))
                {
                    if (null == Environment.GetEnvironmentVariable("Public"))
                    {
                        System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management");
                    }
                    else
                    {
                        System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management");
                    }
                }

                // Section eRecovery; the key is the timestamp text followed by the message, and
                // the value is always 0.
                eRyImport.WritePrivateProfileString("eRecovery", szTime + " " + LogString, "0", szLogPath);
            }
        }
    }
}
