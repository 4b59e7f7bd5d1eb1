using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AlririoLib
{
    /// <summary>
    /// Helpers shared by the UI: fonts and scaling, AutoPlay, install path, log, account checks and
    /// the system-drive paths.
    /// </summary>
    public class CommonFuncs : eRecoveryKernel.BaseFunctionClass
    {
        private const string REG_PATH_ERECOVERY = "SOFTWARE\\OEM\\Recovery Management\\eRecovery";
        private const string REG_PATH_LOG = "SOFTWARE\\OEM\\Recovery Management\\Log\\eRecovery";
        private const string REG_PATH_AUTOPLAY = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\AutoplayHandlers";
        private const string ADMINISTRATORS_SID = "S-1-5-32-544";

        private static bool m_bSupportCurrentResolution = true;
        private bool m_bLogEnable = false;

        /// <summary>
        /// Logging follows the registry value Log\eRecovery\UI (1 = on).
        /// </summary>
        public CommonFuncs()
        {
            m_bLogEnable = GetLogStatus();
        }

        /// <summary>
        /// Logging is on only when bLogEnable is true.
        /// </summary>
        public CommonFuncs(bool bLogEnable)
        {
            m_bLogEnable = bLogEnable;
        }

        /// <summary>
        /// False once MainForm finds the window does not fit the screen at the current DPI; the
        /// dialogs then scale by font instead of by DPI.
        /// </summary>
        public static bool IsSupportCurrentResolution
        {
            get { return m_bSupportCurrentResolution; }
            set { m_bSupportCurrentResolution = value; }
        }

        /// <summary>
        /// Point-sized fonts already grow with the OS DPI, while the layout is designed at 100%
        /// (96 DPI). The font is divided by the OS DPI rate (120 / 96 = 1.25) so its text keeps the
        /// designed size in the layout.
        /// </summary>
        public static Font ChangeFontSize(Font font, float fRate)
        {
            if (font == null || fRate <= 0)
                return font;
            return new Font(font.FontFamily, font.SizeInPoints / fRate, font.Style, GraphicsUnit.Point, font.GdiCharSet, font.GdiVerticalFont);
        }

        public static AutoScaleMode SetAutoScaleMode()
        {
            return IsSupportCurrentResolution ? AutoScaleMode.Dpi : AutoScaleMode.Font;
        }

        /// <summary>
        /// AutoPlay is switched off while a disc is selected and burned, so a blank disc does not
        /// open the AutoPlay window. The user's DisableAutoplay value is set to 1 for off and 0
        /// for on.
        /// </summary>
        public void SetAuToPlayEnable(bool bEnable)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey(REG_PATH_AUTOPLAY);
                if (key != null)
                {
                    key.SetValue("DisableAutoplay", bEnable ? 0 : 1, RegistryValueKind.DWord);
                    key.Close();
                }
            }
            catch (Exception ex)
            {
                LogMessage("SetAuToPlayEnable", ex.Message);
            }
        }

        /// <summary>
        /// The InstallPath value of the eRecovery key; without it, the folder of this program.
        /// </summary>
        public string GetInstallPath()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(REG_PATH_ERECOVERY, false);
                if (key != null)
                {
                    object obj = key.GetValue("InstallPath");
                    key.Close();
                    if (obj != null && obj.ToString().Length > 0)
                        return obj.ToString().TrimEnd('\\');
                }
            }
            catch
            {
            }
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>
        /// Appends "time [where] text" to UILog.txt in the Recovery Management folder of the public
        /// documents, as the engine keeps KernelLog.ini there.
        /// </summary>
        public void LogMessage(string szWhere, string szText)
        {
            if (!m_bLogEnable)
                return;
            try
            {
                string szFolder = Environment.GetEnvironmentVariable("Public");
                if (szFolder == null)
                    szFolder = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
                szFolder = szFolder + "\\OEM\\Recovery Management";
                Directory.CreateDirectory(szFolder);
                File.AppendAllText(szFolder + "\\UILog.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + szWhere + "] " + szText + Environment.NewLine);
            }
            catch
            {
            }
        }

        /// <summary>
        /// True when the account is an administrator, elevated or not: a filtered (not yet
        /// elevated) token still lists the Administrators group as deny-only.
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                try
                {
                    WindowsIdentity identity = WindowsIdentity.GetCurrent();
                    if (new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator))
                        return true;
                    return identity.Claims.Any(c => c.Type == ClaimTypes.DenyOnlySid && c.Value == ADMINISTRATORS_SID);
                }
                catch
                {
                    return false;
                }
            }
        }

        private bool GetLogStatus()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(REG_PATH_LOG, false);
                if (key != null)
                {
                    object obj = key.GetValue("UI");
                    key.Close();
                    if (obj != null)
                        return Convert.ToInt32(obj) == 1;
                }
            }
            catch
            {
            }
            return false;
        }
    }
}
