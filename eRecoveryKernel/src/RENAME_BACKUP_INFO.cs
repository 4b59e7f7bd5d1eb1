/*
 * Carries a request to rename a backup point. The function id, image folder and name, the new
 * point name, and the index of the point to rename go in, and a return code comes back. The
 * parameterized constructor sets the five inputs only, and Clear resets all six fields so the
 * object can be reused.
 */
namespace eRecoveryKernel
{
    //--------------------------------------------------------------------------
    // 物件名稱：RENAME_BACKUP_INFO
    //          執行更改系統區備份點名稱
    // 內容說明：用於儲存執行更改系統區備份點名稱資訊
    // 備註：此物件主要用在 .NET 環境與 eReanimateCore.dll 互相傳遞資料
    //--------------------------------------------------------------------------
    /// <summary>
    ///  執行更改系統區備份點名稱
    /// </summary>
    public class RENAME_BACKUP_INFO
    {
        /// <summary>輸入系統區還原點功能編號</summary>
        public int nInFunctionID;
        /// <summary>輸入系統區還原點存放路徑，ex: D:\PARTITION_RECOVERY\</summary>
        public string szInImagePath;
        /// <summary>輸入系統區還原點影像名稱，ex:SYSTEM_BACKUP</summary>
        public string szInImageName;
        /// <summary>欲更改成的新名稱。格式為 "YYYYMMDDhhmmss"</summary>
        public string szInRenamePointName;
        /// <summary>欲更改的舊名稱Index，範圍為0~nBackupPoints-1(InFunctionID為TBT_RENAME_BACKUP_POINT時，此參數無用)</summary>
        public int nInRenamePointIndex;
        /// <summary>輸出系統執行結果狀況碼</summary>
        public int nOutReturnCode;

        /// <summary>類別建構式</summary>
        public RENAME_BACKUP_INFO()
        {
            // These defaults match Clear field for field, so a newly built object and a cleared
            // one are in the same state.
            nInFunctionID = 0;
            szInImagePath = "";
            szInImageName = "";
            szInRenamePointName = "";
            nInRenamePointIndex = 0;
            nOutReturnCode = 0;
        }

        /// <summary>類別建構式</summary>
        /// <param name="InFunctionID">輸入系統區還原點功能編號</param>
        /// <param name="InImagePath">輸入系統區還原點存放路徑，ex: D:\PARTITION_RECOVERY\</param>
        /// <param name="InImageName">輸入系統區還原點影像名稱，ex:SYSTEM_BACKUP</param>
        /// <param name="InRenamePointName">欲更改成的新名稱。格式為 "YYYYMMDDhhmmss"</param>
        /// /// <param name="InRenamePointIndex">欲更改的舊名稱Index，範圍為0~nBackupPoints-1(InFunctionID為TBT_RENAME_BACKUP_POINT時，此參數無用)</param>
        public RENAME_BACKUP_INFO(int InFunctionID,
                                    string InImagePath,
                                    string InImageName,
                                    string InRenamePointName,
                                    int InRenamePointIndex)
        {
            // nOutReturnCode is not assigned here and stays at the int default of 0 until a result
            // is written into it.
            this.nInFunctionID = InFunctionID;
            this.szInImagePath = InImagePath;
            this.szInImageName = InImageName;
            this.szInRenamePointName = InRenamePointName;
            this.nInRenamePointIndex = InRenamePointIndex;
        }

        /// <summary>清除/重設</summary>
        public void Clear()
        {
            // The return code is reset along with the inputs, so a value left from a previous
            // rename is not mistaken for the result of the next one.
            this.nInFunctionID = 0;
            this.szInImagePath = "";
            this.szInImageName = "";
            this.szInRenamePointName = "";
            this.nInRenamePointIndex = 0;
            this.nOutReturnCode = 0;
        }
    }
}
