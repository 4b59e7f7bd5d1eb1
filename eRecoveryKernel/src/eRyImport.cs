/*
 * Declares the Windows API functions the kernel calls and the native structures they pass, with
 * sequential layouts so fields sit in the native order and offsets. PostMessage and SendMessage
 * carry the kernel's window messages, SendMessage being the path for WM_COPYDATA with one of the
 * two COPYDATASTRUCT layouts. The profile functions read and write INI files, and the rest report
 * drives, disk space, power, OS version and timer frequency.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace eRecoveryKernel
{
    /// <summary>
    /// user32 and kernel32 functions the kernel calls, with the structures they pass.
    /// </summary>
    public static class eRyImport
    {
        #region user32

        /// <summary>
        /// Returns once the message is queued, so any reply reaches the caller later through its
        /// own window procedure.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool PostMessage(int hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Used for WM_COPYDATA; lParam points to a pinned COPYDATASTRUCT.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(int hWnd, int Msg, int wParam, IntPtr lParam);

        #endregion

        #region kernel32

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error give the cause when this returns false.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        /// <summary>
        /// The result is the count of characters copied without the terminating null; nSize should
        /// not exceed the StringBuilder's capacity.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);

        /// <summary>
        /// ANSI entry point: the caller sizes the buffer in bytes and reads it with PtrToStringAnsi.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "GetPrivateProfileSectionNamesA")]
        public static extern uint GetPrivateProfileSectionNames(IntPtr lpszReturnBuffer, uint nSize, string lpFileName);

        /// <summary>
        /// One bit per drive letter from bit 0 for A: a result of 5 (binary 101) means drives A:
        /// and C:.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetLogicalDrives();

        /// <summary>
        /// Being a class, the instance is passed by reference and In, Out copies the filled fields
        /// back.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool GetSystemPowerStatus([In, Out] MY_SYSTEM_POWER_STATUS lpSystemPowerStatus);

        /// <summary>
        /// dwOSVersionInfoSize must hold the structure's size before the call.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetVersionEx(ref OSVERSIONINFO osvi);

        /// <summary>
        /// All three results are in bytes; the bytes available to the caller can be fewer than the
        /// total free bytes.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        /// <summary>
        /// Expects a root path with a trailing backslash, such as D:\.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern DriveType GetDriveType(string lpRootPathName);

        /// <summary>
        /// The frequency is in counts per second.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool QueryPerformanceFrequency(ref long lpFrequency);

        #endregion

        #region structures

        /// <summary>
        /// COPYDATASTRUCT of a 32-bit process.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT_WIN32
        {
            public int dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// COPYDATASTRUCT of a 64-bit process (dwData is pointer sized).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT_X64
        {
            /// <summary>
            /// With the 8-byte dwData, cbData sits at offset 8 and lpData at 16 on a 64-bit
            /// process, against 4 and 8 in the 32-bit form.
            /// </summary>
            public long dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct OSVERSIONINFO
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
        }

        /// <summary>
        /// A class, so that GetSystemPowerStatus fills the caller's instance.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MY_SYSTEM_POWER_STATUS
        {
            /// <summary>
            /// 0 offline, 1 online, 255 unknown; BatteryLifePercent uses 255 for unknown too.
            /// </summary>
            public byte ACLineStatus;
            public byte BatteryFlag;
            public byte BatteryLifePercent;
            public byte Reserved1;
            public int BatteryLifeTime;
            public int BatteryFullLifeTime;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_HDR
        {
            /// <summary>
            /// 2 marks a volume notice, to be read as DEV_BROADCAST_VOLUME.
            /// </summary>
            public int dbch_size;
            public int dbch_DeviceType;
            public int dbch_reserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            /// <summary>
            /// Same per-letter bits as GetLogicalDrives.
            /// </summary>
            public uint dbcv_unitmask;
            /// <summary>
            /// 1 marks a media change, 2 a network volume.
            /// </summary>
            public short dbcv_flags;
        }

        /// <summary>
        /// GetDriveType results (DRIVE_*); Error is DRIVE_NO_ROOT_DIR.
        /// </summary>
        public enum DriveType : uint
        {
            Unknown = 0,
            Error = 1,
            Removable = 2,
            Fixed = 3,
            Remote = 4,
            CDROM = 5,
            RAMDisk = 6
        }

        #endregion
    }
}
