/*
 * Builds a white panel with two image buttons that each post a backup request to the main window
 * as WM_USER_UISELF with wParam 70000; the lParam tells the two requests apart. The constructor
 * scales both buttons by the brand's DPI rate after InitializeComponent has sized them from
 * resources. It then stores the window handle and brand object and calls SetUIStyle to apply brand
 * text, colors, images and fonts. While the pointer moves over a button and presses it, the
 * button's image cycles through the brand's N, H and P bitmaps. A registry value decides whether
 * the warning tip icon starts visible.
 */
using System;
using Microsoft.Win32 ;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlririoLib ;
using AlririoLib.Struct;
using AlririoLib.TextResource;
using AlririoLib.Brand_Class;

namespace NorlaRia
{
	public class UserControl_Backup : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox tipIcon_BackupFD;
		private System.Windows.Forms.Label text_BackupApp;
		private System.Windows.Forms.Label text_BackupFD;
		private System.Windows.Forms.Label title_BackupApp;
		private System.Windows.Forms.Label title_BackupFD;
		private System.Windows.Forms.Button Btn_BackupApp;
		private System.Windows.Forms.Button Btn_BackupFD;
		private System.Windows.Forms.ToolTip toolTip_BackupFD;
		/// <summary>
		/// Main window that receives the backup requests; it is set once in the constructor and
		/// converted with ToInt32 for each post.
		/// </summary>
		private IntPtr m_MainUIHandle;
		/// <summary>
		/// Supplies the images, brand color and DPI rates; SetUIStyle and every mouse handler read
		/// it.
		/// </summary>
		private CBrandBase m_BrandFn;	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is created in InitializeComponent and owns toolTip_BackupFD, so disposing
			// it also releases the tooltip.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl_Backup));
			this.text_BackupApp = new System.Windows.Forms.Label();
			this.text_BackupFD = new System.Windows.Forms.Label();
			this.title_BackupApp = new System.Windows.Forms.Label();
			this.title_BackupFD = new System.Windows.Forms.Label();
			this.toolTip_BackupFD = new System.Windows.Forms.ToolTip(this.components);
			this.tipIcon_BackupFD = new System.Windows.Forms.PictureBox();
			this.Btn_BackupApp = new System.Windows.Forms.Button();
			this.Btn_BackupFD = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.tipIcon_BackupFD)).BeginInit();
			this.SuspendLayout();
			// 
			// text_BackupApp
			// 
			this.text_BackupApp.AccessibleDescription = null;
			this.text_BackupApp.AccessibleName = null;
			resources.ApplyResources(this.text_BackupApp, "text_BackupApp");
			this.text_BackupApp.BackColor = System.Drawing.Color.White;
			this.text_BackupApp.Name = "text_BackupApp";
			this.toolTip_BackupFD.SetToolTip(this.text_BackupApp, resources.GetString("text_BackupApp.ToolTip"));
			// 
			// text_BackupFD
			// 
			this.text_BackupFD.AccessibleDescription = null;
			this.text_BackupFD.AccessibleName = null;
			resources.ApplyResources(this.text_BackupFD, "text_BackupFD");
			this.text_BackupFD.BackColor = System.Drawing.Color.White;
			this.text_BackupFD.Name = "text_BackupFD";
			this.toolTip_BackupFD.SetToolTip(this.text_BackupFD, resources.GetString("text_BackupFD.ToolTip"));
			// 
			// title_BackupApp
			// 
			this.title_BackupApp.AccessibleDescription = null;
			this.title_BackupApp.AccessibleName = null;
			resources.ApplyResources(this.title_BackupApp, "title_BackupApp");
			this.title_BackupApp.BackColor = System.Drawing.Color.White;
			this.title_BackupApp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(80)))), ((int)(((byte)(70)))));
			this.title_BackupApp.Name = "title_BackupApp";
			this.toolTip_BackupFD.SetToolTip(this.title_BackupApp, resources.GetString("title_BackupApp.ToolTip"));
			// 
			// title_BackupFD
			// 
			this.title_BackupFD.AccessibleDescription = null;
			this.title_BackupFD.AccessibleName = null;
			resources.ApplyResources(this.title_BackupFD, "title_BackupFD");
			this.title_BackupFD.BackColor = System.Drawing.Color.White;
			this.title_BackupFD.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(80)))), ((int)(((byte)(70)))));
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
			this.Btn_BackupApp.BackgroundImage = null;
			this.Btn_BackupApp.Font = null;
			this.Btn_BackupApp.ForeColor = System.Drawing.Color.Transparent;
			this.Btn_BackupApp.Name = "Btn_BackupApp";
			this.Btn_BackupApp.TabStop = false;
			this.toolTip_BackupFD.SetToolTip(this.Btn_BackupApp, resources.GetString("Btn_BackupApp.ToolTip"));
			this.Btn_BackupApp.MouseLeave += new System.EventHandler(this.Btn_BackupApp_MouseLeave);
			this.Btn_BackupApp.Click += new System.EventHandler(this.Btn_BackupApp_Click);
			this.Btn_BackupApp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_BackupApp_MouseDown);
			this.Btn_BackupApp.MouseHover += new System.EventHandler(this.Btn_BackupApp_MouseHover);
			this.Btn_BackupApp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_BackupApp_MouseUp);
			// 
			// Btn_BackupFD
			// 
			this.Btn_BackupFD.AccessibleDescription = null;
			this.Btn_BackupFD.AccessibleName = null;
			resources.ApplyResources(this.Btn_BackupFD, "Btn_BackupFD");
			this.Btn_BackupFD.BackgroundImage = null;
			this.Btn_BackupFD.FlatAppearance.BorderSize = 0;
			this.Btn_BackupFD.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
			this.Btn_BackupFD.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
			this.Btn_BackupFD.Font = null;
			this.Btn_BackupFD.Name = "Btn_BackupFD";
			this.Btn_BackupFD.TabStop = false;
			this.toolTip_BackupFD.SetToolTip(this.Btn_BackupFD, resources.GetString("Btn_BackupFD.ToolTip"));
			this.Btn_BackupFD.MouseLeave += new System.EventHandler(this.Btn_BackupFD_MouseLeave);
			this.Btn_BackupFD.Click += new System.EventHandler(this.Btn_BackupFD_Click);
			this.Btn_BackupFD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_BackupFD_MouseDown);
			this.Btn_BackupFD.MouseHover += new System.EventHandler(this.Btn_BackupFD_MouseHover);
			this.Btn_BackupFD.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_BackupFD_MouseUp);
			// 
			// UserControl_Backup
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
			this.Name = "UserControl_Backup";
			this.toolTip_BackupFD.SetToolTip(this, resources.GetString("$this.ToolTip"));
			((System.ComponentModel.ISupportInitialize)(this.tipIcon_BackupFD)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public UserControl_Backup( IntPtr uiHandle, CBrandBase brandFn )
		{
			this.AutoScaleMode = AlririoLib.CommonFuncs.SetAutoScaleMode() ;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitializeComponent sets AutoScaleMode to Dpi, so the chosen mode is assigned again
			// afterwards to take effect.
			this.AutoScaleMode = AlririoLib.CommonFuncs.SetAutoScaleMode() ;
			
			// 修正DPI與非DPI的實體大小。
			this.Btn_BackupFD.Width  = (int)( this.Btn_BackupFD.Width  * brandFn.DPIRateValue ) ;
			// Sizes come from resources in InitializeComponent, so scaling must follow it. At a
			// rate of 1.25 a 100 px side becomes 125; the cast truncates fractions.
			this.Btn_BackupFD.Height = (int)( this.Btn_BackupFD.Height * brandFn.DPIRateValue ) ;

			// The applications button is scaled by the same rate as the system image button above.
			this.Btn_BackupApp.Width  = (int)( this.Btn_BackupApp.Width  * brandFn.DPIRateValue ) ;
			this.Btn_BackupApp.Height = (int)( this.Btn_BackupApp.Height * brandFn.DPIRateValue ) ;

			this.m_MainUIHandle = uiHandle ;
			this.m_BrandFn = brandFn ;
            
			// SetUIStyle reads m_BrandFn, so it must run after the field is assigned.
			this.SetUIStyle() ;
		}

		/// <summary>
		/// Runs once from the constructor. It sets the tip icon's tooltip and visibility, then the
		/// brand images, title colors and fonts, replacing what the resources supplied.
		/// </summary>
		private void SetUIStyle()
		{
			String	strTipBackupString = "";
			
			strTipBackupString = MyTextResource.Tip_Backup;

			// Overrides the tooltip text that the resources gave the icon in InitializeComponent.
			toolTip_BackupFD.SetToolTip(tipIcon_BackupFD, strTipBackupString);

			// The icon is hidden only when the registry turns the burn warning off.
			tipIcon_BackupFD.Visible = GetBurnWarningStatus();

			this.tipIcon_BackupFD.Image		= this.m_BrandFn.GetTipBackup_Img() ;

                        //顏色設值。
			this.title_BackupApp.ForeColor = this.m_BrandFn.m_colorBrand ;
			this.title_BackupFD.ForeColor = this.m_BrandFn.m_colorBrand ;

			// Both buttons start on their N image, the same state that MouseLeave and MouseUp
			// return to.
			this.Btn_BackupFD.Image		= this.m_BrandFn.GetBackupFD_N_Img() ;
			this.Btn_BackupApp.Image	= this.m_BrandFn.GetBackupApp_N_Img() ;

			//在 OS DPI為120時　元件是相對於100%大小，故須在define 增加OS_DPIRateValue ：　120 / 96 = 1.25
			this.title_BackupFD.Font   = CommonFuncs.ChangeFontSize(this.title_BackupFD.Font,  this.m_BrandFn.fOS_DPIRateValue ) ;
			this.title_BackupApp.Font  = CommonFuncs.ChangeFontSize(this.title_BackupApp.Font, this.m_BrandFn.fOS_DPIRateValue ) ;
			this.text_BackupFD.Font    = CommonFuncs.ChangeFontSize(this.text_BackupFD.Font,   this.m_BrandFn.fOS_DPIRateValue ) ;
			this.text_BackupApp.Font   = CommonFuncs.ChangeFontSize(this.text_BackupApp.Font,  this.m_BrandFn.fOS_DPIRateValue ) ;	
			
		}

		/// <summary>
		/// Returns true, so the warning icon shows, unless the HKLM key exists and BurnWarning
		/// converts to 0. A missing key or value also gives true, and a value Convert.ToInt32
		/// cannot parse throws.
		/// </summary>
		public bool GetBurnWarningStatus()
		{
			RegistryKey hive = Registry.LocalMachine;
			// Opened read-only; OpenSubKey returns null when the key is missing, and that case
			// falls through to true.
			RegistryKey key = hive.OpenSubKey( @"SOFTWARE\OEM\Recovery Management\eRecovery", false );

			if( key != null )
			{
				Object	BurnWarningVal = key.GetValue( "BurnWarning" );
				// The value has already been read, so the key can be closed before the value is
				// checked.
				key.Close();

				if( BurnWarningVal != null )
				{
					// A DWORD 0 or the string "0" both give false; "1" or any other nonzero number
					// gives true.
					if( Convert.ToInt32(BurnWarningVal)  == 0  )
					{
						return false;
					}
				}//if( BurnWarningVal != null )
			}
     
			return true ;
			
		}
		
		/// <summary>
		/// Lets the owner override the visibility taken from the registry.
		/// </summary>
		public bool tipIconVisibleValue
		{
			// The getter reports false whenever the control or one of its parents is hidden, even
			// if the icon itself was set visible.
			get
			{
				return(this.tipIcon_BackupFD.Visible);
			}
			
			set
			{
				this.tipIcon_BackupFD.Visible = value;
			}			
		}

		private void Btn_BackupFD_MouseHover(object sender, System.EventArgs e)
		{
			// Images track button state: hover H, press P, and release or leave return to N even
			// while the pointer stays over it.
			this.Btn_BackupFD.Image		= this.m_BrandFn.GetBackupFD_H_Img() ;
		}

		private void Btn_BackupFD_MouseLeave(object sender, System.EventArgs e)
		{
			this.Btn_BackupFD.Image		= this.m_BrandFn.GetBackupFD_N_Img() ;
		}

		private void Btn_BackupFD_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Btn_BackupFD.Image		= this.m_BrandFn.GetBackupFD_P_Img() ;
		}

		private void Btn_BackupFD_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Btn_BackupFD.Image		= this.m_BrandFn.GetBackupFD_N_Img() ;
		}
        
		private void Btn_BackupFD_Click(object sender, System.EventArgs e)
		{
			// Posts WM_USER_UISELF with 70000 to the main window; lParam 0 selects the system image backup,
			// 1 the applications. PostMessage does not wait for handling.
			eRyImport.PostMessage(
							this.m_MainUIHandle.ToInt32(), 
							(int)AlririoLib.ENUM.SYSCOMMAND.WM_USER_UISELF,
							70000,
							0
						 ) ;
		}

		private void Btn_BackupApp_MouseHover(object sender, System.EventArgs e)
		{
			this.Btn_BackupApp.Image	= this.m_BrandFn.GetBackupApp_H_Img() ;
		}

		private void Btn_BackupApp_MouseLeave(object sender, System.EventArgs e)
		{
			this.Btn_BackupApp.Image	= this.m_BrandFn.GetBackupApp_N_Img() ;
		}

		private void Btn_BackupApp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Btn_BackupApp.Image	= this.m_BrandFn.GetBackupApp_P_Img() ;
		}

		private void Btn_BackupApp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Btn_BackupApp.Image	= this.m_BrandFn.GetBackupApp_N_Img() ;
		}

		/// <summary>
		/// Same request as Btn_BackupFD_Click, but with lParam 1 for the applications backup.
		/// </summary>
		private void Btn_BackupApp_Click(object sender, System.EventArgs e)
		{
			eRyImport.PostMessage(
							this.m_MainUIHandle.ToInt32(), 
							(int)AlririoLib.ENUM.SYSCOMMAND.WM_USER_UISELF,
							70000,
							1
						 ) ;
		}
	}
}
