namespace NorlaRia
{
    partial class UserControl_Restore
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_Restore));
            this.text_PartialRestore = new System.Windows.Forms.Label();
            this.text_RestoreFD = new System.Windows.Forms.Label();
            this.title_PartialRestore = new System.Windows.Forms.Label();
            this.title_RestoreFD = new System.Windows.Forms.Label();
            this.title_ReinstallApp = new System.Windows.Forms.Label();
            this.text_ReinstallApp = new System.Windows.Forms.Label();
            this.tipIcon_RestoreFD = new System.Windows.Forms.PictureBox();
            this.Btn_PartialRestore = new System.Windows.Forms.Button();
            this.Btn_RestoreFD = new System.Windows.Forms.Button();
            this.Btn_ReinstallApp = new System.Windows.Forms.Button();
            this.toolTip_PWProtect = new System.Windows.Forms.ToolTip(this.components);
            this.tipIcon_PartialRestore = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_RestoreFD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_PartialRestore)).BeginInit();
            this.SuspendLayout();
            // 
            // text_PartialRestore
            // 
            this.text_PartialRestore.AccessibleDescription = null;
            this.text_PartialRestore.AccessibleName = null;
            resources.ApplyResources(this.text_PartialRestore, "text_PartialRestore");
            this.text_PartialRestore.BackColor = System.Drawing.Color.White;
            this.text_PartialRestore.Name = "text_PartialRestore";
            this.toolTip_PWProtect.SetToolTip(this.text_PartialRestore, resources.GetString("text_PartialRestore.ToolTip"));
            // 
            // text_RestoreFD
            // 
            this.text_RestoreFD.AccessibleDescription = null;
            this.text_RestoreFD.AccessibleName = null;
            resources.ApplyResources(this.text_RestoreFD, "text_RestoreFD");
            this.text_RestoreFD.BackColor = System.Drawing.Color.White;
            this.text_RestoreFD.Name = "text_RestoreFD";
            this.toolTip_PWProtect.SetToolTip(this.text_RestoreFD, resources.GetString("text_RestoreFD.ToolTip"));
            // 
            // title_PartialRestore
            // 
            this.title_PartialRestore.AccessibleDescription = null;
            this.title_PartialRestore.AccessibleName = null;
            resources.ApplyResources(this.title_PartialRestore, "title_PartialRestore");
            this.title_PartialRestore.BackColor = System.Drawing.Color.White;
            this.title_PartialRestore.ForeColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_PartialRestore.Name = "title_PartialRestore";
            this.toolTip_PWProtect.SetToolTip(this.title_PartialRestore, resources.GetString("title_PartialRestore.ToolTip"));
            // 
            // title_RestoreFD
            // 
            this.title_RestoreFD.AccessibleDescription = null;
            this.title_RestoreFD.AccessibleName = null;
            resources.ApplyResources(this.title_RestoreFD, "title_RestoreFD");
            this.title_RestoreFD.BackColor = System.Drawing.Color.White;
            this.title_RestoreFD.ForeColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_RestoreFD.Name = "title_RestoreFD";
            this.toolTip_PWProtect.SetToolTip(this.title_RestoreFD, resources.GetString("title_RestoreFD.ToolTip"));
            // 
            // title_ReinstallApp
            // 
            this.title_ReinstallApp.AccessibleDescription = null;
            this.title_ReinstallApp.AccessibleName = null;
            resources.ApplyResources(this.title_ReinstallApp, "title_ReinstallApp");
            this.title_ReinstallApp.BackColor = System.Drawing.Color.White;
            this.title_ReinstallApp.ForeColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_ReinstallApp.Name = "title_ReinstallApp";
            this.toolTip_PWProtect.SetToolTip(this.title_ReinstallApp, resources.GetString("title_ReinstallApp.ToolTip"));
            // 
            // text_ReinstallApp
            // 
            this.text_ReinstallApp.AccessibleDescription = null;
            this.text_ReinstallApp.AccessibleName = null;
            resources.ApplyResources(this.text_ReinstallApp, "text_ReinstallApp");
            this.text_ReinstallApp.BackColor = System.Drawing.Color.White;
            this.text_ReinstallApp.Name = "text_ReinstallApp";
            this.toolTip_PWProtect.SetToolTip(this.text_ReinstallApp, resources.GetString("text_ReinstallApp.ToolTip"));
            // 
            // tipIcon_RestoreFD
            // 
            this.tipIcon_RestoreFD.AccessibleDescription = null;
            this.tipIcon_RestoreFD.AccessibleName = null;
            resources.ApplyResources(this.tipIcon_RestoreFD, "tipIcon_RestoreFD");
            this.tipIcon_RestoreFD.BackColor = System.Drawing.Color.White;
            this.tipIcon_RestoreFD.BackgroundImage = null;
            this.tipIcon_RestoreFD.Font = null;
            this.tipIcon_RestoreFD.ImageLocation = null;
            this.tipIcon_RestoreFD.Name = "tipIcon_RestoreFD";
            this.tipIcon_RestoreFD.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.tipIcon_RestoreFD, resources.GetString("tipIcon_RestoreFD.ToolTip"));
            // 
            // Btn_PartialRestore
            // 
            this.Btn_PartialRestore.AccessibleDescription = null;
            this.Btn_PartialRestore.AccessibleName = null;
            resources.ApplyResources(this.Btn_PartialRestore, "Btn_PartialRestore");
            this.Btn_PartialRestore.BackgroundImage = null;
            this.Btn_PartialRestore.Font = null;
            this.Btn_PartialRestore.Name = "Btn_PartialRestore";
            this.Btn_PartialRestore.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.Btn_PartialRestore, resources.GetString("Btn_PartialRestore.ToolTip"));
            this.Btn_PartialRestore.MouseLeave += new System.EventHandler(this.Btn_PartialRestore_MouseLeave);
            this.Btn_PartialRestore.Click += new System.EventHandler(this.Btn_PartialRestore_Click);
            this.Btn_PartialRestore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_PartialRestore_MouseDown);
            this.Btn_PartialRestore.MouseHover += new System.EventHandler(this.Btn_PartialRestore_MouseHover);
            this.Btn_PartialRestore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_PartialRestore_MouseUp);
            // 
            // Btn_RestoreFD
            // 
            this.Btn_RestoreFD.AccessibleDescription = null;
            this.Btn_RestoreFD.AccessibleName = null;
            resources.ApplyResources(this.Btn_RestoreFD, "Btn_RestoreFD");
            this.Btn_RestoreFD.BackgroundImage = null;
            this.Btn_RestoreFD.Font = null;
            this.Btn_RestoreFD.Name = "Btn_RestoreFD";
            this.Btn_RestoreFD.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.Btn_RestoreFD, resources.GetString("Btn_RestoreFD.ToolTip"));
            this.Btn_RestoreFD.MouseLeave += new System.EventHandler(this.Btn_RestoreFD_MouseLeave);
            this.Btn_RestoreFD.Click += new System.EventHandler(this.Btn_RestoreFD_Click);
            this.Btn_RestoreFD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_RestoreFD_MouseDown);
            this.Btn_RestoreFD.MouseHover += new System.EventHandler(this.Btn_RestoreFD_MouseHover);
            this.Btn_RestoreFD.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_RestoreFD_MouseUp);
            // 
            // Btn_ReinstallApp
            // 
            this.Btn_ReinstallApp.AccessibleDescription = null;
            this.Btn_ReinstallApp.AccessibleName = null;
            resources.ApplyResources(this.Btn_ReinstallApp, "Btn_ReinstallApp");
            this.Btn_ReinstallApp.BackgroundImage = null;
            this.Btn_ReinstallApp.Font = null;
            this.Btn_ReinstallApp.Name = "Btn_ReinstallApp";
            this.Btn_ReinstallApp.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.Btn_ReinstallApp, resources.GetString("Btn_ReinstallApp.ToolTip"));
            this.Btn_ReinstallApp.VisibleChanged += new System.EventHandler(this.Btn_ReinstallApp_VisibleChanged);
            this.Btn_ReinstallApp.MouseLeave += new System.EventHandler(this.Btn_ReinstallApp_MouseLeave);
            this.Btn_ReinstallApp.Click += new System.EventHandler(this.Btn_ReinstallApp_Click);
            this.Btn_ReinstallApp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_ReinstallApp_MouseDown);
            this.Btn_ReinstallApp.MouseHover += new System.EventHandler(this.Btn_ReinstallApp_MouseHover);
            this.Btn_ReinstallApp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_ReinstallApp_MouseUp);
            // 
            // tipIcon_PartialRestore
            // 
            this.tipIcon_PartialRestore.AccessibleDescription = null;
            this.tipIcon_PartialRestore.AccessibleName = null;
            resources.ApplyResources(this.tipIcon_PartialRestore, "tipIcon_PartialRestore");
            this.tipIcon_PartialRestore.BackColor = System.Drawing.Color.White;
            this.tipIcon_PartialRestore.BackgroundImage = null;
            this.tipIcon_PartialRestore.Font = null;
            this.tipIcon_PartialRestore.ImageLocation = null;
            this.tipIcon_PartialRestore.Name = "tipIcon_PartialRestore";
            this.tipIcon_PartialRestore.TabStop = false;
            this.toolTip_PWProtect.SetToolTip(this.tipIcon_PartialRestore, resources.GetString("tipIcon_PartialRestore.ToolTip"));
            // 
            // UserControl_Restore
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.Controls.Add(this.tipIcon_PartialRestore);
            this.Controls.Add(this.tipIcon_RestoreFD);
            this.Controls.Add(this.text_ReinstallApp);
            this.Controls.Add(this.text_PartialRestore);
            this.Controls.Add(this.text_RestoreFD);
            this.Controls.Add(this.title_ReinstallApp);
            this.Controls.Add(this.title_PartialRestore);
            this.Controls.Add(this.title_RestoreFD);
            this.Controls.Add(this.Btn_ReinstallApp);
            this.Controls.Add(this.Btn_PartialRestore);
            this.Controls.Add(this.Btn_RestoreFD);
            this.Font = null;
            this.Name = "UserControl_Restore";
            this.toolTip_PWProtect.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_RestoreFD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_PartialRestore)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox tipIcon_RestoreFD;
        private System.Windows.Forms.Label text_PartialRestore;
        private System.Windows.Forms.Label text_RestoreFD;
        private System.Windows.Forms.Label title_PartialRestore;
        private System.Windows.Forms.Label title_RestoreFD;
        private System.Windows.Forms.Button Btn_PartialRestore;
        private System.Windows.Forms.Button Btn_RestoreFD;
        private System.Windows.Forms.Label title_ReinstallApp;
        private System.Windows.Forms.Label text_ReinstallApp;
        private System.Windows.Forms.Button Btn_ReinstallApp;
        private System.Windows.Forms.ToolTip toolTip_PWProtect;
        private System.Windows.Forms.PictureBox tipIcon_PartialRestore;
    }
}
