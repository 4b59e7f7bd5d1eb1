/*
 * Holds the restore page of the main window: three branded buttons start a full restore, a partial
 * restore, or a reinstall of preloaded software. The constructor picks DPI or font scaling from
 * screen size, builds the controls, then sets brand colours, images, scaled fonts and the "%s"
 * placeholders in the label texts. Both restore buttons run RestoreProcess, which asks the kernel
 * window whether the hidden partition exists, then either hands off to the main UI for a password
 * check or goes straight on to ContinueRestoreProcess. That method shows a battery warning and two
 * confirmation dialogs, then Reboot posts the restore mode stored in m_bFD to the kernel.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;

using System.Resources;
using AlririoLib;
using Struct = AlririoLib.Struct;
using ENUM = AlririoLib.ENUM;
using PasswordCenter;
using System.Drawing;

namespace NorlaRia
{
    public partial class UserControl_Restore : UserControl
    {
        /// <summary>
        /// Message IDs sent to the kernel window (by SendMessage or PostMessage) and to the main UI
        /// window; the API codes go in the first message parameter.
        /// </summary>
        private const int WM_MSGID_TO_KERNEL = 1524;
        private const int WM_MSGID_TO_KERNEL_POST = 1527;
        private const int WM_MSGID_TO_INPUTPW = 1529;
        private const int KERNEL_APICODE_CHECK_BATTERY_LEVEL = 60005;
        private const int KERNEL_APICODE_CHECK_HIDDENPART_EXIST = 60023;
        private const int KERNEL_APICODE_RESTORE_FD_MODE = 60303;
        private const int KERNEL_APICODE_RESTORE_ADDCBID_MODE = 60306;
        private const int CHILD_WINDOW_TYPE_VERIFY_PASSWORD = 70000;
        private const int DIALOG_FUNCTION_TYPE_RESTORE_PART_FILES = 4;

        private IntPtr m_MainUIHandle = IntPtr.Zero;
        /// <summary>
        /// Kept as an int because the eRyImport SendMessage and PostMessage overloads used below
        /// take the target window as an int.
        /// </summary>
        private int m_KernelHandle = 0;

        private AlririoLib.CommonFuncs commFuncs;
        
        /// <summary>
        /// Set by RestoreProcess and read by Reboot, so the chosen mode survives the password
        /// hand-off between the two calls; true picks the full restore code.
        /// </summary>
        private bool m_bFD = true;

        private PasswordFunctions PWFn;

        AlririoLib.Brand_Class.CBrandBase m_BrandFn;

        public UserControl_Restore(IntPtr uiHandle, int kernelHanle, AlririoLib.Brand_Class.CBrandBase brandFn)
        {
            // DPI is read before InitializeComponent so the scaling decision is known when the
            // controls are built.
            Graphics gGraphics = CreateGraphics();
            brandFn.OS_DPIValue = (int)gGraphics.DpiX;
            bool bResolutionSupported = CheckResolutionSupported(brandFn.OS_DPIValue);
            this.AutoScaleMode = ((bResolutionSupported == true) ? AutoScaleMode.Dpi : AutoScaleMode.Font);
            InitializeComponent();
            // Set again because InitializeComponent assigns AutoScaleMode.Dpi itself, which would
            // undo the Font fallback chosen above.
            this.AutoScaleMode = ((bResolutionSupported == true) ? AutoScaleMode.Dpi : AutoScaleMode.Font);
            gGraphics.Dispose();
            #region body
            m_MainUIHandle = uiHandle;
            m_KernelHandle = kernelHanle;
            commFuncs = new AlririoLib.CommonFuncs(false);
            PWFn = new PasswordFunctions();
            m_BrandFn = brandFn;
            SetUIInitStyle();
            #endregion
        }
        #region protected funcs
        private void SetUIInitStyle()
        {
            // Replaces the tooltip loaded from resources for both lock icons with the shared
            // password-protection text.
            string tipProtectedText = AlririoLib.TextResource.MyTextResource.RestoreProtectedByPW;
            this.toolTip_PWProtect.SetToolTip(this.tipIcon_RestoreFD, tipProtectedText);
            this.toolTip_PWProtect.SetToolTip(this.tipIcon_PartialRestore, tipProtectedText);
            RefreshTipIcon();
            this.title_RestoreFD.ForeColor = m_BrandFn.m_colorBrand;
            this.title_PartialRestore.ForeColor = m_BrandFn.m_colorBrand;
            this.title_ReinstallApp.ForeColor = m_BrandFn.m_colorBrand;
            this.Btn_RestoreFD.Image = m_BrandFn.GetRestoreFull_N_Img();
            this.Btn_PartialRestore.Image = m_BrandFn.GetRestorePartially_N_Img();
            this.Btn_ReinstallApp.Image = m_BrandFn.GetReinstallDrv_N_Img();
            this.tipIcon_RestoreFD.Image = m_BrandFn.GetTipProtected_Img();
            this.tipIcon_PartialRestore.Image = m_BrandFn.GetTipProtected_Img();
            // Starts from "c:" and lets ReplaceSystemDriveLetter swap in the real system drive, so
            // the label shows the drive Windows runs from.
            string strSysDriveLetter = "c:";
            strSysDriveLetter = commFuncs.ReplaceSystemDriveLetter(strSysDriveLetter);

            this.text_RestoreFD.Text = this.text_RestoreFD.Text.Replace("%s", strSysDriveLetter);
            string backupPath = "c:\\backup";
            int nSuffixNumber = 0;
            // Each pass puts the next number after c:\backup, giving c:\backup, c:\backup1,
            // c:\backup2 and so on. Past 2000 passes the loop stops with whatever path it has.
            while (System.IO.Directory.Exists(backupPath) == true)
            {
                nSuffixNumber++;
                backupPath = "c:\\backup" + nSuffixNumber.ToString();
                if (nSuffixNumber > 2000)
                    break;
            }
            this.text_RestoreFD.Text.Replace("%s", backupPath);
            this.text_PartialRestore.Text = this.text_PartialRestore.Text.Replace("%s", backupPath);
            // Each font is rescaled by the brand's DPI rate so text keeps its size relative to the
            // layout.
            this.text_PartialRestore.Font = CommonFuncs.ChangeFontSize(this.text_PartialRestore.Font, m_BrandFn.fOS_DPIRateValue);
            this.text_RestoreFD.Font = CommonFuncs.ChangeFontSize(this.text_RestoreFD.Font, m_BrandFn.fOS_DPIRateValue);
            this.title_PartialRestore.Font = CommonFuncs.ChangeFontSize(this.title_PartialRestore.Font, m_BrandFn.fOS_DPIRateValue);
            this.title_RestoreFD.Font = CommonFuncs.ChangeFontSize(this.title_RestoreFD.Font, m_BrandFn.fOS_DPIRateValue);
            this.Btn_PartialRestore.Font = CommonFuncs.ChangeFontSize(this.Btn_PartialRestore.Font, m_BrandFn.fOS_DPIRateValue);
            this.Btn_RestoreFD.Font = CommonFuncs.ChangeFontSize(this.Btn_RestoreFD.Font, m_BrandFn.fOS_DPIRateValue);
            this.title_ReinstallApp.Font = CommonFuncs.ChangeFontSize(this.title_ReinstallApp.Font, m_BrandFn.fOS_DPIRateValue);
            this.text_ReinstallApp.Font = CommonFuncs.ChangeFontSize(this.text_ReinstallApp.Font, m_BrandFn.fOS_DPIRateValue);
            this.Btn_ReinstallApp.Font = CommonFuncs.ChangeFontSize(this.Btn_ReinstallApp.Font, m_BrandFn.fOS_DPIRateValue);
            tipIcon_PartialRestore.Font = CommonFuncs.ChangeFontSize(this.tipIcon_PartialRestore.Font, m_BrandFn.fOS_DPIRateValue);
        }

        /// <summary>
        /// The two lock icons follow whether a password is set, and are refreshed here at start-up
        /// and whenever the reinstall button's visibility changes.
        /// </summary>
        public void RefreshTipIcon()
        {
            if (PWFn.PasswordExisted() == true)
            {
                this.tipIcon_RestoreFD.Visible = true;
                this.tipIcon_PartialRestore.Visible = true;
            }
            else
            {
                this.tipIcon_RestoreFD.Visible = false;
                this.tipIcon_PartialRestore.Visible = false;
            }
        }

        /// <summary>
        /// Decides whether the page fits the primary monitor at the given DPI: the base size
        /// 776x492 at 96 DPI is scaled and compared with the screen minus the taskbar height. At
        /// 144 DPI the need is 1164x738; on a 1366x768 screen with a 40-pixel bottom taskbar only
        /// 728 pixels of height remain, so the result is false and the constructor falls back to
        /// Font scaling.
        /// </summary>
        public bool CheckResolutionSupported(int currentOSDPI)
        {
            Struct.RECT traybarRECT = new Struct.RECT();
            // Shell_TrayWnd is the Windows taskbar window class; its rectangle gives the taskbar
            // size.
            int hwndTaskbar = eRyImport.FindWindow("Shell_TrayWnd", "");
            eRyImport.GetWindowRect(hwndTaskbar, out traybarRECT);
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            int nTraybarHeight = traybarRECT.right - traybarRECT.left > traybarRECT.bottom - traybarRECT.top ? traybarRECT.bottom - traybarRECT.top : 0;

            int minScreenW, minScreenH, standardW, standardH;
            minScreenW = SystemInformation.PrimaryMonitorSize.Width;
            minScreenH = SystemInformation.PrimaryMonitorSize.Height - nTraybarHeight;
            standardW = (776 * currentOSDPI) / 96;
            standardH = (492 * currentOSDPI) / 96;
            if ((standardW) > minScreenW
                || (standardH) > minScreenH)
            {
                //Invalid resolution
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Starts the AutorunX program from the OEM folder layout when IsNewAppFolderExist reports
        /// it, otherwise from the Alririo layout, with the drive letter replaced in every path. If
        /// the exe is missing a warning box is shown and nothing is launched.
        /// </summary>
        private void LaunchAutorunX()
        {
            string strLaunchPath = "";

            if (commFuncs.IsNewAppFolderExist() == true)
                strLaunchPath = commFuncs.ReplaceSystemDriveLetter("C:\\OEM\\Preload\\Autorun\\AutorunX\\AutorunX.exe");
            else
                strLaunchPath = commFuncs.ReplaceSystemDriveLetter("C:\\Alririo\\Preload\\Autorun\\AutorunX\\AutorunX.exe");
            if (System.IO.File.Exists(strLaunchPath) == false)
            {
                eRYMessageBox mbx = new eRYMessageBox(m_BrandFn);
                string titleText = AlririoLib.TextResource.MyTextResource.Notice;
                string messageText = AlririoLib.TextResource.MyTextResource.SWCD_Missing;
                mbx.ShowMessage(messageText, titleText, ENUM.MESSAGEBOX_ICON.WARNING, ENUM.MESSAGEBOX_BUTTON.OK);
                return;
            }
            // 255-character buffer for the INI value; its capacity is passed as the size limit to
            // GetPrivateProfileString.
            StringBuilder sbValue = new StringBuilder(255);
            string strINIPath = "";
            string strCurDir = "";
            if (commFuncs.IsNewAppFolderExist() == true)
            {
                strINIPath = commFuncs.ReplaceSystemDriveLetter("C:\\OEM\\Preload\\Autorun\\Autorun.inf");
                strCurDir = commFuncs.ReplaceSystemDriveLetter("C:\\OEM\\Preload\\Autorun\\AutorunX");
            }
            else
            {
                strINIPath = commFuncs.ReplaceSystemDriveLetter("C:\\Alririo\\Preload\\Autorun\\Autorun.inf");
                strCurDir = commFuncs.ReplaceSystemDriveLetter("C:\\Alririo\\Preload\\Autorun\\AutorunX");
            }
            // "GetFail" is the default returned when the [Autorun] section has no "open" key, so
            // it works as a marker for a missing value.
            eRyImport.GetPrivateProfileString("Autorun", "open", "GetFail", sbValue, Convert.ToUInt32(sbValue.Capacity), strINIPath);
            string strOpenArg = sbValue.ToString();
            if (strOpenArg.CompareTo("GetFail") == 0)
            {
                // With no "open" value AutorunX starts without arguments; either way it runs in
                // its own folder and is shown without taking focus.
                eRyImport.ShellExecute(IntPtr.Zero, "", strLaunchPath, "", strCurDir, eRyImport.ShowCommands.SW_SHOWNOACTIVATE);
            }
            else
            {
                eRyImport.ShellExecute(IntPtr.Zero, "", strLaunchPath, strOpenArg, strCurDir, eRyImport.ShowCommands.SW_SHOWNOACTIVATE);
            }
        }
        #endregion

        #region private funcs
        /// <summary>
        /// Entry point for both restore buttons: bFD true means full restore, false the partial
        /// mode. Stops with a warning when the kernel reports no hidden partition (a zero reply).
        /// </summary>
        private void RestoreProcess(bool bFD)
        {
            m_bFD = bFD;
            IntPtr hHiddenOK = IntPtr.Zero;

            hHiddenOK = eRyImport.SendMessage(m_KernelHandle, WM_MSGID_TO_KERNEL, KERNEL_APICODE_CHECK_HIDDENPART_EXIST, 0);
            if (hHiddenOK.ToInt32() == 0)
            {
                string titleText = AlririoLib.TextResource.MyTextResource.Notice;
                string messageText = AlririoLib.TextResource.MyTextResource.Hidden_Part_Invalid_Restore;
                eRYMessageBox mbx = new eRYMessageBox(m_BrandFn);
                mbx.ShowMessage(messageText, titleText, ENUM.MESSAGEBOX_ICON.WARNING, ENUM.MESSAGEBOX_BUTTON.OK);
                return;	// Return from clicking the RECOVERY button
            }

            // With a password set the restore does not go on here: a verify-password request is
            // posted to the main UI window and this method returns. ContinueRestoreProcess, which
            // is public, is the method that resumes the flow.
            if (PWFn.PasswordExisted() == true)
            {
                eRyImport.PostMessage((int)m_MainUIHandle, WM_MSGID_TO_INPUTPW,
                                        CHILD_WINDOW_TYPE_VERIFY_PASSWORD, DIALOG_FUNCTION_TYPE_RESTORE_PART_FILES);
                return;
            }
            //no pw is set
            this.ContinueRestoreProcess();

        }

        /// <summary>
        /// Second half of the restore flow. A zero reply to the battery check only shows a warning;
        /// the flow still moves on to the confirmations. Cancelling either dialog ends it without
        /// restoring.
        /// </summary>
        public void ContinueRestoreProcess()
        {
            IntPtr hPWOK = IntPtr.Zero;
            hPWOK = eRyImport.SendMessage(m_KernelHandle, WM_MSGID_TO_KERNEL, KERNEL_APICODE_CHECK_BATTERY_LEVEL, 0);
            if (hPWOK.ToInt32() == 0)
            {
                string titleText = AlririoLib.TextResource.MyTextResource.Notice;
                string messageText = AlririoLib.TextResource.MyTextResource.AC_Warning;
                eRYMessageBox mbx = new eRYMessageBox(m_BrandFn);
                mbx.ShowMessage(messageText, titleText, ENUM.MESSAGEBOX_ICON.WARNING, ENUM.MESSAGEBOX_BUTTON.OK);
            }

            //showing dialog confirm
            using (Dlg_ConfirmRestore dlg = new Dlg_ConfirmRestore(m_BrandFn))
            {
                // Each dialog is disposed by its using block after its result is read.
                dlg.ShowDialog();
                if (dlg.DialogResult != DialogResult.OK)
                    return;
            }

            using (Dlg_RestorePartitionInfo dlgRPI = new Dlg_RestorePartitionInfo(m_KernelHandle, m_BrandFn))
            {
                // The partition info dialog is shown with this control as owner and gets the
                // kernel handle for its own queries.
                dlgRPI.ShowDialog(this);
                if (dlgRPI.DialogResult != DialogResult.OK)
                    return;
            }

            this.Reboot();

        }

        /// <summary>
        /// Posts the restore request without waiting for the kernel to handle it; the code sent
        /// depends on m_bFD set by the last RestoreProcess call.
        /// </summary>
        private void Reboot()
        {
            if (m_bFD == true)
                eRyImport.PostMessage(m_KernelHandle, WM_MSGID_TO_KERNEL_POST, KERNEL_APICODE_RESTORE_FD_MODE, 0);
            else
                eRyImport.PostMessage(m_KernelHandle, WM_MSGID_TO_KERNEL_POST, KERNEL_APICODE_RESTORE_ADDCBID_MODE, 0);
        }
        #endregion

        /// <summary>
        /// The hover, leave, down and up handlers for each button swap between the brand's hover,
        /// normal and pressed images; mouse-up returns to the normal image even while the cursor is
        /// still over the button.
        /// </summary>
        private void Btn_RestoreFD_MouseHover(object sender, EventArgs e)
        {
            this.Btn_RestoreFD.Image = m_BrandFn.GetRestoreFull_H_Img();
        }

        private void Btn_RestoreFD_MouseLeave(object sender, EventArgs e)
        {
            this.Btn_RestoreFD.Image = m_BrandFn.GetRestoreFull_N_Img();
        }

        private void Btn_RestoreFD_MouseDown(object sender, MouseEventArgs e)
        {
            this.Btn_RestoreFD.Image = m_BrandFn.GetRestoreFull_P_Img();
        }

        private void Btn_RestoreFD_MouseUp(object sender, MouseEventArgs e)
        {
            this.Btn_RestoreFD.Image = m_BrandFn.GetRestoreFull_N_Img();
        }

        private void Btn_RestoreFD_Click(object sender, EventArgs e)
        {
            RestoreProcess(true);
        }

        private void Btn_PartialRestore_MouseHover(object sender, EventArgs e)
        {
            this.Btn_PartialRestore.Image = m_BrandFn.GetRestorePartially_H_Img();
        }

        private void Btn_PartialRestore_MouseLeave(object sender, EventArgs e)
        {
            this.Btn_PartialRestore.Image = m_BrandFn.GetRestorePartially_N_Img();
        }

        private void Btn_PartialRestore_MouseDown(object sender, MouseEventArgs e)
        {
            this.Btn_PartialRestore.Image = m_BrandFn.GetRestorePartially_P_Img();
        }

        private void Btn_PartialRestore_MouseUp(object sender, MouseEventArgs e)
        {
            this.Btn_PartialRestore.Image = m_BrandFn.GetRestorePartially_N_Img();
        }

        private void Btn_PartialRestore_Click(object sender, EventArgs e)
        {
            RestoreProcess(false);
        }

        private void Btn_ReinstallApp_MouseHover(object sender, EventArgs e)
        {
            this.Btn_ReinstallApp.Image = m_BrandFn.GetReinstallDrv_H_Img();
        }

        private void Btn_ReinstallApp_MouseLeave(object sender, EventArgs e)
        {
            this.Btn_ReinstallApp.Image = m_BrandFn.GetReinstallDrv_N_Img();
        }

        private void Btn_ReinstallApp_MouseDown(object sender, MouseEventArgs e)
        {
            this.Btn_ReinstallApp.Image = m_BrandFn.GetReinstallDrv_P_Img();
        }

        private void Btn_ReinstallApp_MouseUp(object sender, MouseEventArgs e)
        {
            this.Btn_ReinstallApp.Image = m_BrandFn.GetReinstallDrv_N_Img();
        }

        private void Btn_ReinstallApp_Click(object sender, EventArgs e)
        {
            // If an AutorunX process is already running, the window of the first one found is
            // shown, restored from minimised and brought to the front instead of starting a second
            // copy.
            Process[] processArray = Process.GetProcessesByName("AutorunX");
            if (processArray != null && processArray.GetLength(0) > 0)
            {
                IntPtr MainWinHandle = processArray[0].MainWindowHandle;
                eRyImport.ShowWindow(MainWinHandle, (int)eRyImport.ShowCommands.SW_SHOWNORMAL);
                eRyImport.ShowWindow(MainWinHandle, (int)eRyImport.ShowCommands.SW_RESTORE);
                eRyImport.SetForegroundWindow(MainWinHandle);
                return;
            }
            LaunchAutorunX();
        }

        /// <summary>
        /// Visibility changes of this button serve as a hook to update the lock icons, for example
        /// when the page is shown again after a password was set or removed.
        /// </summary>
        private void Btn_ReinstallApp_VisibleChanged(object sender, EventArgs e)
        {
            RefreshTipIcon();
        }

    }

}
