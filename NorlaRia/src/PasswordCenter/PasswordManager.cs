using System;
using System.Text;
using Alririo.eRecovery.Svc;

namespace PasswordCenter
{
    /// <summary>
    /// Reads the restore password store that the engine writes. The engine hands the password and
    /// its hint to eRySvc.AddPassword, which writes them as [MyData] PD and HT into aimdrs.dat on
    /// the hidden partition; eRySvc.DeletePassword deletes that file. The store is read here the
    /// same way through eRySvc: the hidden partition is mounted on the first free letter from D:,
    /// the value is read and the partition is unmounted again.
    /// </summary>
    public static class PasswordManager
    {
        /// <summary>
        /// What a hint is read for. The restore password is the only one the engine keeps.
        /// </summary>
        public enum Target
        {
            Password
        }

        private const string STORE_FILE_NAME = "aimdrs.dat";
        private const string STORE_SECTION = "MyData";
        internal const string STORE_KEY_PASSWORD = "PD";
        private const string STORE_KEY_HINT = "HT";

        /// <summary>
        /// True only when the typed text equals the stored password.
        /// </summary>
        public static bool IsPasswordCorrect(string sPassword)
        {
            return ReadStoreValue(STORE_KEY_PASSWORD) == sPassword;
        }

        /// <summary>
        /// The hint stored with the password, or "" when there is none.
        /// </summary>
        public static string ReadPasswordHint(Target target)
        {
            return ReadStoreValue(STORE_KEY_HINT);
        }

        /// <summary>
        /// One value of the store, or "" when the partition cannot be mounted or the file or key
        /// is missing.
        /// </summary>
        internal static string ReadStoreValue(string sKey)
        {
            eRySvc svc = new eRySvc();
            string sDrive = GetAvailableDriveLetter() + ":";
            string sValue = "";

            if (svc.MountHiddenPartition(sDrive))
            {
                StringBuilder sbValue = new StringBuilder(256);
                svc.AdminGetPrivateProfileString(STORE_SECTION, sKey, "", ref sbValue, sbValue.Capacity, sDrive + "\\" + STORE_FILE_NAME);
                sValue = sbValue.ToString();
                svc.UnMountHiddenPartition(sDrive);
            }
            return sValue;
        }

        /// <summary>
        /// The first letter from D: that no drive uses, as eRySvc picks it when it writes the store.
        /// </summary>
        private static char GetAvailableDriveLetter()
        {
            string sUsed = string.Join("", Environment.GetLogicalDrives()).ToUpper();
            char letter = 'D';
            while (letter < 'Z' && sUsed.IndexOf(letter + ":") != -1)
            {
                letter++;
            }
            return letter;
        }
    }
}
