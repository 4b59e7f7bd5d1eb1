/*
 * Holds the compile-time values shared across the kernel: burn capacities in bytes, absolute and
 * relative paths, file and folder names, registry key paths and value names, section and key names
 * for the kernel's data files, message tokens, and status and error codes. Nothing here runs;
 * other code reads these values. BaseFunctionClass shows how some of them are used.
 * InitInstallPath opens REG_PATH_ERECOVERY under HKEY_LOCAL_MACHINE, reads REG_ITEM_INSTALLPATH,
 * and falls back to a brand default path. IsNewAppFolderExist and IsWindowVistaorNewer test
 * against the path and version values. Because every member is const, its value is copied into
 * each calling assembly at compile time, so changing one needs those callers rebuilt.
 */
namespace eRecoveryKernel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// this class store the constants that kernel use.
    /// </summary>
    public class eRyConstants
    {
        #region "Member"

        //burn sizes
        public const double BURN_DISC_PERCENT = 0.9;
        /// <summary>
        /// CD minus image size is 694,763,520 - 31,500,903 = 663,262,617
        /// </summary>
        public const Int64 BURN_CD_SIZE = 663262617;
        /// <summary>
        /// DVD minus image size is 4,501,089,350 - 264,501,523 = 4,236,587,827
        /// </summary>
        public const Int64 BURN_DVD_SIZE = 4236587827;
        /// <summary>
        /// DVD+R minus image size is 4,494,837,215 - 264,501,523 = 4,230,335,692
        /// </summary>
        public const Int64 BURN_DVD_PLUS_R_SIZE = 4230335692;
        /// <summary>
        /// DL-DVD burn size.
        /// </summary>
        public const Int64 BURN_DLDVD_SIZE = 8870952960;
        /// <summary>
        /// HD-DVD burn size.
        /// </summary>
        public const Int64 BURN_HDDVD_SIZE = 9437184000;
        /// <summary>
        /// blue-ray burn size.
        /// </summary>
        public const Int64 BURN_BLUERAY_SIZE = 23592960000;

        public const Int64 DEFAULT_UBK_SIZE = 160;

        /// <summary>
        /// Any code that finds the running instance by this name must use exactly the same string.
        /// Because it is const, each caller keeps the value it was built with.
        /// </summary>
        public const string SINGLE_INSTANCE_MUTEX_NAME = "49C0D794-8E42-4e24-9415-A506CEA9A50A";

        public const string HIDDEN_PARTITION_DISK_LABEL = "PQSERVICE";

        //eRecovery
        public const string ERECOVERY_UI_CAPTION = "Alririo eRecovery Management";
        /// <summary>
        /// When the InstallPath value is missing, InitInstallPath picks one of these four defaults
        /// by brand and passes it through ReplaceSystemDriveLetter. That call overwrites only the
        /// first character with the first character of Environment.SystemDirectory. For example,
        /// with a system directory of D:\Windows this becomes "D:\program Files\...". So each
        /// default must begin with its drive letter. A brand that matches none of the four branches
        /// leaves the caller's string unchanged.
        /// </summary>
        public const string PATH_DEFAULT_INSTALL = @"C:\program Files\Alririo\Alririo eRecovery Management";
        /// <summary>
        /// InitInstallPath uses this default for PELRAVO, the next one for GATEWAY and the last for
        /// CALMELIXBELL. Each goes through the same single-character drive rewrite.
        /// </summary>
        public const string PATH_DEFAULT_INSTALL_E = @"C:\program Files\pelraVo\pelraVo Recovery Management";
        public const string PATH_DEFAULT_INSTALL_G = @"C:\program Files\Gateway\Gateway Recovery Management";
        public const string PATH_DEFAULT_INSTALL_P = @"C:\program Files\Calmelix Bell\Calmelix Bell Recovery Management";

        /// <summary>
        /// Each old Alririo path has a new OEM counterpart. IsNewAppFolderExist tests the OEM
        /// AutoRun path.
        /// </summary>
        public const string PATH_APP_DISC = @"C:\ALRIRIO\Preload\AutoRun";
        /// <summary>
        /// IsNewAppFolderExist rewrites the leading C to the system drive and returns true only
        /// when that directory exists. With the system on E:, it tests E:\OEM\Preload\AutoRun.
        /// </summary>
        public const string PATH_APP_DISC_NEW = @"C:\OEM\Preload\AutoRun";

        /// <summary>
        /// The .ini paths come as an old and new pair, like the folder paths above. Each new form
        /// swaps the ALRIRIO segment for OEM and keeps the rest of the path.
        /// </summary>
        public const string PATH_APP_DISC_INI = @"C:\ALRIRIO\Preload\AutoRun.ini";
        public const string PATH_APP_DISC_INI_NEW = @"C:\OEM\Preload\AutoRun.ini";

        /// <summary>
        /// Like the other absolute paths here, these start with a drive letter. That is the one
        /// character ReplaceSystemDriveLetter replaces if a path is passed through it. The rest of
        /// the path, including its case, is kept.
        /// </summary>
        public const string PATH_HIDDEN_PARTITION_FOLDER = @"C:\Alririo\Preload\Alririo\Recovery\HPartition";
        public const string PATH_HIDDEN_PARTITION_FOLDER_NEW = @"C:\OEM\Preload\OEM\Recovery\HPartition";

        /// <summary>
        /// The new store path differs from the old one in two segments, not one. Both the preload
        /// folder and the folder beneath it become OEM.
        /// </summary>
        public const string PATH_ERECOVERY_FILE_STORE = @"C:\Alririo\Preload\Alririo\Recovery";
        public const string PATH_ERECOVERY_FILE_STORE_NEW = @"C:\OEM\Preload\OEM\Recovery";

        /// <summary>
        /// These are bare file names with no folder. They only become usable paths once joined with
        /// a folder.
        /// </summary>
        public const string FILE_ERY_INFO = "eRyInfo.dat";
        public const string FILE_RESTOREDAT = "Restore.dat";
        public const string FILE_TEST_LOG = "eRyTestLog.dat";

        public const string FILE_ACERBOOT_ISO = "AlririoBoot.iso";
        public const string FILE_RCDDAT = "RCD.DAT";
        public const string FILE_ACERBOOTISO_SOURCE_BOOTMGR = "BOOTMGR";
        public const string FILE_PATCHCDDAT = "SystemCD.dat";

        public const string FILE_NAME_UBK = "erUBK30";

        /// <summary>
        /// for build currentbackup
        /// </summary>
        public const string FILE_NAME_CURRENT_SYSTEM_UBK = "erSysUBK30";

        /// <summary>
        /// These are the names Windows itself gives to its paging file, its hibernation file and
        /// its recycle bin folders. The three recycle names differ across Windows versions and file
        /// systems, so each form is kept.
        /// </summary>
        public const string FILE_NAME_PAGEFILESYS = "pagefile.sys";
        public const string FILE_NAME_HIBERFILSYS = "hiberfil.sys";
        public const string FILE_NAME_RECYCLEBIN = "$Recycle.Bin";
        public const string FILE_NAME_RECYCLE = "RECYCLER";
        public const string FILE_NAME_RECYCLED = "Recycled";

        public const string FILE_NAME_CHECKFILES = "CheckFiles.exe";
        public const string FILE_NAME_TASKSCHEDILER = "ConfigTskSchler.exe";

        public const string SUB_FILE_NAME_IMAGE = "SWM";
        
        //add for cct item, kerneu need to recognize.
        public const string FILE_NAME_NOTIFICATION_LAUNCER = @"NotificationLauncher";

        /// <summary>
        /// app folder name.
        /// </summary>
        public const string FOLDER_NAME_APP = "APP";
        /// <summary>
        /// drv folder name.
        /// </summary>
        public const string FOLDER_NAME_DRV = "DRV";
        
        /// <summary>
        /// The folder and file names from here on are relative, with no drive or leading separator.
        /// They are joined under a disc or folder root by the caller.
        /// </summary>
        public const string FOLDER_NAME_AUTORUNX = "AutorunX";
        public const string FILE_NAME_AUTORUNINF = "Autorun.inf";
        public const string FILE_PATH_ETFSBOOT = "BOOT\\etfsboot.com";
        public const string FOLDER_NAME_D2D = "D2D";
        public const string FOLDER_NAME_IMAGES = "IMAGES";
        /// <summary>
        /// A const built from other consts is evaluated at compile time. Here it gives
        /// "D2D\IMAGES", so renaming FOLDER_NAME_D2D or FOLDER_NAME_IMAGES changes it too.
        /// </summary>
        public const string FOLDER_FD_PATH_IMAGE = FOLDER_NAME_D2D + "\\" + FOLDER_NAME_IMAGES;

        /// <summary>
        /// This evaluates to "D2D\PATCH".
        /// </summary>
        public const string FOLDER_PATH_PATCH = FOLDER_NAME_D2D + "\\" + "PATCH";
        
        public const string FOLDER_NAME_SYSTEMVOLUMEINFO = "System Volume Information";

        /// <summary>
        /// BOOT folder in AlririoBoot.
        /// </summary>
        public const string FOLDER_ACERBOOTISO_SOURCE_BOOT = "BOOT";
        /// <summary>
        /// EFI folder in AlririoBoot.
        /// </summary>
        public const string FOLDER_ACERBOOTISO_SOURCE_EFI = "EFI";
        /// <summary>
        /// SOURCES folder in AlririoBoot.
        /// </summary>
        public const string FOLDER_ACERBOOTISO_SOURCE_SOURCES = "SOURCES";

        public const string FOLDER_NAME_PATCH_MODULE = "Modules";

        /// <summary>
        /// The two PAP folders differ only in the PreloadPN versus Preload segment. Both sit under
        /// D2D\Patch\Tools.
        /// </summary>
        public const string FOLDER_PATH_PATCH_PAP = "D2D\\Patch\\Tools\\PreloadPN\\PAP";
        public const string FOLDER_PATH_PATCH_PAP_TORLATO = "D2D\\Patch\\Tools\\Preload\\PAP";
        /// <summary>
        /// Both UBK folders are relative paths under the erData folder named by FOLDER_UBK_PATH.
        /// </summary>
        public const string FOLDER_UBK_PATH_IMAGE = "erData\\erUBK_Folder";

        /// <summary>
        /// for build currentbackup
        /// </summary>
        public const string FOLDER_CURRENT_SYSTEM_BACKUP_PATH = "erData\\erUBK_SysFolder";

        /// <summary>
        /// for build BurnLayOut
        /// </summary>
        public const string FOLDER_CURRENT_SYSTEM_BURN_PATH = "\\erData\\erUBK_Folder\\IMAGES";

        public const string FOLDER_UBK_PATH = "erData";
        /// <summary>
        /// These two names hold the same value. Changing one without the other makes them diverge.
        /// </summary>
        public const string FOLDER_BOOTISO_PATH = "AlririoBoot";
        public const string FOLDER_ACERBOOT = "AlririoBoot";
        /// <summary>
        /// This path has no leading backslash, while FOLDER_CURRENT_SYSTEM_BURN_PATH above has one.
        /// With Path.Combine, a second part that starts with a backslash is treated as rooted, and
        /// the first part is dropped.
        /// </summary>
        public const string FILE_PATH_RECOVERYPM = "D2D\\Patch\\Tools\\RecoverPM.exe";
        /// <summary>
        /// This is the same old and new pair pattern as PATH_APP_DISC_INI. Note that it points at
        /// Autorun.ini in the Preload folder, not in its AutoRun subfolder.
        /// </summary>
        public const string FILE_AUTORUN_INI_PATH = "C:\\Alririo\\Preload\\Autorun.ini";
        public const string FILE_AUTORUN_INI_PATH_NEW = "C:\\OEM\\Preload\\Autorun.ini";
        
        /// <summary>
        /// PAP informatino.
        /// </summary>
        public const string PAP_APPNAME = "Module List";
        public const string PAP_KEY_NOT_EXIST = "None";

        // Message Struct Between Engine And Wizard
        public const string MESSAGE_STRUCT_ELEMENT_TOKEN = "_&E!_";
        /// <summary>
        /// Messages between engine and wizard travel as one string through SendMessageString and
        /// ReceiveMessageString. If such a string is split on these two tokens, any value that
        /// itself contains a token would be cut apart.
        /// </summary>
        public const string MESSAGE_STRUCT_TOKEN = "_&S#_";

        /// <summary>
        /// Boolean fields inside those message strings are carried as the text "1" or "0", not as a
        /// bool.
        /// </summary>
        public const string MESSAGE_STRING_TRUE = "1";
        public const string MESSAGE_STRING_FALSE = "0";

        /// <summary>
        /// The disc kinds are single bits, so they can be combined with OR and tested with AND. For
        /// example, 0x01 | 0x02 gives 0x03 for a tool and image disc, and 0x03 &amp; 0x04 is 0, so
        /// that disc is not a patch disc. The value 0x00 means no bit is set.
        /// </summary>
        public const int DISCKIND_UNKNOWN = 0x00;
        public const int DISCKIND_TOOL_DISC = 0x01;
        public const int DISCKIND_IMAGE_DISC = 0x02;
        public const int DISCKIND_PATCH_DISC = 0x04;


        public const string FILE_NAME_BACKUP_MACHINE = "BackupMachine.exe";

        #region "Registry"
        /// <summary>
        /// Registry key names are not case-sensitive, so the "Software" here and the "SOFTWARE"
        /// below open the same root.
        /// </summary>
        public const string REG_PATH_ETF_FRAMEWORK = @"Software\OEM\Recovery Management\Framework";
        /// <summary>
        /// These keys sit under REG_PATH_ERECOVERY, which InitInstallPath opens read-only.
        /// REG_DUAL_LOAD is in turn a subkey of REG_HIDDEN_CHECKER.
        /// </summary>
        public const string REG_PATH_BACKUP_MACHINE = @"SOFTWARE\OEM\Recovery Management\eRecovery\BackupMachine";
        public const string REG_PATH_ERECOVERY_MAIN = @"SOFTWARE\OEM\Recovery Management\eRecovery\Main";
        public const string REG_HIDDEN_CHECKER       = @"SOFTWARE\OEM\Recovery Management\eRecovery\HiddenChecker";
        public const string REG_DUAL_LOAD = @"SOFTWARE\OEM\Recovery Management\eRecovery\HiddenChecker\DualLoad";
        public const string REG_PATH_ERECOVERY      = @"SOFTWARE\OEM\Recovery Management\eRecovery";
        /// <summary>
        /// Log functions.
        /// </summary>
        public const string REG_PATH_LOG_KERNEL = @"Software\OEM\Recovery Management\Log\eRecovery";

        /// <summary>
        /// These two are standard Windows keys. The Run key lists programs started at user logon,
        /// and Setup\State records the Windows image state.
        /// </summary>
        public const string REG_WIN_IMAGE_STATE = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Setup\State";
        public const string REG_PATH_WIN_AUTORUN = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        //A-RtoRecovery
        public const string REG_PATH_THIRD_PARTY_ACTION = @"SOFTWARE\OEM\D2DAction";

        public const string REG_ITEM_LOG_KERNEL = "Kernel";

        /// <summary>
        /// InitInstallPath returns false only when the REG_PATH_ERECOVERY key cannot be opened.
        /// When the key exists but this value is absent, it still returns true, with the brand
        /// default in place.
        /// </summary>
        public const string REG_ITEM_INSTALLPATH = "InstallPath";
        public const string REG_ITEM_VERIFY = "Verify";
        public const string REG_ITEM_BURN_WARNING = "BurnWarning";

        public const string REG_KEY_NAME_BRAND = "Brand";

        /// <summary>
        /// this is CCT response registry, if you close the notification Center on OOBE, you should write this response to kernel.
        /// </summary>
        public const string REG_KEY_NAME_NOTIFICATION_LAUNCHER = "NotificationCenterLauncher";

        //add for duel load recovery.
        public const string REG_KEY_NAME_DUAL_LOAD_ISDUALLOAD = "IsDualLoad";
        /// <summary>
        /// These are value names, paired with REG_KEY_NAME_DUAL_LOAD_ISDUALLOAD above.
        /// </summary>
        public const string REG_KEY_NAME_DUAL_LOAD_FIRSTOS = "FirstOS";
        public const string REG_KEY_NAME_DUAL_LOAD_SECONDOS = "SecondOS";

        //registry key name of UI flash finish caculate total disc number.
        public const string REG_KEY_NAME_FINISH_CALCULATE_DISC = "DiscCalculateFinish";

        #endregion

        #region "Name"

        /// <summary>
        /// for build curretuBK
        /// </summary>
        public const string NAME_CURRENT_SYSTEM_BACKUP = "Current System Backup";
        #endregion

        #region "BackupMachine"
        public const string REG_BACKUP_IN_DW_FUNCTION_ID                = "FunctionID";
        public const string REG_BACKUP_IN_DW_TYPE                       = "Type";
        public const string REG_BACKUP_IN_SZ_IMAGE_PATH                 = "ImagePath";
        public const string REG_BACKUP_IN_SZ_IMAGE_NAME                 = "ImageName";
        public const string REG_BACKUP_IN_SZ_BACKUP_POINT_NAME          = "BackupPointName";
        public const string REG_BACKUP_IN_DW_TARGET_DISK                = "TargetDisk";
        public const string REG_BACKUP_IN_DW_TARGET_PARTITION           = "TargetPartition";
        public const string REG_BACKUP_IN_DW_SPLIT_SIZE                 = "SplitSize";

        public const string REG_BACKUP_OUT_DW_CALLBACK_REMAIN_TIME      = "CallBackRemainTime";
        public const string REG_BACKUP_OUT_DW_CALLBACK_ELAPSED_TIME     = "CallBackElapsedTime";
        public const string REG_BACKUP_OUT_DW_CALLBACK_PROGRESS         = "CallBackProgress";
        public const string REG_BACKUP_OUT_DW_RETURN_CODE               = "ReturnCode";
        public const string REG_BACKUP_OUT_DW_LAST_BACKUP_TIME          = "LastBackupTime";

        public const string REG_BACKUP_IN_SZ_RENAME_POINT_NAME          = "RenamePointName";
        public const string REG_BACKUP_IN_DW_RENAME_POINT_INDEX         = "RenamePointIndex";

        public const string REG_BACKUP_IN_DW_DELETE_POINT_INDEX         = "DeletePointIndex";

        public const string REG_BACKUP_OUT_DW_CALLBACK_DELETE_STATUS    = "CallBackDeleteStatus";

        public const string REG_BACKUP_OUT_DW_NAME                      = "Name";
        public const string REG_BACKUP_OUT_DW_TIME                      = "Time";
        public const string REG_BACKUP_OUT_DW_SIZE                      = "Size";


        /// <summary>
        /// for build full backup setting
        /// </summary>
        public const int REG_VALUE_FULL_BACKUP = 1;
        /// <summary>
        /// The full and incremental settings must stay distinct integers, since a single stored
        /// value picks between them.
        /// </summary>
        public const int REG_VALUE_INCREMENTAL_BACKUP = 2;
        #endregion

        #region "Common"
        public const string DISC_LABEL_FAC = "Recovery";
        public const string DISC_LABEL_UBK = "MyBackup";
        public const string DISC_LABEL_APP = "AppDrv";
        #endregion

        #region "Restore.dat Format"
        public const string RESTOREDAT_KEY_ERECOVERY = "eRecovery";
        public const string RESTOREDAT_KEY_ACTION = "Action";
        public const string RESTOREDAT_KEY_DISCTYPE = "DiscType";
        public const string RESTOREDAT_KEY_TOTALDISC = "TotalDisc";
        public const string RESTOREDAT_KEY_DISCKIND = "DiscKind";
        public const string RESTOREDAT_KEY_TOOLDISC = "ToolDisc";
        public const string RESTOREDAT_KEY_IMAGEDISC = "ImageDisc";
        public const string RESTOREDAT_KEY_PATCHDISC = "PatchDisc";

        public const string RESTOREDAT_STRING_SOURCE = "Source";
        public const string RESTOREDAT_STRING_GUID = "Guid";
        public const string RESTOREDAT_STRING_SELECTEDOS = "SelectedOS";
        public const string RESTOREDAT_STRING_DIRECTRESTORE = "DirectRestore";
        public const string RESTOREDAT_STRING_ISUSER = "IsUser";
        public const string RESTOREDAT_STRING_DISCNUMBER = "DiscNumber";
        public const string RESTOREDAT_STRING_DISCKIND = "DiscKind";
        public const string RESTOREDAT_STRING_TOOLDISCEND = "ToolDiscEnd";
        public const string RESTOREDAT_STRING_IMAGEDISCEND = "ImageDiscEnd";
        public const string RESTOREDAT_STRING_TOTALIMGCOUNT = "TotalImgCount";
        public const string RESTOREDAT_STRING_CURRENTDISCIMGCOUNT = "CurrentDiscImgCount";
        public const string RESTOREDAT_STRING_PATCHDISCEND = "PatchDiscEnd";
        public const string RESTOREDAT_STRING_EXIST = "Exist";

        public const string RESTOREDAT_KEY_STRING_FD_INFO = "FD_Info";
        public const string RESTOREDAT_KEY_STRING_PR_INFO = "PR_Info";
        public const string RESTOREDAT_KEY_STRING_UBK_INFO = "UBK_Info";
        public const string RESTOREDAT_KEY_STRING_NO_USE = "No_Use";

        /// <summary>
        /// this constants for XP single platform to ry use 2010_0831.
        /// </summary>
        public const string RESTOREDAT_KEY_STRING_YES = "Yes";
        public const string RESTOREDAT_KEY_STRING_NO = "No";

        /// <summary>
        /// Like the message flags, the Restore.dat flags below are the strings "0" and "1", so they
        /// are compared as text.
        /// </summary>
        public const string RESTOREDAT_KEY_STRING_ISUSER_FALSE = "0";
        public const string RESTOREDAT_KEY_STRING_ISUSER_TRUE = "1";

        public const string RESTOREDAT_KEY_STRING_DISC_END_FALSE = "0";
        public const string RESTOREDAT_KEY_STRING_DISC_END_TRUE = "1";

        public const string RESTOREDAT_KEY_STRING_PATCH_DISC_EXIST_FALSE = "0";
        public const string RESTOREDAT_KEY_STRING_PATHC_DISC_EXIST_TRUE = "1";

        public const string RESTOREDAT_KEY_VALUE_NO_USE = "1024";

        /// <summary>
        /// SelectedOS is stored as text, "1" for the first OS and "2" for the second.
        /// </summary>
        public const string RESTOREDAT_KEY_VALUE_SELECTED_FIRST_OS = "1";
        public const string RESTOREDAT_KEY_VALUE_SELECTED_SECOND_OS = "2";

        public const int BACKUP_MACHINE_RETURNCODE_INITIAL = 1024;
        #endregion

        #region "RCD.DAT Format"
        public const string RCDDAT_KEY_MAIN = "MAIN";
        public const string RCDDAT_STRING_PN = "PN";
        #endregion

        #region "eRyInfo.dat Format"
        //disc node
        public const string FD_DISC_TOOL_CD_APPNAME = "FD_CD_TOOL_NODE";
        /// <summary>
        /// The disc node names follow one pattern: a FD, UBK or APP prefix, then CD or DVD, then
        /// TOOL, IMAGE or PATCH where a kind applies. The patch names keep that order, as in
        /// FD_CD_PATCH_NODE.
        /// </summary>
        public const string UBK_DISC_TOOL_CD_APPNAME = "UBK_CD_TOOL_NODE";
        public const string FD_DISC_TOOL_DVD_APPNAME = "FD_DVD_TOOL_NODE";
        public const string UBK_DISC_TOOL_DVD_APPNAME = "UBK_DVD_TOOL_NODE";

        public const string FD_DISC_IMAGE_CD_APPNAME = "FD_CD_IMAGE_NODE";
        public const string UBK_DISC_IMAGE_CD_APPNAME = "UBK_CD_IMAGE_NODE";
        public const string FD_DISC_IMAGE_DVD_APPNAME = "FD_DVD_IMAGE_NODE";
        public const string UBK_DISC_IMAGE_DVD_APPNAME = "UBK_DVD_IMAGE_NODE";

        public const string FD_DISC_PATCH_CD_APPNAME      = "FD_CD_PATCH_NODE";
        public const string UBK_DISC_PATCH_CD_APPNAME     = "UBK_CD_PATCH_NODE";
        public const string FD_DISC_PATCH_DVD_APPNAME     = "FD_DVD_PATCH_NODE";
        public const string UBK_DISC_PATCH_DVD_APPNAME    = "UBK_DVD_PATCH_NODE";

        public const string FD_DISC_CD = "FD_CD_NODE";
        public const string UBK_DISC_CD = "UBK_CD_NODE";
        public const string FD_DISC_DVD = "FD_DVD_NODE";
        public const string UBK_DISC_DVD = "UBK_DVD_NODE";
        public const string APP_DISC_CD = "APP_CD_NODE";
        public const string APP_DISC_DVD = "APP_DVD_NODE";

        //eRecovery_Info node.
        public const string ERY_INFO_FD_APPNAME = "FD_Disc";
        /// <summary>
        /// These three section names are kept apart from the per-disc node names above. The keys
        /// from CD_NEED onward name values inside eRecovery_Info.
        /// </summary>
        public const string ERY_INFO_UBK_APPNAME = "UBK_Disc";
        public const string ERY_INFO_APP_APPNAME = "App_Disc";

        public const string CD_NEED = "CD_Need";
        public const string DVD_NEED = "DVD_Need";
        public const string CD_NEED_2OS = "CD_Need_2OS";
        public const string DVD_NEED_2OS = "DVD_Need_2OS";
        public const string ERY_INFO = "eRecovery_Info";
        public const string ACERBOOT_ISO_SIZE = "AlririoBootISOSize";
        public const string FACTORY_DEFAULT_SIZE = "FactoryDefaultSize";
        public const string FACTORY_DEFAULT_SIZE_2OS = "FactoryDefaultSize_2OS";
        public const string APPLICATION_SIZE = "ApplicationSize";

        public const string NODE_INFO_STRING_ISFILE = "IsFile";
        public const string NODE_INFO_STRING_SIZE = "Size";
        public const string NODE_INFO_STRING_SOURCE_PATH = "SourcePath";
        public const string NODE_INFO_STRING_DESTINATION_PATH = "DestinationPath";
        public const string NODE_INFO_STRING_TOTAL_DISC_NUMBER = "TotalDiscNumber";
        public const string NODE_INFO_STRING_DISC_TOTAL_SIZE = "DiscTotalSize";

        /// <summary>
        /// A destination of a single backslash stands for the root of the burned disc.
        /// </summary>
        public const string BURN_FILE_ROOT_DESTINATION = @"\";
        #endregion

        #region "Error function"
        public const string FD_DISC_ERROR_APPNAME = "Error";
        public const string FD_DISC_STRING_FILESIZE = "FileSize";

        /// <summary>
        /// Success is 0x0001, not zero, so a test against 0 will not detect it. The disc errors run
        /// in sequence from 0x1001 to 0x1005.
        /// </summary>
        public const int NO_ERROR                      = 0x0001;
        public const int DISC_ERROR_NOT_BLANK         = 0x1001;
        public const int DISC_ERROR_UNBURNABLE        = 0x1002;
        public const int DISC_ERROR_GET_DISC_MEDIA    = 0x1003;
        public const int DISC_ERROR_UNSUPPORT         = 0x1004;
        public const int DISC_ERROR_ODD_NOT_READY     = 0x1005;

        public const string STRING_ERROR_UNKNOWN = "Unknown";

        public const int BURN_CD_NOT_SUPPORT = 9999;
        #endregion

        #region "SendMessage and RecievedMessage return message"
        /// <summary>
        /// This message is use at "SendMessageString" and "ReceiveMessageString"
        /// you can see "BaseFunctionClass.cs" and "ErecoveryEngine.cs".
        /// </summary>
        public const int MSG_RESULT_SUCCESS = 1;
        /// <summary>
        /// SendMessageString returns the literal 1, which equals MSG_RESULT_SUCCESS, on every path
        /// that completes. It never returns this 0.
        /// </summary>
        public const int MSG_RESULT_FAIL = 0;
        #endregion

        //codes use to backup machine returnCode
        //if this issued, it means there is no available partitions to save backup data.
        public const int MSG_BAKCUP_NO_AVAILABLE_SIZE_PARTITION = 0x10001001;

        #region "Log function use constant value"
        /// <summary>
        /// this property use to tell log function this is log file name.
        /// </summary>
        public const string LOG_FILE_NAME = "eRecovery_Kernel";

        /// <summary>
        /// this property use to tell log funtion the log is enable or not.
        /// </summary>
        public const bool LOG_ENABLE = true;
        #endregion

        #region dual load
        /// <summary>
        /// There is one D2D folder name per OS family for dual-load layouts. Each uses the D2D_
        /// prefix.
        /// </summary>
        public const string DUAL_LOAD_XP_FOLDER_NAME    = "D2D_XP";
        public const string DUAL_LOAD_VISTA_FOLDER_NAME = "D2D_Vista";
        public const string DUAL_LOAD_WIN7_FOLDER_NAME  = "D2D_Win7";
        #endregion
        /// <summary>
        /// brand name.
        /// </summary>
        public const string BRAND_NAME_ALRIRIO = "ALRIRIO";
        /// <summary>
        /// InitInstallPath chooses brands by comparing PLATFORM_BRAND enum values, not these
        /// strings.
        /// </summary>
        public const string BRAND_NAME_PELRAVO = "PELRAVO";
        public const string BRAND_NAME_GATEWAY = "GATEWAY";
        public const string BRAND_NAME_CALMELIXBELL = "CALMELIXBELL";

        /// <summary>
        /// a flag.
        /// </summary>
        public const int VER_PLATFORM_WIN32_NT = 0x02;
        /// <summary>
        /// IsWindowVistaorNewer requires platform 2, major version of at least 6, and minor version
        /// of at least 0. Because the minor test with 0 holds for any version, only the major
        /// number decides. For example, 6.1 and 10.0 give true, and 5.1 gives false. The same
        /// thresholds are used when GetVersionEx fails and Environment.OSVersion is read instead.
        /// </summary>
        public const int VISTA_MAJOR_VERSION = 0x06;
        public const int VISTA_MINOR_VERSION = 0x00;

        public const uint IMAPI_ODD_NOT_READY = 0x000000CD;
        #endregion
    }
}
