/*
 * Fills three labels with the disk, partition and size of the restore target, and returns OK or
 * Cancel to the caller. On Load, two synchronous SendMessage calls to the engine first register
 * this window and then request the data. WndProc catches the WM_COPYDATA reply, and
 * ShowPartitionInfo splits it into the labels before the dialog is first shown.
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
    /// Shows the partition the restore will overwrite and asks to go on (OK) or stop (Cancel).
    /// When the dialog opens it registers its window with the engine and asks for the restore
    /// partition; the engine answers with WM_COPYDATA RESTORE_PARTITION_INFO_DATA, the string
    /// "hard disk_&amp;E!_label(letter)_&amp;E!_size in GB", while that request is still being sent.
    /// </summary>
    public class Dlg_RestorePartitionInfo : Form
    {
        /// <summary>
        /// This is the same separator the password page uses when it sends data to the engine.
        /// </summary>
        private const string PARTITION_INFO_SEPARATOR = "_&E!_";

        private IContainer components = null;
        private int m_KernelHandle;
        private CBrandBase m_brandFn;
        private PictureBox pictureBox1;
        private Label label_Title;
        private Label label_Desp1;
        private Label label_DiskTitle;
        private Label label_Disk;
        private Label label_PartitionTitle;
        private Label label_Partition;
        private Label label_SizeTitle;
        private Label label_Size;
        private Button button_OK;
        private Button button_Cancel;

        public Dlg_RestorePartitionInfo(int kernelHandle, CBrandBase brandFn)
        {
            InitializeComponent();
            // The scaling mode follows MainForm's resolution check, as on the other dialogs.
            this.AutoScaleMode = CommonFuncs.IsSupportCurrentResolution ? AutoScaleMode.Dpi : AutoScaleMode.Font;

            m_KernelHandle = kernelHandle;
            m_brandFn = brandFn;
            SetUIStyle();
        }

        private void SetUIStyle()
        {
            pictureBox1.Image = m_brandFn.GetInfoIconEx_Img();
            label_Title.ForeColor = m_brandFn.m_colorBrand;

            // Only the form's direct children are walked; every control here is one, so each of
            // them gets the DPI-adjusted font.
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Font = CommonFuncs.ChangeFontSize(ctrl.Font, m_brandFn.fOS_DPIRateValue);
            }
        }

        /// <summary>
        /// The engine sends its replies to the window registered last, so this dialog registers
        /// itself before it asks for the partition.
        /// </summary>
        private void Dlg_RestorePartitionInfo_Load(object sender, EventArgs e)
        {
            // this.Handle goes as lParam so the engine can address its WM_COPYDATA reply to this
            // dialog.
            eRyImport.SendMessage(m_KernelHandle, (uint)eRyImport.WM.WM_KERNEL_COMMAND, (int)eRyImport.CommandWParam.REGISTER_UI_HANDLE, this.Handle);
            eRyImport.SendMessage(m_KernelHandle, (uint)eRyImport.WM.WM_KERNEL_COMMAND, (int)eRyImport.CommandWParam.GET_RESTORE_PARTITION_INFO, IntPtr.Zero);
        }

        protected override void WndProc(ref Message m)
        {
            // Other WM_COPYDATA messages and all other messages go straight to base.WndProc
            // untouched.
            if (m.Msg == (int)eRyImport.WM.WM_COPYDATA && m.WParam.ToInt32() == (int)eRyImport.CommandWParam.RESTORE_PARTITION_INFO_DATA)
            {
                // A WM_COPYDATA payload is valid only while the message is being handled, so it is
                // turned into a string here, before base.WndProc runs.
                ShowPartitionInfo(new CommonFuncs().ReceiveMessageString(m.LParam));
            }
            base.WndProc(ref m);
        }

        private void ShowPartitionInfo(string szPartitionInfo)
        {
            // With StringSplitOptions.None, empty fields are kept: "Disk 0_&E!_C:_&E!_120" gives
            // "Disk 0", "C:" and "120". A reply with fewer than three fields throws
            // IndexOutOfRangeException in the lines below, and extra fields are ignored.
            string[] szFields = szPartitionInfo.Split(new string[] { PARTITION_INFO_SEPARATOR }, StringSplitOptions.None);
            label_Disk.Text = szFields[0];
            label_Partition.Text = szFields[1];
            label_Size.Text = szFields[2];
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_RestorePartitionInfo));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_Title = new System.Windows.Forms.Label();
            this.label_Desp1 = new System.Windows.Forms.Label();
            this.label_DiskTitle = new System.Windows.Forms.Label();
            this.label_Disk = new System.Windows.Forms.Label();
            this.label_PartitionTitle = new System.Windows.Forms.Label();
            this.label_Partition = new System.Windows.Forms.Label();
            this.label_SizeTitle = new System.Windows.Forms.Label();
            this.label_Size = new System.Windows.Forms.Label();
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
            // label_DiskTitle
            // 
            resources.ApplyResources(this.label_DiskTitle, "label_DiskTitle");
            this.label_DiskTitle.ForeColor = System.Drawing.Color.Black;
            this.label_DiskTitle.Name = "label_DiskTitle";
            // 
            // label_Disk
            // 
            resources.ApplyResources(this.label_Disk, "label_Disk");
            this.label_Disk.ForeColor = System.Drawing.Color.Black;
            this.label_Disk.Name = "label_Disk";
            // 
            // label_PartitionTitle
            // 
            resources.ApplyResources(this.label_PartitionTitle, "label_PartitionTitle");
            this.label_PartitionTitle.ForeColor = System.Drawing.Color.Black;
            this.label_PartitionTitle.Name = "label_PartitionTitle";
            // 
            // label_Partition
            // 
            resources.ApplyResources(this.label_Partition, "label_Partition");
            this.label_Partition.ForeColor = System.Drawing.Color.Black;
            this.label_Partition.Name = "label_Partition";
            // 
            // label_SizeTitle
            // 
            resources.ApplyResources(this.label_SizeTitle, "label_SizeTitle");
            this.label_SizeTitle.ForeColor = System.Drawing.Color.Black;
            this.label_SizeTitle.Name = "label_SizeTitle";
            // 
            // label_Size
            // 
            resources.ApplyResources(this.label_Size, "label_Size");
            this.label_Size.ForeColor = System.Drawing.Color.Black;
            this.label_Size.Name = "label_Size";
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
            // Dlg_RestorePartitionInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.label_Desp1);
            this.Controls.Add(this.label_DiskTitle);
            this.Controls.Add(this.label_Disk);
            this.Controls.Add(this.label_PartitionTitle);
            this.Controls.Add(this.label_Partition);
            this.Controls.Add(this.label_SizeTitle);
            this.Controls.Add(this.label_Size);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_RestorePartitionInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.Dlg_RestorePartitionInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
