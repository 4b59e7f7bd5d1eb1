/*
 * Carries one backup request and its progress. The caller sets the function id, backup type, image
 * folder and name, point name, target disk and partition, and split size. Remaining time, elapsed
 * time, percent progress, return code and last backup time are the fields written back. The
 * parameterized constructor fills only the request side, and Clear resets both sides so one object
 * can serve several backups in turn.
 */
namespace eRecoveryKernel
{
    //--------------------------------------------------------------------------
    // 物件名稱：DO_BACKUP_INFO
    //          執行系統區還原點備份資訊
    // 內容說明：用於儲存執行系統區還原點備份資訊
    // 備註：此物件主要用在 .NET 環境與 eReanimateCore.dll 互相傳遞資料
    //--------------------------------------------------------------------------
    /// <summary>
    ///  執行系統區還原點備份資訊
    /// </summary>
    public class DO_BACKUP_INFO
    {
        /// <summary>輸入系統區還原點功能編號</summary>
        public int nInFunctionID;
        /// <summary>輸入系統區還原點類型，0:全備份(Full)，1:增量備份(Compressed Delta)，2:修改備份(File Delta)</summary>
        public int nInType;
        /// <summary>輸入系統區還原點存放路徑，ex: D:\PARTITION_RECOVERY\</summary>
        public string szInImagePath;
        /// <summary>輸入系統區還原點影像名稱，ex:SYSTEM_BACKUP</summary>
        public string szInImageName;
        /// <summary>輸入系統區還原點備份點名稱，NULL pointer則使用當時時間，格式為 "YYYYMMDDhhmmss"</summary>
        public string szInBackupPointName;
        /// <summary>目標碟號，用於指定影像目標資料夾匯入到系統的目標碟號</summary>
        public int nInTargetDisk;
        /// <summary>目標磁區號，用於指定影像目標資料夾匯入到系統的目標磁區號</summary> 
        public int nInTargetPartition;
        /// <summary>輸入影像切割區塊大小，單位為MB</summary>
        public long nInSplitSize;
        /// <summary>回傳進度: 備份的預估剩餘時間，單位為秒</summary>
        public int nOutCallBackRemainTime;
        /// <summary>回傳進度: 備份已經執行的時間，單位為秒</summary>
        public int nOutCallBackElapsedTime;
        /// <summary>回傳進度: 備份的現在進度，單位為%</summary>
        public int nOutCallBackProgress;
        /// <summary>輸出系統執行結果狀況碼</summary>
        public int nOutReturnCode;
        /// <summary>回傳最後一次備份的備份點時間</summary>
        public int nOutLastBackupTime;

        /// <summary>類別建構式</summary>
        public DO_BACKUP_INFO()
        {
            // Every input and output starts at zero or an empty string. szInBackupPointName starts
            // as an empty string, not null.
            nInFunctionID = 0;
            nInType = 0;
            szInImagePath = "";
            szInImageName = "";
            szInBackupPointName = "";
            nInTargetDisk = 0;
            nInTargetPartition = 0;
            nInSplitSize = 0;
            nOutCallBackRemainTime = 0;
            nOutCallBackElapsedTime = 0;
            nOutCallBackProgress = 0;
            nOutReturnCode = 0;
            nOutLastBackupTime = 0;
        }

        /// <summary>類別建構式</summary>
        /// <param name="InFunctionID">輸入系統區還原點功能編號</param>
        /// <param name="InType">輸入系統區還原點類型，0:全備份(Full)，1:增量備份(Compressed Delta)，2:修改備份(File Delta)</param>
        /// <param name="InImagePath">輸入系統區還原點存放路徑，ex: D:\PARTITION_RECOVERY\</param>
        /// <param name="InImageName">輸入系統區還原點影像名稱，ex:SYSTEM_BACKUP</param>
        /// <param name="InBackupPointName">輸入系統區還原點備份點名稱，NULL pointer則使用當時時間，格式為 "YYYYMMDDhhmmss"</param>
        /// <param name="InTargetDisk">目標碟號，用於指定影像目標資料夾匯入到系統的目標碟號</param>
        /// <param name="InTargetPartition">目標磁區號，用於指定影像目標資料夾匯入到系統的目標磁區號</param>
        /// <param name="InSplitSize">輸入影像切割區塊大小，單位為MB</param>
        public DO_BACKUP_INFO(int InFunctionID,
                                int InType,
                                string InImagePath,
                                string InImageName,
                                string InBackupPointName,
                                int InTargetDisk,
                                int InTargetPartition,
                                long InSplitSize)
        {
            // Only the eight request fields are assigned here. The five output fields keep the int
            // default of 0, so progress and the return code read 0 until something writes them.
            nInFunctionID = InFunctionID;
            nInType = InType;
            szInImagePath = InImagePath;
            szInImageName = InImageName;
            szInBackupPointName = InBackupPointName;
            nInTargetDisk = InTargetDisk;
            nInTargetPartition = InTargetPartition;
            // nInSplitSize is a long while the other numeric inputs are int, so it can hold a
            // split size larger than int.MaxValue.
            nInSplitSize = InSplitSize;
        }

        /// <summary>重設</summary>
        public void Clear()
        {
            // Resetting the progress fields here keeps a new backup from showing the previous
            // run's percent, times or return code before its first update.
            nInFunctionID = 0;
            nInType = 0;
            szInImagePath = "";
            szInImageName = "";
            szInBackupPointName = "";
            nInTargetDisk = 0;
            nInTargetPartition = 0;
            nInSplitSize = 0;
            nOutCallBackRemainTime = 0;
            nOutCallBackElapsedTime = 0;
            nOutCallBackProgress = 0;
            nOutReturnCode = 0;
            nOutLastBackupTime = 0;
        }
    }
}
