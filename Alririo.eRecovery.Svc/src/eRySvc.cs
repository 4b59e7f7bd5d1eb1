/*
 * Manages a hidden recovery partition and related boot settings, logging each step when a registry
 * switch is on. Mounting and unmounting take either a two-character drive letter or a folder. A
 * letter is mapped to a device path on partition 1 of the disk holding the system volume. A folder
 * becomes a mount point for the volume that WMI finds by its label. The password methods build on
 * these: they mount the partition on the first free letter from D upward, edit an INI file at its
 * root, then unmount it. Other methods start helper programs such as diskpart and a boot-record
 * tool, read boot configuration through WMI, and measure folder sizes.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.IO;
using System.Threading;
using System.Text;
using System.Management;
using Microsoft.Win32;
using ROOT.WMI;

namespace Alririo.eRecovery.Svc
{
    /// <summary>
    /// Instance state is only the logging switch, read at construction, and the disk index stored
    /// by the WMI lookup; both are shared by every method of the instance.
    /// </summary>
    public class eRySvc
    {
        /// <summary>
        /// When false, LogResult returns at once and writes nothing; GetD2DStatus passes this value
        /// on to BIOSClass.
        /// </summary>
        public bool LogFlag = false;
        /// <summary>
        /// Disk index text stored by GetDiskIndexOfPQSERVICEVolume once a WMI match is found; empty
        /// until then.
        /// </summary>
        private string m_szDiskIndex = "";

        public eRySvc()
        {
            // Set first so every later LogResult call honours the registry switch.
            LogFlag = GetLogStaus();
        }


        /// <summary>
        /// Mount hidden partition
        /// </summary>
        /// <param name="Path">Folder Path or Driver Letter</param>
        /// <returns>mount successfully or not</returns>
        public bool MountHiddenPartition(string Path)
        {
            LogResult("MountHiddenPartition(" + Path + ")");

            string szHidPartPath = "";
            // If the system disk can't be found through WMI, the device path falls back to
            // partition 1 of disk 0.
            if (!GetHidPartPath(ref szHidPartPath))
            {
                szHidPartPath = "\\Device\\Harddisk0\\Partition1";                
            }
            LogResult("===============MountHiddenPartition============");
            LogResult("InputParam[Path]:" + Path);
            LogResult("Path is folder:" + Path.Contains("\\").ToString());
            LogResult(szHidPartPath);

            // An empty path is refused before either branch runs; a null path would already have
            // thrown in the Contains call used for logging above.
            if (Path.Length == 0)
            {
                LogResult("Path length is Zero");
                return false;
            }

            bool bRes = false;

            // No backslash means drive-letter form, e.g. "e:" becomes "E:"; it must be exactly two
            // characters ending in a colon, and the letter must not already be in use.
            if (Path.Contains("\\") == false)
            {
                Path = Path.ToUpper();

                if (Path.Length != 2)
                {
                    return false;
                }

                if (Path.LastIndexOf(":") != Path.Length - 1)
                {
                    return false;
                }

                string[] strDrives;
                strDrives = Environment.GetLogicalDrives();
                // Entries come back like "E:\", so Contains with "E:" finds a letter that is
                // already taken.
                foreach (string strDrive in strDrives)
                {
                    if (strDrive.Contains(Path))
                    {
                        LogResult(Path + ":letter is used");
                        return false;
                    }
                }

                int retry = 0;
                bRes = false;
                // Up to five attempts, 500 ms apart, so a persistent failure costs about 2.5 s
                // before false is returned.
                while (!bRes && retry < 5)
                {
                    // Maps the letter to the device path; UnMountHiddenPartition passes a
                    // different flag value with the same letter and path to remove this mapping.
                    bRes = eRyImport.DefineDosDevice(1, Path, szHidPartPath);
                    if (!bRes)
                    {
                        int dwErr = Marshal.GetLastWin32Error();
                        LogResult(dwErr.ToString());
                        LogResult("mount is failed");
                        retry++;
                        Thread.Sleep(500);
                    }
                    else
                    {
                        LogResult("mount is successful");
                    }
                }
            }
            else
            {
                // On major version 5 a folder mount goes through a temporary letter: mount there,
                // wait a second, read the volume name behind that letter, drop the letter, then
                // bind the folder to that volume name. If the temporary mount fails, control falls
                // through to the WMI route below.
                if (System.Environment.OSVersion.Version.Major == 5)
                {
                    char chDriveLetter = GetAvailabeDriveLetter();
                    string lDrive = chDriveLetter + ":";
                    StringBuilder strVolumeName = new StringBuilder(260);
                    StringBuilder strVolumeName2 = new StringBuilder(260);

                    if (MountHiddenPartition(lDrive))
                    {
                        Thread.Sleep(1000);
                        eRyImport.GetVolumeNameForVolumeMountPoint(lDrive + "\\", strVolumeName, 250);
                        UnMountHiddenPartition(lDrive);                        
                        // This return skips the folder checks below and the final log line.
                        bRes = eRyImport.SetVolumeMountPoint(Path + "\\", strVolumeName.ToString());
                        return bRes;
                    }
                }

                if (!Directory.Exists(Path))
                {
                    LogResult("The folder does not exist");
                    return false;
                }

                // IsFolderEmpty returns 0 for a non-empty folder, 1 for an empty one and 2 when
                // listing throws; only 0 stops the mount, so an unreadable folder is logged and
                // still tried. The folder is listed twice here.
                if (IsFolderEmpty(Path) == 0)
                {
                    LogResult("The folder is not empty");
                    return false;
                }
                else if (IsFolderEmpty(Path) == 2)
                {
                    LogResult("The folder can not be accessed");
                }

                //Get Hidden Partition GUID
                string strGUIDPath = "";
                bool bFound = false;
                try
                {
                    // Scans every volume for the first whose label equals the fixed label,
                    // ignoring case; its DeviceID is the volume name handed to
                    // SetVolumeMountPoint. Volumes without a label are skipped, and the label and
                    // DeviceID of each labelled volume are logged on the way.
                    System.Management.ObjectQuery oQuery
                        = new System.Management.ObjectQuery(
                        "Select * FROM Win32_Volume");
                    //Execute the query
                    System.Management.ManagementObjectSearcher oSearcher
                        = new System.Management.ManagementObjectSearcher(oQuery);

                    //Get the results

                    System.Management.ManagementObjectCollection oReturnCollection = oSearcher.Get();

                    foreach (System.Management.ManagementObject oReturn
                        in oReturnCollection)
                    {
                        if (oReturn["Label"] != null)
                        {
                            LogResult(oReturn["Label"].ToString());
                            LogResult(oReturn["DeviceID"].ToString());
                            if (string.Compare(oReturn["Label"].ToString(), "PQSERVICE", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                strGUIDPath = oReturn["DeviceID"].ToString();
                                bFound = true;
                                break;
                            }
                        }
                    }
                }
                catch (System.Management.ManagementException err)
                {
                    LogResult("Get GUID exception: " + err.Message);
                    return false;
                }
                if (!bFound)
                {
                    LogResult("No Alririo Hidden partition");
                    return false;
                }

                strGUIDPath.Replace("\\", "\\\\");
                // The folder gets a trailing backslash, e.g. "C:\Mnt" becomes "C:\Mnt\", since
                // mount points are passed as directory paths ending in one.
                bRes = eRyImport.SetVolumeMountPoint(Path + "\\", strGUIDPath);
                if (!bRes)
                {
                    int dwErr = Marshal.GetLastWin32Error();

                    // A failed call whose last error reads 0 is counted as success.
                    if (dwErr == 0)
                    {
                        bRes = true;
                    }

                    LogResult(dwErr.ToString());
                }
            }

            LogResult("MountHiddenPartition return " + bRes.ToString());

            return bRes;
        }

        /// <summary>
        /// Unmount Hidden Partition
        /// </summary>
        /// <param name="Path">Folder path or Driver Letter</param>
        /// <returns>Unmount successfully or not</returns>
        public bool UnMountHiddenPartition(string Path)
        {
            LogResult("UnMountHiddenPartition(" + Path + ")");

            string szHidPartPath = "";
            // Same fallback as MountHiddenPartition, so both calls use one device path as long as
            // the WMI lookup resolves the same way each time.
            if (!GetHidPartPath(ref szHidPartPath))
            {
                szHidPartPath = "\\Device\\Harddisk0\\Partition1";
            }
            LogResult("---UnMountHiddenPartition---");
            LogResult("InputParam[Path]:" + Path);
            LogResult("Path is folder:" + Path.Contains("\\").ToString());
            LogResult(szHidPartPath);

            if (Path.Length == 0)
            {
                LogResult("Path is empty, return false.");
                return false;
            }

            bool bRes = false;

            // Letter form: two characters ending in a colon, and the letter must currently appear
            // among the logical drives; otherwise nothing is removed and false is returned.
            if (Path.Contains("\\") == false)
            {
                if (Path.Length != 2)
                {
                    return false;
                }

                if (Path.LastIndexOf(":") != (Path.Length - 1))
                {
                    return false;
                }

                Path = Path.ToUpper();
                bool bFind = false;
                string[] strDrives;
                strDrives = Environment.GetLogicalDrives();
                // The loop keeps scanning after a hit; bFind only records that the letter exists.
                foreach (string strDrive in strDrives)
                {
                    if (strDrive.Contains(Path))
                    {
                        LogResult(Path + ":letter is used");
                        bFind = true;
                    }
                }

                if (!bFind)
                {
                    return false;
                }

                int retry = 0;
                bRes = false;
                // Same five tries, 500 ms apart, as the mount side.
                while (!bRes && retry < 5)
                {
                    // The device path passed here must match the one used when the letter was
                    // defined, or the removal fails and is retried.
                    bRes = eRyImport.DefineDosDevice(7, Path, szHidPartPath);
                    if (!bRes)
                    {
                        int dwErr = Marshal.GetLastWin32Error();
                        LogResult(dwErr.ToString());
                        LogResult("unmount is failed");
                        retry++;
                        Thread.Sleep(500);
                    }
                    else
                    {
                        LogResult("unmount is successful");
                    }
                }
            }
            else
            {
                // Folder form: the folder must exist, and its mount point is deleted by path with
                // a trailing backslash. Unlike the mount side, a last error of 0 is not turned
                // into success.
                if (!Directory.Exists(Path))
                {
                    return false;
                }

                bRes = eRyImport.DeleteVolumeMountPoint(Path + "\\");
                if (!bRes)
                {
                    int dwErr = Marshal.GetLastWin32Error();
                    LogResult(dwErr.ToString());
                }
            }

            LogResult("UnMountHiddenPartition() returns " + bRes.ToString());

            return bRes;
        }


        public long GetFolderSize(string Path)
        {
            LogResult("---GetFolderSize---");
            LogResult("InputParam[Path]:" + Path);

            // An empty or missing path gives 0, the same result as an empty folder.
            if (Path.Length == 0)
            {
                return 0;
            }
            if (!Directory.Exists(Path))
            {
                return 0;
            }

            // Sums file lengths recursively through DirSize; exceptions thrown while listing
            // folders are not caught here and reach the caller.
            long RetVal = DirSize(new DirectoryInfo(Path));
            LogResult("FoldeSize:" + RetVal.ToString());

            return RetVal;
        }

        public bool SetBootFormHiddenPartition(int Disk, int Partition)
        {
            LogResult("SetBootFormHiddenPartition(Int32 " + Disk.ToString() + ", Int32 " + Partition.ToString() + ")");

            // The disk index comes from the system-disk lookup and falls back to "0".
            string szDiskIndex = "";
            if (!GetDiskIndexOfPQSERVICEVolume(ref szDiskIndex))
            {
                szDiskIndex = "0";
            }
            // Default install folder, used only when the registry key is missing; if the key
            // exists without InstallPath, ToString on the null value throws and the catch returns
            // false.
            string strExePath = @"C:\Program Files\Alririo\Alririo eRecovery Management";
            try
            {
                RegistryKey subKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\eRecovery");
                if (null != subKey)
                {
                    strExePath = subKey.GetValue("InstallPath").ToString();
                }

                if (strExePath != "")
                {
                    LogResult("Start process as Admin :" + strExePath);
                    // Runs MBRwrWin.exe from the install folder with "-directh" and the disk
                    // index, e.g. "-directh 0". A wait time of 0 means waiting until it exits.
                    // True only says that the process started, not what it did.
                    if (StartProcessAsAdminAndWait(strExePath + "\\MBRwrWin.exe", "-directh " + szDiskIndex, 0))
                    {
                        return true;
                    }

                    return false;
                }
                else
                {
                    LogResult("The BaseFolder is empty");
                    return false;
                }
            }
            catch (Exception e)
            {
                LogResult("Get BaseFolder reg exception:" + e.Message);
                return false;
            }
        }


        public bool SetBootFormHiddenPartitionDiskpart(int Disk, int Partition)
        {
            LogResult("SetBootFormHiddenPartition");
            LogResult("Disk:" + Disk.ToString() + ", Partition:" + Partition.ToString());
            string DiskPartFilePath = Environment.SystemDirectory + "\\diskpart.exe";

            LogResult(DiskPartFilePath);
            // Requires diskpart.exe in the system directory.
            if (!File.Exists(DiskPartFilePath))
            {
                return false;
            }

            //iniScript temp file path
            string tmpPath = Environment.GetEnvironmentVariable("TEMP");
            // The script is a fixed-name file in the TEMP folder, and any existing copy is removed
            // first. For disk 0, partition 1 it holds the lines "select disk 0", "select partition
            // 1" and "active".
            string ScriptPath = tmpPath + "\\DiskPartScript.txt";
            LogResult("ScriptPath: " + ScriptPath);

            if (File.Exists(ScriptPath))
            {
                File.Delete(ScriptPath);
            }

            //Create diskpart iniScript file
            using (StreamWriter writer = new StreamWriter(ScriptPath))
            {
                //Create select disk script
                writer.WriteLine("select disk " + Disk.ToString());
                //Create select partition script
                writer.WriteLine("select partition " + Partition.ToString());
                //Create active code
                writer.WriteLine("active");
            }

            string WorkingDir = Environment.SystemDirectory;
            string FileName = "diskpart.exe";
            string args = " /s " + ScriptPath;

            LogResult("WorkingDir: " + WorkingDir);
            LogResult("FileName: " + FileName);
            LogResult("args: " + args);

            // Handed to ExecuteProcess as a ProcessParam. With the Administrator run type and a
            // bare file name, the working directory stays the system directory.
            ProcessParam startInfo;
            startInfo = new ProcessParam();
            startInfo.Arguments = args;
            startInfo.WorkingDirectory = WorkingDir;
            startInfo.FileName = FileName;
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = true;
            startInfo.CreateNoWindow = true;
            // False only when ExecuteProcess caught an exception. Its Administrator branch hands
            // the start info to ImpersonateUser and does not wait itself, and the fixed one-second
            // sleep follows.
            if (!ExecuteProcess(ProcessRunType.Administrator, startInfo))
            {
                return false;
            }
            Thread.Sleep(1000);
            LogResult("SetBootFormHiddenPartitionDiskpart returns true");
            return true;
        }

        /// <summary>
        /// Writes a Value to a specific Section in a specific INI file.
        /// </summary>
        /// <param name="lpAppName">Specify the name of the section in the INI file
        /// to which the string will be copied. This parameter cannot be an empty
        /// value, and must reference a valid section name in the specified INI file.</param>
        /// <param name="lpKeyName">Specify the name of the key, in the specified
        /// section of the INI file, to which the function copies the string. If
        /// this parameter does not exist in the specified INI file, WritePrivateProfileString
        /// creates it. This parameter cannot be a NULL value.</param>
        /// <param name="lpString">The null-terminated string to be written to the
        /// specified section.</param>
        /// <param name="lpFileName">Specify the name of the INI file. If the
        /// specified INI file is not located in the Windows directory, this parameter
        /// should contain the fully qualified path name of the file. If this
        /// parameter specifies an INI file that does not already exist in the
        /// Windows directory, the function creates the file.</param>
        /// <returns>true if the function successfully values to file</returns>
        public bool AdminWritePrivateProfileString(string lpAppName, string lpKeyName,
            string lpString, string lpFileName)
        {

            // The value is logged only as "***" or "null", so a password passed by AddPassword
            // never reaches the log.
            LogResult("AdminWritePrivateProfileString(string " + lpAppName + ", string " + lpKeyName + ", string " + (lpString == null ? "null" : "***") + ", string " + lpFileName + ")");

            try
            {
                // Clears attributes such as read-only before the write; any error here is ignored
                // and the write is still attempted.
                if (File.Exists(lpFileName))
                {
                    File.SetAttributes(lpFileName, FileAttributes.Normal);
                }
            }
            catch
            {
            }


            bool ReData = eRyImport.WritePrivateProfileString(lpAppName, lpKeyName, lpString, lpFileName);

            // On failure the error code goes to WrietePrivate.log in the current working
            // directory, replacing any earlier copy of that file; this happens even when logging
            // is off.
            if (!ReData)
            {
                int dwError = Marshal.GetLastWin32Error();
                using (StreamWriter sw = File.CreateText(".\\WrietePrivate.log"))
                {
                    sw.WriteLine("WritePrivateProfile Error, Error code: {0}", dwError);
                    sw.Close();
                }
            }

            LogResult("AdminWritePrivateProfileString returns " + ReData.ToString());
            return ReData;
        }

        /// <summary>
        /// Read value to a specific Section in a specific INI file.
        /// </summary>
        /// <param name="lpAppName">Specify the name of the section in the INI file
        /// to which the string will be copied. This parameter cannot be an empty
        /// value, and must reference a valid section name in the specified INI file.</param>
        /// <param name="lpKeyName">Specify the name of the key, in the specified
        /// section of the INI file, to which the function copies the string. If
        /// this parameter does not exist in the specified INI file, WritePrivateProfileString
        /// creates it. This parameter cannot be a NULL value.</param>
        /// <param name="lpDefault">default value.</param>
        /// <param name="lpReturnedString">reference which store return value.</param>
        /// <param name="nSize">the buffer size.</param>
        /// <param name="lpFileName">the ini file path.</param>
        /// <returns>true if the function successfully read file</returns>
        public int AdminGetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault,
            ref StringBuilder lpReturnedString, int nSize, string lpFileName)
        {
            // lpReturnedString must not be null, since it is read for the log before the call.
            LogResult("AdminGetPrivateProfileString(string " + lpAppName + ", string " + lpKeyName + ", string " + lpDefault + ", StringBuilder " + lpReturnedString.ToString() + ", Int32 " + nSize.ToString() + ", string " + lpFileName + ")");
            // A fresh buffer of nSize characters receives the value and then replaces the caller's
            // reference, so the builder the caller passed in is not written to.
            StringBuilder ReData = new StringBuilder(nSize);

            int iRes = eRyImport.GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, ReData, nSize, lpFileName);

            // The last error is logged on every call, whether or not the read succeeded.
            int dwError = Marshal.GetLastWin32Error();
            LogResult(dwError.ToString());

            lpReturnedString = ReData;
            LogResult("AdminGetPrivateProfileString returns:" + ReData.ToString());
            return iRes;
        }


        /// <summary>
        ///  Set password
        /// </summary>
        /// <param name="lpPassword">password</param>
        /// <param name="lpHint">hint</param>
        /// <returns>set successfully or not</returns>
        public bool AddPassword(string lpPassword, string lpHint)
        {
            LogResult("AddPassword(string *** , string " + lpHint);

            string MountPath = "";
            string FileName = "aimdrs.dat";
            LogResult("---AddPassword---");

            // Takes the first free letter from D; if every letter from D to Z is taken, the letter
            // is a space and MountPath becomes " :".
            char DriveLetter = GetAvailabeDriveLetter();
            MountPath = DriveLetter.ToString() + ":";
            if (MountPath.Length == 0)
            {
                return false;
            }

            bool bRes = MountHiddenPartition(MountPath);
            if (!bRes)
            {
                LogResult("Mount Hidden Partition Failed.");
                return false;
            }

            // The file sits at the root of the mounted partition, e.g. "F:\aimdrs.dat". Both keys
            // go in section MyData, and &= makes the result true only if both writes succeed. The
            // partition is unmounted whatever the write result.
            string FilePath = MountPath + "\\" + FileName;
            bRes = AdminWritePrivateProfileString("MyData", "PD", lpPassword, FilePath);
            bRes &= AdminWritePrivateProfileString("MyData", "HT", lpHint, FilePath);

            UnMountHiddenPartition(MountPath);
            LogResult("AddPassword returns " + bRes.ToString());
            return bRes;
        }

        /// <summary>
        /// delete password
        /// </summary>
        /// <returns>true if the function successfull</returns>
        public bool DeletePassword()
        {
            LogResult("DeletePassword()");

            string MountPath = @"c:\OEM\preload\OEM\eRecovery\HiddenPartitionMnt";
            string FileName = "aimdrs.dat";
            bool bRes = false;
            LogResult("---DeletePassword---");

            char DriveLetter = GetAvailabeDriveLetter();
            MountPath = DriveLetter.ToString() + ":";
            // Every exit after a successful mount unmounts again, including the missing-file case.
            bool bMounted = MountHiddenPartition(MountPath);
            if (!bMounted)
            {
                LogResult("Mount Hidden Partition Failed.");
                return false;
            }

            string FilePath = MountPath + "\\" + FileName;

            if (!File.Exists(FilePath))
            {
                LogResult("File does not exist.");
                UnMountHiddenPartition(MountPath);
                return false;
            }

            try
            {
                // Attributes are cleared first because File.Delete refuses read-only files; any
                // exception is reported as false.
                File.SetAttributes(FilePath, FileAttributes.Normal);
                File.Delete(FilePath);
                bRes = true;
            }
            catch
            {
                bRes = false;
            }

            UnMountHiddenPartition(MountPath);
            LogResult("DeletePassword reutrn " + bRes.ToString());
            return bRes;
        }


        public bool IsBitLockerPartitionLayout(ref string BootMgrVolume, ref string BootLodrVolume)
        {

            // Reads boot configuration through WMI. The device path of one element of a fixed BCD
            // object becomes BootMgrVolume. Another element of that object gives the Id of a
            // second BCD object, and the same device element read from that object gives
            // BootLodrVolume. True is returned only when both reads work and the paths differ,
            // ignoring case.
            LogResult("IsBitLockerPartitionLayout( string " + BootMgrVolume + " , string " + BootLodrVolume);
            ConnectionOptions op = new ConnectionOptions();
            // The connection impersonates the caller and enables privileges for the BcdObject
            // calls on the root\WMI scope.
            op.Impersonation = ImpersonationLevel.Impersonate;
            op.EnablePrivileges = true;

            string identifier = "{9dea862c-5cdd-4e70-acc1-f32b344d4795}";
            ManagementScope scope = new ManagementScope(@"root\WMI", op);
            BcdObject o = new BcdObject(scope, identifier, "");
            ManagementBaseObject elementObject;

            // GetElement reports failure through its return value; each false path logs the same
            // message.
            bool success = o.GetElement(285212673, out elementObject);
            if (!success)
            {
                LogResult("IsBitLockerPartitionLayout return false");
                return false;
            }


            object deviceObject = elementObject.GetPropertyValue("Device");
            if (deviceObject != null)
            {
                try
                {
                    // The Device property holds an embedded object. A failed cast, or a null Path
                    // that makes ToString throw, is caught and returns false.
                    elementObject = (ManagementBaseObject)deviceObject;
                    BootMgrVolume = elementObject.GetPropertyValue("Path").ToString();
                }
                catch
                {
                    LogResult("IsBitLockerPartitionLayout return false");
                    return false;
                }
            }
            else
            {
                LogResult("IsBitLockerPartitionLayout return false");
                return false;
            }

            success = o.GetElement(587202563, out elementObject);
            if (!success)
            {
                LogResult("IsBitLockerPartitionLayout return false");
                return false;
            }

            string guidMemStr = elementObject.GetPropertyValue("Id").ToString();

            BcdObject bcdObject = new BcdObject(scope, guidMemStr, "");

            success = bcdObject.GetElement(285212673, out elementObject);
            if (!success)
            {
                LogResult("IsBitLockerPartitionLayout return false");
                return false;
            }

            // If this device is null, BootLodrVolume keeps whatever the caller passed in, and that
            // value is what gets compared below.
            deviceObject = elementObject.GetPropertyValue("Device");
            if (deviceObject != null)
            {
                try
                {
                    elementObject = (ManagementBaseObject)deviceObject;
                    BootLodrVolume = elementObject.GetPropertyValue("Path").ToString();
                }
                catch
                {
                    LogResult("IsBitLockerPartitionLayout return false");
                    return false;
                }
            }

            // For example, both elements pointing at the same partition path gives false.
            if (string.Compare(BootMgrVolume, BootLodrVolume, StringComparison.OrdinalIgnoreCase) == 0)
            {
                LogResult("IsBitLockerPartitionLayout return false");
                return false;
            }

            LogResult("IsBitLockerPartitionLayout return true");
            return true;
        }

        /// <summary>
        /// Launch Process and wait for return
        /// </summary>
        /// <param name="ProcessPath">Process file path</param>
        /// <returns>True if Process is launched successfully</returns>
        public bool LaunchProcessWait(string ProcessPath)
        {

            LogResult("LaunchProcessWait(string " + ProcessPath + ")");
            // A path that doesn't exist returns false without starting anything.
            if (!File.Exists(ProcessPath))
            {
                return false;
            }
            // Process.Start with a path can return null when no new process is created, which is
            // handled below.
            Process pro = Process.Start(ProcessPath);

            LogResult("eRecovery LaunchProcessWait - Start");
            if (pro == null)
            {
                LogResult("LaunchProcessWait - Launch Failed.");
                return false;
            }

            // Blocks the caller until the program exits; there is no timeout.
            pro.WaitForExit();
            LogResult("LaunchProcessWait  return true.");
            pro.Close();
            return true;
        }

        /// <summary>
        /// Launch Process and wait for return
        /// </summary>
        /// <param name="ProcessPath">Process file path</param>
        /// <returns>True if Process is launched successfully</returns>
        public bool LaunchProcessWaitTime(string ProcessPath, string args, int nWaitTime)
        {

            LogResult("LaunchProcessWaitTime(string " + ProcessPath + ", string " + args + ", nWaitTime" + nWaitTime.ToString() + ")");
            if (!File.Exists(ProcessPath))
            {
                return false;
            }

            // Splits at the last backslash into working directory and file name, e.g.
            // "C:\Tools\run.exe" gives "C:\Tools" and "run.exe"; the path must contain a backslash
            // or Substring throws.
            string lpPath = ProcessPath.Substring(0, ProcessPath.LastIndexOf("\\"));
            string fileName = ProcessPath.Substring(ProcessPath.LastIndexOf("\\") + 1, ProcessPath.Length - ProcessPath.LastIndexOf("\\") - 1);
            Process pro = new Process();
            pro.StartInfo.FileName = fileName;
            pro.StartInfo.Arguments = args;
            pro.StartInfo.WorkingDirectory = lpPath;
            pro.StartInfo.UseShellExecute = true;
            pro.StartInfo.CreateNoWindow = true;
            pro.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            if (pro.Start())
            {
                LogResult("Create process successfully");
            }
            else
            {
                LogResult("Create process failed");
                return false;
            }


            LogResult("LaunchProcessWait - WaitForExit.");
            // A wait time of 0 means no limit. Otherwise it waits up to nWaitTime milliseconds and
            // returns true even if the program is still running.
            if (nWaitTime != 0)
            {
                pro.WaitForExit(nWaitTime);
            }
            else
            {
                pro.WaitForExit();
            }

            LogResult("LaunchProcessWait return true.");
            pro.Close();
            return true;
        }

        /// <summary>
        ///  Set DiskBios boot device
        /// </summary>
        /// <param name="DisKNumber">the boot device number</param>
        /// <returns>Whether set successful</returns>
        public bool SetBootFromHDD(int DisKNumber)
        {
            return true;
        }

        /// <summary>
        /// get D2D bios valude
        /// </summary>
        /// <returns>true if the function successfull</returns>
        public bool GetD2DStatus()
        {
            LogResult("GetD2DStatus()");
            // The logging switch is handed to BIOSClass before the query, and its
            // GetD2DEnableStatus result is returned unchanged.
            BIOSClass MyDiskBIOS = new BIOSClass();
            MyDiskBIOS.bLogValue = LogFlag;
            return MyDiskBIOS.GetD2DEnableStatus();
        }

        private bool GetLogStaus()
        {
            Object TempKeyValue = null;
            try
            {
                // Logging is on only when the Service value under this key converts to 1. A
                // missing key or value gives false, and so does one that fails to convert, since
                // the exception is swallowed.
                RegistryKey subKey = Registry.LocalMachine.OpenSubKey
                    ("SOFTWARE\\OEM\\Recovery Management\\Log\\eRecovery");

                if (null != subKey)
                {
                    TempKeyValue = subKey.GetValue("Service");
                }

                if (TempKeyValue != null)
                {
                    int LogVal = Convert.ToInt32(TempKeyValue);
                    if (LogVal == 1)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        private void LogResult(string szLogMessage)
        {
            // Returns before touching the disk when logging is off.
            if (!LogFlag)
            {
                return;
            }

            // The log folder sits under the Public profile when that variable exists, otherwise
            // under ALLUSERSPROFILE, in an OEM\Recovery Management subfolder created on demand.
            string DefaultPublicDocumentPath = System.Environment.GetEnvironmentVariable("Public") == null ? System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + @"\OEM\Recovery Management" : System.Environment.GetEnvironmentVariable("Public") + @"\OEM\Recovery Management";
            string logPath = DefaultPublicDocumentPath + @"\eRySvcLog.ini";

            try
            {
                //exist folder eRecovery in Public Document
                if (!Directory.Exists(DefaultPublicDocumentPath))
                {
                    Directory.CreateDirectory(DefaultPublicDocumentPath);
                }

                //write log
                DateTime logTime = DateTime.Now;
                // Each message becomes an INI key in section eRySvc with value "0". The key starts
                // with the time, milliseconds and tick count, so messages logged at different
                // ticks stay separate entries instead of overwriting one another.
                string Tick = logTime.ToString() +
                    " " + logTime.Millisecond.ToString() +
                    " nSec " + logTime.Ticks +
                    " Ticks ";
                eRyImport.WritePrivateProfileString("eRySvc", Tick + " Message: " + szLogMessage, "0", logPath);
            }
            catch
            {
                return;
            }
        }

        private bool GetHidPartPath(ref string szPath)
        {
            string szDiskIndex = "";
            // Builds the device path of partition 1 on the system disk, e.g. index "0" gives
            // \Device\Harddisk0\Partition1. False leaves szPath unchanged, so callers apply their
            // own fallback.
            if (GetDiskIndexOfPQSERVICEVolume(ref szDiskIndex))
            {
                szPath = @"\Device\Harddisk" + szDiskIndex + @"\Partition1";
                return true;
            }
            return false;
        }

        private bool GetDiskIndexOfPQSERVICEVolume(ref string szDiskIndex)
        {
            // A stored index is copied to the output first, but the WMI query still runs, and true
            // comes only from a match below.
            if (m_szDiskIndex != "")
            {
                szDiskIndex = m_szDiskIndex;
            }

            string strSysPath = System.Environment.SystemDirectory;
            // The match target is the drive of the system directory, e.g. "C:" from
            // C:\Windows\system32.
            string strVolumeName = strSysPath.Substring(0, 2);
            ConnectionOptions mangOptions = new ConnectionOptions();
            mangOptions.Username = null;
            mangOptions.Password = null;

            //Creates the mangScope
            ManagementScope mangScope = new ManagementScope(@"root\cimv2", mangOptions);
            //here is the query
            ObjectQuery mangQuery = new ObjectQuery("SELECT * FROM Win32_LogicalDiskToPartition");
            //Runs the query
            ManagementObjectSearcher mangSearch = new ManagementObjectSearcher(mangScope, mangQuery);
            ManagementObjectCollection mangObjCol = mangSearch.Get();

            foreach (ManagementObject mangObj in mangObjCol)
            {
                // Each association links a logical disk (Dependent) to a partition (Antecedent):
                // the disk index is read from the partition text and the drive letter from the
                // logical disk text.
                string Dependent = mangObj["Dependent"].ToString();
                string Antecedent = mangObj["Antecedent"].ToString();
                int position;

                position = Antecedent.IndexOf("Disk #", StringComparison.OrdinalIgnoreCase);
                if (position != -1)
                {
                    // Takes exactly one character after the six-character "Disk #", e.g. "...Disk
                    // #1, Partition #0" gives "1".
                    string lpDiskIndex = Antecedent.Substring(position + 6, 1);
                    position = Dependent.IndexOf("Win32_LogicalDisk.DeviceID=\"", StringComparison.OrdinalIgnoreCase);
                    if (position != -1)
                    {
                        // 28 is the length of Win32_LogicalDisk.DeviceID=" including the quote, so
                        // the next two characters are the letter and colon, e.g. "C:".
                        string DriverLetter = Dependent.Substring(position + 28, 2);
                        // Case-insensitive compare; the first matching association wins and its
                        // index is stored in the field.
                        if (string.Compare(DriverLetter, strVolumeName, true) == 0)
                        {
                            m_szDiskIndex = lpDiskIndex;
                            szDiskIndex = m_szDiskIndex;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private char GetAvailabeDriveLetter()
        {
            // Bit i of the mask is set when letter 'A'+i is in use; the scan starts at bit 3, so A
            // to C are never returned.
            int dwDriver = eRyImport.GetLogicalDrives();
            char Letter = 'D';

            int i = 3;
            for (i = 3; i < 26; i++)
            {
                // For example, with A, C, D and E in use (bits 0, 2, 3, 4) the loop passes D and E
                // and stops at bit 5, returning 'F'; Letter always equals 'D' plus (i - 3).
                int CheckBit = (dwDriver >> i) & 1;
                if (CheckBit == 0)
                {
                    break;
                }
                Letter = (char)(Letter + 1);
            }
            // With all of D to Z in use, i reaches 26 and a space is returned.
            if (i == 26)
            {
                Letter = ' ';
            }

            return Letter;
        }


        /// <summary>
        /// To judge a folder is empty
        /// </summary>
        /// <param name="FolderPath">Folder</param>
        /// <returns>the result of checking</returns>
        private static int IsFolderEmpty(string FolderPath)
        {
            // Returns 1 when there are no files and no subfolders, and 0 otherwise. It returns 2
            // when listing throws for any reason, including a missing folder.
            try
            {
                DirectoryInfo di = new DirectoryInfo(FolderPath);
                //When it is empty, return true
                FileInfo[] Files = di.GetFiles();
                DirectoryInfo[] Directories = di.GetDirectories();

                if ((Files.Length == 0) && (Directories.Length == 0))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }

            }
            catch
            {
                return 2;
            }
        }


        private void SetHidPartIDAs27(string szDiskNumber)
        {
            string szScriptFolder = @"c:\OEM\";
            string szDiskPartScriptFilePath = szScriptFolder + "DiskPartScriptFile.txt";

            // Selects the given disk and partition 1, sets its id and exits; disk "0" gives the
            // lines "select disk 0 ", "select part 1", "set id 27", "exit".
            string szScriptFileContent = "select disk " + szDiskNumber +
                " " + "\r\n" + "select part 1" + "\r\n" + "set id 27" + "\r\n" + "exit" + "\r\n";
            try
            {
                // If c:\OEM\ can't be created, the method returns without running diskpart. A
                // failed script write is only logged, and diskpart still runs.
                if (!Directory.Exists(szScriptFolder))
                {
                    Directory.CreateDirectory(szScriptFolder);
                }
            }
            catch
            {
                return;
            }

            try
            {
                File.WriteAllText(szDiskPartScriptFilePath, szScriptFileContent);
            }
            catch (Exception e)
            {
                LogResult(e.Message);
            }


            LogResult("SetHidPartIDAs27::" + szDiskPartScriptFilePath);
            string szExe = System.Environment.SystemDirectory + @"\DiskPart.exe";
            // Waits at most 10 seconds. The start result is not checked, and the script is deleted
            // afterwards either way.
            StartProcessAsAdminAndWait(szExe, @" /s " + szDiskPartScriptFilePath, 10000);
            LogResult("SetHidPartIDAs27::Set HID part id as 27 end");

            try
            {
                File.Delete(szDiskPartScriptFilePath);
            }
            catch (Exception e)
            {
                LogResult("SetHidPartIDAs27:: Delete script file failed" + e.Message);
            }
        }


        private bool StartProcessAsAdminAndWait(string FilePath, string args, int nWaitTime)
        {

            LogResult("---StartProcessAsAdminAndWait---");
            LogResult("Input param[FilePath]:" + FilePath);

            // An empty or missing path fails early; the path must also contain a backslash for the
            // split below.
            if (FilePath.Length == 0)
            {
                LogResult("File path = 0 ");
                return false;
            }

            if (!File.Exists(FilePath))
            {
                LogResult("File does not exist");
                return false;
            }

            // For example, "C:\Tools\MBRwrWin.exe" gives working directory "C:\Tools" and file
            // name "MBRwrWin.exe".
            string lpPath = FilePath.Substring(0, FilePath.LastIndexOf("\\"));
            string fileName = FilePath.Substring(FilePath.LastIndexOf("\\") + 1, FilePath.Length - FilePath.LastIndexOf("\\") - 1);

            LogResult("WorkingDir:" + lpPath);
            LogResult("FileName:" + fileName);
            LogResult("Arg:" + args);
            Process pro = new Process();
            pro.StartInfo.FileName = fileName;
            pro.StartInfo.Arguments = args;
            pro.StartInfo.WorkingDirectory = lpPath;
            pro.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            if (pro.Start())
            {
                LogResult("Create process successfully");
            }
            else
            {
                LogResult("Create process failed");
                return false;
            }
            // Zero waits without limit; otherwise it waits up to nWaitTime ms. True means only
            // that the process started, even if it is still running, and a half-second pause
            // follows before returning.
            if (nWaitTime != 0)
            {
                pro.WaitForExit(nWaitTime);
            }
            else
            {
                pro.WaitForExit();
            }
            pro.Close();
            Thread.Sleep(500);
            return true;
        }

        /// <summary>
        /// Look up a directory size
        /// </summary>
        /// <param name="d">Specified folder</param>
        /// <returns>folder size</returns>
        private static long DirSize(DirectoryInfo d)
        {

            // Adds the byte lengths of files directly in d, then recurses into each subfolder;
            // e.g. 100 bytes here plus a subfolder holding 50 bytes gives 150. Listing errors
            // propagate to the caller.
            long Size = 0;

            //find files size
            FileInfo[] Files = d.GetFiles();
            foreach (FileInfo fi in Files)
            {
                Size += fi.Length;
            }

            //find subdirectory size
            DirectoryInfo[] Directories = d.GetDirectories();
            foreach (DirectoryInfo di in Directories)
            {
                Size += DirSize(di);
            }
            return (Size);
        }

        //Create a dual optional process object
        public static bool ExecuteProcess(ProcessRunType RunType, ProcessParam startInfo)
        {
            // Copies each setting from the caller's ProcessParam into a new Process's StartInfo;
            // null Arguments and Domain become empty strings.
            Process sInfo = new Process();

            //Copy every parameter from startInfo
            sInfo.StartInfo.Arguments = startInfo.Arguments;
            sInfo.StartInfo.CreateNoWindow = startInfo.CreateNoWindow;
            sInfo.StartInfo.Domain = startInfo.Domain;
            sInfo.StartInfo.ErrorDialog = startInfo.ErrorDialog;
            sInfo.StartInfo.ErrorDialogParentHandle
                = startInfo.ErrorDialogParentHandle;
            sInfo.StartInfo.FileName = startInfo.FileName;
            sInfo.StartInfo.LoadUserProfile = startInfo.LoadUserProfile;
            sInfo.StartInfo.RedirectStandardError = startInfo.RedirectStandardError;
            sInfo.StartInfo.RedirectStandardInput = startInfo.RedirectStandardInput;
            sInfo.StartInfo.RedirectStandardOutput =
                startInfo.RedirectStandardOutput;
            sInfo.StartInfo.StandardErrorEncoding = startInfo.StandardErrorEncoding;
            sInfo.StartInfo.StandardOutputEncoding = startInfo.StandardOutputEncoding;
            sInfo.StartInfo.UseShellExecute = startInfo.UseShellExecute;
            sInfo.StartInfo.WindowStyle = startInfo.WindowStyle;
            sInfo.StartInfo.WorkingDirectory = startInfo.WorkingDirectory;

            if (sInfo.StartInfo.Arguments == null) { sInfo.StartInfo.Arguments = ""; }
            if (sInfo.StartInfo.Domain == null) { sInfo.StartInfo.Domain = ""; }

            //Because Verbs Array is readonly, need to copy the item one by one
            if (startInfo.Verbs != null)
            {
                if (startInfo.Verbs.Length != 0)
                {
                    for (int Loop = 0; Loop < startInfo.Verbs.Length; Loop++)
                    {
                        sInfo.StartInfo.Verbs[Loop] = startInfo.Verbs[Loop];
                    }
                }
            }

            if (startInfo.Verb != null)
            {
                sInfo.StartInfo.Verb = startInfo.Verb;
            }

            //Execute the actual process
            try
            {
                // The process starts only when both WorkingDirectory and FileName are set;
                // otherwise nothing runs and control falls to return true.
                if (sInfo.StartInfo.WorkingDirectory != null && sInfo.StartInfo.FileName != null)
                {
                    switch (RunType)
                    {
                            //For the Normal user execution process
                        case ProcessRunType.Normal:
                            // Normal: a bare file name is joined to the working directory, adding
                            // a backslash if needed, e.g. "C:\Tools" and "a.exe" give
                            // "C:\Tools\a.exe". The process is then started, waited on without
                            // limit and closed.
                            string[] strDivide;
                            strDivide = startInfo.FileName.Split(new char[] { '\\' });

                            if (strDivide.Length == 1)
                            {
                                if (startInfo.WorkingDirectory.EndsWith("\\"))
                                {
                                    sInfo.StartInfo.FileName = startInfo.WorkingDirectory + startInfo.FileName;
                                }
                                else
                                {
                                    sInfo.StartInfo.FileName = startInfo.WorkingDirectory + "\\" + startInfo.FileName;
                                }
                            }

                            sInfo.StartInfo.WorkingDirectory = startInfo.WorkingDirectory;
                            sInfo.Start();
                            sInfo.WaitForExit();
                            sInfo.Close();
                            break;

                        //For Administrator elevation
                        case ProcessRunType.Administrator:
                        default:
                            //item[0] drive(c:)
                            //item[1] subfolder
                            //item[2] exe file
                            //item[3] optical exe file
                            string[] ss = startInfo.FileName.Split(new char[] { '\\' });
                            if (ss.Length > 1)
                            {
                                sInfo.StartInfo.FileName = ss[ss.Length - 1];
                                for (int i = 0; i < ss.Length - 1; i++)
                                {
                                    if (i > 0)
                                    {
                                        sInfo.StartInfo.WorkingDirectory = sInfo.StartInfo.WorkingDirectory + @"\" + ss[i];
                                    }
                                    else
                                    {
                                        sInfo.StartInfo.WorkingDirectory = ss[i];
                                    }
                                }
                            }
                            ImpersonateUser.ImpersonateUserToCreateProcess(sInfo.StartInfo);
                            break;
                    }
                }
            }
            catch
            {
                // Any exception from starting, waiting or the impersonation call turns into false.
                return false;
            }
            return true;
        }

        private string GetAvailableDrLetter()
        {
            // Same D-to-Z scan as GetAvailabeDriveLetter, but it returns the letter with its
            // colon, e.g. "F:", or an empty string when no letter is free.
            int wDrivers = eRyImport.GetLogicalDrives();
            string szDrLetter = "";

            char cDrLetter = 'D';

            int i = 3;
            for (i = 3; i < 26; i++)
            {
                int wCheckBit = (wDrivers >> i) & 1;
                if (wCheckBit == 0)
                {
                    szDrLetter = cDrLetter.ToString();
                    break;
                }
                cDrLetter = (char)(cDrLetter + 1);
            }
            // When the scan runs out, szDrLetter is just ":" at this point and is cleared below.
            szDrLetter = szDrLetter + ":";

            if (i == 26)
            {
                szDrLetter = "";
            }

            return szDrLetter;
        }
    }
}
