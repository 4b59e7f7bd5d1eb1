/*
 * Runs a hidden, fully transparent form that asks the main window what disc is in the drive and
 * closes with a verdict. The handle-taking constructor posts this form's handle to the main
 * window, then posts BURN_MSG request 60209. The reply comes back through WndProc as BURN_MSG with
 * wParam 60209 and the disc type in lParam. CheckDisc sets bIsBurnable, bIsSupport and
 * DialogResult, then sets bClose and disposes the form. Type 7 instead starts a five-second timer
 * that posts the request again. Closing is cancelled until bClose is set.
 */
using System;
using System.Windows.Forms ;
using System.ComponentModel ;
using System.Drawing ;
using AlririoLib ;
using AlririoLib.Struct ;
using AlririoLib.ENUM ;

namespace NorlaRia
{
	public class Dlg_CheckDisc : Form
	{
		private System.Windows.Forms.Timer timer_ReCheckDisc ;
		/// <summary>
		/// Main window that receives both posted messages; the parameterless constructor leaves it
		/// at 0 and posts nothing.
		/// </summary>
		private int	eRyMainHwnd ;
		/// <summary>
		/// Read by the FormClosing handler; only CheckDisc sets it to true.
		/// </summary>
		private bool bClose;
		public  bool bIsBurnable;
		public	bool bIsSupport;
		private System.ComponentModel.IContainer components;

		public Dlg_CheckDisc()
		{
			Graphics	g = this.CreateGraphics() ;     
            Boolean bIsSupportResolution = this.CheckResolutionSupported((int)g.DpiX);
            this.AutoScaleMode = (bIsSupportResolution) ? AutoScaleMode.Dpi : AutoScaleMode.Font;
			
			//
			// 必要的 Windows Form 設計工具支援
			//
			InitializeComponent();
			
			// InitializeComponent forces AutoScaleMode to Dpi, so the screen-fit choice is applied
			// again here to override it.
			this.AutoScaleMode = (bIsSupportResolution) ? AutoScaleMode.Dpi : AutoScaleMode.Font;
			g.Dispose() ;

		}

		public Dlg_CheckDisc(int Hwnd)
		{
			this.Visible = false;
			Graphics g = this.CreateGraphics();     
            Boolean bIsSupportResolution = this.CheckResolutionSupported((int)g.DpiX);
             this.AutoScaleMode = (bIsSupportResolution) ? AutoScaleMode.Dpi : AutoScaleMode.Font;
			
			//
			// 必要的 Windows Form 設計工具支援
			//
			InitializeComponent();
			
			this.AutoScaleMode = (bIsSupportResolution) ? AutoScaleMode.Dpi : AutoScaleMode.Font;
			g.Dispose();

			this.Visible = false;
			eRyMainHwnd = Hwnd;

			// Sends this dialog's handle first so the main window knows where to post the BURN_MSG
			// reply; the disc request follows.
			eRyImport.PostMessage(	eRyMainHwnd  ,	// handle to destination window 
					(uint)SYSCOMMAND.SYSTEMINFO_MSG  ,	// message
					(int)eRyImport.CommandWParam.REGISTER_UI_HANDLE,	// first message parameter
					this.Handle.ToInt32()  ) ;		// second message parameter

			// The reply must carry this same 60209 as wParam, or ProcessBurnMsg ignores it.
			eRyImport.PostMessage( eRyMainHwnd,
							 (uint)SYSCOMMAND.BURN_MSG  ,
							 60209,
							 0 ) ;
		}
        /// <summary>
        /// Returns whether a 776x492 layout, scaled from 96 DPI, fits the primary screen minus a
        /// horizontal taskbar. At 144 DPI the need is 1164x738; a 1280x800 screen with a 40-pixel
        /// bottom taskbar leaves 1280x760, so the result is true.
        /// </summary>
        public Boolean CheckResolutionSupported(int currentOSDPI)
        {
            RECT rectTaskBar;

            int tBar = eRyImport.FindWindow("Shell_TrayWnd", "");
            eRyImport.GetWindowRect(tBar, out rectTaskBar);
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            int tBarHeight = rectTaskBar.right - rectTaskBar.left > rectTaskBar.bottom - rectTaskBar.top ? rectTaskBar.bottom - rectTaskBar.top : 0;

            int screenWidth;
            int screenHeight;
            int needWidth;
            int needHeight;
            screenWidth = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
            screenHeight = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height - tBarHeight;

            needWidth = 776 * currentOSDPI / 96;
            needHeight = 492 * currentOSDPI / 96;
           
            if (needWidth > screenWidth || needHeight > screenHeight)
            {
                return false;
            }
            return true;

        }


		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{

			// BURN_MSG is acted on and still passed to the base handler.
			switch(msg.Msg)
			{
				case (int)SYSCOMMAND.BURN_MSG  :
				{
					this.ProcessBurnMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32() ) ;	
					break;
				}
				default:
					break ;
			}
			 
			base.WndProc (ref msg);
		}

		//------------------------------------------------------------------------------

		private void ProcessBurnMsg( Int32 WParamValue, Int32 LParamValue ) 
		{
			// Any wParam other than 60209 is ignored.
			switch( WParamValue )
			{
				case 60209:
				{
					CheckDisc( LParamValue );

					break;
				}
			}
		}

		private void CheckDisc( Int32 nDiscType ) 
		{
			// Types 1 to 3 are supported but not burnable, and 6 means no disc. Every other value,
			// 0, 4 and 5 included, counts as burnable.
			switch( nDiscType ) 
			{
				case 1 :
				case 2 :
				case 3 :
				{
					this.bIsBurnable = false;
					this.bIsSupport = true;
					this.DialogResult = DialogResult.No ;
					// Set before Dispose so that closing is not cancelled.
					this.bClose	= true ;
					this.Dispose() ;
	
					break;
				}

				case 6 : // not disc

				{	
					this.bIsBurnable = false;
					this.bIsSupport = false;
					this.DialogResult = DialogResult.No ;
					this.bClose	= true ;
					this.Dispose() ;

					break ;
				}
				case 7 :	// erasable media
				{	

					// Type 7 gives no verdict yet; after the timer's 5000 ms the request is posted
					// again.
					this.timer_ReCheckDisc.Enabled = true;

					break ;
				}

				default	 :			// otherwise, burnable : DVD-R, DL-R
				{	
					this.bIsBurnable = true ;
					this.bIsSupport = true;
					this.DialogResult = DialogResult.Yes ;
					this.bClose	= true ;
					this.Dispose() ;
					break ;
				}
			}
		}
		
		private void Dlg_CheckDisc_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Any close, such as the user's, is cancelled until a verdict has been reached.
			if( !this.bClose )
				e.Cancel = true;
			else
				e.Cancel = false;
			base.OnClosing(e);
		}

		private void label_CheckDisc_Click(object sender, System.EventArgs e)
		{

		}

		private void Dlg_CheckDisc_Load(object sender, System.EventArgs e)
		{
		
		}

		private void timer_ReCheckDisc_Tick(object sender, System.EventArgs e)
		{
			// Disabled first, so each type 7 reply leads to exactly one new request.
			this.timer_ReCheckDisc.Enabled = false;

			eRyImport.PostMessage( eRyMainHwnd,
							 (uint)SYSCOMMAND.BURN_MSG  ,
							 60209,
							 0 ) ;
		}

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 表單設計工具產生的程式碼
		/// <summary>
		/// 設計工具支援所需的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_CheckDisc));
			this.timer_ReCheckDisc = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// timer_ReCheckDisc
			// 
			this.timer_ReCheckDisc.Interval = 5000;
			this.timer_ReCheckDisc.Tick += new System.EventHandler(this.timer_ReCheckDisc_Tick);
			// 
			// Dlg_CheckDisc
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Cursor = System.Windows.Forms.Cursors.AppStarting;
			this.MinimizeBox = false;
			this.Name = "Dlg_CheckDisc";
			this.Opacity = ((double)(0));
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Dlg_CheckDisc_FormClosing);
			this.Load += new System.EventHandler(this.Dlg_CheckDisc_Load);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
