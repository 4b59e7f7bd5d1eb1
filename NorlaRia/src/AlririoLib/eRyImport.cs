using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using AlririoLib.Struct;

namespace AlririoLib
{
    /// <summary>
    /// The UI's user32, kernel32 and shell32 imports, and the codes of the messages the UI sends
    /// to the engine ("eRecovery Main") and to itself. The engine codes are the engine's eRyMsg
    /// numbers (eRecoveryKernel/src/eRyMsg.cs).
    /// </summary>
    public static class eRyImport
    {
        #region user32

        /// <summary>
        /// Returns 0 when no top-level window has that class or title. The handle is kept as an
        /// int, the type the PostMessage and SendMessage imports below take.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(int hWnd, out RECT lpRect);

        /// <summary>
        /// Queues the message and returns at once without waiting for the engine. Messages posted
        /// to the same window are handled in the order they were posted.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(int hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(int hWnd, uint Msg, uint wParam, int lParam);

        /// <summary>
        /// The IntPtr lParam overload carries pointers, such as the COPYDATASTRUCT of WM_COPYDATA.
        /// SendMessage waits until the target window has handled the message.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(int hWnd, uint Msg, int wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        /// <summary>
        /// pvParam is a uint here, so only actions that take a value, not a pointer to a buffer,
        /// can go through this import.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SystemParametersInfo(uint uiAction, uint uiParam, uint pvParam, uint fWinIni);

        #endregion

        #region kernel32

        /// <summary>
        /// Returns the previous state, or 0 when the call fails. ES_CONTINUOUS alone clears the
        /// requirements the thread set before.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);

        /// <summary>
        /// nSize counts characters and must not exceed the StringBuilder's capacity. The result is
        /// the number of characters copied, without the terminating null.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);

        #endregion

        #region shell32

        /// <summary>
        /// A return value greater than 32 means success; 32 or less is an error code.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommands nShowCmd);

        #endregion

        #region types

        /// <summary>
        /// Win32 WINDOWPLACEMENT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            /// <summary>
            /// Must hold Marshal.SizeOf(typeof(WINDOWPLACEMENT)) before GetWindowPlacement is
            /// called, or the call fails.
            /// </summary>
            public int length;
            public int flags;
            public int showCmd;
            /// <summary>
            /// System.Drawing.Point is two ints, the same layout as the Win32 POINT.
            /// </summary>
            public Point ptMinPosition;
            public Point ptMaxPosition;
            public RECT rcNormalPosition;
        }

        [Flags]
        public enum EXECUTION_STATE : uint
        {
            ES_CONTINUOUS = 0x80000000
        }

        public enum ShowCommands
        {
            SW_SHOWNORMAL = 1,
            SW_SHOWNOACTIVATE = 4,
            SW_RESTORE = 9
        }

        #endregion

        #region protocol

        /// <summary>
        /// wParam of the engine's SYSTEMINFO_MSG (1524) requests.
        /// </summary>
        public enum CommandWParam
        {
            REGISTER_UI_HANDLE = 60003,     //WP_REGISTERHANDLE, lParam = the window for the replies
            GET_BATTERY_STATUS = 60005,     //WP_SYSTEM_POWERSTATUS, 1 = AC, 0 = battery
            GET_RESTORE_PARTITION_INFO = 60006, //WP_GET_RESTORE_PARTITIONINFO, answered by WM_COPYDATA
            GET_PARTIAL_RESTORE = 60014,    //WP_GET_PARTIAL_RESTORE_ALLOW_INFO, 0 = not allowed
            GET_DUAL_LOAD_STATUS = 60015,   //WP_DUALLOAD_QUERY, 1 = dual-load system
            GET_DUAL_LOAD_INFO = 60016,     //WP_DUALLOAD_OSNAME, lParam DLCommandLParam
            CHECK_HIDDENPART_EXIST = 60023, //WP_RECEIVE_HIDPART_INFO, 0 = hidden partition invalid
            RESTORE_PARTITION_INFO_DATA = 60025, //WP_RESTORE_PARTITIONINFO_DATA, WM_COPYDATA engine to UI
            SET_PASSWORD_HINT = 60504,      //WP_SET_PASSWORD_HINT, WM_COPYDATA UI to engine
            DELETE_PASSWORD = 61203         //WP_DELETE_PASSWORD, sent with WM_OTHER
        }

        /// <summary>
        /// lParam of GET_DUAL_LOAD_INFO: the engine answers the OS (OS_ENUM: XP 1, VISTA 2,
        /// WIN7 3) of the first or the second system.
        /// </summary>
        public enum DLCommandLParam
        {
            GET_OS_NUM = 1,         //LP_DUALLOAD_OSNAME_FIRST
            GET_BOOT_DEFAULT = 2    //LP_DUALLOAD_OSNAME_SECOND
        }

        /// <summary>
        /// wParam of the UI's own WM_USER_UISELF (1529) message.
        /// </summary>
        public enum DlgCmdType
        {
            etHome_Restore = 70000
        }

        /// <summary>
        /// lParam of DlgCmdType.etHome_Restore.
        /// </summary>
        public enum eHidden_OtherCmdType
        {
            RM_SHOW_PASSWORD = 4    //open the password panel
        }

        /// <summary>
        /// Messages to the engine.
        /// </summary>
        public enum WM
        {
            /// <summary>
            /// The engine codes are above WM_USER (0x0400 = 1024), e.g. 1524 = WM_USER + 500, so
            /// they do not clash with system messages.
            /// </summary>
            WM_COPYDATA = 0x004A,
            WM_KERNEL_COMMAND = 1524,   //SYSTEMINFO_MSG
            WM_RECOVERY = 1527,         //RESTORE_MSG
            WM_OTHER = 1531             //OTHER_MSG
        }

        /// <summary>
        /// wParam of WM_RECOVERY (RESTORE_MSG): the restore to run before the reboot.
        /// </summary>
        public enum kernelEvent
        {
            kRestoreAfterReboot = 60302,            //WP_RESTORE_DUAL_LOAD
            kFullRestore = 60303,                   //WP_RESTORE_FACTORY
            kRestoreSelectOS = 60304,               //WP_RESTORE_DUAL_SELECT_OS, lParam 1 first / 2 second OS
            kRestoreSetPartitionTableEvent = 60306  //WP_PARTIAL_RESTORE
        }

        #endregion
    }
}
