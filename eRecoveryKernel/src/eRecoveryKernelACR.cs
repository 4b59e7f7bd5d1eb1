/*
 * Runs as an invisible window that takes custom window messages from a separate recovery UI
 * process and turns them into disc-burn, system-query, mount and restore work. WndProc sorts each
 * message by its id and then by wParam into one of the Process*Message handlers. Results go back
 * to the UI in three ways: through msg.Result, by PostMessage, or by SendMessageString to the
 * handle the UI registers with WP_REGISTERHANDLE. Real setup waits for the first tick of a
 * one-shot timer, which builds the helper objects around one shared BurningEngine and then sets
 * bInitSuccess. BurnFunc picks which burn helper later burn messages address. The SysConfigCls
 * flags bIseRecoveryBurning and bIsNeedToRefreshODD hold drive-list refreshes back until a burn
 * has ended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MSBurningEngine;

namespace eRecoveryKernel
{
    /// <summary>
    /// Hidden form whose only jobs are owning a window handle the UI can message and keeping the
    /// helper objects alive between messages.
    /// </summary>
    public class eRecoveryKernelACR : System.Windows.Forms.Form
    {
        #region Private member

        private IContainer components;

        /// <summary>
        /// One-shot timer: both constructors start it and the first tick stops it. This keeps the
        /// heavy setup out of the constructor and runs it from the message loop.
        /// </summary>
        private System.Windows.Forms.Timer timer_Initial;

        /// <summary>
        /// Holds system, partition, drive and registry state that every handler reads. It stays
        /// null until timer_Initial_Tick runs. Of the handlers, only WM_DEVICECHANGE (through
        /// bInitSuccess) and WP_KERNELSTATUS (through a null check) wait for it.
        /// </summary>
        private SystemConfigClass SysConfigCls;

        /// <summary>
        /// Burn helper for the factory recovery image. BurnFunc must be FACTORY for most burn
        /// messages to reach it.
        /// </summary>
        private BurnFactoryClass BurnFacCls;

        /// <summary>
        /// Burn helper for the application disc. BurnFunc must be APPLICATION for most burn
        /// messages to reach it.
        /// </summary>
        private BurnAppClass BurnAppCls;

        private RestoreClass RestoreCls;

        /// <summary>
        /// Which burn helper is active. WP_BURN_FACTORY and WP_BURN_APPLICATION set it, and
        /// WP_BURN_CLEAR puts it back to UNKNOWN. While it is UNKNOWN, burn requests that depend on
        /// it do nothing and return 0.
        /// </summary>
        private BURN_FUNC_ENUM BurnFunc;

        /// <summary>
        /// Controls whether StartLog writes anything. GetLogStatus loads it from the registry
        /// during setup, and CalculateAllKindDiscNeed loads it again.
        /// </summary>
        private bool bLogEnable;

        /// <summary>
        /// Counter that MyPerformanceLog increments; nothing else here reads it.
        /// </summary>
        private int TestCount;

        /// <summary>
        /// Becomes true only as the last step of timer_Initial_Tick, once partition and drive info
        /// have been loaded. It is reported by WP_KERNELSTATUS and it gates device-change handling.
        /// </summary>
        private bool bInitSuccess;

        /// <summary>
        /// Guard set and cleared inside the WP_GET_SOFTWARE_DISC_STATUS case. While it is set, that
        /// case skips its query and returns 1.
        /// </summary>
        private bool bCheckingAppDrvStatus;

        /// <summary>
        /// The single engine instance passed to SysConfigCls, BurnFacCls and BurnAppCls, so all of
        /// them drive the same burner session.
        /// </summary>
        private BurningEngine WinBurnEngine;

        /// <summary>
        /// Brand passed to every helper constructor. With the parameterless constructor it keeps
        /// the enum's default value.
        /// </summary>
        private PLATFORM_BRAND BrandEnum;

        #endregion

        #region ----------Initial and Terminate---------

        /// <summary>
        /// .NET 自動產生
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the timer through its container. The timer was created with this.components
            // as owner, so it goes with the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// .NET 自動產生
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.timer_Initial = new System.Windows.Forms.Timer(this.components);
            base.SuspendLayout();
            this.timer_Initial.Tick += new EventHandler(this.timer_Initial_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0, 0);
            base.ControlBox = false;
            base.FormBorderStyle = FormBorderStyle.None;
            base.Location = new Point(-50, -50);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "eRecoveryKernelACR";
            base.Opacity = 0.0;
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = "eRecovery Main";
            base.WindowState = FormWindowState.Minimized;
            base.Shown += new EventHandler(this.eRecoveryKernelACR_Shown);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Constructor without a brand, so BrandEnum stays at its default value.
        /// </summary>
        public eRecoveryKernelACR()
        {
            this.InitializeComponent();
            // Zero size, zero opacity, no taskbar entry and an off-screen location together keep
            // the window from ever being seen.
            base.Size = new Size(0, 0);
            // No Interval is set, so the WinForms default of 100 ms applies; setup begins about
            // 100 ms after the message loop starts.
            this.timer_Initial.Start();
        }

        /// <summary>
        /// Constructor that records the brand before the timer tick builds the helpers with it.
        /// </summary>
        public eRecoveryKernelACR(PLATFORM_BRAND PlatformBrandEnum)
        {
            this.InitializeComponent();
            this.BrandEnum = PlatformBrandEnum;
            base.Size = new Size(0, 0);
            this.timer_Initial.Start();
        }

        #endregion ----------Initial and Terminate----------

        /// <summary>
        ///會收到 eRecovery UI 傳來的命令。
        ///</summary>
        /// <param name="msg"></param>
        protected override void WndProc(ref Message msg)
        {
            // Each case logs the message and then hands wParam and lParam to a handler. Only the
            // BURN, SYSTEMINFO and OTHER handlers return a value that goes back to a SendMessage
            // caller.
            switch (msg.Msg)
            {
                case (int)eRyMsg.BURN_MSG:
                    StartLog("Receive BURN_MSG");
                    // msg.Result carries the handler's int back to a sender that used SendMessage.
                    // A posted message drops it.
                    msg.Result = new IntPtr(ProcessBurnMessage(msg.WParam.ToInt32(), msg.LParam.ToInt32()));
                    break;
                case (int)eRyMsg.SYSTEMINFO_MSG:
                    StartLog("Receive SYSTEMINFO_MSG");
                    msg.Result = new IntPtr(ProcessSystemInfoMessage(msg.WParam.ToInt32(), msg.LParam.ToInt32()));
                    break;
                case (int)eRyMsg.BURN_MODULE_MSG:
                    StartLog("Receive BURN_MODULE_MSG");
                    // Module messages report events and return nothing, so msg.Result keeps its
                    // default.
                    this.ProcessBurnModuleMessage(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
                case (int)eRyMsg.RESTORE_MSG:
                    StartLog("Receive RESTORE_MSG");
                    this.ProcessRestoreMessage(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
                case (int)eRyMsg.WM_COPYDATA:
                    StartLog("Receive WM_COPYDATA");
                    // LParam stays an IntPtr because for WM_COPYDATA it is the address of the
                    // copied data, not a number.
                    this.ProcessWMCopyData(msg.WParam.ToInt32(), msg.LParam);
                    break;
                // BACKUP_MSG is only logged. It is not passed to base.WndProc and has no handler.
                case (int)eRyMsg.BACKUP_MSG:
                    StartLog("Receive BACKUP_MSG");
                    break;
                case (int)eRyMsg.WM_DEVICECHANGE:
                    StartLog("Receive WM_DEVICECHANGE");
                    // A device notification that arrives before setup is dropped, because the
                    // handler needs SysConfigCls and its partition and drive lists.
                    if (this.bInitSuccess)
                    {
                        this.ProcessDeviceChangeMessage(msg.WParam.ToInt32(), msg.LParam);
                    }
                    break;
                case (int)eRyMsg.KERNEL_SELF_MSG:
                    StartLog("Receive KERNEL_SELF_MSG");
                    this.ProcessKernelSelfMessage(msg.WParam.ToInt32(), msg.LParam.ToInt32());
                    break;
                case (int)eRyMsg.OTHER_MSG:
                    StartLog("Receive OTHER_MSG");
                    msg.Result = new IntPtr(this.ProcessOtherMessage(msg.WParam.ToInt32(), msg.LParam.ToInt32()));
                    break;
                default:
                    // Every message not claimed above goes to the standard form procedure, so
                    // ordinary window behaviour keeps working.
                    base.WndProc(ref msg);
                    break;
            }
        }

        /// <summary>
        /// Reads the kernel log switch from HKLM. It returns true only when the stored value
        /// converts to LOGSTATUS_ON; a missing key or value gives false. A non-numeric stored value
        /// makes Convert.ToInt32 throw.
        /// </summary>
        private bool GetLogStatus()
        {
            Microsoft.Win32.RegistryKey LogReg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(eRyConstants.REG_PATH_LOG_KERNEL, false);
            if (LogReg != null)
            {
                object ValueObj = LogReg.GetValue(eRyConstants.REG_ITEM_LOG_KERNEL);
                // The key is closed before the value is examined, so neither return path leaves it
                // open.
                LogReg.Close();
                if (ValueObj != null)
                {
                    if (Convert.ToInt32(ValueObj.ToString()) == (int)eRyMsg.LOGSTATUS_ON)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Handles UI burn commands by wParam and returns an int that WndProc puts into msg.Result.
        /// The UI first picks a helper with WP_BURN_FACTORY or WP_BURN_APPLICATION. It then sets
        /// drive, verify and data, starts the burn, and finishes with WP_BURN_CLEAR. Cases that do
        /// not assign nReturn return 0.
        /// </summary>
        public int ProcessBurnMessage(int wParamValue, int lParamValue)
        {
            int nReturn = 0;
            bool bOn = false;
            string szHiddenLetter = "";
            // The hidden-partition mount folder is worked out for every message, but only
            // WP_DVD_NEED and WP_MOUNT_CONTROL use szHiddenLetter on Vista.
            string szHiddenPartitionFolder = eRyConstants.PATH_HIDDEN_PARTITION_FOLDER;
            BaseFunctionClass clsBase = new BaseFunctionClass();
            if (clsBase.IsNewAppFolderExist())
                szHiddenPartitionFolder = eRyConstants.PATH_HIDDEN_PARTITION_FOLDER_NEW;
            // The folder constant passes through ReplaceSystemDriveLetter so the path points at
            // the current system drive.
            szHiddenLetter = clsBase.ReplaceSystemDriveLetter(szHiddenPartitionFolder);
            switch (wParamValue)
            {
                // Factory mode. FULL and HALF differ only in FactoryType; any other lParam leaves
                // BurnFunc and the helper unchanged.
                case (int)eRyMsg.WP_BURN_FACTORY:
                    if (lParamValue == (int)eRyMsg.LP_BURN_FACTORY_FULL)
                    {
                        this.StartLog("ProcessBurnMessage, WP_BURN_FACTORY, LP_BURN_FACTORY_FULL");
                        this.BurnFunc = BURN_FUNC_ENUM.FACTORY;
                        this.BurnFacCls.FactoryType = BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH;
                        this.StartLog("BurnFacCls.InstallPath = " + this.SysConfigCls.szeRyInstallPath);
                        this.BurnFacCls.InstallPath = this.SysConfigCls.szeRyInstallPath;
                        this.StartLog("BurnFacCls.eRyKnlHwnd = " + this.Handle.ToString());
                        // The helper receives this window's handle and the install path before any
                        // disc data is prepared.
                        this.BurnFacCls.eRyKnlHwnd = this.Handle.ToInt32();
                    }
                    else if (lParamValue == (int)eRyMsg.LP_BURN_FACTORY_HALF)
                    {
                        this.StartLog("ProcessBurnMessage, WP_BURN_FACTORY, LP_BURN_FACTORY_HALF");
                        this.BurnFunc = BURN_FUNC_ENUM.FACTORY;
                        this.BurnFacCls.FactoryType = BURN_FACTORY_TYPE.DISC_IMAGE_PATCH;
                        this.StartLog("BurnFacCls.InstallPath = " + this.SysConfigCls.szeRyInstallPath);
                        this.BurnFacCls.InstallPath = this.SysConfigCls.szeRyInstallPath;
                        this.StartLog("BurnFacCls.eRyKnlHwnd = " + this.Handle.ToString());
                        this.BurnFacCls.eRyKnlHwnd = this.Handle.ToInt32();
                    }
                    break;
                // Application mode always takes effect, whatever lParam is.
                case (int)eRyMsg.WP_BURN_APPLICATION:
                    this.StartLog("ProcessBurnMessage, WP_BURN_APPLICATION");
                    this.BurnFunc = BURN_FUNC_ENUM.APPLICATION;
                    this.StartLog("BurnAppCls.InstallPath = " + this.SysConfigCls.szeRyInstallPath);
                    this.BurnAppCls.InstallPath = this.SysConfigCls.szeRyInstallPath;
                    this.StartLog("BurnAppCls.eRyKnlHwnd = " + this.Handle.ToString());
                    this.BurnAppCls.eRyKnlHwnd = this.Handle.ToInt32();
                    break;
                case (int)eRyMsg.WP_BURN_APPLICATION_START:
                    // PREPARE_DATA builds the to-be-burned list at most once.
                    // bBurnDataListEstablished stops a second build on repeated requests.
                    if (lParamValue == (int)eRyMsg.LP_BURN_PREPARE_DATA)
                    {
                        this.StartLog("ProcessBurnMessage, WP_BURN_APPLICATION_START, LP_BURN_PREPARE_DATA");
                        if (this.BurnAppCls.bBurnDataListEstablished == false)
                        {
                            this.StartLog("BurnAppCls.bBurnDataListEstablished is false");
                            this.BurnAppCls.InitialToBeBurnDataList();
                        }
                    }
                    else if (lParamValue == (int)eRyMsg.LP_BURN_START)
                    {
                        this.StartLog("ProcessBurnMessage, WP_BURN_APPLICATION_START, LP_BURN_START");
                        this.BurnAppCls.PrepareThisBurnDataList();
                        // The burning flag goes up before StartBurn. Drive changes seen during the
                        // burn then only set bIsNeedToRefreshODD and do not trigger an immediate
                        // refresh. A fake burn leaves the flag alone.
                        this.SysConfigCls.bIseRecoveryBurning = true;
                        this.BurnAppCls.StartBurn();
                    }
                    else if (lParamValue == (int)eRyMsg.LP_BURN_FAKE_START)
                    {
                        this.StartLog("ProcessBurnMessage, WP_BURN_APPLICATION_START, LP_BURN_FAKE_START");
                        this.BurnAppCls.PrepareThisBurnDataList();
                        this.BurnAppCls.StartFakeBurn();
                    }
                    break;
                // Factory start is ignored once IsBurnProcessFinish reports the whole disc set
                // done.
                case (int)eRyMsg.WP_BURN_FACTORY_START:
                    if (lParamValue == (int)eRyMsg.LP_BURN_PREPARE_DATA)
                    {
                        this.StartLog("ProcessBurnMessage, WP_BURN_FACTORY_START, LP_BURN_PREPARE_DATA");
                        if (this.BurnFacCls.bBurnDataListEstablished == false)
                        {
                            this.StartLog("BurnFacCls.bBurnDataListEstablished is false");
                            this.BurnFacCls.InitialToBeBurnDataList();
                        }
                    }
                    else if (lParamValue == (int)eRyMsg.LP_BURN_START)
                    {
                        this.StartLog("ProcessBurnMessage, WP_BURN_FACTORY_START, LP_BURN_START");
                        if (this.BurnFacCls.IsBurnProcessFinish() == false)
                        {
                            this.StartLog("BurnFacCls.IsBurnProcessFinish() is false");
                            // The burn starts only when PrepareThisBurnDataList succeeds. The
                            // failure branch raises the flag nowhere and goes through the module
                            // error path.
                            if (this.BurnFacCls.PrepareThisBurnDataList())
                            {
                                this.SysConfigCls.bIseRecoveryBurning = true;
                                this.BurnFacCls.StartBurn();
                            }
                            else
                            {
                                // Restore.dat could not be written: the disc ends as a burn error.
                                this.ProcessBurnModuleMessage((int)eRyMsg.WP_DISC_BURN_ERROR, (int)BM_ERROR_CODE_ENUM.E_BM_CREATE_IMAGE);
                            }
                        }
                    }
                    else if (lParamValue == (int)eRyMsg.LP_BURN_FAKE_START)
                    {
                        this.StartLog("ProcessBurnMessage, WP_BURN_FACTORY_START, LP_BURN_FAKE_START");
                        if (this.BurnFacCls.IsBurnProcessFinish() == false)
                        {
                            this.StartLog("BurnFacCls.IsBurnProcessFinish()");
                            // Before a fake burn the disc is checked. Only NO_ERROR starts it; the
                            // error codes are posted to the UI as WP_BURN_DISCINFO notices.
                            nReturn = this.BurnFacCls.GetDiscInfo();
                            switch ((DISC_ERROR)nReturn)
                            {
                                case DISC_ERROR.NO_ERROR:
                                    this.StartLog("BurnFacCls.GetDiscInfo() is NO_ERROR");
                                    this.BurnFacCls.PrepareThisBurnDataList();
                                    this.BurnFacCls.StartFakeBurn();
                                    break;
                                case DISC_ERROR.DISC_ERROR_NOT_BLANK:
                                    this.StartLog("BurnFacCls.GetDiscInfo() is DISC_ERROR_NOT_BLANK");
                                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MSG, (int)eRyMsg.WP_BURN_DISCINFO, (int)eRyMsg.LP_DISC_ERROR_NOT_BLANK);
                                    break;
                                case DISC_ERROR.DISC_ERROR_UNBURNABLE:
                                    this.StartLog("BurnFacCls.GetDiscInfo() is DISC_ERROR_UNBURNABLE");
                                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MSG, (int)eRyMsg.WP_BURN_DISCINFO, (int)eRyMsg.LP_DISC_ERROR_UNBURNABLE);
                                    break;
                                // GET_DISC_MEDIA is neither posted nor started; the fake start
                                // does nothing in that case.
                                case DISC_ERROR.DISC_ERROR_GET_DISC_MEDIA:
                                    break;
                                case DISC_ERROR.DISC_ERROR_UNSUPPORT:
                                    this.StartLog("BurnFacCls.GetDiscInfo() is DISC_ERROR_UNSUPPORT");
                                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MSG, (int)eRyMsg.WP_BURN_DISCINFO, (int)eRyMsg.LP_DISC_ERROR_UNSUPPORT);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                // Stores the drive id in whichever helper is active. With BurnFunc UNKNOWN the id
                // is dropped.
                case (int)eRyMsg.WP_BURN_DRIVEID:
                    this.StartLog("ProcessBurnMessage, WP_BURN_DRIVEID");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        this.StartLog("BurnFacCls.ODDid = " + lParamValue.ToString());
                        this.BurnFacCls.ODDid = lParamValue;
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        this.StartLog("BurnAppCls.ODDid = " + lParamValue.ToString());
                        this.BurnAppCls.ODDid = lParamValue;
                    }
                    break;
                // Any lParam other than VERIFY_YES turns verification off, so 0 or a bad value
                // means no verify.
                case (int)eRyMsg.WP_SET_VERIFY:
                    this.StartLog("ProcessBurnMessage, WP_SET_VERIFY");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        this.StartLog("BurnFacCls.Verify = " + lParamValue.ToString());
                        if (lParamValue == (int)eRyMsg.VERIFY_YES)
                        {
                            this.BurnFacCls.Verify = true;
                        }
                        else
                        {
                            this.BurnFacCls.Verify = false;
                        }
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        this.StartLog("BurnAppCls.Verify = " + lParamValue.ToString());
                        if (lParamValue == (int)eRyMsg.VERIFY_YES)
                        {
                            this.BurnAppCls.Verify = true;
                        }
                        else
                        {
                            this.BurnAppCls.Verify = false;
                        }
                    }
                    break;
                // Maps the helper's DISC_ERROR result to an LP_ code for the UI. That code is both
                // returned and posted as WP_BURN_DISCINFO. A result outside the listed cases
                // passes through unchanged.
                case (int)eRyMsg.WP_BURN_DISCINFO:
                    this.StartLog("ProcessBurnMessage, WP_BURN_DISCINFO");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        this.StartLog("this.BurnFunc == BURN_FUNC_ENUM.FACTORY");
                        nReturn = this.BurnFacCls.GetDiscInfo();
                        switch ((DISC_ERROR)nReturn)
                        {
                            case DISC_ERROR.NO_ERROR:
                                this.StartLog("BurnFacCls.GetDiscInfo() = NO_ERROR");
                                // For the factory helper every blank, burnable disc is reported
                                // with the single LP_DISC_MEDIA_DVD_ROM code.
                                nReturn = (int)eRyMsg.LP_DISC_MEDIA_DVD_ROM;
                                break;
                            case DISC_ERROR.DISC_ERROR_NOT_BLANK:
                                this.StartLog("BurnFacCls.GetDiscInfo() = DISC_ERROR_NOT_BLANK");
                                nReturn = (int)eRyMsg.LP_DISC_ERROR_NOT_BLANK;
                                break;
                            case DISC_ERROR.DISC_ERROR_UNBURNABLE:
                                this.StartLog("BurnFacCls.GetDiscInfo() = DISC_ERROR_UNBURNABLE");
                                nReturn = (int)eRyMsg.LP_DISC_ERROR_UNBURNABLE;
                                break;
                            case DISC_ERROR.DISC_ERROR_GET_DISC_MEDIA:
                                this.StartLog("BurnFacCls.GetDiscInfo() = DISC_ERROR_GET_DISC_MEDIA");
                                nReturn = (int)eRyMsg.LP_DISC_ERROR_GET_DISC_MEDIA;
                                break;
                            // The UNSUPPORT case posts its own notice, and the common post after
                            // the switch follows it.
                            case DISC_ERROR.DISC_ERROR_UNSUPPORT:
                                this.StartLog("BurnFacCls.GetDiscInfo() is DISC_ERROR_UNSUPPORT");
                                eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MSG, (int)eRyMsg.WP_BURN_DISCINFO, (int)eRyMsg.LP_DISC_ERROR_UNSUPPORT);
                                nReturn = (int)eRyMsg.LP_DISC_ERROR_UNSUPPORT;
                                break;
                            // An ODD_NOT_READY result is reported with LP_EnumWin7OrVistaOddError.
                            case DISC_ERROR.DISC_ERROR_ODD_NOT_READY:
                                this.StartLog("BurnFacCls.GetDiscInfo() is DISC_ERROR_ODD_NOT_READY");
                                nReturn = (int)eRyMsg.LP_EnumWin7OrVistaOddError;
                                break;
                            default:
                                break;
                        }
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        this.StartLog("this.BurnFunc == BURN_FUNC_ENUM.APPLICATION");
                        nReturn = this.BurnAppCls.GetDiscInfo();
                        switch ((DISC_ERROR)nReturn)
                        {
                            case DISC_ERROR.NO_ERROR:
                                this.StartLog("BurnAppCls.GetDiscInfo() = NO_ERROR");
                                // For one brand value a readable disc must also pass
                                // IsThisDiscBurnAvailable, otherwise it is reported as unburnable.
                                // Other brands accept any NO_ERROR disc.
                                if (this.BurnAppCls.BrandValue == PLATFORM_BRAND.TELMETIX)
                                {
                                    if (this.BurnAppCls.IsThisDiscBurnAvailable())
                                    {
                                        this.StartLog("BurnAppCls.GetDiscInfo() = NO_ERROR");
                                        nReturn = (int)eRyMsg.LP_DISC_MEDIA_DVD_ROM;
                                    }
                                    else
                                    {
                                        this.StartLog("BurnAppCls.GetDiscInfo() = NO_ERROR. But App disc does not support CD");
                                        nReturn = (int)eRyMsg.LP_DISC_ERROR_UNBURNABLE;
                                    }
                                }
                                else
                                {
                                    nReturn = (int)eRyMsg.LP_DISC_MEDIA_DVD_ROM;
                                }
                                break;
                            case DISC_ERROR.DISC_ERROR_NOT_BLANK:
                                this.StartLog("BurnAppCls.GetDiscInfo() = DISC_ERROR_NOT_BLANK");
                                nReturn = (int)eRyMsg.LP_DISC_ERROR_NOT_BLANK;
                                break;
                            case DISC_ERROR.DISC_ERROR_UNBURNABLE:
                                this.StartLog("BurnAppCls.GetDiscInfo() = DISC_ERROR_UNBURNABLE");
                                nReturn = (int)eRyMsg.LP_DISC_ERROR_UNBURNABLE;
                                break;
                            case DISC_ERROR.DISC_ERROR_GET_DISC_MEDIA:
                                this.StartLog("BurnAppCls.GetDiscInfo() = DISC_ERROR_GET_DISC_MEDIA");
                                nReturn = (int)eRyMsg.LP_DISC_ERROR_GET_DISC_MEDIA;
                                break;
                            case DISC_ERROR.DISC_ERROR_UNSUPPORT:
                                this.StartLog("BurnAppCls.GetDiscInfo() is DISC_ERROR_UNSUPPORT");
                                eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MSG, (int)eRyMsg.WP_BURN_DISCINFO, (int)eRyMsg.LP_DISC_ERROR_UNSUPPORT);
                                nReturn = (int)eRyMsg.LP_DISC_ERROR_UNSUPPORT;
                                break;
                            case DISC_ERROR.DISC_ERROR_ODD_NOT_READY:
                                this.StartLog("BurnAppCls.GetDiscInfo() is DISC_ERROR_ODD_NOT_READY");
                                nReturn = (int)eRyMsg.LP_EnumWin7OrVistaOddError;
                                break;
                            default:
                                break;
                        }
                    }
                    // The UI always gets this post. When BurnFunc is UNKNOWN neither branch runs
                    // and the posted code is 0.
                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MSG, (int)eRyMsg.WP_BURN_DISCINFO, nReturn);
                    break;
                case (int)eRyMsg.WP_ODD_CONTROL:
                    this.StartLog("ProcessBurnMessage, WP_ODD_CONTROL");
                    // Only LP_ODD_CONTROL_ON locks the drive; every other lParam unlocks it.
                    bOn = (lParamValue == (int)eRyMsg.LP_ODD_CONTROL_ON) ? true : false;
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        this.StartLog("BurnFacCls.LockODD = " + bOn.ToString());
                        this.BurnFacCls.LockODD(bOn);
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        this.StartLog("BurnAppCls.LockODD = " + bOn.ToString());
                        this.BurnAppCls.LockODD(bOn);
                    }
                    break;
                // Returns the active helper's count of discs burned so far, or 0 with no active
                // helper.
                case (int)eRyMsg.WP_GET_BURNED_DISC_NUM:
                    this.StartLog("ProcessBurnMessage, WP_GET_BURNED_DISC_NUM");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        nReturn = this.BurnFacCls.BurnedDiscNumberValue;
                        this.StartLog("BurnFacCls.BurnedDiscNumberValue " + nReturn.ToString());
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        nReturn = this.BurnAppCls.BurnedDiscNumberValue;
                        this.StartLog("BurnAppCls.BurnedDiscNumberValue " + nReturn.ToString());
                    }
                    break;
                // FINISH or PROCEEDING comes from the active helper's IsBurnProcessFinish. With no
                // active helper the answer is 0, which is neither code.
                case (int)eRyMsg.WP_GET_BURN_FLOW_STATUS:
                    this.StartLog("ProcessBurnMessage, WP_GET_BURN_FLOW_STATUS");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        if (this.BurnFacCls.IsBurnProcessFinish() == true)
                        {
                            this.StartLog("BurnFacCls LP_BURN_FLOW_FINISH");
                            nReturn = (int)eRyMsg.LP_BURN_FLOW_FINISH;
                        }
                        else
                        {
                            this.StartLog("BurnFacCls LP_BURN_FLOW_PROCEEDING");
                            nReturn = (int)eRyMsg.LP_BURN_FLOW_PROCEEDING;
                        }
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        if (this.BurnAppCls.IsBurnProcessFinish() == true)
                        {
                            this.StartLog("BurnAppCls LP_BURN_FLOW_FINISH");
                            nReturn = (int)eRyMsg.LP_BURN_FLOW_FINISH;
                        }
                        else
                        {
                            this.StartLog("BurnAppCls LP_BURN_FLOW_PROCEEDING");
                            nReturn = (int)eRyMsg.LP_BURN_FLOW_PROCEEDING;
                        }
                    }
                    break;
                case (int)eRyMsg.WP_EJECT_ODD:
                    this.StartLog("ProcessBurnMessage, WP_EJECT_ODD");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        this.StartLog("BurnFacCls.EjectODD()");
                        this.BurnFacCls.EjectODD();
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        this.StartLog("BurnAppCls.EjectODD()");
                        this.BurnAppCls.EjectODD();
                    }
                    break;
                // Clears the active helper. If a drive change came in during the burn, a
                // WP_ODD_HAVE_CHANGED is now posted to this window so the drive list refreshes
                // after the burn.
                case (int)eRyMsg.WP_BURN_CLEAR:
                    this.StartLog("ProcessBurnMessage, WP_BURN_CLEAR");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        this.StartLog("BurnFacCls.Clear()");
                        this.BurnFacCls.Clear();
                        if (this.SysConfigCls.bIsNeedToRefreshODD)
                        {
                            // The deferred flag is reset before posting, so a second clear does
                            // not post the refresh again.
                            this.SysConfigCls.bIsNeedToRefreshODD = false;
                            eRyImport.PostMessage(this.Handle.ToInt32(), (int)eRyMsg.KERNEL_SELF_MSG, (int)eRyMsg.WP_ODD_HAVE_CHANGED, 0);
                        }
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        this.StartLog("BurnAppCls.Clear()");
                        this.BurnAppCls.Clear();
                        if (this.SysConfigCls.bIsNeedToRefreshODD)
                        {
                            this.SysConfigCls.bIsNeedToRefreshODD = false;
                            eRyImport.PostMessage(this.Handle.ToInt32(), (int)eRyMsg.KERNEL_SELF_MSG, (int)eRyMsg.WP_ODD_HAVE_CHANGED, 0);
                        }
                    }
                    this.StartLog("this.BurnFunc = BURN_FUNC_ENUM.UNKNOWN");
                    // BurnFunc returns to UNKNOWN even when it already was, so the next session
                    // must select a helper again.
                    this.BurnFunc = BURN_FUNC_ENUM.UNKNOWN;
                    break;
                // Returns the number of discs needed. A non-zero ReadDVDNeed value is returned as
                // is. A 0 leads to mounting the hidden partition, computing with CalculateDVDNeed,
                // and unmounting again within this one call.
                case (int)eRyMsg.WP_DVD_NEED:
                    this.StartLog("ProcessBurnMessage, WP_DVD_NEED");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        // On a dual-load system lParam names the OS whose image is measured;
                        // otherwise the overload without an argument is used.
                        nReturn = (this.SysConfigCls.DualLoadInfo.bIsDualLoadSystem) ? this.BurnFacCls.ReadDVDNeed(lParamValue) : this.BurnFacCls.ReadDVDNeed();
                        if (nReturn == 0)
                        {
                            this.StartLog("nReturn == 0");
                            string szDriverLetter = "";
                            // Vista mounts the partition on the folder path in szHiddenLetter.
                            // Other systems mount it on a drive letter that MountHiddenPartition
                            // returns by ref.
                            if (this.SysConfigCls.OSVersionValue == OS_ENUM.VISTA)
                            {
                                this.SysConfigCls.MountHiddenPartitionToFolder(szHiddenLetter);
                                this.BurnFacCls.HiddenDriverLetter = szHiddenLetter;
                            }
                            else
                            {
                                this.SysConfigCls.MountHiddenPartition(ref szDriverLetter);
                                this.BurnFacCls.HiddenDriverLetter = szDriverLetter;
                            }
                            // On a single-OS system the selection is forced to LP_DUALLOAD_NOT,
                            // whatever lParam carried.
                            this.BurnFacCls.DualLoadSelectBurnOSValue = (this.SysConfigCls.DualLoadInfo.bIsDualLoadSystem) ? lParamValue : (int)eRyMsg.LP_DUALLOAD_NOT;
                            nReturn = this.BurnFacCls.CalculateDVDNeed();
                            // The unmount matches the mount style chosen above, using the letter
                            // or folder saved in HiddenDriverLetter.
                            if (this.SysConfigCls.OSVersionValue == OS_ENUM.VISTA)
                            {
                                this.SysConfigCls.UnMountHiddenPartitionFromFolder(this.BurnFacCls.HiddenDriverLetter);
                            }
                            else
                            {
                                this.SysConfigCls.UnMountHiddenPartition(this.BurnFacCls.HiddenDriverLetter);
                            }
                            // HiddenDriverLetter is emptied so a later WP_MOUNT_CONTROL unmount
                            // sees nothing mounted and skips.
                            this.BurnFacCls.HiddenDriverLetter = "";
                        }
                        this.StartLog("BurnFacCls.CalculateDVDNeed() = " + nReturn.ToString());
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        // The application helper computes without mounting anything:
                        // CalculateDVDNeed runs only when ReadDVDNeed gives 0.
                        nReturn = this.BurnAppCls.ReadDVDNeed();
                        if (nReturn == 0)
                        {
                            this.StartLog("Return == 0");
                            nReturn = this.BurnAppCls.CalculateDVDNeed();
                        }
                        this.StartLog("BurnAppCls.CalculateDVDNeed() = " + nReturn.ToString());
                    }
                    break;
                case (int)eRyMsg.WP_ESTIMATE_BURN_SIZE:
                    this.StartLog("ProcessBurnMessage, WP_ESTIMATE_BURN_SIZE");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        // Estimated size works like WP_DVD_NEED: lParam selects the OS only on a
                        // dual-load system.
                        nReturn = (this.SysConfigCls.DualLoadInfo.bIsDualLoadSystem) ? this.BurnFacCls.GetEstimateBurnSize(lParamValue) : this.BurnFacCls.GetEstimateBurnSize();
                        this.StartLog("BurnFacCls.GetEstimateBurnSize() = " + nReturn.ToString());
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        nReturn = this.BurnAppCls.GetEstimateBurnSize();
                        this.StartLog("BurnAppCls.GetEstimateBurnSize() = " + nReturn.ToString());
                    }
                    break;
                // Lets the UI keep the hidden partition mounted across several factory calls. It
                // has no effect in application mode.
                case (int)eRyMsg.WP_MOUNT_CONTROL:
                    this.StartLog("ProcessBurnMessage, WP_MOUNT_CONTROL");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        // The mount path or letter is kept in HiddenDriverLetter. That field is
                        // what the unmount branch tests and uses later.
                        if (lParamValue == (int)eRyMsg.LP_MOUNT)
                        {
                            string szDriverLetter = "";
                            if (this.SysConfigCls.OSVersionValue == OS_ENUM.VISTA)
                            {
                                this.SysConfigCls.MountHiddenPartitionToFolder(szHiddenLetter);
                                this.BurnFacCls.HiddenDriverLetter = szHiddenLetter;
                            }
                            else
                            {
                                this.SysConfigCls.MountHiddenPartition(ref szDriverLetter);
                                this.BurnFacCls.HiddenDriverLetter = szDriverLetter;
                            }
                            this.StartLog("BURN_FUNC_ENUM.FACTORY, eRyMsg.LP_MOUNT");
                        }
                        else
                        {
                            // Unmount runs only while a mount is recorded, so repeated LP_UNMOUNT
                            // requests or an unmount without a mount do nothing.
                            if (this.BurnFacCls.HiddenDriverLetter.Length != 0)
                            {
                                if (this.SysConfigCls.OSVersionValue == OS_ENUM.VISTA)
                                {
                                    this.SysConfigCls.UnMountHiddenPartitionFromFolder(this.BurnFacCls.HiddenDriverLetter);
                                }
                                else
                                {
                                    this.SysConfigCls.UnMountHiddenPartition(this.BurnFacCls.HiddenDriverLetter);
                                }
                                this.BurnFacCls.HiddenDriverLetter = "";
                                this.StartLog("BURN_FUNC_ENUM.FACTORY, eRyMsg.LP_UNMOUNT");
                            }
                        }
                    }
                    break;
                // Forwards the previous-disc request to the active helper; with no active helper
                // nothing happens.
                case (int)eRyMsg.WP_BURN_PREVIOUS_DISC:
                    this.StartLog("ProcessBurnMessage, WP_BURN_PREVIOUS_DISC");
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        this.StartLog("this.BurnFacCls.SetBurnPreviousDisc()");
                        this.BurnFacCls.SetBurnPreviousDisc();
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        this.StartLog("this.BurnAppCls.SetBurnPreviousDisc()");
                        this.BurnAppCls.SetBurnPreviousDisc();
                    }
                    break;
                // The OS choice always goes to the factory helper, whatever BurnFunc is.
                case (int)eRyMsg.WP_DUALLOAD_SELECT_OS:
                    this.StartLog("ProcessBurnModuleMessage, WP_DUALLOAD_SELECT_OS");
                    this.BurnFacCls.DualLoadSelectBurnOSValue = lParamValue;
                    break;
                default:
                    break;
            }

            // Callers that used PostMessage never see this value; only SendMessage callers receive
            // it through msg.Result.
            return nReturn;
        }

        /// <summary>
        /// 處理System Info 相關的訊息與事情
        /// </summary>
        public int ProcessSystemInfoMessage(int wParamValue, int lParamValue)
        {
            // Default result is 0. The default case sets it to 0 too, so unknown requests answer
            // 0.
            int nReturn = 0;
            BaseFunctionClass clsBase = new BaseFunctionClass();
            switch (wParamValue)
            {
                // Saves the UI window handle. Every later PostMessage and SendMessageString to the
                // UI uses it. The reply of 1 acknowledges the registration.
                case (int)eRyMsg.WP_REGISTERHANDLE:
                    this.StartLog("ProcessSystemInfoMessage, WP_REGISTERHANDLE");
                    this.SysConfigCls.eRyUIHwnd = lParamValue;
                    nReturn = 1;
                    break;
                case (int)eRyMsg.WP_GET_SOFTWARE_DISC_STATUS:
                    // Starts at 1 so that a request arriving while the guard is set returns 1
                    // without querying.
                    nReturn = 1;
                    this.StartLog("ProcessSystemInfoMessage, WP_GET_SOFTWARE_DISC_STATUS");
                    if (this.bCheckingAppDrvStatus == false)
                    {
                        this.StartLog("bCheckingAppDrvStatus is false.");
                        this.bCheckingAppDrvStatus = true;
                        // The same value is returned and posted as
                        // WP_GET_SOFTWARE_DISC_INFORMATION, so both a sender and a listener
                        // receive it.
                        nReturn = this.SysConfigCls.IsNeedToExtraceSWCDValue;
                        eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.SYSTEMINFO_MSG, (int)eRyMsg.WP_GET_SOFTWARE_DISC_INFORMATION, nReturn);
                        this.StartLog("WP_GET_SOFTWARE_DISC_STATUS, nReturn = " + nReturn.ToString());
                        this.bCheckingAppDrvStatus = false;
                    }
                    break;
                case (int)eRyMsg.WP_GET_ODDCOUNT:
                    this.StartLog("ProcessSystemInfoMessage, WP_GET_ODDCOUNT");
                    nReturn = this.SysConfigCls.GetODDCount();
                    this.StartLog("SysConfigCls.nODDCount = " + nReturn.ToString());
                    break;
                case (int)eRyMsg.WP_GET_ODDINFO:
                    this.StartLog("ProcessSystemInfoMessage, WP_GET_ODDINFO");
                    // Sends the cached drive list as one delimited string; the string layout is
                    // set by ODDInfoListToMessageString. The result of SendMessageString is
                    // returned as is.
                    nReturn = clsBase.SendMessageString(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.SYSTEMINFO_MODULE_MSG, ODDInfoListToMessageString(this.SysConfigCls.ODDInfoList));
                    break;
                case (int)eRyMsg.WP_SYSTEM_POWERSTATUS:
                    this.StartLog("ProcessSystemInfoMessage, WP_SYSTEM_POWERSTATUS");
                    nReturn = this.SysConfigCls.GetCurrentSystemPowerStatus();
                    break;
                case (int)eRyMsg.WP_GET_PARTITIONINFO:
                    this.StartLog("ProcessSystemInfoMessage, WP_GET_PARTITIONINFO");
                    // Partition data is sent with WP_PARTITIONINFO_DATA as the identifier. The
                    // hidden partition is left out of the string.
                    nReturn = clsBase.SendMessageString(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.WP_PARTITIONINFO_DATA, PartitionInfoToMessageString(this.SysConfigCls.PartitionInfoList));
                    break;
                case (int)eRyMsg.WP_GET_RESTORE_PARTITIONINFO:
                    this.StartLog("ProcessSystemInfoMessage, WP_GET_RESTORE_PARTITIONINFO");
                    nReturn = clsBase.SendMessageString(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.WP_RESTORE_PARTITIONINFO_DATA, this.SysConfigCls.GetRestorePartitionInfo());
                    break;
                case (int)eRyMsg.WP_SET_VERIFY_REG:
                    this.StartLog("ProcessSystemInfoMessage, WP_SET_VERIFY_REG");
                    // Writes lParam unchanged as the verify setting under the recovery key in
                    // HKLM.
                    SysConfigCls.SetRegLocalMachine(eRecoveryKernel.Enum.RegistryRoot.LOCALMACHINE, eRyConstants.REG_PATH_ERECOVERY, eRyConstants.REG_ITEM_VERIFY, lParamValue);
                    break;
                case (int)eRyMsg.WP_SET_BURN_WARNING_REG:
                    #region
                    this.StartLog("ProcessSystemInfoMessage, WP_SET_BURN_WARNING_REG");
                    // A missing key or value counts as "1", so the new setting is written. Once
                    // "0" is stored, later requests change nothing. Example: stored "0" skips all
                    // writes; no value writes lParam.
                    string str = "1";
                    Microsoft.Win32.RegistryKey winkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(eRyConstants.REG_PATH_ERECOVERY);
                    if (winkey != null)
                    {
                        object obj = winkey.GetValue(eRyConstants.REG_ITEM_BURN_WARNING);
                        if (obj != null)
                        {
                            str = obj.ToString();
                        }
                        winkey.Close();
                    }
                    if (str != "0")
                    {
                        SysConfigCls.SetRegLocalMachine(eRecoveryKernel.Enum.RegistryRoot.LOCALMACHINE, eRyConstants.REG_PATH_ERECOVERY, eRyConstants.REG_ITEM_BURN_WARNING, lParamValue);
                        // Disabling the warning also removes the notifier that delivers it. How
                        // depends on the OS major version.
                        if (lParamValue == (int)eRyMsg.BURNWARNING_DISABLE)
                        {
                            OperatingSystem osInfo = System.Environment.OSVersion;
                            Version winVersion = osInfo.Version;
                            // Major version 6 and up (Vista and later) deletes the scheduled task
                            // through ConfigTskSchler.exe in the install folder. Older systems use
                            // the autorun and process route.
                            if (winVersion.Major >= 6)
                            {
                                string szeRecoveryPath = SysConfigCls.szeRyInstallPath + "\\ConfigTskSchler.exe";
                                SysConfigCls.eRyPluginObjectValue.LaunchProcessWaitTime(szeRecoveryPath, "\\delete \"Burn Notification\"", 0);
                            }
                            else
                            {
                                RemoveNotificationCenterForXP();
                            }
                        }
                    }
                    #endregion
                    break;

                // Refresh sends the lists held in SysConfigCls without rebuilding them.
                // Device-change handling keeps those lists current.
                case (int)eRyMsg.WP_REFRESH_ODDINFO:
                    this.StartLog("ProcessSystemInfoMessage, WP_REFRESH_ODDINFO");
                    nReturn = clsBase.SendMessageString(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.SYSTEMINFO_MODULE_MSG, ODDInfoListToMessageString(this.SysConfigCls.ODDInfoList));
                    break;
                case (int)eRyMsg.WP_REFRESH_DISK_PARTITION:
                    this.StartLog("ProcessSystemInfoMessage, WP_REFRESH_DISK_PARTITION");
                    nReturn = clsBase.SendMessageString(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.WP_PARTITIONINFO_DATA, PartitionInfoToMessageString(this.SysConfigCls.PartitionInfoList));
                    break;
                case (int)eRyMsg.WP_GET_BITLOCKER_PARTITION_STATUS:
                    this.StartLog("ProcessSystemInfoMessage, WP_GET_BITLOCKER_PARTITION_STATUS");
                    // Gives the UI one of two LP_ codes depending on whether the system has a
                    // BitLocker partition.
                    if (this.SysConfigCls.IsBitlockPartitionSystem())
                    {
                        this.StartLog("Bitlocker partition");
                        nReturn = (int)eRyMsg.LP_BITLOCKER_PARTITION;
                    }
                    else
                    {
                        this.StartLog("Non bitlocker partition");
                        nReturn = (int)eRyMsg.LP_NONBITLOCKER_PARTITION;
                    }
                    break;
                case (int)eRyMsg.WP_RESTORE_SWCD:
                    this.StartLog("ProcessSystemInfoMessage, WP_RESTORE_SWCD");
                    this.SysConfigCls.RestoreSWCD();
                    break;
                case (int)eRyMsg.WP_GET_D2D_STATUS:
                    // The D2D status bool becomes 1 or 0 for the message reply.
                    if (SysConfigCls.GetD2DStatus())
                    {
                        nReturn = 1;
                    }
                    else
                    {
                        nReturn = 0;
                    }
                    this.StartLog("WP_GET_D2D_STATUS:" + nReturn);
                    break;
                case (int)eRyMsg.WP_RECEIVE_HIDPART_INFO:
                    // Passes the config values through unchanged.
                    nReturn = this.SysConfigCls.bHidPartVaildValue;
                    break;
                case (int)eRyMsg.WP_GET_PARTIAL_RESTORE_ALLOW_INFO:
                    nReturn = this.SysConfigCls.bPartialRestoreAllowValue;
                    break;
                case (int)eRyMsg.WP_DUALLOAD_QUERY:
                    if (this.SysConfigCls.DualLoadInfo.bIsDualLoadSystem)
                    {
                        nReturn = 1;
                    }
                    else
                    {
                        nReturn = 0;
                    }
                    break;
                // Returns the first or second OS name as an int. A non-dual-load system, or an
                // lParam matching neither constant, gives 0.
                case (int)eRyMsg.WP_DUALLOAD_OSNAME:
                    if (!this.SysConfigCls.DualLoadInfo.bIsDualLoadSystem)
                    {
                        nReturn = 0;
                    }
                    else if (lParamValue == (int)eRyMsg.LP_DUALLOAD_OSNAME_FIRST)
                    {
                        nReturn = Convert.ToInt32(this.SysConfigCls.DualLoadInfo.FirstOS);
                    }
                    else if (lParamValue == (int)eRyMsg.LP_DUALLOAD_OSNAME_SECOND)
                    {
                        nReturn = Convert.ToInt32(this.SysConfigCls.DualLoadInfo.SecondOS);
                    }
                    break;
                default:
                    nReturn = 0;
                    break;
            }

            return nReturn;
        }

        /// <summary>
        /// Relays burn-engine events to the UI. Progress and remaining time are reposted unchanged
        /// in lParam. Errors first send the active helper's error text as a string, then post the
        /// numeric code. Errors and finish also lower the burning flag.
        /// </summary>
        public void ProcessBurnModuleMessage(int wParamValue, int lParamValue)
        {
            BaseFunctionClass clsBase = new BaseFunctionClass();
            string szErrorMsg;
            switch (wParamValue)
            {
                case (int)eRyMsg.WP_DISC_BURN_PROGRESS:
                    this.StartLog("ProcessBurnModuleMessage, WP_DISC_BURN_PROGRESS = " + lParamValue.ToString());
                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MODULE_MSG, (int)eRyMsg.WP_DISC_BURN_PROGRESS, lParamValue);
                    break;
                case (int)eRyMsg.WP_DISC_VERIFY_PROGRESS:
                    this.StartLog("ProcessBurnModuleMessage, WP_DISC_VERIFY_PROGRESS = " + lParamValue.ToString());
                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MODULE_MSG, (int)eRyMsg.WP_DISC_VERIFY_PROGRESS, lParamValue);
                    break;
                case (int)eRyMsg.WP_DISC_BURN_REMAINING_TIME:
                    this.StartLog("ProcessBurnModuleMessage, WP_DISC_BURN_REMAINING_TIME = " + lParamValue.ToString());
                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MODULE_MSG, (int)eRyMsg.WP_DISC_BURN_REMAINING_TIME, lParamValue);
                    break;
                case (int)eRyMsg.WP_DISC_BURN_ERROR:
                    this.StartLog("ProcessBurnModuleMessage, WP_DISC_BURN_ERROR = " + lParamValue.ToString());
                    szErrorMsg = "";
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        szErrorMsg = this.BurnFacCls.BurnErrorMsg;
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        szErrorMsg = this.BurnAppCls.BurnErrorMsg;
                    }
                    // The error text is sent before the code is posted. With BurnFunc UNKNOWN the
                    // text sent is empty.
                    clsBase.SendMessageString(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.WP_DISC_BURN_ERROR, szErrorMsg);

                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MODULE_MSG, (int)eRyMsg.WP_DISC_BURN_ERROR, lParamValue);
                    // Lowering the flag after an error lets drive-change messages refresh the
                    // drive list again.
                    this.SysConfigCls.bIseRecoveryBurning = false;
                    break;
                case (int)eRyMsg.WP_DISC_VERIFY_ERROR:
                    this.StartLog("ProcessBurnModuleMessage, WP_DISC_VERIFY_ERROR = " + lParamValue.ToString());
                    szErrorMsg = "";
                    if (this.BurnFunc == BURN_FUNC_ENUM.FACTORY)
                    {
                        szErrorMsg = this.BurnFacCls.BurnErrorMsg;
                    }
                    else if (this.BurnFunc == BURN_FUNC_ENUM.APPLICATION)
                    {
                        szErrorMsg = this.BurnAppCls.BurnErrorMsg;
                    }
                    clsBase.SendMessageString(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.WP_DISC_VERIFY_ERROR, szErrorMsg);

                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MODULE_MSG, (int)eRyMsg.WP_DISC_VERIFY_ERROR, lParamValue);
                    this.SysConfigCls.bIseRecoveryBurning = false;
                    break;
                case (int)eRyMsg.WP_DISC_BURN_MACHINE_FINISH:
                    this.StartLog("ProcessBurnModuleMessage, WP_DISC_BURN_MACHINE_FINISH");
                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.BURN_MODULE_MSG, (int)eRyMsg.WP_DISC_BURN_MACHINE_FINISH, (int)eRyMsg.LP_DISC_BURN_MACHINE_FINISH_MSG);
                    // Progress messages keep the flag; only error and finish end a burn here.
                    this.SysConfigCls.bIseRecoveryBurning = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts a disk-to-disk restore from the hidden partition. Each restore case mounts it on
        /// a letter, refreshes partition info and stops if no hidden partition is found. It then
        /// hands RestoreCls the partition info, plugin object, type and path. A successful restore
        /// unmounts and reboots; a failed one only unmounts.
        /// </summary>
        public void ProcessRestoreMessage(int wParamValue, int lParamValue)
        {
            string szHiddenDriverLetter = "";
            switch (wParamValue)
            {
                case (int)eRyMsg.WP_RESTORE_FACTORY:
                    this.StartLog("ProcessRestoreMessage, WP_RESTORE_FACTORY");
                    this.SysConfigCls.MountHiddenPartition(ref szHiddenDriverLetter);
                    // Partition info is refreshed after mounting, so HiddenPartitionInfoValue
                    // reflects the partition just mounted.
                    this.SysConfigCls.UpdatePartitionInfo();
                    if (this.SysConfigCls.HiddenPartitionInfoValue == null)
                    {
                        break;
                    }
                    this.StartLog("SysConfigCls.HiddenPartitionInfoValue != null");
                    this.RestoreCls.HiddenPartitionInfoValue = this.SysConfigCls.HiddenPartitionInfoValue;
                    this.RestoreCls.eRyPluginObjectValue = this.SysConfigCls.eRyPluginObjectValue;
                    this.RestoreCls.D2DRestoreTypeValue = D2D_RESTORE_TYPE_ENUM.FACTORY_DEFAULT;
                    this.RestoreCls.HiddenPartitionPathValue = szHiddenDriverLetter;
                    if (this.RestoreCls.D2DRestore() == true)
                    {
                        this.SysConfigCls.UnMountHiddenPartition(szHiddenDriverLetter);
                        // The partition is unmounted before the third-party tool starts and before
                        // the reboot.
                        this.RestoreCls.Launch3rdPartyTool();
                        this.RestoreCls.D2DReboot();
                    }
                    else
                    {
                        this.SysConfigCls.UnMountHiddenPartition(szHiddenDriverLetter); //error return 防止磁碟區被鎖住
                    }
                    break;
                case (int)eRyMsg.WP_PARTIAL_RESTORE:
                    this.StartLog("ProcessRestoreMessage, WP_PARTIAL_RESTORE");
                    this.SysConfigCls.MountHiddenPartition(ref szHiddenDriverLetter);
                    this.SysConfigCls.UpdatePartitionInfo();
                    if (this.SysConfigCls.HiddenPartitionInfoValue == null)
                    {
                        break;
                    }
                    this.StartLog("SysConfigCls.HiddenPartitionInfoValue != null");
                    this.RestoreCls.HiddenPartitionInfoValue = this.SysConfigCls.HiddenPartitionInfoValue;
                    this.RestoreCls.eRyPluginObjectValue = this.SysConfigCls.eRyPluginObjectValue;
                    this.RestoreCls.D2DRestoreTypeValue = D2D_RESTORE_TYPE_ENUM.PARTIAL_RESTORE;
                    this.RestoreCls.HiddenPartitionPathValue = szHiddenDriverLetter;
                    if (this.RestoreCls.D2DRestore() == true)
                    {
                        this.SysConfigCls.UnMountHiddenPartition(szHiddenDriverLetter);
                        this.RestoreCls.Launch3rdPartyTool();
                        this.RestoreCls.D2DReboot();
                    }
                    else
                    {
                        this.SysConfigCls.UnMountHiddenPartition(szHiddenDriverLetter); //error return 防止磁碟區被鎖住
                    }
                    break;
                case (int)eRyMsg.WP_RESTORE_USERBACKUP:
                    this.StartLog("ProcessRestoreMessage, WP_RESTORE_USERBACKUP");
                    this.SysConfigCls.MountHiddenPartition(ref szHiddenDriverLetter);
                    this.SysConfigCls.UpdatePartitionInfo();
                    if (this.SysConfigCls.HiddenPartitionInfoValue == null)
                    {
                        break;
                    }
                    this.StartLog("SysConfigCls.HiddenPartitionInfoValue != null");
                    this.RestoreCls.HiddenPartitionInfoValue = this.SysConfigCls.HiddenPartitionInfoValue;
                    this.RestoreCls.eRyPluginObjectValue = this.SysConfigCls.eRyPluginObjectValue;
                    this.RestoreCls.D2DRestoreTypeValue = D2D_RESTORE_TYPE_ENUM.USER_BACKUP;
                    this.RestoreCls.HiddenPartitionPathValue = szHiddenDriverLetter;
                    // For user backups the tool and the reboot follow whatever D2DRestore returns.
                    // Here the unmount comes after the tool launch.
                    this.RestoreCls.D2DRestore(); //不管reamp成功失敗, 是要啟動3rdPartyTool的. 由tool自己去Mount User Backup
                    this.RestoreCls.Launch3rdPartyTool();
                    this.SysConfigCls.UnMountHiddenPartition(szHiddenDriverLetter);
                    this.RestoreCls.D2DReboot(); //強制Reboot.
                    break;
                // This case does not set D2DRestoreTypeValue. It uses the first or second OS type
                // chosen earlier by WP_RESTORE_DUAL_SELECT_OS, so that message must arrive first.
                case (int)eRyMsg.WP_RESTORE_DUAL_LOAD:
                    this.StartLog("ProcessRestoreMessage, WP_RESTORE_DUAL_LOAD");
                    this.SysConfigCls.MountHiddenPartition(ref szHiddenDriverLetter);
                    this.SysConfigCls.UpdatePartitionInfo();
                    if (this.SysConfigCls.HiddenPartitionInfoValue == null)
                    {
                        break;
                    }
                    this.StartLog("SysConfigCls.HiddenPartitionInfoValue != null");
                    this.RestoreCls.HiddenPartitionInfoValue = this.SysConfigCls.HiddenPartitionInfoValue;
                    this.RestoreCls.eRyPluginObjectValue = this.SysConfigCls.eRyPluginObjectValue;
                    this.RestoreCls.HiddenPartitionPathValue = szHiddenDriverLetter;
                    if (this.RestoreCls.D2DRestore() == true)
                    {
                        // The dual-load success path reboots without starting the third-party
                        // tool.
                        this.SysConfigCls.UnMountHiddenPartition(szHiddenDriverLetter);
                        this.RestoreCls.D2DReboot();
                    }
                    else
                    {
                        this.SysConfigCls.UnMountHiddenPartition(szHiddenDriverLetter); //error return 防止磁碟區被鎖住
                    }
                    break;
                // Records which OS the next dual-load restore targets. An lParam matching neither
                // constant keeps the previous type.
                case (int)eRyMsg.WP_RESTORE_DUAL_SELECT_OS:
                    this.StartLog("ProcessRestoreMessage, WP_RESTORE_DUAL_SELECT_OS");
                    if (lParamValue == (int)eRyMsg.LP_DUALLOAD_OSNAME_FIRST)
                    {
                        this.RestoreCls.D2DRestoreTypeValue = D2D_RESTORE_TYPE_ENUM.DUAL_LOAD_FIRST_OS;
                    }
                    else if (lParamValue == (int)eRyMsg.LP_DUALLOAD_OSNAME_SECOND)
                    {
                        this.RestoreCls.D2DRestoreTypeValue = D2D_RESTORE_TYPE_ENUM.DUAL_LOAD_SECOND_OS;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 接收WM_COPYDATA訊息，並且利用ReceiveMessageString()將訊息取出 
        /// </summary>
        public void ProcessWMCopyData(int WParamValue, IntPtr LParamValue)
        {
            // Unpacks a string the UI sent with WM_COPYDATA. Partition selection and point names
            // are only read and logged; the password case parses its string and stores it through
            // the plugin.
            string strData = "";
            BaseFunctionClass clsBase = new BaseFunctionClass();
            switch (WParamValue)
            {
                case (int)eRyMsg.WP_SELECT_PARTITION:
                    this.StartLog("ProcessWMCopyData, WP_SELECT_PARTITION");
                    strData = clsBase.ReceiveMessageString(LParamValue);
                    this.StartLog("Receive string = " + strData);
                    break;
                case (int)eRyMsg.WP_BACKUP_POINTNAME:
                    this.StartLog("ProcessWMCopyData, WP_BACKUP_POINTNAME");
                    strData = clsBase.ReceiveMessageString(LParamValue);
                    this.StartLog("Receive string = " + strData);
                    break;
                case (int)eRyMsg.WP_RENAME_POINTNAME:
                    this.StartLog("ProcessWMCopyData, WP_RENAME_POINTNAME");
                    strData = clsBase.ReceiveMessageString(LParamValue);
                    this.StartLog("Receive string = " + strData);
                    break;
                case (int)eRyMsg.WP_SET_PASSWORD_HINT:
                    this.StartLog("ProcessWMCopyData, WP_SET_PASSWORD_HINT");
                    strData = clsBase.ReceiveMessageString(LParamValue);
                    string szPassword = "", szHint = ""; int index = 0;
                    // Splits at the first element token: "pw" + token + "hint" gives "pw" and
                    // "hint". With no token both stay empty, and AddPassword still receives two
                    // empty strings.
                    if ((index = strData.IndexOf(eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN)) != -1)
                    {
                        szPassword = strData.Substring(0, index);
                        szHint = strData.Substring(index + eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN.Length);
                    }
                    // strData is emptied before the log call, so the log line records an empty
                    // string and not the password text.
                    strData = "";
                    this.SysConfigCls.eRyPluginObjectValue.AddPassword(szPassword, szHint);
                    this.StartLog("Receive string = " + strData);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reacts only to volume arrival and remove-complete notifications. Each becomes a
        /// WP_ODD_HAVE_CHANGED or WP_PARTITION_HAVE_CHANGED message posted to this window, so the
        /// heavier refresh runs after WM_DEVICECHANGE has returned.
        /// </summary>
        private void ProcessDeviceChangeMessage(int WParamValue, IntPtr LParamPtr)
        {
            if (WParamValue == (int)eRyMsg.DBT_DEVICEARRIVAL ||
                WParamValue == (int)eRyMsg.DBT_DEVICEREMOVECOMPLETE)
            {
                this.StartLog("ProcessDeviceChangeMessage");
                // The common header is read first. The volume structure is read from the same
                // pointer only after the header names a volume.
                eRyImport.DEV_BROADCAST_HDR DevHdr = (eRyImport.DEV_BROADCAST_HDR)Marshal.PtrToStructure(LParamPtr, typeof(eRyImport.DEV_BROADCAST_HDR));
                if (DevHdr.dbch_DeviceType == (int)eRyMsg.DBT_DEVTYP_VOLUME)
                {
                    this.StartLog("DevHdr.dbch_DeviceType == eRyImport.DBT_DEVTYP_VOLUME");
                    eRyImport.DEV_BROADCAST_VOLUME Dbv = (eRyImport.DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(LParamPtr, typeof(eRyImport.DEV_BROADCAST_VOLUME));
                    eRyImport.DriveType type = eRyImport.DriveType.Error;
                    if (WParamValue == (int)eRyMsg.DBT_DEVICEARRIVAL)
                    {
                        this.StartLog("WParamValue == eRyMsg.DBT_DEVICEARRIVAL");
                        // The drive letter comes from the unit mask; GetDriveType needs the root
                        // form, such as "E:\".
                        type = eRyImport.GetDriveType(this.UnitMaskToDriverLetter(Dbv.dbcv_unitmask) + ":\\");
                        // A CD-ROM arrival with flags other than the media flag leads to an ODD
                        // refresh. An arrival carrying the media flag is skipped by this branch.
                        if (type == eRyImport.DriveType.CDROM && Dbv.dbcv_flags != (int)eRyMsg.DBV_DBCVFLAGS_MEDIA)
                        {
                            this.StartLog("type == eRyImport.DriveType.CDROM");
                            // During a burn the refresh is only marked as pending. WP_BURN_CLEAR
                            // later posts it.
                            if (this.SysConfigCls.bIseRecoveryBurning)
                            {
                                this.SysConfigCls.bIsNeedToRefreshODD = true;
                            }
                            else
                            {
                                eRyImport.PostMessage(this.Handle.ToInt32(), (int)eRyMsg.KERNEL_SELF_MSG, (int)eRyMsg.WP_ODD_HAVE_CHANGED, 0);
                            }
                        }
                        else if (type == eRyImport.DriveType.Removable || type == eRyImport.DriveType.Fixed || type == eRyImport.DriveType.RAMDisk)
                        {
                            this.StartLog("type == eRyImport.DriveType.Removable || type == eRyImport.DriveType.Fixed || type == eRyImport.DriveType.RAMDisk");
                            eRyImport.PostMessage(this.Handle.ToInt32(), (int)eRyMsg.KERNEL_SELF_MSG, (int)eRyMsg.WP_PARTITION_HAVE_CHANGED, 0);
                        }
                    }
                    else
                    {
                        this.StartLog("WParamValue == eRyMsg.DBT_DEVICEREMOVECOMPLETE");
                        type = eRyImport.GetDriveType(this.UnitMaskToDriverLetter(Dbv.dbcv_unitmask) + ":\\");
                        // On removal a non-CD-ROM letter without the media flag posts both the
                        // drive refresh (or marks it pending) and the partition refresh.
                        if (type != eRyImport.DriveType.CDROM && Dbv.dbcv_flags != (int)eRyMsg.DBV_DBCVFLAGS_MEDIA)
                        {
                            if (this.SysConfigCls.bIseRecoveryBurning)
                            {
                                this.SysConfigCls.bIsNeedToRefreshODD = true;
                            }
                            else
                            {
                                eRyImport.PostMessage(this.Handle.ToInt32(), (int)eRyMsg.KERNEL_SELF_MSG, (int)eRyMsg.WP_ODD_HAVE_CHANGED, 0);
                            }
                            eRyImport.PostMessage(this.Handle.ToInt32(), (int)eRyMsg.KERNEL_SELF_MSG, (int)eRyMsg.WP_PARTITION_HAVE_CHANGED, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Carries out the refreshes queued by the device-change handler and the clear step, then
        /// tells the UI which list changed.
        /// </summary>
        private void ProcessKernelSelfMessage(int WParamValue, int LParamValue)
        {
            switch (WParamValue)
            {
                case (int)eRyMsg.WP_ODD_HAVE_CHANGED:
                    // While a burn runs the ODD refresh is skipped and the pending flag stays set.
                    if (!this.SysConfigCls.bIseRecoveryBurning)
                    {
                        this.SysConfigCls.UpdateODDInfo();
                        this.SysConfigCls.bIsNeedToRefreshODD = false;
                        eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.SYSTEMINFO_MSG, (int)eRyMsg.WP_ODD_INFORMATION_CHANGED, 0);
                    }
                    break;
                case (int)eRyMsg.WP_PARTITION_HAVE_CHANGED:
                    this.SysConfigCls.UpdatePartitionInfo();
                    eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.SYSTEMINFO_MSG, (int)eRyMsg.WP_PARTITION_INFORMATION_CHANGED, 0);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles kernel status, hidden-partition mount and unmount by drive letter, and password
        /// deletion. The int result goes to msg.Result.
        /// </summary>
        private int ProcessOtherMessage(int WParamValue, int LParamValue)
        {
            int nReturn = 0;
            switch (WParamValue)
            {
                case (int)eRyMsg.WP_KERNELSTATUS:
                    // Reports 1 once setup has finished, 0 before. The value is returned and also
                    // posted, but only when SysConfigCls exists to supply the UI handle.
                    if (this.bInitSuccess == true)
                    {
                        nReturn = 1;
                    }
                    else
                    {
                        nReturn = 0;
                    }
                    if (this.SysConfigCls != null)
                    {
                        eRyImport.PostMessage(this.SysConfigCls.eRyUIHwnd, (int)eRyMsg.OTHER_MSG, (int)eRyMsg.WP_KERNELSTATUS, nReturn);
                    }
                    this.StartLog("WP_KERNELSTATUS = " + nReturn.ToString());
                    break;
                case (int)eRyMsg.WP_MOUNT_HIDPART:
                case (int)eRyMsg.WP_UNMOUNT_HIDPART:
                    // lParam is a character code for the drive letter; 72 becomes "H:".
                    string strPath = (char)LParamValue + ":";
                    int i = 0;
                    // The wait polls the path up to 10 times, 300 ms apart, which is about 3
                    // seconds at most.
                    int iMaxCounter = 10;
                    if (WParamValue == (int)eRyMsg.WP_MOUNT_HIDPART)
                    {
                        SysConfigCls.eRyPluginObjectValue.MountHiddenPartition(strPath);
                        for (; !System.IO.Directory.Exists(strPath) && i < iMaxCounter; i++)
                        {
                            Thread.Sleep(300);
                        }
                    }
                    else
                    {
                        SysConfigCls.eRyPluginObjectValue.UnMountHiddenPartition(strPath);
                        for (; System.IO.Directory.Exists(strPath) && i < iMaxCounter; i++)
                        {
                            Thread.Sleep(300);
                        }
                    }
                    // Success means the wait ended before the tenth try. If the path changes state
                    // only after the tenth sleep, i is already 10 and the result is 0.
                    if (i >= iMaxCounter)
                    {
                        nReturn = 0;  //失敗
                    }
                    else
                    {
                        nReturn = 1;  //成功
                    }
                    break;
                case (int)eRyMsg.WP_DELETE_PASSWORD:
                    // Deleting the password returns the default 0.
                    SysConfigCls.eRyPluginObjectValue.DeletePassword();
                    break;
            }
            return nReturn;
        }
        #region --------Help Function---------

        /// <summary>
        /// Turns a volume unit mask into a letter. Starting at 'A', it shifts the mask right one
        /// step per letter until the mask ANDed with DBV_UNITMASK_FLAGS equals that flag. A mask
        /// that never meets the test keeps the loop running.
        /// </summary>
        private string UnitMaskToDriverLetter(uint UnitMask)
        {
            int Counter = (int)('A');
            uint Flag = (int)eRyMsg.DBV_UNITMASK_FLAGS;

            this.StartLog("UnitMaskToDriverLetter");
            this.StartLog("UnitMask = " + UnitMask.ToString());
            while ((UnitMask & Flag) != (int)eRyMsg.DBV_UNITMASK_FLAGS)
            {
                UnitMask >>= 1;
                Counter++;
            }
            // Counter started at the code for 'A' and moved up one per shift, so three shifts give
            // 'D'.
            char szDriver = Convert.ToChar(Counter);
            this.StartLog("szDriver = " + szDriver.ToString());
            return szDriver.ToString();
        }

        /// <summary>
        /// 取得ODD Information的字串
        /// </summary>
        private string ODDInfoListToMessageString(List<SYSTEM_ODD_INFO> ODDList)
        {
            // Fields within a record are joined with MESSAGE_STRUCT_ELEMENT_TOKEN, and records
            // with MESSAGE_STRUCT_TOKEN. An empty list gives "".
            this.StartLog("ODDInfoListToMessageString()");
            string szMessageString = "";
            for (int i = 0; i < ODDList.Count; i++)
            {
                // The separator goes before every record except the first, so there is none at the
                // start or end.
                if (i > 0)
                {
                    szMessageString += eRyConstants.MESSAGE_STRUCT_TOKEN;
                }
                szMessageString += ODDList[i].nODDid.ToString() + eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN;
                szMessageString += ODDList[i].szODDName + eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN;
                szMessageString += ODDList[i].szODDDescription + eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN;
                szMessageString += ODDList[i].szODDDriverLetter + eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN;
                // The burn capability goes out as "1" or "0" and ability as its integer, in the
                // sixth and last field.
                szMessageString += (ODDList[i].bIsBurnDevice == true) ? "1" : "0";
                szMessageString += eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN;
                szMessageString += ODDList[i].nODDAbility.ToString();
            }
            this.StartLog("szMessageString = " + szMessageString);

            return szMessageString;
        }

        /// <summary>
        /// 取得硬碟資訊的字串
        /// </summary>
        private string PartitionInfoToMessageString(List<PARTITION_INFO> PartitionList)
        {
            // Builds the partition string for the UI in the same token layout: disk, partition,
            // letter, label, status as an integer.
            this.StartLog("PartitionInfoToMessageString()");
            string szMessageString = "";
            for (int i = 0; i < PartitionList.Count; i++)
            {
                // Hidden-partition records are skipped, so the UI never lists the recovery
                // partition.
                if (PartitionList[i].nPartitionStatus != PARTITION_STATUS_ENUM.HIDDEN_PARTITION)
                {
                    // The separator depends on the string length, not on i, because skipped
                    // records would otherwise leave a separator at the front. Example: [hidden, C,
                    // D] gives "C…" + token + "D…".
                    if (szMessageString.Length > 0)
                    {
                        szMessageString += eRyConstants.MESSAGE_STRUCT_TOKEN;
                    }
                    szMessageString += PartitionList[i].nDiskNumber.ToString() + eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN;
                    szMessageString += PartitionList[i].nPartitionNumber.ToString() + eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN;
                    szMessageString += PartitionList[i].szDriverLetter + eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN;
                    szMessageString += PartitionList[i].szPartitionLable + eRyConstants.MESSAGE_STRUCT_ELEMENT_TOKEN;
                    szMessageString += Convert.ToInt32(PartitionList[i].nPartitionStatus).ToString();
                }
            }
            this.StartLog("szMessageString = " + szMessageString);
            return szMessageString;
        }

        /// <summary>
        /// 取得磁碟分割資訊
        /// </summary>
        private PARTITION_INFO GetPartitionInfoFromDriverLetter(string szDriverLetter)
        {
            // Linear search of the cached partition list for an exact, case-sensitive
            // String.Compare match. It returns the first match, or null when nothing matches.
            this.StartLog("GetPartitionInfoFromDriverLetter()");
            int i = 0;
            for (i = 0; i < this.SysConfigCls.PartitionInfoList.Count; i++)
            {
                if (String.Compare(szDriverLetter, this.SysConfigCls.PartitionInfoList[i].szDriverLetter) == 0)
                {
                    break;
                }
            }
            // i equals Count only when the loop finished without a break, which is how "not found"
            // is detected.
            if (i < this.SysConfigCls.PartitionInfoList.Count)
            {
                this.StartLog("i = " + i.ToString());
                this.StartLog("DiskNumber = " + this.SysConfigCls.PartitionInfoList[i].nDiskNumber.ToString());
                this.StartLog("PartitionNumber = " + this.SysConfigCls.PartitionInfoList[i].nPartitionNumber.ToString());
                this.StartLog("nPartitionStatus = " + this.SysConfigCls.PartitionInfoList[i].nPartitionStatus.ToString());
                this.StartLog("szDriverLetter = " + this.SysConfigCls.PartitionInfoList[i].szDriverLetter);
                this.StartLog("szPartitionLable = " + this.SysConfigCls.PartitionInfoList[i].szPartitionLable);
                return this.SysConfigCls.PartitionInfoList[i];
            }
            else
            {
                this.StartLog("PARTITION_INFO = null");
                return null;
            }

        }

        /// <summary>
        /// 藉由DiskNmber, PartitionNumber取得磁碟分割資訊
        /// </summary>
        private PARTITION_INFO GetPartitionInfo(int DiskNumber, int PartitionNumber)
        {
            // Looks up a partition by disk and partition number in the cached list. It returns the
            // first entry where both match, or null.
            this.StartLog("GetPartitionInfo()");
            int i = 0;
            for (i = 0; i < this.SysConfigCls.PartitionInfoList.Count; i++)
            {
                if ((DiskNumber == this.SysConfigCls.PartitionInfoList[i].nDiskNumber) &&
                    (PartitionNumber == this.SysConfigCls.PartitionInfoList[i].nPartitionNumber))
                {
                    break;
                }
            }
            if (i < this.SysConfigCls.PartitionInfoList.Count)
            {
                this.StartLog("i = " + i.ToString());
                this.StartLog("DiskNumber = " + this.SysConfigCls.PartitionInfoList[i].nDiskNumber.ToString());
                this.StartLog("PartitionNumber = " + this.SysConfigCls.PartitionInfoList[i].nPartitionNumber.ToString());
                this.StartLog("nPartitionStatus = " + this.SysConfigCls.PartitionInfoList[i].nPartitionStatus.ToString());
                this.StartLog("szDriverLetter = " + this.SysConfigCls.PartitionInfoList[i].szDriverLetter);
                this.StartLog("szPartitionLable = " + this.SysConfigCls.PartitionInfoList[i].szPartitionLable);
                return this.SysConfigCls.PartitionInfoList[i];
            }
            this.StartLog("PARTITION_INFO = null");
            return null;

        }

        /// <summary>
        /// Adds a log line only when bLogEnable is set. Each line is an INI key in section
        /// "eRecovery" made of a timestamp plus the text, with value "0". The millisecond and tick
        /// parts make each key unique.
        /// </summary>
        private void StartLog(string LogString)
        {
            if (this.bLogEnable)
            {
                DateTime Dates = DateTime.Now;
                string sDate = Dates.ToString() + " " + Dates.Millisecond.ToString() + " nSec " + Dates.Ticks.ToString() + " Ticks ";
                string strLogPath = "";
                // Public exists on Vista and later. Without it the shared folder under
                // ALLUSERSPROFILE is used.
                if (Environment.GetEnvironmentVariable("Public") == null)
                    strLogPath = Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management\\KernelLog.ini" ;
                else
                    strLogPath = Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management\\KernelLog.ini";
                // Only the folder is created. WritePrivateProfileString creates the file itself
                // but needs the folder to exist.
                if (!System.IO.File.Exists(strLogPath))
                {
                    if (Environment.GetEnvironmentVariable("Public") == null)
                        System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management");
                    else
                        System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management");
                }
                eRyImport.WritePrivateProfileString("eRecovery", sDate + " " + LogString, "0", strLogPath);
            }
        }

        /// <summary>
        /// Writes a timing line whatever bLogEnable says. Duration is counter difference divided by
        /// frequency: 3,000,000 counts at 10,000,000 per second log as 0.3 seconds.
        /// </summary>
        private void MyPerformanceLog(Int64 StartCounter, Int64 EndCounter, string LogString)
        {
            this.TestCount++;
            Int64 iFrequence = 0;
            double iDuration = 0;
            //*********此段為時間估算
            eRyImport.QueryPerformanceFrequency(ref iFrequence);
            iDuration = ((double)(EndCounter - StartCounter)) * 1 / (double)iFrequence;
            LogString = LogString + ", Time duration = " + iDuration.ToString() + " seconds.";
            string strLogPath = "";
            if (Environment.GetEnvironmentVariable("Public") == null)
                strLogPath = Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management\\KernelLog.ini" ;
            else
                strLogPath = Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management\\KernelLog.ini";
            if (!System.IO.File.Exists(strLogPath))
            {
                if (Environment.GetEnvironmentVariable("Public") == null)
                    System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management");
                else
                    System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management");
            }
            // Unlike StartLog, the key has no timestamp, so two identical messages end up as one
            // INI key.
            eRyImport.WritePrivateProfileString("eRecovery", LogString, "0", strLogPath);

        }

        /// <summary>
        /// Same file and format as StartLog, but writes even when logging is off.
        /// </summary>
        private void MyTestLog(string LogString)
        {
            DateTime Dates = DateTime.Now;
            string sDate = Dates.ToString() + " " + Dates.Millisecond.ToString() + " nSec " + Dates.Ticks.ToString() + " Ticks ";
            string strLogPath = "";
            if (Environment.GetEnvironmentVariable("Public") == null)
                strLogPath = Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management\\KernelLog.ini";
            else
                strLogPath = Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management\\KernelLog.ini";
            if (!System.IO.File.Exists(strLogPath))
            {
                if (Environment.GetEnvironmentVariable("Public") == null)
                    System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management");
                else
                    System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management");
            }
            eRyImport.WritePrivateProfileString("eRecovery", sDate + " " + LogString, "0", strLogPath);
        }

        #endregion ---------Help Function----------
        private void eRecoveryKernelACR_Shown(object sender, EventArgs e)
        {
            // Hides the form the moment it first appears, so the window exists and receives
            // messages but never shows.
            this.Hide();
        }

        private void timer_Initial_Tick(object sender, EventArgs e)
        {
            // The timer stops first, so setup runs only once.
            this.timer_Initial.Stop();
            // The one-time disc calculation runs only when the HKCU finish flag is missing. The
            // flag is written only after a successful calculation, so a failed one is tried again
            // on the next start.
            if (CheckFinishCalculateDisc() == false) //如果沒做過一次backup不存在會為false。 
            {
                if (CalculateAllKindDiscNeed() == true)
                {
                    SetFinishCalculateDiscReg();
                }
            }

            // A new engine is created here and shared by reference among the burn and config
            // helpers below.
            this.WinBurnEngine = new MSBurningEngine.BurningEngine();

            this.bLogEnable = this.GetLogStatus();
            this.BurnFunc = BURN_FUNC_ENUM.UNKNOWN;
            // SysConfigCls is built before the factory helper, because that helper copies its
            // plugin object and dual-load info from it.
            this.SysConfigCls = new SystemConfigClass(this.BrandEnum);
            this.SysConfigCls.bLogValue = this.bLogEnable;
            this.SysConfigCls.BurnEngineValue = this.WinBurnEngine;

            this.BurnFacCls = new BurnFactoryClass(this.BrandEnum);
            this.BurnFacCls.bLogValue = this.bLogEnable;
            this.BurnFacCls.BurnEngineValue = this.WinBurnEngine;
            this.BurnFacCls.eRyPluginObjectValue = this.SysConfigCls.eRyPluginObjectValue;
            this.BurnFacCls.DualLoadInfoValue = this.SysConfigCls.DualLoadInfo;

            this.BurnAppCls = new BurnAppClass(this.BrandEnum);
            this.BurnAppCls.bLogValue = this.bLogEnable;
            this.BurnAppCls.BurnEngineValue = this.WinBurnEngine;
            // BM_Init runs after the engine has been handed to all three helpers that use it.
            this.WinBurnEngine.BM_Init();

            this.RestoreCls = new RestoreClass(this.BrandEnum);
            this.RestoreCls.DualLoadInfoValue = SysConfigCls.DualLoadInfo;
            this.RestoreCls.bLogValue = this.bLogEnable;
            // The partition and drive lists are filled before bInitSuccess is set, so
            // device-change handling and status queries see loaded data.
            this.SysConfigCls.UpdatePartitionInfo();
            this.SysConfigCls.UpdateODDInfo();

            this.bInitSuccess = true;
        }

        /// <summary>
        /// Turns off the older-system burn notifier. It deletes its autorun value, ignoring any
        /// error such as a missing value, then kills every running process with the launcher's
        /// name.
        /// </summary>
        private void RemoveNotificationCenterForXP()
        {
            Microsoft.Win32.RegistryKey winkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(eRyConstants.REG_PATH_WIN_AUTORUN, true);
            if (winkey != null)
            {
                try
                {
                    winkey.DeleteValue(eRyConstants.REG_KEY_NAME_NOTIFICATION_LAUNCHER);
                }
                catch
                {
                }
            }
            Process[] myProcesses;
            // GetProcessesByName returns an empty array when nothing matches, and the loop then
            // does nothing.
            myProcesses = Process.GetProcessesByName(eRyConstants.FILE_NAME_NOTIFICATION_LAUNCER);
            if (myProcesses != null)
            {
                int iProcessCount = 0;
                iProcessCount = myProcesses.GetLength(0);
                for (int i = 0; i < iProcessCount; i++)
                {
                    myProcesses[i].Kill();
                }
            }
        }
        //以下做假燒錄 計算所需片數
        public bool CheckFinishCalculateDisc()
        {
            // Reports whether the one-time disc calculation has finished. Only a stored value
            // equal to DISCCALCULATEFINISH_YES gives true; a missing value or any exception gives
            // false.
            Object value = null;
            int iValue = 0;
            BaseFunctionClass func = new BaseFunctionClass();
            try
            {
                if (func.GetRegistryKeyObjCurUser(eRyConstants.REG_PATH_ERECOVERY_MAIN, eRyConstants.REG_KEY_NAME_FINISH_CALCULATE_DISC, ref value))
                {
                    iValue = Convert.ToInt32(value);
                    if (iValue == (int)eRyMsg.DISCCALCULATEFINISH_YES)
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        public bool SetFinishCalculateDiscReg()
        {
            // Registry here is the project's own wrapper, not Microsoft.Win32.Registry; it opens
            // or creates the key under HKCU.
            Registry clsReg = new Registry();
            try
            {
                Microsoft.Win32.RegistryKey StatusKey = clsReg.CreateSubKey(eRecoveryKernel.Enum.RegistryRoot.CURRENTUSER, eRyConstants.REG_PATH_ERECOVERY_MAIN);
                // The flag is written as a DWORD. Any exception, such as a null key, turns into a
                // false return.
                StatusKey.SetValue(eRyConstants.REG_KEY_NAME_FINISH_CALCULATE_DISC, (int)eRyMsg.DISCCALCULATEFINISH_YES, Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs before the kernel's own helpers exist. It uses local SystemConfigClass and burn
        /// helpers, with brand UNKNOWN, that hide the fields of the same names. It mounts the
        /// hidden partition, records whether a drive exists, computes disc counts for the factory
        /// image and then for the application disc, and unmounts.
        /// </summary>
        private bool CalculateAllKindDiscNeed()
        {
            PLATFORM_BRAND BrandValue = PLATFORM_BRAND.UNKNOWN;
            this.bLogEnable = this.GetLogStatus();
            string szHiddenLetter = "";
            BaseFunctionClass base_func = new BaseFunctionClass();
            // Picks the new or old hidden-partition folder in the same way ProcessBurnMessage
            // does.
            if (base_func.IsNewAppFolderExist())
                szHiddenLetter = base_func.ReplaceSystemDriveLetter(eRyConstants.PATH_HIDDEN_PARTITION_FOLDER_NEW);
            else
                szHiddenLetter = base_func.ReplaceSystemDriveLetter(eRyConstants.PATH_HIDDEN_PARTITION_FOLDER);
            SystemConfigClass SysConfigCls = new SystemConfigClass(BrandValue);
            SysConfigCls.UpdatePartitionInfo();
            PARTITION_INFO _OSPartitionInfo = SysConfigCls.OSPartitionInfoValue;//C槽資訊
            BurnFactoryClass BurnFacCls = new BurnFactoryClass(BrandValue);
            BurnFacCls.bLogValue = this.bLogEnable;
            BurnAppClass BurnAppCls = new BurnAppClass(BrandValue);
            BurnAppCls.bLogValue = this.bLogEnable;
            string szInstallPath = "";
            BaseFunctionClass clsBase = new BaseFunctionClass();
            clsBase.InitInstallPath(ref szInstallPath,BrandValue);
            string mountFolder="";
            // On Vista the partition goes onto the folder path and mountFolder remembers it for
            // the unmount. On other systems szHiddenLetter is passed by ref to the mount and
            // mountFolder stays empty.
            if (SysConfigCls.OSVersionValue == OS_ENUM.VISTA)
            {
                SysConfigCls.MountHiddenPartitionToFolder(szHiddenLetter);
                mountFolder=szHiddenLetter;
            }
            else
            {
                SysConfigCls.MountHiddenPartition(ref szHiddenLetter);
            }           
            try
            {
                IMAPI2.Interop.IDiscRecorder2 odd = null;
                // Writes ODDExist to HKLM as yes or no. Any exception, including a missing key, is
                // ignored, so the value may simply not be written.
                Microsoft.Win32.RegistryKey StatusKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(eRyConstants.REG_PATH_ERECOVERY_MAIN, true);
                if (clsBase.GetDiscRecorder(0, ref odd) == 0)
                {//沒有odd
                    StatusKey.SetValue(@"ODDExist", (int)eRyMsg.ODDExist_No);
                }
                else
                {
                    StatusKey.SetValue(@"ODDExist", (int)eRyMsg.ODDExist_Yes);
                }
            }
            catch
            {
            }
            // Without a D2D\IMAGES folder on the mounted partition nothing can be measured. The
            // method unmounts and returns false, so the finish flag stays unset.
            if (!System.IO.Directory.Exists(szHiddenLetter + "\\D2D\\IMAGES"))
            {
                if (SysConfigCls.OSVersionValue == OS_ENUM.VISTA)
                {
                    SysConfigCls.UnMountHiddenPartitionFromFolder(mountFolder);
                }
                else
                {
                    SysConfigCls.UnMountHiddenPartition(szHiddenLetter);
                }
                return false;
            }
            BurnFacCls.HiddenDriverLetter = szHiddenLetter; //磁區映射到一個磁碟代號               
            BurnFacCls.InstallPath = szInstallPath;  //odd的燒錄程式安裝路徑
            // eRyInfo.dat is deleted before the calculation; a failed delete is ignored.
            if (System.IO.File.Exists(szInstallPath + "\\eRyInfo.dat"))
            {
                try
                {
                    System.IO.File.Delete(szInstallPath + "\\eRyInfo.dat");
                }
                catch
                {
                }
            }
            BurnFacCls.CalculateDVDNeed();
            // A dual-load system gets a second pass for the second OS. After Clear, every property
            // the calculation uses is set again before CalculateDVDNeed runs.
            if (SysConfigCls.DualLoadInfo.bIsDualLoadSystem) //雙系統
            {
                BurnFacCls.Clear();
                BurnFacCls.bLogValue = this.bLogEnable;
                BurnFacCls.HiddenDriverLetter = szHiddenLetter; //磁區映射到一個磁碟代號               
                BurnFacCls.InstallPath = szInstallPath;  //odd的燒錄程式安裝路徑
                BurnFacCls.DualLoadInfoValue = SysConfigCls.DualLoadInfo;
                BurnFacCls.DualLoadSelectBurnOSValue = (int)eRyMsg.LP_DUALLOAD_OSNAME_SECOND;
                BurnFacCls.CalculateDVDNeed();
            }
            // The hidden partition is unmounted before the application calculation, which is given
            // only the install path.
            if (SysConfigCls.OSVersionValue == OS_ENUM.VISTA)
            {
                SysConfigCls.UnMountHiddenPartitionFromFolder(mountFolder);
            }
            else
            {
                SysConfigCls.UnMountHiddenPartition(szHiddenLetter);
            }
            BurnAppCls.InstallPath = szInstallPath;  //odd的燒錄程式安裝路徑
            BurnAppCls.CalculateDVDNeed();
            // True is returned even when the calculations inside report problems; only a missing
            // image folder gives false.
            return true;
        }
    }
}
