/*
 * Runs the main window of a recovery UI that launches a separate kernel process, finds that
 * process's window by title on a 300 ms timer, and then drives backup, restore and disc-burning
 * flows by exchanging window messages with it. The side labels switch between panels added to
 * panel_Main at UC_Location, and SetFormByState shows the chosen panel, hides the previous one,
 * bolds the active label and records the state in state_UI. Kernel requests arrive in WndProc as
 * WM_USER_UISELF messages and are routed by ProcessUISelfMsg to panel builders or to
 * ProcessBurnDiscFinish. The form cancels its own closing while a burn runs.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using AlririoLib;
using AlririoLib.TextResource;
using AlririoLib.Struct;
using AlririoLib.ENUM;
using ENUM = AlririoLib.ENUM;
using AlririoLib.Brand_Class;
using PasswordCenter;

namespace NorlaRia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Horizontal offset of every panel at 96 DPI; the constructor scales it by the brand's
        /// DPIRateValue into UC_Location.
        /// </summary>
        private int nLocation_X = 200;
        /// <summary>
        /// Start as the design size of 776 by 492 at 96 DPI. CheckResolutionSupported reads these
        /// starting values, and the end of the constructor rescales them to DPIValue, for example
        /// 776 * 144 / 96 = 1164 wide at 144 DPI, for MainForm_SizeChanged to compare against.
        /// </summary>
        private int FormMaxWidth = 776;
        private int FormMaxHeight = 492;

        /// <summary>
        /// Static, so one help viewer is tracked across all instances of this form;
        /// helpFileProcessLock guards it because the Exited handler that clears it can run on a
        /// thread other than the UI thread.
        /// </summary>
        private static System.Diagnostics.Process HelpProcess = null;
        private static object helpFileProcessLock = new object();
                
        /// <summary>
        /// Top-left point shared by every panel placed in panel_Main, so panels stack exactly on
        /// top of each other and only visibility and z-order decide which one shows.
        /// </summary>
        private System.Drawing.Point UC_Location;
        
        /// <summary>
        /// Holds the current panel state; SetFormByState receives it by reference and writes
        /// curState after swapping panels, and the hover handlers and FormClosing read it.
        /// </summary>
        private StateMachine state_UI;
        /// <summary>
        /// Window handle of the kernel, 0 until timer_FindeRyMain finds it; it is the target of
        /// every SendMessage and PostMessage to the kernel and is handed to panels and dialogs when
        /// they are built.
        /// </summary>
        private int eRyMainHwnd = 0;
        /// <summary>
        /// Counts timer ticks spent searching for the kernel window; polling stops after 1001
        /// failed ticks, roughly five minutes at 300 ms each.
        /// </summary>
        private int PollingeRyMainCount = 0;
        
        
        /// <summary>
        /// Panel fields stay null until their first use builds them; SetFormByState skips any null
        /// panel when showing or hiding.
        /// </summary>
        private UserControl_Backup_NewStyle userControl_Backup;
        private UserControl_Restore_NewStyle userControl_Restore;
        private UserControl_SelectODD userControl_SelectODD;
        private UserControl_BurningProgress userControl_BurningProgress;
        private UserControl_ConfirmRestore userControl_ConfirmRestore;
        private UserControl_TestUI userControl_TestUI;
        /// <summary>
        /// Settings panel from the PasswordCenter library, built on the first Settings click and
        /// reset to its first page on later clicks.
        /// </summary>
        private PasswordCenter.PasswordCenterControl userControl_Settings;

        /// <summary>
        /// Instance of the shared helpers used here for logging, the install path and switching
        /// AutoPlay on and off.
        /// </summary>
        private CommonFuncs commonFuncs;
        /// <summary>
        /// Brand object stored by the constructor; it supplies the title, background and icon
        /// images, DPI values and the brand checks used for labels and help files.
        /// </summary>
        private CBrandBase m_brandFn;
        /// <summary>
        /// Index of the next screen shown by label_TestUIMode_Click, starting at 1; numbers past 18
        /// only show a finish message.
        /// </summary>
        private int nTestUICount = 1;
        /// <summary>
        /// Set from the TestUI_Mode registry value; when true the red test label is shown, and the
        /// flag is passed to the progress and restore-confirm panels.
        /// </summary>
        private bool bTestUI_Mode = false;
        /// <summary>
        /// Set when the form is started with SILENCE_BURN_IMME; once the kernel window is found,
        /// the form posts itself 70000 with LParam 0 so the drive-selection flow starts without a
        /// user click.
        /// </summary>
        private bool bBurnModeImme = false;
        /// <summary>
        /// 0 until a Dlg_Waiting closes with bClose true, then 1; while it is 1, the Restore click
        /// and the backup drive-selection path skip the waiting dialog, but the restore
        /// drive-selection path shows it each time.
        /// </summary>
        private int nKernelStatus = 0;


        #region Interface

        /// <summary>
        /// Order matters here: the DPI and the resolution check must be known before
        /// InitializeComponent so the right AutoScaleMode is in force, and m_brandFn must be stored
        /// before UC_Location and InitUIStyle use it.
        /// </summary>
        public MainForm(BURN_FUNC_ENUM BurnFuncEnum, CBrandBase brandFn)
        {


            // The Graphics object is only used to read the horizontal DPI and is disposed further
            // down.
            Graphics g = this.CreateGraphics();
            
            // DpiX is the system DPI, for example 120 at 125% scaling; CheckResolutionSupported
            // uses it to scale the design size.
            brandFn.OS_DPIValue = (int)g.DpiX;


            

            //resolution check
            //check resolution
            bool bIsSupportedResolution = CheckResolutionSupported(brandFn.OS_DPIValue);

            // FormWidth and FormHeight are only filled in when the resolution is not supported.
            int FormWidth = 0, FormHeight = 0;
            int nResolutionW = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
            int nResolutionH = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;

            // Font scaling is chosen when the design size scaled by the system DPI does not fit
            // the primary screen minus the taskbar.
            if (!bIsSupportedResolution)
            {
                AutoScaleMode = AutoScaleMode.Font; //Auto resizing depends on fonts
            }
            else
            {
                AutoScaleMode = AutoScaleMode.Dpi; //Auto resizing depends on pixel dpi
            }

            //Initial UI control

            InitializeComponent();



            // InitializeComponent assigns AutoScaleMode.Dpi itself, so the mode chosen above is
            // applied again after it.
            if (!bIsSupportedResolution)
            {
                AutoScaleMode = AutoScaleMode.Font; //Auto resizing depends on fonts
            }
            else
            {
                AutoScaleMode = AutoScaleMode.Dpi; //Auto resizing depends on pixel dpi
            }

            // Built after InitializeComponent and before InitTestUIMode and LauncheRecoveryKernel,
            // which both rely on it.
            commonFuncs = new CommonFuncs();   //initialize commom function
            
            brandFn.OS_DPIValue = (int)g.DpiX;

            // With an unsupported resolution the brand works at a fixed 96 DPI and the static flag
            // tells other code; otherwise DPIValue comes from CurrentAutoScaleDimensions, which
            // under Dpi mode gives the current DPI on the X axis.
            if (!bIsSupportedResolution)
            {
                CommonFuncs.IsSupportCurrentResolution = false;
                brandFn.DPIValue = 96;
            }
            else
            {
                brandFn.DPIValue = (int)CurrentAutoScaleDimensions.ToPointF().X;
            }
                        
            // Stored only now that both DPI values are set, because everything below reads
            // DPI-derived values through this field.
            m_brandFn = brandFn;


            if(!bIsSupportedResolution)
            {
                FormWidth = FormMaxWidth * brandFn.OS_DPIValue / 96;
                FormHeight = FormMaxHeight * brandFn.OS_DPIValue / 96;
                string sWindowSize = FormWidth.ToString() + "X" + FormHeight.ToString();
            }

            // The panel offset is scaled by the brand's rate; with a DPIRateValue of 1.5 panels
            // start at x = 300, y = 0.
            UC_Location = new System.Drawing.Point((int)(nLocation_X * m_brandFn.DPIRateValue), 0);
            state_UI = new StateMachine(STATE.STATE_BACKUP_DVD);

            // Any other BurnFuncEnum value leaves immediate mode off and the form waits for user
            // actions.
            if (BurnFuncEnum == BURN_FUNC_ENUM.SILENCE_BURN_IMME)
            {
                bBurnModeImme = true;
            }
             
            
            // Reads the registry switch first so the red test label can be shown before the UI is
            // styled.
            InitTestUIMode();
            if (bTestUI_Mode)
            {
                label_TestUIMode.Visible = true;
            }
            state_UI = new StateMachine(STATE.STATE_BACKUP_DVD);            
            // Builds the backup panel, which matches the initial STATE_BACKUP_DVD state, so no
            // SetFormByState call is needed to show it.
            InitUIStyle();           

            // Starts the kernel and the polling timer last, after the panels that receive its
            // handle can be built.
            LauncheRecoveryKernel();

            g.Dispose();
            // Centres the window on the primary monitor using the form's final size, for example
            // (1920 - 776) / 2 = 572 for the left edge.
            Location = new Point(
            (System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width - Width) / 2,
            (System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - Height) / 2);

            // Recomputed with DPIValue, which is 96 when the resolution is unsupported, so the
            // limit then stays 776 by 492.
            FormMaxWidth = 776 * m_brandFn.DPIValue / 96;
            FormMaxHeight = 492 * m_brandFn.DPIValue / 96;
        }

        #endregion


        #region Private Method
         /// <summary>
         /// Builds the backup panel as the first visible content, then applies the brand's texts,
         /// title and background over the designer defaults.
         /// </summary>
         private void InitUIStyle()
        {
            // The backup panel receives this form's handle but not the kernel handle, which is not
            // known yet at this point.
            userControl_Backup = new UserControl_Backup_NewStyle(this.Handle, m_brandFn);
            userControl_Backup.Location = UC_Location;
            this.panel_Main.Controls.Add(userControl_Backup);
            
            SetLabel();
            this.Text = m_brandFn.m_szTitle;
            panel_Main.BackgroundImage = m_brandFn.GetBackgroundImg();
        }

        /// <summary>
        /// Fills the four side labels with localized text, scales their fonts by the brand's OS DPI
        /// rate and sets the brand's icon images.
        /// </summary>
        private void SetLabel()
        {
            label_Backup.Text = MyTextResource.Backup;
            label_Restore.Text = MyTextResource.Restore;
            label_Settings.Text = MyTextResource.Settings;
            label_Help.Text = MyTextResource.Help;
            // The backup label is scaled from its own font; the other three labels all receive one
            // font scaled from the restore label's font.
            label_Backup.Font = CommonFuncs.ChangeFontSize(label_Backup.Font, m_brandFn.fOS_DPIRateValue);
            label_Restore.Font = label_Settings.Font = label_Help.Font = CommonFuncs.ChangeFontSize(label_Restore.Font, m_brandFn.fOS_DPIRateValue);
            // The TelmeTix brand gets black label text instead of the designer's white.
            if (m_brandFn.m_szBrandName == "TelmeTix")
            {
                label_Backup.ForeColor = Color.Black;
                label_Restore.ForeColor = Color.Black;
                label_Settings.ForeColor = Color.Black;
                label_Help.ForeColor = Color.Black;
            }
            // Each icon image comes from the brand, replacing the images applied from the designer
            // resources.
            icon_Backup.Image = m_brandFn.GetBackupLabel_Img();
            icon_Restore.Image = m_brandFn.GetRestoreLabel_Img();
            icon_Settings.Image = m_brandFn.GetSettingsLabel_Img();
            icon_Help.Image = m_brandFn.GetHelpLabel_Img();
        }

        /// <summary>
        /// Turns test mode on only when the registry value reads as "1"; a DWORD 1 also matches
        /// because its ToString gives "1". A missing key or value leaves the default "0", and any
        /// exception leaves the mode off.
        /// </summary>
        private void InitTestUIMode()
        {
            string sTest = "0";
            try
            {
                RegistryKey m_RecoveryRegKey;
                Object objTest = null;
                // The key is opened read-only and closed right after the value is read.
                m_RecoveryRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\eRecovery", false);
                if (m_RecoveryRegKey != null)
                {
                    objTest = m_RecoveryRegKey.GetValue("TestUI_Mode");
                    m_RecoveryRegKey.Close();
                    if (objTest != null)
                    {
                        sTest = objTest.ToString();
                    }
                }


            }
            catch
            {
                bTestUI_Mode = false;
            }
            if (sTest == "1")
            {
                bTestUI_Mode = true;
            }

        }

        /// <summary>
        /// Starts the kernel executable from the install path, falling back to the current
        /// directory when it is not there, then starts polling for its window.
        /// </summary>
        private void LauncheRecoveryKernel()
        {
            string InstallDir = commonFuncs.GetInstallPath();//Get install path
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WorkingDirectory = InstallDir;
            startInfo.FileName = InstallDir + "\\eRecoveryMain.exe";

            // Only the install-path file is checked; the fallback path in the current directory is
            // used as it is.
            if (!System.IO.File.Exists(startInfo.FileName))
            {
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                startInfo.FileName = Environment.CurrentDirectory + "\\eRecoveryMain.exe";
            }

            // The returned Process object is not kept; the kernel is later reached only through
            // its window handle.
            Process.Start(startInfo);

            // The designer already enables this timer at 300 ms; ticks are raised on the UI
            // thread, so the first search runs once the form processes messages.
            timer_FindeRyMain.Start();
        }

        /// <summary>
        /// Building the font with only Underline replaces the whole style, so a bold label would
        /// lose its bold; the hover handlers therefore skip the label of the active flow.
        /// </summary>
        private void AddUnderLineOnLabel(ref Label label)
        {
            label.Font = new Font(label.Font, FontStyle.Underline);
        }

        /// <summary>
        /// Regular clears every style, including bold, which is why the same active-flow guard
        /// applies on mouse leave.
        /// </summary>
        private void RemoveUnderLineFromLabel(ref Label label)
        {
            label.Font = new Font(label.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Works in two phases: first it restyles the three flow labels when the new state belongs
        /// to a different flow than the previous one, then, only if the state really changes, it
        /// shows the new panel, hides the old one and stores the new state.
        /// </summary>
        private void SetFormByState(ref StateMachine preState, STATE newState)
        {
            // Example: going from STATE_BACKUP_DVD to STATE_SETTINGS finds bIsSettingsFlow false,
            // so Backup and Restore become regular and Settings bold. STATE_WINRE_FUNC hits the
            // default case and leaves the fonts unchanged.
            switch (newState)
            {
                case STATE.STATE_BACKUP_DVD:
                case STATE.BACKUP_SELECT_ODD:
                case STATE.BURN_DISC_PROCESSING:
                    if (preState.bIsBackupFlow() == false)
                    {
                        label_Backup.Font = new Font(label_Backup.Font, FontStyle.Bold);
                        label_Restore.Font = new Font(label_Restore.Font, FontStyle.Regular);
                        label_Settings.Font = new Font(label_Settings.Font, FontStyle.Regular);

                    }
                    break;
                case STATE.STATE_RESTORE_DVD:
                case STATE.STATE_RESTORE_EXTRACT:
                    if (preState.bIsRestoreFlow() == false)
                    {
                        label_Backup.Font = new Font(label_Backup.Font, FontStyle.Regular);
                        label_Restore.Font = new Font(label_Restore.Font, FontStyle.Bold);
                        label_Settings.Font = new Font(label_Settings.Font, FontStyle.Regular);
                    }
                    break;
                case STATE.STATE_SETTINGS:
                    if (preState.bIsSettingsFlow() == false)
                    {
                        label_Backup.Font = new Font(label_Backup.Font, FontStyle.Regular);
                        label_Restore.Font = new Font(label_Restore.Font, FontStyle.Regular);
                        label_Settings.Font = new Font(label_Settings.Font, FontStyle.Bold);
                    }
                    break;
                default:
                    break;
            }


            // Clicking the label of the current state only reaches the font phase, so the visible
            // panel stays as it is.
            if (preState.curState != newState)
            {
                switch (newState)
                {


                    case STATE.STATE_BACKUP_DVD:
                        if (userControl_Backup != null)
                        {
                            userControl_Backup.BringToFront();
                            userControl_Backup.Visible = true;
                        }                        

                        break;
                    case STATE.BACKUP_SELECT_ODD:
                        if (userControl_SelectODD != null)
                        {
                            userControl_SelectODD.BringToFront();
                            userControl_SelectODD.Visible = true;
                        }

                        break;
                    case STATE.BURN_DISC_PROCESSING:
                        // While burning, the three flow labels are disabled so no other panel can
                        // be chosen; the Help label stays enabled.
                        label_Restore.Enabled = false;
                        label_Settings.Enabled = false;
                        label_Backup.Enabled = false;

                        if (userControl_BurningProgress != null)
                        {
                            userControl_BurningProgress.BringToFront();
                            userControl_BurningProgress.Visible = true;
                        }

                        break;
                    case STATE.STATE_RESTORE_DVD:
                        if (userControl_Restore != null)
                        {
                            userControl_Restore.BringToFront();
                            userControl_Restore.Visible = true;
                        }

                        break;
                    case STATE.STATE_RESTORE_EXTRACT:
                        if (userControl_ConfirmRestore != null)
                        {
                            userControl_ConfirmRestore.BringToFront();
                            userControl_ConfirmRestore.Visible = true;
                        }

                        break;
                    case STATE.STATE_SETTINGS:
                        if (userControl_Settings != null)
                        {
                            userControl_Settings.BringToFront();
                            userControl_Settings.Visible = true;
                        }

                        break;
                    case STATE.STATE_WINRE_FUNC:
                        if (userControl_TestUI != null)
                        {
                            userControl_TestUI.BringToFront();
                            userControl_TestUI.Visible = true;
                        }

                        break;
                }


                // This switch reads curState before it is overwritten below, so it hides the panel
                // of the state being left.
                switch (preState.curState)
                {

                    case STATE.STATE_BACKUP_DVD:
                        if (userControl_Backup != null)
                        {
                            userControl_Backup.Visible = false;
                        }
                        break;
                    case STATE.BACKUP_SELECT_ODD:
                        if (userControl_SelectODD != null)
                        {
                            userControl_SelectODD.Visible = false;
                        }

                        // Leaving drive selection for anything but burning turns AutoPlay back on,
                        // undoing the switch-off in ProcessSelectODD_Dlg; going on to burning
                        // keeps it off until ProcessBurnDiscFinish ends the burn.
                        if (newState != STATE.BURN_DISC_PROCESSING)
                        {
                            commonFuncs.SetAuToPlayEnable(true);//Add for StateMachine
                        }


                        break;
                    case STATE.BURN_DISC_PROCESSING:
                        // Leaving the burning state re-enables the labels that were disabled on
                        // entry.
                        label_Restore.Enabled = true;
                        label_Settings.Enabled = true;
                        label_Backup.Enabled = true;
                        if (userControl_BurningProgress != null)
                        {
                            userControl_BurningProgress.Visible = false;
                        }
                        break;
                    case STATE.STATE_RESTORE_DVD:
                        if (userControl_Restore != null)
                        {
                            userControl_Restore.Visible = false;
                        }
                        break;
                    case STATE.STATE_RESTORE_EXTRACT:
                        if (userControl_ConfirmRestore != null)
                        {
                            userControl_ConfirmRestore.Visible = false;
                        }
                        break;
                    case STATE.STATE_SETTINGS:
                        if (userControl_Settings != null)
                        {
                            userControl_Settings.Visible = false;
                        }
                        break;
                    case STATE.STATE_WINRE_FUNC:
                        if (userControl_TestUI != null)
                        {
                            userControl_TestUI.Visible = false;
                        }
                        break;
                }
                // Written last so both switches above see the old state.
                preState.curState = newState;
            }
        }

        #endregion


        #region AlririoUIEvent

        /// <summary>
        /// Each tick stops the timer first and restarts it only when the search fails, so ticks
        /// never pile up while a lookup and log run.
        /// </summary>
        private void timer_FindeRyMain_Tick(object sender, EventArgs e)
        {
            timer_FindeRyMain.Stop();

            PollingeRyMainCount++;

            // FindWindow the MainForm of eRecoveryMain
            eRyMainHwnd = eRyImport.FindWindow(null, "eRecovery Main");            
            // Once the handle is found the timer stays stopped, so the handle is looked up only
            // this once.
            if (eRyMainHwnd != 0)
            {
                commonFuncs.LogMessage("timer_FindeRyMain_Tick", "Get handle of eRy Main successfully");
                if (bBurnModeImme == true)
                {
                    // The message is posted, so it is handled after this tick returns, through
                    // WndProc and ProcessUISelfMsg into ProcessSelectODD_Dlg with LParam 0.
                    eRyImport.PostMessage(this.Handle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, 0);
                }
            }
            else
            {
                // The count is raised before this check, so ticks 1 to 1000 restart the timer and
                // the 1001st failure ends the search with the handle still 0.
                if (PollingeRyMainCount > 1000)
                {
                    return;
                }
                timer_FindeRyMain.Start();

            }
        }



        #region Help

        /// <summary>
        /// Close the Help file, then close the eRecovery main page.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while a burn runs; otherwise the help viewer, the kernel and the
            // AutorunX process are asked to close before the base handler runs.
            if (state_UI.curState == STATE.BURN_DISC_PROCESSING)
            {
                e.Cancel = true;
            }
            else
            {
                // The lock keeps the Exited handler from clearing the field between the null check
                // and the call; CloseMainWindow only asks the viewer to close and does not wait.
                lock (helpFileProcessLock)
                {
                    if (null != HelpProcess)
                    {
                        HelpProcess.CloseMainWindow();
                    }
                }


                // If the kernel window was never found, no close message is sent to it.
                if (eRyMainHwnd != 0)
                {
                    eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.WM_CLOSE, 0, 0);
                }

                // Program.CloseProcess is given the process name AutorunX.
                Program.CloseProcess("AutorunX");

            }
            // The base closing handler runs in both branches, with Cancel already set when a burn
            // is in progress.
            base.OnClosing(e);
        }

        /// <summary>
        /// Exited event of help file.
        /// </summary>
        private void helpFileProcess_Exited(object sender, System.EventArgs e)
        {
            // Runs when the help viewer exits and clears the field under the lock, so the next
            // Help click starts a new viewer.
            lock (helpFileProcessLock)
            {
                HelpProcess = null;
            }
        }

        /// <summary>
        /// Returns the name of the parent of the UI culture, or of the culture named by the
        /// LanguageOverride registry value when that value is present and valid.
        /// </summary>
        private String GetCultureString()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // If the key is missing, the current UI culture is used unchanged.
            RegistryKey m_RecoveryRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\Framework");
            if (null != m_RecoveryRegKey)
            {
                try
                {
                    // A value that is not a string or names an unknown culture throws inside the
                    // try, and the culture read before stays in use.
                    Object objLanguageOverride = m_RecoveryRegKey.GetValue("LanguageOverride", null);
                    if (null != objLanguageOverride)
                    {
                        String LanguageOverride = objLanguageOverride as String;
                        culture = new CultureInfo(LanguageOverride); /* overwrite new */
                    }
                }
                catch
                {
                }
                m_RecoveryRegKey.Close();
            }

            // For a culture whose parent is zh-Hans or zh-Hant, the returned name is taken from
            // the parent of zh-CN or zh-TW instead.
            String strCultureString = culture.Parent.Name;
            if (strCultureString == "zh-Hans")
            {
                culture = new CultureInfo("zh-CN");
            }
            else if (strCultureString == "zh-Hant")
            {
                culture = new CultureInfo("zh-TW");
            }

            // For a specific culture such as fr-FR this gives fr; a neutral culture has the
            // invariant culture as parent, whose name is empty, and label_Help_Click handles that.
            return culture.Parent.Name;
        }
        /// <summary>
        /// Brings an open help viewer forward, or otherwise picks a help file for the brand and
        /// language and opens it through the shell.
        /// </summary>
        private void label_Help_Click(object sender, EventArgs e)
        {
            // The label is disabled while this handler runs and enabled again at the end,
            // including after a logged exception.
            label_Help.Enabled = false;
            if (null != HelpProcess)
            {
                commonFuncs.LogMessage("Help Click", "Help Process is not null");
                IntPtr CurrentHelpWindow = IntPtr.Zero;
                // The viewer may exit meanwhile: helpFileProcess_Exited clears the field, and an
                // exited process has no window to read.
                lock (helpFileProcessLock)
                {
                    try { if (null != HelpProcess) CurrentHelpWindow = HelpProcess.MainWindowHandle; }
                    catch (InvalidOperationException) { }
                }
                int nCurrentHelpWindow = CurrentHelpWindow.ToInt32();
                // A zero handle, from a viewer that has no main window yet or has exited, skips
                // the restore and foreground calls.
                if (0 != nCurrentHelpWindow)
                {                    
                    int k = eRyImport.ShowWindow(CurrentHelpWindow, (int)SHOW_WINDOW_VALUE.SW_RESTORE);
                    commonFuncs.LogMessage("Help Click", "Show Windows return value: " + k.ToString());
                    eRyImport.SetForegroundWindow(CurrentHelpWindow);
                    commonFuncs.LogMessage("Help Click", "SetForegroundWindow return value: " + k.ToString());
                }
            }
            else
            {
                commonFuncs.LogMessage("Help Click", "Help Process is null");
                // The whole start-up runs under the lock so the Exited handler cannot clear
                // HelpProcess while it is being set and wired.
                try
                {
                    lock (helpFileProcessLock)
                    {
                        commonFuncs.LogMessage("Help Click", "Create Help Process");
                        //Generate help file name with current UI language
                        String strCultureString = GetCultureString();
                        // With an empty culture name, the application's current culture is used
                        // instead: its parent's name, or its own name when the parent's is empty.
                        if (strCultureString == "")
                        {
                            CultureInfo uiCulture = System.Windows.Forms.Application.CurrentCulture;
                            strCultureString = (uiCulture.Parent.Name == string.Empty ? uiCulture.Name : uiCulture.Parent.Name);
                        }

                        string helpFilePath = commonFuncs.GetInstallPath();
                        string helpFileName = "";
                        string strHelpFilePath = "";
                        // Each of the four brand values picks its own help folder; any other brand
                        // leaves the folder part empty so the files are looked for directly under
                        // the install path.
                        if (m_brandFn.GetBrandValue == PLATFORM_BRAND.PLATFORM_BRAND_TELMETIX)
                        {
                            strHelpFilePath = "\\HelpFile\\";
                        }
                        else if (m_brandFn.GetBrandValue == PLATFORM_BRAND.PLATFORM_BRAND_PELRAVO)
                        {
                            strHelpFilePath = "\\HelpFile_E\\";
                        }
                        else if (m_brandFn.GetBrandValue == PLATFORM_BRAND.PLATFORM_BRAND_GATE)
                        {
                            strHelpFilePath = "\\HelpFile_G\\";
                        }
                        else if (m_brandFn.GetBrandValue == PLATFORM_BRAND.PLATFORM_BRAND_TELMETIX_OL)
                        {
                            strHelpFilePath = "\\HelpFile_P\\";
                        }

                        // Example: with brand folder \HelpFile_G\ and culture de, the first
                        // candidate is the install path plus \HelpFile_G\ERECOVERY-de.CHM.
                        helpFileName = helpFilePath + strHelpFilePath + "ERECOVERY-" + strCultureString + ".CHM";
                        // Fallback order is the language file, then the brand folder's
                        // ERECOVERY.CHM, then the default HelpFile folder's ERECOVERY.CHM.
                        if (!System.IO.File.Exists(helpFileName))
                        {
                            helpFileName = helpFilePath + strHelpFilePath + "\\ERECOVERY.CHM";
                        }
                        if (!System.IO.File.Exists(helpFileName))
                        {
                            helpFileName = helpFilePath + "\\HelpFile" + "\\ERECOVERY.CHM";
                        }
                        
                        
                        commonFuncs.LogMessage("Help Click", "Help file path: " + helpFileName);
                        // If no candidate exists, only the path is logged and HelpProcess stays
                        // null.
                        if (System.IO.File.Exists(helpFileName))
                        {
                            commonFuncs.LogMessage("Help Click", "File exists: " + helpFileName);
                            //Create a help file process with ShellExecute
                            ProcessStartInfo startInfo = new ProcessStartInfo();
                            startInfo.WorkingDirectory = helpFilePath;
                            startInfo.FileName = helpFileName;

                            // With shell execution the CHM opens in its associated viewer;
                            // Process.Start can return null when no new process is started, which
                            // is logged.
                            HelpProcess = System.Diagnostics.Process.Start(startInfo);
                            if (null == HelpProcess)
                            {
                                commonFuncs.LogMessage("Help Click", "Create process failed");
                            }
                            else
                            {
                                // The handler is attached before EnableRaisingEvents is set, so an
                                // exit right after starting still clears the field.
                                HelpProcess.Exited += new System.EventHandler(helpFileProcess_Exited);
                                HelpProcess.EnableRaisingEvents = true;
                                // Waits up to three seconds for the viewer to become idle so its
                                // main window handle can be logged; exceptions from these calls
                                // reach the catch below.
                                HelpProcess.WaitForInputIdle(3000);
                                commonFuncs.LogMessage("Help Click", "Create process successfully, handle: " + HelpProcess.MainWindowHandle.ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    commonFuncs.LogMessage("Help Click", "Exception mssage: " + ex.Message);
                }
            }

            // Enabled again here for every path through the handler.
            label_Help.Enabled = true;
        }

        /// <summary>
        /// Only labels of inactive flows are underlined, keeping the bold style of the active one
        /// intact.
        /// </summary>
        private void label_Restore_MouseHover(object sender, EventArgs e)
        {
            if (!state_UI.bIsRestoreFlow())
            {
                AddUnderLineOnLabel(ref label_Restore);
            }
        }

        private void label_Restore_MouseLeave(object sender, EventArgs e)
        {
            if (!state_UI.bIsRestoreFlow())
            {
                RemoveUnderLineFromLabel(ref label_Restore);
            }
        }

        /// <summary>
        /// On the first click, builds the restore panel, optionally after the waiting dialog, and
        /// then switches to the restore state.
        /// </summary>
        private void label_Restore_Click(object sender, EventArgs e)
        {
            if (userControl_Restore == null)
            {
                // The waiting dialog is shown only while the kernel status is 0; once it has
                // closed successfully, later first-time builds skip it.
                if (nKernelStatus == 0)
                {
                    Dlg_Waiting dlg_Watting = new Dlg_Waiting(eRyMainHwnd, false, this);
                    dlg_Watting.ShowDialog();

                    // If the dialog did not close with bClose true, the handler stops with no
                    // panel built, so the next click asks again.
                    if (dlg_Watting.bClose == false)
                    {
                        //not close eRyMainHwnd
                        return;
                    }
                    nKernelStatus = 1;
                }

                // The restore panel receives both this form's handle and the kernel handle, which
                // is 0 if the kernel window was not found yet.
                userControl_Restore = new UserControl_Restore_NewStyle(this.Handle, eRyMainHwnd, m_brandFn);
                this.panel_Main.Controls.Add(userControl_Restore);
                userControl_Restore.Location = UC_Location;
            }
            SetFormByState(ref state_UI, STATE.STATE_RESTORE_DVD);
        }

        private void label_Settings_MouseHover(object sender, EventArgs e)
        {
            if (!state_UI.bIsSettingsFlow())
            {
                AddUnderLineOnLabel(ref label_Settings);
            }
        }

        private void label_Settings_MouseLeave(object sender, EventArgs e)
        {
            if (!state_UI.bIsSettingsFlow())
            {
                RemoveUnderLineFromLabel(ref label_Settings);
            }
        }

        /// <summary>
        /// Shows the settings panel, building it on the first click.
        /// </summary>
        private void label_Settings_Click(object sender, EventArgs e)
        {
            // Refresh control while tab switching
            if (userControl_Settings != null)
            {
                userControl_Settings.firstPage();
            }
            // A newly built control is shown as constructed, so firstPage is called only on a
            // control that already exists.
            if (userControl_Settings == null)
            {
                userControl_Settings = new PasswordCenter.PasswordCenterControl(m_brandFn);
                this.panel_Main.Controls.Add(userControl_Settings);
                userControl_Settings.Location = UC_Location;
            }
            SetFormByState(ref state_UI, STATE.STATE_SETTINGS);
        }

        private void label_Backup_MouseHover(object sender, EventArgs e)
        {
            if (!state_UI.bIsBackupFlow())
            {
                AddUnderLineOnLabel(ref label_Backup);
            }
        }

        private void label_Backup_MouseLeave(object sender, EventArgs e)
        {
            if (!state_UI.bIsBackupFlow())
            {
                RemoveUnderLineFromLabel(ref label_Backup);
            }
        }

        /// <summary>
        /// Shows the backup panel, building it first if the field is null.
        /// </summary>
        private void label_Backup_Click(object sender, EventArgs e)
        {
            // The panel normally exists from InitUIStyle; this branch builds it the same way if
            // not.
            if (userControl_Backup == null)
            {
                userControl_Backup = new UserControl_Backup_NewStyle(this.Handle, m_brandFn);
                this.panel_Main.Controls.Add(userControl_Backup);
                userControl_Backup.Location = UC_Location;
            }
            SetFormByState(ref state_UI, STATE.STATE_BACKUP_DVD);

        }

        /// <summary>
        /// The Help label has no active state, so it is underlined on hover without a guard.
        /// </summary>
        private void label_Help_MouseHover(object sender, EventArgs e)
        {
            AddUnderLineOnLabel(ref label_Help);
        }

        private void label_Help_MouseLeave(object sender, EventArgs e)
        {
            RemoveUnderLineFromLabel(ref label_Help);
        }


        #endregion

        #endregion


        /// <summary>
        /// Process message sent by eRecoveryMain
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            // Custom messages are handled first; every message, handled or not, is then passed to
            // the base class.
            switch (msg.Msg)
            {
                case (int)SYSCOMMAND.WM_USER_UISELF:
                    ProcessUISelfMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
                // On quit or destroy, Program.EnableNotificationCenter is called with true.
                case (int)SYSCOMMAND.WM_QUIT:
                case (int)SYSCOMMAND.WM_DESTROY:
                    Program.EnableNotificationCenter(true);
                    break;

                // Test messages use their own message code so they never enter the kernel's
                // WM_USER_UISELF routing.
                case (int)SYSCOMMAND.WM_USER_TEST: //For Test UI
                    ProcessTestMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;

            }
            // transfer message to base class.
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Shows a single dialog for a test code in WParam; other codes do nothing.
        /// </summary>
        private void ProcessTestMsg(int WParamValue, int LParamValue)
        {
            switch (WParamValue)  // Hi-Byte
            {
                // Both cases bring the form forward before opening a modal dialog so the dialog
                // appears above other windows.
                case 61300: // Waiting dialog
                    {
                        SetUITop();

                        Dlg_Waiting Dlg = new Dlg_Waiting(0, true, this);
                        Dlg.ShowDialog(this);
                        if (Dlg.bClose == false)
                        {
                            //not close eRyMainHwnd
                            return;
                        }
                        
                        break;
                    }

                // Shows the success dialog with sample values 1 and true.
                case 61301:
                    {
                        SetUITop();
                        Dlg_BurnSuccess dlg = new Dlg_BurnSuccess(1, true, m_brandFn);
                        dlg.ShowDialog(this);
                        break;
                    }
            }
        }

        /// <summary>
        /// Process eRecoveryMain sends the Self_message. 
        /// </summary>
        private void ProcessUISelfMsg(int WParamValue, int LParamValue)
        {
            // process UISelf_Message
            switch (WParamValue)  // Hi-Byte
            {
                // Sub-codes under 70000: 0 and 1 open drive selection, 2 and 3 open the progress
                // panel, 4 builds the restore-confirm panel, 5 shows backup and 6 shows restore;
                // any other LParam is ignored.
                case 70000:
                    //70000 & 0
                    switch (LParamValue) // Low-Byte
                    {
                        case 0:
                        case 1:
                            ProcessSelectODD_Dlg(LParamValue);   // for select ODD                            
                            break;

                        case 2:
                        case 3:
                            ProcessProgressBar_Dlg(LParamValue);   // for burn/backup progress
                            break;

                        case 4:
                            // A new confirm panel is built and added for each such message, and
                            // its LParam comes from the kernel or from a self-post.
                            userControl_ConfirmRestore = new UserControl_ConfirmRestore(this.Handle, bTestUI_Mode, m_brandFn);
                            userControl_ConfirmRestore.Location = UC_Location;
                            this.panel_Main.Controls.Add(userControl_ConfirmRestore);
                            SetFormByState(ref state_UI, STATE.STATE_RESTORE_EXTRACT);
                            break;
                        case 5:
                            ProcessBackup_Dlg();
                            break;
                        case 6:
                            ProcessRestore_Dlg();
                            break;
                    }
                    break;

                // LParam 0 marks a backup burn and any other value a restore burn.
                case 70001:  //Backup to DVD
                    ProcessBurnDiscFinish(LParamValue);
                    break;

                // Switches to the restore panel, and if that panel exists, tells it to continue
                // its process.
                case 70003:     //Two Disc Burnable , Backup 2/2, Backup to DVD 
                    SetFormByState(ref state_UI, STATE.STATE_RESTORE_DVD);

                    if (userControl_Restore != null)
                    {
                        userControl_Restore.ContinueRestoreProcess();
                    }
                    break;

                // Only brings the form to the front.
                case 70004:
                    SetUITop();
                    break;

            }

        }


        /// <summary>
        /// Same lazy build as the Restore click but without the waiting dialog, for when the kernel
        /// asks for the restore panel.
        /// </summary>
        private void ProcessRestore_Dlg()
        {
            if (userControl_Restore == null)
            {
                userControl_Restore = new UserControl_Restore_NewStyle(this.Handle, eRyMainHwnd, m_brandFn);
                userControl_Restore.Location = UC_Location;
                this.panel_Main.Controls.Add(userControl_Restore);
            }
            SetFormByState(ref state_UI, STATE.STATE_RESTORE_DVD);
        }

        /// <summary>
        /// Same lazy build as the Backup click, for when the kernel asks for the backup panel.
        /// </summary>
        private void ProcessBackup_Dlg()
        {
            if (userControl_Backup == null)
            {
                userControl_Backup = new UserControl_Backup_NewStyle(this.Handle, m_brandFn);
                userControl_Backup.Location = UC_Location;
                this.panel_Main.Controls.Add(userControl_Backup);
            }
            SetFormByState(ref state_UI, STATE.STATE_BACKUP_DVD);
        }

        /// <summary>
        /// GetBurnFailed Callback from UC_Progress
        /// </summary>
        private void ProcessBurnDiscFinish(int lParamValue)
        {
            // Both the progress panel and the drive-selection panel must exist, because their
            // error code, messages and drive type are read first. Then power settings are
            // restored, the kernel is told to reset its burn settings, and a dialog decides
            // between restarting a burn, burning the next disc, or returning to the kernel's main
            // UI.
            int nError = 0;
            string[] sErrorMsg;
            ODD_ABILITY enumODDType = 0;

            nError = userControl_BurningProgress.nErrorCode;
            sErrorMsg = userControl_BurningProgress.GetBurnErrorMsg;
            enumODDType = userControl_SelectODD.GetSelectedODDType();

            // Sets the screen-saver-active flag with the SPMODE_NONE value and calls
            // SetThreadExecutionState with ES_CONTINUOUS alone, which ends any display- or
            // system-required request this thread made.
            eRyImport.SystemParametersInfo((uint)SYSTEM_POWER_WAY.SPI_SETSCREENSAVEACTIVE, (uint)SYSTEM_POWER_STATUS.SPMODE_NONE, 0, 0);
            eRyImport.SetThreadExecutionState(eRyImport.EXECUTION_STATE.ES_CONTINUOUS);

            bool bIsBackupFunc;
            // Example: LParam 0 gives a backup, while 1 or any other value gives a restore.
            if (lParamValue == 0)
            {
                bIsBackupFunc = true;
            }
            else
            {
                bIsBackupFunc = false;
            }

            // SendMessage returns only after the kernel has handled the flag, so it is in place
            // before the posted messages that follow are processed.
            if (bIsBackupFunc)
            {
                eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.SET_BURN_FLAG_MAJOR, 0);
            }

            eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.SET_USE_FORMAT, 0);
            eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.SET_BURN_OPTICAL, 0);
            // A non-zero error code chooses a dialog by drive type: CD drives get Dlg_BurnErrorCD
            // and every other type gets Dlg_BurnError, with identical follow-up actions.
            if (nError != 0)
            {
                if (enumODDType == ODD_ABILITY.CD_BURNER ||
                    enumODDType == ODD_ABILITY.CD_ROM)
                {
                    SetUITop();
                    Dlg_BurnErrorCD dlg = new Dlg_BurnErrorCD(sErrorMsg, userControl_BurningProgress.GetBurnFailedBoolValue, m_brandFn);
                    dlg.SetErrorCodeValue(nError);
                    dlg.ShowDialog(this);
                    DialogResult dlgResult = dlg.DialogResult;
                    // Yes restarts the burn on the drive panel with the same backup or restore
                    // kind. Any other answer unmounts a backup's hidden partition, sends the engine
                    // back, reports 60013 with LParam 1 for backups, and posts DIALOG_CANCEL to this
                    // form through the 70000 path. It also turns AutoPlay back on.
                    if (dlgResult == DialogResult.Yes)
                    {
                        eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.SET_BURNING_RESTART, 0);
                        if (userControl_SelectODD != null)
                        {
                            userControl_SelectODD.StartBurning(bIsBackupFunc);
                        }
                    }
                    else
                    {
                        if (bIsBackupFunc == true)
                        {
                            eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.MOUNT_HIDE_PARTITION, 0);
                        }
                        eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.SET_UISELF_UP, 0);
                        if (bIsBackupFunc == true)
                        {
                            eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.SYSTEMINFO_MSG, 60013, 1);
                        }
                        eRyImport.PostMessage(this.Handle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, (int)FINISH_STATUS.DIALOG_CANCEL);
                        commonFuncs.SetAuToPlayEnable(true);//Add for StateMachine
                    }
                }
                else
                {
                    SetUITop();
                    Dlg_BurnError dlg = new Dlg_BurnError(sErrorMsg, userControl_BurningProgress.GetBurnFailedBoolValue, m_brandFn);
                    dlg.SetErrorCodeValue(nError);
                    dlg.ShowDialog(this);
                    DialogResult dlgResult = dlg.DialogResult;
                    // Mirrors the CD branch above: Yes restarts the burn, and any other answer
                    // unwinds the backup and returns the kernel to its main UI.
                    if (dlgResult == DialogResult.Yes)
                    {
                        eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.SET_BURNING_RESTART, 0);
                        if (userControl_SelectODD != null)
                        {
                            userControl_SelectODD.StartBurning(bIsBackupFunc);
                        }
                    }
                    else
                    {
                        if (bIsBackupFunc == true)
                        {
                            eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.MOUNT_HIDE_PARTITION, 0);
                        }
                        eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.SET_UISELF_UP, 0);
                        if (bIsBackupFunc == true)
                        {
                            eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.SYSTEMINFO_MSG, 60013, 1);
                        }
                        eRyImport.PostMessage(this.Handle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, (int)FINISH_STATUS.DIALOG_CANCEL);
                        commonFuncs.SetAuToPlayEnable(true);//Add for StateMachine
                    }
                }
            }
            else
            {

                IntPtr intptrLayer = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.BACKUP_HAS_TWOLAYER, 0);
                // A reply of 1 to BACKUP_HAS_TWOLAYER leads to the success dialog. Any other reply
                // leads to Dlg_DiscFinish, whose OK starts the next burn on the same drive panel.
                // The same variable then holds the BURNED_DISC_NUMBER reply passed to the dialog.
                if (intptrLayer.ToInt32() == 1)
                {
                    intptrLayer = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.BURNED_DISC_NUMBER, 0);
                    SetUITop();
                    // The disc count from BURNED_DISC_NUMBER is shown in the success dialog
                    // together with the backup or restore kind.
                    Dlg_BurnSuccess dlg = new Dlg_BurnSuccess(intptrLayer.ToInt32(), bIsBackupFunc, m_brandFn);
                    dlg.ShowDialog(this);
                    if (bIsBackupFunc == true)
                    {
                        eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.MOUNT_HIDE_PARTITION, 0);
                    }
                    eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.SET_UISELF_UP, 0);
                    if (bIsBackupFunc == true)
                    {
                        // A completed backup reports 60013 with LParam 0, while the cancel and
                        // error paths report it with LParam 1.
                        eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.SYSTEMINFO_MSG, 60013, 0);
                        // After a successful backup, the backup panel's tip icon is hidden.
                        userControl_Backup.tipIconVisibleValue = false;
                    }
                    commonFuncs.SetAuToPlayEnable(true);//Add for StateMachine                   
                    eRyImport.PostMessage(this.Handle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, (int)FINISH_STATUS.DIALOG_CANCEL);

                }
                else
                {
                    // The disc count goes to Dlg_DiscFinish together with the backup or restore
                    // wizard kind chosen below.
                    IntPtr intptrTwoDisc = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.BURNED_DISC_NUMBER, 0);
                    SetUITop();
                    Dlg_DiscFinish dlg;
                    if (bIsBackupFunc)
                    {
                        dlg = new Dlg_DiscFinish(intptrTwoDisc.ToInt32(), BURN_FUNC_ENUM.BACKUP_WIZARD_START, m_brandFn);
                    }
                    else
                    {
                        dlg = new Dlg_DiscFinish(intptrTwoDisc.ToInt32(), BURN_FUNC_ENUM.RESTORE_WIZARD_START, m_brandFn);
                    }
                    dlg.ShowDialog(this);
                    // Only OK continues burning; any other result takes the same unwind path as a
                    // cancelled error dialog.
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        if (userControl_SelectODD != null)
                        {
                            userControl_SelectODD.StartBurning(bIsBackupFunc);
                        }

                    }
                    else
                    {
                        if (bIsBackupFunc == true)
                        {
                            eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.MOUNT_HIDE_PARTITION, 0);
                        }
                        eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.SET_UISELF_UP, 0);
                        if (bIsBackupFunc == true)
                        {
                            eRyImport.PostMessage(eRyMainHwnd, (uint)SYSCOMMAND.SYSTEMINFO_MSG, 60013, 1);
                        }
                        eRyImport.PostMessage(this.Handle.ToInt32(), (int)SYSCOMMAND.WM_USER_UISELF, 70000, (int)FINISH_STATUS.DIALOG_CANCEL);
                        commonFuncs.SetAuToPlayEnable(true);//Add for StateMachine
                    }
                }
            }
        }

        private void ProcessProgressBar_Dlg(int LParamValue)
        {
            // isBackup is true only when LParam equals BACKUP_2_PROGRESSBAR; any other sub-code
            // builds a restore progress panel.
            bool isBackup = true;
            if (LParamValue != (int)FINISH_STATUS.BACKUP_2_PROGRESSBAR)
            {
                isBackup = false;
            }

            IntPtr intptrLayerValue = IntPtr.Zero;
            // The kernel is asked synchronously for the burned disc count before the panel is set
            // up.
            intptrLayerValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (uint)BURN_INFO_CODE.BURNED_DISC_NUMBER, 0);

            if (userControl_BurningProgress != null)
            {
                // The BURNED_DISC_NUMBER reply is passed on plus one, so a reply of 1 becomes 2.
                // An existing progress panel is reinitialised rather than replaced, keeping the
                // single instance that ProcessBurnDiscFinish reads from.
                userControl_BurningProgress.SetInitialStatus(eRyMainHwnd, this.Handle, true, isBackup, intptrLayerValue.ToInt32() + 1, bTestUI_Mode, m_brandFn);
            }
            else
            {
                userControl_BurningProgress = new UserControl_BurningProgress(eRyMainHwnd, this.Handle, true, isBackup, intptrLayerValue.ToInt32() + 1, bTestUI_Mode, m_brandFn);
            }

            // Runs for both a new and a reinitialised panel, placing it and making sure it is in
            // panel_Main.
            userControl_BurningProgress.Location = UC_Location;
            this.panel_Main.Controls.Add(userControl_BurningProgress);
            // Entering the burning state disables the side labels and makes FormClosing refuse to
            // close the window.
            SetFormByState(ref state_UI, STATE.BURN_DISC_PROCESSING);
        }

        /// <summary>
        /// Brings the form to the front so the modal dialogs that follow are not hidden behind
        /// other windows.
        /// </summary>
        public void SetUITop()
        {
            // Restores a minimized window first, since the modal dialogs are owned by this form.
            this.WindowState = FormWindowState.Normal;
            // TopMost is turned on only briefly to lift the window above others and turned off
            // again so it does not stay on top.
            this.TopMost = true;
            this.Activate();
            this.Show();
            this.TopMost = false;
        }

        /// <summary>
        /// Asks the kernel whether AC power is present and warns when the reply is 0; the warning
        /// is informational and the calling flow continues either way.
        /// </summary>
        private void CheckACPower()
        {
            IntPtr intptrAC = IntPtr.Zero;
            // Any non-zero reply counts as AC power and shows nothing.
            intptrAC = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.SYSTEMINFO_MSG, (uint)BURN_INFO_CODE.QUERY_AC_POWER, 0);
            eRYMessageBox dlg = new eRYMessageBox(m_brandFn);

            if (intptrAC.ToInt32() == 0)
            {
                String Title = MyTextResource.Notice;
                String msg = MyTextResource.AC_Warning;
                dlg.ShowMessage(msg, Title, MESSAGEBOX_ICON.MB_ICON_EXCLAMATION, MESSAGEBOX_BUTTON.MB_OK);
            }
        }

        /// <summary>
        /// Tells whether the design size, scaled by the given DPI, fits the primary screen minus
        /// the taskbar height.
        /// </summary>
        public Boolean CheckResolutionSupported(int currentOSDPI)
        {
            RECT rectTaskbar;
            // The taskbar is found by its window class and its rectangle decides how much height
            // it takes.
            int taskbarHwnd = eRyImport.FindWindow("Shell_TrayWnd", "");
            eRyImport.GetWindowRect(taskbarHwnd, out rectTaskbar);
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            int nTaskbarHeight = rectTaskbar.right - rectTaskbar.left > rectTaskbar.bottom - rectTaskbar.top ? rectTaskbar.bottom - rectTaskbar.top : 0;
            int nScreenWidth = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
            // Example: a 1366 by 768 screen with a 40-pixel bottom taskbar leaves 728 pixels of
            // height.
            int nScreenHeight = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - nTaskbarHeight;
            // Called from the constructor before FormMaxWidth and FormMaxHeight are rescaled, so
            // these start from 776 and 492 and divide as integers: at 120 DPI the window is 970 by
            // 615, and at 144 DPI it is 1164 by 738.
            int nWindowWidth = FormMaxWidth * currentOSDPI / 96;
            int nWindowHeight = FormMaxHeight * currentOSDPI / 96;

            // With the 728-pixel example above, 120 DPI fits and returns true, while 144 DPI fails
            // because 738 is more than 728.
            if (nWindowWidth > nScreenWidth || nWindowHeight > nScreenHeight)
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Prepares and shows the drive-selection panel. Backup first checks the kernel state and
        /// the restore disc status, and restore checks the result of the waiting dialog. Then the
        /// kernel opens the matching wizard, AC power is checked, partition and reminder values are
        /// queried, AutoPlay is switched off and a new drive panel is built with those values.
        /// </summary>
        private void ProcessSelectODD_Dlg(int LParamValue)
        {
            // bBackup stays true only when LParam equals BACKUP_2_SELECT_ODD; every other sub-code
            // is handled as a restore.
            bool bBackup = true;
            // One message box object serves every notice this method can show.
            eRYMessageBox dlg = new eRYMessageBox(m_brandFn);
            if (LParamValue != (int)FINISH_STATUS.BACKUP_2_SELECT_ODD)
            {
                bBackup = false;
            }

            // The form is brought forward before any waiting dialog or notice appears.
            SetUITop();

            if (bBackup)
            {
                // For a backup, the waiting dialog is shown only while the kernel status is still
                // 0.
                if (nKernelStatus == 0)
                {
                    Dlg_Waiting dlg_Watting = new Dlg_Waiting(eRyMainHwnd, bBackup, this);
                    dlg_Watting.ShowDialog();

                    if (dlg_Watting.bClose == false)
                    {
                        //not close eRyMainHwnd
                        return;
                    }
                    nKernelStatus = 1;
                }
                // A reply of 0 to CHECK_DISC_STATUS shows the hidden-partition notice and stops
                // before any wizard is opened or AutoPlay is changed.
                IntPtr intptrHadResDisc = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.SYSTEMINFO_MSG, (int)CHECK_RESTORE_DISC_STATUS.CHECK_DISC_STATUS, IntPtr.Zero);
                if (intptrHadResDisc.ToInt32() == 0)
                {
                    String Title = MyTextResource.Notice;
                    String msg = MyTextResource.Hidden_Part_Invalid_Backup;
                    dlg.ShowMessage(msg, Title, MESSAGEBOX_ICON.MB_ICON_EXCLAMATION, MESSAGEBOX_BUTTON.MB_OK);
                    return;
                }
            }
            else
            {
                // Restore
                Dlg_Waiting dlg_Watting = new Dlg_Waiting(eRyMainHwnd, bBackup, this);
                // For a restore, the waiting dialog is shown on every request, and its nSWCDStatus
                // is read right after it closes.
                dlg_Watting.ShowDialog();

                if (dlg_Watting.bClose == false)
                {
                    //not close eRyMainHwnd
                    return;
                }
                nKernelStatus = 1;

                // SWCD_MISSING only informs and stops; SWCD_IMPMPLETED asks OK or Cancel and stops
                // on Cancel; any other status continues.
                int retValue = dlg_Watting.nSWCDStatus;
                switch (retValue)
                {
                    case (int)ENUM.SWCD_STATUS.SWCD_MISSING:
                        dlg.ShowMessage(MyTextResource.SWCD_Missing, MyTextResource.Notice, MESSAGEBOX_ICON.MB_ICON_INFORMATION, MESSAGEBOX_BUTTON.MB_OK);
                        return;
                    case (int)ENUM.SWCD_STATUS.SWCD_IMPMPLETED:
                        {
                            MESSAGE_DIALOG_RESULT nRet = (MESSAGE_DIALOG_RESULT)dlg.ShowMessage(MyTextResource.SWCD_Impmpleted, MyTextResource.Notice, MESSAGEBOX_ICON.MB_ICON_INFORMATION, MESSAGEBOX_BUTTON.MB_OKCANCEL);
                            if (nRet == MESSAGE_DIALOG_RESULT.MB_OUT_CANCEL)
                            {
                                return;
                            }
                            break;
                        }
                }
            }

            // Backup opens the burning wizard with LParam 1, and restore opens the restore wizard
            // with LParam 0; both calls wait for the kernel to handle them.
            if (bBackup)
            {
                eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.OPEN_BURNING_WIZARD, 1);
            }
            else
            {
                eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (int)BURN_INFO_CODE.OPEN_RESTORE_WIZARD, 0);
            }
            // Runs after the wizard is open and before the partition queries; a warning here does
            // not stop the flow.
            CheckACPower();
            //step  9:Get the attribute info what will use to construct Select_ODD

            IntPtr pRValue = IntPtr.Zero;
            int nPR = 0, nBackupDVD_Remind = 0, nRestoreDVD_Remind = 0;
            int nHidePartPR = 0, nHidePartBackupDVD_Remind = 0, nHidePartRestoreDVD_Remind = 0;
            bool bHidePart = false;
            int nHidePartInfo1 = 0;
            int nHidePartInfo2 = 0;

            // The three base queries use LParam 0; the hidden-partition variants below repeat them
            // with LParam 2.
            pRValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (uint)BURN_INFO_CODE.GET_PARTITION_NUMBER, 0);
            nPR = pRValue.ToInt32();

            pRValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (uint)BURN_INFO_CODE.BACKUP_DVD_REMIND_TIMES, 0);
            nBackupDVD_Remind = pRValue.ToInt32();
            
            pRValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (uint)BURN_INFO_CODE.RESTORE_DVD_REMIND_TIMES, 0);
            nRestoreDVD_Remind = pRValue.ToInt32();

            // Hidden-partition values are queried only for a backup, so restore always uses the
            // shorter panel constructor.
            if (bBackup)
            {
                pRValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.SYSTEMINFO_MSG, (uint)BURN_INFO_CODE.CHECK_EFI_PARTITION, 0);
                int nHasHidePart = pRValue.ToInt32();
                // Only an exact reply of 1 to CHECK_EFI_PARTITION enables the hidden-partition
                // values; any other reply leaves them at 0.
                if (nHasHidePart == 1)
                {
                    pRValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (uint)BURN_INFO_CODE.GET_PARTITION_NUMBER, 2);
                    nHidePartPR = pRValue.ToInt32();
                    pRValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (uint)BURN_INFO_CODE.BACKUP_DVD_REMIND_TIMES, 2);
                    nHidePartBackupDVD_Remind = pRValue.ToInt32();
                    pRValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.BURN_MSG, (uint)BURN_INFO_CODE.RESTORE_DVD_REMIND_TIMES, 2);
                    nHidePartRestoreDVD_Remind = pRValue.ToInt32();
                    bHidePart = true;
                    // The two GET_HIDE_PARTITION replies, with LParam 1 and 2, are passed to the
                    // panel as nHidePartInfo1 and nHidePartInfo2.
                    pRValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.SYSTEMINFO_MSG, (uint)BURN_INFO_CODE.GET_HIDE_PARTITION, 1);
                    nHidePartInfo1 = pRValue.ToInt32();
                    pRValue = eRyImport.SendMessage(eRyMainHwnd, (uint)SYSCOMMAND.SYSTEMINFO_MSG, (uint)BURN_INFO_CODE.GET_HIDE_PARTITION, 2);
                    nHidePartInfo2 = pRValue.ToInt32();
                }
            }

            // AutoPlay stays off until SetFormByState leaves drive selection for anything but
            // burning, or until ProcessBurnDiscFinish finishes a burn.
            commonFuncs.SetAuToPlayEnable(false);

            // The drive panel of an earlier run is built with that run's values: it is removed
            // from the container and replaced.
            if (userControl_SelectODD != null)
                userControl_SelectODD.Dispose();

            //step  10: Call Select_ODD Dialog with parameters what we have got.
            if (bHidePart == true && bBackup != false)
            {
                // The longer constructor adds the hidden-partition counts, bHidePart and the two
                // hidden-partition replies to the base values.
                userControl_SelectODD = new UserControl_SelectODD(eRyMainHwnd, this.Handle, bBackup, nPR, nBackupDVD_Remind, nRestoreDVD_Remind, nHidePartPR, nHidePartBackupDVD_Remind, nHidePartRestoreDVD_Remind, m_brandFn, bHidePart, nHidePartInfo1, nHidePartInfo2);
            }
            else
            {
                // Shorter constructor order: backup flag, partition number, backup reminder times
                // and restore reminder times.
                userControl_SelectODD = new UserControl_SelectODD(eRyMainHwnd, this.Handle, bBackup, nPR, nBackupDVD_Remind, nRestoreDVD_Remind, m_brandFn);
            }
            // The new panel is placed and added before the state switch shows it.
            userControl_SelectODD.Location = UC_Location;
            this.panel_Main.Controls.Add(userControl_SelectODD);
            SetFormByState(ref state_UI, STATE.BACKUP_SELECT_ODD);
        }

        /// <summary>
        /// Each click shows the next screen of a fixed sequence of panels and dialogs built with
        /// sample values, then advances the counter.
        /// </summary>
        private void label_TestUIMode_Click(object sender, EventArgs e)
        {
            // IsTestUI returns true, so every click runs the numbered sequence.
            if (IsTestUI())
            {
                // The flag is cleared before anything is built, so every test panel and dialog
                // here receives false for test mode.
                bTestUI_Mode = false;
                // Four sample error lines passed to the burn-error dialogs of cases 7 to 10.
                string[] strMsg = { "Test error 1", "Test error 2", "Test error 3", "Test error 4" };

                // Cases 1 to 6 and 18 build panels held only in local variables, separate from the
                // fields used by the live flows; cases 7 to 17 open modal dialogs.
                switch (nTestUICount)
                {
                    case 1:         //Backup Progress(SilentBurn)
                        {
                            // Sample progress panel for a backup with a disc value of 10; case 2
                            // uses a restore with 100.
                            UserControl_BurningProgress userControl_BurningProgress1 = new UserControl_BurningProgress(eRyMainHwnd, this.Handle, true, true, 10, bTestUI_Mode, m_brandFn);
                            userControl_BurningProgress1.Location = UC_Location;
                            this.panel_Main.Controls.Add(userControl_BurningProgress1);
                            SetFormByState(ref state_UI, STATE.BURN_DISC_PROCESSING);


                            break;
                        }

                    case 2:         //Restore Progress(SilentBurn)
                        {
                            UserControl_BurningProgress userControl_BurningProgress2 = new UserControl_BurningProgress(eRyMainHwnd, this.Handle, true, false, 100, bTestUI_Mode, m_brandFn);
                            userControl_BurningProgress2.Location = UC_Location;
                            this.panel_Main.Controls.Add(userControl_BurningProgress2);
                            SetFormByState(ref state_UI, STATE.BURN_DISC_PROCESSING);

                            userControl_BurningProgress2.BringToFront();
                            break;
                        }

                    case 3:         //Confirm Restore (100% Restore)
                        {
                            UserControl_ConfirmRestore userControl_TestConfirmRestore = new UserControl_ConfirmRestore(this.Handle, bTestUI_Mode, m_brandFn);
                            userControl_TestConfirmRestore.Location = UC_Location;
                            this.panel_Main.Controls.Add(userControl_TestConfirmRestore);
                            SetFormByState(ref state_UI, STATE.STATE_RESTORE_EXTRACT);
                            userControl_TestConfirmRestore.BringToFront();
                            break;
                        }

                    case 4:         //Restore 
                        {
                            UserControl_Restore_NewStyle userControl_Restore = new UserControl_Restore_NewStyle(this.Handle, eRyMainHwnd, m_brandFn);
                            userControl_Restore.Location = UC_Location;
                            this.panel_Main.Controls.Add(userControl_Restore);
                            SetFormByState(ref state_UI, STATE.STATE_RESTORE_DVD);
                            userControl_Restore.BringToFront();
                            break;
                        }
                    case 5:         //Select ODD   (Backup)
                        {
                            // In the order of the shorter drive-panel constructor: backup,
                            // partition number 20, backup reminder 15 and restore reminder 15288.
                            UserControl_SelectODD userControl_TestSelectODD = new UserControl_SelectODD(eRyMainHwnd, this.Handle, true, 20, 15, 15288, m_brandFn);
                            userControl_TestSelectODD.Location = UC_Location;
                            this.panel_Main.Controls.Add(userControl_TestSelectODD);
                            SetFormByState(ref state_UI, STATE.BACKUP_SELECT_ODD);
                            userControl_TestSelectODD.BringToFront();
                            break;
                        }
                    case 6:         //Select ODD   (Restore)
                        {
                            UserControl_SelectODD userControl_TestSelectODD = new UserControl_SelectODD(eRyMainHwnd, this.Handle, false, 120, 18, 115288, m_brandFn);
                            userControl_TestSelectODD.Location = UC_Location;
                            this.panel_Main.Controls.Add(userControl_TestSelectODD);
                            SetFormByState(ref state_UI, STATE.BACKUP_SELECT_ODD);
                            userControl_TestSelectODD.BringToFront();
                            break;
                        }
                    // Cases 7 to 10 show the DVD and CD error dialogs for backup (true) and
                    // restore (false) with fixed sample error codes.
                    case 7:         //Burn Failed (DVD)
                        {
                            //GetBurnFailed
                            Dlg_BurnError dlg;
                            dlg = new Dlg_BurnError(strMsg, true, m_brandFn);
                            dlg.SetErrorCodeValue(37905);
                            dlg.ShowDialog(this);
                            break;
                        }
                    case 8:         //Burn Failed (DVD) for restore
                        {
                            //GetBurnFailed
                            Dlg_BurnError dlg;
                            dlg = new Dlg_BurnError(strMsg, false, m_brandFn);
                            dlg.SetErrorCodeValue(37905);
                            dlg.ShowDialog(this);
                            break;
                        }
                    // The CD error dialog cases use the same sample messages as the DVD ones with
                    // their own codes.
                    case 9:         //Burn Failed (CD)
                        {
                            //GetBurnFailed
                            Dlg_BurnErrorCD dlg;
                            dlg = new Dlg_BurnErrorCD(strMsg, true, m_brandFn);
                            dlg.SetErrorCodeValue(37125);
                            dlg.ShowDialog(this);
                            break;
                        }
                    case 10:        //Burn Failed (CD)for restore
                        {
                            //GetBurnFailed
                            Dlg_BurnErrorCD dlg;
                            dlg = new Dlg_BurnErrorCD(strMsg, false, m_brandFn);
                            dlg.SetErrorCodeValue(37126);
                            dlg.ShowDialog(this);
                            break;
                        }

                    // Cases 11 to 14 show the success and disc-finish dialogs with disc numbers 1
                    // and 2 for backup and restore.
                    case 11:        //Burn Success
                        {
                            //Burn Success
                            Dlg_BurnSuccess dlg = new Dlg_BurnSuccess(1, true, m_brandFn);
                            dlg.ShowDialog(this);
                            break;
                        }
                    case 12:        //Burn Success for restore
                        {
                            //Burn Success
                            Dlg_BurnSuccess dlg = new Dlg_BurnSuccess(2, false, m_brandFn);
                            dlg.ShowDialog(this);
                            break;
                        }
                    case 13:        //Burn Finish
                        {
                            //Burn Finish
                            Dlg_DiscFinish dlg = new Dlg_DiscFinish(1, BURN_FUNC_ENUM.BACKUP_WIZARD_START, m_brandFn);
                            dlg.ShowDialog(this);
                            break;
                        }
                    case 14:        //Burn Finish for restore
                        {
                            //Burn Finish
                            Dlg_DiscFinish dlg = new Dlg_DiscFinish(2, BURN_FUNC_ENUM.RESTORE_WIZARD_START, m_brandFn);
                            dlg.ShowDialog(this);
                            break;
                        }

                    // Cases 15 to 17 show the confirm-restore, select-OS and partition-info
                    // dialogs; only case 15 opens its dialog without this form as owner.
                    case 15:       //Confirm Restore Patition
                        {
                            //Confirm Restore Patition
                            Dlg_ConfirmRestore dlg = new Dlg_ConfirmRestore(m_brandFn);
                            dlg.ShowDialog();

                            break;
                        }

                    case 16:        //Dual load Dialog          ---busy
                        {
                            //Dual load Dialog          ---busy
                            Dlg_DualLoadSelectOS dlg = new Dlg_DualLoadSelectOS(eRyMainHwnd, 1, 2, m_brandFn);
                            dlg.ShowDialog(this);

                            break;
                        }
                    case 17:        //Restore partition info dialog
                        {
                            Dlg_RestorePartitionInfo dlg = new Dlg_RestorePartitionInfo(eRyMainHwnd, m_brandFn);
                            dlg.ShowDialog(this);
                            break;
                        }
                    case 18:    //Select Disc for two disc   (Backup)
                        {
                            // In the order of the longer constructor: partition number 100,
                            // reminders 89 and 5000, hidden-partition values 300, 400 and 6000,
                            // bHidePart true, and hidden-partition replies 1 and 2.
                            UserControl_SelectODD userControl_TestSelectODD = new UserControl_SelectODD(eRyMainHwnd, this.Handle, true, 100, 89, 5000, 300, 400, 6000, m_brandFn, true, 1, 2);
                            userControl_TestSelectODD.Location = UC_Location;
                            this.panel_Main.Controls.Add(userControl_TestSelectODD);
                            SetFormByState(ref state_UI, STATE.BACKUP_SELECT_ODD);
                            userControl_TestSelectODD.BringToFront();
                        }
                        break;

                    // Any counter value above 18 reaches this message.
                    default:
                        MessageBox.Show("Test finish!");
                        break;


                }

                // The counter keeps rising, so every click after the 18th shows the finish
                // message.
                nTestUICount++;
            }
            else
            {
                if (userControl_TestUI == null)
                {
                    userControl_TestUI = new UserControl_TestUI(this.Handle, m_brandFn, eRyMainHwnd);
                    this.panel_Main.Controls.Add(userControl_TestUI);
                    userControl_TestUI.Location = UC_Location;
                }
                SetFormByState(ref state_UI, STATE.STATE_WINRE_FUNC);
            }
        }

        /// <summary>
        /// Returns true unconditionally, which makes the label click run the numbered test
        /// sequence.
        /// </summary>
        private Boolean IsTestUI()
        {
            return true;
        }
        /// <summary>
        /// To confirm that the window size can not be larger the Max size by user's resolution.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // When the width goes past the limit, both dimensions are reset to the design size
            // scaled by DPIValue, the same formula that sets FormMaxWidth in the constructor; at a
            // DPIValue of 120 this gives 970 by 615.
            if (this.Width > FormMaxWidth)
            {
                // Size changes raised while InitializeComponent applies resources happen before
                // m_brandFn is set, so the guard skips resizing then.
                if (m_brandFn != null)
                {
                    this.Width = 776 * m_brandFn.DPIValue / 96;
                    this.Height = 492 * m_brandFn.DPIValue / 96;
                }
            }
        }

        #region Get/Set
        /// <summary>
        /// Exposes the kernel window handle, which is 0 until the polling timer has found it.
        /// </summary>
        public int eRyMainHwndValue
        {
            get
            {
                return eRyMainHwnd;
            }
        }
        #endregion

       
    }
}
