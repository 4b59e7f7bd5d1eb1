/*
 * Starts the application as a single elevated instance. A named mutex detects a running copy,
 * whose window is then brought forward. A copy without an elevated token relaunches itself through
 * the shell with a marker argument, so the new process gets past the instance check. Past that
 * check, Main picks the burn mode from the arguments, requires an administrator, and takes a
 * machine-wide mutex to keep out a second user session. It then ends two helper processes and runs
 * the main form between two writes of a registry flag.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Principal;

using Microsoft.Win32;
using System.Threading;

using AlririoLib;
using AlririoLib.ENUM;
using AlririoLib.Brand_Class;
using AlririoLib.TextResource;

using PasswordCenter;

namespace NorlaRia
{
    static class Program
    {
        /// <summary>
        /// Filled by CheckMultipleUser and held in a static field for the whole run; the Global\
        /// prefix makes the name visible across user sessions.
        /// </summary>
        private static System.Threading.Mutex MultipleUserMutex = null;
        /// <summary>
        /// Filled by CheckSingleInstance; the name has no Global\ prefix, so it covers only the
        /// current session.
        /// </summary>
        private static System.Threading.Mutex SingleInstanceMutex = null;

        private static PLATFORM_BRAND PlatformBrandEnum;
        private static BURN_FUNC_ENUM BurnFuncEnum;
       
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Set when any argument equals the marker that RestartElevated passes; this match is
            // exact and case-sensitive, unlike the /BurnFD test below.
            bool bIsRelaunch = false;
            //Set UI Language
            MyStringResource.UIDefaultCulture = BaseFunction.GetCurrentUICulture();

            if (args.GetLength(0) > 0)
            {
                for (int i = 0; i < args.GetLength(0); i++)
                {
                    if (args[i] == "UIRelaunch")
                    {
                        bIsRelaunch = true;
                        break;
                    }
                }
            } 
            int WinHandle = 0;
            // False means another instance already owns the mutex; WinHandle then holds that
            // copy's main window handle, or 0 if none was found.
            bool CheckMutext = CheckSingleInstance(ref WinHandle);
            // A relaunched copy goes on even though the copy that relaunched it may still hold the
            // mutex.
            if (!CheckMutext && !bIsRelaunch)
            {
                // A second, unelevated launch checks the running copy's window: if it is not in
                // the normal shown state, it starts an elevated copy and exits, otherwise it just
                // exits. An elevated second launch, or one on a major version below 6, falls past
                // this test and Main ends without doing anything.
                if (IsVistaOrHigher() && !IsAdministrator)
                {
                    eRyImport.WINDOWPLACEMENT placement = new eRyImport.WINDOWPLACEMENT();
                    // GetWindowPlacement requires length to be set to the structure size before
                    // the call.
                    placement.length = Marshal.SizeOf(placement);
                    eRyImport.GetWindowPlacement(new IntPtr(WinHandle), ref placement);
                    if (placement.showCmd != (int)eRyImport.ShowCommands.SW_SHOWNORMAL)
                    {
                        RestartElevated("UIRelaunch");
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                // Always true here, since this branch is reached only when the test above fails.
                if ((bIsRelaunch) || (CheckMutext))
                {
                  
                    //##Get Brand Informaiton
                    CBrandBase MyBrand = CBrandBase.GetBrandFnObj(0);

                    //##Incase there is no input arguments.
                    if (args.Length == 0)
                        BurnFuncEnum = BURN_FUNC_ENUM.BASE_FUNC;
                    //##Incase there are input arguments.
                    else if (args.GetLength(0) > 0)
                    {
                        // The first /BurnFD, in any letter case, selects BURN_FD_FUNC. With
                        // arguments but no /BurnFD, for example only UIRelaunch, BurnFuncEnum
                        // keeps whatever value the static field already holds.
                        for (int i = 0; i < args.GetLength(0); i++)
                        {
                            if (String.Compare(args[i].ToString(), "/BurnFD", StringComparison.OrdinalIgnoreCase) == 0) //## /BurnFD
                            {
                                BurnFuncEnum = BURN_FUNC_ENUM.BURN_FD_FUNC;
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }

                    //##Application Constances...
                    Application.EnableVisualStyles();
                    // Must run before any window is created; WinForms throws if it is called
                    // afterwards.
                    Application.SetCompatibleTextRenderingDefault(false);

                    CommonFuncs myCommFuncs = new CommonFuncs(false);

                    // A negative result shows an error box and ends Main without opening the main
                    // form.
                    if (!myCommFuncs.IsAdmin) //##Check if the user is Administrator?
                    {
                        eRYMessageBox adminMsgBox = new eRYMessageBox();
                        string szAdminTitle = MyBrand.m_szTitle;
                        string szAdminMsg = MyTextResource.OnlyAdminUser;
                        adminMsgBox.StartPosition = FormStartPosition.CenterScreen;
                        adminMsgBox.ShowMessage(szAdminMsg, szAdminTitle, MESSAGEBOX_ICON.WIN_ERROR, MESSAGEBOX_BUTTON.OK);
                    }
                    else
                    {
                        // The account can be an administrator while the token is not elevated. The
                        // relaunch keeps /BurnFD so the mode survives, and adds UIRelaunch so the
                        // new copy passes the instance check.
                        if (IsVistaOrHigher() && (IsAdministrator == false))
                        {
                            if (BurnFuncEnum == BURN_FUNC_ENUM.BURN_FD_FUNC)
                            {
                                RestartElevated("/BurnFD UIRelaunch");
                            }
                            else
                                RestartElevated("UIRelaunch");
                        }
                        else
                        {
                            // False means this process took the machine-wide mutex, so no other
                            // session is running the application.
                            if (!CheckMultipleUser())
                            {
                                CloseNotificationCenter();
                                CloseRemindBurnFD(); //## Close RemindBurnFD.exe If ExpressBurn.exe is executing.
                                // The flag stays set while MainForm runs and is cleared once
                                // Application.Run returns after the form closes.
                                EnableNotificationCenter(false);
                                Application.Run(new MainForm(BurnFuncEnum, MyBrand));
                                EnableNotificationCenter(true);
                            }
                            else
                            {
                                // Reached when another session holds the mutex or opening it was
                                // denied; the message text passes through the brand object before
                                // it is shown.
                                eRYMessageBox msgBox = new eRYMessageBox(MESSAGEBOX_SIZE.LARGE);
                                string szTitle = MyBrand.m_szTitle;
                                string szMsg = MyTextResource.ForbidMultiUser;
                                szMsg = MyBrand.ReplaceAcereRecoveryWording(szMsg);
                                msgBox.StartPosition = FormStartPosition.CenterScreen;
                                msgBox.ShowMessage(szMsg, szTitle, MESSAGEBOX_ICON.WIN_ERROR,MESSAGEBOX_BUTTON.OK);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the run must be refused: the global mutex already exists, or opening
        /// it is denied. Only when it does not exist is it created, initially owned and kept in
        /// MultipleUserMutex, and the result is false.
        /// </summary>
        private static bool CheckMultipleUser()
        {
            bool bExistMutex = false;
            MultipleUserMutex = null;
            try
            {
                MultipleUserMutex = Mutex.OpenExisting("Global\\0E82E0A5-C2E5-48e8-B019-52CB1A97D9E7");
            }
            catch (System.UnauthorizedAccessException) // not admin
            {
                return true;
            }
            catch (System.Threading.WaitHandleCannotBeOpenedException) // mutex not exist
            { // create mutex
                MultipleUserMutex = new Mutex(true, "Global\\0E82E0A5-C2E5-48e8-B019-52CB1A97D9E7", out bExistMutex); 
                return false;
            }

            if (MultipleUserMutex != null)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Creates the session mutex with initial ownership. A createdNew of false means another
        /// process made it first; this process then raises that copy's window and reports false.
        /// For example, a first launch gets true, and a second launch while it runs gets false plus
        /// the first copy's handle.
        /// </summary>
        private static bool CheckSingleInstance(ref int WinHandle)
        {
            bool bExistMutex=false;
            SingleInstanceMutex = new System.Threading.Mutex(true, "3A0C7466-5A57-4dc9-BCEF-3652EFA8F335", out bExistMutex);
            if (!bExistMutex)
            {
                WinHandle=RaiseProcess();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Restores and foregrounds the main window of each process that shares the entry
        /// assembly's name, stopping at the first non-zero handle. Processes without a window give
        /// handle 0 and are passed over, so the result is 0 if none has a window.
        /// </summary>
        private static int RaiseProcess()
        {
            Process current = Process.GetCurrentProcess();
            string processName = Assembly.GetEntryAssembly().GetName().Name;
            IntPtr hwnd=new IntPtr(0);
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                hwnd = process.MainWindowHandle;
                 eRyImport.ShowWindow(hwnd, (int)eRyImport.ShowCommands.SW_SHOWNORMAL);
                 eRyImport.SetForegroundWindow(hwnd);
                 if (hwnd.ToInt32() != 0)
                     return hwnd.ToInt32();
            }
            return hwnd.ToInt32();
        }

        internal static void EnableNotificationCenter(bool bEnable)
        {
            // Opened writable so that SetValue can store the flag.
            RegistryKey nCenterkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\eRecovery\\Main", true);

            if (nCenterkey == null)
                nCenterkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\eRecovery\\Main");

            if (nCenterkey != null)
            {
                // Inverted: disabling writes 1 and enabling writes 0.
                int bRunning = 0;
                if (bEnable)
                    bRunning = 0;
                else
                    bRunning = 1;    

                nCenterkey.SetValue("eRyRunning", bRunning);
                nCenterkey.Close();
            }
        }


        public static void CloseProcess(string szProcessName)
        {

            // Kills every process whose name matches, without waiting for any of them to exit.
            Process[] processes = Process.GetProcessesByName(szProcessName);
            if (processes != null)
            {
                int iProcessNum = 0;
                iProcessNum = processes.GetLength(0);
                for (int i = 0; i < iProcessNum; i++)
                {
                    processes[i].Kill();
                }
            }
        }

        private static void CloseNotificationCenter()
        {
            // Ended before the main form opens; the name carries no .exe extension, as
            // GetProcessesByName expects.
            const string szProcName = "Notification";
            CloseProcess(szProcName);
        }

        private static void CloseRemindBurnFD()
        {
            const string szProcName = "eRecoveryRemindBurnFD";
            CloseProcess(szProcName);
        }
       
        internal static bool IsVistaOrHigher()
        {
            // Major version 6 or above counts; for example, 6.1 gives true and 5.1 gives false.
            return Environment.OSVersion.Version.Major >= 6;
        }

        internal static void RestartElevated(string szArguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // The runas verb takes effect only through the shell, which shows the elevation
            // prompt.
            startInfo.UseShellExecute = true;
            startInfo.WorkingDirectory = Environment.CurrentDirectory;
            startInfo.FileName = Application.ExecutablePath;
            startInfo.Arguments = szArguments; // restart mode
            startInfo.Verb = "runas"; // restart as Administrator

            // Any failure to start, including a declined prompt, is swallowed, so the caller
            // returns either way; only the new copy, if it started, goes on.
            try
            {
                Process.Start(startInfo);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Builds a fresh principal from the current token on every read, so each role check
        /// queries the token anew.
        /// </summary>
        private static WindowsPrincipal WndPrincipal
        {
            get
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                return principal;
            }
        }
        private static bool IsGuest
        {
            get
            {
                return WndPrincipal.IsInRole(WindowsBuiltInRole.Guest);
            }
        }
        /// <summary>
        /// Under UAC an unelevated token gives false even for an administrator account, which is
        /// why Main relaunches with runas.
        /// </summary>
        public static bool IsAdministrator
        {
            get
            {
                return WndPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Maps the registry Brand value, compared case-insensitively, to PLATFORM_BRAND. A missing
        /// key, missing value, empty value or unknown value all fall back to Alririo.
        /// </summary>
        private static PLATFORM_BRAND GetBrand()
        {
            string szRegBrand = "";
            object objRegBrand;
            RegistryKey k = Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\Framework", false);
            if (k != null)
            {
                objRegBrand = k.GetValue("Brand");
                if (objRegBrand != null)
                {
                    szRegBrand = objRegBrand.ToString();
                    if (szRegBrand.Length > 0)
                    {
                        if (String.Compare(szRegBrand, "ALRIRIO", StringComparison.OrdinalIgnoreCase) == 0)
                            return PLATFORM_BRAND.Alririo;
                        else if (String.Compare(szRegBrand, "QUADELIOS", StringComparison.OrdinalIgnoreCase) == 0)
                            return PLATFORM_BRAND.quadeLio;
                        else if (String.Compare(szRegBrand, "GATEWAY", StringComparison.OrdinalIgnoreCase) == 0)
                            return PLATFORM_BRAND.Gateway;
                        else if (String.Compare(szRegBrand, "CALMELIXBELL", StringComparison.OrdinalIgnoreCase) == 0)
                            return PLATFORM_BRAND.CalmelixBell;
                    }
                }
            }

            return PLATFORM_BRAND.Alririo;
        }
    }
}
