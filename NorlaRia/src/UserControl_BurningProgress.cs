/*
 * Shows one disc's burn progress, verify progress and remaining time, driven by window messages
 * that the engine sends to this control. SetInitialStatus resets the page for a disc and posts
 * this control's handle to the engine window, so that the replies come here. WndProc keeps the
 * error text that arrives as WM_COPYDATA and hands the module messages to ProcessBurnModuleMsg.
 * That method moves the bars and, when a disc ends, sets nErrorCode and the burn-failed flag
 * before posting the finish message, so the main UI can read them along with GetBurnErrorMsg.
 */
namespace NorlaRia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using AlririoLib;
    using AlririoLib.ENUM;
    using AlririoLib.Brand_Class;

    /// <summary>
    /// Progress page of a burning disc: burn and verify progress and the remaining time that the
    /// engine relays from the burning core. When the disc ends it keeps the error code and text and
    /// tells MainForm (1529/70001), which shows the result.
    /// </summary>
    public class UserControl_BurningProgress : UserControl
    {
        /// <summary>
        /// Standard Windows message for data copied between processes. Here it carries the error
        /// text.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        private const int WM_ERY_BURN_MODULE = 1530;            // BURN_MODULE_MSG
        private const int KERNEL_APICODE_REGISTERHANDLE = 60003;
        private const int BURN_MODULE_BURN_PROGRESS = 60401;
        private const int BURN_MODULE_VERIFY_PROGRESS = 60402;
        private const int BURN_MODULE_REMAINING_TIME = 60403;
        private const int BURN_MODULE_BURN_ERROR = 60404;
        private const int BURN_MODULE_VERIFY_ERROR = 60405;
        private const int BURN_MODULE_MACHINE_FINISH = 60406;
        private const int CHILD_WINDOW_TYPE_BURN_FINISH = 70001;

        private IContainer components;
        private Label label_Title;
        private Label label_DiscNumber;
        private Label label_Burn;
        private ProgressBar progressBar_Burn;
        private Label label_Verify;
        private ProgressBar progressBar_Verify;
        private Label label_RemainTime;
        private Label label_Desp;

        private int m_KernelHandle;
        private IntPtr m_MainUIHandle;
        private bool m_bShowVerify;
        private bool m_bBackup;
        private int m_nDisc;
        private bool m_bTestUI;
        private CBrandBase m_BrandFn;
        /// <summary>
        /// The designer texts with "%s" are saved unreplaced, so that each disc fills in a fresh
        /// copy.
        /// </summary>
        private string m_szDiscNumber;
        private string m_szRemainTime;

        /// <summary>Error code of the disc that ended; 0 when it was burned (and verified).</summary>
        public int nErrorCode = 0;
        private string[] m_szBurnErrorMsg = new string[0];
        private bool m_bBurnFailed = false;

        public UserControl_BurningProgress(int eRyMainHwnd, IntPtr mainUIHandle, bool bShowVerify, bool isBackup, int nDisc, bool bTestUI, CBrandBase brandFn)
        {
            Graphics g = this.CreateGraphics();
            // Stores the DPI in the caller's brand object, which every holder of that object then
            // sees.
            brandFn.OS_DPIValue = (int)g.DpiX;
            bool resolutionSupport = CheckResolutionSupported(brandFn.OS_DPIValue);
            this.AutoScaleMode = resolutionSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            InitializeComponent();
            // InitializeComponent sets Dpi scaling; the choice of the resolution check is applied again.
            this.AutoScaleMode = resolutionSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            g.Dispose();

            // The texts hold a "%s" that SetInitialStatus and the engine's replies fill in.
            m_szDiscNumber = label_DiscNumber.Text;
            m_szRemainTime = label_RemainTime.Text;
            m_BrandFn = brandFn;
            label_Title.ForeColor = m_BrandFn.m_colorBrand;
            label_Title.Font = CommonFuncs.ChangeFontSize(label_Title.Font, m_BrandFn.fOS_DPIRateValue);
            // A single scaled font, built from label_Burn's font, is shared by all five body
            // labels.
            label_DiscNumber.Font = label_Burn.Font = label_Verify.Font = label_RemainTime.Font = label_Desp.Font = CommonFuncs.ChangeFontSize(label_Burn.Font, m_BrandFn.fOS_DPIRateValue);

            SetInitialStatus(eRyMainHwnd, mainUIHandle, bShowVerify, isBackup, nDisc, bTestUI, brandFn);
        }

        /// <summary>
        /// Starts the page over for disc nDisc and takes the engine's replies to this window.
        /// </summary>
        public void SetInitialStatus(int eRyMainHwnd, IntPtr mainUIHandle, bool bShowVerify, bool isBackup, int nDisc, bool bTestUI, CBrandBase brandFn)
        {
            m_KernelHandle = eRyMainHwnd;
            m_MainUIHandle = mainUIHandle;
            m_bShowVerify = bShowVerify;
            m_bBackup = isBackup;
            m_nDisc = nDisc;
            m_bTestUI = bTestUI;
            m_BrandFn = brandFn;

            // Clearing the error state for each disc keeps a previous disc's failure from being
            // reported again.
            nErrorCode = 0;
            m_szBurnErrorMsg = new string[0];
            m_bBurnFailed = false;
            progressBar_Burn.Value = 0;
            progressBar_Verify.Value = 0;
            label_Verify.Visible = progressBar_Verify.Visible = m_bShowVerify;
            // For example, for disc 2 a template "Disc %s" becomes "Disc 2".
            label_DiscNumber.Text = m_szDiscNumber.Replace("%s", m_nDisc.ToString());
            label_RemainTime.Text = m_szRemainTime.Replace("%s", "--:--:--");

            // Reading this.Handle creates the window handle if it does not exist yet, so the
            // engine always gets a valid target for its replies.
            eRyImport.PostMessage(m_KernelHandle, (uint)SYSCOMMAND.SYSTEMINFO_MSG, KERNEL_APICODE_REGISTERHANDLE, this.Handle.ToInt32());
        }

        public string[] GetBurnErrorMsg
        {
            get { return m_szBurnErrorMsg; }
        }

        /// <summary>true: the burn failed; false: the verification failed.</summary>
        public bool GetBurnFailedBoolValue
        {
            get { return m_bBurnFailed; }
        }

        public bool CheckResolutionSupported(int currentOSDPI)
        {
            AlririoLib.Struct.RECT taskbarPos;
            // Shell_TrayWnd is the window class of the taskbar. Its rectangle gives the taskbar's
            // size.
            int taskbarHandle = eRyImport.FindWindow("Shell_TrayWnd", "");
            eRyImport.GetWindowRect(taskbarHandle, out taskbarPos);
            int currentWidth = SystemInformation.PrimaryMonitorSize.Width;
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            int currentHeight = SystemInformation.PrimaryMonitorSize.Height - (taskbarPos.right - taskbarPos.left > taskbarPos.bottom - taskbarPos.top ? taskbarPos.bottom - taskbarPos.top : 0);
            // At 144 DPI the page needs 776*144/96 = 1164 by 492*144/96 = 738 pixels. A 1366×768
            // screen with a 40-pixel bottom taskbar leaves 728 rows, so the check fails and the
            // page scales by font instead.
            if (776 * currentOSDPI / 96 > currentWidth || 492 * currentOSDPI / 96 > currentHeight)
            {
                return false;
            }
            return true;
        }

        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case WM_COPYDATA:
                    // The error text comes before the error message itself.
                    if (msg.WParam.ToInt32() == BURN_MODULE_BURN_ERROR || msg.WParam.ToInt32() == BURN_MODULE_VERIFY_ERROR)
                    {
                        // Split tries "\r\n" before "\n", so Windows line ends leave no stray
                        // "\r". Empty entries are kept, so "A\r\nB\n" gives "A", "B" and "".
                        m_szBurnErrorMsg = new CommonFuncs().ReceiveMessageString(msg.LParam).Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
                    }
                    break;
                case WM_ERY_BURN_MODULE:
                    ProcessBurnModuleMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
            }
            // Every message, whether handled here or not, still reaches the base handler.
            base.WndProc(ref msg);
        }

        private void ProcessBurnModuleMsg(int WParamValue, int LParamValue)
        {
            switch (WParamValue)
            {
                case BURN_MODULE_BURN_PROGRESS:
                    // The value is clamped to 0–100 because ProgressBar.Value throws outside its
                    // range. For example, 130 shows as 100 and -5 as 0.
                    progressBar_Burn.Value = Math.Max(0, Math.Min(100, LParamValue));
                    break;
                case BURN_MODULE_VERIFY_PROGRESS:
                    // Verification runs only after the burn, so the burn bar is shown full.
                    progressBar_Burn.Value = 100;
                    progressBar_Verify.Value = Math.Max(0, Math.Min(100, LParamValue));
                    break;
                case BURN_MODULE_REMAINING_TIME:
                    // Seconds.
                    label_RemainTime.Text = m_szRemainTime.Replace("%s", TimeSpan.FromSeconds(LParamValue).ToString());
                    break;
                case BURN_MODULE_BURN_ERROR:
                    nErrorCode = LParamValue;
                    m_bBurnFailed = true;
                    NotifyDiscFinish();
                    break;
                case BURN_MODULE_VERIFY_ERROR:
                    nErrorCode = LParamValue;
                    m_bBurnFailed = false;
                    NotifyDiscFinish();
                    break;
                case BURN_MODULE_MACHINE_FINISH:
                    // On success the error code is 0 and both bars are shown full; the verify bar
                    // is filled only when it is visible.
                    nErrorCode = 0;
                    progressBar_Burn.Value = 100;
                    if (m_bShowVerify)
                    {
                        progressBar_Verify.Value = 100;
                    }
                    NotifyDiscFinish();
                    break;
            }
        }

        /// <summary>
        /// MainForm shows the result: LParam 0 for a backup disc, 1 for a drivers and applications disc.
        /// </summary>
        private void NotifyDiscFinish()
        {
            // PostMessage returns without waiting, so the main UI reads this control's error state
            // after this handler has finished.
            eRyImport.PostMessage(m_MainUIHandle.ToInt32(), (uint)SYSCOMMAND.WM_USER_UISELF, CHILD_WINDOW_TYPE_BURN_FINISH, m_bBackup ? 0 : 1);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_BurningProgress));
            this.label_Title = new System.Windows.Forms.Label();
            this.label_DiscNumber = new System.Windows.Forms.Label();
            this.label_Burn = new System.Windows.Forms.Label();
            this.progressBar_Burn = new System.Windows.Forms.ProgressBar();
            this.label_Verify = new System.Windows.Forms.Label();
            this.progressBar_Verify = new System.Windows.Forms.ProgressBar();
            this.label_RemainTime = new System.Windows.Forms.Label();
            this.label_Desp = new System.Windows.Forms.Label();
            this.SuspendLayout();
            resources.ApplyResources(this.label_Title, "label_Title");
            this.label_Title.Name = "label_Title";
            resources.ApplyResources(this.label_DiscNumber, "label_DiscNumber");
            this.label_DiscNumber.Name = "label_DiscNumber";
            resources.ApplyResources(this.label_Burn, "label_Burn");
            this.label_Burn.Name = "label_Burn";
            resources.ApplyResources(this.progressBar_Burn, "progressBar_Burn");
            this.progressBar_Burn.Name = "progressBar_Burn";
            resources.ApplyResources(this.label_Verify, "label_Verify");
            this.label_Verify.Name = "label_Verify";
            resources.ApplyResources(this.progressBar_Verify, "progressBar_Verify");
            this.progressBar_Verify.Name = "progressBar_Verify";
            resources.ApplyResources(this.label_RemainTime, "label_RemainTime");
            this.label_RemainTime.Name = "label_RemainTime";
            resources.ApplyResources(this.label_Desp, "label_Desp");
            this.label_Desp.Name = "label_Desp";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.label_DiscNumber);
            this.Controls.Add(this.label_Burn);
            this.Controls.Add(this.progressBar_Burn);
            this.Controls.Add(this.label_Verify);
            this.Controls.Add(this.progressBar_Verify);
            this.Controls.Add(this.label_RemainTime);
            this.Controls.Add(this.label_Desp);
            this.Name = "UserControl_BurningProgress";
            this.ResumeLayout(false);
        }
    }
}
