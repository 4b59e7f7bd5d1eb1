namespace NorlaRia
{
    partial class UserControl_ConfirmRestore
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_ConfirmRestore));
            this.label_Title = new System.Windows.Forms.Label();
            this.label_Password = new System.Windows.Forms.Label();
            this.Btn_OK = new System.Windows.Forms.Button();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.label_HintTitle = new System.Windows.Forms.Label();
            this.label_Hint = new System.Windows.Forms.Label();
            this.pictureBox_TitleLine = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TitleLine)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.AccessibleDescription = null;
            this.label_Title.AccessibleName = null;
            resources.ApplyResources(this.label_Title, "label_Title");
            this.label_Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(80)))), ((int)(((byte)(70)))));
            this.label_Title.Name = "label_Title";
            // 
            // label_Password
            // 
            this.label_Password.AccessibleDescription = null;
            this.label_Password.AccessibleName = null;
            resources.ApplyResources(this.label_Password, "label_Password");
            this.label_Password.Name = "label_Password";
            // 
            // Btn_OK
            // 
            this.Btn_OK.AccessibleDescription = null;
            this.Btn_OK.AccessibleName = null;
            resources.ApplyResources(this.Btn_OK, "Btn_OK");
            this.Btn_OK.BackgroundImage = null;
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.UseVisualStyleBackColor = true;
            this.Btn_OK.Click += new System.EventHandler(this.Btn_Start_Click);
            // 
            // Btn_Cancel
            // 
            this.Btn_Cancel.AccessibleDescription = null;
            this.Btn_Cancel.AccessibleName = null;
            resources.ApplyResources(this.Btn_Cancel, "Btn_Cancel");
            this.Btn_Cancel.BackgroundImage = null;
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.UseVisualStyleBackColor = true;
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            // 
            // textBox_Password
            // 
            this.textBox_Password.AccessibleDescription = null;
            this.textBox_Password.AccessibleName = null;
            this.textBox_Password.AllowDrop = true;
            resources.ApplyResources(this.textBox_Password, "textBox_Password");
            this.textBox_Password.BackgroundImage = null;
            this.textBox_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Password.Name = "textBox_Password";
            // 
            // label_HintTitle
            // 
            this.label_HintTitle.AccessibleDescription = null;
            this.label_HintTitle.AccessibleName = null;
            resources.ApplyResources(this.label_HintTitle, "label_HintTitle");
            this.label_HintTitle.Name = "label_HintTitle";
            // 
            // label_Hint
            // 
            this.label_Hint.AccessibleDescription = null;
            this.label_Hint.AccessibleName = null;
            resources.ApplyResources(this.label_Hint, "label_Hint");
            this.label_Hint.Name = "label_Hint";
            // 
            // pictureBox_TitleLine
            // 
            this.pictureBox_TitleLine.AccessibleDescription = null;
            this.pictureBox_TitleLine.AccessibleName = null;
            resources.ApplyResources(this.pictureBox_TitleLine, "pictureBox_TitleLine");
            this.pictureBox_TitleLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.pictureBox_TitleLine.BackgroundImage = null;
            this.pictureBox_TitleLine.Font = null;
            this.pictureBox_TitleLine.ImageLocation = null;
            this.pictureBox_TitleLine.Name = "pictureBox_TitleLine";
            this.pictureBox_TitleLine.TabStop = false;
            // 
            // UserControl_ConfirmRestore
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.Controls.Add(this.label_Hint);
            this.Controls.Add(this.label_HintTitle);
            this.Controls.Add(this.textBox_Password);
            this.Controls.Add(this.Btn_Cancel);
            this.Controls.Add(this.Btn_OK);
            this.Controls.Add(this.label_Password);
            this.Controls.Add(this.pictureBox_TitleLine);
            this.Controls.Add(this.label_Title);
            this.Font = null;
            this.Name = "UserControl_ConfirmRestore";
            this.VisibleChanged += new System.EventHandler(this.UserControl_ConfirmRestore_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TitleLine)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_Title;
        private System.Windows.Forms.PictureBox pictureBox_TitleLine;
        private System.Windows.Forms.Label label_Password;
        private System.Windows.Forms.Button Btn_OK;
        private System.Windows.Forms.Button Btn_Cancel;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.Label label_HintTitle;
        private System.Windows.Forms.Label label_Hint;
    }
}
