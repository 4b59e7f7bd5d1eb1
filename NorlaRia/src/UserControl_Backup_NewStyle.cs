/*
 * Builds a white panel with two clickable backup choices, each made of a button with a title label
 * and a text label, and turns a click into a message posted to a main window handle given by the
 * caller. The constructor measures the screen DPI, stores it in the shared brand object, and picks
 * DPI or font scaling by checking whether the panel fits the primary monitor less the taskbar. It
 * then runs the designer setup and SetUIStyle, which takes images, colours and the font rate from
 * the brand object and reads a registry value to decide whether the tip icon shows. Mouse handlers
 * recolour each button group on hover, press and leave.
 */
namespace NorlaRia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
	using AlririoLib;
	using AlririoLib.Brand_Class;

    public class UserControl_Backup_NewStyle : UserControl
    {
        /// <summary>
        /// Owns the tool tip, so Dispose releases it here. The labels, buttons and icon are
        /// released through the Controls collection by the base Dispose.
        /// </summary>
        private IContainer components;
        private PictureBox tipIcon_BackupFD;
        private AlririoLib.LabelChangeDisableColor text_BackupApp;
        private AlririoLib.LabelChangeDisableColor text_BackupFD;
        private AlririoLib.LabelChangeDisableColor title_BackupApp;
        private AlririoLib.LabelChangeDisableColor title_BackupFD;
        private ToolTip toolTip_BackupFD;
        private ButtonNoBorder Btn_BackupApp;
        private ButtonNoBorder Btn_BackupFD;
        /// <summary>
        /// Window that receives the posted click messages. It is set in the constructor.
        /// </summary>
        private IntPtr m_MainUIHandle;
        /// <summary>
        /// Brand object shared with the caller. It supplies images, colours and the DPI rate, and
        /// it receives the measured DPI.
        /// </summary>
        private CBrandBase m_BrandFn;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control takes its layout and text from the resource file through ApplyResources,
        /// then gets fixed colours and a hand cursor. Only the two buttons get event handlers, so
        /// hovering over the labels recolours nothing. The single ToolTip is attached to every
        /// control, including the panel itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_Backup_NewStyle));
            this.toolTip_BackupFD = new System.Windows.Forms.ToolTip(this.components);
            this.text_BackupFD = new AlririoLib.LabelChangeDisableColor();
            this.text_BackupApp = new AlririoLib.LabelChangeDisableColor();
            this.title_BackupApp = new AlririoLib.LabelChangeDisableColor();
            this.title_BackupFD = new AlririoLib.LabelChangeDisableColor();
            this.tipIcon_BackupFD = new System.Windows.Forms.PictureBox();
            this.Btn_BackupApp = new AlririoLib.ButtonNoBorder();
            this.Btn_BackupFD = new AlririoLib.ButtonNoBorder();
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_BackupFD)).BeginInit();
            this.SuspendLayout();
            // 
            // text_BackupFD
            // 
            this.text_BackupFD.AccessibleDescription = null;
            this.text_BackupFD.AccessibleName = null;
            resources.ApplyResources(this.text_BackupFD, "text_BackupFD");
            this.text_BackupFD.BackColor = System.Drawing.Color.White;
            this.text_BackupFD.Cursor = System.Windows.Forms.Cursors.Hand;
            this.text_BackupFD.DisabledColor = System.Drawing.Color.Black;
            this.text_BackupFD.Name = "text_BackupFD";
            this.toolTip_BackupFD.SetToolTip(this.text_BackupFD, resources.GetString("text_BackupFD.ToolTip"));
            // 
            // text_BackupApp
            // 
            this.text_BackupApp.AccessibleDescription = null;
            this.text_BackupApp.AccessibleName = null;
            resources.ApplyResources(this.text_BackupApp, "text_BackupApp");
            this.text_BackupApp.BackColor = System.Drawing.Color.White;
            this.text_BackupApp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.text_BackupApp.DisabledColor = System.Drawing.Color.Black;
            this.text_BackupApp.Name = "text_BackupApp";
            this.toolTip_BackupFD.SetToolTip(this.text_BackupApp, resources.GetString("text_BackupApp.ToolTip"));
            // 
            // title_BackupApp
            // 
            this.title_BackupApp.AccessibleDescription = null;
            this.title_BackupApp.AccessibleName = null;
            resources.ApplyResources(this.title_BackupApp, "title_BackupApp");
            this.title_BackupApp.BackColor = System.Drawing.Color.White;
            this.title_BackupApp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.title_BackupApp.DisabledColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_BackupApp.ForeColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_BackupApp.Name = "title_BackupApp";
            this.toolTip_BackupFD.SetToolTip(this.title_BackupApp, resources.GetString("title_BackupApp.ToolTip"));
            // 
            // title_BackupFD
            // 
            this.title_BackupFD.AccessibleDescription = null;
            this.title_BackupFD.AccessibleName = null;
            resources.ApplyResources(this.title_BackupFD, "title_BackupFD");
            this.title_BackupFD.BackColor = System.Drawing.Color.White;
            this.title_BackupFD.Cursor = System.Windows.Forms.Cursors.Hand;
            this.title_BackupFD.DisabledColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_BackupFD.ForeColor = System.Drawing.Color.FromArgb(0, 80, 70);
            this.title_BackupFD.Name = "title_BackupFD";
            this.toolTip_BackupFD.SetToolTip(this.title_BackupFD, resources.GetString("title_BackupFD.ToolTip"));
            // 
            // tipIcon_BackupFD
            // 
            this.tipIcon_BackupFD.AccessibleDescription = null;
            this.tipIcon_BackupFD.AccessibleName = null;
            resources.ApplyResources(this.tipIcon_BackupFD, "tipIcon_BackupFD");
            this.tipIcon_BackupFD.BackColor = System.Drawing.Color.White;
            this.tipIcon_BackupFD.BackgroundImage = null;
            this.tipIcon_BackupFD.Font = null;
            this.tipIcon_BackupFD.ImageLocation = null;
            this.tipIcon_BackupFD.Name = "tipIcon_BackupFD";
            this.tipIcon_BackupFD.TabStop = false;
            this.toolTip_BackupFD.SetToolTip(this.tipIcon_BackupFD, resources.GetString("tipIcon_BackupFD.ToolTip"));
            // 
            // Btn_BackupApp
            // 
            this.Btn_BackupApp.AccessibleDescription = null;
            this.Btn_BackupApp.AccessibleName = null;
            resources.ApplyResources(this.Btn_BackupApp, "Btn_BackupApp");
            this.Btn_BackupApp.BackColor = System.Drawing.Color.White;
            this.Btn_BackupApp.BackgroundImage = null;
            this.Btn_BackupApp.BorderColor = System.Drawing.Color.Transparent;
            this.Btn_BackupApp.CornerColor = System.Drawing.Color.White;
            this.Btn_BackupApp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Btn_BackupApp.Font = null;
            this.Btn_BackupApp.ForeColor = System.Drawing.Color.White;
            this.Btn_BackupApp.Name = "Btn_BackupApp";
            this.Btn_BackupApp.TabStop = false;
            this.Btn_BackupApp.UseVisualStyleBackColor = false;
            this.Btn_BackupApp.MouseLeave += new System.EventHandler(this.Btn_BackupApp_MouseLeave);
            this.Btn_BackupApp.Click += new System.EventHandler(this.Btn_BackupApp_Click);
            this.Btn_BackupApp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_BackupApp_MouseDown);
            this.Btn_BackupApp.MouseHover += new System.EventHandler(this.Btn_BackupApp_MouseHover);
            this.toolTip_BackupFD.SetToolTip(this.Btn_BackupApp, resources.GetString("Btn_BackupApp.ToolTip"));
            // 
            // Btn_BackupFD
            // 
            this.Btn_BackupFD.AccessibleDescription = null;
            this.Btn_BackupFD.AccessibleName = null;
            resources.ApplyResources(this.Btn_BackupFD, "Btn_BackupFD");
            this.Btn_BackupFD.BackColor = System.Drawing.Color.White;
            this.Btn_BackupFD.BackgroundImage = null;
            this.Btn_BackupFD.BorderColor = System.Drawing.Color.White;
            this.Btn_BackupFD.CornerColor = System.Drawing.Color.White;
            this.Btn_BackupFD.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Btn_BackupFD.FlatAppearance.BorderSize = 0;
            this.Btn_BackupFD.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.Btn_BackupFD.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.Btn_BackupFD.Font = null;
            this.Btn_BackupFD.Name = "Btn_BackupFD";
            this.Btn_BackupFD.TabStop = false;
            this.Btn_BackupFD.UseVisualStyleBackColor = false;
            this.Btn_BackupFD.MouseLeave += new System.EventHandler(this.Btn_BackupFD_MouseLeave);
            this.Btn_BackupFD.Click += new System.EventHandler(this.Btn_BackupFD_Click);
            this.Btn_BackupFD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_BackupFD_MouseDown);
            this.Btn_BackupFD.MouseHover += new System.EventHandler(this.Btn_BackupFD_MouseHover);
            this.toolTip_BackupFD.SetToolTip(this.Btn_BackupFD, resources.GetString("Btn_BackupFD.ToolTip"));
            // 
            // UserControl_Backup_NewStyle
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.Controls.Add(this.text_BackupFD);
            this.Controls.Add(this.tipIcon_BackupFD);
            this.Controls.Add(this.text_BackupApp);
            this.Controls.Add(this.title_BackupApp);
            this.Controls.Add(this.title_BackupFD);
            this.Controls.Add(this.Btn_BackupApp);
            this.Controls.Add(this.Btn_BackupFD);
            this.Font = null;
            this.Name = "UserControl_Backup_NewStyle";
            this.toolTip_BackupFD.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((System.ComponentModel.ISupportInitialize)(this.tipIcon_BackupFD)).EndInit();
            this.ResumeLayout(false);

        }

        public UserControl_Backup_NewStyle(IntPtr uiHandle, CBrandBase brandFn)
        {
            // DPI is read from a Graphics created before InitializeComponent has added any child
            // controls.
            Graphics gfx = this.CreateGraphics();
            // The DPI is written into the shared brand object, so the caller's object sees this
            // value too.
            brandFn.OS_DPIValue = (int)gfx.DpiX;
            // Disposed at once because only DpiX is needed.
            gfx.Dispose();
            bool resolutionSupport = CheckResolutionSupported(brandFn.OS_DPIValue);

            if (resolutionSupport == true)
            {
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            }
            else
            {
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            }

            InitializeComponent();

            // InitializeComponent always sets Dpi scaling, so the choice made before it is applied
            // again here. Without this, the Font fallback for small screens would be lost.
            if (resolutionSupport == true)
            {
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            }
            else
            {
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            }

            // These must be set before SetUIStyle, which reads m_BrandFn.
            m_MainUIHandle = uiHandle;
            m_BrandFn = brandFn;
            // Runs last because it overwrites designer values such as colours, images and the tip
            // text.
            SetUIStyle();
        }

        /// <summary>
        /// Needs m_BrandFn set. The buttons get the brand's images for their normal state here, and
        /// the hover and press handlers change only back colours, never these images.
        /// </summary>
        private void SetUIStyle()
        {
            string tipString = AlririoLib.TextResource.MyTextResource.Tip_Backup;
            // This text replaces the tip loaded from the resources for the icon.
            toolTip_BackupFD.SetToolTip(this.tipIcon_BackupFD, tipString);
            // The warning icon is hidden only when the BurnWarning value exists and equals 0. A
            // missing key or value shows it.
            tipIcon_BackupFD.Visible = GetBurnWarningStatus();
            tipIcon_BackupFD.Image = m_BrandFn.GetTipBackup_Img();
            
            // Setting DisabledColor too keeps the brand colour when the title is disabled, instead
            // of the designer's fixed colour.
            title_BackupApp.ForeColor = title_BackupApp.DisabledColor = m_BrandFn.m_colorBrand;
            title_BackupFD.ForeColor = title_BackupFD.DisabledColor = m_BrandFn.m_colorBrand;
            Btn_BackupFD.Image = m_BrandFn.GetBackupFD_N_Img();
            Btn_BackupApp.Image = m_BrandFn.GetBackupApp_N_Img();

            //卡來調整字型
            title_BackupFD.Font = AlririoLib.CommonFuncs.ChangeFontSize(this.title_BackupFD.Font, m_BrandFn.fOS_DPIRateValue);
            title_BackupApp.Font = AlririoLib.CommonFuncs.ChangeFontSize(this.title_BackupApp.Font, m_BrandFn.fOS_DPIRateValue);
            text_BackupFD.Font = AlririoLib.CommonFuncs.ChangeFontSize(this.text_BackupFD.Font, m_BrandFn.fOS_DPIRateValue);
            text_BackupApp.Font = AlririoLib.CommonFuncs.ChangeFontSize(this.text_BackupApp.Font, m_BrandFn.fOS_DPIRateValue);
        }

        /// <summary>
        /// Width is never reduced by the taskbar, even when it is docked at a side. The result is
        /// true only when both the scaled width and the scaled height fit.
        /// </summary>
        public bool CheckResolutionSupported(int currentOSDPI)
        {
            AlririoLib.Struct.RECT taskbarPos = new AlririoLib.Struct.RECT();
            int taskbarHandle = AlririoLib.eRyImport.FindWindow("Shell_TrayWnd", "");
            AlririoLib.eRyImport.GetWindowRect(taskbarHandle, out taskbarPos);
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            int taskbarHeight = taskbarPos.right - taskbarPos.left > taskbarPos.bottom - taskbarPos.top ? taskbarPos.bottom - taskbarPos.top : 0;

            int currentWidth, currentHeight;
            int requireWidth, requireHeight;

            currentWidth = SystemInformation.PrimaryMonitorSize.Width;
            // Usable height leaves out the height of the window found by class "Shell_TrayWnd", so
            // a tall taskbar can make a screen fail the check.
            currentHeight = SystemInformation.PrimaryMonitorSize.Height - taskbarHeight;

            // The panel needs 776 by 492 pixels at 96 DPI, scaled by the current DPI with integer
            // division. At 144 DPI that is 1164 by 738.
            requireWidth = 776 * currentOSDPI / 96;
            requireHeight = 492 * currentOSDPI / 96;

            // At 96 DPI on a 1366 by 768 monitor with a 40-pixel bottom taskbar, 776 ≤ 1366 and
            // 492 ≤ 728, so this returns true. At 144 DPI the height needs 738, which is more than
            // 728, so it returns false.
            if (requireWidth > currentWidth || requireHeight > currentHeight)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Opens the key read-only under HKEY_LOCAL_MACHINE. The key is closed before the value is
        /// converted, and a value that Convert.ToInt32 cannot turn into a number throws instead of
        /// returning.
        /// </summary>
        public bool GetBurnWarningStatus()
        {
            Microsoft.Win32.RegistryKey RegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\eRecovery", false);
            if (RegKey != null)
            {
                object key = RegKey.GetValue("BurnWarning");
                RegKey.Close();
                if (key != null)
                {
                    if (Convert.ToInt32(key) == 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Callers can override the registry-based visibility set in the constructor. The last
        /// assignment wins.
        /// </summary>
        public bool tipIconVisibleValue
        {
            get
            {
                return this.tipIcon_BackupFD.Visible;
            }
            set
            {
                this.tipIcon_BackupFD.Visible = value;
            }
        }

        #region MouseEvent
        private void Btn_BackupFD_MouseHover(object sender, EventArgs e)
        {
            // The factory-default group also recolours its tip icon, which the application group
            // lacks.
            this.Btn_BackupFD.BackColor = title_BackupFD.BackColor = text_BackupFD.BackColor = tipIcon_BackupFD.BackColor = m_BrandFn.m_colorButton_H;
        }
        private void Btn_BackupFD_MouseLeave(object sender, EventArgs e)
        {
            this.Btn_BackupFD.BackColor = title_BackupFD.BackColor = text_BackupFD.BackColor = tipIcon_BackupFD.BackColor = AlririoLib.eRyConstants.COLOR_MOUSE_LEAVE_BUTTON;
        }
        private void Btn_BackupFD_Click(object sender, EventArgs e)
        {
            // The message is posted, so the click returns without waiting for the main window.
            // lParam 0 picks the factory-default backup, and 1 picks drivers and applications.
            AlririoLib.eRyImport.PostMessage(m_MainUIHandle.ToInt32(), (int)AlririoLib.ENUM.SYSCOMMAND.WM_USER_UISELF, 70000, 0);
        }

        /// <summary>
        /// MouseHover fires after the pointer has rested on the button, not on entry, so the
        /// highlight appears with a short delay.
        /// </summary>
        private void Btn_BackupApp_MouseHover(object sender, EventArgs e)
        {
            this.Btn_BackupApp.BackColor = title_BackupApp.BackColor = text_BackupApp.BackColor = m_BrandFn.m_colorButton_H;
        }
        private void Btn_BackupApp_MouseLeave(object sender, EventArgs e)
        {
            this.Btn_BackupApp.BackColor = title_BackupApp.BackColor = text_BackupApp.BackColor = AlririoLib.eRyConstants.COLOR_MOUSE_LEAVE_BUTTON;
        }
        /// <summary>
        /// Posts the same message as the factory-default button and differs only in lParam.
        /// </summary>
        private void Btn_BackupApp_Click(object sender, EventArgs e)
        {
            AlririoLib.eRyImport.PostMessage(m_MainUIHandle.ToInt32(), (int)AlririoLib.ENUM.SYSCOMMAND.WM_USER_UISELF, 70000, 1);
        }
        /// <summary>
        /// Sets the pressed colour on the same four controls as hover. Only MouseLeave brings back
        /// the neutral colour.
        /// </summary>
        private void Btn_BackupFD_MouseDown(object sender, MouseEventArgs e)
        {
            this.Btn_BackupFD.BackColor = title_BackupFD.BackColor = text_BackupFD.BackColor = tipIcon_BackupFD.BackColor = m_BrandFn.m_colorButton_P;
        }
        private void Btn_BackupApp_MouseDown(object sender, MouseEventArgs e)
        {
            this.Btn_BackupApp.BackColor = title_BackupApp.BackColor = text_BackupApp.BackColor = m_BrandFn.m_colorButton_P;
        }
        #endregion
    }
}
