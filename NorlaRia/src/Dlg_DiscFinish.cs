/*
 * Shows a dialog reporting a finished disc: it fills a description with the disc number, builds a
 * disc label from the burn function kind and the number, and takes its icon and font scale from
 * the passed brand object. Each constructor first decides whether DPI scaling fits the primary
 * screen, and otherwise falls back to font scaling. OK closes with DialogResult.OK, while Cancel
 * first asks for a yes/no abort confirmation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
//self create NameSpace
using AlririoLib;
using AlririoLib.Struct;
using PasswordCenter;
using AlririoLib.TextResource;
using AlririoLib.ENUM;
using AlririoLib.Brand_Class;

namespace NorlaRia
{
    public class Dlg_DiscFinish : System.Windows.Forms.Form
    {
        private int nDiscNumber;
        private CBrandBase m_brandFn;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label_Desp1;
        private System.Windows.Forms.Label label_ShowDiscLabel;
        private System.Windows.Forms.Label label_Desp2;

        public Dlg_DiscFinish()
        {

            Graphics g = this.CreateGraphics();
            bool bIsSupport = this.CheckResolutionSupported((int)g.DpiX);
            this.AutoScaleMode = bIsSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            InitializeComponent();

            // InitializeComponent hard-codes AutoScaleMode.Dpi, so the chosen mode is reapplied
            // after it.
            this.AutoScaleMode = bIsSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            g.Dispose();

            this.InitialUIStyle();//initail UI style
        }

        private void InitialUIStyle()
        {
            // Places OK 10 pixels left of Cancel on the same row, overriding the resource layout.
            button_OK.Location = new Point(button_Cancel.Location.X - button_OK.Width - 10, button_Cancel.Location.Y);
        }

        public bool CheckResolutionSupported(int currentOSDPI)
        {
            RECT rectTaskBar = new RECT();
            // "Shell_TrayWnd" is the window class of the Windows taskbar, whose bounds are read to
            // reserve its height.
            int hTaskBar = eRyImport.FindWindow("Shell_TrayWnd", "");
            eRyImport.GetWindowRect(hTaskBar, out rectTaskBar);
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            int nTaskBarHeight = rectTaskBar.right - rectTaskBar.left > rectTaskBar.bottom - rectTaskBar.top ? rectTaskBar.bottom - rectTaskBar.top : 0;

            int nsMonitorWidth, nsMonitorHeight, ndlgMiniWidth, ndlgMiniHeight;

            nsMonitorWidth = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
            nsMonitorHeight = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - nTaskBarHeight;
            // The dialog's minimum size of 776 by 492 at 96 DPI is scaled to the current DPI with
            // integer division; at 144 DPI that is 1164 by 738, which on a 1366x768 screen with a
            // 40-pixel bottom taskbar (728 usable) fails, so font scaling is used.
            ndlgMiniWidth = 776 * currentOSDPI / 96;
            ndlgMiniHeight = 492 * currentOSDPI / 96;

            if (ndlgMiniWidth > nsMonitorWidth || ndlgMiniHeight > nsMonitorHeight)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public Dlg_DiscFinish(int DiscNumber, BURN_FUNC_ENUM BurnFuncEnum, CBrandBase brandFn)
        {
            Graphics g = this.CreateGraphics();
            // Records the measured DPI on the shared brand object before the fit check uses it.
            brandFn.OS_DPIValue = (int)g.DpiX;
            bool bIsSupport = this.CheckResolutionSupported(brandFn.OS_DPIValue);
            this.AutoScaleMode = bIsSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            InitializeComponent();

            this.AutoScaleMode = bIsSupport ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            g.Dispose();

            // These must be set before InitialUIStyle, which reads both the disc number and the
            // brand object.
            this.nDiscNumber = DiscNumber;
            this.m_brandFn = brandFn;

            pictureBox1.Image = m_brandFn.GetInfoIconH_Img();

            this.InitialUIStyle(BurnFuncEnum);//initail UI style
        }

        private void InitialUIStyle(BURN_FUNC_ENUM BurnFuncEnum)
        {
            int nIndex = 0;
            string DescInfo = MyTextResource.Disc_Finish_Label_it;
            // Only the first "%s" is replaced; for "Disc %s done" and disc 2 this yields "Disc 2
            // done". Without a placeholder, label_Desp1 keeps its resource text.
            nIndex = DescInfo.IndexOf("%s");
            if (nIndex != -1)
            {
                DescInfo = DescInfo.Remove(nIndex, 2);
                DescInfo = DescInfo.Insert(nIndex, nDiscNumber.ToString());
                label_Desp1.Text = DescInfo;
            }

            // Burn kinds not listed here leave label_ShowDiscLabel at its resource text; listed
            // ones yield text such as "Recovery2".
            if (BurnFuncEnum == BURN_FUNC_ENUM.BURN_FUNC_RECOVERY || BurnFuncEnum == BURN_FUNC_ENUM.BURN_FUNC_RECOVERY_BURN_TO_DISC)
            {
                label_ShowDiscLabel.Text = "Recovery" + nDiscNumber.ToString();
            }
            else if (BurnFuncEnum == BURN_FUNC_ENUM.BURN_FUNC_MYBACKUP_UPDATE ||
                     BurnFuncEnum == BURN_FUNC_ENUM.BURN_FUNC_MYBACKUP_REBURN ||
                     BurnFuncEnum == BURN_FUNC_ENUM.BURN_FUNC_MYBACKUP_BURN)
            {
                label_ShowDiscLabel.Text = "MyBackup" + nDiscNumber.ToString();
            }
            else if (BurnFuncEnum == BURN_FUNC_ENUM.BURN_FUNC_APPDRV)
            {
                label_ShowDiscLabel.Text = "AppDrv" + nDiscNumber.ToString();
            }


            // All five text controls get their fonts resized through the brand's DPI rate so they
            // stay in proportion with the chosen scaling.
            button_OK.Font = CommonFuncs.ChangeFontSize(button_OK.Font, m_brandFn.fOS_DPIRateValue);
            button_Cancel.Font = CommonFuncs.ChangeFontSize(button_Cancel.Font, m_brandFn.fOS_DPIRateValue);
            label_Desp1.Font = CommonFuncs.ChangeFontSize(label_Desp1.Font, m_brandFn.fOS_DPIRateValue);
            label_ShowDiscLabel.Font = CommonFuncs.ChangeFontSize(label_ShowDiscLabel.Font, m_brandFn.fOS_DPIRateValue);
            label_Desp2.Font = CommonFuncs.ChangeFontSize(label_Desp2.Font, m_brandFn.fOS_DPIRateValue);
        }

        private void button_OK_Click(object sender, System.EventArgs e)
        {
            // Assigning DialogResult closes a form shown with ShowDialog and returns this value to
            // the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, System.EventArgs e)
        {
            eRYMessageBox msgBox = new eRYMessageBox(this.m_brandFn);
            string AbortButton = MyTextResource.Abort;
            string AbortString = MyTextResource.Abort_Description;
            MESSAGE_DIALOG_RESULT dlgResult;

            // The abort confirmation uses the same brand object, so it matches this dialog's
            // styling.
            dlgResult = msgBox.ShowMessage(AbortString, AbortButton, MESSAGEBOX_ICON.ICON_WARNING, MESSAGEBOX_BUTTON.BTN_YESNO);

            // Any answer other than yes leaves this dialog open.
            if (dlgResult == MESSAGE_DIALOG_RESULT.RESULT_YES)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is only created when the designer adds container-owned components, so
                // it may be null here.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_DiscFinish));
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label_Desp1 = new System.Windows.Forms.Label();
            this.label_ShowDiscLabel = new System.Windows.Forms.Label();
            this.label_Desp2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.AccessibleDescription = null;
            this.button_OK.AccessibleName = null;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.BackgroundImage = null;
            this.button_OK.ForeColor = System.Drawing.Color.Black;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.AccessibleDescription = null;
            this.button_Cancel.AccessibleName = null;
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.BackgroundImage = null;
            this.button_Cancel.ForeColor = System.Drawing.Color.Black;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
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
            // label_ShowDiscLabel
            // 
            this.label_ShowDiscLabel.AccessibleDescription = null;
            this.label_ShowDiscLabel.AccessibleName = null;
            resources.ApplyResources(this.label_ShowDiscLabel, "label_ShowDiscLabel");
            this.label_ShowDiscLabel.BackColor = System.Drawing.SystemColors.Control;
            this.label_ShowDiscLabel.ForeColor = System.Drawing.Color.Black;
            this.label_ShowDiscLabel.Name = "label_ShowDiscLabel";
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
            // Dlg_DiscFinish
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Controls.Add(this.label_Desp2);
            this.Controls.Add(this.label_ShowDiscLabel);
            this.Controls.Add(this.label_Desp1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.pictureBox1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_DiscFinish";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
