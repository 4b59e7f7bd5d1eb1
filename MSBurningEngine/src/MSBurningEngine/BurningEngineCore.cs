/*
 * Drives IMAPI2 for the kernel through an index-based API: BM_Init turns the disc master's drive
 * ids into m_RecorderList, whose indexes are the nODDid of every later call, and AddFileToFileList
 * fills m_FileList. BM_GetODDInfo and BM_GetDiscInfo make a fresh format object per call and
 * return 0 or a BM_ERROR_CODE_ENUM value. A burn runs BurnDisc to check the media, build the image
 * from m_FileList and write it while OnWriteUpdate posts progress. VerifyDisc then hands that same
 * list to VerificationProcedure, which reads the disc through its drive letter. m_HwndeRecovery,
 * the last posted values and m_szErrorMsg are per-burn state shared by these steps and
 * PostToKernel. Until BM_Init succeeds, and after BM_DeInit, every drive id is rejected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using IMAPI2.Interop;
using Microsoft.VisualBasic;

namespace MSBurningEngine
{
    /// <summary>
    /// The burning engine behind BurningEngine: the drive list of the IMAPI2 disc master, the media
    /// check, the file list, the burn of an ISO9660/Joliet image built with IMAPI2FS, and the CRC
    /// verification. All COM objects are made by ProgID. A burn reports to the kernel's window with
    /// BURN_MODULE_MSG: progress and remaining time while writing, verify progress, then exactly
    /// one of burn error, verify error or machine finish.
    /// </summary>
    public class BurningEngineCore
    {
        /// <summary>
        /// Given both as the write format's client name and as the owner name when exclusive access
        /// is taken, so the lock and the burn show the same owner.
        /// </summary>
        private const string CLIENT_NAME = "MSBurningEngine";
        // IMAPI2's HRESULT for a drive that is still becoming ready (imapi2error.h).
        private const int E_IMAPI_RECORDER_MEDIA_BECOMING_READY = unchecked((int)0xC0AA0205);

        /// <summary>
        /// Null until BM_Init runs and again after BM_DeInit; only BM_Init reads it, to list the
        /// drive ids.
        /// </summary>
        private IDiscMaster2 m_DiscMaster;
        /// <summary>
        /// Filled only by BM_Init; the list index is the drive id, so the list must not be
        /// reordered or partly removed while the caller holds ids.
        /// </summary>
        private List<IDiscRecorder2> m_RecorderList = new List<IDiscRecorder2>();
        /// <summary>
        /// The burn queue: BurnDisc adds each entry to the image and VerifyDisc checks the same
        /// entries on the disc, so it must stay unchanged between the write and the verify.
        /// </summary>
        private List<BURNFILEINFO> m_FileList = new List<BURNFILEINFO>();
        /// <summary>
        /// Reset to empty at the start of each burn; every failing path of BurnDisc and VerifyDisc
        /// sets it before the error message is posted.
        /// </summary>
        private string m_szErrorMsg = "";

        // Kernel window and last values posted during the current burn.
        private int m_HwndeRecovery;
        /// <summary>
        /// Set to -1 before each write so the first progress event posts; the burn wrapper posts
        /// 100 afterwards when the last posted value was anything else.
        /// </summary>
        private int m_nLastProgress;
        /// <summary>
        /// The same change check for remaining time: -1 makes the first reported value count as a
        /// change.
        /// </summary>
        private int m_nLastRemainingTime;

        /// <summary>
        /// Does nothing; BM_Init must run before any drive call.
        /// </summary>
        public BurningEngineCore()
        {
        }

        /// <summary>
        /// Makes the disc master and one initialised recorder per drive it lists; the index in this
        /// list is the ODD id of every other call.
        /// </summary>
        public int BM_Init()
        {
            try
            {
                // Clearing first means a second BM_Init rebuilds the list instead of appending
                // duplicate recorders.
                m_RecorderList.Clear();
                // A new disc master on each call; when IsSupportedEnvironment is false the method
                // returns with the recorder list left empty.
                m_DiscMaster = (IDiscMaster2)Interaction.CreateObject("IMAPI2.MsftDiscMaster2");
                if (!m_DiscMaster.IsSupportedEnvironment)
                {
                    BaseFunction.StartLog("BM_Init: no supported optical drive environment", true);
                    return (int)BM_ERROR_CODE_ENUM.E_BM_NOT_SUPPORT_ENVIRONMENT;
                }
                // Entry i of the disc master is the unique id string of drive i, so list index i
                // and drive id i match.
                for (int i = 0; i < m_DiscMaster.Count; i++)
                {
                    IDiscRecorder2 recorder = (IDiscRecorder2)Interaction.CreateObject("IMAPI2.MsftDiscRecorder2");
                    recorder.InitializeDiscRecorder(m_DiscMaster[i]);
                    m_RecorderList.Add(recorder);
                }
                BaseFunction.StartLog("BM_Init: " + m_RecorderList.Count + " optical drive(s)", true);
                return 0;
            }
            catch (Exception e)
            {
                BaseFunction.StartLog("BM_Init: " + e.Message, true);
                // Any exception, including one while initialising a single recorder, is logged and
                // becomes E_BM_INIT_FAIL.
                return (int)BM_ERROR_CODE_ENUM.E_BM_INIT_FAIL;
            }
        }

        public int BM_DeInit()
        {
            // Drops the recorders and the queue; every id is invalid until BM_Init runs again.
            m_RecorderList.Clear();
            m_FileList.Clear();
            m_DiscMaster = null;
            return 0;
        }

        /// <summary>
        /// Recorder nIndex of the drive list (made by BM_Init); returns 0 when there is no such
        /// drive, otherwise the number of drives.
        /// </summary>
        public int GetDiscRecorder(int nIndex, ref IDiscRecorder2 DiscRecorder)
        {
            // Example with three drives: index 1 sets DiscRecorder and returns 3; index 3 or -1
            // returns 0 and leaves DiscRecorder as passed in.
            if (nIndex < 0 || nIndex >= m_RecorderList.Count)
            {
                return 0;
            }
            DiscRecorder = m_RecorderList[nIndex];
            return m_RecorderList.Count;
        }

        /// <summary>
        /// Zero before BM_Init and after BM_DeInit.
        /// </summary>
        public int BM_GetODDCount()
        {
            return m_RecorderList.Count;
        }

        public int BM_GetODDInfo(int nODDid, ref ODD_INFO ODDInfo)
        {
            if (nODDid < 0 || nODDid >= m_RecorderList.Count)
            {
                return (int)BM_ERROR_CODE_ENUM.E_BM_INVALID_ODD_ID;
            }
            try
            {
                IDiscRecorder2 recorder = m_RecorderList[nODDid];
                // This format object is only asked IsRecorderSupported, which takes the recorder
                // as its argument, so its Recorder property is never set.
                IDiscFormat2Data format = (IDiscFormat2Data)Interaction.CreateObject("IMAPI2.MsftDiscFormat2Data");
                ODDInfo.szDeviceName = recorder.ProductId.Trim();
                // Trimming after the join drops the space when a part is blank: vendor "" and
                // product "P" give " P", then "P".
                ODDInfo.szDescription = (recorder.VendorId.Trim() + " " + recorder.ProductId.Trim()).Trim();
                // Empty when the drive's volume has no letter.
                ODDInfo.szDriverLetter = GetDriveLetter(recorder);
                ODDInfo.bBurnable = format.IsRecorderSupported(recorder);
                ODDInfo.nODDType = GetODDAbility(recorder.SupportedProfiles);
                return 0;
            }
            catch (Exception e)
            {
                BaseFunction.StartLog("BM_GetODDInfo(" + nODDid + "): " + e.Message, true);
                return (int)BM_ERROR_CODE_ENUM.E_BM_GET_ODD_INFO;
            }
        }

        /// <summary>
        /// Fills the media facts of the disc in drive nODDid. A drive that is becoming ready gives
        /// E_IMAPI_ODD_NOT_READY; no disc (any other failure to tell the media type) gives
        /// E_BM_GET_DISC_INFO.
        /// </summary>
        public int BM_GetDiscInfo(int nODDid, ref DISC_MEDIA_INFO DiscMediaInfo)
        {
            if (nODDid < 0 || nODDid >= m_RecorderList.Count)
            {
                return (int)BM_ERROR_CODE_ENUM.E_BM_INVALID_ODD_ID;
            }
            IMAPI_MEDIA_PHYSICAL_TYPE mediaType;
            IDiscFormat2Data format;
            IDiscRecorder2 recorder = m_RecorderList[nODDid];
            try
            {
                // The media type is read in its own try so its failure can be sorted: the
                // becoming-ready HRESULT means the caller can try again, anything else is reported
                // as no disc info.
                format = (IDiscFormat2Data)Interaction.CreateObject("IMAPI2.MsftDiscFormat2Data");
                format.Recorder = recorder;
                mediaType = format.CurrentPhysicalMediaType;
            }
            catch (Exception e)
            {
                BaseFunction.StartLog("BM_GetDiscInfo(" + nODDid + "): cannot tell the media type, " + e.Message, true);
                if (e is COMException && ((COMException)e).ErrorCode == E_IMAPI_RECORDER_MEDIA_BECOMING_READY)
                {
                    return (int)BM_ERROR_CODE_ENUM.E_IMAPI_ODD_NOT_READY;
                }
                return (int)BM_ERROR_CODE_ENUM.E_BM_GET_DISC_INFO;
            }
            try
            {
                DiscMediaInfo.nDiscType = GetDiscType(mediaType);
                DiscMediaInfo.bBurnable = format.IsCurrentMediaSupported(recorder);
                // MediaHeuristicallyBlank is only read for supported media; the && skips it
                // otherwise, so unsupported media report not blank.
                DiscMediaInfo.bBlankDisc = DiscMediaInfo.bBurnable && format.MediaHeuristicallyBlank;
                if (DiscMediaInfo.bBurnable)
                {
                    // Sectors are 2048 bytes; the long cast comes before the multiply because
                    // 2,295,104 sectors × 2048 = 4,700,372,992 bytes would overflow an int.
                    DiscMediaInfo.nTotalDiscSpace = (long)format.TotalSectorsOnMedia * 2048;
                    DiscMediaInfo.nAvailableDiscSpace = (long)format.FreeSectorsOnMedia * 2048;
                }
                else
                {
                    // Unsupported media report zero total and free space.
                    DiscMediaInfo.nTotalDiscSpace = 0;
                    DiscMediaInfo.nAvailableDiscSpace = 0;
                }
                BaseFunction.StartLog("BM_GetDiscInfo(" + nODDid + "): media " + mediaType + ", blank " + DiscMediaInfo.bBlankDisc
                    + ", free " + DiscMediaInfo.nAvailableDiscSpace, true);
                return 0;
            }
            catch (Exception e)
            {
                BaseFunction.StartLog("BM_GetDiscInfo(" + nODDid + "): " + e.Message, true);
                return (int)BM_ERROR_CODE_ENUM.E_BM_GET_DISC_INFO;
            }
        }

        /// <summary>
        /// Queues one entry. A file (bFile true) goes into the disc folder szDestinationPath under
        /// its own name; a folder's contents go into the disc folder szDestinationPath.
        /// </summary>
        public bool AddFileToFileList(bool bFile, string szSourcePath, string szDestinationPath)
        {
            // Nothing is checked here: a missing path fails only when BurnDisc builds the image,
            // and the same entry added twice is queued twice.
            BURNFILEINFO info = new BURNFILEINFO();
            info.bFile = bFile;
            info.src = szSourcePath;
            info.dst = szDestinationPath;
            m_FileList.Add(info);
            return true;
        }

        public int BM_ClearFileList()
        {
            // Clear only between burns; the verify step after a burn reads this same list.
            m_FileList.Clear();
            return 0;
        }

        public int BM_EjectODD(int nODDid)
        {
            if (nODDid < 0 || nODDid >= m_RecorderList.Count)
            {
                return (int)BM_ERROR_CODE_ENUM.E_BM_INVALID_ODD_ID;
            }
            try
            {
                m_RecorderList[nODDid].EjectMedia();
                return 0;
            }
            catch (Exception e)
            {
                // Any exception from EjectMedia is logged and returned as E_BM_EJECT.
                BaseFunction.StartLog("BM_EjectODD(" + nODDid + "): " + e.Message, true);
                return (int)BM_ERROR_CODE_ENUM.E_BM_EJECT;
            }
        }

        /// <summary>
        /// Locking takes exclusive access to the drive, so no other program can use it; unlocking
        /// gives it back.
        /// </summary>
        public bool BM_LockODD(int nODDid, bool bLock)
        {
            if (nODDid < 0 || nODDid >= m_RecorderList.Count)
            {
                return false;
            }
            try
            {
                if (bLock)
                {
                    // The lock holds until a call with bLock false; BurnDisc's own bLock is a
                    // separate acquire and release around the write alone.
                    m_RecorderList[nODDid].AcquireExclusiveAccess(true, CLIENT_NAME);
                }
                else
                {
                    m_RecorderList[nODDid].ReleaseExclusiveAccess();
                }
                return true;
            }
            catch (Exception e)
            {
                BaseFunction.StartLog("BM_LockODD(" + nODDid + ", " + bLock + "): " + e.Message, true);
                return false;
            }
        }

        /// <summary>
        /// Text of the last burn or verify error; set before the error message is posted.
        /// </summary>
        public string GetErrorMsgValue
        {
            get
            {
                return m_szErrorMsg;
            }
        }

        /// <summary>
        /// Burns the queued list (and, for a bootable disc, the boot folder with the El Torito boot
        /// image) to drive nODDid, then verifies it when bVerify is set. Runs on the caller's thread
        /// and ends with exactly one of WP_DISC_BURN_ERROR, WP_DISC_VERIFY_ERROR or
        /// WP_DISC_BURN_MACHINE_FINISH posted to HwndeRecovery. Returns what it posted as lParam.
        /// </summary>
        public int BM_BurnDiscWithDotNetVerify(int HwndeRecovery, int nODDid, bool bBootable, string BootableImagePath, string BootableImageFolder, string szDiscLabel, bool bVerify, bool bLock)
        {
            // Stored for OnWriteUpdate, PostToKernel and VerifyDisc, which all report to this
            // window during this call.
            m_HwndeRecovery = HwndeRecovery;
            // Cleared so a message left from an earlier burn is never read after a later one.
            m_szErrorMsg = "";
            int nResult;
            try
            {
                nResult = BurnDisc(nODDid, bBootable, BootableImagePath, BootableImageFolder, szDiscLabel, bLock);
            }
            catch (Exception e)
            {
                // BurnDisc catches image and write failures itself; an exception reaching here
                // comes from an unguarded step, such as creating the format object or asking it
                // about the media.
                m_szErrorMsg = "Burn exception: " + e.Message;
                nResult = (int)BM_ERROR_CODE_ENUM.E_BM_BURN_EXCEPTION;
            }
            if (nResult != 0)
            {
                BaseFunction.StartLog("BM_BurnDisc: burn error " + nResult + ", " + m_szErrorMsg, true);
                PostToKernel(BM_MSG_ENUM.WP_DISC_BURN_ERROR, nResult);
                return nResult;
            }
            // Write updates may stop below 100, for example at 99 after the last integer step; the
            // kernel still gets a final 100 before the verify or the finish message.
            if (m_nLastProgress != 100)
            {
                PostToKernel(BM_MSG_ENUM.WP_DISC_BURN_PROGRESS, 100);
            }

            if (bVerify)
            {
                int nVerifyResult;
                try
                {
                    nVerifyResult = VerifyDisc(nODDid, bBootable, BootableImageFolder);
                }
                catch (Exception e)
                {
                    // The verifier lets enumeration errors of a source folder escape.
                    m_szErrorMsg = "9004:Enumerate file error," + e.Message;
                    // Logged and posted below like any other verify failure.
                    nVerifyResult = 9004;
                }
                // The verifier reports success as 1, unlike the 0 of the burn codes, so any other
                // value, 0 included, is an error.
                if (nVerifyResult != 1)
                {
                    BaseFunction.StartLog("BM_BurnDisc: verify error " + nVerifyResult + ", " + m_szErrorMsg, true);
                    PostToKernel(BM_MSG_ENUM.WP_DISC_VERIFY_ERROR, nVerifyResult);
                    return nVerifyResult;
                }
            }
            // Reached after a good burn with no verify requested, or with a verify that returned
            // 1.
            BaseFunction.StartLog("BM_BurnDisc: finished " + szDiscLabel, true);
            PostToKernel(BM_MSG_ENUM.WP_DISC_BURN_MACHINE_FINISH, 0);
            return 0;
        }

        /// <summary>
        /// Checks the disc, builds the image and writes it; 0 or a BM_ERROR_CODE_ENUM value, with
        /// m_szErrorMsg set on failure.
        /// </summary>
        private int BurnDisc(int nODDid, bool bBootable, string BootableImagePath, string BootableImageFolder, string szDiscLabel, bool bLock)
        {
            if (nODDid < 0 || nODDid >= m_RecorderList.Count)
            {
                m_szErrorMsg = "Invalid optical drive id " + nODDid;
                return (int)BM_ERROR_CODE_ENUM.E_BM_INVALID_ODD_ID;
            }
            IDiscRecorder2 recorder = m_RecorderList[nODDid];
            // A new format object per burn; Recorder binds it to the drive and ClientName names
            // the writer to other programs.
            IDiscFormat2Data format = (IDiscFormat2Data)Interaction.CreateObject("IMAPI2.MsftDiscFormat2Data");
            format.Recorder = recorder;
            format.ClientName = CLIENT_NAME;
            // Order matters: blankness is only asked of media the format supports, so unsupported
            // media are reported before "not blank".
            if (!format.IsCurrentMediaSupported(recorder))
            {
                m_szErrorMsg = "The disc in the drive cannot be written.";
                return (int)BM_ERROR_CODE_ENUM.E_BM_MEDIA_NOT_SUPPORTED;
            }
            if (!format.MediaHeuristicallyBlank)
            {
                m_szErrorMsg = "The disc in the drive is not blank.";
                return (int)BM_ERROR_CODE_ENUM.E_BM_DISC_NOT_BLANK;
            }
            // Closing the media means the disc takes no further sessions after this write.
            format.ForceMediaToBeClosed = true;

            // The image: ISO9660 + Joliet, sized for the media in the recorder.
            IMAPI2FS.FsiStream imageStream;
            // Every FileDataStream opened for the image goes here, so all are closed together
            // after the write or when the image cannot be built; they stay open through Write,
            // which reads the image built over them.
            List<FileDataStream> sourceStreams = new List<FileDataStream>();
            try
            {
                IMAPI2FS.IFileSystemImage image = (IMAPI2FS.IFileSystemImage)Interaction.CreateObject("IMAPI2FS.MsftFileSystemImage");
                image.ChooseImageDefaults((IMAPI2FS.IDiscRecorder2)recorder);
                image.FileSystemsToCreate = IMAPI2FS.FsiFileSystems.FsiFileSystemISO9660 | IMAPI2FS.FsiFileSystems.FsiFileSystemJoliet;
                image.VolumeName = szDiscLabel;
                if (bBootable)
                {
                    try
                    {
                        // Kept with the other streams, since the image reads the boot file when it
                        // is written.
                        FileDataStream bootStream = new FileDataStream(BootableImagePath);
                        sourceStreams.Add(bootStream);
                        IMAPI2FS.IBootOptions bootOptions = (IMAPI2FS.IBootOptions)Interaction.CreateObject("IMAPI2FS.BootOptions");
                        bootOptions.AssignBootImage(bootStream);
                        image.BootImageOptions = (IMAPI2FS.BootOptions)bootOptions;
                        // AddTree with false puts the contents of the boot folder in the disc
                        // root, not a folder of that name.
                        image.Root.AddTree(BootableImageFolder, false);
                    }
                    catch (Exception e)
                    {
                        m_szErrorMsg = "Boot image " + BootableImagePath + ": " + e.Message;
                        return (int)BM_ERROR_CODE_ENUM.E_BM_BOOT_IMAGE;
                    }
                }
                // Entries go into the image in queue order; an exception from a missing source or
                // from the image aborts with E_BM_CREATE_IMAGE.
                foreach (BURNFILEINFO info in m_FileList)
                {
                    // Creates the disc folder path on first use, so an entry may name folders no
                    // earlier entry made.
                    IMAPI2FS.IFsiDirectoryItem dir = GetImageDirectory(image, info.dst);
                    if (info.bFile)
                    {
                        FileDataStream fileStream = new FileDataStream(info.src);
                        sourceStreams.Add(fileStream);
                        dir.AddFile(GetFileName(info.src), fileStream);
                    }
                    else
                    {
                        // As with the boot folder, false adds the folder's contents, not the
                        // folder itself, under the destination.
                        dir.AddTree(info.src, false);
                    }
                }
                imageStream = image.CreateResultImage().ImageStream;
            }
            catch (Exception e)
            {
                CloseStreams(sourceStreams);
                m_szErrorMsg = "Creating the disc image failed: " + e.Message;
                return (int)BM_ERROR_CODE_ENUM.E_BM_CREATE_IMAGE;
            }

            // The write; Update events post progress and remaining time.
            m_nLastProgress = -1;
            m_nLastRemainingTime = -1;
            // Subscribes through the events interface of the same format object; the handler is
            // removed in the outer finally so this format stops calling the engine once the write
            // is over.
            DiscFormat2Data_EventsHandler handler = new DiscFormat2Data_EventsHandler(OnWriteUpdate);
            DiscFormat2Data_Events events = (DiscFormat2Data_Events)format;
            events.Update += handler;
            try
            {
                if (bLock)
                {
                    // Taken only for the write itself; the inner finally releases it even when
                    // Write throws, and a failing acquire also ends as E_BM_WRITE.
                    recorder.AcquireExclusiveAccess(true, CLIENT_NAME);
                }
                try
                {
                    format.Write(imageStream);
                }
                finally
                {
                    if (bLock)
                    {
                        recorder.ReleaseExclusiveAccess();
                    }
                }
            }
            catch (Exception e)
            {
                m_szErrorMsg = "Writing the disc failed: " + e.Message;
                return (int)BM_ERROR_CODE_ENUM.E_BM_WRITE;
            }
            finally
            {
                events.Update -= handler;
                // Streams are closed whether Write succeeded or not.
                CloseStreams(sourceStreams);
            }
            return 0;
        }

        /// <summary>
        /// Compares the disc with the queued sources (VerificationProcedure): 1 when they match,
        /// otherwise the verifier's error code, with m_szErrorMsg set.
        /// </summary>
        private int VerifyDisc(int nODDid, bool bBootable, string BootableImageFolder)
        {
            // An empty queue without a boot folder leaves nothing to compare, so the verify fails
            // rather than reporting success.
            if (m_FileList.Count == 0 && !bBootable)
            {
                m_szErrorMsg = BaseFunction.GetErrorMsgFromErrorCode(0x9101);
                return 0x9101;
            }
            // The verifier reads through the file system, so it needs the drive's letter.
            string szLetter = GetDriveLetter(m_RecorderList[nODDid]);
            if (szLetter.Length == 0)
            {
                m_szErrorMsg = BaseFunction.GetErrorMsgFromErrorCode(0x9102);
                return 0x9102;
            }
            // The closed disc is mounted again after the write; wait up to a minute for its root.
            for (int i = 0; i < 60 && !Directory.Exists(szLetter + "\\"); i++)
            {
                // Polls once a second for at most 60 tries; when the root is still missing after
                // the last try, the verify runs anyway.
                Thread.Sleep(1000);
            }

            // Constructed first: it sets the verifier's log level before any listing runs.
            VerificationProcedure verification = new VerificationProcedure();
            // The verifier gets the same window the burn posted to.
            verification.SetHwnd(m_HwndeRecovery);
            // Only the letter itself is passed, "E" of "E:".
            verification.SetODDVolume(szLetter[0]);
            if (bBootable)
            {
                // The boot folder's contents were added to the image root, so they are checked
                // against the disc root "\".
                verification.AddToFileList2(true, BootableImageFolder, "\\");
            }
            foreach (BURNFILEINFO info in m_FileList)
            {
                // The verifier's flag means "folder", the list's means "file".
                verification.AddToFileList2(!info.bFile, info.src, info.dst);
            }
            int nResult = 0;
            // If Verify leaves nResult untouched, its starting 0 counts as an error.
            verification.Verify(ref nResult);
            if (nResult != 1)
            {
                m_szErrorMsg = verification.GetVerifyErrorMsg;
            }
            return nResult;
        }

        private void OnWriteUpdate(object sender, object args)
        {
            // The event args arrive as object; other kinds and phases other than writing data are
            // ignored.
            IDiscFormat2DataEventArgs progress = args as IDiscFormat2DataEventArgs;
            if (progress == null || progress.CurrentAction != IMAPI_FORMAT2_DATA_WRITE_ACTION.IMAPI_FORMAT2_DATA_WRITE_ACTION_WRITING_DATA)
            {
                return;
            }
            int nSectorCount = progress.SectorCount;
            // A SectorCount of 0 would divide by zero, so progress is skipped then while remaining
            // time is still posted.
            if (nSectorCount > 0)
            {
                // Percent of sectors written: StartLba 0, LastWrittenLba 150000, SectorCount
                // 300000 gives 15,000,000 / 300,000 = 50; the long cast keeps the product from
                // overflowing, since 24,438,784 sectors × 100 exceeds int.MaxValue.
                int nProgress = (int)((long)(progress.LastWrittenLba - progress.StartLba) * 100 / nSectorCount);
                if (nProgress != m_nLastProgress)
                {
                    m_nLastProgress = nProgress;
                    PostToKernel(BM_MSG_ENUM.WP_DISC_BURN_PROGRESS, nProgress);
                }
            }
            // Posted only when it changes, in the units IMAPI reports.
            int nRemainingTime = progress.RemainingTime;
            if (nRemainingTime != m_nLastRemainingTime)
            {
                m_nLastRemainingTime = nRemainingTime;
                PostToKernel(BM_MSG_ENUM.WP_DISC_BURN_REMAINING_TIME, nRemainingTime);
            }
        }

        private void PostToKernel(BM_MSG_ENUM wParam, int lParam)
        {
            try
            {
                // The window handle is kept as an int and widened to IntPtr; wParam is the message
                // kind and lParam its value.
                BurnImport.PostMessage(new IntPtr(m_HwndeRecovery), (int)BM_MSG_ENUM.BURN_MODULE_MSG, new IntPtr((int)wParam), new IntPtr(lParam));
            }
            catch (Exception e)
            {
                // A reporting failure is only logged and never ends the burn.
                BaseFunction.StartLog("PostMessage " + wParam + " failed: " + e.Message, true);
            }
        }

        /// <summary>
        /// The image directory for a disc path such as "\" or "\IMAGES\" or "APP\x\", made level by
        /// level when missing.
        /// </summary>
        private static IMAPI2FS.IFsiDirectoryItem GetImageDirectory(IMAPI2FS.IFileSystemImage image, string szDiscPath)
        {
            string szPath = "";
            // Example "APP\x\": the parts are APP and x; "APP" is created when missing, then
            // "APP\x", and Root["APP\x"] is returned. "/" counts as a separator, and empty parts
            // from leading, doubled or trailing separators are dropped.
            foreach (string szPart in szDiscPath.Replace('/', '\\').Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                szPath = (szPath.Length == 0) ? szPart : szPath + "\\" + szPart;
                if (image.Exists("\\" + szPath) == IMAPI2FS.FsiItemType.FsiItemNotFound)
                {
                    image.Root.AddDirectory(szPath);
                }
            }
            // No parts, as for "\" or "", means the root.
            if (szPath.Length == 0)
            {
                return image.Root;
            }
            return (IMAPI2FS.IFsiDirectoryItem)image.Root[szPath];
        }

        private static string GetFileName(string szPath)
        {
            // "C:\data\a.txt" gives "a.txt"; with no separator LastIndexOfAny returns -1 and the
            // whole string is returned.
            return szPath.Substring(szPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

        private static void CloseStreams(List<FileDataStream> streams)
        {
            foreach (FileDataStream stream in streams)
            {
                stream.Close();
            }
        }

        /// <summary>
        /// "E:" from the first volume path of the drive, or "" when it has none.
        /// </summary>
        private static string GetDriveLetter(IDiscRecorder2 recorder)
        {
            object[] paths = recorder.VolumePathNames;
            // Only the first path counts; none, or a null first entry, means no letter.
            if (paths == null || paths.Length == 0 || paths[0] == null)
            {
                return "";
            }
            string szPath = paths[0].ToString();
            // A path whose second character is not ':' gives ""; "E:\" gives "E:".
            if (szPath.Length < 2 || szPath[1] != ':')
            {
                return "";
            }
            return szPath.Substring(0, 2);
        }

        /// <summary>
        /// The kernel's DISC_TYPE number of a media type; DVD-R dual layer is not supported (10).
        /// </summary>
        private static int GetDiscType(IMAPI_MEDIA_PHYSICAL_TYPE mediaType)
        {
            // Every type not listed here maps to 0.
            switch (mediaType)
            {
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_CDROM:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_CDR:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_CDRW:
                    return 1;
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDROM:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDRAM:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDPLUSR:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDPLUSRW:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDDASHR:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDDASHRW:
                    return 2;
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDPLUSR_DUALLAYER:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDPLUSRW_DUALLAYER:
                    return 3;
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDDASHR_DUALLAYER:
                    return 10;
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_HDDVDROM:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_HDDVDR:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_HDDVDRAM:
                    return 4;
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_BDROM:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_BDR:
                case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_BDRE:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The best burner kind among the drive's profiles, else its best reader kind.
        /// </summary>
        private static ODD_ABILITY GetODDAbility(object[] profiles)
        {
            // UNKNOWN ranks 0, so any known profile replaces it; null profiles leave UNKNOWN.
            ODD_ABILITY best = ODD_ABILITY.UNKNOWN;
            if (profiles == null)
            {
                return best;
            }
            foreach (object profile in profiles)
            {
                ODD_ABILITY ability;
                // Profiles arrive as boxed numbers inside variants; Convert.ToInt32 turns whatever
                // integer type they carry into the enum's value.
                switch ((IMAPI_PROFILE_TYPE)Convert.ToInt32(profile))
                {
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_CDROM:
                        ability = ODD_ABILITY.CD_ROM;
                        break;
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_CD_RECORDABLE:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_CD_REWRITABLE:
                        ability = ODD_ABILITY.CD_BURNER;
                        break;
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVDROM:
                        ability = ODD_ABILITY.DVD_ROM;
                        break;
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_DASH_RECORDABLE:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_RAM:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_DASH_REWRITABLE:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_DASH_RW_SEQUENTIAL:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_DASH_R_DUAL_SEQUENTIAL:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_DASH_R_DUAL_LAYER_JUMP:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_PLUS_RW:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_PLUS_R:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_PLUS_RW_DUAL:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_DVD_PLUS_R_DUAL:
                        ability = ODD_ABILITY.DVD_BURNER;
                        break;
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_BD_ROM:
                        ability = ODD_ABILITY.BD_ROM;
                        break;
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_BD_R_SEQUENTIAL:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_BD_R_RANDOM_RECORDING:
                    case IMAPI_PROFILE_TYPE.IMAPI_PROFILE_TYPE_BD_REWRITABLE:
                        ability = ODD_ABILITY.BD_BURNER;
                        break;
                    default:
                        ability = ODD_ABILITY.UNKNOWN;
                        break;
                }
                // Strictly greater, so the first of equal ranks stays. Example: CD-ROM (1), CD-R
                // (4), DVD-ROM (2) give CD_BURNER, since any burner outranks any reader.
                if (AbilityRank(ability) > AbilityRank(best))
                {
                    best = ability;
                }
            }
            return best;
        }

        /// <summary>
        /// Burners rank above readers: BD, DVD, CD burner, then BD, DVD, CD reader.
        /// </summary>
        private static int AbilityRank(ODD_ABILITY ability)
        {
            // Only the order of these numbers matters; they are compared in GetODDAbility and
            // never returned to callers.
            switch (ability)
            {
                case ODD_ABILITY.BD_BURNER: return 6;
                case ODD_ABILITY.DVD_BURNER: return 5;
                case ODD_ABILITY.CD_BURNER: return 4;
                case ODD_ABILITY.BD_ROM: return 3;
                case ODD_ABILITY.DVD_ROM: return 2;
                case ODD_ABILITY.CD_ROM: return 1;
                default: return 0;
            }
        }
    }
}
