/*
 * Builds one radio button for each operating system reported on a dual-load disk, with the first
 * one checked. On OK it posts the checked number to the engine window whose handle the caller
 * passes in; Cancel posts nothing. The constructor runs InitializeComponent, picks the scaling
 * mode, fills panel_OS through AddOSChoices and then applies brand colors and fonts. GetSelectedOS
 * reads back the Tag stored on each button.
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
    /// On a dual-load computer, lets the user choose the operating system to restore. The two
    /// choices are named by the types the engine reports for the first and the second system
    /// (OS_ENUM: XP 1, Vista 2, Win7 3); the first is chosen at the start. OK tells the engine the
    /// chosen system (kRestoreSelectOS, 1 = first OS, 2 = second OS), so that the restore posted
    /// afterwards restores that system.
    /// </summary>
    public class Dlg_DualLoadSelectOS : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Window handle of the engine; only the OK click uses it, to post the selection.
        /// </summary>
        private int m_KernelHandle;
        private CBrandBase m_brandFn;
        private PictureBox pictureBox1;
        private Label label_Title;
        private Label label_Desp1;
        private FlowLayoutPanel panel_OS;
        private Button button_OK;
        private Button button_Cancel;

        public Dlg_DualLoadSelectOS(int kernelHandle, int nFirstOS, int nSecondOS, CBrandBase brandFn)
        {
            InitializeComponent();
            // The scaling mode follows MainForm's resolution check, as on the other dialogs.
            this.AutoScaleMode = CommonFuncs.IsSupportCurrentResolution ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            m_KernelHandle = kernelHandle;
            m_brandFn = brandFn;
            AddOSChoices(nFirstOS, nSecondOS);
            SetUIStyle();
        }

        private void AddOSChoices(int nFirstOS, int nSecondOS)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Dlg_DualLoadSelectOS));
            string szChoiceText = resources.GetString("radioButton_OS.Text");
            int[] nOSTypes = { nFirstOS, nSecondOS };

            // i runs 1 and 2, so the number shown in the text, the Tag and the value posted all
            // share one count, while nOSTypes is read at i - 1.
            for (int i = 1; i <= nOSTypes.Length; i++)
            {
                RadioButton radioButton_OS = new RadioButton();
                radioButton_OS.AutoSize = true;
                // The resource text is used as a format, with {0} taking the number and {1} the OS
                // name looked up by type: a second OS of type 3 gives number 2 and key "OSName_3".
                // A type with no such key gets a null name, which string.Format prints as empty.
                radioButton_OS.Text = string.Format(szChoiceText, i, resources.GetString("OSName_" + nOSTypes[i - 1]));
                radioButton_OS.Tag = i;
                // Radio buttons sharing panel_OS uncheck each other, so checking the first leaves
                // exactly one choice set before the user acts.
                radioButton_OS.Checked = (i == 1);
                panel_OS.Controls.Add(radioButton_OS);
            }
        }

        private int GetSelectedOS()
        {
            // Every control in panel_OS is cast to RadioButton, so any other kind of control
            // placed in the panel would throw InvalidCastException; 0 comes back only if no button
            // is checked.
            foreach (RadioButton radioButton_OS in panel_OS.Controls)
            {
                if (radioButton_OS.Checked)
                {
                    return (int)radioButton_OS.Tag;
                }
            }
            return 0;
        }

        private void SetUIStyle()
        {
            pictureBox1.Image = m_brandFn.GetInfoIconH_Img();
            label_Title.ForeColor = m_brandFn.m_colorBrand;

            label_Title.Font = CommonFuncs.ChangeFontSize(label_Title.Font, m_brandFn.fOS_DPIRateValue);
            label_Desp1.Font = CommonFuncs.ChangeFontSize(label_Desp1.Font, m_brandFn.fOS_DPIRateValue);
            // The radio buttons set no font of their own, so they take the panel's adjusted font.
            panel_OS.Font = CommonFuncs.ChangeFontSize(panel_OS.Font, m_brandFn.fOS_DPIRateValue);
            button_OK.Font = CommonFuncs.ChangeFontSize(button_OK.Font, m_brandFn.fOS_DPIRateValue);
            button_Cancel.Font = CommonFuncs.ChangeFontSize(button_Cancel.Font, m_brandFn.fOS_DPIRateValue);
        }

        /// <summary>
        /// The choice is posted before the caller posts the restore, so the engine has it first.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            eRyImport.PostMessage(m_KernelHandle, (uint)eRyImport.WM.WM_RECOVERY, (int)eRyImport.kernelEvent.kRestoreSelectOS, GetSelectedOS());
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_DualLoadSelectOS));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_Title = new System.Windows.Forms.Label();
            this.label_Desp1 = new System.Windows.Forms.Label();
            this.panel_OS = new System.Windows.Forms.FlowLayoutPanel();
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
            // panel_OS
            // 
            resources.ApplyResources(this.panel_OS, "panel_OS");
            this.panel_OS.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_OS.Name = "panel_OS";
            this.panel_OS.WrapContents = false;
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
            // Dlg_DualLoadSelectOS
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.label_Desp1);
            this.Controls.Add(this.panel_OS);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_DualLoadSelectOS";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
