/*
 * Shows a fixed, centered confirmation dialog that returns OK or Cancel to the caller through
 * ShowDialog, with Enter and Esc mapped to the two buttons. The constructor builds the controls
 * and picks the scaling mode. It then applies the brand icon, the title color and DPI-adjusted
 * fonts from the CBrandBase it is given.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlririoLib;
using AlririoLib.Brand_Class;

namespace NorlaRia
{
    /// <summary>
    /// Asks the user to confirm the restore before it starts. OK lets the caller go on to the
    /// restore, which ends with a reboot; Cancel stops the restore.
    /// </summary>
    public class Dlg_ConfirmRestore : Form
    {
        private IContainer components = null;
        private CBrandBase m_brandFn;
        private PictureBox pictureBox1;
        private Label label_Title;
        private Label label_Desp1;
        private Label label_Desp2;
        private Button button_OK;
        private Button button_Cancel;

        public Dlg_ConfirmRestore(CBrandBase brandFn)
        {
            // Must run first: it creates the controls that SetUIStyle touches, and it sets
            // AutoScaleMode to Dpi, which the next line then replaces.
            InitializeComponent();
            // The scaling mode follows MainForm's resolution check, as on the other dialogs.
            this.AutoScaleMode = CommonFuncs.IsSupportCurrentResolution ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            m_brandFn = brandFn;
            SetUIStyle();
        }

        private void SetUIStyle()
        {
            // A null brandFn fails here with NullReferenceException, because the constructor
            // stores it without a check.
            pictureBox1.Image = m_brandFn.GetInfoIconEx_Img();
            label_Title.ForeColor = m_brandFn.m_colorBrand;

            // Each font is replaced by what ChangeFontSize returns for the brand's DPI rate,
            // starting from the font the resources gave the control.
            label_Title.Font = CommonFuncs.ChangeFontSize(label_Title.Font, m_brandFn.fOS_DPIRateValue);
            label_Desp1.Font = CommonFuncs.ChangeFontSize(label_Desp1.Font, m_brandFn.fOS_DPIRateValue);
            label_Desp2.Font = CommonFuncs.ChangeFontSize(label_Desp2.Font, m_brandFn.fOS_DPIRateValue);
            button_OK.Font = CommonFuncs.ChangeFontSize(button_OK.Font, m_brandFn.fOS_DPIRateValue);
            button_Cancel.Font = CommonFuncs.ChangeFontSize(button_Cancel.Font, m_brandFn.fOS_DPIRateValue);
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
            // return this value.
            this.DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_ConfirmRestore));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_Title = new System.Windows.Forms.Label();
            this.label_Desp1 = new System.Windows.Forms.Label();
            this.label_Desp2 = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            // 
            // label_Title
            // 
            resources.ApplyResources(this.label_Title, "label_Title");
            this.label_Title.Name = "label_Title";
            // 
            // label_Desp1
            // 
            resources.ApplyResources(this.label_Desp1, "label_Desp1");
            this.label_Desp1.ForeColor = System.Drawing.Color.Black;
            this.label_Desp1.Name = "label_Desp1";
            // 
            // label_Desp2
            // 
            resources.ApplyResources(this.label_Desp2, "label_Desp2");
            this.label_Desp2.ForeColor = System.Drawing.Color.Black;
            this.label_Desp2.Name = "label_Desp2";
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.ForeColor = System.Drawing.Color.Black;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.ForeColor = System.Drawing.Color.Black;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // Dlg_ConfirmRestore
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.label_Desp1);
            this.Controls.Add(this.label_Desp2);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_ConfirmRestore";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
