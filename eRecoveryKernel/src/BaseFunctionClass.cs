namespace eRecoveryKernel
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using Microsoft.Win32;

    /// <summary>
    /// base function that kernel use. ex. read or write registry, 
    /// get disk size or folder size.
    /// </summary>
    public class BaseFunctionClass
    {
        #region "Member Function"

        /// <summary>
        /// this function for send string through sendmesaage.
        /// </summary>
        /// <param name="Hwnd"></param>
        /// <param name="wParamValue"></param>
        /// <param name="szSendString"></param>
        /// <returns></returns>
        public int SendMessageString(int Hwnd, int wParamValue, string szSendString)
        {
            // Serialize string data type to byte[] instance.
            if (System.IntPtr.Size != 8)
            {
                // The 32-bit and 64-bit branches differ only in which COPYDATASTRUCT layout they
                // use. That layout must match the pointer size of the running process.
                string szMessage = szSendString;
                eRyImport.COPYDATASTRUCT_WIN32 cds = new eRyImport.COPYDATASTRUCT_WIN32();
                GCHandle gchA = new GCHandle();
                try
                {
                    byte[] bufferA;
                    // BinaryFormatter serializes the string, so the receiver must deserialize it
                    // the same way. Raw text bytes would not work here.
                    bufferA = Serialize(szMessage);
                    // The buffer is pinned so the GC cannot move it while SendMessage passes its
                    // address to the other window.
                    gchA = GCHandle.Alloc(bufferA, GCHandleType.Pinned);
                    cds.dwData = 0;
                    cds.cbData = bufferA.Length;
                    cds.lpData = gchA.AddrOfPinnedObject();

                    // The struct is pinned too, because its address goes into lParam. gchCDS is
                    // freed in the inner finally before the buffer is freed in the outer one.
                    GCHandle gchCDS = GCHandle.Alloc(cds, GCHandleType.Pinned);
                    try
                    {
                        // Send data. (WM_COPYDATA)
                        eRyImport.SendMessage(Hwnd, (int)eRyMsg.WM_COPYDATA, wParamValue, gchCDS.AddrOfPinnedObject());
                    }
                    finally
                    {
                        gchCDS.Free();
                    }
                }
                finally
                {
                    // Alloc may have thrown before gchA was assigned. In that case the default
                    // handle is not allocated and must not be freed.
                    if (gchA.IsAllocated)
                        gchA.Free();
                }
            }
            else
            {
                string szMessage = szSendString;
                eRyImport.COPYDATASTRUCT_X64 cds = new eRyImport.COPYDATASTRUCT_X64();
                GCHandle gchA = new GCHandle();
                try
                {
                    byte[] bufferA;
                    bufferA = Serialize(szMessage);
                    gchA = GCHandle.Alloc(bufferA, GCHandleType.Pinned);
                    cds.dwData = 0;
                    cds.cbData = bufferA.Length;
                    cds.lpData = gchA.AddrOfPinnedObject();

                    GCHandle gchCDS = GCHandle.Alloc(cds, GCHandleType.Pinned);
                    try
                    {
                        // Send data. (WM_COPYDATA)
                        eRyImport.SendMessage(Hwnd, (int)eRyMsg.WM_COPYDATA, wParamValue, gchCDS.AddrOfPinnedObject());
                    }
                    finally
                    {
                        gchCDS.Free();
                    }
                }
                finally
                {
                    if (gchA.IsAllocated)
                        gchA.Free();
                }
            }
            // The return value is always 1. The result of SendMessage is not checked.
            return 1;   // Indicates successfully.
        }

        /// <summary>
        /// this function for receive string through sendmesaage.
        /// </summary>
        /// <param name="LParamValue"></param>
        /// <returns></returns>
        public string ReceiveMessageString(System.IntPtr LParamValue)
        {
            // Get the transferred data from the message.
            if (System.IntPtr.Size != 8)
            {
                // LParamValue must point to a COPYDATASTRUCT. This holds only while the
                // WM_COPYDATA message is being handled, since the sender owns that memory.
                eRyImport.COPYDATASTRUCT_WIN32 cds = (eRyImport.COPYDATASTRUCT_WIN32)System.Runtime.InteropServices.Marshal.PtrToStructure(LParamValue,
                                        typeof(eRyImport.COPYDATASTRUCT_WIN32));
                object objRead = null;
                if (cds.cbData > 0 && cds.lpData != System.IntPtr.Zero)
                {
                    byte[] buffer = new byte[cds.cbData];
                    // The data is copied into a managed array before deserializing, so nothing
                    // depends on the sender's memory once this call returns.
                    System.Runtime.InteropServices.Marshal.Copy(cds.lpData, buffer, 0, buffer.Length);
                    objRead = Deserialize(buffer);
                }

                // If cbData is 0 or lpData is null, objRead stays null and ToString throws
                // NullReferenceException.
                return objRead.ToString();
            }
            else
            {
                // Same steps as the 32-bit branch, using the 64-bit struct layout.
                eRyImport.COPYDATASTRUCT_X64 cds = (eRyImport.COPYDATASTRUCT_X64)System.Runtime.InteropServices.Marshal.PtrToStructure(LParamValue,
                                        typeof(eRyImport.COPYDATASTRUCT_X64));
                object objRead = null;
                if (cds.cbData > 0 && cds.lpData != System.IntPtr.Zero)
                {
                    byte[] buffer = new byte[cds.cbData];
                    System.Runtime.InteropServices.Marshal.Copy(cds.lpData, buffer, 0, buffer.Length);
                    objRead = Deserialize(buffer);
                }

                return objRead.ToString();
            }
        }

        /// <summary>
        /// This function is Serialize object to binary.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static byte[] Serialize(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The message string is written in BinaryFormatter format. Deserialize below
                // expects exactly this format.
                new BinaryFormatter().Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// this function is Deserialize binary to object.
        /// only string data is accepted.
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        private static object Deserialize(byte[] buffer)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder rejects every type except System.String, so a payload holding any
                // other type throws SerializationException.
                formatter.Binder = new StringOnlyBinder();
                return formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// this binder only allows string type when deserialize message data.
        /// </summary>
        private sealed class StringOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // typeName is compared exactly with "System.String". assemblyName is ignored.
                if (typeName == typeof(string).FullName)
                    return typeof(string);
                throw new SerializationException("Unexpected type in message data.");
            }
        }


        /// <summary>
        /// this function is get optical drive nIndex from the burning engine's drive list.
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="DiscRecorder"></param>
        /// <returns>0 when there is no such drive, otherwise the number of drives</returns>
        public int GetDiscRecorder(int nIndex, ref IMAPI2.Interop.IDiscRecorder2 DiscRecorder)
        {
            MSBurningEngine.BurningEngineCore BECore = new MSBurningEngine.BurningEngineCore();
            if (BECore.BM_Init() != 0)
            {
                return 0;
            }
            return BECore.GetDiscRecorder(nIndex, ref DiscRecorder);
        }

        /// <summary>
        /// this function is get folder size.
        /// </summary>
        /// <param name="szFolderPath"></param>
        /// <returns></returns>
        public Int64 GetFolderSize(string szFolderPath)
        {
            // Returns 0 when the folder does not exist.
            Int64 result = 0;
            if (Directory.Exists(szFolderPath))
            {
                DirectoryInfo dir = new DirectoryInfo(szFolderPath);
                // Only this folder's files are counted here. Subfolders are added by recursion
                // below, so the total covers the whole tree.
                FileInfo[] fis = dir.GetFiles();
                foreach (FileInfo fi in fis)
                {
                    result += Convert.ToInt64(fi.Length);
                }

                string[] directoryEntries = Directory.GetDirectories(szFolderPath);
                foreach (string directory in directoryEntries)
                {
                    // The recursion has no depth limit and no guard against cycles. An unreadable
                    // subfolder throws, which ends the whole call.
                    result += GetFolderSize(directory);
                }
            }

            return result;
        }

        /// <summary>
        /// this function is get Disk size. transfer to byte measure
        /// we will use this data to count progress.
        /// </summary>
        /// <param name="szDrive"></param>
        /// <param name="FreeSpace"></param>
        /// <param name="TotalSpace"></param>
        /// <param name="TotalFreeSpace"></param>
        public void GetDiskSize(string szDrive, ref Int64 FreeSpace, ref Int64 TotalSpace, ref Int64 TotalFreeSpace)
        {
            UInt64 ui64FreeBytesAvailable;
            UInt64 uiTotalBytes;
            UInt64 uiTotalBytesFree;

            // If GetDiskFreeSpaceEx fails, all three outputs are set to 0, so callers cannot tell
            // a failure apart from a full or empty disk.
            bool bRetval = eRyImport.GetDiskFreeSpaceEx(szDrive, out ui64FreeBytesAvailable,
                                                          out uiTotalBytes, out uiTotalBytesFree);
            if (bRetval == false)
            {
                FreeSpace = 0;
                TotalSpace = 0;
                TotalFreeSpace = 0;
            }
            else
            {
                // FreeSpace is the space available to the calling user. TotalFreeSpace is all the
                // free space on the disk.
                FreeSpace = Convert.ToInt64(ui64FreeBytesAvailable);
                TotalSpace = Convert.ToInt64(uiTotalBytes);
                TotalFreeSpace = Convert.ToInt64(uiTotalBytesFree);
            }
        }

        /// <summary>
        /// This function is get file size.   
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public Int64 GetFileSize(string FilePath)
        {
            // A missing file returns 0, the same as an empty file.
            if (File.Exists(FilePath))
            {
                FileInfo fInfo = new FileInfo(FilePath);
                return fInfo.Length;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Check if system's version is vista or not.
        /// </summary>
        /// <returns></returns>
        public bool IsWindowVistaorNewer()
        {
            eRyImport.OSVERSIONINFO osvi = new eRyImport.OSVERSIONINFO();
            osvi.dwOSVersionInfoSize = System.Runtime.InteropServices.Marshal.SizeOf(osvi);

            // If GetVersionEx fails, the result falls back to Environment.OSVersion using the same
            // rule.
            bool bRetval = eRyImport.GetVersionEx(ref osvi);
            if (bRetval == false)
            {
                OperatingSystem OS = Environment.OSVersion;
                // The Minor >= 0 test is always true, so this reduces to Win32NT with Major >= 6.
                if (OS.Platform == PlatformID.Win32NT &&
                    OS.Version.Major >= 6 &&
                    OS.Version.Minor >= 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                // Major 6 with Minor 0 or higher, or any later major version, counts as Vista or
                // newer.
                if (osvi.dwPlatformId == eRyConstants.VER_PLATFORM_WIN32_NT &&
                    osvi.dwMajorVersion >= eRyConstants.VISTA_MAJOR_VERSION &&
                    osvi.dwMinorVersion >= eRyConstants.VISTA_MINOR_VERSION)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// this function when XP statement need to change path. replace old drive with new one.
        /// </summary>
        /// <param name="szOldPath"></param>
        /// <returns></returns>
        public string ReplaceSystemDriveLetter(string szOldPath)
        {
            // Only the first character is replaced. For example, "C:\OEM" becomes "D:\OEM" when
            // Windows is on drive D. szOldPath must not be empty.
            char[] szReplace = Environment.SystemDirectory.Substring(0, 1).ToCharArray();
            char[] szOld = szOldPath.ToCharArray();
            
            //replace string.
            szOld[0] = szReplace[0];
            return new string(szOld);       //return string.
        }
        
        /// <summary>
        /// this function is get registry value.
        /// </summary>
        /// <param name="szSubKeyPath"></param>
        /// <param name="szKeyName"></param>
        /// <param name="RegKeyObj"></param>
        /// <returns></returns>
        public bool GetRegistryKeyObj(string szSubKeyPath, string szKeyName, ref object RegKeyObj)
        {    
            try
            {
                // The key is read from HKEY_LOCAL_MACHINE and closed once the value is read.
                RegistryKey Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(szSubKeyPath);              
                if(Key != null)
                {
                    RegKeyObj = Key.GetValue(szKeyName);
                    Key.Close();
                    // A key that exists but has no such value returns false. RegKeyObj is then
                    // null.
                    if(RegKeyObj != null)
                        return true;
                    else
                        return false;                    
                }
                //key can't be open.
                else
                {
                    return false;
                }                
            }
            catch
            {
                // Any exception, such as denied access, is reported as false.
                return false;
            }
        }

        /// <summary>
        /// this function is get registry value form CurrentUser.
        /// </summary>
        /// <param name="szSubKeyPath"></param>
        /// <param name="szKeyName"></param>
        /// <param name="RegKeyObj"></param>
        /// <returns></returns>
        public bool GetRegistryKeyObjCurUser(string szSubKeyPath, string szKeyName, ref object RegKeyObj)
        {
            try
            {
                // Same rules as GetRegistryKeyObj, but reads from HKEY_CURRENT_USER.
                RegistryKey Key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(szSubKeyPath);
                if (Key != null)
                {
                    RegKeyObj = Key.GetValue(szKeyName);
                    Key.Close();
                    if (RegKeyObj != null)
                        return true;
                    else
                        return false;
                }
                //key can't be open.
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// this function is detect "app" folder is exist.
        /// in Windows 7, recovery side's path change from C:\Alririo to c:\OEM
        /// </summary>
        /// <returns></returns>
        public bool IsNewAppFolderExist()
        {
            // The check uses the new OEM AutoRun path, moved onto the system drive.
            if (Directory.Exists(ReplaceSystemDriveLetter(eRyConstants.PATH_APP_DISC_NEW)))
                return true;
            else
                return false;
        }

        /// <summary>
        /// this function is get install path for eRecoveryKernel.
        /// </summary>
        /// <param name="szeRyInstallPath"></param>
        /// <param name="BrandEnum"></param>
        /// <returns></returns>
        public bool InitInstallPath(ref string szeRyInstallPath, PLATFORM_BRAND BrandEnum)
        {
            //1. if install path registry didt't exist set install path equal to default.
            //2. if registry exist set install path equal to install path registry.
            RegistryKey Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@eRyConstants.REG_PATH_ERECOVERY, false);
            // Returns false, leaving szeRyInstallPath unchanged, only when the eRecovery key
            // itself is missing.
            if (Key != null)
            {
                //get install path.
                object objbuf = Key.GetValue(eRyConstants.REG_ITEM_INSTALLPATH);
                // When the key exists but InstallPath is missing, the brand's default path on the
                // system drive is used instead.
                if (objbuf != null)
                {
                    szeRyInstallPath = objbuf.ToString();
                }
                else
                {
                    // A brand not listed below leaves szeRyInstallPath unchanged, yet the method
                    // still returns true.
                    BaseFunctionClass bfc = new BaseFunctionClass();
                    if (BrandEnum == eRecoveryKernel.PLATFORM_BRAND.ALRIRIO)
                        szeRyInstallPath = bfc.ReplaceSystemDriveLetter(eRyConstants.PATH_DEFAULT_INSTALL);
                    else if (BrandEnum == eRecoveryKernel.PLATFORM_BRAND.PELRAVO)
                        szeRyInstallPath = bfc.ReplaceSystemDriveLetter(eRyConstants.PATH_DEFAULT_INSTALL_E);
                    else if (BrandEnum == eRecoveryKernel.PLATFORM_BRAND.GATEWAY)
                        szeRyInstallPath = bfc.ReplaceSystemDriveLetter(eRyConstants.PATH_DEFAULT_INSTALL_G);
                    else if (BrandEnum == eRecoveryKernel.PLATFORM_BRAND.CALMELIXBELL)
                        szeRyInstallPath = bfc.ReplaceSystemDriveLetter(eRyConstants.PATH_DEFAULT_INSTALL_P);
                }
                Key.Close();
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
