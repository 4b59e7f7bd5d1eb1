/*
 * Shows a burn or verify failure, with a hex error code and detail lines that can be expanded. The
 * caller reads the choice from DialogResult. The constructor fills the detail box and the brand's
 * icon. It builds the title and description from one of two resource-loaded labels, chosen by
 * bBurnFailed, then rescales the fonts by the brand's DPI rate. SetErrorCodeValue fills the code
 * label and can be called between construction and showing. The Yes button closes with Yes, the
 * link toggles the details, and the No button closes only after an eRYMessageBox confirmation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PasswordCenter;
using AlririoLib;
using AlririoLib.ENUM;
using AlririoLib.TextResource;
using AlririoLib.Brand_Class;

namespace NorlaRia
{
    /// <summary>
    /// The burn or verify error of a DVD (or any drive that is not a CD drive; CD drives get
    /// Dlg_BurnErrorCD). Retry closes it with DialogResult.Yes; Abort asks first and closes it with
    /// DialogResult.No when the user confirms.
    /// </summary>
    public class Dlg_BurnError : Form
    {
        private IContainer components;

        /// <param name="bBurnFailed">true:Burn failed / false:Verify failed</param>
        public Dlg_BurnError(string[] szErrorMsg, bool bBurnFailed, CBrandBase brandFn)
        {
            // This must run first, since the steps below read the label texts and fonts that the
            // resources load here.
            InitializeComponent();
            // The scaling mode follows MainForm's resolution check, as on the other dialogs.
            this.AutoScaleMode = CommonFuncs.IsSupportCurrentResolution ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            // Each array element becomes one line of the detail box.
            this.textBox_Detail.Lines = szErrorMsg;
            m_brandFn = brandFn;
            this.pictureBox1.Image = m_brandFn.GetInfoIconEx_Img();

            // The label text minus its last two characters is the title, and the full text goes
            // before the description.
            if (bBurnFailed)
            {
                // The label text must have at least two characters, or Substring throws. For
                // example, a 14-character label text gives a 12-character title.
                this.Text = label_BurnFailed.Text.Substring(0, (label_BurnFailed.Text.Length - 2));
                this.label_Desp1.Text = label_BurnFailed.Text + label_Desp1.Text;
            }
            else
            {
                this.Text = label_VarifyFailed.Text.Substring(0, (label_VarifyFailed.Text.Length - 2));
                this.label_Desp1.Text = label_VarifyFailed.Text + label_Desp1.Text;
            }
            SetUIStyle();
        }

        /// <summary>
        /// Each listed control's font is replaced with one scaled by the brand's fOS_DPIRateValue.
        /// A control added to the form needs its own line here to scale the same way.
        /// </summary>
        private void SetUIStyle()
        {
            label_ShowError.Font = CommonFuncs.ChangeFontSize(label_ShowError.Font, m_brandFn.fOS_DPIRateValue);
            button_Yes.Font = CommonFuncs.ChangeFontSize(button_Yes.Font, m_brandFn.fOS_DPIRateValue);
            button_No.Font = CommonFuncs.ChangeFontSize(button_No.Font, m_brandFn.fOS_DPIRateValue);
            label_Desp1.Font = CommonFuncs.ChangeFontSize(label_Desp1.Font, m_brandFn.fOS_DPIRateValue);
            label_ErrorCode.Font = CommonFuncs.ChangeFontSize(label_ErrorCode.Font, m_brandFn.fOS_DPIRateValue);
            textBox_Detail.Font = CommonFuncs.ChangeFontSize(textBox_Detail.Font, m_brandFn.fOS_DPIRateValue);
            linkLabel_Detail.Font = CommonFuncs.ChangeFontSize(linkLabel_Detail.Font, m_brandFn.fOS_DPIRateValue);
            label_VarifyFailed.Font = CommonFuncs.ChangeFontSize(label_VarifyFailed.Font, m_brandFn.fOS_DPIRateValue);
            label_BurnFailed.Font = CommonFuncs.ChangeFontSize(label_BurnFailed.Font, m_brandFn.fOS_DPIRateValue);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The code is shown as uppercase hex, e.g. 255 as "0xFF".
        /// </summary>
        public void SetErrorCodeValue(int nErrorCode)
        {
            // Negative codes print as their 32-bit two's-complement form, so -1 shows as
            // "0xFFFFFFFF".
            this.label_ShowError.Text = "0x" + nErrorCode.ToString("X");
        }

        /// <summary>
        /// The AutoScaleMode of Dpi set below is replaced in the constructor, after this method
        /// returns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_BurnError));
            this.label_ShowError = new System.Windows.Forms.Label();
            this.button_Yes = new System.Windows.Forms.Button();
            this.button_No = new System.Windows.Forms.Button();
            this.label_Desp1 = new System.Windows.Forms.Label();
            this.label_ErrorCode = new System.Windows.Forms.Label();
            this.textBox_Detail = new System.Windows.Forms.TextBox();
            this.linkLabel_Detail = new System.Windows.Forms.LinkLabel();
            this.label_VarifyFailed = new System.Windows.Forms.Label();
            this.label_BurnFailed = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label_ShowError
            // 
            this.label_ShowError.AccessibleDescription = null;
            this.label_ShowError.AccessibleName = null;
            resources.ApplyResources(this.label_ShowError, "label_ShowError");
            this.label_ShowError.BackColor = System.Drawing.SystemColors.Control;
            this.label_ShowError.ForeColor = System.Drawing.Color.Black;
            this.label_ShowError.Name = "label_ShowError";
            // 
            // button_Yes
            // 
            this.button_Yes.AccessibleDescription = null;
            this.button_Yes.AccessibleName = null;
            resources.ApplyResources(this.button_Yes, "button_Yes");
            this.button_Yes.BackgroundImage = null;
            this.button_Yes.ForeColor = System.Drawing.Color.Black;
            this.button_Yes.Name = "button_Yes";
            this.button_Yes.UseVisualStyleBackColor = true;
            this.button_Yes.Click += new System.EventHandler(this.button_Yes_Click);
            // 
            // button_No
            // 
            this.button_No.AccessibleDescription = null;
            this.button_No.AccessibleName = null;
            resources.ApplyResources(this.button_No, "button_No");
            this.button_No.BackgroundImage = null;
            this.button_No.ForeColor = System.Drawing.Color.Black;
            this.button_No.Name = "button_No";
            this.button_No.UseVisualStyleBackColor = true;
            this.button_No.Click += new System.EventHandler(this.button_No_Click);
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
            // label_ErrorCode
            // 
            this.label_ErrorCode.AccessibleDescription = null;
            this.label_ErrorCode.AccessibleName = null;
            resources.ApplyResources(this.label_ErrorCode, "label_ErrorCode");
            this.label_ErrorCode.BackColor = System.Drawing.SystemColors.Control;
            this.label_ErrorCode.ForeColor = System.Drawing.Color.Black;
            this.label_ErrorCode.Name = "label_ErrorCode";
            // 
            // textBox_Detail
            // 
            this.textBox_Detail.AccessibleDescription = null;
            this.textBox_Detail.AccessibleName = null;
            resources.ApplyResources(this.textBox_Detail, "textBox_Detail");
            this.textBox_Detail.BackgroundImage = null;
            this.textBox_Detail.Font = null;
            this.textBox_Detail.Name = "textBox_Detail";
            // 
            // linkLabel_Detail
            // 
            this.linkLabel_Detail.AccessibleDescription = null;
            this.linkLabel_Detail.AccessibleName = null;
            resources.ApplyResources(this.linkLabel_Detail, "linkLabel_Detail");
            this.linkLabel_Detail.Font = null;
            this.linkLabel_Detail.Name = "linkLabel_Detail";
            this.linkLabel_Detail.TabStop = true;
            this.linkLabel_Detail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Detail_LinkClicked);
            // 
            // label_VarifyFailed
            // 
            this.label_VarifyFailed.AccessibleDescription = null;
            this.label_VarifyFailed.AccessibleName = null;
            resources.ApplyResources(this.label_VarifyFailed, "label_VarifyFailed");
            this.label_VarifyFailed.BackColor = System.Drawing.SystemColors.Control;
            this.label_VarifyFailed.ForeColor = System.Drawing.Color.Black;
            this.label_VarifyFailed.Name = "label_VarifyFailed";
            // 
            // label_BurnFailed
            // 
            this.label_BurnFailed.AccessibleDescription = null;
            this.label_BurnFailed.AccessibleName = null;
            resources.ApplyResources(this.label_BurnFailed, "label_BurnFailed");
            this.label_BurnFailed.BackColor = System.Drawing.SystemColors.Control;
            this.label_BurnFailed.ForeColor = System.Drawing.Color.Black;
            this.label_BurnFailed.Name = "label_BurnFailed";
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
            // Dlg_BurnError
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = null;
            this.Controls.Add(this.linkLabel_Detail);
            this.Controls.Add(this.textBox_Detail);
            this.Controls.Add(this.label_ErrorCode);
            this.Controls.Add(this.label_BurnFailed);
            this.Controls.Add(this.label_VarifyFailed);
            this.Controls.Add(this.label_Desp1);
            this.Controls.Add(this.button_No);
            this.Controls.Add(this.button_Yes);
            this.Controls.Add(this.label_ShowError);
            this.Controls.Add(this.pictureBox1);
            this.Font = null;
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_BurnError";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private PictureBox pictureBox1;
        private Label label_ShowError;
        private Button button_Yes;
        private Button button_No;
        private Label label_Desp1;
        private Label label_ErrorCode;
        private TextBox textBox_Detail;
        private LinkLabel linkLabel_Detail;
        private Label label_VarifyFailed;
        private Label label_BurnFailed;
        /// <summary>
        /// Starts false to match the collapsed height the form opens with.
        /// </summary>
        private bool bShowDescription = false;
        private CBrandBase m_brandFn;

        /// <summary>
        /// Assigning DialogResult on a modally shown form closes it with that value.
        /// </summary>
        private void button_Yes_Click(object sender, EventArgs e)
        {
            // Yes tells the caller to retry.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
        }

        /// <summary>
        /// The question asks whether to abort burning the discs: only Yes closes the dialog, with
        /// DialogResult.No, which the caller takes as giving up.
        /// </summary>
        private void button_No_Click(object sender, EventArgs e)
        {
            eRYMessageBox dlgMsgBox = new eRYMessageBox(m_brandFn);
            string strHeader = MyTextResource.Abort;
            string strDesp = MyTextResource.Abort_Description;

            // Only RESULT_YES closes the dialog. Answering No or closing the box leaves
            // DialogResult unset, so this dialog stays open for another choice.
            if (dlgMsgBox.ShowMessage(strDesp, strHeader, MESSAGEBOX_ICON.MB_ERROR, MESSAGEBOX_BUTTON.MB_YESNO) == MESSAGE_DIALOG_RESULT.RESULT_YES)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }
        }

        private void linkLabel_Detail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The details double the window height while shown; the detail box is enabled only
            // then.
            if (!bShowDescription)
            {
                bShowDescription = true;
                textBox_Detail.Enabled = true;
                this.Size = new Size(this.Size.Width, this.Size.Height * 2);
            }
            else
            {
                bShowDescription = false;
                textBox_Detail.Enabled = false;
                // Integer halving returns the exact height that was doubled, for example 301 to
                // 602 and back to 301, as long as the height was not changed in between.
                this.Size = new Size(this.Size.Width, this.Size.Height / 2);
            }
        }
    }
}
