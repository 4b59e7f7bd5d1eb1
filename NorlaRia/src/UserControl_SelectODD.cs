namespace NorlaRia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using AlririoLib;
    using AlririoLib.ENUM;
    using AlririoLib.Brand_Class;
    using AlririoLib.TextResource;
    using PasswordCenter;

    /// <summary>
    /// Drive-selection page of a factory-default (backup) or drivers and applications disc set.
    /// It gets the drive list from the engine, checks the disc in the chosen drive and starts the
    /// burn; MainForm then shows the progress page.
    /// </summary>
    public class UserControl_SelectODD : UserControl
    {
        private const int WM_COPYDATA = 0x004A;
        private const int WM_ERY_KERNEL_REPLY_DATA = 1525;      // SYSTEMINFO_MODULE_MSG, WM_COPYDATA wParam
        private const int KERNEL_APICODE_GET_ODDINFO = 60002;
        private const int KERNEL_APICODE_REGISTERHANDLE = 60003;
        private const int KERNEL_APICODE_SET_BURN_WARNING = 60013;
        private const int BURN_APICODE_APPLICATION_START = 60203;
        private const int BURN_APICODE_FACTORY_START = 60204;
        private const int BURN_APICODE_DRIVEID = 60205;
        private const int BURN_APICODE_SET_VERIFY = 60206;
        private const int BURN_APICODE_DISCINFO = 60209;
        private const int BURN_APICODE_CLEAR = 60212;
        private const int BURN_APICODE_MOUNT_CONTROL = 60215;
        private const int DISC_READY = 4;
        private const int MOUNT = 1;
        private const int UNMOUNT = 0;
        private const int BURN_WARNING_CANCELLED = 1;
        private const int BURN_PREPARE_DATA = 1;
        private const int BURN_START = 2;
        private const int VERIFY_YES = 1;
        private const int CHILD_WINDOW_TYPE_UI_STEP = 70000;

        private IContainer components;
        private Label label_Title;
        private Label label_Desp;
        private Label label_DiscNeed;
        private Label label_HidePart;
        private Label label_ODD;
        private ComboBox comboBox_ODD;
        private CheckBox checkBox_Verify;
        private Label label_Status;
        private Button Btn_Burn;
        private Button Btn_Cancel;
        private Timer timer_ReCheckDisc;

        private int m_KernelHandle;
        private IntPtr m_MainUIHandle;
        private bool m_bBackup;
        private CBrandBase m_BrandFn;
        private int nPR, nBackupDVD_Remind, nRestoreDVD_Remind;
        private int nHidePartPR, nHidePartBackupDVD_Remind, nHidePartRestoreDVD_Remind;
        private bool m_bHidePart;
        private int nHidePartInfo1, nHidePartInfo2;
        // Drive ids and abilities in the order of comboBox_ODD's items.
        private List<int> m_ODDIdList = new List<int>();
        private List<ODD_ABILITY> m_ODDAbilityList = new List<ODD_ABILITY>();
        // Set once the first disc of the set went to burning; a later StartBurning (retry or next
        // disc) comes from MainForm while the progress page is shown.
        private bool m_bBurnStarted = false;
        private bool m_bBurnBackup = true;
        // The engine may answer one disc check twice; only the first answer is acted on.
        private bool m_bDiscChecking = false;

        public UserControl_SelectODD(int eRyMainHwnd, IntPtr mainUIHandle, bool bBackup, int nPR, int nBackupDVD_Remind, int nRestoreDVD_Remind, CBrandBase brandFn)
            : this(eRyMainHwnd, mainUIHandle, bBackup, nPR, nBackupDVD_Remind, nRestoreDVD_Remind, 0, 0, 0, brandFn, false, 0, 0)
        {
        }

        /// <summary>
        /// The extended form carries the hidden partition's figures of a backup; bHidePart shows
        /// its disc count too.
        /// </summary>
        public UserControl_SelectODD(int eRyMainHwnd, IntPtr mainUIHandle, bool bBackup, int nPR, int nBackupDVD_Remind, int nRestoreDVD_Remind,
            int nHidePartPR, int nHidePartBackupDVD_Remind, int nHidePartRestoreDVD_Remind, CBrandBase brandFn, bool bHidePart, int nHidePartInfo1, int nHidePartInfo2)
        {
            Graphics g = this.CreateGraphics();
            brandFn.OS_DPIValue = (int)g.DpiX;
            bool resolutionSupport = CheckResolutionSupported(brandFn.OS_DPIValue);
            this.AutoScaleMode = resolutionSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            InitializeComponent();
            // InitializeComponent sets Dpi scaling; the choice of the resolution check is applied again.
            this.AutoScaleMode = resolutionSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            g.Dispose();

            m_KernelHandle = eRyMainHwnd;
            m_MainUIHandle = mainUIHandle;
            m_bBackup = bBackup;
            m_bBurnBackup = bBackup;
            m_BrandFn = brandFn;
            this.nPR = nPR;
            this.nBackupDVD_Remind = nBackupDVD_Remind;
            this.nRestoreDVD_Remind = nRestoreDVD_Remind;
            this.nHidePartPR = nHidePartPR;
            this.nHidePartBackupDVD_Remind = nHidePartBackupDVD_Remind;
            this.nHidePartRestoreDVD_Remind = nHidePartRestoreDVD_Remind;
            m_bHidePart = bHidePart;
            this.nHidePartInfo1 = nHidePartInfo1;
            this.nHidePartInfo2 = nHidePartInfo2;
            SetUIStyle();

            // The engine posts its replies to the window registered last (MainForm has opened the
            // burn kind before). The drive list comes back as WM_COPYDATA with wParam 1525.
            eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.SYSTEMINFO_MSG, KERNEL_APICODE_REGISTERHANDLE, this.Handle.ToInt32());
            eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.SYSTEMINFO_MSG, KERNEL_APICODE_GET_ODDINFO, 0);
        }

        private void SetUIStyle()
        {
            label_Title.ForeColor = m_BrandFn.m_colorBrand;
            label_DiscNeed.Text = label_DiscNeed.Text.Replace("%s", GetDiscNeedText(nBackupDVD_Remind));
            label_HidePart.Text = label_HidePart.Text.Replace("%s", GetDiscNeedText(nHidePartBackupDVD_Remind));
            label_HidePart.Visible = m_bHidePart;
            Btn_Burn.Enabled = false;

            label_Title.Font = CommonFuncs.ChangeFontSize(label_Title.Font, m_BrandFn.fOS_DPIRateValue);
            label_Desp.Font = CommonFuncs.ChangeFontSize(label_Desp.Font, m_BrandFn.fOS_DPIRateValue);
            label_DiscNeed.Font = label_HidePart.Font = label_ODD.Font = label_Status.Font = CommonFuncs.ChangeFontSize(label_DiscNeed.Font, m_BrandFn.fOS_DPIRateValue);
            checkBox_Verify.Font = CommonFuncs.ChangeFontSize(checkBox_Verify.Font, m_BrandFn.fOS_DPIRateValue);
            Btn_Burn.Font = Btn_Cancel.Font = CommonFuncs.ChangeFontSize(Btn_Burn.Font, m_BrandFn.fOS_DPIRateValue);
        }

        /// <summary>
        /// The engine's disc count; when the DVD+R count differs it is packed in the units and the
        /// DVD count in the tens (23: 2 discs, 3 DVD+R discs).
        /// </summary>
        private static string GetDiscNeedText(int nDVDNeed)
        {
            if (nDVDNeed < 10)
            {
                return nDVDNeed.ToString();
            }
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControl_SelectODD));
            return string.Format(resources.GetString("DiscNeed_DVDPlusR"), nDVDNeed / 10, nDVDNeed % 10);
        }

        public bool CheckResolutionSupported(int currentOSDPI)
        {
            AlririoLib.Struct.RECT taskbarPos;
            int taskbarHandle = eRyImport.FindWindow("Shell_TrayWnd", "");
            eRyImport.GetWindowRect(taskbarHandle, out taskbarPos);
            int currentWidth = SystemInformation.PrimaryMonitorSize.Width;
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            int currentHeight = SystemInformation.PrimaryMonitorSize.Height - (taskbarPos.right - taskbarPos.left > taskbarPos.bottom - taskbarPos.top ? taskbarPos.bottom - taskbarPos.top : 0);
            if (776 * currentOSDPI / 96 > currentWidth || 492 * currentOSDPI / 96 > currentHeight)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ability of the chosen drive; MainForm picks the CD or DVD error dialog with it.
        /// </summary>
        public ODD_ABILITY GetSelectedODDType()
        {
            if (comboBox_ODD.SelectedIndex < 0)
            {
                return default(ODD_ABILITY);
            }
            return m_ODDAbilityList[comboBox_ODD.SelectedIndex];
        }

        /// <summary>
        /// Checks the disc in the chosen drive; a burnable disc starts the burn. MainForm calls it
        /// again to retry a disc or to go on with the next one.
        /// </summary>
        public void StartBurning(bool bIsBackup)
        {
            if (comboBox_ODD.SelectedIndex < 0)
            {
                return;
            }
            m_bBurnBackup = bIsBackup;
            Btn_Burn.Enabled = Btn_Cancel.Enabled = comboBox_ODD.Enabled = false;
            label_Status.Visible = true;
            // The progress page took the engine's replies during the previous disc.
            eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.SYSTEMINFO_MSG, KERNEL_APICODE_REGISTERHANDLE, this.Handle.ToInt32());
            eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.BURN_MSG, BURN_APICODE_DRIVEID, m_ODDIdList[comboBox_ODD.SelectedIndex]);
            AskDiscInfo();
        }

        private void AskDiscInfo()
        {
            m_bDiscChecking = true;
            eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.BURN_MSG, BURN_APICODE_DISCINFO, 0);
        }

        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case WM_COPYDATA:
                    if (msg.WParam.ToInt32() == WM_ERY_KERNEL_REPLY_DATA)
                    {
                        SetODDList(new CommonFuncs().ReceiveMessageString(msg.LParam));
                    }
                    break;
                case (int)SYSCOMMAND.BURN_MSG:
                    switch (msg.WParam.ToInt32())
                    {
                        case BURN_APICODE_DISCINFO:
                            if (m_bDiscChecking)
                            {
                                m_bDiscChecking = false;
                                CheckDisc(msg.LParam.ToInt32());
                            }
                            break;
                        case BURN_APICODE_FACTORY_START:
                        case BURN_APICODE_APPLICATION_START:
                            // Posted to itself after MainForm was told to open the progress page,
                            // so the progress page has registered before the engine starts.
                            eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.BURN_MSG, BURN_APICODE_SET_VERIFY, checkBox_Verify.Checked ? VERIFY_YES : 0);
                            eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.BURN_MSG, msg.WParam.ToInt32(), BURN_PREPARE_DATA);
                            eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.BURN_MSG, msg.WParam.ToInt32(), BURN_START);
                            break;
                    }
                    break;
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// The engine's list: records joined by "_&amp;S#_", each "id_&amp;E!_name_&amp;E!_description_&amp;E!_
        /// letter_&amp;E!_1|0 (burner)_&amp;E!_ability name". Only burners are offered.
        /// </summary>
        private void SetODDList(string szODDList)
        {
            comboBox_ODD.Items.Clear();
            m_ODDIdList.Clear();
            m_ODDAbilityList.Clear();
            foreach (string szODD in szODDList.Split(new string[] { "_&S#_" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] szInfo = szODD.Split(new string[] { "_&E!_" }, StringSplitOptions.None);
                if (szInfo.Length < 6 || szInfo[4] != "1")
                {
                    continue;
                }
                ODD_ABILITY ability;
                Enum.TryParse(szInfo[5], out ability);
                m_ODDIdList.Add(Convert.ToInt32(szInfo[0]));
                m_ODDAbilityList.Add(ability);
                comboBox_ODD.Items.Add(szInfo[3] + "  " + szInfo[1]);
            }
            if (comboBox_ODD.Items.Count > 0)
            {
                comboBox_ODD.SelectedIndex = 0;
            }
            Btn_Burn.Enabled = comboBox_ODD.Items.Count > 0 && !m_bBurnStarted;
        }

        /// <summary>
        /// The engine's disc check: 4 a burnable disc, 1 not blank, 6 no disc, 7 the drive is not
        /// ready (asked again after 5 s); 2 not burnable, 3 not supported and any other value are
        /// discs this set can't be burned on.
        /// </summary>
        private void CheckDisc(int nDiscType)
        {
            string szCaption = MyTextResource.InsertCDDVD;
            string szDesc = MyTextResource.InsertCDDVD_Description;
            ODD_ABILITY ability = GetSelectedODDType();
            if (ability == ODD_ABILITY.CD_BURNER || ability == ODD_ABILITY.CD_ROM)
            {
                szCaption = MyTextResource.InsertCD;
                szDesc = MyTextResource.InsertCD_Description;
            }
            switch (nDiscType)
            {
                case 2:
                case 3:
                default:
                    szDesc = MyTextResource.UnsupportedDisc;
                    AskForDisc(szCaption, szDesc);
                    break;
                case 1:
                case 6:
                    AskForDisc(szCaption, szDesc);
                    break;
                case 7:
                    timer_ReCheckDisc.Enabled = true;
                    break;
                case DISC_READY:
                    label_Status.Visible = false;
                    // The factory set reads the hidden partition, mounted once for the whole set.
                    if (m_bBurnBackup && !m_bBurnStarted)
                    {
                        eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.BURN_MSG, BURN_APICODE_MOUNT_CONTROL, MOUNT);
                    }
                    m_bBurnStarted = true;
                    // MainForm opens (or resets) the progress page: 2 backup, 3 drivers and
                    // applications.
                    eRyImport.PostMessage(m_MainUIHandle.ToInt32(), (uint)SYSCOMMAND.WM_USER_UISELF, CHILD_WINDOW_TYPE_UI_STEP, (int)(m_bBurnBackup ? FINISH_STATUS.BACKUP_2_PROGRESSBAR : FINISH_STATUS.RESTORE_2_PROGRESSBAR));
                    eRyImport.PostMessage(this.Handle.ToInt32(), (uint)SYSCOMMAND.BURN_MSG, m_bBurnBackup ? BURN_APICODE_FACTORY_START : BURN_APICODE_APPLICATION_START, 0);
                    break;
            }
        }

        /// <summary>
        /// Retry checks the disc again. Cancel stays on this page, or, once the set is burning,
        /// ends the set as MainForm's cancel paths do: the factory set's hidden partition is
        /// unmounted before the engine's burn flow is cleared, the set is reported cancelled,
        /// AutoPlay comes back and MainForm returns to the Backup panel.
        /// </summary>
        private void AskForDisc(string szCaption, string szDesc)
        {
            eRYMessageBox msgBox = new eRYMessageBox(m_BrandFn);
            MESSAGE_DIALOG_RESULT nRet = msgBox.ShowMessage(szDesc, szCaption, MESSAGEBOX_ICON.MB_ICONWARNING, MESSAGEBOX_BUTTON.MB_RETRYCANCEL);
            if (nRet != MESSAGE_DIALOG_RESULT.MB_OUT_CANCEL)
            {
                AskDiscInfo();
                return;
            }
            label_Status.Visible = false;
            Btn_Cancel.Enabled = comboBox_ODD.Enabled = true;
            Btn_Burn.Enabled = !m_bBurnStarted;
            if (m_bBurnStarted)
            {
                if (m_bBurnBackup)
                {
                    eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.BURN_MSG, BURN_APICODE_MOUNT_CONTROL, UNMOUNT);
                }
                eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.BURN_MSG, BURN_APICODE_CLEAR, 0);
                if (m_bBurnBackup)
                {
                    eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.SYSTEMINFO_MSG, KERNEL_APICODE_SET_BURN_WARNING, BURN_WARNING_CANCELLED);
                }
                new CommonFuncs().SetAuToPlayEnable(true);
                eRyImport.PostMessage(m_MainUIHandle.ToInt32(), (uint)SYSCOMMAND.WM_USER_UISELF, CHILD_WINDOW_TYPE_UI_STEP, (int)FINISH_STATUS.DIALOG_CANCEL);
            }
        }

        private void timer_ReCheckDisc_Tick(object sender, EventArgs e)
        {
            timer_ReCheckDisc.Enabled = false;
            AskDiscInfo();
        }

        private void Btn_Burn_Click(object sender, EventArgs e)
        {
            StartBurning(m_bBackup);
        }

        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            // Back to the Backup panel, where both disc sets start.
            eRyImport.PostMessage(m_MainUIHandle.ToInt32(), (uint)SYSCOMMAND.WM_USER_UISELF, CHILD_WINDOW_TYPE_UI_STEP, (int)FINISH_STATUS.DIALOG_CANCEL);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_SelectODD));
            this.label_Title = new System.Windows.Forms.Label();
            this.label_Desp = new System.Windows.Forms.Label();
            this.label_DiscNeed = new System.Windows.Forms.Label();
            this.label_HidePart = new System.Windows.Forms.Label();
            this.label_ODD = new System.Windows.Forms.Label();
            this.comboBox_ODD = new System.Windows.Forms.ComboBox();
            this.checkBox_Verify = new System.Windows.Forms.CheckBox();
            this.label_Status = new System.Windows.Forms.Label();
            this.Btn_Burn = new System.Windows.Forms.Button();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            this.timer_ReCheckDisc = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            resources.ApplyResources(this.label_Title, "label_Title");
            this.label_Title.Name = "label_Title";
            resources.ApplyResources(this.label_Desp, "label_Desp");
            this.label_Desp.Name = "label_Desp";
            resources.ApplyResources(this.label_DiscNeed, "label_DiscNeed");
            this.label_DiscNeed.Name = "label_DiscNeed";
            resources.ApplyResources(this.label_HidePart, "label_HidePart");
            this.label_HidePart.Name = "label_HidePart";
            resources.ApplyResources(this.label_ODD, "label_ODD");
            this.label_ODD.Name = "label_ODD";
            this.comboBox_ODD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox_ODD, "comboBox_ODD");
            this.comboBox_ODD.Name = "comboBox_ODD";
            resources.ApplyResources(this.checkBox_Verify, "checkBox_Verify");
            this.checkBox_Verify.Checked = true;
            this.checkBox_Verify.Name = "checkBox_Verify";
            this.checkBox_Verify.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.label_Status, "label_Status");
            this.label_Status.Name = "label_Status";
            resources.ApplyResources(this.Btn_Burn, "Btn_Burn");
            this.Btn_Burn.Name = "Btn_Burn";
            this.Btn_Burn.UseVisualStyleBackColor = true;
            this.Btn_Burn.Click += new System.EventHandler(this.Btn_Burn_Click);
            resources.ApplyResources(this.Btn_Cancel, "Btn_Cancel");
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.UseVisualStyleBackColor = true;
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            this.timer_ReCheckDisc.Interval = 5000;
            this.timer_ReCheckDisc.Tick += new System.EventHandler(this.timer_ReCheckDisc_Tick);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.label_Desp);
            this.Controls.Add(this.label_DiscNeed);
            this.Controls.Add(this.label_HidePart);
            this.Controls.Add(this.label_ODD);
            this.Controls.Add(this.comboBox_ODD);
            this.Controls.Add(this.checkBox_Verify);
            this.Controls.Add(this.label_Status);
            this.Controls.Add(this.Btn_Burn);
            this.Controls.Add(this.Btn_Cancel);
            this.Name = "UserControl_SelectODD";
            this.ResumeLayout(false);
        }
    }
}
