/*
 * Wraps a BurningEngine instance with the disc-burning steps shared by DVD and CD burning:
 * starting and closing the engine, ejecting or locking the drive chosen by nODDid, and checking
 * that the inserted disc is blank, supported and burnable. The engine must be assigned through
 * BurnEngineValue before any engine call, since each of those calls goes through WinBurnEngine.
 * GetDiscInfo stores the disc's sizes and type in ThisBurnDiscMediaInfo, and SetBurnPreviousDisc
 * steps the counters in ThisBurnDiscInfo back by one disc. Progress and errors are written to INI
 * files through WritePrivateProfileString, and the virtual burn-plan methods only return false or
 * zero here.
 */
using System;
using System.IO;
using MSBurningEngine;

namespace eRecoveryKernel
{
    //
    // Base class for the burn engine wrappers.
    // It does the work that is common to DVD and CD burning.
    //
    public class BurnClass
    {
        protected bool bLog;
        protected string szLogPath;
        protected PLATFORM_BRAND PlatformBrandEnum;
        protected string szeRyInstallPath;
        /// <summary>
        /// Drive identifier handed to the engine by EjectODD, LockODD and GetDiscInfo; it stays 0
        /// unless set elsewhere.
        /// </summary>
        protected int eRyKernelHwnd;
        protected int nODDid;
        protected string szHiddenDriverLetter;
        protected long lBurnSourceSize;
        protected long lElapsedSize;
        protected int nDVDNeed;
        protected int nCDNeed;
        /// <summary>
        /// Restores nEndNodeNumber when SetBurnPreviousDisc steps back a disc.
        /// </summary>
        protected int nPreDiscEndNodeNum;

        /// <summary>
        /// Holds the disc counters and node range that SetBurnPreviousDisc rolls back.
        /// </summary>
        protected BURN_DISC_INFO ThisBurnDiscInfo;
        /// <summary>
        /// Filled only when GetDiscInfo succeeds, so after a failed check it still holds the
        /// previous disc's values.
        /// </summary>
        protected DISC_MEDIA_INFO ThisBurnDiscMediaInfo;
        protected BurningEngine WinBurnEngine;

        public BurnClass()
        {
            bLog = true;
            szLogPath = "";
            PlatformBrandEnum = PLATFORM_BRAND.UNKNOWN;
            szeRyInstallPath = "";
            eRyKernelHwnd = 0;
            nODDid = 0;
            szHiddenDriverLetter = "";
            lBurnSourceSize = 0;
            lElapsedSize = 0;
            nDVDNeed = 0;
            nCDNeed = 0;
            nPreDiscEndNodeNum = 0;

            ThisBurnDiscInfo = new BURN_DISC_INFO();
            ThisBurnDiscMediaInfo = new DISC_MEDIA_INFO();
        }

        /// <summary>
        /// Write-only; this must be set before any method that calls WinBurnEngine, or those calls
        /// dereference null.
        /// </summary>
        public BurningEngine BurnEngineValue
        {
            set
            {
                WinBurnEngine = value;
            }
        }

        /// <summary>
        /// Turning this off silences StartLog and LogError but not StronglyLog.
        /// </summary>
        public bool bLogValue
        {
            set
            {
                bLog = value;
            }
        }

        //
        // Data Property
        //
        public int BurnedDiscNumberValue
        {
            get
            {
                // Reading this property writes a log line each time, so polling it grows the
                // kernel log.
                StartLog("BurnClass: Get BurnedDiscNumberValue = " + this.ThisBurnDiscInfo.nThisBurnDiscNumber.ToString());
                return this.ThisBurnDiscInfo.nThisBurnDiscNumber;
            }
        }

        public string BurnErrorMsg
        {
            get
            {
                return WinBurnEngine.GetErrorMsgValue;
            }
        }

        #region Burn Engine APIs

        public bool BurnInit()
        {
            StartLog("BurnClass: BurnInit()");
            // The engine reports success as 0, and every other code becomes false, so the caller
            // loses the exact engine code.
            if (WinBurnEngine.BM_Init() == 0)
            {
                StartLog("BurnClass: eRyImport.BM_Init() == 0");
                return true;
            }
            else
            {
                StartLog("BurnClass: eRyImport.BM_Init() != 0");
                return false;
            }
        }

        public bool BurnClose()
        {
            StartLog("BurnClass: BurnClose()");
            if (WinBurnEngine.BM_DeInit() == 0)
            {
                StartLog("BurnClass: eRyImport.BM_DeInit() == 0");
                return true;
            }
            else
            {
                StartLog("BurnClass: eRyImport.BM_DeInit() != 0");
                return false;
            }
        }

        public bool EjectODD()
        {
            StartLog("BurnClass: EjectODD()");
            if (WinBurnEngine.BM_EjectODD(this.nODDid) == 0)
            {
                StartLog("BurnClass: BM_EjectODD(this.nODDid) == 0");
                return true;
            }
            else
            {
                StartLog("BurnClass: BM_EjectODD(this.nODDid) != 0");
                return false;
            }
        }

        public bool LockODD(bool LockODD)
        {
            StartLog("BurnClass: LockODD() = " + LockODD.ToString());
            // Unlike the other engine calls, the engine's bool is returned directly with no extra
            // log of the outcome.
            return WinBurnEngine.BM_LockODD(this.nODDid, LockODD);
        }

        public int GetDiscInfo()
        {
            StartLog("BurnClass: GetDiscInfo()");
            // A fresh struct is filled by the engine, so the copy into ThisBurnDiscMediaInfo
            // happens only after all checks pass.
            MSBurningEngine.DISC_MEDIA_INFO DiscMediaInfo = new MSBurningEngine.DISC_MEDIA_INFO();
            int nResult = WinBurnEngine.BM_GetDiscInfo(this.nODDid, ref DiscMediaInfo);
            if (nResult == 0)
            {
                StartLog("BurnClass: eRyImport.BM_GetDiscInfo() == 0");

                //
                // This Disc is not blank
                //
                if (DiscMediaInfo.bBlankDisc == false)
                {
                    StartLog("BurnClass: DISC_ERROR_NOT_BLANK");
                    return (int)BURN_RETURN_ENUM.DISC_ERROR_NOT_BLANK;
                }

                //
                // This Disc type is not supported
                //
                if (DiscMediaInfo.nDiscType == Convert.ToInt32(DISC_TYPE.NOT_SUPPORT))
                {
                    StartLog("BurnClass: DISC type = DVD-R DL");
                    return (int)BURN_RETURN_ENUM.DISC_ERROR_NOT_SUPPORT;
                }

                if (DiscMediaInfo.bBurnable == false)
                {
                    StartLog("BurnClass: DISC_ERROR_UNBURNABLE");
                    return (int)BURN_RETURN_ENUM.DISC_ERROR_UNBURNABLE;
                }

                //
                // Copy DiscMediaInfo to ThisBurnDiscMediaInfo.
                //
                ThisBurnDiscMediaInfo.nDisc_Total_Size = DiscMediaInfo.nTotalDiscSpace;
                ThisBurnDiscMediaInfo.nDisc_Free_Size = DiscMediaInfo.nAvailableDiscSpace;
                ThisBurnDiscMediaInfo.bBurnable = DiscMediaInfo.bBurnable;
                ThisBurnDiscMediaInfo.EnumDiscType = (DISC_TYPE)DiscMediaInfo.nDiscType;

                return (int)BURN_RETURN_ENUM.SUCCESS;
            }
            else
            {
                // Among engine failures only a drive that is not ready gets its own result; any
                // other nonzero code becomes DISC_ERROR_GET_DISC_MEDIA.
                if (nResult == (Int32)BM_ERROR_CODE_ENUM.E_IMAPI_ODD_NOT_READY)
                {
                    StartLog("BurnClass: IMAPI_ODD_NOT_READY");
                    return (int)BURN_RETURN_ENUM.IMAPI_ODD_NOT_READY;
                }
                StartLog("BurnClass: DISC_ERROR_GET_DISC_MEDIA");
                return (int)BURN_RETURN_ENUM.DISC_ERROR_GET_DISC_MEDIA;
            }
        }

        public bool LogError(string szKeyName, string szLog)
        {
            StartLog("BurnClass:  LogError()");
            StartLog("szKeyName = " + szKeyName);
            StartLog("szLog = " + szLog);

            // Each entry gets its own INI section named by the local time in invariant "G" format
            // plus milliseconds, with szKeyName as key and szLog as value, all in szLogPath.
            if (this.bLog == true)
            {
                System.DateTime time = System.DateTime.Now;
                String stFormat = time.ToString("G", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                stFormat += "." + time.Millisecond.ToString();
                eRyImport.WritePrivateProfileString(stFormat, szKeyName, szLog, szLogPath);
            }
            // Returns true whether or not anything was written.
            return true;
        }
        #endregion

        #region virtual functions

        /*
         * Collecting the things that need to be burn into DVD
         */
        public virtual bool InitialToBeBurnDataList()
        {
            return false;
        }

        public virtual bool PrepareThisBurnDataList()
        {
            return false;
        }

        /*
         * Calculate how many CD we need.
         */
        public virtual int CalculateCDNeed()
        {
            return 0;
        }


        /*
         * Calculate how many DVD we need.
         */
        public virtual int CalculateDVDNeed()
        {
            return 0;
        }

        /*
         * Read how many CD we need.
         */
        public virtual int ReadCDNeed()
        {
            return 0;
        }

        /*
         * Read how many DVD we need.
         */
        public virtual int ReadDVDNeed()
        {
            return 0;
        }

        public virtual long CalculateSizeToBurn()
        {
            return 0;
        }

        public virtual long CalcalateElaspedSize()
        {
            return 0;
        }

        public virtual bool StartBurn()
        {
            return false;

        }

        public virtual bool IsBurnProcessFinish()
        {
            return false;
        }
        #endregion


        /// <summary>
        /// Appends a timestamped line to KernelLog.ini when bLog is on, using section "eRecovery",
        /// the time plus message as the key and "0" as the value.
        /// </summary>
        public void StartLog(string LogString)
        {

            if (this.bLog == true)
            {
                System.DateTime time = System.DateTime.Now;
                // The tick count makes each key unique between calls; WritePrivateProfileString
                // would replace an existing key, so two calls with identical time and text would
                // keep one line.
                string sDateandTime = time.ToString() + " " + time.Millisecond.ToString() + " nSec " + time.Ticks + " Ticks ";
                string szKernelLogPath;

                // The Public folder is used when that variable exists, otherwise ALLUSERSPROFILE,
                // both under the same OEM subfolder.
                if (System.Environment.GetEnvironmentVariable("Public") == null)
                    szKernelLogPath = System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management" + "\\KernelLog.ini";
                else
                    szKernelLogPath = System.Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management" + "\\KernelLog.ini";


                // Only the folder is created; WritePrivateProfileString creates the INI file
                // itself on first write.
                if (File.Exists(szKernelLogPath) == false)
                {
                    if (System.Environment.GetEnvironmentVariable("Public") == null)
                        System.IO.Directory.CreateDirectory(System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management");
                    else
                        System.IO.Directory.CreateDirectory(System.Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management");
                }

                eRyImport.WritePrivateProfileString("eRecovery", sDateandTime + " " + LogString, "0", szKernelLogPath);
            }


        }

        /// <summary>
        /// Same as StartLog but ignores bLog and writes to StrongKernelLog.ini, so these lines are
        /// kept even with logging turned off.
        /// </summary>
        public void StronglyLog(string LogString)
        {
            System.DateTime time = System.DateTime.Now;
            string sDateandTime = time.ToString() + " " + time.Millisecond.ToString() + " nSec " + time.Ticks + " Ticks ";
            string szKernelLogPath;

            if (System.Environment.GetEnvironmentVariable("Public") == null)
                szKernelLogPath = System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management" + "\\StrongKernelLog.ini";
            else
                szKernelLogPath = System.Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management" + "\\StrongKernelLog.ini";


            if (File.Exists(szKernelLogPath) == false)
            {
                if (System.Environment.GetEnvironmentVariable("Public") == null)
                    System.IO.Directory.CreateDirectory(System.Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\OEM\\Recovery Management");
                else
                    System.IO.Directory.CreateDirectory(System.Environment.GetEnvironmentVariable("Public") + "\\OEM\\Recovery Management");
            }

            eRyImport.WritePrivateProfileString("eRecovery", sDateandTime + " " + LogString, "0", szKernelLogPath);
        }

        //
        // This function translate the path of the file path that in Windows to file path that in  DVD.
        // Ex: SourcePath: C:\Program File\eRecovery\DVD101\
        //     FrontString: C:\Program File\eRecovery\
        //     RearString: \
        //     ReturnPath: DVD101
        //
        protected string ParseSourceFileToDestination(string SourcePath, string FrontString, string RearString)
        {
            StartLog("BurnClass: ParseSourceFileToDestination()");
            StartLog("SourcePath = " + SourcePath);
            StartLog("FrontString = " + FrontString);
            StartLog("RearString = " + RearString);
            // If FrontString is absent, IndexOf returns -1 and Remove throws
            // ArgumentOutOfRangeException; the same holds for RearString.
            int Index = SourcePath.IndexOf(FrontString);
            string strReturnPath = SourcePath.Remove(Index, FrontString.Length);

            // Only the first RearString after the prefix is removed, so "A\B\" with RearString "\"
            // gives "AB\", not "A\B".
            Index = strReturnPath.IndexOf(RearString);
            strReturnPath = strReturnPath.Remove(Index, RearString.Length);

            return strReturnPath;
        }

        /// <summary>
        /// Strips FrontString and then cuts everything after the last backslash, keeping the folder
        /// part with its trailing backslash.
        /// </summary>
        protected string ParseSourceFolderToDestination(string SourcePath, string FrontString)
        {
            StartLog("BurnClass: ParseSourceFolderToDestination()");
            StartLog("SourcePath = " + SourcePath);
            StartLog("FrontString = " + FrontString);
            int Index = SourcePath.IndexOf(FrontString);
            string strReturnPath = SourcePath.Remove(Index, FrontString.Length);

            // Example: "DVD1\sub\file.txt" (length 17) finds the last backslash at 8 and removes
            // 17-1-8 = 8 characters from 9, giving "DVD1\sub\"; with no backslash the string stays
            // as it is.
            for (int i = strReturnPath.Length - 1; i >= 0; i--)
            {
                if (0 == string.Compare(strReturnPath, i, "\\", 0, 1))
                {
                    Index = i;
                    strReturnPath = strReturnPath.Remove(Index + 1, strReturnPath.Length - 1 - i);
                    break;
                }
            }

            return strReturnPath;
        }

        //
        //This function will Jump to the previous DVD.
        //
        public void SetBurnPreviousDisc()
        {
            StartLog("BurnClass: SetBurnPreviousDisc()");
            // The kind counters are rolled back before the end node and disc number, all from the
            // current ThisBurnDiscInfo.
            SetPreviousDiscKindNumber(this.ThisBurnDiscInfo.nStartNodeNumber, this.ThisBurnDiscInfo.nEndNodeNumber);
            this.ThisBurnDiscInfo.nEndNodeNumber = this.nPreDiscEndNodeNum;

            // The disc number never goes below 0.
            if (0 != this.ThisBurnDiscInfo.nThisBurnDiscNumber)
                this.ThisBurnDiscInfo.nThisBurnDiscNumber--;
        }

        private void SetPreviousDiscKindNumber(int StartNodeNumber, int EndNodeNumber)
        {
            // nDiscKind is a flag set, so a disc marked with several kinds has each matching
            // counter reduced; each counter stops at 0.
            if (DISC_KIND_ENUM.TOOL_DISC == (this.ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.TOOL_DISC))
                if (this.ThisBurnDiscInfo.nToolDiscNumber >= 1)
                    this.ThisBurnDiscInfo.nToolDiscNumber--;

            if (DISC_KIND_ENUM.IMAGE_DISC == (this.ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.IMAGE_DISC))
                if (this.ThisBurnDiscInfo.nImageDiscNumber >= 1)
                    this.ThisBurnDiscInfo.nImageDiscNumber--;

            if (DISC_KIND_ENUM.PATCH_DISC == (this.ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.PATCH_DISC))
                if (this.ThisBurnDiscInfo.nPatchDiscNumber >= 1)
                    this.ThisBurnDiscInfo.nPatchDiscNumber--;
        }
    }
}
