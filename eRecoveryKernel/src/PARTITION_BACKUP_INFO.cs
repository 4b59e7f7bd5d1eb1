/*
 * Carries a request to list the backup points of an image. The function id, image folder and image
 * name go in, and a list of BACKUP_POINT_INFO records and a return code come back. Both
 * constructors allocate the output list, so callers can add to it without a null check, and Clear
 * empties that same list in place. BACKUP_POINT_INFO holds the name, time string and size of one
 * point.
 */
using System.Collections.Generic;

namespace eRecoveryKernel
{
    //--------------------------------------------------------------------------
    // 物件名稱：PARTITION_BACKUP_INFO
    //          系統區還原點資訊
    // 內容說明：用於儲存系統區還原點資訊
    // 備註：此物件主要用在 .NET 環境與 DLL 互相傳遞資料
    //--------------------------------------------------------------------------
    /// <summary>
    ///  系統區還原點資訊
    /// </summary>
    public class PARTITION_BACKUP_INFO
    {
        /// <summary>輸入系統區還原點功能編號</summary>
        public int nInFunctionID;
        /// <summary>輸入系統區還原點存放路徑</summary>
        public string szInImagePath;
        /// <summary>輸入系統區還原點影像名稱</summary>
        public string szInImageName;
        /// <summary>輸出系統區還原點陣列</summary>
        public List<BACKUP_POINT_INFO> OutBackupPointInfo;
        /// <summary>輸出系統執行結果狀況碼</summary>
        public int nOutReturnCode;

        /// <summary>類別建構式</summary>
        public PARTITION_BACKUP_INFO()
        {
            nInFunctionID = 0;
            szInImagePath = "";
            szInImageName = "";
            // The list is created empty here rather than left null, so a caller can add results or
            // read Count straight away.
            OutBackupPointInfo = new List<BACKUP_POINT_INFO>();
            nOutReturnCode = 0;
        }

        /// <summary>類別建構式</summary>
        /// <param name="InFunctionID">輸入系統區還原點功能編號</param>
        /// <param name="InImagePath">輸入系統區還原點存放路徑</param>
        /// <param name="InImageName">輸入系統區還原點影像名稱</param>
        public PARTITION_BACKUP_INFO(int InFunctionID,
                                        string InImagePath,
                                        string InImageName)
        {
            this.nInFunctionID = InFunctionID;
            this.szInImagePath = InImagePath;
            this.szInImageName = InImageName;
            // This constructor also creates the list. nOutReturnCode is not assigned and keeps the
            // int default of 0.
            this.OutBackupPointInfo = new List<BACKUP_POINT_INFO>();
        }

        /// <summary>重設</summary>
        public void Clear()
        {
            this.nInFunctionID = 0;
            this.szInImagePath = "";
            this.szInImageName = "";
            // List.Clear empties the existing list instead of replacing it, so any other reference
            // held to OutBackupPointInfo also sees the entries removed.
            this.OutBackupPointInfo.Clear();
            this.nOutReturnCode = 0;
        }
    }

    //--------------------------------------------------------------------------
    // 物件名稱：BACKUP_POINT_INFO
    //          系統區還原點點資訊
    //--------------------------------------------------------------------------
    /// <summary>
    ///  系統區還原點點資訊
    /// </summary>
    public class BACKUP_POINT_INFO
    {
        /// <summary>還原點名稱</summary>
        public string szName;
        /// <summary>還原點備份時間，格式為 "YYYYMMDDhhmmss"</summary>
        public string szTime;
        /// <summary>還原點大小，單位為MB</summary>
        public int nSize;

        /// <summary>類別建構式</summary>
        public BACKUP_POINT_INFO()
        {
            // Empty strings and a zero size stand for a point that has no data yet.
            szName = "";
            szTime = "";
            nSize = 0;
        }

        /// <summary>類別建構式</summary>
        /// <param name="Name">還原點名稱</param>
        /// <param name="Time">還原點備份時間，格式為 "YYYYMMDDhhmmss"</param>
        /// <param name="Size">還原點大小</param>
        public BACKUP_POINT_INFO(string Name,
                                    string Time,
                                    int Size)
        {
            // The values are stored as given, and the time string is not parsed.
            this.szName = Name;
            this.szTime = Time;
            this.nSize = Size;
        }
    }
}
