/*
 * Shows a fixed-size dialog that reports a finished disc burn and closes with OK. The
 * three-argument constructor reads the screen DPI and chooses Dpi or Font auto-scaling by testing
 * whether a 776x492 layout, scaled to that DPI, fits the primary monitor above the taskbar. It
 * then builds the controls from resources and fills the icon, the message and the disc label. The
 * disc number and brand object are stored before InitialUIStyle runs, since it reads both to build
 * text and scale fonts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlririoLib ;
using AlririoLib.Struct ;
using AlririoLib.TextResource ;
using AlririoLib.Brand_Class ;

namespace NorlaRia
{
    /// <summary>
    /// Dlg_BurnSuccess 的摘要描述。
    /// </summary>
    public class Dlg_BurnSuccess : Form
    {
        /// <summary>
        /// Disc count shown in the message and appended to the disc label; only the three-argument
        /// constructor sets it, so otherwise it stays 0.
        /// </summary>
        private int nBurnDiscNumber;
        /// <summary>
        /// Brand object supplying the OK icon and the font rate; null when the parameterless
        /// constructor is used.
        /// </summary>
        private CBrandBase m_brandFn;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Label label_DiscLabel;
        private System.Windows.Forms.Label label_Desp2;
        private System.Windows.Forms.Label label_Desp1;
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// This constructor sets no brand object and skips InitialUIStyle, so the labels keep their
        /// resource text.
        /// </summary>
        public Dlg_BurnSuccess()
        {
            // The Graphics object only serves to read the display DPI and is disposed once the
            // scaling mode is settled.
            Graphics g = this.CreateGraphics();
            Boolean bIsSupportResolution = this.CheckResolutionSupported((int)g.DpiX);
            this.AutoScaleMode = (bIsSupportResolution) ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            //
            // 必要的 Windows Form 設計工具支援
            //
            InitializeComponent();

            // InitializeComponent assigns AutoScaleMode.Dpi, so the chosen mode is set again after
            // it to take effect.
            this.AutoScaleMode = (bIsSupportResolution) ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            g.Dispose();

        }

        public Dlg_BurnSuccess(int DiscNumber, Boolean bFD, CBrandBase brandFn)
        {
            //偵測為高解析度,請元件以標準100% display 大小。
            Graphics g = this.CreateGraphics();
            // Stores the detected DPI on the caller's brandFn object, so the change is seen
            // outside this dialog.
            brandFn.OS_DPIValue = (int)g.DpiX;
            Boolean bIsSupportResolution = this.CheckResolutionSupported(brandFn.OS_DPIValue);
            this.AutoScaleMode = (bIsSupportResolution) ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            //
            // 必要的 Windows Form 設計工具支援
            //
            InitializeComponent();

            this.AutoScaleMode = (bIsSupportResolution) ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            g.Dispose();

            this.nBurnDiscNumber = DiscNumber;
            this.m_brandFn = brandFn;

            // m_brandFn must be assigned before InitialUIStyle, which reads its font rate.
            this.pictureBox1.Image = this.m_brandFn.GetInfoIconOK_Img();
            InitialUIStyle(bFD);
        }
        /// <summary>
        /// Same fit test as Dlg_CheckDisc: at 144 DPI the need is 1164x738, too tall for 1366x768
        /// with a 40 px taskbar, so Font scaling is used.
        /// </summary>
        public Boolean CheckResolutionSupported(int currentOSDPI)
        {

            RECT rectTaskBar;

            int tBar = eRyImport.FindWindow("Shell_TrayWnd", "");
            eRyImport.GetWindowRect(tBar, out rectTaskBar);
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            int tBarHeight = rectTaskBar.right - rectTaskBar.left > rectTaskBar.bottom - rectTaskBar.top ? rectTaskBar.bottom - rectTaskBar.top : 0;

            int screenWidth;
            int screenHeight;
            int needWidth;
            int needHeight;
            screenWidth = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
            screenHeight = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - tBarHeight;

            // Integer math truncates; at 192 DPI the need is 1552x984, which fails on any screen
            // narrower than 1552 or shorter than 984 after the taskbar.
            needWidth = 776 * currentOSDPI / 96;
            needHeight = 492 * currentOSDPI / 96;


            // Either dimension overflowing is enough to return false; a layout exactly equal to
            // the screen still passes.
            if (needWidth > screenWidth || needHeight > screenHeight)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills label_Desp1 from the finish text and sets label_DiscLabel to a prefix chosen by
        /// bFD plus the disc number. It then rescales the fonts of four controls by
        /// fOS_DPIRateValue; pictureBox1 keeps its font.
        /// </summary>
        private void InitialUIStyle(Boolean bFD)
        {
            Int32 cc;
            //讀取燒錄完成之Label IT
            String Dp1 = MyTextResource.Disc_Finish_Label_it;

            //將燒錄片數取代%s
            cc = Dp1.IndexOf("%s");
            // Only the first "%s" is replaced; for example "Disc %s done" with 2 gives "Disc 2
            // done". Without "%s" the label keeps its resource text.
            if (cc != -1)
            {
                // Remove and then Insert at the same index swap the placeholder in place, so the
                // text on either side is kept.
                Dp1 = Dp1.Remove(cc, "%s".Length);
                Dp1 = Dp1.Insert(cc, this.nBurnDiscNumber.ToString());
                this.label_Desp1.Text = Dp1;
            }

            if (bFD)
            {
                // Disc 2 gets the label "Recovery2" for the system image and "AppDrv2" for
                // applications.
                this.label_DiscLabel.Text = "Recovery" + this.nBurnDiscNumber.ToString();
            }
            else
            {
                this.label_DiscLabel.Text = "AppDrv" + this.nBurnDiscNumber.ToString();
            }

            //在 OS DPI為120時　元件是相對於100%大小，故須在define 增加OS_DPIRateValue ：　120 / 96 = 1.25
            this.button_OK.Font = CommonFuncs.ChangeFontSize(this.button_OK.Font, this.m_brandFn.fOS_DPIRateValue);
            this.label_DiscLabel.Font = CommonFuncs.ChangeFontSize(this.label_DiscLabel.Font, this.m_brandFn.fOS_DPIRateValue);
            this.label_Desp2.Font = CommonFuncs.ChangeFontSize(this.label_Desp2.Font, this.m_brandFn.fOS_DPIRateValue);
            this.label_Desp1.Font = CommonFuncs.ChangeFontSize(this.label_Desp1.Font, this.m_brandFn.fOS_DPIRateValue);
        }

        /// <summary>
        /// Wired to the OK button in InitializeComponent.
        /// </summary>
        private void button_OK_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and returns OK from ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never creates a container, so components stays null and
            // only the base dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 表單設計工具產生的程式碼
        /// <summary>
        /// 設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_BurnSuccess));
            this.button_OK = new System.Windows.Forms.Button();
            this.label_DiscLabel = new System.Windows.Forms.Label();
            this.label_Desp2 = new System.Windows.Forms.Label();
            this.label_Desp1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.AccessibleDescription = null;
            this.button_OK.AccessibleName = null;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.BackColor = System.Drawing.SystemColors.Control;
            this.button_OK.BackgroundImage = null;
            this.button_OK.ForeColor = System.Drawing.Color.Black;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = false;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // label_DiscLabel
            // 
            this.label_DiscLabel.AccessibleDescription = null;
            this.label_DiscLabel.AccessibleName = null;
            resources.ApplyResources(this.label_DiscLabel, "label_DiscLabel");
            this.label_DiscLabel.BackColor = System.Drawing.SystemColors.Control;
            this.label_DiscLabel.ForeColor = System.Drawing.Color.Black;
            this.label_DiscLabel.Name = "label_DiscLabel";
            // 
            // label_Desp2
            // 
            this.label_Desp2.AccessibleDescription = null;
            this.label_Desp2.AccessibleName = null;
            resources.ApplyResources(this.label_Desp2, "label_Desp2");
            this.label_Desp2.BackColor = System.Drawing.SystemColors.Control;
            this.label_Desp2.ForeColor = System.Drawing.Color.Black;
            this.label_Desp2.Name = "label_Desp2";
            // 
            // label_Desp1
            // 
            this.label_Desp1.AccessibleDescription = null;
            this.label_Desp1.AccessibleName = null;
            resources.ApplyResources(this.label_Desp1, "label_Desp1");
            this.label_Desp1.BackColor = System.Drawing.SystemColors.Control;
            this.label_Desp1.ForeColor = System.Drawing.Color.Black;
            this.label_Desp1.Name = "label_Desp1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // Dlg_BurnSuccess
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Controls.Add(this.label_Desp1);
            this.Controls.Add(this.label_Desp2);
            this.Controls.Add(this.label_DiscLabel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.pictureBox1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_BurnSuccess";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


    }
}
