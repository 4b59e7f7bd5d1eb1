namespace NorlaRia
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.timer_FindeRyMain = new System.Windows.Forms.Timer(this.components);
            this.panel_Main = new System.Windows.Forms.Panel();
            this.label_TestUIMode = new System.Windows.Forms.Label();
            this.label_Help = new System.Windows.Forms.Label();
            this.label_Settings = new System.Windows.Forms.Label();
            this.label_Restore = new System.Windows.Forms.Label();
            this.label_Backup = new System.Windows.Forms.Label();
            this.icon_Help = new System.Windows.Forms.PictureBox();
            this.icon_Settings = new System.Windows.Forms.PictureBox();
            this.icon_Restore = new System.Windows.Forms.PictureBox();
            this.icon_Backup = new System.Windows.Forms.PictureBox();
            this.panel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icon_Help)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon_Settings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon_Restore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon_Backup)).BeginInit();
            this.SuspendLayout();
            // 
            // timer_FindeRyMain
            // 
            this.timer_FindeRyMain.Enabled = true;
            this.timer_FindeRyMain.Interval = 300;
            this.timer_FindeRyMain.Tick += new System.EventHandler(this.timer_FindeRyMain_Tick);
            // 
            // panel_Main
            // 
            this.panel_Main.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel_Main.BackgroundImage = global::NorlaRia.Properties.Resources.eRecovery_Telmetix_Bg;
            resources.ApplyResources(this.panel_Main, "panel_Main");
            this.panel_Main.Controls.Add(this.label_TestUIMode);
            this.panel_Main.Controls.Add(this.label_Help);
            this.panel_Main.Controls.Add(this.label_Settings);
            this.panel_Main.Controls.Add(this.label_Restore);
            this.panel_Main.Controls.Add(this.label_Backup);
            this.panel_Main.Controls.Add(this.icon_Help);
            this.panel_Main.Controls.Add(this.icon_Settings);
            this.panel_Main.Controls.Add(this.icon_Restore);
            this.panel_Main.Controls.Add(this.icon_Backup);
            this.panel_Main.Name = "panel_Main";
            // 
            // label_TestUIMode
            // 
            resources.ApplyResources(this.label_TestUIMode, "label_TestUIMode");
            this.label_TestUIMode.BackColor = System.Drawing.Color.Transparent;
            this.label_TestUIMode.ForeColor = System.Drawing.Color.Red;
            this.label_TestUIMode.Name = "label_TestUIMode";
            this.label_TestUIMode.Click += new System.EventHandler(this.label_TestUIMode_Click);
            // 
            // label_Help
            // 
            this.label_Help.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label_Help, "label_Help");
            this.label_Help.ForeColor = System.Drawing.Color.White;
            this.label_Help.Name = "label_Help";
            this.label_Help.MouseLeave += new System.EventHandler(this.label_Help_MouseLeave);
            this.label_Help.Click += new System.EventHandler(this.label_Help_Click);
            this.label_Help.MouseHover += new System.EventHandler(this.label_Help_MouseHover);
            // 
            // label_Settings
            // 
            this.label_Settings.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label_Settings, "label_Settings");
            this.label_Settings.ForeColor = System.Drawing.Color.White;
            this.label_Settings.Name = "label_Settings";
            this.label_Settings.MouseLeave += new System.EventHandler(this.label_Settings_MouseLeave);
            this.label_Settings.Click += new System.EventHandler(this.label_Settings_Click);
            this.label_Settings.MouseHover += new System.EventHandler(this.label_Settings_MouseHover);
            // 
            // label_Restore
            // 
            this.label_Restore.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label_Restore, "label_Restore");
            this.label_Restore.ForeColor = System.Drawing.Color.White;
            this.label_Restore.Name = "label_Restore";
            this.label_Restore.MouseLeave += new System.EventHandler(this.label_Restore_MouseLeave);
            this.label_Restore.Click += new System.EventHandler(this.label_Restore_Click);
            this.label_Restore.MouseHover += new System.EventHandler(this.label_Restore_MouseHover);
            // 
            // label_Backup
            // 
            this.label_Backup.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label_Backup, "label_Backup");
            this.label_Backup.ForeColor = System.Drawing.Color.White;
            this.label_Backup.Name = "label_Backup";
            this.label_Backup.MouseLeave += new System.EventHandler(this.label_Backup_MouseLeave);
            this.label_Backup.Click += new System.EventHandler(this.label_Backup_Click);
            this.label_Backup.MouseHover += new System.EventHandler(this.label_Backup_MouseHover);
            // 
            // icon_Help
            // 
            this.icon_Help.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.icon_Help, "icon_Help");
            this.icon_Help.Name = "icon_Help";
            this.icon_Help.TabStop = false;
            // 
            // icon_Settings
            // 
            this.icon_Settings.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.icon_Settings, "icon_Settings");
            this.icon_Settings.Name = "icon_Settings";
            this.icon_Settings.TabStop = false;
            // 
            // icon_Restore
            // 
            this.icon_Restore.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.icon_Restore, "icon_Restore");
            this.icon_Restore.Name = "icon_Restore";
            this.icon_Restore.TabStop = false;
            // 
            // icon_Backup
            // 
            this.icon_Backup.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.icon_Backup, "icon_Backup");
            this.icon_Backup.Name = "icon_Backup";
            this.icon_Backup.TabStop = false;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel_Main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.panel_Main.ResumeLayout(false);
            this.panel_Main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icon_Help)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon_Settings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon_Restore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icon_Backup)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel_Main;
        private System.Windows.Forms.PictureBox icon_Backup;
        private System.Windows.Forms.PictureBox icon_Help;
        private System.Windows.Forms.PictureBox icon_Settings;
        private System.Windows.Forms.PictureBox icon_Restore;
        private System.Windows.Forms.Label label_Backup;
        private System.Windows.Forms.Label label_Help;
        private System.Windows.Forms.Label label_Settings;
        private System.Windows.Forms.Label label_Restore;
        private System.Windows.Forms.Timer timer_FindeRyMain;
        private System.Windows.Forms.Label label_TestUIMode;
    }
}
