/*
 * Gathers the machine facts a recovery tool needs and runs its disk actions: partitions, optical
 * drives, the hidden recovery partition, OS version, dual-boot settings and preload-file state.
 * The constructor fixes most facts once, in order: it creates the service object, tests process
 * bitness, reads the install path, runs the hidden-partition checker and reads its registry
 * results, then reads dual-load settings. The partition list is built by WMI queries only when
 * UpdatePartitionInfo runs, and the lookups that follow read that list. The optical-drive methods
 * need an engine passed in through BurnEngineValue first. Logging goes to an INI file once
 * bLogValue is set to true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using eRecoveryKernel;
using Microsoft.Win32.SafeHandles; 
using System.Management;
using eRecoveryKernel.Enum;  
namespace eRecoveryKernel
{
    /// <summary>
    /// Holds shared state that callers fill in stages. Call UpdatePartitionInfo before any
    /// partition lookup. Set BurnEngineValue before any optical-drive call.
    /// </summary>
    public class SystemConfigClass
    {

        /// <summary>
        /// Gates StartLog. It is false during construction because it can only be set through
        /// bLogValue afterwards, so the constructors' own StartLog calls write nothing.
        /// </summary>
        private bool bLog = false;
        public string szLogPath = "";
        /// <summary>
        /// Remains UNKNOWN when the parameterless constructor is used; only the second constructor
        /// assigns it.
        /// </summary>
        private PLATFORM_BRAND PlatformBrandEnum = PLATFORM_BRAND.UNKNOWN;

        // variables from constructor
        private Alririo.eRecovery.Svc.eRySvc eRyPluginObject = null;
        /// <summary>
        /// Filled by InitInstallPath. It stays empty when the registry key is absent. CheckHid uses
        /// its own local of the same name and never reads this field.
        /// </summary>
        public string szeRyInstallPath = "";  // install path
        public string sz3rdPartition = "";
        /// <summary>
        /// Set from the burn engine's count by UpdateODDInfo and InitODDInfo. It can exceed
        /// ODDInfoList.Count when some drives fail to report.
        /// </summary>
        public int nODDCount = 0;             // optical drive count
        /// <summary>
        /// Target window for RestoreSWCD's posted message. It is 0 until a caller assigns it.
        /// </summary>
        public int eRyUIHwnd = 0;             // the eRyUI hWnd

        /// <summary>
        /// Empty until UpdatePartitionInfo runs. Every lookup scans it in insertion order and
        /// returns the first match, or null when nothing matches.
        /// </summary>
        public List<PARTITION_INFO> PartitionInfoList = new List<PARTITION_INFO>();
        /// <summary>
        /// Rebuilt from scratch by UpdateODDInfo. InitODDInfo only appends to it.
        /// </summary>
        public List<SYSTEM_ODD_INFO> ODDInfoList = new List<SYSTEM_ODD_INFO>();
        /// <summary>
        /// Derived from IntPtr.Size, so it is true only when the current process itself runs as
        /// 64-bit.
        /// </summary>
        public bool bIsX64 = false;        // Works on a 64-bit system.
        /// <summary>
        /// Starts true and is cleared only by CheckHid, when the checker's AllowPartialRestore
        /// value reads "0".
        /// </summary>
        public bool bPartialRestoreAllowed = true;
        /// <summary>
        /// Null until BurnEngineValue is set. GetODDCount, UpdateODDInfo and InitODDInfo call into
        /// it directly.
        /// </summary>
        protected MSBurningEngine.BurningEngine WinBurnEngine = null;

        /// <summary>
        /// Holds only VISTA or XP, because GetOSVersion returns nothing else.
        /// </summary>
        protected OS_ENUM OSenum = OS_ENUM.UNKNOWN;
        /// <summary>
        /// These two flags are stored and exposed through properties only; no shown logic reads
        /// them.
        /// </summary>
        public bool bIseRecoveryBurning = false;
        public bool bIsNeedToRefreshODD = false;

        /// <summary>
        /// CheckHid's verdict on the hidden partition, exposed as 1 or 0 by bHidPartVaildValue.
        /// </summary>
        public bool bHidPartValid = false;
        public DUAL_LOAD_INFO DualLoadInfo = null;
        /// <summary>
        /// main information class
        /// </summary>
        public SystemConfigClass()
        {
            // The service object must exist before CheckHid, which launches the checker through
            // it.
            eRyPluginObject = ConnectToSrvDll();
            IsX64System(); // check whether the system is 64-bit
            InitInstallPath(); // get the eRecovery install path
            OSenum = GetOSVersion();
            // CheckHid can clear bPartialRestoreAllowed through the ref argument as a side effect
            // of computing its result.
            bHidPartValid = CheckHid(ref bPartialRestoreAllowed);
            // The object is created before the call because GetSystemDualLoadInfo sets fields on
            // an existing instance.
            DualLoadInfo = new DUAL_LOAD_INFO();
            GetSystemDualLoadInfo(ref DualLoadInfo);
        }

        /// <summary>
        /// Runs the same start-up sequence as the parameterless constructor and also records the
        /// platform brand first.
        /// </summary>
        public SystemConfigClass(PLATFORM_BRAND PlatformBrand)
        {
            PlatformBrandEnum = PlatformBrand;
            eRyPluginObject = ConnectToSrvDll();
            IsX64System(); // check whether the system is 64-bit
            InitInstallPath(); // get the eRecovery install path
            OSenum = GetOSVersion();
            bHidPartValid = CheckHid(ref bPartialRestoreAllowed);
            DualLoadInfo = new DUAL_LOAD_INFO();
            GetSystemDualLoadInfo(ref DualLoadInfo);
        }

        /// <summary>
        /// Write-only. It must be assigned before any optical-drive method runs, because those
        /// methods use the engine without a null check.
        /// </summary>
        public MSBurningEngine.BurningEngine BurnEngineValue
        {
            set
            {
                WinBurnEngine = value;
            }
        }

        /// <summary>
        /// Write-only switch for StartLog. Set it to true to start writing to the log file.
        /// </summary>
        public bool bLogValue
        {
            set
            {
                bLog = value;
            }
        }

        /// <summary>
        /// Returns the service object created at construction. Each read writes a log line when
        /// logging is on.
        /// </summary>
        public Alririo.eRecovery.Svc.eRySvc eRyPluginObjectValue
        {
            get
            {
                StartLog("SystemConfigClass: get eRyPluginObjectValue");
                return eRyPluginObject;
            }
        }

        /// <summary>
        /// Turns the bool into 1 or 0 for callers that expect an integer.
        /// </summary>
        public int bHidPartVaildValue
        {
            get
            {
                if (bHidPartValid)
                {
                    return 1;
                }

                return 0;
            }
        }

        public int bPartialRestoreAllowValue
        {
            get
            {
                if (bPartialRestoreAllowed)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Returns true straight away when Windows setup has not reached IMAGE_STATE_COMPLETE.
        /// Otherwise it runs HidChk.exe from the install folder and reads the checker's registry
        /// results. The partition is invalid if any of six items equals "0". The ref flag is
        /// cleared when AllowPartialRestore is "0". Every failure along the way is logged and does
        /// not stop the later steps.
        /// </summary>
        private bool CheckHid(ref bool bPartialRestoreAllowed)
        {
            bool bResult = true;
            // Default used when the registry does not supply an install path. The registry value
            // overwrites it only when the read succeeds.
            string szeRyInstallPath = eRyConstants.PATH_DEFAULT_INSTALL;
            string szHidChk = "\\HidChk.exe";

            try
            {
                // A missing ImageState value makes GetValue return null, so ToString throws. The
                // catch below logs it and the check goes on to the checker step.
                using (Microsoft.Win32.RegistryKey aKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Setup\\State")) //lint -esym(1058,aKey)
                {
                    if (aKey != null)
                    {
                        if (aKey.GetValue("ImageState").ToString() != "IMAGE_STATE_COMPLETE")
                        {
                            // The early return skips the checker entirely and leaves
                            // bPartialRestoreAllowed unchanged.
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StartLog("CheckHid exception: SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Setup\\State" + ex.Message);
            }

            try
            {
                using (Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\eRecovery")) //lint -esym(1058,Key)
                {
                    if (Key != null)
                    {
                        // If the value is missing, ToString throws before the assignment, so the
                        // default path is kept. An empty string is kept as is and only logged.
                        szeRyInstallPath = Key.GetValue("InstallPath").ToString();
                        if (szeRyInstallPath == "")
                        {
                            StartLog("CheckHid error: InstallPath is empty");
                        }
                    }
                    else
                    {
                        StartLog("CheckHid error: SOFTWARE\\OEM\\Recovery Management\\eRecovery ETF Registry is null");
                    }
                }
            }
            catch (Exception ex)
            {
                StartLog("CheckHid Exception: SOFTWARE\\OEM\\Recovery Management\\eRecovery" + ex.Message);
            }

            // A failed launch is only logged. The HiddenChecker values below are read either way.
            if (!eRyPluginObject.LaunchProcessWaitTime(szeRyInstallPath + szHidChk, "/ery", 0))
            {
                StartLog("CheckHid Error: Launch " + szHidChk + " Failed");
            }
            
            // The six result values the checker is read back through. One "0" among them is enough
            // to fail the check.
            string[] HidentChkItem = { "BootableFile", "FDImageCorrect", "HidPartLabel", "IsUser", "PatchDisc", "SoftwareDisc" };
            // This key is not wrapped in using. It is closed explicitly below, and both reads
            // between are caught, so Close is reached whenever the key exists.
            Microsoft.Win32.RegistryKey ChkResultKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\eRecovery\\HiddenChecker");//lint -esym(1058,ChkResultKey)

            if (ChkResultKey != null)
            {
                try
                {
                    // Any single item equal to "0" marks the partition invalid. A missing item
                    // reads as empty, so it marks nothing and the later items are still checked.
                    foreach (string item in HidentChkItem)
                    {
                        if ((ChkResultKey != null) && (ChkResultKey.GetValue(item, "").ToString() == "0"))
                        {
                            bResult = false;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    StartLog("CheckHid Exception: Check Hidden Partition Items exception" + ex.Message);
                }

                try
                {
                    // This read has no default. A missing value therefore throws, gets logged, and
                    // leaves the flag as it was.
                    if ((ChkResultKey != null) && (ChkResultKey.GetValue("AllowPartialRestore").ToString() == "0"))
                    {
                        bPartialRestoreAllowed = false;
                    }
                }
                catch (Exception ex)
                {
                    StartLog("CheckHid Exception: Check Hidden Partition Items exception" + ex.Message);
                }
                ChkResultKey.Close();
            }
            else
            {
                StartLog("CheckHid error: SOFTWARE\\OEM\\Recovery Management\\eRecovery\\HiddenChecker check hidden registry is null");
            }
            
            // True unless a checker item read "0". The early return above also yields true.
            return bResult;
        }

        /// <summary>
        /// Returns the first HIDDEN_PARTITION entry, or null when there is none or the list has not
        /// been built yet.
        /// </summary>
        public PARTITION_INFO HiddenPartitionInfoValue
        {
            get
            {
                StartLog("SystemConfigClass: get HiddenPartitionInfoValue");
                if (PartitionInfoList.Count != 0)
                {
                    for (int i = 0; i < PartitionInfoList.Count; i++)
                    {
                        if (PartitionInfoList[i].nPartitionStatus == PARTITION_STATUS_ENUM.HIDDEN_PARTITION)
                        {
                            StartLog("HiddenPartitionInfoValue = " + PartitionInfoList[i].szDriverLetter);
                            return PartitionInfoList[i];
                        }
                    }
                }

                return null;
            }
        }
        /// <summary>
        /// Runs FindOSPartitionInfo twice, once for the log line and once for the result. A null
        /// result concatenates as empty text in the log.
        /// </summary>
        public PARTITION_INFO OSPartitionInfoValue
        {
            get
            {
                StartLog("SystemConfigClass: get OSPartitionInfoValue");
                StartLog("OSPartitionInfoValue = " + FindOSPartitionInfo());
                return FindOSPartitionInfo();
            }
        }

        public OS_ENUM OSVersionValue
        {
            get
            {
                return OSenum;
            }
        }

        public bool bIseRecoveryBurningValue
        {
            get
            {
                return bIseRecoveryBurning;
            }

            set
            {
                bIseRecoveryBurning = value;
            }
        }

        public bool bIsNeedToRefreshODDValue
        {
            get
            {
                return bIsNeedToRefreshODD;
            }

            set
            {
                bIsNeedToRefreshODD = value;
            }
        }

        /// <summary>
        /// Recomputed on every read by CheckSWCDFiles. The integer codes are listed on that method.
        /// </summary>
        public int IsNeedToExtraceSWCDValue//lint !e1540
        {
            get
            {
                StartLog("SystemConfigClass: get IsNeedToExtraceSWCDValue");
                return CheckSWCDFiles();
            }
        }

        /// <summary>
        /// Reads IsDualLoad, FirstOS and SecondOS under the DualLoad key. Any missing value, any
        /// non-numeric value, or an OS code outside 1 to 3 resets the info to non-dual with UNKNOWN
        /// for both OSes and returns false. Example: 1, 3, 1 gives a dual-load system with WIN7
        /// first and XP second, folder "D2D_XP", and returns true.
        /// </summary>
        private bool GetSystemDualLoadInfo(ref DUAL_LOAD_INFO DualLoadInfo)
        {
            int nValue = 0;
            Object objTemp = null;
            BaseFunctionClass m_BaseFunction = new BaseFunctionClass();
            try
            {
                if (!m_BaseFunction.GetRegistryKeyObj("SOFTWARE\\OEM\\Recovery Management\\eRecovery\\HiddenChecker\\DualLoad", "IsDualLoad", ref objTemp))
                {
                    DualLoadInfo.bIsDualLoadSystem = false;
                    DualLoadInfo.FirstOS = OS_ENUM.UNKNOWN;
                    DualLoadInfo.SecondOS = OS_ENUM.UNKNOWN;
                    return false;
                }
                else
                {
                    // Only 1 sets the dual-load flag. Any other number leaves it as it was and
                    // still goes on to read the OS values, so the method can return true without
                    // marking the system dual-load.
                    nValue = Convert.ToInt32(objTemp);
                    if (nValue == 1)
                    {
                        DualLoadInfo.bIsDualLoadSystem = true;
                    }
                }

                // objTemp is reused across the three reads. Each read overwrites it before it is
                // converted.
                if (!m_BaseFunction.GetRegistryKeyObj("SOFTWARE\\OEM\\Recovery Management\\eRecovery\\HiddenChecker\\DualLoad", "FirstOS", ref objTemp))
                {
                    DualLoadInfo.bIsDualLoadSystem = false;
                    DualLoadInfo.FirstOS = OS_ENUM.UNKNOWN;
                    DualLoadInfo.SecondOS = OS_ENUM.UNKNOWN;
                    return false;
                }
                //convert: XP=1, VISTA=2, WIN7=3
                nValue = Convert.ToInt32(objTemp);
                if (nValue == 1)
                {
                    DualLoadInfo.FirstOS = OS_ENUM.XP;
                }
                else if (nValue == 2)
                {
                    DualLoadInfo.FirstOS = OS_ENUM.VISTA;
                }
                else if (nValue == 3)
                {
                    DualLoadInfo.FirstOS = OS_ENUM.WIN7;
                }
                else
                {
                    // Any code other than 1, 2 or 3 is treated the same as a missing value.
                    DualLoadInfo.bIsDualLoadSystem = false;
                    DualLoadInfo.FirstOS = OS_ENUM.UNKNOWN;
                    DualLoadInfo.SecondOS = OS_ENUM.UNKNOWN;
                    return false;
                }
                
                if (!m_BaseFunction.GetRegistryKeyObj("SOFTWARE\\OEM\\Recovery Management\\eRecovery\\HiddenChecker\\DualLoad", "SecondOS", ref objTemp))
                {
                    DualLoadInfo.bIsDualLoadSystem = false;
                    DualLoadInfo.FirstOS = OS_ENUM.UNKNOWN;
                    DualLoadInfo.SecondOS = OS_ENUM.UNKNOWN;
                    return false;
                }
                //convert: XP=1, VISTA=2, WIN7=3
                nValue = Convert.ToInt32(objTemp);
                if (nValue == 1)
                {
                    DualLoadInfo.SecondOS = OS_ENUM.XP;
                    // Only the second OS gets a folder name. The failure paths do not reset
                    // szSecondOSFolderName.
                    DualLoadInfo.szSecondOSFolderName = "D2D_XP";
                }
                else if (nValue == 2)
                {
                    DualLoadInfo.SecondOS = OS_ENUM.VISTA;
                    DualLoadInfo.szSecondOSFolderName = "D2D_Vista";
                }
                else if (nValue == 3)
                {
                    DualLoadInfo.SecondOS = OS_ENUM.WIN7;
                    DualLoadInfo.szSecondOSFolderName = "D2D_Win7";
                }
                else
                {
                    DualLoadInfo.bIsDualLoadSystem = false;
                    DualLoadInfo.FirstOS = OS_ENUM.UNKNOWN;
                    DualLoadInfo.SecondOS = OS_ENUM.UNKNOWN;
                    return false;
                }
            }
            catch
            {
                // A conversion or registry exception resets the info in the same way as a missing
                // value.
                DualLoadInfo.bIsDualLoadSystem = false;
                DualLoadInfo.FirstOS = OS_ENUM.UNKNOWN;
                DualLoadInfo.SecondOS = OS_ENUM.UNKNOWN;
                return false;
                
            }
            
            return true;
        }

        /// <summary>
        /// Asks the engine each time and changes neither nODDCount nor ODDInfoList.
        /// </summary>
        public int GetODDCount()
        {
            StartLog("SystemConfigClass: GetODDCount()");
            int ODDCount = 0;
            ODDCount = WinBurnEngine.BM_GetODDCount();
            StartLog("nODDCount = " + ODDCount.ToString());
            return ODDCount;
        }

        /// <summary>
        /// Clears the list, asks the engine for the drive count, then queries each index. Only
        /// indexes where BM_GetODDInfo returns 0 are added, and each entry keeps its engine index.
        /// It returns true even when no drives are found.
        /// </summary>
        public bool UpdateODDInfo()
        {
            StartLog("SystemConfigClass: UpdateODDInfo()");
            ODDInfoList.Clear();
            nODDCount = WinBurnEngine.BM_GetODDCount();
            StartLog("ODD count = " + nODDCount.ToString());
            // One ODD_INFO value is reused for every index, and its fields are read into a new
            // SYSTEM_ODD_INFO right after each successful call.
            MSBurningEngine.ODD_INFO odd_info = new MSBurningEngine.ODD_INFO();
            for (int i = 0; i < nODDCount; i++)
            {
                if (WinBurnEngine.BM_GetODDInfo(i, ref odd_info) == 0)
                {
                    ODDInfoList.Add(new SYSTEM_ODD_INFO(i, odd_info.szDeviceName,
                                                            odd_info.szDescription,
                                                                odd_info.szDriverLetter,
                                                                    odd_info.bBurnable,
                                                                        odd_info.nODDType));
                }
            }

            StartLog("ODD info list count = " + ODDInfoList.Count.ToString());
            return true;
        }

        /// <summary>
        /// Rebuilds the partition list from scratch and always returns true. WMI exceptions from
        /// InitPartitionInfo are not caught here.
        /// </summary>
        public bool UpdatePartitionInfo()
        {
            StartLog("SystemConfigClass: UpdatePartitionInfo()");

            if (PartitionInfoList.Count != 0)
            {
                PartitionInfoList.Clear();

            }

            InitPartitionInfo();
            return true;
        }

        /// <summary>
        /// Walks the WMI links between partitions and logical disks. From each link it reads disk
        /// and partition numbers and a drive letter, then looks up that letter's volume label and
        /// description. It then sorts the partition by the first rule that fits: label PQSERVICE
        /// means hidden, a letter inside the system directory means the OS, "Removable Disk" means
        /// removable, and anything else is unknown. Links lacking any of the expected markers are
        /// skipped.
        /// </summary>
        private void InitPartitionInfo()
        {
            StartLog("SystemConfigClass: InitPartitionInfo()");
            ConnectionOptions ConnOption = null;
            ConnOption = new ConnectionOptions();
            // Null credentials make WMI connect as the current process identity on the local
            // machine.
            ConnOption.Username = null;
            ConnOption.Password = null;
            ManagementScope scope = new ManagementScope(@"root\cimv2", ConnOption);
            ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_LogicalDiskToPartition");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            ManagementObjectCollection queryCollection = searcher.Get();
            string des;   //dependent
            string ant; //antecedent
            string DiskNumber;
            string PartitionNumber;
            string DriverLetter;
            string szVolumeName = "";
            string szDescription = "";
            int Pos ;
            // Query DriveLetter
            foreach (ManagementObject m in queryCollection)
            {
                des = m["Dependent"].ToString();
                //get the disk number
                ant = m["Antecedent"].ToString() ;
                // The Antecedent text has the form Disk #0, Partition #1. The 6-character marker
                // is skipped and one character is kept, so this example gives disk "0" and
                // partition "1".
                Pos = ant.IndexOf("Disk #", StringComparison.OrdinalIgnoreCase);
                if (Pos != -1)
                {
                    DiskNumber = ant.Substring(Pos + 6, 1);
                    Pos = ant.IndexOf("Partition #", StringComparison.OrdinalIgnoreCase);
                    if (Pos != -1)
                    {
                        PartitionNumber = ant.Substring(Pos + 11, 1);
                        // Get Drive Letter
                        
                        Pos = des.IndexOf("Win32_LogicalDisk.DeviceID=\"", StringComparison.OrdinalIgnoreCase);
                        if (Pos != -1)
                        {
                            // 28 is the length of the Win32_LogicalDisk.DeviceID=" marker. The two
                            // characters after it are the letter and colon, for example "C:".
                            DriverLetter = des.Substring(Pos + 28, 2);
                          
                            // Backslashes and single quotes are escaped so the letter fits inside
                            // a WQL string literal.
                            query = new SelectQuery("SELECT * FROM Win32_LogicalDisk WHERE DeviceID = '" + DriverLetter.Replace("\\", "\\\\").Replace("'", "\\'") + "'");
                            searcher = new ManagementObjectSearcher(scope, query);
                            ManagementObjectCollection queryCollection2 = searcher.Get();
                            // The values from the last object returned are kept. Because the two
                            // variables live outside the outer loop, they keep earlier values when
                            // the query returns nothing.
                            foreach (ManagementObject m2 in queryCollection2)
                            {
                                if (m2["VolumeName"] != null)
                                {
                                    szVolumeName = m2["VolumeName"].ToString();
                                }
                                else
                                {
                                    szVolumeName = "";
                                }
                                if (m2["Description"] != null)
                                {
                                    szDescription = m2["Description"].ToString();
                                }
                                else
                                {
                                    szDescription = "";
                                }
                            }

                            // The label test ignores case and is checked first, so a PQSERVICE
                            // volume is never classified as the OS partition.
                            if (String.Compare(szVolumeName, "PQSERVICE", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                PartitionInfoList.Add(new PARTITION_INFO(DiskNumber, PartitionNumber, DriverLetter, szVolumeName, PARTITION_STATUS_ENUM.HIDDEN_PARTITION));
                               
                                continue;
                            }

                            // System Path
                            if (System.Environment.SystemDirectory.IndexOf(DriverLetter) != -1)
                            {
                                PartitionInfoList.Add(new PARTITION_INFO(DiskNumber, PartitionNumber, DriverLetter, szVolumeName, PARTITION_STATUS_ENUM.OS_PARTITION));
                              
                                continue;
                            }

                            // Removable Disk
                            if (String.Compare(szDescription, "Removable Disk", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                PartitionInfoList.Add(new PARTITION_INFO(DiskNumber, PartitionNumber, DriverLetter, szVolumeName, PARTITION_STATUS_ENUM.REMOVABLE));

                                continue;
                            }
                            // Everything not matched above, including other fixed data partitions,
                            // is stored as UNKNOWN.
                            PartitionInfoList.Add(new PARTITION_INFO(DiskNumber, PartitionNumber, DriverLetter, szVolumeName, PARTITION_STATUS_ENUM.UNKNOWN));
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Same query loop as UpdateODDInfo, but the list is not cleared first, so new entries are
        /// added after whatever it already holds.
        /// </summary>
        private bool InitODDInfo()
        {
            StartLog("SystemConfigClass: InitODDInfo()");
            nODDCount = WinBurnEngine.BM_GetODDCount();
            MSBurningEngine.ODD_INFO odd_info = new MSBurningEngine.ODD_INFO();
            for (int i = 0; i < nODDCount; i++)
            {
                if (WinBurnEngine.BM_GetODDInfo(i, ref odd_info) == 0)
                {
                    ODDInfoList.Add(new SYSTEM_ODD_INFO(i, odd_info.szDeviceName,
                                                            odd_info.szDescription,
                                                                odd_info.szDriverLetter,
                                                                    odd_info.bBurnable,
                                                                        odd_info.nODDType));
                }
            }
            return true;
        }

        /// <summary>
        /// Reads InstallPath from the eRecovery key through the project's Registry wrapper, opened
        /// read-only. If the value is missing, it falls back to a fixed path with its drive letter
        /// swapped by ReplaceSystemDriveLetter. If the key itself is missing, it returns false and
        /// leaves the field empty.
        /// </summary>
        private bool InitInstallPath()
        {
            StartLog("SystemConfigClass: InitInstallPath()");
            Registry RegistryClass = new Registry();
            Microsoft.Win32.RegistryKey KeyInstallPath = RegistryClass.OpenSubKey(RegistryRoot.LOCALMACHINE, "SOFTWARE\\OEM\\Recovery Management\\eRecovery", false);//lint -esym(1058,KeyInstallPath)
            if (KeyInstallPath != null)
            {
                object Value = KeyInstallPath.GetValue("InstallPath");
                if (Value != null)
                {
                    szeRyInstallPath = Value.ToString();
                }
                else
                {
                    BaseFunctionClass ef = new BaseFunctionClass();  
                    szeRyInstallPath = ef.ReplaceSystemDriveLetter(@"C:\program Files\Alririo\Alririo eRecovery Management");
                }

                // The key is closed on both value branches before returning true.
                KeyInstallPath.Close();
                return true;
            }  
            return false;
        }

        private void Init3rdPartition()
        { 
        }
        /// <summary>
        /// Picks the first free drive letter from D to Z using the GetLogicalDrives bitmask, then
        /// asks the service to mount the hidden partition there. Example: drives A, C, D and E set
        /// bits 0, 2, 3 and 4, so bit 5 is the first clear one and the letter is "F:". With no free
        /// letter, it returns false and sets the ref string to "".
        /// </summary>
        public bool MountHiddenPartition(ref string szHiddenDriverLetter)
        {
            StartLog("SystemConfigClass: MountHiddenPartition()");
            StartLog("szHiddenDriverLetter = " + szHiddenDriverLetter);
             


            uint dwDriveList = eRyImport.GetLogicalDrives();
            char FreeDriverLetter = 'D';
            int DriverLetterSeed = 3;
            bool result = false;
            // Bit n stands for drive letter A plus n. Starting at 3 skips A to C, and
            // FreeDriverLetter moves up in step with the bit index.
            for (DriverLetterSeed = 3; DriverLetterSeed < 26; DriverLetterSeed++)
            {
                if (((dwDriveList >> DriverLetterSeed) & 0x1) == 0)
                {
                    szHiddenDriverLetter = FreeDriverLetter.ToString();
                    break;
                }
                FreeDriverLetter++;
            }
            // The colon is added before the exhaustion check, so the cleared value below is the
            // only thing that tells failure apart.
            szHiddenDriverLetter += ":";
          
            if (DriverLetterSeed == 26)
            {
                szHiddenDriverLetter = "";
                return false;
            }
             // The incoming ref value is overwritten whenever a letter is found, so callers need
             // not initialise it beyond a non-null string.
             result = eRyPluginObject.MountHiddenPartition(szHiddenDriverLetter);
            return result;
        }



        /// <summary>
        /// Pairs with MountHiddenPartition and expects the letter that method produced, such as
        /// "F:".
        /// </summary>
        public bool UnMountHiddenPartition(string szHiddenDriverLetter)
        {
            StartLog("SystemConfigClass: UnMountHiddenPartition()");
            StartLog("szHiddenDriverLetter = " + szHiddenDriverLetter);
            bool result = false;
            // An empty letter means the mount never assigned one, so no unmount is sent and false
            // is returned. Otherwise the service's result is returned.
            if (szHiddenDriverLetter.Length != 0)
            {
                 result = eRyPluginObject.UnMountHiddenPartition(szHiddenDriverLetter);
            }
            return result;
        }

        /// <summary>
        /// Makes the hidden partition reachable at a folder. If the folder already exists and holds
        /// a D2D subfolder, it is treated as mounted and true is returned without calling the
        /// service. A missing folder is created and hidden before mounting. An existing folder
        /// without D2D is mounted as it stands.
        /// </summary>
        public bool MountHiddenPartitionToFolder(string szFolderPath)
        {
            StartLog("SystemConfigClass: MountHiddenPartitionToFolder()");
            StartLog("szFolderPath = " + szFolderPath);
            bool result = false;
            // Check the Folder Exists or Not.
            if (Directory.Exists(szFolderPath))
            {
                if (Directory.Exists(szFolderPath + "\\D2D"))
                {
                    return true;
                }
            }
            else
            {
                // Create Directory and set attribute -- hidden
                DirectoryInfo di = Directory.CreateDirectory(szFolderPath);
                // Assigning Hidden replaces the folder's whole attribute set rather than adding
                // one flag to it.
                di.Attributes = FileAttributes.Hidden;
                SetDirectoryToHidden(szFolderPath);
            }
            // The folder path goes to the same service method that MountHiddenPartition uses for
            // drive letters.
            result = eRyPluginObject.MountHiddenPartition(szFolderPath);
            return result;
        }

        /// <summary>
        /// Always calls the service, with no check that the folder exists or is mounted.
        /// </summary>
        public bool UnMountHiddenPartitionFromFolder(string szFolderPath)
        {
            StartLog("SystemConfigClass: UnMountHiddenPartitionFromFolder()");
            StartLog("szFolderPath = " + szFolderPath);
            bool result = false;
            result = eRyPluginObject.UnMountHiddenPartition(szFolderPath);
            return result;
        }

        /// <summary>
        /// Replaces the directory's attributes with Hidden and returns true. A missing directory or
        /// an access failure throws instead of returning false.
        /// </summary>
        private bool SetDirectoryToHidden(string Path)
        {
            StartLog("SystemConfigClass: SetDirectoryToHidden");
            StartLog("Path = " + Path);
            DirectoryInfo di = new DirectoryInfo(Path);
            di.Attributes = FileAttributes.Hidden;
            return true;
        }
        /// <summary>
        /// check whether the system is x64
        /// </summary>
        private void IsX64System()
        {
            StartLog("SystemConfigClass: IsX64System()");
            // The pointer size is 8 only in a 64-bit process. The flag is never set back to false
            // here.
            if (IntPtr.Size == 8)
            {
                bIsX64 = true;
            }
        }

        /// <summary>
        /// Connect to the Service
        /// </summary>
        public Alririo.eRecovery.Svc.eRySvc ConnectToSrvDll()
        {
            // Each call makes a new service object. The constructor keeps the one it made, and
            // later calls do not replace it.
            return new Alririo.eRecovery.Svc.eRySvc();
        }

        /// <summary>
        /// Returns the first OS_PARTITION entry of the current list, or null when there is none.
        /// </summary>
        private PARTITION_INFO FindOSPartitionInfo()
        {
            StartLog("SystemConfigClass: FindOSPartitionInfo()");
            for (int i = 0; i < PartitionInfoList.Count; i++)
            {
                if (PartitionInfoList[i].nPartitionStatus == PARTITION_STATUS_ENUM.OS_PARTITION)
                {
                    return PartitionInfoList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan as HiddenPartitionInfoValue but without the result log line.
        /// </summary>
        private PARTITION_INFO FindHiddenPartitionInfo()
        {
            StartLog("SystemConfigClass: FindHiddenPartitionInfo()");
            for (int i = 0; i < PartitionInfoList.Count; i++)
            {
                if (PartitionInfoList[i].nPartitionStatus == PARTITION_STATUS_ENUM.HIDDEN_PARTITION)
                {
                    return PartitionInfoList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 only when ACLineStatus is 0, meaning offline. Online (1) and the Win32 unknown
        /// value 255 both come back as 1.
        /// </summary>
        public int GetCurrentSystemPowerStatus()
        {
            StartLog("SystemConfigClass: GetCurrentSystemPowerStatus()");
            eRyImport.MY_SYSTEM_POWER_STATUS ControlEvent = new eRyImport.MY_SYSTEM_POWER_STATUS();
            eRyImport.GetSystemPowerStatus(ControlEvent);

            // 0--offline 1--online
            if (ControlEvent.ACLineStatus == 0)
                return 0;

            return 1;
        }

        /// <summary>
        /// Returns the first partition that is neither the OS partition nor removable, so hidden
        /// and unknown partitions both qualify. Its free space in MB must be strictly greater than
        /// the requested size. Example: a request of 5000 with 6,291,456,000 free bytes gives 6000
        /// MB, which is enough. It returns null when nothing fits or the list is empty.
        /// </summary>
        public PARTITION_INFO GetAvailablePartitionToBackup(int TargetPartitionLeastSize)
        {
            StartLog("SystemConfigClass: GetAvailablePartitionToBackup");
            StartLog("TargetPartitionLeastSize = " + TargetPartitionLeastSize.ToString());
            long AvailableBytes = 0;
            long TotalBytes = 0;
            long FreeBytesAvailable = 0;
            int temp = 0;

            BaseFunctionClass BaseFunction = new BaseFunctionClass();
            for (int i = 0; i < PartitionInfoList.Count; i++)
            {
                if (PartitionInfoList[i].nPartitionStatus != PARTITION_STATUS_ENUM.OS_PARTITION
                    && PartitionInfoList[i].nPartitionStatus != PARTITION_STATUS_ENUM.REMOVABLE)
                {
                    BaseFunction.GetDiskSize(PartitionInfoList[i].szDriverLetter,
                                                    ref AvailableBytes, ref TotalBytes, ref FreeBytesAvailable);
                    
                    // 1048576 bytes make one MiB. The integer division drops any partial megabyte
                    // before the comparison.
                    temp = Convert.ToInt32(FreeBytesAvailable / 1048576);
                    if (temp > TargetPartitionLeastSize)
                    {
                        return PartitionInfoList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns GetDiskSize's FreeBytesAvailable figure for the first OS partition unchanged; no
        /// scaling is applied here. With no OS entry in the list, it measures C:\ instead.
        /// </summary>
        public long GetOSFreeSizeMB()
        {
            StartLog("SystemConfigClass: GetOSFreeSizeMB");
            long AvailableBytes = 0;
            long TotalBytes = 0;
            long FreeBytesAvailable = 0;
            BaseFunctionClass BaseFunction = new BaseFunctionClass();
            for (int i = 0; i < PartitionInfoList.Count; i++)
            {
                if (PartitionInfoList[i].nPartitionStatus == PARTITION_STATUS_ENUM.OS_PARTITION)
                {
                    BaseFunction.GetDiskSize(PartitionInfoList[i].szDriverLetter, 
                                                ref AvailableBytes, ref TotalBytes, ref FreeBytesAvailable);
                    return FreeBytesAvailable;
                }
            }
            BaseFunction.GetDiskSize(@"C:\", ref AvailableBytes, ref TotalBytes, ref FreeBytesAvailable);
            return FreeBytesAvailable;
            
        }

        /// <summary>
        /// The hidden partition only appears in the WMI link query while it has a letter. So the
        /// list is rebuilt between mount and unmount, and its entry keeps the temporary letter
        /// afterwards. The summary string is built after unmounting and uses only the list, not the
        /// mounted drive.
        /// </summary>
        public string GetRestorePartitionInfo()
        {
            StartLog("SystemConfigClass: GetRestorePartitionInfo()");
            string HiddenDriverLetter = "";
            String PartitionInfo = "";
            MountHiddenPartition(ref HiddenDriverLetter);
            UpdatePartitionInfo();
            
            for (int i = 0; i < PartitionInfoList.Count; i ++)
            {
                StartLog("szDriverLetter=" + PartitionInfoList[i].szDriverLetter);
                StartLog("szPartitionLable=" + PartitionInfoList[i].szPartitionLable);
                StartLog("nDiskNumber=" + PartitionInfoList[i].nDiskNumber);
                StartLog("nPartitionNumber=" + PartitionInfoList[i].nPartitionNumber);
                StartLog("nPartitionStatus=" + PartitionInfoList[i].nPartitionStatus);
                StartLog("----------------------------------");
            }

            UnMountHiddenPartition(HiddenDriverLetter);
            // Returns the three-field text described on GetRestorePartitionDetail, or the Unknown
            // placeholder.
            PartitionInfo = FindOSPartitionDetailFromHidden();
            return PartitionInfo;
        }

        /// <summary>
        /// Finds the OS partition that sits on the same disk as the hidden partition and formats
        /// its detail string. If the list has none, it returns the placeholder with three Unknown
        /// fields joined by the same "_&amp;E!_" separator.
        /// </summary>
        private string FindOSPartitionDetailFromHidden()
        {
            StartLog("SystemConfigClass: FindOSPartitionDetailFromHidden()");
            int DiskNumber;
            int PartitionNumber;
            int HiddenDiskNum=0;
            string PartitionDetail = "";
            for(int i=0; i< PartitionInfoList.Count; i++)
            {
                // There is no break here, so the last hidden entry's disk wins. The disk stays 0
                // when no hidden entry exists.
                if (PartitionInfoList[i].nPartitionStatus == PARTITION_STATUS_ENUM.HIDDEN_PARTITION)
                {
                    HiddenDiskNum = PartitionInfoList[i].nDiskNumber;
                }
            }

            for (int i = 0; i < PartitionInfoList.Count; i++)
            {
                if (PartitionInfoList[i].nPartitionStatus == PARTITION_STATUS_ENUM.OS_PARTITION && PartitionInfoList[i].nDiskNumber == HiddenDiskNum)
                {
                    DiskNumber = PartitionInfoList[i].nDiskNumber;
                    PartitionNumber = PartitionInfoList[i].nPartitionNumber;
                    // Finds the first entry with the same disk and partition numbers as the OS
                    // entry and formats it. That is the OS entry itself unless an earlier entry
                    // shares those numbers.
                    for (int j = 0; j < PartitionInfoList.Count; j++)
                    {
                        if (PartitionInfoList[j].nDiskNumber == DiskNumber && PartitionInfoList[j].nPartitionNumber == PartitionNumber)
                        {
                            return GetRestorePartitionDetail(PartitionInfoList[j].szDriverLetter, DiskNumber, PartitionNumber);
                        }
                    }
                }
            }
            PartitionDetail = "Unknown_&E!_Unknown_&E!_Unknown";
            return PartitionDetail;
        }

        /// <summary>
        /// Joins three fields with the "_&amp;E!_" separator: disk caption, label plus letter in
        /// brackets, and size in GB. Example: caption "Disk A", label "OS", letter "C:" and size
        /// "465.8" give Disk A_&amp;E!_OS(C:)_&amp;E!_465.8.
        /// </summary>
        private string GetRestorePartitionDetail(string DriverLetter, int DiskNumber, int nPartitionNumber)
        {
            StartLog("SystemConfigClass: GetRestorePartitionDetail()");
            StartLog("DriverLetter = " + DriverLetter);
            StartLog("DiskNumber = " + DiskNumber.ToString());
            StartLog("nPartitionNumber = " + nPartitionNumber.ToString());
            string szHDDName="";
            string szPartitionName = "";
            string szPartitionSize = "";
            string PartitionDetail = "";
            GetHDDName(DiskNumber, ref szHDDName);
            GetPartitionLabelSize(DriverLetter, ref szPartitionName, ref szPartitionSize);
            PartitionDetail = szHDDName + "_&E!_" + szPartitionName + "(" + DriverLetter + ")_&E!_" + szPartitionSize;

            return PartitionDetail;
        }

        /// <summary>
        /// Scans Win32_DiskDrive for the DeviceID whose digit after PHYSICALDRIVE equals DiskNum;
        /// for PHYSICALDRIVE0 that digit is 0. Only one character after the 13-character marker is
        /// read. The first drive whose ID lacks the marker, or whose digit fails to parse, ends the
        /// scan with "Unknown" and false.
        /// </summary>
        private bool GetHDDName(int DiskNum, ref string szHDDName)
        {
            StartLog("SystemConfigClass: GetHDDName()");
            StartLog("DiskNum = " + DiskNum.ToString());
            StartLog("szHDDName = " + szHDDName);
            string szDiskNum;
            string szCaption;
            int iPos=0;
            ConnectionOptions ConnOption = null;
            ConnOption = new ConnectionOptions();
            ConnOption.Username = null;
            ConnOption.Password = null;
            ManagementScope scope = new ManagementScope(@"root\cimv2", ConnOption);
            ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_DiskDrive");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            ManagementObjectCollection queryCollection = searcher.Get();

            // Query HDD Name
            foreach (ManagementObject m in queryCollection)
            {
                szDiskNum = m["DeviceID"].ToString();
                szCaption = m["Caption"].ToString();
                iPos = szDiskNum.IndexOf("PHYSICALDRIVE");
                if (iPos == -1)
                {
                    szHDDName = "Unknown";
                    return false;
                }
                // 13 is the length of PHYSICALDRIVE, so the character right after it is taken as
                // the disk number.
                szDiskNum = szDiskNum.Substring(iPos + 13, 1);
                try
                {
                    if (Convert.ToInt32(szDiskNum) == DiskNum)
                    {
                        szHDDName = szCaption;
                        return true;
                    }
                }
                catch
                {
                    szHDDName = "Unknown";
                    return false;
                }
            }

            szHDDName = "Unknown";
            return false;
        }

        /// <summary>
        /// Finds the first logical disk whose DeviceID appears inside szDriverLetter and outputs
        /// its label and size in GB. Example: 500,107,862,016 bytes divided by 2^30 is about 465.76
        /// and formats as "465.8"; 8 GiB formats as "08.0" because of the two-digit pattern. With
        /// no match it returns false and the caller's strings are left as they were.
        /// </summary>
        private bool GetPartitionLabelSize(string szDriverLetter, ref string szPartitionLabel, ref string szPartitionSize)
        {
            StartLog("SystemConfigClass: GetPartitionLabelSize()");
            StartLog("szDriverLetter = " + szDriverLetter);
            StartLog("szPartitionLabel = " + szPartitionLabel);
            StartLog("szPartitionSize = " + szPartitionSize);
            string szVolumeName="";
            string szDeviceID = "";
            string szSize = "";
            ConnectionOptions ConnOption = null;
            ConnOption = new ConnectionOptions();
            ConnOption.Username = null;
            ConnOption.Password = null;
            ManagementScope scope = new ManagementScope(@"root\cimv2", ConnOption);
            ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_LogicalDisk");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            ManagementObjectCollection queryCollection = searcher.Get();                
            double dSize;
            foreach (ManagementObject m in queryCollection)
            {
                if (m["DeviceID"] != null)
                {
                    szDeviceID = m["DeviceID"].ToString();
                }

                // szDeviceID keeps its previous value when an object has no DeviceID. An empty
                // value matches any letter, because IndexOf of "" is 0.
                if (szDriverLetter.IndexOf(szDeviceID) >= 0)
                {
                    if (m["VolumeName"] != null)
                    {
                        szVolumeName = m["VolumeName"].ToString();
                    }
                    else
                    {
                        szVolumeName = "";
                    }

                    if (m["Size"] != null)
                    {
                        szSize = m["Size"].ToString();
                        dSize = Convert.ToDouble(szSize) / (1024.0*1024.0*1024.0);
                        szPartitionSize = string.Format("{0:00.0}", dSize);
                    }
                    else
                    {
                        szSize = "";
                        szPartitionSize = "";
                    }
                    szPartitionLabel = szVolumeName;
                    return true;
                }
            }
             szVolumeName = "Unknown";
             szSize = "Unknown";
            return false;

        }

        /// <summary>
        /// Deletes the folder and everything under it. Any exception is swallowed, so a partly
        /// deleted tree is not reported to the caller.
        /// </summary>
        public void DeleteDirectory(string DirectoryPath)
        {
            StartLog("SystemConfigClass: DeleteDirectory()");
            StartLog("DirectoryPath = " + DirectoryPath);
            if (Directory.Exists(DirectoryPath))
            {
                try
                {
                    Directory.Delete(DirectoryPath, true);
                }
                catch
                { }
                    
            }
        }

        /// <summary>
        /// Writes an integer value to the given root and path, which need not be the local machine.
        /// The key is opened writable and is created when it does not exist. An int passed to
        /// RegistryKey.SetValue is stored as a DWORD.
        /// </summary>
        public void SetRegLocalMachine(RegistryRoot RegRoot, string KeyPath, string KeyName, int KeyValue)
        {
            StartLog("SystemConfigClass: SetRegLocalMachine()");
            StartLog("RegRoot = " + RegRoot.ToString());
            StartLog("KeyPath = " + KeyPath);
            StartLog("KeyName = " + KeyName);
            StartLog("KeyValue = " + KeyValue.ToString());
            Registry RegClass = new Registry();
            Microsoft.Win32.RegistryKey RegKey = RegClass.OpenSubKey(RegRoot, KeyPath, true); //lint -esym(1058,RegKey)
            if(RegKey == null)
            {
                RegKey = RegClass.CreateSubKey(RegRoot, KeyPath);
            }
            RegKey.SetValue( KeyName, KeyValue);
            RegKey.Close();
        }

        /// <summary>
        /// Returns false in every case; no disk is inspected.
        /// </summary>
        public bool IsBitlockPartitionSystem()
        {
            return false;
        }

        /// <summary>
        /// PostMessage queues the SYSTEMINFO_MSG message for eRyUIHwnd and returns without waiting
        /// for the window to handle it.
        /// </summary>
        public void RestoreSWCD()
        {
            eRyImport.PostMessage(eRyUIHwnd, (int)eRyMsg.SYSTEMINFO_MSG, (int)eRyMsg.WP_RESTORE_SWCD, 2);

            return;
        }

        /// <summary>
        /// Logs by writing each message as a key in the eRecovery section of KernelLog.ini, with
        /// value "0". The file lives under the Public folder, or under ALLUSERSPROFILE when Public
        /// is undefined. The key starts with a timestamp plus milliseconds and ticks, so entries
        /// with the same text get distinct keys and do not overwrite one another.
        /// </summary>
        public void StartLog(string LogString)
        {
            if (bLog == true)
            {
                DateTime CurTime = DateTime.Now;
                string szTime = CurTime.ToString() + " " + CurTime.Millisecond.ToString() + " nSec " + CurTime.Ticks + " Ticks ";
                string szIniPath;
                if (System.Environment.GetEnvironmentVariable("Public") == null)
                {
                    szIniPath = System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management\\KernelLog.ini";
                    // The folder is created only while the INI file is absent.
                    // Directory.CreateDirectory does nothing when the folder already exists.
                    if (!File.Exists(szIniPath))
                    {
                        Directory.CreateDirectory(System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management");
                    }
                }
                else
                {
                    szIniPath = System.Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management\\KernelLog.ini";
                    if (!File.Exists(szIniPath))
                    {
                        Directory.CreateDirectory(System.Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management");
                    }
                }

                eRyImport.WritePrivateProfileString("eRecovery", szTime + " " + LogString, "0", szIniPath);
            }

        }

        /// <summary>
        /// Returns false when no service object exists. Otherwise it returns the service's answer.
        /// </summary>
        public bool GetD2DStatus()
        {
            if (eRyPluginObject != null)
            {
                return eRyPluginObject.GetD2DStatus();
            }
            return false;
        }

        /// <summary>
        /// Only two outcomes are possible: any Windows version from Vista onward reports VISTA, and
        /// everything older reports XP. WIN7 is never returned here.
        /// </summary>
        public OS_ENUM GetOSVersion()
        {
            BaseFunctionClass BaseFunction = new BaseFunctionClass();
            if (BaseFunction.IsWindowVistaorNewer())
            {
                return OS_ENUM.VISTA;
            }
            return OS_ENUM.XP;
        }

        /// <summary>
        /// Return codes: 4 means there are no preload files, 0 means Autorun.ini is missing, 3
        /// means a read error, 5 means more ini sections than files, and 1 means the files are
        /// complete. The AutoRun folder is taken from the OEM tree when IsNewAppFolderExist is
        /// true, and from the ALRIRIO tree otherwise. The drive letter is then swapped by
        /// ReplaceSystemDriveLetter.
        /// </summary>
        private int CheckSWCDFiles()
        {
            int returnValue = 1;
            int FileCount = 0;
            BaseFunctionClass BaseFunction = new BaseFunctionClass();
            string szPath ="";
            BaseFunctionClass BaseFun = new BaseFunctionClass();
            // The newer OEM tree is chosen when IsNewAppFolderExist is true. The same test is
            // repeated for each of the three paths below.
            if (BaseFun.IsNewAppFolderExist())
            {
                szPath = @"C:\OEM\Preload\AutoRun";
            }
            else
            {
                szPath = @"C:\ALRIRIO\Preload\AutoRun";
            }
            string szPreload_Path = BaseFunction.ReplaceSystemDriveLetter(@szPath);
            if (BaseFun.IsNewAppFolderExist())
            {
                szPath = @"C:\OEM\Preload\AutoRun.ini";
            }
            else
            {
                szPath = @"C:\ALRIRIO\Preload\AutoRun.ini";
            }
            string szPreload_SectionFilePath = BaseFunction.ReplaceSystemDriveLetter(@szPath);
            // Counts files recursively. Exceptions from GetFileCount are not inside the try block,
            // so they reach the caller.
            FileCount = GetFileCount(szPreload_Path);
            if (FileCount == 0)
                return 4;           //do not need to do anything

            string szAutorunFilePath = "";
            if (BaseFun.IsNewAppFolderExist())
            {
                szAutorunFilePath = BaseFunction.ReplaceSystemDriveLetter(@"C:\OEM\Preload\Autorun.ini");
            }
            else
            {
                szAutorunFilePath = BaseFunction.ReplaceSystemDriveLetter(@"C:\Alririo\Preload\Autorun.ini");
            }
            if (!System.IO.File.Exists(szAutorunFilePath))
            {
                // With the ini missing, the section parsing below is skipped, so 0 is the final
                // result.
                returnValue = 0;       //need to reload all
            }

            try
            {
                if (returnValue != 0)
                {
                    // 0x20 times 0x1000 is 131,072 bytes. The same number is passed as the
                    // buffer's character count, which works out because PtrToStringAnsi reads the
                    // result as one byte per character.
                    uint BufCharCount = 0x20*0x1000;
                    IntPtr StrRet = System.Runtime.InteropServices.Marshal.AllocCoTaskMem((int)BufCharCount);
                    // Section names come back null-separated, and the return value is the
                    // character count without the final terminator. Zero is treated as an error.
                    uint ResultCharCount = eRyImport.GetPrivateProfileSectionNames(StrRet, BufCharCount, szPreload_SectionFilePath);
                    if (ResultCharCount == 0)
                    {
                        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(StrRet);
                        return 3;   // Error!    
                    }
                    string strSectionsBuf = Marshal.PtrToStringAnsi(StrRet, (int)ResultCharCount).ToString();
                    System.Runtime.InteropServices.Marshal.FreeCoTaskMem(StrRet);
                    // if buffer is full
                    if (ResultCharCount == BufCharCount - 2)
                    {
                        BufCharCount *= 2;
                        StrRet = System.Runtime.InteropServices.Marshal.AllocCoTaskMem((int)BufCharCount);
                        ResultCharCount = eRyImport.GetPrivateProfileSectionNames(StrRet, BufCharCount, szPreload_SectionFilePath);
                        if (ResultCharCount == 0)
                        {
                            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(StrRet);
                            return 3; //Error!
                        }
                        strSectionsBuf = Marshal.PtrToStringAnsi(StrRet, (int)ResultCharCount).ToString();
                        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(StrRet);
                    }

                    // Example: a result "A\0B\0" with count 4 is trimmed to "A\0B" and splits into
                    // two sections, A and B.
                    string[] strSections = strSectionsBuf.Substring(0, strSectionsBuf.Length - 1).Split('\0');
                    // Returns 5 when the ini lists more sections than there are files under
                    // AutoRun. For example, 12 sections against 10 files returns 5. Otherwise
                    // returnValue keeps 1, so no section count can read as one of the codes.
                    if (strSections.Length > FileCount)
                    {
                        return 5;       	//reload registry
                    }
                }
            }
            catch
            {
                // Any exception while reading or parsing sections also yields 3.
                return 3; //Error!
            }

            return returnValue;
        }

        /// <summary>
        /// Counts files in the folder and, through recursion, in every subfolder; folders
        /// themselves are not counted. Example: 3 files plus a subfolder holding 2 gives 5. A
        /// missing folder counts as 0, and an access failure throws.
        /// </summary>
        public int GetFileCount(string DirectoryPath)
        {
            int FileCount = 0;
            if (Directory.Exists(DirectoryPath))
            {
                DirectoryInfo di = new DirectoryInfo(DirectoryPath);
                FileInfo[] fis = di.GetFiles();
                // Get current folder file count
                foreach (FileInfo fi in fis)
                {
                    FileCount++;
                }

                string[] directoryNames = Directory.GetDirectories(DirectoryPath);
                if (directoryNames.Length > 0)
                {
                    foreach (string directoryName in directoryNames)
                    {
                        FileCount += GetFileCount(directoryName);
                    }
                }
            }
            return FileCount;
        }
    }
}
