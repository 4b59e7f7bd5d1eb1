/*
 * Shows a looping progress bar while it polls the main window until the kernel reports ready, then
 * either closes itself or goes on to poll for a disc status before closing. timer_WaitKernel ticks
 * every 200 ms, steps the bar and posts a progress message and a kernel-status request to the main
 * window, whose handle comes from MainForm. Replies come back through WndProc and are routed by
 * WParam. A ready kernel either disposes the dialog at once (burnFD) or starts timer_CheckSWDisc,
 * whose status reply is stored in nSWCDStatus before bClose is set and the dialog disposes itself.
 * CheckResolutionSupported is a separate test of whether a 776x492 dialog, scaled to a given DPI,
 * fits the primary monitor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlririoLib;
using System.Timers;
using System.Threading;

namespace NorlaRia
{
    public class Dlg_Waiting : Form
    {
        /// <summary>
        /// Window message numbers, used both for messages posted to the main window and for replies
        /// received here; WParam carries one of the CMD_ values and LParam carries its value.
        /// </summary>
        private const int MSG_SYSTEMINFO = 1524;
        private const int MSG_KERNEL = 1531;
        private const int CMD_PROGRESS_WAIT_KERNEL = 60003;
        private const int CMD_CHECK_SWCD_STATUS = 60021;
        private const int CMD_SWCD_STATUS_RESULT = 60022;
        private const int CMD_KERNEL_STATUS = 61200;
        private const int KERNEL_READY = 1;
        private const int MIN_DIALOG_WIDTH = 776;
        private const int MIN_DIALOG_HEIGHT = 492;
        private const int DEFAULT_OS_DPI = 96;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by the constructor and refreshed from MainForm on every kernel-wait tick; the
        /// disc-check tick posts to whatever value was last stored.
        /// </summary>
        private int eRyMainHandle = 0;
        /// <summary>
        /// Set to true just before the dialog disposes itself, on both the burnFD path and the
        /// disc-status path.
        /// </summary>
        public bool bClose = false;
        private System.Windows.Forms.ProgressBar progressBar1;

        /// <summary>
        /// Counts ticks that end with the bar at its maximum; once it passes 2, the next tick
        /// restarts the bar from zero.
        /// </summary>
        private int nProgressFull = 0;
        private System.Windows.Forms.Timer timer_WaitKernel;

        private System.Windows.Forms.Timer timer_CheckSWDisc;

        private Size m_OriginalSize;
        private bool bBurnFD = false;
        /// <summary>
        /// Holds the LParam of the disc-status reply; it is set only on the non-burnFD path.
        /// </summary>
        public int nSWCDStatus;

        private MainForm m_MainForm;

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer_WaitKernel = new System.Windows.Forms.Timer(this.components);
            this.timer_CheckSWDisc = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.progressBar1.ForeColor = System.Drawing.Color.DodgerBlue;
            this.progressBar1.Location = new System.Drawing.Point(35, 17);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(236, 22);
            this.progressBar1.Step = 5;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 0;
            this.timer_WaitKernel.Enabled = true;
            this.timer_WaitKernel.Interval = 200;
            this.timer_WaitKernel.Tick += new System.EventHandler(this.timer_WaitKernel_Tick);
            this.timer_CheckSWDisc.Interval = 200;
            this.timer_CheckSWDisc.Tick += new System.EventHandler(this.timer_CheckSWDisc_Tick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(106F, 106F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(304, 60);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(320, 76);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(320, 76);
            this.Name = "Dlg_Waiting";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.SizeChanged += new System.EventHandler(this.Dlg_Waiting_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion
        public Dlg_Waiting(int heRyMainHandle, bool burnFD, MainForm mainForm)
        {
            bBurnFD = burnFD;
            AutoScaleMode = CommonFuncs.IsSupportCurrentResolution ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            InitializeComponent();
            // InitializeComponent sets AutoScaleMode to Dpi unconditionally, so it is assigned
            // again here to restore Font mode when the current resolution is unsupported.
            AutoScaleMode = CommonFuncs.IsSupportCurrentResolution ? AutoScaleMode.Dpi : AutoScaleMode.Font;
            this.eRyMainHandle = heRyMainHandle;
            m_OriginalSize = this.Size;
            m_MainForm = mainForm;
        }
        /// <summary>
        /// Scales 776x492 by currentOSDPI/96 with integer division and compares the result with the
        /// primary monitor minus a horizontal taskbar; for example, at 144 DPI it needs 1164x738,
        /// which fails on 1366x768 with a 40-pixel taskbar because only 728 pixels of height
        /// remain.
        /// </summary>
        public bool CheckResolutionSupported(int currentOSDPI)
        {
            //Check taskbar height
            AlririoLib.Struct.RECT rectTaskBar = new AlririoLib.Struct.RECT();
            int hwndTaskBar = eRyImport.FindWindow(@"Shell_TrayWnd", "");
            eRyImport.GetWindowRect(hwndTaskBar, out rectTaskBar);
            // A taskbar docked at the left or right edge is taller than wide and takes no height.
            int taskbarHeight = rectTaskBar.right - rectTaskBar.left > rectTaskBar.bottom - rectTaskBar.top ? rectTaskBar.bottom - rectTaskBar.top : 0;
            int maxDialogHorizontal;
            int maxDialogVertical;
            int currentDialogHorizontal;
            int currentDialogVertical;

            maxDialogHorizontal = SystemInformation.PrimaryMonitorSize.Width;
            maxDialogVertical = SystemInformation.PrimaryMonitorSize.Height - taskbarHeight;
            //Default DPI 96, Width 776, Height 492
            currentDialogHorizontal = (MIN_DIALOG_WIDTH * currentOSDPI) / DEFAULT_OS_DPI;
            currentDialogVertical = (MIN_DIALOG_HEIGHT * currentOSDPI) / DEFAULT_OS_DPI;
            if ((currentDialogHorizontal > maxDialogHorizontal) || (currentDialogVertical > maxDialogVertical))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #region Message handler
        /*****************************************************************************
        * Message handler
        * 
        * MSG_SYSTEMINFO
        *	1. WPARAM: command
        *	2. LPARAM: command value
        * 
        * MSG_KERNEL
        *	1. WPARAM: kernel command
        *	2. LPARAM: kernel status
        * 
        *****************************************************************************/
        protected override void WndProc(ref Message msg)
        {
            // Only these two message numbers are routed, and base.WndProc still runs for every
            // message, including the handled ones.
            switch (msg.Msg)
            {
                case MSG_SYSTEMINFO:
                    ProcessSysInfoMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
                case MSG_KERNEL:
                    ProcessOtherMsg(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
                default:
                    break;
            }
            base.WndProc(ref msg);
        }
        /// <summary>
        /// Msg Proc For Messages Received From Sys Info Proc
        /// </summary>
        /// <param name="WParamValue"></param>
        /// <param name="LParamValue"></param>
        private void ProcessSysInfoMsg(int WParamValue, int LParamValue)
        {
            switch (WParamValue)
            {
                case CMD_SWCD_STATUS_RESULT:
                    CheckSWCDStatus(LParamValue);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Msg Proc For Messages Received From Other thread
        /// </summary>
        /// <param name="WParamValue"></param>
        /// <param name="LParamValue"></param>
        private void ProcessOtherMsg(int WParamValue, int LParamValue)
        {
            switch (WParamValue)
            {
                case CMD_KERNEL_STATUS:
                    CheckKernelSatus(LParamValue);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Disposing the form also disposes both timers through components, which ends all polling.
        /// </summary>
        private void CheckSWCDStatus(int LParamValue)
        {
            nSWCDStatus = LParamValue;
            bClose = true;
            Dispose();
        }
        private void CheckKernelSatus(int KernelStaus)
        {
            // Only status 1 acts; any other status leaves the timers running, so the polling
            // continues.
            if (KernelStaus == KERNEL_READY)
            {
                if (!bBurnFD)
                {
                    // Starts the disc checks; the first tick comes after 200 ms and later ones
                    // every 20 seconds.
                    timer_CheckSWDisc.Enabled = true;
                }
                else
                {
                    bClose = true;
                    Dispose();
                }
            }
        }
        /// <summary>
        /// kernel busy, can't quit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dlg_WaitKernelReady_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            e.Cancel = true;
            OnClosing(e);
        }
        #endregion
        /// <summary>
        /// timer event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_WaitKernel_Tick(object sender, System.EventArgs e)
        {
            // Disabling the timer here and re-enabling it at the end restarts the 200 ms interval
            // after the posts are made.
            timer_WaitKernel.Enabled = false;

            progressBar1.PerformStep();

            // With Step 5 and the default Maximum of 100, the bar fills after 20 ticks. It stays
            // full while the count goes from 1 to 3, and the next tick finds 3 > 2 and resets both
            // to zero.
            if (nProgressFull > 2)
            {
                progressBar1.Value = 0;
                nProgressFull = 0;
            }

            if (progressBar1.Value == progressBar1.Maximum)
            {
                nProgressFull++;
            }

            eRyMainHandle = m_MainForm.eRyMainHwndValue;
            // LParam carries this dialog's own window handle.
            eRyImport.PostMessage(eRyMainHandle, MSG_SYSTEMINFO, CMD_PROGRESS_WAIT_KERNEL, (int)Handle);
            // The reply to this request arrives as MSG_KERNEL with CMD_KERNEL_STATUS and is
            // handled by CheckKernelSatus.
            eRyImport.PostMessage(eRyMainHandle, MSG_KERNEL, CMD_KERNEL_STATUS, 0);
            timer_WaitKernel.Enabled = true;
        }

        private void Dlg_Waiting_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// timer for checking the SW disc status
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_CheckSWDisc_Tick(object sender, System.EventArgs e)
        {
            timer_CheckSWDisc.Enabled = false;
            // After the first 200 ms tick, the interval is raised to 20 seconds for later checks.
            timer_CheckSWDisc.Interval = 20000;

            eRyImport.PostMessage(eRyMainHandle, MSG_SYSTEMINFO, CMD_PROGRESS_WAIT_KERNEL, (int)Handle);
            // The reply arrives as MSG_SYSTEMINFO with CMD_SWCD_STATUS_RESULT and closes the
            // dialog through CheckSWCDStatus.
            eRyImport.PostMessage(eRyMainHandle, MSG_SYSTEMINFO, CMD_CHECK_SWCD_STATUS, 0);

            timer_CheckSWDisc.Enabled = true;
        }
    }
}
