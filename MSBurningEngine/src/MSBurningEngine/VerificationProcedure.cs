/*
 * Checks by CRC32 that files written to an optical disc match their hard-disk sources, reporting
 * progress and errors. A caller sets the progress window with SetHwnd and the disc drive letter
 * with SetODDVolume, records each source and its expected disc path with AddToFileList2, then
 * calls Verify, which runs PerformCRC32Check2. That method lists the disc, drops duplicate
 * sources, requires equal file counts, totals the source sizes for progress, checksums every disc
 * file and then every source, and requires the two checksum lists to pair up through
 * CVerify.IsMatch2. Each failing step sets a numeric code and stores a message that
 * GetVerifyErrorMsg returns; log lines go to BurnEngine.txt in TEMP.
 */
using System.Runtime.InteropServices;
using System;
using System.Globalization;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.IO;
using System.Runtime;

using Microsoft.Win32;
namespace MSBurningEngine
{
    class VerificationProcedure
    {
        /// <summary>
        /// Rebuilt from scratch on each AddToFileList call.
        /// </summary>
        protected StringCollection m_scFileList;
        /// <summary>
        /// Static, so the level read by the most recent constructor applies to every LogMessage
        /// call; before any constructor runs it is 0, which lets messages through.
        /// </summary>
        private static int m_iDebugLevel;
        private static bool m_bForceDebugLog;

        /// <summary>
        /// Window that receives progress messages; PerformCRC32Check2 stops with 9001 while it is
        /// 0.
        /// </summary>
        private long m_hwndeRy;
        /// <summary>
        /// Drive letter of the disc; it prefixes every expected disc path, so SetODDVolume must
        /// come before AddToFileList2.
        /// </summary>
        private char m_DiskODD;
        long m_dwProgressTotal;
        long m_dwProgressCur;
        /// <summary>
        /// Last percentage posted to the window, so ComputeCRC32 posts only when the value changes.
        /// </summary>
        int m_iBurnProgress;

        string szVerifyErroMsg;
        public VerificationProcedure()
        {
            // A DbgLevel that Convert.ToInt16 cannot parse or that overflows makes it throw, so
            // construction fails; a missing value gives the default 10.
            m_iDebugLevel = Convert.ToInt16(GetDbgLevelValue());
            m_bForceDebugLog = false;
        }
        #region log
        [DllImport("kernel32.dll")]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(int hhwnd, int msg, IntPtr wparam, IntPtr lparam);

        public static void LogMessage(string szFunction, string szMsg)
        {
            LogMessage(szFunction, szMsg, m_iDebugLevel, m_bForceDebugLog);
        }

        /// <summary>
        /// Writes only when iDebugLevel is below 10 or bForceDebugLog is set, so at the default
        /// level 10 only forced messages are written. Each message becomes a key in section
        /// BurnEngine of %TEMP%\BurnEngine.txt, built from the function name, the current time and
        /// the text, with a single-space value; WritePrivateProfileString replaces an existing
        /// identical key rather than adding a second one.
        /// </summary>
        public static void LogMessage(string szFunction, string szMsg, int iDebugLevel, bool bForceDebugLog)
        {
            if (iDebugLevel < 10 || bForceDebugLog)
            {
                string Path = System.Environment.GetEnvironmentVariable("TEMP");
                string strLogPath = Path + "\\" + "BurnEngine.txt";
                DateTime dt = DateTime.Now;

                WritePrivateProfileString("BurnEngine", szFunction + "(" + dt.ToString() + ")" + szMsg, " ", strLogPath);

            }
        }
        #endregion
        /// <summary>
        /// Reads DbgLevel from the first key, falls back to the second only when the first is
        /// missing, and returns "10" when neither the key nor the value exists. An exception is
        /// logged at level 0 with forcing, so it is written whatever the current level.
        /// </summary>
        string GetDbgLevelValue()
        {
            string retValue = "10";
            try
            {
                using (RegistryKey regKeyAppRoot = Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\eRecovery\\BurnMachine", false))
                using (RegistryKey regKeyAppRootX86 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\alririo\\Empowering Technology 3.0\\eRecovery\\BurnMachine", false))
                {
                    if (regKeyAppRoot != null)
                    {
                        object objval = regKeyAppRoot.GetValue("DbgLevel");
                        if (objval != null)
                        {
                            retValue = objval.ToString();
                        }
                    }
                    else if (regKeyAppRootX86 != null)//32bits on 64bits
                    {
                        object objval = regKeyAppRootX86.GetValue("DbgLevel");
                        if (objval != null)
                        {
                            retValue = objval.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogMessage("GetDbgLevelValue", e.Message, 0, true);
            }
            return retValue;
        }
        /// <summary>
        /// One entry per source file: src is its hard-disk path and dst the path it should have on
        /// the disc. Entries accumulate across AddToFileList2 calls.
        /// </summary>
        private List<BURNFILEINFO> m_vBurnFileList = new List<BURNFILEINFO>();

        public void SetHwnd(long hwndeRecovery)
        {
            m_hwndeRy = hwndeRecovery;
        }

        public void SetODDVolume(char cODDLetter)
        {
            m_DiskODD = cODDLetter;
        }

        /// <summary>
        /// Sets Result to 1 on success, otherwise to the code PerformCRC32Check2 left in dwRetCode,
        /// such as 9003 for differing file counts.
        /// </summary>
        public void Verify(ref int Result)
        {
            ulong dwRetCode2 = 0;

            bool bRet2 = PerformCRC32Check2(0, ref dwRetCode2);

            if (!bRet2)
            {
                Result = (int)dwRetCode2;
                return;
            }

            Result = 1;
        }
        public string GetVerifyErrorMsg
        {
            get
            {
                return szVerifyErroMsg;
            }
        }
        /// <summary>
        /// Codes without a text here, including 0 and 9005, give an empty string.
        /// </summary>
        private string ErrorCodeToString(int nErrorCode)
        {
            if (nErrorCode == 9001)
            {
                return "Kernel handle of recovery management is null";
            }
            else if (nErrorCode == 9004)
            {
                return "Enumerate file error";
            }
            else if (nErrorCode == 9003)
            {
                return "The number of CD and HDD are not identical";
            }
            else if (nErrorCode == 9006)
            {
                return "The CRC of files do not match";
            }
            else if (nErrorCode == 433)
            {
                return "Get file size exception";
            }
            else if (nErrorCode == 431)
            {
                return "Computer CRC of CD error";
            }
            else if (nErrorCode == 432)
            {
                return "Computer CRC of HDD error";
            }
            return "";
        }
        private void VerifyErrorCodeAndLogMessage(int nErrorCode,string szErrorMsg)
        {
            // Replaces the stored message each time, so after a successful run GetVerifyErrorMsg
            // returns the last step's entry; for code 0 and text "1 .Start" the message is "0:,1
            // .Start".
            szVerifyErroMsg = nErrorCode.ToString()+":"+ErrorCodeToString(nErrorCode);
            if (szErrorMsg != "")
            { 
                szVerifyErroMsg+=        ",";
            }
            szVerifyErroMsg += szErrorMsg;
            LogMessage("PerformCRC32Check2", szVerifyErroMsg);
        }
        /// <summary>
        /// Returns true when disc and source checksums pair up; on false, dwRetCode holds a code
        /// such as 9001, 9004, 9003, 433, 431, 432 or 9006, and szVerifyErroMsg holds its text. The
        /// steps run in order, and each one ends the method on failure.
        /// </summary>
        public bool PerformCRC32Check2(int nMode, ref ulong dwRetCode)
        {
            VerifyErrorCodeAndLogMessage(0, "1 .Start");
            CVerify verify = new CVerify();
            string xFilename;
            ulong dwFileSize = 0;
            VerifyErrorCodeAndLogMessage(0, "2. new ODDFileList");
            StringCollection ODDFileList = new StringCollection();
            CultureInfo cutureinfo = new CultureInfo("en-US", false);//string lowercase in Chinese windows
            m_dwProgressTotal = 0;
            m_dwProgressCur = 0;
            // -1 is not a valid percentage, so the first chunk read always posts progress.
            m_iBurnProgress = -1;
            VerifyErrorCodeAndLogMessage(0, "3. new  the HWND");
            long pHWnd = m_hwndeRy;

            // A zero handle ends the run with 9001 before any file is read, since progress is
            // posted to this window.
            if (0 == pHWnd)
            {
                dwRetCode = 9001;
                VerifyErrorCodeAndLogMessage((int)dwRetCode, "4 eRy handle is 0");
                return false;
            }

            // For drive E this is E:, which EnumFiles qualifies to E:\ before turning every disc
            // file into a full path such as E:\sub\x.bin.
            string szFolder = m_DiskODD.ToString() + ":";

            VerifyErrorCodeAndLogMessage(0, "5. Before EnumFiles");
            try
            {
                // Exceptions thrown by the folder listing are caught below and reported with the
                // same 9004 code.
                if (false == EnumFiles(ref szFolder, ref ODDFileList, false))
                {
                    dwRetCode = 9004;
                    VerifyErrorCodeAndLogMessage((int)dwRetCode, "6. EnumFile false");
                    return false;
                }
            }
            catch (Exception e)
            {
                dwRetCode = 9004;
                VerifyErrorCodeAndLogMessage((int)dwRetCode, "7. EnumFile Exception"+e.Message);
                return false;
            }

            VerifyErrorCodeAndLogMessage(0, "8. Set ODD list list to lower case");

            for (int i = 0; i < ODDFileList.Count; i++)
            {
                ODDFileList[i] = ODDFileList[i].ToLower(cutureinfo);
            }

            VerifyErrorCodeAndLogMessage(0, "9. RemoveDuplicateItemInFileList");
            // Runs before the counts are compared, so a source registered twice, in any letter
            // case, counts once.
            RemoveDuplicateItemInFileList();

            VerifyErrorCodeAndLogMessage(0, "10. Set Burn list list to lower case");
            for (int i = 0; i < m_vBurnFileList.Count; i++)
            {
                m_vBurnFileList[i].dst = m_vBurnFileList[i].dst.ToLower(cutureinfo);
            }

            int iBurnFileListSize, iODDFileListSize;
            iBurnFileListSize = m_vBurnFileList.Count;
            iODDFileListSize = ODDFileList.Count;

            VerifyErrorCodeAndLogMessage(0, "11. Check iBurnFileListSize!=iODDFileListSize");
            // Names are not paired here; only the counts must agree, and the later matching works
            // by checksum.
            if (iBurnFileListSize != iODDFileListSize)
            {
                dwRetCode = 9003;
                // Unlike other failures, this message has no code prefix, for example "The number
                // of CD and HDD are not identical;Number of file on HDD:3, Number of file on
                // ODD:2".
                szVerifyErroMsg = ErrorCodeToString((int)dwRetCode);
                string szmsg="Number of file on HDD:" + iBurnFileListSize +", Number of file on ODD:"+ iODDFileListSize;
                szVerifyErroMsg += ";" + szmsg;
                LogMessage("9003",szmsg);
                int iMaxIndex = 0;
                List<string> HDDfileList;
                List<string> ODDTargetFileList;
                HDDfileList = new List<string>();
                ODDTargetFileList = new List<string>();
                for (int i = 0; i < m_vBurnFileList.Count; i++)
                {
                    HDDfileList.Add(m_vBurnFileList[i].src.ToLower(cutureinfo));
                }
                // Both lists are sorted so the log shows them together: entries HDD:n and ODD:n
                // sit side by side, followed by a separator line, and the longer list continues
                // alone.
                HDDfileList.Sort();
                for (int i = 0; i < ODDFileList.Count; i++)
                {
                    ODDTargetFileList.Add(ODDFileList[i].ToLower(cutureinfo));
                }
                ODDTargetFileList.Sort();
                if (iBurnFileListSize > iODDFileListSize)
                {
                    iMaxIndex = iBurnFileListSize;
                }
                else
                {
                    iMaxIndex = iODDFileListSize;
                }
                for (int i = 0; i < iMaxIndex; i++)
                {
                    if (i < HDDfileList.Count)
                    {
                        LogMessage("HDD:"+(i+1).ToString(), HDDfileList[i]);
                    }
                    if (i < ODDTargetFileList.Count)
                    {
                        LogMessage("ODD:" + (i + 1).ToString(), ODDTargetFileList[i]);
                    }
                    LogMessage(i.ToString(), "===================================================");
                }
                LogMessage("PerformCRC32Check2", "12. The file count of BurnFileListSize!=iODDFileListSize");
                return false;
            }

            VerifyErrorCodeAndLogMessage(0, "13. calculate total value");
            long dwTotalSize = 0;
            // Only source sizes are summed; a source whose size cannot be read ends the run with
            // 433.
            for (int i = 0; i < m_vBurnFileList.Count; i++)
            {
                xFilename = m_vBurnFileList[i].src;
                if (verify.GetFileSize(xFilename, ref dwFileSize))
                {
                    dwTotalSize += (long)dwFileSize;
                }
                else
                {
                    dwRetCode = 433;
                    VerifyErrorCodeAndLogMessage((int)dwRetCode, "14. calculate total value error");
                    return false;
                }
            }
            // Example: sources totalling 1,000 bytes give a progress total of 2,000, so if the
            // disc files also read 1,000 bytes, the disc pass ends at 50 percent and the source
            // pass at 100.
            long nTotalSize = dwTotalSize;
            m_dwProgressTotal = nTotalSize * 2;//CRC is computed for both the disc and the hard disk copies

            {
                int ErrIndex=0;
                int ErrCode=0;
                List<ulong> CRC32StructODD;
                List<ulong> CRC32StructHDD;
                List<ulong> CRC32MatchResult;
                CRC32StructODD = new List<ulong>();
                CRC32StructHDD = new List<ulong>();
                CRC32MatchResult = new List<ulong>();
                VerifyErrorCodeAndLogMessage(0, "15. Check CRC32 on ODD");
                try
                {
                    // Uses the source count as the bound, which equals the disc count after the
                    // check above.
                    for (int i = 0; i < iBurnFileListSize; i++)
                    {
                        ulong dwResultCRC = 0;
                        xFilename = ODDFileList[i];
                        // A false result or an exception ends the run with 431 before any source
                        // is read.
                        if (ComputeCRC32(ref dwResultCRC, xFilename))
                        {
                            CRC32StructODD.Add(dwResultCRC);
                        }
                        else
                        {
                            dwRetCode = 431;
                            if (null != ODDFileList[i])
                            {
                                 
                                VerifyErrorCodeAndLogMessage((int)dwRetCode, "16. ComputeCRC32 error;" + ODDFileList[i]);
                            }
                            return false;
                        }
                    }
                }
                catch(Exception e) 
                {
                    dwRetCode = 431;
                    VerifyErrorCodeAndLogMessage((int)dwRetCode, "17. ComputeCRC32 in ODD exception"+e.Message);
                    return false;
                }

                VerifyErrorCodeAndLogMessage(0, "18. Check CRC32 on HDD - Start");
                try
                {
                    for (int i = 0; i < iBurnFileListSize; i++)
                    {
                        ulong dwResultCRC = 0;
                        xFilename = m_vBurnFileList[i].src;
                        if (ComputeCRC32(ref dwResultCRC, xFilename))
                        {
                            CRC32StructHDD.Add(dwResultCRC);
                        }
                        else
                        {
                            dwRetCode = 432;
                            if (null != m_vBurnFileList[i])
                            {
                                VerifyErrorCodeAndLogMessage((int)dwRetCode, "19. ComputeCRC32 error on HDD;" + m_vBurnFileList[i]);
                            }
                            return false;
                        }
                    }
                }
                catch (Exception e)
                {
                    dwRetCode = 432;
                    VerifyErrorCodeAndLogMessage((int)dwRetCode, "20. ComputeCRC32 on HDD exception"+e.Message);
                    return false;
                }
                VerifyErrorCodeAndLogMessage(0, "21. The number of read file count in CRC:" + CRC32Sum.nReadFileCount);
                VerifyErrorCodeAndLogMessage(0, "22. ComputerCRC32 finished");
                VerifyErrorCodeAndLogMessage(0, "23. before VerifyCRC32.");
                // Disc checksums go in as va and source checksums as vb. Both lists hold
                // iBurnFileListSize entries here, because each loop either adds one or returns, so
                // the pairing decides the outcome: ErrIndex is the disc index of the first
                // checksum with no unpaired equal among the sources, and that disc file is logged
                // with 9006. Files pair by checksum, not by name.
                if (-1 == VerifyCRC32(ref CRC32StructODD, ref CRC32StructHDD, ref  ErrIndex, ref  ErrCode))
                {
                    dwRetCode = 0;
                    if (ErrCode == 1)
                    {
                        dwRetCode = 9005;
                        VerifyErrorCodeAndLogMessage((int)dwRetCode, "25. File counts are not identical");
                    }
                    else if (ErrCode == 2)
                    {
                        dwRetCode = 9006;
                        VerifyErrorCodeAndLogMessage((int)dwRetCode, "26. The mismatch item is " + ODDFileList[ErrIndex]);
                    }
                    return false;
                }
                
                VerifyErrorCodeAndLogMessage(0, "27. Finish");
                return true;
            }
        }

        /// <summary>
        /// Builds the expected disc path from the drive letter and colon, then dst, then src with
        /// the srcFolder prefix cut off. With drive E, srcFolder C:\data, src C:\data\sub\a.bin and
        /// dst \backup, the result is E:\backup\sub\a.bin.
        /// </summary>
        private string GetFileKey(string srcFolder, string src, string dst)
        {
            string key;
            string info;

            info = m_DiskODD + ":";

            int len = srcFolder.Length;
            string temp;
            temp = src.Substring(len);
            key = info + dst + temp;
            return key;
        }

        /// <summary>
        /// Leaves szFolder untouched and works on a qualified copy. EnumAllFiles returns relative
        /// entries, and each gets that copy prepended, so E: yields names like E:\sub\x.bin; on
        /// failure the method returns false before prefixing.
        /// </summary>
        protected bool EnumFiles(ref string szFolder, ref StringCollection FileList, bool bRemoveHidden)
        {
            CVerify verify = new CVerify();

            string szPath = szFolder;

            verify.QualifyPath(ref szPath);
            if (!verify.EnumAllFiles(ref szPath, ref FileList, 0))
            {// enumerate all files on CD
                string EnumErrorMsg = "EnumFiles: verify.EnumAllFiles Error, root_name=" + szPath;
                LogMessage("EnumFiles", EnumErrorMsg);
                return false;
            }

            for (int k = 0; k < FileList.Count; k++)
            {
                FileList[k] = szPath + FileList[k];
                string szFile = FileList[k];
                if (bRemoveHidden)
                {
                    // Removing an entry shifts later entries down one place, so k is stepped back
                    // to check the entry that moved into slot k.
                    if (File.Exists(szFile) && (File.GetAttributes(szFile) & FileAttributes.Hidden) == FileAttributes.Hidden)
                    {
                        FileList.RemoveAt(k);
                        k--;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Each call starts a new m_scFileList, so only the paths from the latest call remain. A
        /// folder contributes every file beneath it as a full path; otherwise szPath is added as
        /// given.
        /// </summary>
        public void AddToFileList(bool bFolder, string szPath)
        {
            m_scFileList = new StringCollection();

            if (bFolder)
            {
                StringCollection files = new StringCollection();

                EnumFiles(ref szPath, ref files, false);
                foreach (string szfile in files)
                {
                    m_scFileList.Add(szfile);
                }
            }
            else
            {
                m_scFileList.Add(szPath);
            }
        }

        /// <summary>
        /// Appends to m_vBurnFileList without clearing it. A folder adds one entry per file beneath
        /// it, with dst derived by GetFileKey; a single file gets dst as the drive letter, a colon
        /// and strDst, so drive E and strDst \a.bin give E:\a.bin.
        /// </summary>
        public void AddToFileList2(bool bFolder, string strSrc, string strDst)
        {
            if (bFolder)
            {
                StringCollection files = new StringCollection();
                EnumFiles(ref strSrc, ref files, false);
                for (int i = 0; i < files.Count; i++)
                {
                    BURNFILEINFO fileInfo = new BURNFILEINFO();
                    string src = files[i];
                    fileInfo.src = src;
                    fileInfo.dst = GetFileKey(strSrc, src, strDst);
                    m_vBurnFileList.Add(fileInfo);
                }
            }
            else
            {
                BURNFILEINFO file = new BURNFILEINFO();
                file.src = strSrc;
                file.dst = m_DiskODD + ":" + strDst;
                m_vBurnFileList.Add(file);
            }
        }

        /// <summary>
        /// Keeps the first entry for each source path, compared case-insensitively, and preserves
        /// order; this is a quadratic scan. An empty list stays empty.
        /// </summary>
        private void RemoveDuplicateItemInFileList()
        {
            List<BURNFILEINFO> bsNew = new List<BURNFILEINFO>();
            int iSrcSize = m_vBurnFileList.Count;
            if (iSrcSize > 0)
            {
                bsNew.Add(m_vBurnFileList[0]);
            }
            CultureInfo cutureinfo = new CultureInfo("en-US", false);//string lowercase in Chinese windows
            for (int i = 1; i < iSrcSize; i++)
            {
                bool bFound = false;
                for (int j = 0; j < bsNew.Count; j++)
                {
                    if (m_vBurnFileList[i].src.ToLower(cutureinfo).Equals(bsNew[j].src.ToLower(cutureinfo)))
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    bsNew.Add(m_vBurnFileList[i]);
                }
            }

            m_vBurnFileList.Clear();
            m_vBurnFileList = bsNew;
        }

        /// <summary>
        /// Checksums one file in chunks: reads its size, calls Begin, then calls Next until the
        /// bytes reported reach that size, and takes the result from Final. Each chunk adds its
        /// size to m_dwProgressCur; a zero-length file skips the loop and goes straight to Final.
        /// </summary>
        private bool ComputeCRC32(ref ulong dwResultCRC, string xFile)
        {
            CVerify verify = new CVerify();
            ulong dwMaxFileSize = 0;
            UInt64 ReadBytes = 0;
            int nProgressVal;

            ulong ulTmpSize = 0;

            if (verify.GetFileSize(xFile, ref dwMaxFileSize))
            {
                verify.CRC32FileBegin(xFile, ref ulTmpSize);
                while (ReadBytes < dwMaxFileSize)
                {
                    // A nonzero return from CRC32FileNext counts as a read failure and ends this
                    // file with false.
                    if (0 == verify.CRC32FileNext(ref ulTmpSize))
                    {
                        ReadBytes += ulTmpSize;
                        m_dwProgressCur += (long)ulTmpSize;
                        // Percent of both passes: with a total of 2,000, moving m_dwProgressCur
                        // from 990 to 1,010 changes the value from 49 to 50, and that change is
                        // posted.
                        nProgressVal = (int)(m_dwProgressCur * 100 / m_dwProgressTotal);

                        if (nProgressVal != m_iBurnProgress)
                        {
                            PostMessage((int)m_hwndeRy, (int)BM_MSG_ENUM.BURN_MODULE_MSG, new IntPtr((int)BM_MSG_ENUM.WP_DISC_VERIFY_PROGRESS), new IntPtr(nProgressVal));
                        }
                        m_iBurnProgress = nProgressVal;
                    }
                    else
                    {
                        string strError = "CRC32FileNext error: " + xFile;
                        LogMessage("ComputeCRC32", strError);
                        return false;
                    }
                }
                dwResultCRC = verify.CRC32FileFinal();
            }
            else
            {
                string strError = "ComputeCRC32 error: " + xFile;
                LogMessage("ComputeCRC32", strError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 when va and vb pair up value for value; otherwise returns -1, with ErrCode 1
        /// for different counts, or with ErrCode 2 and ErrIndex set to IsMatch2's result, the first
        /// va index that found no partner.
        /// </summary>
        private long VerifyCRC32(ref List<ulong> va, ref List<ulong> vb, ref int ErrIndex, ref int ErrCode)
        {
            CVerify verify = new CVerify();
            int ret = 0;
            ErrCode = 0;
            ErrIndex=0;
            if (vb.Count != va.Count)
            {
                ErrCode = 1;
                return -1;
            }
            if ((ret = verify.IsMatch2(ref va, ref vb)) != va.Count)
            {
                ErrIndex = ret;
                ErrCode = 2;
                return -1;
            }
            return 0;
        }
  
    }
}
