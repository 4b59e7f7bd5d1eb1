/*
 * Declares the kernel32 calls the service uses for drive letters and volume mount points, for
 * reading and writing INI files, and for reading the mask of present drives. Each is bound with
 * SetLastError, so Marshal.GetLastWin32Error gives the cause after a false or zero result.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Alririo.eRecovery.Svc
{
    /// <summary>
    /// kernel32 functions used by eRySvc.
    /// Internal, because NorlaRia imports both this namespace and AlririoLib, which has its own eRyImport.
    /// </summary>
    internal static class eRyImport
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool DefineDosDevice(int dwFlags, string lpDeviceName, string lpTargetPath);

        /// <summary>
        /// cchBufferLength counts characters, and the StringBuilder's capacity must be at least
        /// that number.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetVolumeNameForVolumeMountPoint(string lpszVolumeMountPoint, StringBuilder lpszVolumeName, int cchBufferLength);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetVolumeMountPoint(string lpszVolumeMountPoint, string lpszVolumeName);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool DeleteVolumeMountPoint(string lpszVolumeMountPoint);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// Bit 0 stands for A:, bit 1 for B:, and so on; a set bit means that letter is in use.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int GetLogicalDrives();
    }
}
