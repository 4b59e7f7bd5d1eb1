/*
 * Builds, estimates and burns a multi-disc factory recovery set from files on the hidden
 * partition. InitialToBeBurnDataList fills ToBeBurnDataList with image files followed by patch
 * module nodes, and keeps the necessary patch files in a separate list. Each
 * PrepareThisBurnDataList call then packs the next contiguous run of nodes with
 * CalculateNodeToBurn, writes that disc's Restore.dat through the plugin object and loads the burn
 * engine's file list, after which StartBurn burns it. CalculateCDNeed and CalculateDVDNeed run the
 * same packing over separate estimation lists and cache their results in eRyInfo.dat, which the
 * Read and GetEstimateBurnSize methods read back. The dual-load selection decides whether each
 * path uses the default D2D folder or the second OS folder; set the drive letter, install path and
 * dual-load info before lists are built, and the plugin object and media free size before each
 * disc is prepared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace eRecoveryKernel
{
    /// <summary>
    /// Most of the state it reads and writes, such as szHiddenDriverLetter, szeRyInstallPath,
    /// nODDid, eRyKernelHwnd, ThisBurnDiscInfo and ThisBurnDiscMediaInfo, is inherited from
    /// BurnClass rather than declared here. The instance keeps state across discs: the disc number,
    /// node range and per-kind counters in ThisBurnDiscInfo carry from one PrepareThisBurnDataList
    /// call to the next until Clear resets them.
    /// </summary>
    public class BurnFactoryClass : BurnClass
    {
        #region declaration
        //------------------------------------------------------------
        //Start define private member variable and object.    
        //------------------------------------------------------------
        // Set Burn Factory Type, Need Call SetFactoryType() to setup            
        private BURN_FACTORY_TYPE FactoryTypeEnum;

        // ToBeBurnDataList Describe how many node need to be burn into the disc
        private List<BURN_DATA> ToBeBurnDataList;

        // PatchNecessaryList Describe how many node that In PUP Modules folder
        private List<BURN_DATA> PatchNecessaryList;
        
        // PatchNecessaryList Disc Size Include SystemCD.dat
        private Int64 nPatchNecessarySize;

        // Register eRySvc object pointer initialize of main(Recovery) program
        private Alririo.eRecovery.Svc.eRySvc eRyPluginObject;

        // The number of image file in the Hidden Driver path
        private Int32 nTotalImgCount;
        // Whether patch is exist
        private bool bPatchDiscExist;

        // Burn GUID
        private Guid m_Guid;

        // only for check how many disc need
        private List<BURN_DATA> BurnDataListForCalculatingDISCNeeded = new List<BURN_DATA>();

        // only for check how many disc need
        private List<BURN_DATA> NecessaryPatchForCalculatingDISCNeeded = new List<BURN_DATA>();

        // Dual load information
        private DUAL_LOAD_INFO BurningDualLoadInfo;

        //------------------------------------------------------------
        //End define private member variable and object.
        //------------------------------------------------------------
        #endregion

        #region Constructor/initialize variable
        //------------------------------------------------------------
        //Start Process Constructor/initialize variable
        //------------------------------------------------------------
        public BurnFactoryClass()
        {
            // Starts with an UNKNOWN factory type, empty burn and patch lists and a fresh
            // dual-load record; the two estimation lists are created by their field initializers.
            // m_Guid is not assigned here and only gets a value in InitialToBeBurnDataList.
            FactoryTypeEnum = BURN_FACTORY_TYPE.UNKNOWN;
            ToBeBurnDataList = new List<BURN_DATA>();
            PatchNecessaryList = new List<BURN_DATA>();
            nPatchNecessarySize = 0;
            eRyPluginObject = null;
            nTotalImgCount = 0;
            bPatchDiscExist = false;
            BurningDualLoadInfo = new DUAL_LOAD_INFO();
        }
        /// <summary>
        /// Same starting state as the parameterless constructor, plus the platform brand stored in
        /// the inherited PlatformBrandEnum.
        /// </summary>
        public BurnFactoryClass(PLATFORM_BRAND PlatformBrand)
        {
            PlatformBrandEnum = PlatformBrand;
            FactoryTypeEnum = BURN_FACTORY_TYPE.UNKNOWN;
            ToBeBurnDataList = new List<BURN_DATA>();
            PatchNecessaryList = new List<BURN_DATA>();
            nPatchNecessarySize = 0;
            eRyPluginObject = null;
            nTotalImgCount = 0;
            bPatchDiscExist = false;
            BurningDualLoadInfo = new DUAL_LOAD_INFO();
        }

        /// <summary>
        /// Turns on the extra node dumps. PrepareThisBurnDataList then dumps the whole burn list
        /// for each disc, and the CD and DVD estimates dump their estimation lists after packing.
        /// </summary>
        public bool Log
        {
            set { bLog = value; }
        }
        public String LogPath
        {
            set { szLogPath = value; }
        }
        /// <summary>
        /// Folder that holds eRyInfo.dat, the INI cache that the Calculate, Read and
        /// GetEstimateBurnSize methods and GetAlririoBootISOFileSize read and write. It also
        /// prefixes the path handed to the per-disc node dump.
        /// </summary>
        public String InstallPath
        {
            set { 
                StartLog("BurnFactoryClass: set InstallPath = " + value);
                szeRyInstallPath = value;
            }
        }
        /// <summary>
        /// Optical drive id handed to BM_BurnDisc in StartBurn; Clear sets it back to 0.
        /// </summary>
        public int ODDid
        {
            set {
                StartLog("BurnFactoryClass: Set ODDid = " + value.ToString());
                nODDid = value;
            }
        }
        /// <summary>
        /// Stored in ThisBurnDiscInfo and passed as the verify argument of BM_BurnDisc for every
        /// disc burned afterwards.
        /// </summary>
        public bool Verify
        {
            set {
                StartLog("BurnFactoryClass: Set verify = " + value.ToString());
                ThisBurnDiscInfo.bVerify = value;
            }
        }
        /// <summary>
        /// Root of every source path. Nodes keep the letter they were built with, and
        /// PrepareThisBurnDataList swaps in the first character of this value before each disc, so
        /// a letter that changes between discs is picked up. An empty value makes
        /// InitialImageDataList add nothing and SetRestoreDat return false.
        /// </summary>
        public String HiddenDriverLetter
        {
            get {
                StartLog("BurnFactoryClass: Get HiddenDriverLetter = " + szHiddenDriverLetter);
                return szHiddenDriverLetter;
            }
            set {
                StartLog("BurnFactoryClass: Set HiddenDriverLetter = " + value);
                szHiddenDriverLetter = value;
            }
        }
        /// <summary>
        /// Window handle passed to BM_BurnDisc as its first argument; Clear sets it to 0.
        /// </summary>
        public Int32 eRyKnlHwnd
        {
            get {  return eRyKernelHwnd; }
            set {
                StartLog("BurnFactoryClass: Set eRyKnlHwnd = " + value.ToString());
                eRyKernelHwnd = value;
            }
        }
        /// <summary>
        /// Only DISC_TOOL_IMAGE_PATCH changes behaviour in this class. It reserves the boot
        /// folder's size on disc 1 in PrepareThisBurnDataList and makes StartBurn burn disc 1
        /// bootable. Any other value, UNKNOWN included, burns plain data discs.
        /// </summary>
        public BURN_FACTORY_TYPE FactoryType
        {
            set {
                StartLog("BurnFactoryClass: Set FactoryType = " + value.ToString());
                FactoryTypeEnum = value;
            }
        }
        /// <summary>
        /// Free bytes reported for the medium in the drive. Set it for each disc before
        /// PrepareThisBurnDataList, which scales it by BURN_DISC_PERCENT to get that disc's
        /// capacity. The estimates ignore it and use fixed media sizes instead.
        /// </summary>
        public Int64 ThisBurnDiscSize
        {
            get {
                return ThisBurnDiscMediaInfo.nDisc_Free_Size;
            }
            set{ 
                StartLog("BurnFactoryClass: Set ThisBurnDiscSize = " + value.ToString());
                ThisBurnDiscMediaInfo.nDisc_Free_Size = value;
            }
        }
        /// <summary>
        /// Writer used by SetRestoreDat for every Restore.dat key. While it is null SetRestoreDat
        /// returns false, and PrepareThisBurnDataList keeps retrying until its retry count runs
        /// out.
        /// </summary>
        public Alririo.eRecovery.Svc.eRySvc eRyPluginObjectValue
        {
            set {
                eRyPluginObject = value;
            }
        }
        /// <summary>
        /// True once the burn list holds at least one node. After InitialToBeBurnDataList that
        /// means the images folder or the patch modules produced entries; Clear makes it false
        /// again.
        /// </summary>
        public bool bBurnDataListEstablished
        {
            get {
                if (ToBeBurnDataList.Count == 0) {
                    StartLog("BurnFactoryClass: Get bBurnDataListEstablished = false");
                    return false;
                } else {
                    StartLog("BurnFactoryClass: Get bBurnDataListEstablished = true");
                    return true;
                }
            }
        }
        /// <summary>
        /// Replaces the whole dual-load record. When bIsDualLoadSystem is set and
        /// nSelectedBurningOS is 2, paths switch to the second OS folder and the estimates use the
        /// _2OS cache keys.
        /// </summary>
        public DUAL_LOAD_INFO DualLoadInfoValue
        {
            set {
                StartLog("BurnFactoryClass: DualLoadInfoValue.bIsDualLoadSystem = " + value.bIsDualLoadSystem.ToString());
                StartLog("BurnFactoryClass: DualLoadInfoValue.FirstOS = " + value.FirstOS.ToString());
                StartLog("BurnFactoryClass: DualLoadInfoValue.SecondOS = " + value.SecondOS.ToString());
                StartLog("BurnFactoryClass: DualLoadInfoValue.nSelectedBurningOS = " + value.nSelectedBurningOS.ToString());
                BurningDualLoadInfo = value;
            }
        }
        /// <summary>
        /// Changes only the selected OS. Nodes already built keep the folder chosen when they were
        /// built, so set this before InitialToBeBurnDataList or the estimates. The RCD.DAT lookups
        /// in PrepareThisBurnDataList use whatever value is current at that time.
        /// </summary>
        public int DualLoadSelectBurnOSValue
        {
            set
            {
                StartLog("BurnFactoryClass: DualLoadSelectBurnOSValue = " + value.ToString());
                BurningDualLoadInfo.nSelectedBurningOS = value;
            }
        }
        /// <summary>
        /// Returns the object to its pre-build state so that a new set can be built: paths,
        /// handles, counters, disc info and every list are emptied, and the factory type goes back
        /// to UNKNOWN. The dual-load record, plugin object, platform brand, log switch and m_Guid
        /// are left as they are. The next InitialToBeBurnDataList replaces m_Guid.
        /// </summary>
        public void Clear()
        {
            StartLog("BurnFactoryClass: Clear()");
            szeRyInstallPath = "";
            eRyKernelHwnd = 0;
            nODDid = 0;
            szHiddenDriverLetter = "";
            lBurnSourceSize = 0;
            lElapsedSize = 0;
            nDVDNeed = 0;
            nCDNeed = 0;
            nPreDiscEndNodeNum = 0;
            ThisBurnDiscInfo.Reset();
            ThisBurnDiscMediaInfo.Reset();
            
            FactoryTypeEnum = BURN_FACTORY_TYPE.UNKNOWN;
            if (ToBeBurnDataList.Count != 0) 
            {
                ToBeBurnDataList.Clear();
            }
            if (this.PatchNecessaryList.Count != 0) 
            {
                this.PatchNecessaryList.Clear();
            }

            if (this.BurnDataListForCalculatingDISCNeeded.Count != 0) 
            {
                this.BurnDataListForCalculatingDISCNeeded.Clear();
            }
            if (this.NecessaryPatchForCalculatingDISCNeeded.Count != 0) 
            {
                NecessaryPatchForCalculatingDISCNeeded.Clear();
            }
            nPatchNecessarySize = 0;
            nTotalImgCount = 0;
            bPatchDiscExist = false;
        }

        //------------------------------------------------------------
        //End Process Constructor/initialize variable
        //------------------------------------------------------------
        #endregion

        #region Public Function
        //------------------------------------------------------------
        //Start for copy Restore.dat, it use in eRecoveryPlugin
        //------------------------------------------------------------
        public bool SetRestoreDat(
            String szRestoreDatPath, 
            String eRecovery_Source,
            String Action_DirectRestore,
            String DiscType_IsUser,
            String TotalDisc_DiscNumber,
            String DiscKind_DiscKind,
            String ToolDisc_ToolDiscEnd,
            String ImageDisc_ImageDiscEnd,
            String ImageDisc_TotalImgCount,
            String ImageDisc_CurrentDiscImgCount,
            String PatchDisc_PatchDiscEnd,
            String PatchDisc_Exist
        )
        {
            // Writes the twelve Restore.dat keys for one disc through
            // eRyPluginObject.AdminWritePrivateProfileString, one key per call, in INI section
            // order. It stops and returns false at the first write that reports failure. It
            // returns false without writing anything when the drive letter is empty or no plugin
            // object is set. All values arrive as strings already formatted by
            // PrepareThisBurnDataList.
            StartLog("szRestoreDatPath = " + szRestoreDatPath);
            StartLog("BurnFactoryClass: SetRestoreDat()");
            StartLog("eRecovery_Source = " + eRecovery_Source);
            StartLog("Action_DirectRestore = " + Action_DirectRestore);
            StartLog("DiscType_IsUser = " + DiscType_IsUser);
            StartLog("TotalDisc_DiscNumber = " + TotalDisc_DiscNumber);
            StartLog("DiscKind_DiscKind = " + DiscKind_DiscKind);
            StartLog("ToolDisc_ToolDiscEnd = " + ToolDisc_ToolDiscEnd);
            StartLog("ImageDisc_ImageDiscEnd = " + ImageDisc_ImageDiscEnd);
            StartLog("ImageDisc_TotalImgCount = " + ImageDisc_TotalImgCount);
            StartLog("ImageDisc_CurrentDiscImgCount = " + ImageDisc_CurrentDiscImgCount);
            StartLog("PatchDisc_PatchDiscEnd = " + PatchDisc_PatchDiscEnd);
            StartLog("PatchDisc_Exist = " + PatchDisc_Exist);
            StartLog("Guid = " + m_Guid.ToString());

            StartLog("szRestoreDatPath = " + szRestoreDatPath);
            if ((this.szHiddenDriverLetter.Length != 0) && (eRyPluginObject != null))
            {
                StartLog("this.szHiddenDriverLetter.Length != 0 && this.eRyPluginObject != null");

                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "eRecovery",
                                "Guid",
                                m_Guid.ToString(),
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [eRecovery] Guid = " + m_Guid.ToString());
                    return false;
                }

                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "eRecovery", 
                                "Source",
                                eRecovery_Source, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [eRecovery] Source = " + eRecovery_Source);
                    return false;
                }

                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "Action", 
                                "DirectRestore",
                                Action_DirectRestore, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [Action] DirectRestore = " + Action_DirectRestore);
                    return false;
                }

                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "DiscType", 
                                "IsUser",
                                DiscType_IsUser, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [DiscType] IsUser = " + DiscType_IsUser);
                    return false;
                }

                // Gets the 1-based disc number, so disc 3 writes DiscNumber=3.
                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "TotalDisc", 
                                "DiscNumber",
                                TotalDisc_DiscNumber, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [TotalDisc] DiscNumber = " + TotalDisc_DiscNumber);
                    return false;
                }

                // Gets the numeric value of the DISC_KIND_ENUM flags, so a disc holding both
                // images and patches writes the bitwise OR of those two flag values.
                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "DiscKind", 
                                "DiscKind",
                                DiscKind_DiscKind, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [DiscKind] DiscKind = " + DiscKind_DiscKind);
                    return false;
                }

                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "ToolDisc", 
                                "ToolDiscEnd",
                                ToolDisc_ToolDiscEnd, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [ToolDisc] ToolDiscEnd = " + ToolDisc_ToolDiscEnd);
                    return false;
                }

                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "ImageDisc", 
                                "ImageDiscEnd",
                                ImageDisc_ImageDiscEnd, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [ImageDisc] ImageDiscEnd = " + ImageDisc_ImageDiscEnd);
                    return false;
                }

                // TotalImgCount is the same for every disc of the set. CurrentDiscImgCount counts
                // only the SWM files on this disc and is 0 on discs without images.
                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "ImageDisc", 
                                "TotalImgCount",
                                ImageDisc_TotalImgCount, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [ImageDisc] TotalImgCount = " + ImageDisc_TotalImgCount);
                    return false;
                }

                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "ImageDisc", 
                                "CurrentDiscImgCount",
                                ImageDisc_CurrentDiscImgCount, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [ImageDisc] CurrentDiscImgCount = " + ImageDisc_CurrentDiscImgCount);
                    return false;
                }

                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "PatchDisc", 
                                "PatchDiscEnd",
                                PatchDisc_PatchDiscEnd, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [PatchDisc] PatchDiscEnd = " + PatchDisc_PatchDiscEnd);
                    return false;
                }

                if (false == eRyPluginObject.AdminWritePrivateProfileString(
                                "PatchDisc", 
                                "Exist",
                                PatchDisc_Exist, 
                                szRestoreDatPath))
                {
                    StartLog("WritePrivateProfileString fail. [PatchDisc] Exist = " + PatchDisc_Exist);
                    return false;
                }
              
                return true;
            }
            else
            {
                // A false return from either branch is what makes PrepareThisBurnDataList retry
                // with a new folder.
                return false;
            }
        }
        //------------------------------------------------------------
        //End for copy Restore.dat, it use in eRecoveryPlugin
        //------------------------------------------------------------
        #region Check hid is ready
        private bool CheckHidReady()
        {
            // Polls once a second for the D2D\IMAGES folder under the hidden drive letter, so
            // InitialToBeBurnDataList can wait up to about a minute for the partition to appear.
            int count = 0;
            while (count < 60)
            {
                count++;
                if (true == Directory.Exists(szHiddenDriverLetter + "\\D2D\\IMAGES")) 
                {
                    break;
                }
                else 
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
            // count reaches 60 both on a timeout and when the folder first appears on the 60th
            // check, so the folder itself decides.
            if (false == Directory.Exists(szHiddenDriverLetter + "\\D2D\\IMAGES")) 
            {
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Builds the real burn list from the hidden partition: image files first, then patch
        /// nodes. It also creates the GUID written into every disc's Restore.dat, so all discs of
        /// one set share it. It returns false if the images folder does not appear within the
        /// CheckHidReady wait.
        /// </summary>
        public override bool InitialToBeBurnDataList()
        {
            // Nodes are appended to the existing lists rather than replacing them, so Clear has to
            // run before a second set is built with the same object.
            StartLog("BurnFactoryClass: InitialToBeBurnDataList()");

            StartLog("this.FactoryTypeEnum == BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH");

            if (false == CheckHidReady()) 
            {
                return false;
            }

            // The image list has to be built before the patch list, because patch nodes are
            // appended after the images and packing walks the list in order.
            Int64 lImageSize = InitialImageDataList(ref ToBeBurnDataList);

            m_Guid = System.Guid.NewGuid();

            // Counts only nodes whose path ends in SWM. The value goes into TotalImgCount in every
            // disc's Restore.dat.
            nTotalImgCount = GetImageFileCount(ToBeBurnDataList);

            Int64 lPatchModuleSize = 0;
            Int64 lPatchNecessarySize = 0;
            Int64 lPatchCDdatSize = 0;

            // Without a Modules folder no patch nodes are added, nPatchNecessarySize stays 0, and
            // PatchDisc Exist is written as 0.
            if (true == IsPatchFolderExist())
            {
                StartLog("this.IsPatchFolderExist() is true");
                // nPatchNecessarySize includes SystemCD.dat. Each disc that carries patch modules
                // reserves this much space in CalculateNodeToBurn.
                lPatchModuleSize = InitialPatchDataList(ref this.PatchNecessaryList, ref this.ToBeBurnDataList, ref lPatchNecessarySize, ref lPatchCDdatSize);
                nPatchNecessarySize = lPatchNecessarySize;
            }
            // lPatchModuleSize holds InitialPatchDataList's return value, which is the necessary
            // size plus the module size. Example: images of 3,000,000,000 bytes, necessary files
            // of 20,000,000 and modules of 500,000,000 give a source size of 3,520,000,000.
            this.lBurnSourceSize = lImageSize + lPatchModuleSize;
            // Burning starts with all of the source still to do. CalcalateElaspedSize later
            // subtracts from lBurnSourceSize.
            this.lElapsedSize = this.lBurnSourceSize; // For tracking the BurnSize
            return true;
        }
        /// <summary>
        /// Prepares the next disc. It advances the disc number, chooses which nodes go on it,
        /// writes that disc's Restore.dat, and loads the burn engine's file list. Call it once per
        /// disc, in order, after InitialToBeBurnDataList has succeeded.
        /// </summary>
        public override bool PrepareThisBurnDataList()
        {
            // Source paths follow the current drive letter of the hidden partition
            foreach (BURN_DATA BurnData in ToBeBurnDataList)
            {
                // Only the first character of each stored path is replaced. This assumes the paths
                // start with a single drive letter and that szHiddenDriverLetter starts with the
                // new letter.
                BurnData.szSourcePath = szHiddenDriverLetter.Substring(0, 1) + BurnData.szSourcePath.Substring(1);
            }
            // The necessary patch files are burned from this list on each patch disc, so their
            // paths need the same letter swap.
            foreach (BURN_DATA PatchData in PatchNecessaryList)
            {
                PatchData.szSourcePath = szHiddenDriverLetter.Substring(0, 1) + PatchData.szSourcePath.Substring(1);
            }

            StartLog("BurnFactoryClass: PrepareThisBurnDataList()");
            Int64 lThisBurnDataSize = 0;
            Int64 lDiscCapacity;
            Int64 lOnDiscDefaultSize;
            Int64 lAlririoBootISOFileSize;
            int k;
            int i;
            string szDefaultSourceFilePath;
            
            BaseFunctionClass cBaseFunc = new BaseFunctionClass();

            // Restore.dat files and renamed RCD copies are written under this Recovery folder. The
            // OEM layout is used when IsNewAppFolderExist reports it, and ReplaceSystemDriveLetter
            // adapts the C: prefix.
            if (cBaseFunc.IsNewAppFolderExist())
            {
                szDefaultSourceFilePath = cBaseFunc.ReplaceSystemDriveLetter("C:\\OEM\\Preload\\OEM\\Recovery");
            }
            else
            {
                szDefaultSourceFilePath = cBaseFunc.ReplaceSystemDriveLetter("C:\\Alririo\\Preload\\Alririo\\Recovery");
            }

            // This Disc Number + 1
            ThisBurnDiscInfo.nThisBurnDiscNumber++;

            // Pre Disc End Node Number
            nPreDiscEndNodeNum = ThisBurnDiscInfo.nEndNodeNumber;

            // Adjust node information for next disc
            if (ThisBurnDiscInfo.nThisBurnDiscNumber != 1)
            {
                StartLog("this.ThisBurnDiscInfo.nThisBurnDiscNumber != 1");
                // Both ends start on the node after the previous disc's last node, and
                // CalculateNodeToBurn extends the end from there. Example: the previous disc ended
                // at node 7, so this disc begins with start and end both at 8.
                ThisBurnDiscInfo.nStartNodeNumber = ThisBurnDiscInfo.nEndNodeNumber + 1;
                ThisBurnDiscInfo.nEndNodeNumber = ThisBurnDiscInfo.nEndNodeNumber + 1;
            }

            // Only 90% of the reported free space is used as a margin. For example, 700,000,000
            // free bytes gives 630,000,000 usable.
            lDiscCapacity = (Int64)(ThisBurnDiscMediaInfo.nDisc_Free_Size * eRyConstants.BURN_DISC_PERCENT);
            // The first disc of a tool-plus-image set is bootable, so the boot folder's size is
            // reserved on it.
            if (this.FactoryTypeEnum == BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH && 
                this.ThisBurnDiscInfo.nThisBurnDiscNumber == 1) 
            {
                StartLog("(this.FactoryTypeEnum == BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH && this.ThisBurnDiscInfo.nThisBurnDiscNumber == 1) is true");
                lAlririoBootISOFileSize = GetAlririoBootISOFileSize();                
                // Only the node area shrinks. The full lDiscCapacity is still passed on as the
                // whole-disc size that decides whether a node is too large for any disc. Example:
                // 630,000,000 usable bytes minus a 5,000,000-byte boot folder leaves 625,000,000
                // for nodes.
                lOnDiscDefaultSize = lDiscCapacity - lAlririoBootISOFileSize;
            }
            else 
            {
                StartLog("(this.FactoryTypeEnum == BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH && this.ThisBurnDiscInfo.nThisBurnDiscNumber == 1) is false");
                lOnDiscDefaultSize = lDiscCapacity;
            }

            // The kind is rebuilt for every disc. CalculateNodeToBurn only ORs flags into it, so
            // without this reset the previous disc's flags would remain.
            ThisBurnDiscInfo.nDiscKind = DISC_KIND_ENUM.UNKNOWN;
            // The per-kind counters in ThisBurnDiscInfo are passed by ref and keep counting across
            // discs. lThisBurnDataSize starts at 0, so the packed Sum is this disc's total. The
            // true or false result is not used here; IsBurnProcessFinish checks the end index
            // instead.
            CalculateNodeToBurn(ref this.ToBeBurnDataList,
                                ref this.ThisBurnDiscInfo.nEndNodeNumber,
                                ref lThisBurnDataSize,
                                lDiscCapacity,
                                lOnDiscDefaultSize,
                                nPatchNecessarySize,
                                ThisBurnDiscInfo.nThisBurnDiscNumber,
                                ref ThisBurnDiscInfo.nToolDiscNumber,
                                ref ThisBurnDiscInfo.nImageDiscNumber,
                                ref ThisBurnDiscInfo.nPatchDiscNumber,
                                ref ThisBurnDiscInfo.nDiscKind);

            // The volume label is Recovery followed by the disc number, for example Recovery3.
            ThisBurnDiscInfo.szBurnDiscLabel = "Recovery" + ThisBurnDiscInfo.nThisBurnDiscNumber;
            this.ThisBurnDiscInfo.lThisBurnDataSize = lThisBurnDataSize;

            // DiscInfo File (Restore.dat) Related Information
            String szIsUser;
            String szImageDiscEnd;
            String szPatchDiscEnd;
            String szPatchExist;

            // The first disc is always marked as a tool disc. Note that szIsUser ends up in the
            // ToolDiscEnd key: "1" for disc 1 and "1024" for the others.
            if (this.ThisBurnDiscInfo.nThisBurnDiscNumber == 1)
            {
                StartLog("this.ThisBurnDiscInfo.nThisBurnDiscNumber == 1");
                szIsUser = "1";
                // The flag is added after packing. It changes the DiscKind value written to
                // Restore.dat but not nToolDiscNumber.
                ThisBurnDiscInfo.nDiscKind = ThisBurnDiscInfo.nDiscKind | DISC_KIND_ENUM.TOOL_DISC;
            }
            else
            {
                StartLog("this.ThisBurnDiscInfo.nThisBurnDiscNumber != 1");
                szIsUser = "1024";
            }
            // Both strings look at this disc's kind flags and at the node right after its last
            // node, so they have to be computed after CalculateNodeToBurn has set the end index.
            szImageDiscEnd = IsImageDiscEnd(ToBeBurnDataList, ThisBurnDiscInfo.nEndNodeNumber, ThisBurnDiscInfo.nDiscKind);
            szPatchDiscEnd = IsPatchDiscEnd(ToBeBurnDataList, ThisBurnDiscInfo.nEndNodeNumber, ThisBurnDiscInfo.nDiscKind);
            // "1" when list building found at least one patch module file or folder, and the same
            // for every disc of the set.
            szPatchExist = IsPatchDiscExist(bPatchDiscExist);

            // Counts SWM paths in the inclusive node range from start to end. A disc without the
            // IMAGE_DISC flag keeps 0.
            Int32 iCurrentDiscImgCount = 0;
            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC)
            {
                iCurrentDiscImgCount = GetImgFileCountInDisc(ThisBurnDiscInfo.nStartNodeNumber, ThisBurnDiscInfo.nEndNodeNumber, ToBeBurnDataList);
            }

            String szRestoreDatDestinationPath;
            // The per-disc location, for example ...\Recovery\3\Restore.dat for disc 3. A folder
            // that already exists is reused.
            szRestoreDatDestinationPath = szDefaultSourceFilePath + "\\" + ThisBurnDiscInfo.nThisBurnDiscNumber + "\\Restore.dat";
            // If the per-disc folder cannot be created, Restore.dat falls back to the root of the
            // hidden partition.
            if (System.IO.Directory.Exists(szDefaultSourceFilePath + "\\" + ThisBurnDiscInfo.nThisBurnDiscNumber) != true)
            {
                try
                {
                    System.IO.Directory.CreateDirectory(szDefaultSourceFilePath + "\\" + ThisBurnDiscInfo.nThisBurnDiscNumber);
                    szRestoreDatDestinationPath = szDefaultSourceFilePath + "\\" + ThisBurnDiscInfo.nThisBurnDiscNumber + "\\Restore.dat";
                }
                catch
                {
                    szRestoreDatDestinationPath = szHiddenDriverLetter + "\\Restore.dat";
                }
            }
            int RetryCount=600;
            String CreateFolder;

            // Retries every half second, up to 600 times (about five minutes). Each retry moves
            // Restore.dat into a freshly created numbered subfolder. After the last attempt the
            // method returns false, so the caller does not burn the disc.
            while (false == SetRestoreDat(
                            szRestoreDatDestinationPath,
                            "FD_Info",
                            "No",
                            "1",
                            ThisBurnDiscInfo.nThisBurnDiscNumber.ToString(),
                            ((Int32)ThisBurnDiscInfo.nDiscKind).ToString(),
                            szIsUser,
                            szImageDiscEnd,
                            nTotalImgCount.ToString(),
                            iCurrentDiscImgCount.ToString(),
                            szPatchDiscEnd,
                            szPatchExist))
            {
                RetryCount = RetryCount-1;
                System.Threading.Thread.Sleep(500);  // Add delay to confirm time out
                // CreateAvailableFolder skips every numbered folder that already exists, including
                // the per-disc ones, so each retry writes into a newly created folder.
                CreateFolder=CreateAvailableFolder(szDefaultSourceFilePath);
                szRestoreDatDestinationPath = CreateFolder + "\\Restore.dat";
                StartLog("Retry SetRestoreDat . Count = " + RetryCount.ToString() );
                // At this point the disc number, node range and per-kind counters have already
                // moved on to this disc.
                if (RetryCount <= 0)  
                {
                     return false;
                }
            }

            if (this.bLog == true)
            {
                // Dumps every node of the burn list, not only this disc's range, under keys
                // FD_DiscN_NodeI.
                LogListNodeToFile(this.ToBeBurnDataList, 0, this.ToBeBurnDataList.Count - 1, "FD_Disc" + this.ThisBurnDiscInfo.nThisBurnDiscNumber.ToString(), this.szeRyInstallPath + "\\eRyTestLog.dat");
            }

            // The file list is cleared before each disc so that the previous disc's files are not
            // burned again. Restore.dat is always the first entry and sits at the disc root.
            WinBurnEngine.BM_ClearFileList();
            WinBurnEngine.AddFileToFileList(true, szRestoreDatDestinationPath, @"\");

            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC)
            {
                StartLog("((this.ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC) is true");
                // The first image disc takes RCD.DAT as is. Later image discs take a copy named
                // RCDn.DAT, where n is the image-disc number of the disc's first node. The copy is
                // made from RCD.DAT when the partition does not already have that file.
                if (ThisBurnDiscInfo.nImageDiscNumber == 1)
                {
                    StartLog("ThisBurnDiscInfo.nImageDiscNumber == 1");
                    // The RCD.DAT source is taken from the hidden drive root for the default OS,
                    // or from the second OS folder when that OS is selected. If the file is
                    // missing, the disc carries no RCD file.
                    if (System.IO.File.Exists(szHiddenDriverLetter + "\\" + CheckDualLoadAndGetFolder(BurningDualLoadInfo) + "RCD.DAT") == true)
                    {
                        StartLog("File exists. " + szHiddenDriverLetter + "\\" + CheckDualLoadAndGetFolder(BurningDualLoadInfo) + "RCD.DAT");
                        WinBurnEngine.AddFileToFileList(true, szHiddenDriverLetter + "\\" + CheckDualLoadAndGetFolder(BurningDualLoadInfo) + "RCD.DAT", @"\"); 
                    }
                }
                else
                {
                    StartLog("ThisBurnDiscInfo.nImageDiscNumber != 1");
                    // Example: a later image disc whose first node is tagged 3 burns RCD3.DAT
                    // straight from the hidden partition when that file is there. Otherwise it
                    // burns a copy of RCD.DAT made under the Recovery folder.
                    if (System.IO.File.Exists(szHiddenDriverLetter + "\\" + CheckDualLoadAndGetFolder(BurningDualLoadInfo) + "RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber.ToString() + ".DAT") != true)
                    {
                        StartLog("File is not exist. " + szHiddenDriverLetter + "\\" + CheckDualLoadAndGetFolder(BurningDualLoadInfo) + "RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber.ToString() + ".DAT");
                        try
                        {
                            // The Recovery folder must exist before File.Copy can write into it.
                            if (System.IO.Directory.Exists(szDefaultSourceFilePath) != true)
                            {
                                System.IO.Directory.CreateDirectory(szDefaultSourceFilePath);
                            }

                            if (System.IO.File.Exists(szDefaultSourceFilePath + "\\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber + ".DAT") == true)
                            {
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(szDefaultSourceFilePath + "\\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber + ".DAT");
                                // The existing copy's attributes are reset to Normal so that
                                // File.Copy can overwrite it, for example when it is read-only.
                                fileInfo.Attributes = System.IO.FileAttributes.Normal;
                            }

                            String szRCDSourceFilePath = szHiddenDriverLetter + "\\" + CheckDualLoadAndGetFolder(BurningDualLoadInfo) + "RCD.DAT";
                            System.IO.File.Copy(szRCDSourceFilePath, szDefaultSourceFilePath + "\\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber + ".DAT", true);
                        }
                        catch
                        {
                            // A failed copy is only logged. The existence check below decides
                            // whether an RCD file is burned.
                            StartLog("File.Copy exception: " + szHiddenDriverLetter + "\\" + CheckDualLoadAndGetFolder(BurningDualLoadInfo) + "RCD.DAT");
                        }

                        // An older copy left from an earlier run also passes this check when the
                        // new copy fails, and that copy is burned instead.
                        if (System.IO.File.Exists(szDefaultSourceFilePath + "\\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber + ".DAT") == true)
                        {
                            WinBurnEngine.AddFileToFileList(true, szDefaultSourceFilePath + "\\RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber + ".DAT", @"\");
                        }
                    }
                    else
                    {
                        WinBurnEngine.AddFileToFileList(true, szHiddenDriverLetter + "\\" + CheckDualLoadAndGetFolder(BurningDualLoadInfo) + "RCD" + ToBeBurnDataList[ThisBurnDiscInfo.nStartNodeNumber].nKindDiscNumber.ToString() + ".DAT", @"\"); 
                    }
                }
            }

            // A source that already appeared earlier on this disc is skipped, as are nodes flagged
            // as too large for any disc.
            for (k = ThisBurnDiscInfo.nStartNodeNumber; k <= ThisBurnDiscInfo.nEndNodeNumber; k++)
            {
                // Compares against nodes from the disc's start up to but not including k. This is
                // the same range rule CalculateNodeToBurn uses when it counts patch sizes, so each
                // distinct source is added once.
                if (this.IsDuplicateNode(ThisBurnDiscInfo.nStartNodeNumber, k, ToBeBurnDataList[k].szSourcePath, ToBeBurnDataList) == false)
                {
                    StartLog("Is file: " + ToBeBurnDataList[k].bIsFile.ToString());
                    StartLog("SourcePath: " + ToBeBurnDataList[k].szSourcePath);
                    StartLog("DestinationPath: " + ToBeBurnDataList[k].szDestinationPath);
                    if (ToBeBurnDataList[k].bValidSize)
                    {
                        WinBurnEngine.AddFileToFileList(
                            ToBeBurnDataList[k].bIsFile,
                            ToBeBurnDataList[k].szSourcePath,
                            ToBeBurnDataList[k].szDestinationPath);
                    }
                }
            }

            // Every disc that carries patch modules also gets the full set of necessary patch
            // files.
            if ((ThisBurnDiscInfo.nDiscKind & DISC_KIND_ENUM.PATCH_DISC) == DISC_KIND_ENUM.PATCH_DISC)
            {
                StartLog("Include patch disc");
                // These files are not part of ToBeBurnDataList. CalculateNodeToBurn reserved their
                // combined size, nPatchNecessarySize, on this disc.
                for (i = 0; i < PatchNecessaryList.Count; i++)
                {
                    StartLog("Is file: " + PatchNecessaryList[i].bIsFile.ToString());
                    StartLog("SourcePath: " + PatchNecessaryList[i].szSourcePath);
                    StartLog("DestinationPath: " + PatchNecessaryList[i].szDestinationPath);
                    WinBurnEngine.AddFileToFileList(
                        PatchNecessaryList[i].bIsFile,
                        PatchNecessaryList[i].szSourcePath,
                        PatchNecessaryList[i].szDestinationPath);
                }
            }

            // Failed RCD copies do not make the method fail; false comes only from the Restore.dat
            // retry limit.
            return true;
        }
        /// <summary>
        /// Creates and returns the first numbered subfolder (0, 1, 2, …) of szPath that does not
        /// exist yet. If an I/O error occurs or the counter limit is passed, szPath is returned
        /// unchanged.
        /// </summary>
        String CreateAvailableFolder(String szPath)
        {
            int i = 0;
            while (true)
            {
                try
                {
                    // Example: with folders 0 and 1 present, folder 2 is created and szPath\2 is
                    // returned.
                    if (System.IO.Directory.Exists(szPath + "\\" + i.ToString()) != true)
                    {
                        System.IO.Directory.CreateDirectory(szPath + "\\" + i.ToString());
                        szPath = szPath + "\\" + i.ToString();
                        break;
                    }
                }
                catch
                {
                    // An exception stops the search and returns szPath unchanged, so the caller
                    // then writes Restore.dat straight into the Recovery folder.
                    break;
                }

                if (i > 214748364)  // Int32.MaxValue / 10
                {
                    break;
                }
                i++;
            }
            return szPath;
        }
        int GetImgFileCountInDisc(int nStartNodeNum, int nEndNodeNum, List<BURN_DATA> BurnDataList)
        {
            int ImgFileCount = 0;
            // The range is inclusive. Example: nodes 4 to 7 holding three SWM files and one WSI
            // file give 3.
            for (int i = nStartNodeNum; i <= nEndNodeNum; i++)
            {
                if (IsImageFile(BurnDataList[i].szSourcePath))
                {
                    ImgFileCount++;
                }
            }
            return ImgFileCount;
        }
        /// <summary>
        /// Returns the number of CDs, using the cached eRyInfo.dat value when one is present.
        /// Otherwise it packs a separate estimation list and caches the count, the boot size and
        /// the total size. The second OS uses keys with a _2OS suffix.
        /// </summary>
        public override int CalculateCDNeed()
        {
            StartLog("BurnFactoryClass: CalculateCDNeed()");
            int nCDCount = 1;
            long AlririoBootISOFileSize = 0;
            long lCalculateDefaultSize = 0;
            // 64 characters are enough for a count; GetPrivateProfileString truncates longer
            // values to the buffer.
            StringBuilder inBuf = new StringBuilder(64);

            //--Add check and read Dual Load information--//
            if (BurningDualLoadInfo.nSelectedBurningOS == 2)
            {
                eRyImport.GetPrivateProfileString("FD_Disc", "CD_Need_2OS", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            }
            else
            {
                eRyImport.GetPrivateProfileString("FD_Disc", "CD_Need", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            }

            // An empty result means no count is cached yet. A cached value is used as it is, so it
            // stays in effect until the key is removed from eRyInfo.dat, even if the partition
            // contents change.
            if (inBuf.Length != 0)
            {
                StartLog("inBuf.Length != 0");
                nCDCount = Convert.ToInt32(inBuf.ToString());

                // For HDImage Write
                this.nCDNeed = nCDCount;
                return nCDCount;
            }

            int nNodeEndNum = 0;
            int nTotalDisc = 0;
            int nTotalImageDisc = 0;
            int nPatchNeedDisc = 0;

            long lBurnNodeSize = 0;
            // This is the fixed CD capacity used for the estimate. Unlike real burning, no 90%
            // margin is applied.
            Int64 lDiscCapacity = eRyConstants.BURN_CD_SIZE;
            Int64 lThisDiscCapacity = 0;
            Int64 lPatchNecessarySize = 0;
            Int64 lPatchCDdatSize = 0;

            // The estimation list is shared with the DVD estimates and is built only on first use.
            // Each estimate repacks it from node 0 and overwrites the disc tags left by the
            // previous one.
            if (this.BurnDataListForCalculatingDISCNeeded.Count == 0)
            {
                InitialImageDataList(ref this.BurnDataListForCalculatingDISCNeeded);
            }

            if (true == IsPatchFolderExist())
            {
                StartLog("IsPatchFolderExist() = true");
                if (this.NecessaryPatchForCalculatingDISCNeeded.Count == 0) 
                {
                    // The two sizes are passed in the reverse order of the parameters. The fourth
                    // argument, the module size, ends up in lPatchCDdatSize, which is then used as
                    // the necessary-patch reservation below.
                    InitialPatchDataList(ref this.NecessaryPatchForCalculatingDISCNeeded, 
                                        ref this.BurnDataListForCalculatingDISCNeeded,
                                        ref lPatchCDdatSize, 
                                        ref lPatchNecessarySize);
                }
                else
                {
                    // The lists are already built: the reservation is their size.
                    foreach (BURN_DATA PatchData in this.NecessaryPatchForCalculatingDISCNeeded)
                    {
                        lPatchCDdatSize = lPatchCDdatSize + PatchData.nSize;
                    }
                }
            }

            DISC_KIND_ENUM thisDiscKind = DISC_KIND_ENUM.UNKNOWN;

            // Measured once before packing. For the default OS the value is also cached under
            // AlririoBootISOSize at the end.
            AlririoBootISOFileSize = GetAlririoBootISOFileSize();

            // Each pass packs one CD, and the loop ends at the first pass that reaches the last
            // node. Example: with a 700,000,000-byte capacity, a 100,000,000-byte boot folder and
            // images of 500, 300 and 400 million bytes, CD 1 has 600 million free, takes the 500
            // and stops at the 300. CD 2 takes the 300 and the 400, exactly filling it, so the
            // result is 2 and the estimate is 1,300,000,000.
            while (BurnDataListForCalculatingDISCNeeded.Count != 0)
            {
                // The boot reservation applies to the first estimated disc whatever FactoryType is
                // set, unlike in PrepareThisBurnDataList.
                if (nCDCount == 1)
                {
                    StartLog("nCDCount == 1");
                    lThisDiscCapacity = lDiscCapacity - AlririoBootISOFileSize;
                    lCalculateDefaultSize = lCalculateDefaultSize + AlririoBootISOFileSize;
                }
                else
                {
                    StartLog("nCDCount != 1");
                    lThisDiscCapacity = lDiscCapacity;
                }

                if (CalculateNodeToBurn(
                    ref BurnDataListForCalculatingDISCNeeded, 
                    ref nNodeEndNum,
                    ref lBurnNodeSize,
                    lDiscCapacity,
                    lThisDiscCapacity,
                    lPatchCDdatSize, 
                    nCDCount,
                    ref nTotalDisc,
                    ref nTotalImageDisc,
                    ref nPatchNeedDisc,
                    ref thisDiscKind)
                    == false)
                {
                    StartLog("CalculateNodeToBurn() is false");
                    // The size already packed is added to the estimate before Sum is reset for the
                    // next disc. The node index moves past this disc's last node.
                    lCalculateDefaultSize = lCalculateDefaultSize + lBurnNodeSize;
                    nNodeEndNum++;
                    lBurnNodeSize = 0;
                    nCDCount++;
                }
                else
                {
                    StartLog("CalculateNodeToBurn() is true");
                    lCalculateDefaultSize = lCalculateDefaultSize + lBurnNodeSize;
                    break;
                }
            }

            if (bLog == true)
            {
                LogListNodeToFile(BurnDataListForCalculatingDISCNeeded, "FD_CD_NODE");
            }
            this.nCDNeed = nCDCount;

            // The _2OS branch stores only the count and the size. The boot size is cached just for
            // the default OS, and GetAlririoBootISOFileSize reads that single key for both
            // selections.
            if (BurningDualLoadInfo.nSelectedBurningOS == 2)
            {
                WriteToeRyInfo("FD_Disc", "CD_Need_2OS", nCDCount.ToString());
                WriteToeRyInfo("eRecovery_Info", "FactoryDefaultSize_2OS", lCalculateDefaultSize.ToString());
            }
            else
            {
                WriteToeRyInfo("FD_Disc", "CD_Need", nCDCount.ToString());
                WriteToeRyInfo("eRecovery_Info", "AlririoBootISOSize", AlririoBootISOFileSize.ToString());
                WriteToeRyInfo("eRecovery_Info", "FactoryDefaultSize", lCalculateDefaultSize.ToString());
            }

            return nCDCount;
        }
        /// <summary>
        /// Estimates the DVD+R count with a slightly smaller capacity than CalculateDVDNeed. It
        /// reuses the estimation lists, which that caller has already filled.
        /// </summary>
        public int CalculateDVDPlusRNeed(long nPatchModuleSizeO, long nPatchNecessarySizeO)
        {
            StartLog("Calculate number of DVD+R needed");
            int nDVDCount = 1;
            int nNodeEndNum = 0;
            int nTotalDisc = 0;
            int nTotalImageDisc = 0;
            int nPatchNeedDisc = 0;

            long lBurnNodeSize = 0;
            Int64 lDiscCapacity = eRyConstants.BURN_DVD_PLUS_R_SIZE;
            Int64 lThisDiscCapacity = 0;
            // With the argument order CalculateDVDNeed uses, lPatchNecessarySize here receives the
            // necessary-patch total, which is the per-disc reservation handed to
            // CalculateNodeToBurn.
            Int64 lPatchCDdatSize = nPatchModuleSizeO;
            Int64 lPatchNecessarySize = nPatchNecessarySizeO;

            if (this.BurnDataListForCalculatingDISCNeeded.Count == 0)
            {
                InitialImageDataList(ref this.BurnDataListForCalculatingDISCNeeded);
            }

            if (true == IsPatchFolderExist())
            {
                if (this.NecessaryPatchForCalculatingDISCNeeded.Count == 0)
                {
                    InitialPatchDataList(ref this.NecessaryPatchForCalculatingDISCNeeded,
                                        ref this.BurnDataListForCalculatingDISCNeeded,
                                        ref lPatchNecessarySize,
                                        ref lPatchCDdatSize);
                }
            }

            DISC_KIND_ENUM thisDiscKind = DISC_KIND_ENUM.UNKNOWN;

            while (BurnDataListForCalculatingDISCNeeded.Count != 0)
            {
                if (nDVDCount == 1)
                {
                    lThisDiscCapacity = lDiscCapacity - GetAlririoBootISOFileSize();
                }
                else
                {
                    lThisDiscCapacity = lDiscCapacity;
                }

                if (CalculateNodeToBurn(
                   ref BurnDataListForCalculatingDISCNeeded,
                   ref nNodeEndNum,
                   ref lBurnNodeSize,
                   lDiscCapacity,
                   lThisDiscCapacity,
                   lPatchNecessarySize, 
                   nDVDCount,
                   ref nTotalDisc,
                   ref nTotalImageDisc,
                   ref nPatchNeedDisc,
                   ref thisDiscKind) == true)
                {
                    // Unlike the other estimates, this one keeps no size total and no cache entry;
                    // only the count is returned.
                    break;
                }
                else
                {
                    nNodeEndNum++;
                    lBurnNodeSize = 0;
                    nDVDCount++;
                }
            }
            return nDVDCount;
        }
        /// <summary>
        /// Follows the same cache-or-pack flow as CalculateCDNeed, using the fixed DVD capacity. It
        /// then runs a DVD+R recount whose result may be merged into the stored count.
        /// </summary>
        public override int CalculateDVDNeed()
        {
            int nDVDCount = 1;
            long AlririoBootISOFileSize = 0;
            long lCalculateDefaultSize = 0;
            StringBuilder inBuf = new StringBuilder(64);

            Int64 lDiscCapacity = eRyConstants.BURN_DVD_SIZE;

            //--Add check and read Dual Load information--//
            if (BurningDualLoadInfo.nSelectedBurningOS == 2)
            {
                eRyImport.GetPrivateProfileString("FD_Disc", "DVD_Need_2OS", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            }
            else
            {
                eRyImport.GetPrivateProfileString("FD_Disc", "DVD_Need", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            }

            // The cached value is returned exactly as stored, so it can be the packed
            // tens-and-units form.
            if (inBuf.Length != 0)
            {
                nDVDCount = Convert.ToInt32(inBuf.ToString());

                //For HDImage Write
                this.nDVDNeed = nDVDCount;
                return nDVDCount;
            }

            int nNodeEndNum = 0;
            int nTotalDisc = 0;
            int nTotalImageDisc = 0;
            int nPatchNeedDisc = 0;

            long lBurnNodeSize = 0;
            Int64 lThisDiscCapacity = 0;
            Int64 lPatchNecessarySize = 0;
            Int64 lPatchCDdatSize = 0;

            if (this.BurnDataListForCalculatingDISCNeeded.Count == 0)
            {
                InitialImageDataList(ref  this.BurnDataListForCalculatingDISCNeeded);
            }

            if (true == IsPatchFolderExist())
            {
                StartLog("IsPatchFolderExist() = true");
                if (this.NecessaryPatchForCalculatingDISCNeeded.Count == 0)
                {
                    // Here lPatchCDdatSize receives the necessary-patch total, which is used below
                    // as the per-disc reservation. lPatchNecessarySize receives the module total,
                    // which is only forwarded to CalculateDVDPlusRNeed.
                    InitialPatchDataList(ref this.NecessaryPatchForCalculatingDISCNeeded, 
                                        ref this.BurnDataListForCalculatingDISCNeeded, 
                                        ref lPatchCDdatSize, 
                                        ref lPatchNecessarySize);
                }
                else
                {
                    // The lists are already built: the reservation is their size.
                    foreach (BURN_DATA PatchData in this.NecessaryPatchForCalculatingDISCNeeded)
                    {
                        lPatchCDdatSize = lPatchCDdatSize + PatchData.nSize;
                    }
                }
            }

            DISC_KIND_ENUM thisDiscKind = DISC_KIND_ENUM.UNKNOWN;

            //For calculating DVD size
            AlririoBootISOFileSize = GetAlririoBootISOFileSize();

            while (BurnDataListForCalculatingDISCNeeded.Count != 0)
            {
                if (nDVDCount == 1)
                {
                    StartLog("nDVDCount == 1");
                    lThisDiscCapacity = lDiscCapacity - AlririoBootISOFileSize;
                    lCalculateDefaultSize = lCalculateDefaultSize + AlririoBootISOFileSize;
                }
                else
                {
                    StartLog("nDVDCount != 1");
                    lThisDiscCapacity = lDiscCapacity;
                }

                if (CalculateNodeToBurn(                    
                    ref BurnDataListForCalculatingDISCNeeded, 
                    ref nNodeEndNum,
                    ref lBurnNodeSize,
                    lDiscCapacity,
                    lThisDiscCapacity,
                    lPatchCDdatSize, 
                    nDVDCount,
                    ref nTotalDisc,
                    ref nTotalImageDisc,
                    ref nPatchNeedDisc,
                    ref thisDiscKind) == false)
                {
                    StartLog("CalculateNodeToBurn() is false");
                    lCalculateDefaultSize = lCalculateDefaultSize + lBurnNodeSize;
                    nNodeEndNum++;
                    lBurnNodeSize = 0;
                    nDVDCount++;
                }
                else
                {
                    lCalculateDefaultSize = lCalculateDefaultSize + lBurnNodeSize;
                    StartLog("CalculateNodeToBurn() is true");
                    break;
                }
            }

            // If DVD+R needs a different count, both counts are packed into one number as tens and
            // units. For example, 2 discs and 3 DVD+R become 23. Readers of DVD_Need must decode
            // this form.
            int nDVDPlusRNeed = CalculateDVDPlusRNeed(lPatchNecessarySize, lPatchCDdatSize);

            // When both counts agree, the plain count is stored, for example 2 for two DVDs and
            // two DVD+R.
            if (nDVDPlusRNeed != nDVDCount)
            {
                nDVDCount = (nDVDCount * 10) + nDVDPlusRNeed;
            }

            if (BurningDualLoadInfo.nSelectedBurningOS == 2)
            {
                WriteToeRyInfo("FD_Disc", "DVD_Need_2OS", nDVDCount.ToString());
                WriteToeRyInfo("eRecovery_Info", "FactoryDefaultSize_2OS", lCalculateDefaultSize.ToString());
            }
            else
            {
                WriteToeRyInfo("FD_Disc", "DVD_Need", nDVDCount.ToString());
                WriteToeRyInfo("eRecovery_Info", "AlririoBootISOSize", AlririoBootISOFileSize.ToString());
                WriteToeRyInfo("eRecovery_Info", "FactoryDefaultSize", lCalculateDefaultSize.ToString());
            }

            if (bLog == true)
            {
                LogListNodeToFile(BurnDataListForCalculatingDISCNeeded, "FD_DVD_NODE");
            }
            // nDVDNeed receives the value as it is stored, packed form included.
            this.nDVDNeed = nDVDCount;
            return nDVDCount;
        }

        //For HD Image Write
        public override int ReadCDNeed()
        {
            StartLog("BurnFactoryClass: ReadCDNeed()");
            // Reads only the default-OS cache and returns 0 when nothing is cached; it never
            // packs.
            int nCDCount = 0;
            StringBuilder inBuf = new StringBuilder(64);

            eRyImport.GetPrivateProfileString("FD_Disc", "CD_Need", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            if (inBuf.Length != 0)
            {
                StartLog("inBuf.Length != 0");
                nCDCount = Convert.ToInt32(inBuf.ToString());
                this.nCDNeed = nCDCount;
            }
            return nCDCount;
        }
        public override int ReadDVDNeed()
        {
            StartLog("BurnFactoryClass: ReadDVDNeed()");
            int nDVDCount = 0;
            StringBuilder inBuf = new StringBuilder(64);

            // The cached value is returned as stored, so a packed DVD and DVD+R pair such as 23
            // comes back unchanged.
            eRyImport.GetPrivateProfileString("FD_Disc", "DVD_Need", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            if (inBuf.Length != 0)
            {
                StartLog("inBuf.Length != 0");
                nDVDCount = Convert.ToInt32(inBuf.ToString());
                this.nDVDNeed = nDVDCount;
            }
            return nDVDCount;
        }

        //For HD Image Write with check OS information for dual load
        public int ReadCDNeed(int nOS)
        {
            StartLog("BurnFactoryClass: ReadCDNeed()");
            int nCDCount = 0;
            StringBuilder inBuf = new StringBuilder(64);

            // 2 selects the _2OS key; any other value reads the default key.
            if (nOS == 2)
            {
                eRyImport.GetPrivateProfileString("FD_Disc", "CD_Need_2OS", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            }
            else 
            {
                eRyImport.GetPrivateProfileString("FD_Disc", "CD_Need", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            }
            
            if (inBuf.Length != 0)
            {
                StartLog("inBuf.Length != 0");
                nCDCount = Convert.ToInt32(inBuf.ToString());
                this.nCDNeed = nCDCount;
            }
            return nCDCount;
        }
        public int ReadDVDNeed(int nOS)
        {
            StartLog("BurnFactoryClass: ReadDVDNeed()");
            int nDVDCount = 0;
            StringBuilder inBuf = new StringBuilder(64);

            if (nOS == 2)
            {
                eRyImport.GetPrivateProfileString("FD_Disc", "DVD_Need_2OS", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            }
            else
            {
                eRyImport.GetPrivateProfileString("FD_Disc", "DVD_Need", "", inBuf, (UInt32)inBuf.Capacity, this.szeRyInstallPath + "\\eRyInfo.dat");
            }

            if (inBuf.Length != 0)
            {
                StartLog("inBuf.Length != 0");
                nDVDCount = Convert.ToInt32(inBuf.ToString());
                this.nDVDNeed = nDVDCount;
            }
            return nDVDCount;
        }

        public Int32 GetEstimateBurnSize()
        {
            StartLog("BurnFactoryClass: GetEstimateBurnSize()");
            // Reads only the default-OS key and returns 0 when nothing is cached. The cached total
            // includes the boot folder and every packed node of the last estimate.
            Int64 lEstimateSize = 0;
            StringBuilder inBuf = new StringBuilder(64);

            eRyImport.GetPrivateProfileString("eRecovery_Info", "FactoryDefaultSize", "", inBuf, (UInt32)inBuf.Capacity, szeRyInstallPath + "\\eRyInfo.dat");
            if (inBuf.Length != 0)
            {
                StartLog("inBuf.Length != 0");
                lEstimateSize = Convert.ToInt64(inBuf.ToString());
                // Converts the cached byte total to MiB. For example, 4,294,967,296 bytes becomes
                // 4096.
                return Convert.ToInt32(lEstimateSize / 1048576);
            }

            return 0;
        }

        //for dual load
        public int GetEstimateBurnSize(int nOS)
        {
            StartLog("BurnFactoryClass: GetEstimateBurnSize(int nOS)");
            Int64 lEstimateSize = 0;
            StringBuilder inBuf = new StringBuilder(64);

            // 2 selects FactoryDefaultSize_2OS; any other value reads the default key.
            if (nOS == 2)
            {
                eRyImport.GetPrivateProfileString("eRecovery_Info", "FactoryDefaultSize_2OS", "", inBuf, (UInt32)inBuf.Capacity, szeRyInstallPath + "\\eRyInfo.dat");
            }
            else
            {
                eRyImport.GetPrivateProfileString("eRecovery_Info", "FactoryDefaultSize", "", inBuf, (UInt32)inBuf.Capacity, szeRyInstallPath + "\\eRyInfo.dat");
            }

            if (inBuf.Length != 0)
            {
                StartLog("inBuf.Length != 0");
                lEstimateSize = Convert.ToInt64(inBuf.ToString());
                return Convert.ToInt32(lEstimateSize / 1048576);
            }

            return 0;
        }

        public override Int64 CalculateSizeToBurn()
        {
            StartLog("BurnFactoryClass: CalculateSizeToBurn()");
            // This is the Sum packed for the current disc. On patch discs it includes the
            // necessary-patch reservation; it never includes Restore.dat or RCD files.
            return ThisBurnDiscInfo.lThisBurnDataSize;
        }
        public override Int64 CalcalateElaspedSize()
        {
            StartLog("BurnFactoryClass: CalcalateElaspedSize()");
            // This is the source size left after this disc. It is not a running total over several
            // discs.
            this.lElapsedSize = this.lBurnSourceSize - ThisBurnDiscInfo.lThisBurnDataSize;
            // Example: a 3,520,000,000-byte source and a 630,000,000-byte current disc give
            // 2,890,000,000, whatever disc number is current.
            return this.lElapsedSize;
        }
        public override bool StartBurn()
        {
            StartLog("BurnFactoryClass: StartBurn()");
            // Only the first disc of a tool-plus-image set is burned as bootable, using
            // etfsboot.com and the boot folder.
            if (this.FactoryTypeEnum == BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH &&
                this.ThisBurnDiscInfo.nThisBurnDiscNumber == 1)
            {
                StartLog("this.FactoryTypeEnum == BURN_FACTORY_TYPE.DISC_TOOL_IMAGE_PATCH && this.ThisBurnDiscInfo.nThisBurnDiscNumber == 1");
                // BM_BurnDisc burns the file list loaded by PrepareThisBurnDataList, so that call
                // must come first for each disc. This method returns true on both branches.
                WinBurnEngine.BM_BurnDisc(eRyKernelHwnd, nODDid, true, szHiddenDriverLetter + "\\AlririoBoot\\BOOT\\etfsboot.com", szHiddenDriverLetter + "\\AlririoBoot\\", ThisBurnDiscInfo.szBurnDiscLabel, ThisBurnDiscInfo.bVerify, true);
            }
            else
            {
                StartLog("this.ThisBurnDiscInfo.nThisBurnDiscNumber != 1");
                WinBurnEngine.BM_BurnDisc(eRyKernelHwnd, nODDid, false, "", "", ThisBurnDiscInfo.szBurnDiscLabel, ThisBurnDiscInfo.bVerify, true);
            }
            return true;
        }
        public void StartFakeBurn()
        {
            StartLog("BurnFactoryClass: StartFakeBurn()");
            // Only empties the engine's file list. Nothing is burned and the disc counters do not
            // move.
            WinBurnEngine.BM_ClearFileList();
        }
        public override bool IsBurnProcessFinish()
        {
            StartLog("BurnFactoryClass: IsBurnProcessFinish()");
            // The set is finished once the current disc's end node reaches the last index. An
            // empty list also counts as finished.
            if (this.ThisBurnDiscInfo.nEndNodeNumber >= (this.ToBeBurnDataList.Count - 1))
            {
                StartLog("true");
                return true;
            }
            else
            {
                StartLog("false");
                return false;
            }
        }
        #endregion
        #region Private Function
        //------------------------------------------------------------
        //Start Private Function
        //------------------------------------------------------------
        private Int64 GetImageFileList(String szHiddenDriverLetter, ref List<BURN_DATA> BurnDataList)
        {
            StartLog("BurnFactoryClass: GetImageFileList()");
            StartLog("szHiddenDriverLetter = " + szHiddenDriverLetter);
            StartLog("BurnDataList Count = " + BurnDataList.Count.ToString());
            String szDestinationPath;
            Int64 lDirectorySize = 0;

            // Lists only the top-level files of the images folder, with no recursion, and sorts
            // them with SortDataList. It returns their total size, or 0 when the folder is absent.
            if (Directory.Exists(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo,"D2D\\IMAGES")))
            {
                StartLog("Directory is exist " + szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\IMAGES"));

                DirectoryInfo completeUserFolder = new DirectoryInfo(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\IMAGES"));
                FileInfo[] completeFileListInUserFolder = completeUserFolder.GetFiles();

                foreach (FileInfo Item in completeFileListInUserFolder)
                {
                    // The destination comes from ParseSourceFileToDestination, which receives the
                    // file path, the D2D folder of the selected OS and the file name.
                    szDestinationPath = ParseSourceFileToDestination(Item.FullName, 
                                                                     szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D"), 
                                                                     Item.Name);
                    lDirectorySize = lDirectorySize + Convert.ToInt64(Item.Length);
                    // Every entry is a file node tagged IMAGE_DISC. Its numeric fields start at 0
                    // until CalculateNodeToBurn fills them during packing.
                    BurnDataList.Add(new BURN_DATA(true,
                                                        Item.Length,
                                                        Item.FullName,
                                                        szDestinationPath,
                                                        0,
                                                        0,
                                                        DISC_KIND_ENUM.IMAGE_DISC,
                                                        0));
                }
                // Sort orders the whole list, so nodes already in it before this call are sorted
                // together with the new ones.
                if (BurnDataList.Count > 0)
                {
                    SortDataList SortObject = new SortDataList();
                    BurnDataList.Sort(SortObject);
                }
                return lDirectorySize;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Moves each .wsi or .dsi node to FrontIndex by inserting a copy there and removing the
        /// original. The copy drops every field except the size and the paths. The method always
        /// returns false.
        /// </summary>
        private bool SetWSIDSINodeFront(ref List<BURN_DATA> BurnDataList, int FrontIndex)
        {
            StartLog("BurnFactoryClass: SetWSIDSINodeFront");
            StartLog("BurnDataList Count = " + BurnDataList.Count.ToString());
            StartLog("FrontIndex = " + FrontIndex.ToString());
            //------------------------------------------------------------
            //Start   This step for WSI and DSI move to source parent root. 
            //------------------------------------------------------------
            for (int i = FrontIndex; i < BurnDataList.Count; i++)
            {
                if ((BurnDataList[i].szSourcePath.IndexOf(".wsi", StringComparison.OrdinalIgnoreCase) != -1) ||
                    (BurnDataList[i].szSourcePath.IndexOf(".dsi", StringComparison.CurrentCultureIgnoreCase) != -1))
                {
                    // Each match is inserted at FrontIndex, ahead of earlier matches, so the moved
                    // nodes end up in reverse order: [a.swm, b.wsi, c.dsi] from index 0 becomes
                    // [c.dsi, b.wsi, a.swm]. The test finds .wsi or .dsi anywhere in the path, not
                    // only as the extension.
                    BurnDataList.Insert(FrontIndex, new BURN_DATA(true, 
                                                                       BurnDataList[i].nSize, 
                                                                       BurnDataList[i].szSourcePath, 
                                                                       BurnDataList[i].szDestinationPath, 
                                                                       0, 
                                                                       0,
                                                                       DISC_KIND_ENUM.IMAGE_DISC,
                                                                       0));
                    BurnDataList.RemoveAt(i + 1);
                }
            }
            //------------------------------------------------------------
            //End   This step for WSI and DSI move to source parent root. 
            //------------------------------------------------------------
            return false;            
        }
        private bool LogListNodeToFile(List<BURN_DATA> BurnDataList, String AppName)
        {
            StartLog("BurnFactoryClass: LogListNodeToFile()");
            StartLog("BurnDataList Count = " + BurnDataList.Count.ToString());
            StartLog("AppName = " + AppName);
            String szLogKeyName;
            // Despite the name, it only calls StartLog, once per field, with keys AppName0,
            // AppName1 and so on.
            for (int i = 0; i < BurnDataList.Count; i++)
            {
                szLogKeyName = AppName + i.ToString();
                StartLog(szLogKeyName + " IsFile = " + BurnDataList[i].bIsFile.ToString());
                StartLog(szLogKeyName + " Size = " + BurnDataList[i].nSize.ToString());
                StartLog(szLogKeyName + " SourcePath = " + BurnDataList[i].szSourcePath);
                StartLog(szLogKeyName + " TotalDiscNumber = " + BurnDataList[i].nTotalDiscNumber.ToString());
                StartLog(szLogKeyName + " DiscTotalSize = " + BurnDataList[i].nDiscTotalSize.ToString());
            }
            return true; 
        }
        private bool LogListNodeToFile(List<BURN_DATA> BurnDataList, Int32 nLogStartNode, Int32 nLogEndNode, String AppName, String szLogPath)
        {
            StartLog("BurnFactoryClass: LogListNodeToFile()");
            StartLog("BurnDataList Count = " + BurnDataList.Count.ToString());
            StartLog("nLogStartNode = " + nLogStartNode.ToString());
            StartLog("nLogEndNode = " + nLogEndNode.ToString());
            StartLog("AppName = " + AppName);
            StartLog("szLogPath = " + szLogPath.ToString());
            String szLogKeyName;

            // The range is inclusive. With the 0 to Count - 1 range the caller passes, an empty
            // list logs nothing.
            for (Int32 i = nLogStartNode; i <= nLogEndNode; i++)
            {
                szLogKeyName = AppName + "_Node" + i.ToString();
                StartLog("[" + szLogKeyName + "] IsFile = " + BurnDataList[i].bIsFile.ToString());
                StartLog("[" + szLogKeyName + "] Size = " + BurnDataList[i].nSize.ToString());
                StartLog("[" + szLogKeyName + "] SourcePath = " + BurnDataList[i].szSourcePath);
                StartLog("[" + szLogKeyName + "] DestinationPath = " + BurnDataList[i].szDestinationPath);
                StartLog("[" + szLogKeyName + "] TotalDiscNumber = " + BurnDataList[i].nTotalDiscNumber.ToString());
                StartLog("[" + szLogKeyName + "] DiscTotalSize = " + BurnDataList[i].nDiscTotalSize.ToString());
            }
            return true;
        }
        private bool WriteToeRyInfo(String AppName, String KeyName, String WriteString)
        {
            StartLog("BurnFactoryClass: WriteToeRyInfo()");
            StartLog("AppName = " + AppName);
            StartLog("KeyName = " + KeyName);
            StartLog("WriteString = " + WriteString);
            // Every cached count and size lives in this INI file under the install path; a failed
            // write returns false.
            String szeRyInfoPath = this.szeRyInstallPath + "\\eRyInfo.dat";

            if (false == eRyImport.WritePrivateProfileString(
                                    AppName,
                                    KeyName,
                                    WriteString,
                                    szeRyInfoPath))
            {
                return false;
            }

            return true;
        }
        private Int64 InitialImageDataList(ref List<BURN_DATA> BurnDataList)
        {
            StartLog("BurnFactoryClass: InitialImageDataList()");
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            Int64 lThisDataDefaultSize;

            // With no drive letter, nothing is added and 0 is returned.
            if (this.szHiddenDriverLetter.Length != 0)
            {
                StartLog("szHiddenDriverLetter.Length != 0");
                lThisDataDefaultSize = GetImageFileList(this.szHiddenDriverLetter, ref BurnDataList);
                return lThisDataDefaultSize;
            }
            else
            {
                return 0;
            }
        }
        private int GetImageFileCount(List<BURN_DATA> BurnDataList) 
        {
            StartLog("GetImageFileCount");
            // Counts across the whole list. Example: three .swm nodes and one .wsi node give 3.
            int countImage = 0;
            for (int i = 0; i < BurnDataList.Count; i++)
            {
                if (IsImageFile(BurnDataList[i].szSourcePath))
                {
                    countImage++;
                }
            }
            return countImage;
        }
        private bool IsImageFile(String szPath) 
        {
            // Tests only the last three characters, case-insensitively, against SWM. Paths shorter
            // than three characters throw.
            szPath = szPath.Remove(0, szPath.Length - 3);
            if (String.Compare(szPath, "SWM", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Fills both lists: the necessary files, including SystemCD.dat, go into the first, and
        /// the module nodes are appended to the second. It returns the sum of both sizes, and both
        /// sizes are also returned by ref.
        /// </summary>
        private Int64 InitialPatchDataList(ref List<BURN_DATA> PatchNecessaryDataList, ref List<BURN_DATA> PatchModuleDataList, ref Int64 PatchNecessarySize, ref Int64 PatchModuleSize)
        {
            StartLog("BurnFactoryClass: InitialPatchDataList()");
            StartLog("PatchNecessaryDataList count = " + PatchNecessaryDataList.Count.ToString());
            StartLog("PatchModuleDataList count = " + PatchModuleDataList.Count.ToString());
            StartLog("PatchNecessarySize = " + PatchNecessarySize.ToString());
            StartLog("PatchModuleSize = " + PatchModuleSize.ToString());
            //Retrieve patch file list- 1.PAP required file in upper path.
            int nRecursiveLevel = 0;
            ArrayList PAPFileArray = new ArrayList();
            PatchNecessarySize = GetPatchNecessaryNodeAndSize(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\PATCH"), nRecursiveLevel, ref PatchNecessaryDataList);
            // SystemCD.dat from the D2D folder is appended to the necessary list, so its size is
            // part of the reservation that every patch disc carries.
            PatchNecessarySize = PatchNecessarySize + GetPatchCDdat(ref PatchNecessaryDataList, szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + "\\SystemCD.dat");

            //Retrieve patch file list- 2.Get PAP file need.
            if (Directory.Exists(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\Patch\\Tools\\Preload\\PAP")))
            {
                // A Preload\PAP folder contributes all of its files, because its path lacks
                // PRELOADPN. If PreloadPN\PAP also exists, it is read with the flag false and so
                // adds only files whose names start with PXP.
                GetPAPPathArray(ref PAPFileArray, szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\Patch\\Tools\\Preload\\PAP"), false);

                if (Directory.Exists(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\Patch\\Tools\\PreloadPN\\PAP")))
                {
                    GetPAPPathArray(ref PAPFileArray, szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\Patch\\Tools\\PreloadPN\\PAP"), false);
                }
            }
            else if (Directory.Exists(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\Patch\\Tools\\PreloadPN\\PAP")))
            {
                // When only PreloadPN\PAP exists, it is read with the flag true, which applies the
                // language filter based on RCD.DAT.
                GetPAPPathArray(ref PAPFileArray, szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\Patch\\Tools\\PreloadPN\\PAP"), true);
            }

            // Module nodes are appended to PatchModuleDataList after whatever it already holds,
            // which for the burn list means after all image nodes.
            PatchModuleSize = GetPatchModuleNodeAndSize(PAPFileArray, ref PatchModuleDataList, ref bPatchDiscExist);
            return PatchNecessarySize + PatchModuleSize;
        }
        private Int64 GetAlririoBootISOFileSize() 
        {
            StartLog("BurnFactoryClass: GetAlririoBootISOFileSize()");
            // The cached AlririoBootISOSize key is shared by both OS selections, and only the
            // default-OS estimates write it.
            Int64 lAlririoBootISOFileSize = 0;
            StringBuilder inBuf = new StringBuilder(64);
            // Uses the cached boot size when there is one. Otherwise it measures the boot folder,
            // and a missing folder gives 0.
            eRyImport.GetPrivateProfileString("eRecovery_Info", "AlririoBootISOSize", "", inBuf, (UInt32)inBuf.Capacity, szeRyInstallPath + "\\eRyInfo.dat");
            if (inBuf.Length != 0)
            {
                lAlririoBootISOFileSize = Convert.ToInt64(inBuf.ToString());
                return lAlririoBootISOFileSize;
            }

            if (Directory.Exists(szHiddenDriverLetter + "\\AlririoBoot"))
            {
                BaseFunctionClass tmpBaseFunc = new BaseFunctionClass();
                lAlririoBootISOFileSize = tmpBaseFunc.GetFolderSize(szHiddenDriverLetter + "\\AlririoBoot");               
            }
            return lAlririoBootISOFileSize;

        }
        /// <summary>
        /// Packs nodes onto one disc starting at EndNodeNumber, adding each node's size to Sum
        /// while it fits in RemainingDiscSize. It returns true only when the last node of the list
        /// ends up on this disc. On a false return, EndNodeNumber is the last node placed, so
        /// callers step it forward by one for the next disc. Sum is cumulative and callers reset it
        /// to zero between discs.
        /// </summary>
        private bool CalculateNodeToBurn(
            ref List<BURN_DATA> BurnDataList, 
            ref int EndNodeNumber, 
            ref Int64 Sum, 
            Int64 DiscSize,
            Int64 RemainingDiscSize, 
            Int64 NecessaryPatchDataSize,
            int ThisBurnDiscNumber, 
            ref int ToolDiscNumber,
            ref int ImageDiscNumber,
            ref int PatchDiscNumber,
            ref DISC_KIND_ENUM DiscKind)
        {
            StartLog("BurnFactoryClass: CalculateNodeToBurn()");
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            StartLog("EndNodeNumber = " + EndNodeNumber.ToString());
            StartLog("Sum = " + Sum.ToString());
            StartLog("DiscSize = " + DiscSize.ToString());
            StartLog("RemainingDiscSize = " + RemainingDiscSize.ToString());
            StartLog("NecessaryPatchDataSize = " + NecessaryPatchDataSize.ToString());
            StartLog("ThisBurnDiscNumber = " + ThisBurnDiscNumber.ToString());
            StartLog("ToolDiscNumber = " + ToolDiscNumber.ToString());
            StartLog("ImageDiscNumber = " + ImageDiscNumber.ToString());
            StartLog("PatchDiscNumber = " + PatchDiscNumber.ToString());
            StartLog("DiscKind = " + DiscKind.ToString());
            // The lock flags let each kind's counter rise at most once per call, so all nodes of
            // one kind on a disc share a number. Example: image nodes 0 to 3 on the first disc
            // move ImageDiscNumber from 0 to 1 once, and all four are tagged 1.
            bool bToolLock = false;
            bool bImageLock = false;
            bool bPatchLock = false;
            bool bPatchDiscLock = false;
            bool bReturn = false;

            Int32 nStartPatchIndex = 0;

            while (EndNodeNumber < BurnDataList.Count)
            {
                // A node that fits is tagged with its kind's per-kind disc number. The first
                // PATCH_DISC node stops this loop so the patch block can be handled as a unit
                // below.
                if ((Sum + BurnDataList[EndNodeNumber].nSize) <= RemainingDiscSize)
                {
                    switch (BurnDataList[EndNodeNumber].nDiscKind)
                    {
                        case DISC_KIND_ENUM.TOOL_DISC:
                            if (false == bToolLock)
                            {
                                bToolLock = true;
                                DiscKind = DiscKind | DISC_KIND_ENUM.TOOL_DISC;
                                ToolDiscNumber = ToolDiscNumber + 1;
                            }
                            BurnDataList[EndNodeNumber].nKindDiscNumber = ToolDiscNumber;
                            break;
                        case DISC_KIND_ENUM.IMAGE_DISC:
                            if (false == bImageLock)
                            {
                                bImageLock = true;
                                DiscKind = DiscKind | DISC_KIND_ENUM.IMAGE_DISC;
                                ImageDiscNumber = ImageDiscNumber + 1;
                            }
                            BurnDataList[EndNodeNumber].nKindDiscNumber = ImageDiscNumber;
                            break;
                        // No size is added and no tag is written here; the patch block below
                        // handles the node.
                        case DISC_KIND_ENUM.PATCH_DISC:
                            if (false == bPatchLock)
                            {
                                bPatchLock = true;
                            }
                            break;
                    }

                    // EndNodeNumber is moved back one here so that the increment at the top of the
                    // patch block lands on the first patch node again.
                    if (true == bPatchLock)
                    {
                        EndNodeNumber = EndNodeNumber - 1;
                        break;
                    }
                    else
                    {
                        // Example: with Sum at 400,000,000, a 150,000,000-byte node and
                        // 630,000,000 available, the node fits. Sum becomes 550,000,000, and the
                        // node records 550,000,000 as its running disc total.
                        Sum = Sum + BurnDataList[EndNodeNumber].nSize;
                        // Records which disc of the set, or of the estimate, the node lands on.
                        BurnDataList[EndNodeNumber].nTotalDiscNumber = ThisBurnDiscNumber;
                        BurnDataList[EndNodeNumber].nDiscTotalSize = Sum;
                        EndNodeNumber++;
                        // EndNodeNumber is pulled back to the last valid index so the completion
                        // test at the end sees Count - 1.
                        if (EndNodeNumber == BurnDataList.Count)
                        {
                            EndNodeNumber -= 1;
                            break;
                        }
                    }
                }
                else
                {
                    // A node larger than a whole disc can never be burned. It is marked invalid
                    // and skipped without being added to Sum, so it does not count against this
                    // disc. PrepareThisBurnDataList later leaves nodes with bValidSize false out
                    // of the file list.
                    if (BurnDataList[EndNodeNumber].nSize > DiscSize)
                    {
                        this.StronglyLog("Single node size > disc size," + BurnDataList[EndNodeNumber].szSourcePath + ". Size: " + BurnDataList[EndNodeNumber].nSize.ToString());
                        BurnDataList[EndNodeNumber].bValidSize = false;
                        EndNodeNumber++;
                        if (EndNodeNumber == BurnDataList.Count)
                        {
                            EndNodeNumber -= 1;
                            break;
                        }
                    }
                    else
                    {
                        // The node fits on an empty disc but not in the space left on this one.
                        // The disc ends at the previous node and the caller starts the next disc
                        // with this node.
                        EndNodeNumber -= 1;
                        // Example: with 630,000,000 available, Sum at 600,000,000 and a
                        // 100,000,000-byte node that would fit on an empty disc, the end index
                        // goes back to the previous node and false is returned.
                        bReturn = false;
                        return bReturn;
                    }
                }
            }

            if (bPatchLock)
            {
                EndNodeNumber++;
                // Duplicate checks for patch nodes start from here, so a repeated source is looked
                // for only within this disc's patch range.
                nStartPatchIndex = EndNodeNumber;
                // Patch modules go onto a disc only if the necessary patch files also fit, because
                // every patch disc carries those files as well. If they do not fit, no patch node
                // is placed and the patch block starts on a later disc.
                if ((Sum + NecessaryPatchDataSize) <= RemainingDiscSize)
                {
                    // The reservation is added before any module. Example: Sum at 500,000,000,
                    // necessary files of 20,000,000 and 630,000,000 available leave 110,000,000
                    // for modules.
                    Sum = Sum + NecessaryPatchDataSize;
                    while(EndNodeNumber < BurnDataList.Count)
                    {
                        if ((Sum + BurnDataList[EndNodeNumber].nSize) <= RemainingDiscSize)
                        {
                            if (false == bPatchDiscLock)
                            {
                                bPatchDiscLock = true;
                                DiscKind = DiscKind | DISC_KIND_ENUM.PATCH_DISC;
                                PatchDiscNumber = PatchDiscNumber + 1;
                            }
                            // Only the first module placed on this disc raises PatchDiscNumber, so
                            // every patch node on the disc shares one number.
                            BurnDataList[EndNodeNumber].nKindDiscNumber = PatchDiscNumber;

                            // A source path that already appeared in this disc's patch range is
                            // counted only once. This matches PrepareThisBurnDataList, which adds
                            // duplicates to the file list only once.
                            if (false == IsDuplicateNode(nStartPatchIndex, EndNodeNumber, BurnDataList[EndNodeNumber].szSourcePath, BurnDataList))
                            {
                                Sum = Sum + BurnDataList[EndNodeNumber].nSize;
                            }
                            // Both fields are written even for a duplicate, whose running total
                            // then equals the previous node's.
                            BurnDataList[EndNodeNumber].nTotalDiscNumber = ThisBurnDiscNumber;
                            BurnDataList[EndNodeNumber].nDiscTotalSize = Sum;
                            EndNodeNumber = EndNodeNumber + 1;
                        }
                        else
                        {
                            // The module would fit on a fresh disc together with the necessary
                            // patch files, so this disc ends here. A module that could never fit
                            // is marked invalid and skipped.
                            if ((NecessaryPatchDataSize + BurnDataList[EndNodeNumber].nSize) <= DiscSize)
                            {
                                break;
                            }
                            BurnDataList[EndNodeNumber].bValidSize = false;
                            EndNodeNumber = EndNodeNumber + 1;
                        }
                    }                    
                }
                // EndNodeNumber is stepped back to the last node examined. It is then pulled back
                // further so a module split across the boundary moves whole to the next disc.
                // Nodes without a GUID of their own are assumed to compare unequal to their
                // neighbours.
                EndNodeNumber -= 1;   
                // Keep the nodes of one module (same GUID) on the same disc
                while ((EndNodeNumber > 0) && (EndNodeNumber + 1 < BurnDataList.Count) && 
                    (BurnDataList[EndNodeNumber].szGUID.CompareTo(BurnDataList[EndNodeNumber + 1].szGUID) == 0))
                {
                    // Example: nodes 10, 11 and 12 share one GUID, and packing ended at 11. The
                    // walk compares 11 with 12 and steps to 10, then compares 10 with 11, steps to
                    // 9 and stops, so the whole module starts the next disc. When packing reached
                    // the end of the list, the step back gives Count - 1 and the walk is skipped,
                    // so completion is still reported.
                    EndNodeNumber -= 1;
                }
            }

            // Completion means the end index reached the last node. Because invalid oversize nodes
            // are stepped over, a list ending in such a node still completes.
            if (EndNodeNumber == (BurnDataList.Count - 1))
            {
                bReturn = true;
            }
            else
            {
                bReturn = false;
            }

            return bReturn;
        }
        /// <summary>
        /// Returns true when szSourcePath matches, case-insensitively, any node in the half-open
        /// range [start, end). An empty range, an empty path or an empty list gives false.
        /// </summary>
        private bool IsDuplicateNode(int nCheckStartIndex, int nCheckEndIndex, string szSourcePath, List<BURN_DATA> BurnDataList)
        {
            if (nCheckEndIndex <= nCheckStartIndex)
            {
                return false;
            }
            if (szSourcePath.Length == 0)
            {
                return false;
            }
            if (BurnDataList.Count == 0)
            {
                return false;
            }

            for (int i = nCheckStartIndex; i < nCheckEndIndex; i++)
            {
                if (0 == String.Compare(szSourcePath, BurnDataList[i].szSourcePath, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private String IsToolDiscEnd(List<BURN_DATA> BurnDataList, int EndNodeNumber, DISC_KIND_ENUM DiscKind)
        {
            StartLog("BurnFactoryClass: IsToolDiscEnd()");
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            StartLog("EndNodeNumber = " + EndNodeNumber.ToString());
            StartLog("DiscKind = " + DiscKind.ToString());
            DISC_KIND_ENUM nCurrentNodeKind;
            // "1" means the last disc of this kind, "0" means more discs of this kind follow, and
            // "1024" means this disc is not of this kind.
            String RetString = "1024";
            // Example: a tool-only disc ending at node 5 returns "0" when node 6 is also
            // TOOL_DISC, and "1" when node 6 is of another kind. A disc holding both tools and
            // images returns "1".
            if ((DiscKind & DISC_KIND_ENUM.TOOL_DISC) == DISC_KIND_ENUM.TOOL_DISC) 
            {
                if ((DiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC)
                {
                    RetString = "1";
                }
                else
                {
                    if (EndNodeNumber == (BurnDataList.Count - 1)) 
                    {
                        RetString = "1";
                    }
                    else 
                    {
                        nCurrentNodeKind = BurnDataList[EndNodeNumber + 1].nDiscKind;
                        if (nCurrentNodeKind != DISC_KIND_ENUM.TOOL_DISC)
                        {
                            RetString = "1";
                        }
                        else 
                        {
                            RetString = "0";
                        }
                    }

                }
            }
            return RetString;
        }
        private String IsImageDiscEnd(List<BURN_DATA> BurnDataList, int EndNodeNumber, DISC_KIND_ENUM DiscKind)
        {
            StartLog("BurnFactoryClass: IsImageDiscEnd()");
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            StartLog("EndNodeNumber = " + EndNodeNumber.ToString());
            StartLog("DiscKind = " + DiscKind.ToString());
            DISC_KIND_ENUM nCurrentNodeKind;
            // Uses the same "1", "0" and "1024" values as IsToolDiscEnd.
            String RetString = "1024";

            if ((DiscKind & DISC_KIND_ENUM.IMAGE_DISC) == DISC_KIND_ENUM.IMAGE_DISC)
            {
                // An image disc that also holds patches must be the last image disc, because
                // patches follow all images.
                if ((DiscKind & DISC_KIND_ENUM.PATCH_DISC) == DISC_KIND_ENUM.PATCH_DISC)
                {
                    RetString = "1";
                }
                else
                {
                    if (EndNodeNumber == (BurnDataList.Count - 1))
                    {
                        RetString = "1";
                    }
                    else
                    {
                        // Example: an image-only disc ending at node 9 returns "1" when node 10 is
                        // a PATCH_DISC node, and "0" when node 10 is another image.
                        nCurrentNodeKind = BurnDataList[EndNodeNumber + 1].nDiscKind;
                        if (nCurrentNodeKind != DISC_KIND_ENUM.IMAGE_DISC)
                        {
                            RetString = "1";
                        }
                        else
                        {
                            RetString = "0";
                        }
                    }

                }
            }
            return RetString;
        }

        private String IsPatchDiscEnd(List<BURN_DATA> BurnDataList, int EndNodeNumber, DISC_KIND_ENUM DiscKind)
        {
            StartLog("BurnFactoryClass: IsPatchDiscEnd()");
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            StartLog("EndNodeNumber = " + EndNodeNumber.ToString());
            StartLog("DiscKind = " + DiscKind.ToString());
            String RetString = "1024";

            // Patch nodes are appended after all images, so a patch disc is the last one exactly
            // when it holds the last node. A patch disc that does not reach that node gets "0".
            if ((DiscKind & DISC_KIND_ENUM.PATCH_DISC) == DISC_KIND_ENUM.PATCH_DISC)
            {
                if (EndNodeNumber == (BurnDataList.Count - 1))
                {
                    RetString = "1";
                }
                else
                {
                    RetString = "0";
                }
            }

            return RetString;
        }

        private String IsPatchDiscExist(bool bPatchDiscExist)
        {
            StartLog("BurnFactoryClass: IsPatchDiscExist()");
            if (bPatchDiscExist) 
            {
                return "1";
            }
            return "0";
        }
        private bool IsPatchFolderExist()
        {
            StartLog("BurnFactoryClass: IsPatchFolderExist()");
            // Tests for the Modules folder inside the PATCH folder of the selected OS; necessary
            // patch files alone do not make this true.
            if (Directory.Exists(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\PATCH") + "\\Modules"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Recursively totals the patch folder. Only level-1 files and subfolders become nodes;
        /// subfolders are tagged TOOL_DISC with their recursive size. The Modules folder is left
        /// out, because it is handled through the PAP files.
        /// </summary>
        private Int64 GetPatchNecessaryNodeAndSize(String szFolder, int RecursiveLevel, ref List<BURN_DATA> BurnDataList)
        {
            StartLog("BurnFactoryClass: GetPatchNecessaryNodeAndSize()");
            StartLog("szFolder = " + szFolder);
            StartLog("RecursiveLevel = " + RecursiveLevel);
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            Int64 nThisCount = 0;
            Int64 nReturnTotalValue;
            String szDestinationPath;
            // Incremented on entry, so the top-level call works at level 1 and each subfolder one
            // level deeper.
            RecursiveLevel = RecursiveLevel + 1;

            if (Directory.Exists(szFolder))
            {
                DirectoryInfo basepath = new DirectoryInfo(szFolder);
                FileInfo[] myfile = basepath.GetFiles();
                foreach (FileInfo Item in myfile)
                {
                    nThisCount = nThisCount + Convert.ToInt64(Item.Length);
                    if (RecursiveLevel == 1)
                    {
                        szDestinationPath = ParseSourceFileToDestination(Item.FullName,
                            szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D"),
                                                                         Item.Name);
                        BurnDataList.Add(new BURN_DATA(true,
                                                        Item.Length,
                                                        Item.FullName,
                                                        szDestinationPath,
                                                        0,
                                                        0,
                                                        DISC_KIND_ENUM.PATCH_DISC,
                                                        0));
                    }
                }

                String[] subdir = Directory.GetDirectories(szFolder);

                foreach (String iSubfolder in subdir)
                {
                    // The comparison uses full paths, so only PATCH\Modules itself is skipped; a
                    // folder named Modules deeper down is included.
                    if (String.Compare(iSubfolder, szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\PATCH") + "\\Modules", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        nReturnTotalValue = GetPatchNecessaryNodeAndSize(iSubfolder, RecursiveLevel, ref BurnDataList);
                        // Example: PATCH holding a.txt of 10 bytes and a Tools folder with b of 20
                        // and Sub\c of 30 yields the nodes a.txt of 10 and Tools\ of 50, and
                        // returns 60.
                        nThisCount = nThisCount + nReturnTotalValue;

                        if (RecursiveLevel == 1)
                        {
                            szDestinationPath = ParseSourceFolderToDestination(iSubfolder,
                                                                               szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D"));
                            // A folder node: bIsFile is false, both paths end in a backslash, and
                            // its size is the subfolder's recursive total.
                            BurnDataList.Add(new BURN_DATA(false,
                                                            nReturnTotalValue,
                                                            iSubfolder + "\\",
                                                            szDestinationPath + ParseDirectoryName(iSubfolder) + "\\",
                                                            0,
                                                            0,
                                                            DISC_KIND_ENUM.TOOL_DISC,
                                                            0));
                        }
                    }
                }
                return nThisCount;
            }
            else
            {
                return 0;
            }
        }

        private bool GetPAPPathArray(ref ArrayList PAPFileArray, String PAPFolderPath, bool bAlririoHiddenPartition)
        {
            StartLog("BurnFactoryClass: GetPAPPathArray()");
            StartLog("PAPFileArray count = " + PAPFileArray.Count.ToString());
            StartLog("PAPFolderPath = " + PAPFolderPath);
            int nIndex = 0;

            // Appends matching PAP paths to the array it is given and then re-sorts the whole
            // array. It returns false only when the folder does not exist.
            if (Directory.Exists(PAPFolderPath) == true)
            {
                DirectoryInfo basepath = new DirectoryInfo(PAPFolderPath);
                FileInfo[] myfile = basepath.GetFiles();

                if (bAlririoHiddenPartition)
                {
                    String szLangID = "";

                    // The language ID comes from the PN key of RCD.DAT in the selected OS folder.
                    if (false == GetImageLangID(szHiddenDriverLetter + "\\" + CheckDualLoadAndGetFolder(BurningDualLoadInfo) + "RCD.DAT", ref szLangID))
                    {
                        szLangID = "";
                    }
                                        
                    // Without a language ID, every file in the folder is taken.
                    if (szLangID.Length != 0)
                    {
                        foreach (FileInfo Item in myfile)
                        {
                            // The language ID sits in characters 10 and 11 of the file name. Files
                            // carrying that ID, the neutral "00", or a PXP prefix are kept. Names
                            // too short to hold the ID are skipped.
                            if (Item.Name.Length >= 12)
                            {
                                //Only collect the PAP that FileName for Language.
                                if (0 == string.Compare(Item.Name, 10, szLangID, 0, 2, StringComparison.OrdinalIgnoreCase) ||
                                    0 == string.Compare(Item.Name, 10, "00", 0, 2, StringComparison.OrdinalIgnoreCase) ||
                                    string.Compare(Item.Name.Substring(0, 3), "PXP", true) == 0)
                                {
                                    PAPFileArray.Add(Item.FullName);
                                    nIndex++;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (FileInfo Item in myfile)
                        {
                            PAPFileArray.Add(Item.FullName);
                            nIndex++;
                        }
                    }
                }
                else
                {
                    // A PreloadPN folder read with the flag false keeps only files whose names
                    // start with PXP. The folder test ignores case because it works on an
                    // upper-case copy.
                    if (0 <= PAPFolderPath.ToUpper(new System.Globalization.CultureInfo("en-US", false)).IndexOf(@"PRELOADPN\PAP"))
                    {
                        // Only collect the PXP files
                        foreach (FileInfo Item in myfile)
                        {
                            if (Item.FullName.Length >= 12)
                            {
                                if (string.Compare(Item.Name.Substring(0, 3), "PXP", true) == 0)
                                {
                                    PAPFileArray.Add(Item.FullName);
                                    nIndex++;
                                }
                            }
                        }
                    }
                    else 
                    {
                        // Any other folder contributes all of its files.
                        foreach (FileInfo Item in myfile)
                        {
                            PAPFileArray.Add(Item.FullName);
                            nIndex++;
                        }
                    }
                }

                // Sorts the combined PAP list with SortPAPDataList, so modules are listed in a
                // fixed order no matter what order the directory returns.
                List<string> aListForSort = new List<string>();
                SortPAPDataList SortComparasion = new SortPAPDataList();
                foreach (string item in PAPFileArray)
                {
                    aListForSort.Add(item);
                }
                aListForSort.Sort(SortComparasion);
                PAPFileArray.Clear();
                foreach (string item in aListForSort)
                {
                    PAPFileArray.Add(item);
                }
                return true;
            }
            else
            {
                return false;
            }

        }

        private bool GetImageLangID(String szPath, ref String szLangID)
        {
            String szTempPN = "";
            StringBuilder inBuf = new StringBuilder(128);
            // Reads key PN in section MAIN of the given INI file. A missing key, or a PN shorter
            // than 12 characters, returns false and leaves szLangID untouched.
            eRyImport.GetPrivateProfileString("MAIN", "PN", "", inBuf, (UInt32)inBuf.Capacity, szPath);

            if (inBuf.Length != 0)
            {
                szTempPN = inBuf.ToString();

                // The language ID is the two characters at offset 10 of PN. For example, a PN of
                // length 12 or more yields PN[10..11].
                if (szTempPN.Length >= 12)
                {
                    // Example: a PN of "ABCDEFGHIJKLM" gives "KL".
                    szTempPN = szTempPN.Remove(0, 10);
                    szTempPN = szTempPN.Substring(0, 2);
                    szLangID = szTempPN;
                    return true;
                }
            }
            return false;
        }

        private Int64 GetPatchModuleNodeAndSize(ArrayList PAPFileArray, ref List<BURN_DATA> BurnDataList, ref bool bPatchDiscExist)
        {
            StartLog("BurnFactoryClass: GetPatchModuleNodeAndSize()");
            StartLog("PAPFileArray count = " + PAPFileArray.Count.ToString());
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            // Reads the Module List section of each PAP file in order and turns every accepted
            // entry into burn nodes. A PreloadPN entry becomes one file node per matching file in
            // its folder; a Preload entry becomes one folder node. It returns the total size added
            // and sets bPatchDiscExist when any node is added.
            String szKeyString;
            String szReturnString;
            String szReturnFileName = "";
            int nIndex;
            StringBuilder inBuf = new StringBuilder(255);
            long iThisPathSizeTotal;
            long iAllPathSizeTotal;
            BaseFunctionClass cBaseFunc = new BaseFunctionClass();

            iAllPathSizeTotal = 0;

            szReturnString = "None";

            for (nIndex = 0; nIndex < PAPFileArray.Count; nIndex++)
            {
                szKeyString = PAPFileArray[nIndex].ToString();

                // Module entries are read as keys 001, 002, … in order, until the first missing
                // key returns "None". A gap in the numbering therefore ends that PAP.
                int nModuleListNum = 1;
                while (true)
                {
                    // Key names are three-digit and zero-padded: 1 gives "001" and 12 gives "012".
                    String szModuleID = String.Format("{0:D3}", nModuleListNum);

                    eRyImport.GetPrivateProfileString("Module List", szModuleID, "None", inBuf, 255, szKeyString);
                    szReturnString = inBuf.ToString();

                    if (String.Compare(szReturnString, "None") == 0)
                    {
                        break;  // reach the end of this PAP file
                    }

                    // An entry that ParsePAPModulePath rejects is skipped, and the next key is
                    // still read.
                    if (ParsePAPModulePath(ref szReturnString, ref szReturnFileName))
                    {
                        // "PRELOAD\PAP" is not contained in "PRELOADPN\PAP", so each PAP file
                        // takes at most one of the two branches.
                        if (szKeyString.ToUpper(new System.Globalization.CultureInfo("en-US", false)).IndexOf(@"PRELOADPN\PAP") >=0)
                        {
                            // Each PreloadPN module entry gets one GUID shared by all its files,
                            // so packing keeps them on the same disc.
                            Guid newGUID = System.Guid.NewGuid();
                            //Retrieve patch file list - 1.PAP required file in upper path.
                            if (Directory.Exists(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + szReturnString) == false)
                            {
                                StronglyLog("Directory does not exist. " + szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + szReturnString);
                            }
                            else
                            {
                                DirectoryInfo basepath = new DirectoryInfo(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + szReturnString);
                                FileInfo[] myfile = basepath.GetFiles();

                                foreach (FileInfo Item in myfile)
                                {
                                    // Files are matched when their name contains the module's file
                                    // name, ignoring case. Empty files are skipped.
                                    if (0 <= Item.Name.ToLower(new System.Globalization.CultureInfo("en-US", false)).IndexOf(szReturnFileName.ToLower(new System.Globalization.CultureInfo("en-US", false))))
                                    {
                                        // Example: the entry "snd;Drivers\Audio" takes the files
                                        // in D2D\Drivers\Audio whose names contain "snd", each
                                        // with the destination "\Drivers\Audio\". An empty module
                                        // file name matches every file in the folder.
                                        String szFileName = Item.Name;
                                        long iFileSizeTotal;

                                        iFileSizeTotal = cBaseFunc.GetFileSize(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + szReturnString + "\\" + szFileName);
                                        if (iFileSizeTotal > 0)
                                        {
                                            iAllPathSizeTotal = iAllPathSizeTotal + iFileSizeTotal;
                                            bPatchDiscExist = true;
                                            BurnDataList.Add(new BURN_DATA(true,
                                                                            iFileSizeTotal,
                                                                            szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + szReturnString + "\\" + szFileName,
                                                                            szReturnString + "\\",
                                                                            0,
                                                                            0,
                                                                            DISC_KIND_ENUM.PATCH_DISC,
                                                                            0,
                                                                            newGUID));
                                        }
                                    }
                                }
                            }
                        }
                        else // default create (PreLoad\Pap)
                        {
                            //Retrieve patch file list - 2.PAP required file in hidden partition path.
                            if (szKeyString.ToUpper(new System.Globalization.CultureInfo("en-US", false)).IndexOf(@"PRELOAD\PAP") >= 0)
                            {
                                // Preload\PAP entries become one folder node per module, with the
                                // recursive size taken from GetFolderSize.
                                long iThisPathSizeTotalNode;

                                iThisPathSizeTotal = 0;

                                // A size of 0 is taken as a missing folder, so an empty module
                                // folder is also skipped.
                                iThisPathSizeTotal = cBaseFunc.GetFolderSize(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + szReturnString); 

                                if (iThisPathSizeTotal == 0)
                                {
                                    StronglyLog("Directory does not exist.  " + szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + szReturnString);
                                }
                                else
                                {
                                    iAllPathSizeTotal = iAllPathSizeTotal + iThisPathSizeTotal;
                                    iThisPathSizeTotalNode = iThisPathSizeTotal;

                                    // The destination is the parsed parent destination plus the
                                    // module folder's last name and a trailing backslash.
                                    String szDestinationPath = ParseSourceFolderToDestination(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + szReturnString,
                                        szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D"));

                                    bPatchDiscExist = true;
                                    BurnDataList.Add(new BURN_DATA(false,
                                                    iThisPathSizeTotalNode,
                                                    szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D") + szReturnString + "\\",
                                                    szDestinationPath + ParseDirectoryName(szReturnString) + "\\",
                                                    0,
                                                    0,
                                                    DISC_KIND_ENUM.PATCH_DISC,
                                                    0));
                                }
                            }
                        }
                    }
                    nModuleListNum = nModuleListNum + 1;
                }  // inner while loop
            } // for loop
            // The total of the module nodes added across all PAP files. Module files and module
            // folders of size 0 add nothing.
            return iAllPathSizeTotal;
        }
        /// <summary>
        /// Entries have the form "name;path[;rest]". The name is kept only when the PreloadPN PAP
        /// folder exists. The path gets a leading backslash and everything after a second ';' is
        /// dropped. It returns false when there is no ';'.
        /// </summary>
        private bool ParsePAPModulePath(ref String szReturnString, ref String szFileName)
        {
            StartLog("BurnFactoryClass: ParsePAPModulePath()");
            StartLog("szReturnString = " + szReturnString);

            int nIndex;
            nIndex = 0;
            nIndex = szReturnString.IndexOf(";");

            if (nIndex == -1)
            {
                return false;
            }

            if (Directory.Exists(szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D\\Patch\\Tools\\PreloadPN\\PAP"))) 
            {
                // The name part is kept only when PreloadPN\PAP exists; otherwise szFileName keeps
                // the value it came in with.
                szFileName = szReturnString.Substring(0, nIndex);
            }

            // Example: "snd;Drivers\Audio;x" gives the path "\Drivers\Audio" and, when
            // PreloadPN\PAP is present, the name "snd".
            szReturnString = szReturnString.Substring(nIndex + 1);

            nIndex = szReturnString.IndexOf("\\");

            // A path with no backslash at all also gets one, because IndexOf then returns -1.
            if (nIndex != 0)
            {
                szReturnString = "\\" + szReturnString;
            }

            nIndex = szReturnString.IndexOf(";");

            if (nIndex != -1)
            {
                szReturnString = szReturnString.Remove(nIndex);
            }

            return true;
        }
        private long GetPatchCDdat(ref List<BURN_DATA> BurnDataList, String PatchCDdatPath)
        {
            StartLog("BurnFactoryClass: GetPatchCDdat()");
            StartLog("BurnDataList count = " + BurnDataList.Count.ToString());
            StartLog("PatchCDdatPath = " + PatchCDdatPath);
            // A missing file adds no node and returns 0. An exception while reading the file's
            // information also returns 0.
            if (File.Exists(PatchCDdatPath))
            {
                long lPatchCDdatSize = 0;
                try
                {
                    FileInfo fileInfo = new FileInfo(PatchCDdatPath);

                    String szDestinationPath = ParseSourceFileToDestination(fileInfo.FullName,
                        szHiddenDriverLetter + "\\" + CheckDualLoadAndRevisePath(BurningDualLoadInfo, "D2D"),
                                                                            fileInfo.Name);
                    BurnDataList.Add(new BURN_DATA(true,
                                                        fileInfo.Length,
                                                        fileInfo.FullName,
                                                        szDestinationPath,
                                                        0,
                                                        0,
                                                        DISC_KIND_ENUM.TOOL_DISC,
                                                        0));

                    lPatchCDdatSize = fileInfo.Length;
                }
                catch
                {
                    return lPatchCDdatSize;
                }
                    
                    return lPatchCDdatSize;
            }
            return 0;
        }
        /// <summary>
        /// Returns the last path component. A path ending in a backslash gives an empty string.
        /// </summary>
        private String ParseDirectoryName(String szDirectoryPath)
        {
            if (szDirectoryPath.IndexOf("\\") == -1)
            {
                return szDirectoryPath;
            }
            String returnString = szDirectoryPath;

            int nIndex = 0; 
            while (true)
            {
                nIndex = returnString.IndexOf("\\");

                if (nIndex == -1)
                {
                    break;
                }
                // Example: "X:\D2D\Drivers" gives "Drivers", and "Drivers" is returned as it is.
                returnString = returnString.Remove(0, nIndex + 1);                
            }
            return returnString;
        }

        private String CheckDualLoadAndGetFolder(DUAL_LOAD_INFO DualLoadInfoCls)
        {
            // The result is used as a prefix after the drive root. It is empty for the default OS,
            // or the second OS folder name plus a backslash, giving paths such as X:\OS2\RCD.DAT.
            String szResultPath = "";

            if (DualLoadInfoCls.bIsDualLoadSystem)
            {
                if (DualLoadInfoCls.nSelectedBurningOS == 2)
                {
                    return szResultPath = DualLoadInfoCls.szSecondOSFolderName + "\\";
                }
                else
                {
                    return szResultPath;
                }
            }
            else
            {
                return szResultPath;
            }
        }

        /// <summary>
        /// Only when the second OS of a dual-load system is selected does a leading "D2D" or "D2D\"
        /// get replaced by the second OS folder name. Any other path is returned unchanged.
        /// </summary>
        private String CheckDualLoadAndRevisePath(DUAL_LOAD_INFO DualLoadInfoCls, String szPath)
        {
            // Example with a second OS folder named OS2: "D2D" becomes "OS2" and "D2D\PATCH"
            // becomes "OS2\PATCH". "Tools" and "d2d\PATCH" stay unchanged, because the match is
            // case-sensitive.
            String szResultPath = "";

            if (DualLoadInfoCls.bIsDualLoadSystem)
            {
                if (DualLoadInfoCls.nSelectedBurningOS == 2)
                {
                    szResultPath = szPath;

                    if (szResultPath.Length == 3)
                    {
                        if (szResultPath.IndexOf("D2D", 0, 3) != -1)
                        {
                            szResultPath = szResultPath.Remove(0, 3);
                            szResultPath = DualLoadInfoCls.szSecondOSFolderName + szResultPath;
                            return szResultPath;
                        }
                        else
                        {
                            return szPath;
                        }
                    }
                    else if (szResultPath.Length < 3)
                    {
                        return szPath;
                    }

                    if (szResultPath.IndexOf("D2D\\", 0, 4) != -1)
                    {
                        szResultPath = szResultPath.Remove(0, 3);
                        szResultPath = DualLoadInfoCls.szSecondOSFolderName + szResultPath;
                        return szResultPath;
                    }
                    else
                    {
                        return szPath;
                    }                    
                }
                else
                {
                    return szPath;
                }
            }
            else
            {
                return szPath;
            }
        }
        //------------------------------------------------------------
        //End Private Function
        //------------------------------------------------------------
        #endregion        
    }
}
