/*
 * A WinForms panel that offers full restore, partial restore and reinstalling applications through
 * the AutorunX program. The constructor reads the screen DPI, picks a scaling mode, builds and
 * styles the controls from the brand object, then asks the service and the kernel window whether
 * each restore option is available. A restore click stores the mode in m_bFD and runs
 * RestoreProcess. It checks the hidden partition, then either asks the main UI for the password
 * dialog or calls ContinueRestoreProcess directly. ContinueRestoreProcess walks the battery
 * warning, confirmation, optional OS choice and partition dialogs, and Reboot then posts one
 * restore event to the kernel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using AlririoLib;
using AlririoLib.ENUM;
using AlririoLib.Struct;
using Brand_Class = AlririoLib.Brand_Class;
using AlririoLib.TextResource;
using PasswordCenter;
using Alririo.eRecovery.Svc;
using System.Resources;

namespace NorlaRia
{
    /// <summary>
    /// Talks to two windows through messages: queries and restore events go to the kernel handle,
    /// and the password request goes to the main UI handle, both supplied by the creator.
    /// </summary>
    public class UserControl_Restore_NewStyle : UserControl
    {
        /// <summary>
        /// Message number for kernel queries; the wParam picks the query from CommandWParam and the
        /// answer is read from the SendMessage return value.
        /// </summary>
        private const int WM_ERY_KERNEL_COMMAND = 1524;
        /// <summary>
        /// Message number posted to the main UI window; here it is used only to ask for the
        /// password dialog.
        /// </summary>
        private const int WM_ERY_UI_COMMAND = 1529;

        /// <summary>
        /// Kept as IntPtr but cast to int when posted, so the handle value has to fit in an int.
        /// </summary>
        private IntPtr m_MainUIHandle;
        /// <summary>
        /// Passed on to the dual-load and partition dialogs as well as used for the queries made
        /// here.
        /// </summary>
        private int m_KernelHandle;
        private CommonFuncs commFuncs;
        private PasswordFunctions PWFn;
        /// <summary>
        /// Supplies colours, images and the DPI rate; it is the same object the constructor wrote
        /// OS_DPIValue into.
        /// </summary>
        private Brand_Class.CBrandBase m_BrandFn;
        /// <summary>
        /// Used only in the constructor, to read whether the restore feature is available.
        /// </summary>
        private eRySvc eRyPluginObject;
        private IContainer components;
        private PictureBox tipIcon_RestoreFD;
        private ToolTip toolTip_PWProtect;
        private PictureBox tipIcon_PartialRestore;
        private LabelChangeDisableColor text_PartialRestore;
        private LabelChangeDisableColor text_RestoreFD;
        private LabelChangeDisableColor title_PartialRestore;
        private LabelChangeDisableColor title_RestoreFD;
        private ButtonNoBorder Btn_PartialRestore;
        private ButtonNoBorder Btn_RestoreFD;
        private LabelChangeDisableColor title_ReinstallApp;
        private LabelChangeDisableColor text_ReinstallApp;
        private ButtonNoBorder Btn_ReinstallApp;
        /// <summary>
        /// True for full restore, false for partial; written by RestoreProcess and read by
        /// ContinueRestoreProcess and Reboot, so it carries the mode across the password dialog.
        /// </summary>
        private bool m_bFD = true;

        public UserControl_Restore_NewStyle(IntPtr uiHandle, int kernelHanle, Brand_Class.CBrandBase brandFn)
        {
            // The Graphics object is used only to read DpiX and is disposed once scaling is
            // settled.
            Graphics g = this.CreateGraphics();

            // brandFn is changed in place; CheckResolutionSupported and other users of brandFn
            // read this value.
            brandFn.OS_DPIValue = (int)g.DpiX;

            // Returns false when the panel, scaled to the current DPI, would not fit the primary
            // screen above the taskbar.
            bool resolutionSupported = CheckResolutionSupported(brandFn.OS_DPIValue);
            if (resolutionSupported == false)
            {
                this.AutoScaleMode = AutoScaleMode.Font;
            }
            else
            {
                this.AutoScaleMode = AutoScaleMode.Dpi;
            }
            InitializeComponent();
            // InitializeComponent always sets AutoScaleMode to Dpi, so the mode chosen from the
            // resolution check must be applied again after it, or Font scaling would be lost on
            // small screens.
            if (resolutionSupported == false)
            {
                this.AutoScaleMode = AutoScaleMode.Font;
            }
            else
            {
                this.AutoScaleMode = AutoScaleMode.Dpi;
            }
            g.Dispose();

            //register main ui handle
            m_MainUIHandle = uiHandle;
            m_KernelHandle = kernelHanle;

			// SetUIInitStyle reads commFuncs, PWFn and m_BrandFn, so all three are assigned before
			// it is called.
			commFuncs = new CommonFuncs(false);
            PWFn = new PasswordFunctions();
            m_BrandFn = brandFn;

            //initial UI style
            SetUIInitStyle();

            // This runs after SetUIInitStyle so that the disabled images and DarkGray colours
            // replace the normal ones it set.
            eRyPluginObject = new eRySvc();
            if (eRyPluginObject != null)
            {
                // One status governs both restore buttons together; the reinstall button is never
                // touched by it.
                bool bFuncAvailable = eRyPluginObject.GetD2DStatus();

                Btn_RestoreFD.Enabled = bFuncAvailable;
                Btn_PartialRestore.Enabled = bFuncAvailable;

                if (bFuncAvailable == false)
                {
                    this.text_RestoreFD.DisabledColor = Color.DarkGray;
                    this.title_RestoreFD.DisabledColor = Color.DarkGray;
                    text_PartialRestore.DisabledColor = Color.DarkGray;
                    title_PartialRestore.DisabledColor = Color.DarkGray;
                    Btn_RestoreFD.Image = m_BrandFn.GetRestoreFull_D_Img();
                    Btn_PartialRestore.Image = m_BrandFn.GetRestorePartially_D_Img();
                }
                else
                {
                    // Partial restore has its own check and is only asked about when the full
                    // feature is available; a zero reply disables just that button.
                    IntPtr intPtr = eRyImport.SendMessage(m_KernelHandle, WM_ERY_KERNEL_COMMAND, (int)eRyImport.CommandWParam.GET_PARTIAL_RESTORE, IntPtr.Zero);
                    if (intPtr.ToInt32() == 0)
                    {
                        Btn_PartialRestore.Enabled = false;
                        text_PartialRestore.DisabledColor = Color.DarkGray;
                        title_PartialRestore.DisabledColor = Color.DarkGray;
                        Btn_PartialRestore.Image = m_BrandFn.GetRestorePartially_D_Img();
                    }
                }
            }
        }

        /// <summary>
        /// Applies the look that holds when both options are available: tooltips, lock icon
        /// visibility, brand colours, normal images, the drive and folder names placed into the
        /// texts, and fonts scaled by the brand DPI rate.
        /// </summary>
        private void SetUIInitStyle()
        {
            // Both lock icons share one tooltip text.
            String tipInfo = MyTextResource.RestoreProtectedByPW;
            toolTip_PWProtect.SetToolTip(tipIcon_RestoreFD, tipInfo);
            toolTip_PWProtect.SetToolTip(tipIcon_PartialRestore, tipInfo);

            RefreshTipIcon();

            // Titles use the brand colour both enabled and disabled, unless the constructor later
            // sets DarkGray for an unavailable feature.
            title_RestoreFD.ForeColor = title_RestoreFD.DisabledColor = m_BrandFn.m_colorBrand;
            title_PartialRestore.ForeColor = title_PartialRestore.DisabledColor = m_BrandFn.m_colorBrand;
            title_ReinstallApp.ForeColor = title_ReinstallApp.DisabledColor = m_BrandFn.m_colorBrand;

            this.Btn_RestoreFD.Image = m_BrandFn.GetRestoreFull_N_Img();
            this.Btn_PartialRestore.Image = m_BrandFn.GetRestorePartially_N_Img();
            this.Btn_ReinstallApp.Image = m_BrandFn.GetReinstallDrv_N_Img();

            tipIcon_RestoreFD.Image = m_BrandFn.GetTipProtected_Img();
            tipIcon_PartialRestore.Image = m_BrandFn.GetTipProtected_Img();

            // Starts from a literal drive that ReplaceSystemDriveLetter rewrites, the same call
            // the AutorunX paths go through below.
            string strB = @"c:";
            strB = commFuncs.ReplaceSystemDriveLetter(strB);
            // The resource text holds a "%s" placeholder that is replaced with the system drive.
            text_RestoreFD.Text = text_RestoreFD.Text.Replace("%s", strB);

            //get next backup folder location
            string strBackupFolder = "c:\\backup";
            // Index 0 means the plain name is tried first; folders are only tested with
            // Directory.Exists, and nothing is created here.
            int iBkFolderIndex = 0;
            // The index is appended to the base name, so the names tried run c:\backup,
            // c:\backup1, c:\backup2, c:\backup3 and so on.
            while (Directory.Exists(strBackupFolder))
            {
                iBkFolderIndex++;
                strBackupFolder = "c:\\backup" + iBkFolderIndex.ToString();

                // The loop stops after 2000 tries; if it stops here, the folder named in the text
                // may already exist.
                if (iBkFolderIndex > 2000)
                    break;
            }
            // The text names the first backup folder name that was found free when the panel was
            // built; it is not updated afterwards.
            text_PartialRestore.Text = text_PartialRestore.Text.Replace("%s", strBackupFolder);

            // Each label, button and icon font is rescaled by fOS_DPIRateValue, and the returned
            // Font replaces the old one on the control.
            text_PartialRestore.Font = CommonFuncs.ChangeFontSize(text_PartialRestore.Font, m_BrandFn.fOS_DPIRateValue);
            text_RestoreFD.Font = CommonFuncs.ChangeFontSize(text_RestoreFD.Font, m_BrandFn.fOS_DPIRateValue);
            title_PartialRestore.Font = CommonFuncs.ChangeFontSize(title_PartialRestore.Font, m_BrandFn.fOS_DPIRateValue);
            title_RestoreFD.Font = CommonFuncs.ChangeFontSize(title_RestoreFD.Font, m_BrandFn.fOS_DPIRateValue);
            this.Btn_PartialRestore.Font = CommonFuncs.ChangeFontSize(this.Btn_PartialRestore.Font, m_BrandFn.fOS_DPIRateValue);
            this.Btn_RestoreFD.Font = CommonFuncs.ChangeFontSize(this.Btn_RestoreFD.Font, m_BrandFn.fOS_DPIRateValue);

            title_ReinstallApp.Font = CommonFuncs.ChangeFontSize(title_ReinstallApp.Font, m_BrandFn.fOS_DPIRateValue);
            text_ReinstallApp.Font = CommonFuncs.ChangeFontSize(text_ReinstallApp.Font, m_BrandFn.fOS_DPIRateValue);
            this.Btn_ReinstallApp.Font = CommonFuncs.ChangeFontSize(this.Btn_ReinstallApp.Font, m_BrandFn.fOS_DPIRateValue);

            // The icon's font was set to null in InitializeComponent, so the value read here is
            // the one the control inherits.
            tipIcon_PartialRestore.Font = CommonFuncs.ChangeFontSize(tipIcon_PartialRestore.Font, m_BrandFn.fOS_DPIRateValue);
        }

        /// <summary>
        /// Lock icons are shown on both restore options only while a password exists.
        /// </summary>
        public void RefreshTipIcon()
        {
            // Called from SetUIInitStyle and whenever the reinstall button's visibility changes;
            // it is public, so other code can also refresh the icons.
            if (PWFn.PasswordExisted() == false)
            {
                tipIcon_RestoreFD.Visible = false;
                tipIcon_PartialRestore.Visible = false;
            }
            else
            {
                tipIcon_RestoreFD.Visible = true;
                tipIcon_PartialRestore.Visible = true;
            }
        }

        /// <summary>
        /// Runs in the constructor before InitializeComponent, so it uses only window and system
        /// queries and nothing from this control's layout.
        /// </summary>
        public bool CheckResolutionSupported(int currentOSDPI)
        {
            // The panel's size at 96 DPI, the baseline from which the needed size is scaled.
            const int winWidth96 = 776;
            const int winHeight96 = 492;
            RECT trayWinRect = new RECT();
            // The taskbar is found by its window class. If the rect comes back all zero, width 0
            // is not greater than height 0, so no height is taken off.
            int taskbarHandle = eRyImport.FindWindow("Shell_TrayWnd", "");
            eRyImport.GetWindowRect(taskbarHandle, out trayWinRect);
            // The taskbar height is taken off the usable height, so the check fails earlier when
            // the taskbar is tall. A taskbar docked at the left or right edge is taller than wide
            // and takes no height.
            int hTaskbarHeight = (trayWinRect.right - trayWinRect.left > trayWinRect.bottom - trayWinRect.top ? trayWinRect.bottom - trayWinRect.top : 0);

            int iCurrentResolutionX = 0, iCurrentResolutionY = 0;
            int iDSWinWidth = 0, iDSWinHeight = 0;

            // Only the primary monitor is measured; the width keeps the whole screen while the
            // height loses the taskbar.
            iCurrentResolutionX = SystemInformation.PrimaryMonitorSize.Width;
            iCurrentResolutionY = SystemInformation.PrimaryMonitorSize.Height - hTaskbarHeight;

            // Scales the 96-DPI panel size to the current DPI. At 144 DPI it needs 776*144/96 =
            // 1164 by 492*144/96 = 738, so a 1366x768 screen with a 40-pixel taskbar (728 usable
            // rows) fails the check.
            iDSWinWidth = winWidth96 * currentOSDPI / 96;
            iDSWinHeight = winHeight96 * currentOSDPI / 96;

            // Either side being too large fails the check. At 120 DPI the integer maths gives
            // 776*120/96 = 970 by 492*120/96 = 615, which fits on a 1024x768 screen with a
            // 40-pixel taskbar (728 rows).
            if (iDSWinWidth > iCurrentResolutionX || iDSWinHeight > iCurrentResolutionY)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts AutorunX from the OEM or Alririo preload folder, passing the open value from the
        /// Autorun section of Autorun.inf as arguments and using the AutorunX folder as the working
        /// directory.
        /// </summary>
        private void LaunchAutorunX()
        {
            String sAutorunFilePath = "";
            // The OEM folder is preferred when it exists; both paths are moved to the actual
            // system drive.
            if (this.commFuncs.IsNewAppFolderExist())
            {
                sAutorunFilePath = @"C:\OEM\Preload\Autorun\AutorunX\AutorunX.exe";
                sAutorunFilePath = commFuncs.ReplaceSystemDriveLetter(sAutorunFilePath);
            }
            else
            {
                sAutorunFilePath = @"C:\Alririo\Preload\Autorun\AutorunX\AutorunX.exe";
                sAutorunFilePath = commFuncs.ReplaceSystemDriveLetter(sAutorunFilePath);
            }

            //if AutorunX not exist, then show error message
            if (File.Exists(sAutorunFilePath) == false)
            {
                // When the executable is missing, a warning is shown and nothing is started.
                eRYMessageBox mg = new eRYMessageBox(m_BrandFn);
                string caption = MyTextResource.Notice;
                String sMessageInfo = MyTextResource.SWCD_Missing;
                mg.ShowMessage(sMessageInfo, caption, MESSAGEBOX_ICON.MB_ICONWARNING, MESSAGEBOX_BUTTON.MB_OK);
                return;
            }

            // The capacity set here is also passed as the buffer size, so the two stay in step.
            StringBuilder autorunCmdInf = new StringBuilder(255);
            string sAutorunPath, sBaseFilePath;
            // The same folder choice is made again here and must match the one used for the
            // executable path.
            if (this.commFuncs.IsNewAppFolderExist())
            {
                sAutorunPath = @"C:\OEM\Preload\Autorun\Autorun.inf";
                sBaseFilePath = @"C:\OEM\Preload\Autorun\AutorunX";
                sAutorunPath = commFuncs.ReplaceSystemDriveLetter(sAutorunPath);
                sBaseFilePath = commFuncs.ReplaceSystemDriveLetter(sBaseFilePath);
            }
            else
            {
                sAutorunPath = @"C:\Alririo\Preload\Autorun\Autorun.inf";
                sBaseFilePath = @"C:\Alririo\Preload\Autorun\AutorunX";
                sAutorunPath = commFuncs.ReplaceSystemDriveLetter(sAutorunPath);
                sBaseFilePath = commFuncs.ReplaceSystemDriveLetter(sBaseFilePath);
            }
            // When the key or file is missing the "GetFail" default comes back, and AutorunX is
            // started with no arguments. Values longer than the 255-character buffer are cut
            // short.
            eRyImport.GetPrivateProfileString(@"Autorun", @"open", "GetFail", autorunCmdInf, (uint)autorunCmdInf.Capacity, sAutorunPath);

            string autorunCmdKeyValue = autorunCmdInf.ToString();

            if (autorunCmdKeyValue.CompareTo("GetFail") == 0)
            {
                // SW_SHOWNOACTIVATE shows the new window without taking focus, and the empty verb
                // leaves the default action to the shell.
                eRyImport.ShellExecute((IntPtr)0, "", sAutorunFilePath, "", sBaseFilePath, eRyImport.ShowCommands.SW_SHOWNOACTIVATE);
            }
            else
            {
                eRyImport.ShellExecute((IntPtr)0, "", sAutorunFilePath, autorunCmdKeyValue, sBaseFilePath, eRyImport.ShowCommands.SW_SHOWNOACTIVATE);
            }
        }

        /// <summary>
        /// The shared entry for both restore buttons: true comes from the full restore button and
        /// false from the partial one.
        /// </summary>
        private void RestoreProcess(bool bFD)
        {
            // ContinueRestoreProcess reads m_bFD, possibly later after the password dialog, so the
            // mode has to be stored before any branch below returns.
            m_bFD = bFD;

            // Asks the kernel whether the hidden partition exists; only a non-zero reply lets the
            // flow go on.
            IntPtr intPtr = eRyImport.SendMessage(m_KernelHandle, WM_ERY_KERNEL_COMMAND, (int)eRyImport.CommandWParam.CHECK_HIDDENPART_EXIST, IntPtr.Zero);
            // A zero reply shows the warning and ends the flow before any password or restore
            // step.
            if (intPtr.ToInt32() == 0)
            {
                string caption = MyTextResource.Notice;
                String sMessageInfo = MyTextResource.Hidden_Part_Invalid_Restore;
                eRYMessageBox mg = new eRYMessageBox(m_BrandFn);
                mg.ShowMessage(sMessageInfo, caption, MESSAGEBOX_ICON.MB_ICONWARNING, MESSAGEBOX_BUTTON.MB_OK);
                return;
            }
            // With a password set, the main UI is asked to show the password dialog and this
            // method returns; ContinueRestoreProcess is not called from here in that case.
            if (PWFn.PasswordExisted() == true)
            {
                // PostMessage returns at once; the main UI gets the dialog type and the password
                // command packed in wParam and lParam.
                eRyImport.PostMessage((int)m_MainUIHandle, WM_ERY_UI_COMMAND, (int)eRyImport.DlgCmdType.etHome_Restore, (int)eRyImport.eHidden_OtherCmdType.RM_SHOW_PASSWORD);    //show password dialog
            }
            else
            {
                ContinueRestoreProcess();
            }
        }

        /// <summary>
        /// Public and reads m_bFD as the last RestoreProcess left it, so a caller that runs it
        /// after the password dialog continues whichever mode was clicked. Any dialog closed
        /// without OK ends the flow with no kernel event posted.
        /// </summary>
        public void ContinueRestoreProcess()
        {
            IntPtr intPtr = IntPtr.Zero;
            // Asks the kernel for the battery status; zero leads to the power warning below.
            intPtr = eRyImport.SendMessage(m_KernelHandle, WM_ERY_KERNEL_COMMAND, (int)eRyImport.CommandWParam.GET_BATTERY_STATUS, 0);
            // A zero battery status only warns; the restore still goes on to the confirmation
            // dialog.
            if (intPtr.ToInt32() == 0)
            {
                //AC Warning
                string caption = MyTextResource.Notice;
                String sMessageInfo = MyTextResource.AC_Warning;
                eRYMessageBox mg = new eRYMessageBox(m_BrandFn);
                mg.ShowMessage(sMessageInfo, caption, MESSAGEBOX_ICON.MB_ICONWARNING, MESSAGEBOX_BUTTON.MB_OK);
            }

            // The dialog is disposed by the using block once its result has been read; closing it
            // any way other than OK stops here.
            using (Dlg_ConfirmRestore dlg = new Dlg_ConfirmRestore(m_BrandFn))
            {
                dlg.ShowDialog();
                if (dlg.DialogResult != DialogResult.OK)
                    return;
            }

            bool bDualLoad = false;
            int iOSNumber = 0;
            int iBootDefaultOS = 0;
            // Only a reply of exactly 1 counts as dual-load; any other value takes the
            // single-system path.
            intPtr = eRyImport.SendMessage(m_KernelHandle, WM_ERY_KERNEL_COMMAND, (int)eRyImport.CommandWParam.GET_DUAL_LOAD_STATUS, 0);
            int iDualLoadStatus = intPtr.ToInt32();
            // OS selection is offered only for a full restore; a partial restore on a dual-boot
            // system goes straight to the partition dialog.
            if ((iDualLoadStatus == 1) && m_bFD == true)
            {
                bDualLoad = true;

                // Both queries share GET_DUAL_LOAD_INFO and the lParam picks the value: first the
                // OS count, then the default boot entry, and the selection dialog gets both.
                intPtr = eRyImport.SendMessage(m_KernelHandle, WM_ERY_KERNEL_COMMAND, (int)eRyImport.CommandWParam.GET_DUAL_LOAD_INFO, (int)eRyImport.DLCommandLParam.GET_OS_NUM);
                iOSNumber = intPtr.ToInt32();
                intPtr = eRyImport.SendMessage(m_KernelHandle, WM_ERY_KERNEL_COMMAND, (int)eRyImport.CommandWParam.GET_DUAL_LOAD_INFO, (int)eRyImport.DLCommandLParam.GET_BOOT_DEFAULT);
                iBootDefaultOS = intPtr.ToInt32();

                using (Dlg_DualLoadSelectOS DL_dlg = new Dlg_DualLoadSelectOS(m_KernelHandle, iOSNumber, iBootDefaultOS, m_BrandFn))
                {
                    DL_dlg.ShowDialog(this);
                    if (DL_dlg.DialogResult != DialogResult.OK)
                        return;
                }
            }

            // Every restore path, dual-boot or not, must pass this dialog before any event is
            // posted to the kernel.
            using (Dlg_RestorePartitionInfo dialog = new Dlg_RestorePartitionInfo(m_KernelHandle, m_BrandFn))
            {
                dialog.ShowDialog(this);
                if (dialog.DialogResult != DialogResult.OK)
                    return;
            }
            // Reached only after every dialog shown on this path returned OK.
            Reboot(bDualLoad);
        }

        /// <summary>
        /// Posts exactly one WM_RECOVERY event. Dual-load sends kRestoreAfterReboot, full restore
        /// sends kFullRestore, and partial restore sends kRestoreSetPartitionTableEvent.
        /// </summary>
        private void Reboot(bool bDualLoad)
        {
            // bDualLoad is only true for a full restore, so this branch takes the place of
            // kFullRestore when an OS was picked.
            if (bDualLoad == true)
            {
                // PostMessage returns without waiting, so this control does not learn whether the
                // kernel accepted the event.
                eRyImport.PostMessage(m_KernelHandle, (int)eRyImport.WM.WM_RECOVERY, (int)eRyImport.kernelEvent.kRestoreAfterReboot, 0);
            }
            else
            {
                // Reached with no OS selection; m_bFD alone picks between the full and the partial
                // event.
                if (m_bFD == true)
                {
                    eRyImport.PostMessage(m_KernelHandle, (int)eRyImport.WM.WM_RECOVERY, (int)eRyImport.kernelEvent.kFullRestore, 0);
                }
                else
                {
                    eRyImport.PostMessage(m_KernelHandle, (int)eRyImport.WM.WM_RECOVERY, (int)eRyImport.kernelEvent.kRestoreSetPartitionTableEvent, 0);
                }
            }
        }

        #region Btn_RestoreFD

        /// <summary>
        /// Hover, leave and press recolour the button together with its title, text and lock icon,
        /// so the whole block reacts as one button.
        /// </summary>
        private void Btn_RestoreFD_MouseHover(object sender, EventArgs e)
        {
            Btn_RestoreFD.BackColor = title_RestoreFD.BackColor = text_RestoreFD.BackColor = tipIcon_RestoreFD.BackColor = m_BrandFn.m_colorButton_H;
        }

        private void Btn_RestoreFD_MouseLeave(object sender, EventArgs e)
        {
            Btn_RestoreFD.BackColor = title_RestoreFD.BackColor = text_RestoreFD.BackColor = tipIcon_RestoreFD.BackColor = eRyConstants.COLOR_MOUSE_LEAVE_BUTTON;
        }

        private void Btn_RestoreFD_MouseDown(object sender, MouseEventArgs e)
        {
            Btn_RestoreFD.BackColor = title_RestoreFD.BackColor = text_RestoreFD.BackColor = tipIcon_RestoreFD.BackColor = m_BrandFn.m_colorButton_P;
        }

        /// <summary>
        /// Does nothing, so the pressed colour stays until the next hover or leave event.
        /// </summary>
        private void Btn_RestoreFD_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void Btn_RestoreFD_Click(object sender, EventArgs e)
        {
            // Passing true makes RestoreProcess store full-restore mode in m_bFD.
            RestoreProcess(true);
        }

        #endregion

        #region Btn_PartialRestore

        /// <summary>
        /// Same colour scheme as the full restore block, applied to the partial restore controls.
        /// </summary>
        private void Btn_PartialRestore_MouseHover(object sender, EventArgs e)
        {
            Btn_PartialRestore.BackColor = title_PartialRestore.BackColor = text_PartialRestore.BackColor = tipIcon_PartialRestore.BackColor = m_BrandFn.m_colorButton_H;
        }

        private void Btn_PartialRestore_MouseLeave(object sender, EventArgs e)
        {
            Btn_PartialRestore.BackColor = title_PartialRestore.BackColor = text_PartialRestore.BackColor = tipIcon_PartialRestore.BackColor = eRyConstants.COLOR_MOUSE_LEAVE_BUTTON;
        }

        private void Btn_PartialRestore_MouseDown(object sender, MouseEventArgs e)
        {
            Btn_PartialRestore.BackColor = title_PartialRestore.BackColor = text_PartialRestore.BackColor = tipIcon_PartialRestore.BackColor = m_BrandFn.m_colorButton_P;
        }

        private void Btn_PartialRestore_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void Btn_PartialRestore_Click(object sender, EventArgs e)
        {
            // Passing false stores partial-restore mode, which Reboot turns into the
            // partition-table event.
            RestoreProcess(false);
        }

        #endregion

        #region Btn_ReinstallApp

        /// <summary>
        /// This block has no lock icon, so only the button, text and title change colour.
        /// </summary>
        private void Btn_ReinstallApp_MouseHover(object sender, EventArgs e)
        {
            Btn_ReinstallApp.BackColor = text_ReinstallApp.BackColor = title_ReinstallApp.BackColor = m_BrandFn.m_colorButton_H;
        }

        private void Btn_ReinstallApp_MouseLeave(object sender, EventArgs e)
        {
            Btn_ReinstallApp.BackColor = text_ReinstallApp.BackColor = title_ReinstallApp.BackColor = eRyConstants.COLOR_MOUSE_LEAVE_BUTTON;
        }

        private void Btn_ReinstallApp_MouseDown(object sender, MouseEventArgs e)
        {
            Btn_ReinstallApp.BackColor = text_ReinstallApp.BackColor = title_ReinstallApp.BackColor = m_BrandFn.m_colorButton_P;
        }

        private void Btn_ReinstallApp_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void Btn_ReinstallApp_Click(object sender, EventArgs e)
        {
            // AutorunX is looked up by process name, with no path, so any process of that name
            // matches.
            Process[] prData = Process.GetProcessesByName("AutorunX");

            // An AutorunX already running is brought to the front instead of starting a second
            // copy; only the first process found is used.
            if ((prData != null) && (prData.GetLength(0) > 0))
            {
                IntPtr winHandle = prData[0].MainWindowHandle;

                // SW_RESTORE follows SW_SHOWNORMAL so that a minimised window is also brought
                // back.
                eRyImport.ShowWindow(winHandle, (int)eRyImport.ShowCommands.SW_SHOWNORMAL);
                eRyImport.ShowWindow(winHandle, (int)eRyImport.ShowCommands.SW_RESTORE);
                eRyImport.SetForegroundWindow(winHandle);
            }
            else
            {
                // Only reached when no AutorunX process was found; LaunchAutorunX then checks the
                // file before starting it.
                LaunchAutorunX();
            }
        }

        /// <summary>
        /// The password state is read again each time the button's visibility changes, so the lock
        /// icons follow a password set or removed elsewhere.
        /// </summary>
        private void Btn_ReinstallApp_VisibleChanged(object sender, EventArgs e)
        {
            RefreshTipIcon();
        }
        #endregion
        private bool CheckPartialRestoreAvailable()
        {
            return true;
        }

        /// <summary>
        /// components owns the tooltip created in InitializeComponent; the child controls are
        /// disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls, applies the localised text, size and position from the
        /// resource file, attaches the mouse and click handlers and sets AutoScaleMode to Dpi,
        /// which the constructor then overrides. The black disabled colours and fixed title colour
        /// set here are replaced by SetUIInitStyle.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_Restore_NewStyle));
            this.toolTip_PWProtect = new System.Windows.Forms.ToolTip(this.components);
            this.text_ReinstallApp = new AlririoLib.LabelChangeDisableColor();
            this.text_PartialRestore = new AlririoLib.LabelChangeDisableColor();
            this.text_RestoreFD = new AlririoLib.LabelChangeDisableColor();
            this.title_ReinstallApp = new AlririoLib.LabelChangeDisableColor();
            this.title_PartialRestore = new AlririoLib.LabelChangeDisableColor();
            this.title_RestoreFD = new AlririoLib.LabelChangeDisableColor();
            this.tipIcon_PartialRestore = new System.Windows.Forms.PictureBox();
            this.tipIcon_RestoreFD = new System.Windows.Forms.PictureBox();
            this.Btn_ReinstallApp = new AlririoLib.ButtonNoBorder();
            this.Btn_PartialRestore = new AlririoLib.ButtonNoBorder();
            this.Btn_RestoreFD = new AlririoLib.ButtonNoBorder();
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_PartialRestore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_RestoreFD)).BeginInit();
            this.SuspendLayout();
            // 
            // text_ReinstallApp
            // 
            this.text_ReinstallApp.AccessibleDescription = null;
            this.text_ReinstallApp.AccessibleName = null;
            resources.ApplyResources(this.text_ReinstallApp, "text_ReinstallApp");
            this.text_ReinstallApp.BackColor = System.Drawing.Color.White;
            this.text_ReinstallApp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.text_ReinstallApp.DisabledColor = System.Drawing.Color.Black;
            this.text_ReinstallApp.Name = "text_ReinstallApp";
            this.toolTip_PWProtect.SetToolTip(this.text_ReinstallApp, resources.GetString("text_ReinstallApp.ToolTip"));
            // 
            // text_PartialRestore
            // 
            this.text_PartialRestore.AccessibleDescription = null;
            this.text_PartialRestore.AccessibleName = null;
            resources.ApplyResources(this.text_PartialRestore, "text_PartialRestore");
            this.text_PartialRestore.BackColor = System.Drawing.Color.White;
            this.text_PartialRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.text_PartialRestore.DisabledColor = System.Drawing.Color.Black;
            this.text_PartialRestore.Name = "text_PartialRestore";
            this.toolTip_PWProtect.SetToolTip(this.text_PartialRestore, resources.GetString("text_PartialRestore.ToolTip"));
            // 
            // text_RestoreFD
            // 
            this.text_RestoreFD.AccessibleDescription = null;
            this.text_RestoreFD.AccessibleName = null;
            resources.ApplyResources(this.text_RestoreFD, "text_RestoreFD");
            this.text_RestoreFD.BackColor = System.Drawing.Color.White;
            this.text_RestoreFD.Cursor = System.Windows.Forms.Cursors.Hand;
            this.text_RestoreFD.DisabledColor = System.Drawing.Color.Black;
            this.text_RestoreFD.Name = "text_RestoreFD";
            this.toolTip_PWProtect.SetToolTip(this.text_RestoreFD, resources.GetString("text_RestoreFD.ToolTip"));
            // 
            // title_ReinstallApp
            // 
            this.title_ReinstallApp.AccessibleDescription = null;
            this.title_ReinstallApp.AccessibleName = null;
            resources.ApplyResources(this.title_ReinstallApp, "title_ReinstallApp");
            this.title_ReinstallApp.BackColor = System.Drawing.Color.White;
            this.title_ReinstallApp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.title_ReinstallApp.DisabledColor = System.Drawing.Color.Black;
            this.title_ReinstallApp.ForeColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_ReinstallApp.Name = "title_ReinstallApp";
            this.toolTip_PWProtect.SetToolTip(this.title_ReinstallApp, resources.GetString("title_ReinstallApp.ToolTip"));
            // 
            // title_PartialRestore
            // 
            this.title_PartialRestore.AccessibleDescription = null;
            this.title_PartialRestore.AccessibleName = null;
            resources.ApplyResources(this.title_PartialRestore, "title_PartialRestore");
            this.title_PartialRestore.BackColor = System.Drawing.Color.White;
            this.title_PartialRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.title_PartialRestore.DisabledColor = System.Drawing.Color.Black;
            this.title_PartialRestore.ForeColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_PartialRestore.Name = "title_PartialRestore";
            this.toolTip_PWProtect.SetToolTip(this.title_PartialRestore, resources.GetString("title_PartialRestore.ToolTip"));
            // 
            // title_RestoreFD
            // 
            this.title_RestoreFD.AccessibleDescription = null;
            this.title_RestoreFD.AccessibleName = null;
            resources.ApplyResources(this.title_RestoreFD, "title_RestoreFD");
            this.title_RestoreFD.BackColor = System.Drawing.Color.White;
            this.title_RestoreFD.Cursor = System.Windows.Forms.Cursors.Hand;
            this.title_RestoreFD.DisabledColor = System.Drawing.Color.Black;
            this.title_RestoreFD.ForeColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_RestoreFD.Name = "title_RestoreFD";
            this.toolTip_PWProtect.SetToolTip(this.title_RestoreFD, resources.GetString("title_RestoreFD.ToolTip"));
            // 
            // tipIcon_PartialRestore
            // 
            this.tipIcon_PartialRestore.AccessibleDescription = null;
            this.tipIcon_PartialRestore.AccessibleName = null;
            resources.ApplyResources(this.tipIcon_PartialRestore, "tipIcon_PartialRestore");
            this.tipIcon_PartialRestore.BackColor = System.Drawing.Color.White;
            this.tipIcon_PartialRestore.BackgroundImage = null;
            this.tipIcon_PartialRestore.Font = null;
            this.tipIcon_PartialRestore.ImageLocation = null;
            this.tipIcon_PartialRestore.Name = "tipIcon_PartialRestore";
            this.tipIcon_PartialRestore.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.tipIcon_PartialRestore, resources.GetString("tipIcon_PartialRestore.ToolTip"));
            // 
            // tipIcon_RestoreFD
            // 
            this.tipIcon_RestoreFD.AccessibleDescription = null;
            this.tipIcon_RestoreFD.AccessibleName = null;
            resources.ApplyResources(this.tipIcon_RestoreFD, "tipIcon_RestoreFD");
            this.tipIcon_RestoreFD.BackColor = System.Drawing.Color.White;
            this.tipIcon_RestoreFD.BackgroundImage = null;
            this.tipIcon_RestoreFD.Font = null;
            this.tipIcon_RestoreFD.ImageLocation = null;
            this.tipIcon_RestoreFD.Name = "tipIcon_RestoreFD";
            this.tipIcon_RestoreFD.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.tipIcon_RestoreFD, resources.GetString("tipIcon_RestoreFD.ToolTip"));
            // 
            // Btn_ReinstallApp
            // 
            this.Btn_ReinstallApp.AccessibleDescription = null;
            this.Btn_ReinstallApp.AccessibleName = null;
            resources.ApplyResources(this.Btn_ReinstallApp, "Btn_ReinstallApp");
            this.Btn_ReinstallApp.BackColor = System.Drawing.Color.White;
            this.Btn_ReinstallApp.BackgroundImage = null;
            this.Btn_ReinstallApp.BorderColor = System.Drawing.Color.White;
            this.Btn_ReinstallApp.CornerColor = System.Drawing.Color.White;
            this.Btn_ReinstallApp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Btn_ReinstallApp.Font = null;
            this.Btn_ReinstallApp.Name = "Btn_ReinstallApp";
            this.Btn_ReinstallApp.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.Btn_ReinstallApp, resources.GetString("Btn_ReinstallApp.ToolTip"));
            this.Btn_ReinstallApp.UseVisualStyleBackColor = false;
            this.Btn_ReinstallApp.VisibleChanged += new System.EventHandler(this.Btn_ReinstallApp_VisibleChanged);
            this.Btn_ReinstallApp.MouseLeave += new System.EventHandler(this.Btn_ReinstallApp_MouseLeave);
            this.Btn_ReinstallApp.Click += new System.EventHandler(this.Btn_ReinstallApp_Click);
            this.Btn_ReinstallApp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_ReinstallApp_MouseDown);
            this.Btn_ReinstallApp.MouseHover += new System.EventHandler(this.Btn_ReinstallApp_MouseHover);
            this.Btn_ReinstallApp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_ReinstallApp_MouseUp);
            // 
            // Btn_PartialRestore
            // 
            this.Btn_PartialRestore.AccessibleDescription = null;
            this.Btn_PartialRestore.AccessibleName = null;
            resources.ApplyResources(this.Btn_PartialRestore, "Btn_PartialRestore");
            this.Btn_PartialRestore.BackColor = System.Drawing.Color.White;
            this.Btn_PartialRestore.BackgroundImage = null;
            this.Btn_PartialRestore.BorderColor = System.Drawing.Color.White;
            this.Btn_PartialRestore.CornerColor = System.Drawing.Color.White;
            this.Btn_PartialRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Btn_PartialRestore.Font = null;
            this.Btn_PartialRestore.Name = "Btn_PartialRestore";
            this.Btn_PartialRestore.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.Btn_PartialRestore, resources.GetString("Btn_PartialRestore.ToolTip"));
            this.Btn_PartialRestore.UseVisualStyleBackColor = false;
            this.Btn_PartialRestore.MouseLeave += new System.EventHandler(this.Btn_PartialRestore_MouseLeave);
            this.Btn_PartialRestore.Click += new System.EventHandler(this.Btn_PartialRestore_Click);
            this.Btn_PartialRestore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_PartialRestore_MouseDown);
            this.Btn_PartialRestore.MouseHover += new System.EventHandler(this.Btn_PartialRestore_MouseHover);
            this.Btn_PartialRestore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_PartialRestore_MouseUp);
            // 
            // Btn_RestoreFD
            // 
            this.Btn_RestoreFD.AccessibleDescription = null;
            this.Btn_RestoreFD.AccessibleName = null;
            resources.ApplyResources(this.Btn_RestoreFD, "Btn_RestoreFD");
            this.Btn_RestoreFD.BackColor = System.Drawing.Color.White;
            this.Btn_RestoreFD.BackgroundImage = null;
            this.Btn_RestoreFD.BorderColor = System.Drawing.Color.White;
            this.Btn_RestoreFD.CornerColor = System.Drawing.Color.White;
            this.Btn_RestoreFD.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Btn_RestoreFD.Font = null;
            this.Btn_RestoreFD.Name = "Btn_RestoreFD";
            this.Btn_RestoreFD.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.Btn_RestoreFD, resources.GetString("Btn_RestoreFD.ToolTip"));
            this.Btn_RestoreFD.UseVisualStyleBackColor = false;
            this.Btn_RestoreFD.MouseLeave += new System.EventHandler(this.Btn_RestoreFD_MouseLeave);
            this.Btn_RestoreFD.Click += new System.EventHandler(this.Btn_RestoreFD_Click);
            this.Btn_RestoreFD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_RestoreFD_MouseDown);
            this.Btn_RestoreFD.MouseHover += new System.EventHandler(this.Btn_RestoreFD_MouseHover);
            this.Btn_RestoreFD.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_RestoreFD_MouseUp);
            // 
            // UserControl_Restore_NewStyle
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.Controls.Add(this.tipIcon_PartialRestore);
            this.Controls.Add(this.tipIcon_RestoreFD);
            this.Controls.Add(this.text_ReinstallApp);
            this.Controls.Add(this.text_PartialRestore);
            this.Controls.Add(this.text_RestoreFD);
            this.Controls.Add(this.title_ReinstallApp);
            this.Controls.Add(this.title_PartialRestore);
            this.Controls.Add(this.title_RestoreFD);
            this.Controls.Add(this.Btn_ReinstallApp);
            this.Controls.Add(this.Btn_PartialRestore);
            this.Controls.Add(this.Btn_RestoreFD);
            this.Font = null;
            this.Name = "UserControl_Restore_NewStyle";
            this.toolTip_PWProtect.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_PartialRestore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_RestoreFD)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
