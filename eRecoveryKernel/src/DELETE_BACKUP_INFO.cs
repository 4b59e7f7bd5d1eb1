/*
 * Carries the inputs and results of one request to delete a backup point. The function id, image
 * folder and point index go in, while a cancel flag and a return code come back. The four-argument
 * constructor fills the inputs and the cancel flag, and Clear returns every field to its default
 * so the object can be reused.
 */
namespace eRecoveryKernel
{
    //--------------------------------------------------------------------------
    // 物件名稱：DELETE_BACKUP_INFO
    //          執行刪除系統區備份點
    // 內容說明：用於儲存執行刪除系統區備份點資訊
    // 備註：此物件主要用在 .NET 環境與 eReanimateCore.dll 互相傳遞資料
    //--------------------------------------------------------------------------
    /// <summary>
    ///  執行刪除系統區備份點
    /// </summary>
    public class DELETE_BACKUP_INFO
    {
        /// <summary>輸入系統區還原點功能編號</summary>
        public int nInFunctionID;
        /// <summary>輸入系統區還原點存放路徑，ex: D:\PARTITION_RECOVERY\</summary>
        public string szInImagePath;
        /// <summary>輸入欲刪除設定檔的備份點Index，此參數為指標。</summary>
        public int nInDeletePointIndex;
        /// <summary>是否被外部取消刪除動作， 0為不取消，1為取消</summary>
        public int nOutCallBackDeleteStatus;
        /// <summary>輸出系統執行結果狀況碼</summary>
        public int nOutReturnCode;

        /// <summary>類別建構式</summary>
        public DELETE_BACKUP_INFO()
        {
            nInFunctionID = 0;
            szInImagePath = "";
            nInDeletePointIndex = 0;
            nOutCallBackDeleteStatus = 0;
            nOutReturnCode = 0;
        }

        /// <summary>類別建構式</summary>
        /// <param name="InFunctionID">輸入系統區還原點功能編號</param>
        /// <param name="InImagePath">輸入系統區還原點存放路徑，ex: D:\PARTITION_RECOVERY\</param>
        /// <param name="InDeletePointIndex">輸入欲刪除設定檔的備份點Index，此參數為指標。</param>
        /// <param name="OutCallBackDeleteStatus">是否被外部取消刪除動作， 0為不取消，1為取消</param>
        public DELETE_BACKUP_INFO(int InFunctionID,
                                    string InImagePath,
                                    int InDeletePointIndex,
                                    int OutCallBackDeleteStatus)
        {
            // nOutReturnCode is not assigned here, so it keeps the int default of 0, the same
            // value the parameterless constructor gives it.
            nInFunctionID = InFunctionID;
            szInImagePath = InImagePath;
            nInDeletePointIndex = InDeletePointIndex;
            nOutCallBackDeleteStatus = OutCallBackDeleteStatus;
        }

        /// <summary>清除/重設</summary>
        public void Clear()
        {
            // Clear resets the outputs as well as the inputs, so a cancel status or return code
            // left from an earlier request cannot be read as the result of the next one.
            nInFunctionID = 0;
            szInImagePath = "";
            nInDeletePointIndex = 0;
            nOutCallBackDeleteStatus = 0;
            nOutReturnCode = 0;
        }
    }

}
