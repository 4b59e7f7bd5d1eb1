/*
 * Holds one entry to be burned to disc as public fields: size, source and destination paths, disc
 * counts and kind, and a group identifier. Both parameterized constructors route through Init,
 * which assigns every field. The eight-argument form first creates a fresh Guid, while the
 * nine-argument form takes one from the caller, so entries that must share a group string have to
 * be built with the same Guid passed in. The parameterless constructor fills in defaults directly
 * and does not go through Init.
 */
using System;

namespace eRecoveryKernel
{
    //--------------------------------------------------------------------------
    // 物件名稱：BURN_DATA
    //          燒錄用資料資訊
    // 內容說明：用於儲存與管理燒錄用資料資訊
    // 備註：此物件主要用在燒錄程式與 Client 管理程式互相傳遞資料
    //--------------------------------------------------------------------------

    /// <summary>
    ///  燒錄用資料資訊
    /// </summary>
    public class BURN_DATA
    {
        /// <summary>是否為檔案</summary>
        public bool bIsFile;                                    //是否為檔案
        /// <summary>檔案大小</summary>
        public long nSize;                                      //檔案大小
        /// <summary>檔案來源路徑</summary>
        public String szSourcePath;                              //檔案來源路徑
        /// <summary>檔案目的路徑</summary>
        public String szDestinationPath;                          //檔案目的路徑
        /// <summary>此檔案被分割的總光碟片數量</summary>
        public int nTotalDiscNumber;                            //此檔案被分割的總光碟片數量
        /// <summary>此組資料被分割的總光碟片可用容量</summary>
        public long nDiscTotalSize;                             //此組資料被分割的總光碟片可用容量
        /// <summary>燒錄光碟資料類型</summary>
        public DISC_KIND_ENUM nDiscKind;                          //燒錄光碟資料類型
        /// <summary>此原始路徑檔案的所有分割份數量</summary>
        public int nKindDiscNumber;                             //此原始路徑檔案的所有分割份數量
        /// <summary>燒錄組別識別碼</summary>
        public String szGUID;                                    //燒錄組別識別碼
        /// <summary>燒錄組別的磁碟容量統計</summary>
        public bool bValidSize;

        /// <summary>類別建構式</summary>
        public BURN_DATA()
        {
            // These are the defaults for an empty entry. szGUID is not assigned here, so it stays
            // null until Init is called, and DISC_KIND_ENUM.UNKNOWN marks the kind as not yet set.
            bIsFile = false;
            nSize = 0;
            szSourcePath = "";
            szDestinationPath = "";
            nTotalDiscNumber = 0;
            nDiscTotalSize = 0;
            nDiscKind = DISC_KIND_ENUM.UNKNOWN;
            nKindDiscNumber = 0;
            bValidSize = true;
        }

        /// <summary>類別建構式</summary>
        /// <param name="IsFile">是否為檔案</param>
        /// <param name="Size">檔案大小</param>
        /// <param name="SourcePath">檔案來源路徑</param>
        ///    /// <param name="DestinationPath">檔案目的路徑</param>
        /// <param name="TotalDiscNumber">此檔案被分割的總光碟片數量</param>
        /// <param name="DiscTotalSize">此組資料被分割的總光碟片可用容量</param>
        /// <param name="DiskKind">燒錄光碟資料類型</param>
        /// <param name="KindDiscNumber">此原始路徑檔案的所有分割份數量</param>
        /// <param name="guid">系統產生的動態辨識碼。燒錄組別識別碼</param>
        public BURN_DATA(bool IsFile,
                            long Size,
                            String SourcePath,
                            String DestinationPath,
                            int TotalDiscNumber,
                            long DiscTotalSize,
                            DISC_KIND_ENUM DiskKind,
                            int KindDiscNumber,
                            Guid guid)
        {
            // All assignment happens in Init, so this constructor and any later reuse of an
            // instance share one code path. The caller's guid becomes the group string unchanged.
            Init(IsFile, Size, SourcePath, DestinationPath, TotalDiscNumber, DiscTotalSize, DiskKind, KindDiscNumber, guid);
        }

        
        /// <summary>類別建構式</summary>
        /// <param name="IsFile">是否為檔案</param>
        /// <param name="Size">檔案大小</param>
        /// <param name="SourcePath">檔案來源路徑</param>
        ///    /// <param name="DestinationPath">檔案目的路徑</param>
        /// <param name="TotalDiscNumber">此檔案被分割的總光碟片數量</param>
        /// <param name="DiscTotalSize">此組資料被分割的總光碟片可用容量</param>
        /// <param name="DiskKind">燒錄光碟資料類型</param>
        /// <param name="KindDiscNumber">此原始路徑檔案的所有分割份數量</param>
        public BURN_DATA(bool IsFile,
                            long Size,
                            String SourcePath,
                            String DestinationPath,
                            int TotalDiscNumber,
                            long DiscTotalSize,
                            DISC_KIND_ENUM DiskKind,
                            int KindDiscNumber)
        {
            // A new Guid is made on each call, so two objects built from identical arguments still
            // get different szGUID values. This form only fits an entry that forms a group of its
            // own.
            Guid guid = Guid.NewGuid();  // 系統產生的動態辨識碼
            bValidSize = true;    
            Init(IsFile, Size, SourcePath, DestinationPath, TotalDiscNumber, DiscTotalSize, DiskKind, KindDiscNumber, guid);
        }

        /// <summary>初始化</summary>
        /// <param name="IsFile">是否為檔案</param>
        /// <param name="Size">檔案大小</param>
        /// <param name="SourcePath">檔案來源路徑</param>
        ///    /// <param name="DestinationPath">檔案目的路徑</param>
        /// <param name="TotalDiscNumber">此檔案被分割的總光碟片數量</param>
        /// <param name="DiscTotalSize">此組資料被分割的總光碟片可用容量</param>
        /// <param name="DiskKind">燒錄光碟資料類型</param>
        /// <param name="KindDiscNumber">此原始路徑檔案的所有分割份數量</param>
        /// <param name="guid">系統產生的動態辨識碼。燒錄組別識別碼</param>
        public void Init(bool IsFile,
                            long Size,
                            String SourcePath,
                            String DestinationPath,
                            int TotalDiscNumber,
                            long DiscTotalSize,
                            DISC_KIND_ENUM DiskKind,
                            int KindDiscNumber,
                            Guid guid)
        {
            // Init overwrites every field, including szGUID and bValidSize, so calling it on an
            // existing object discards all earlier state instead of merging with it.
            bIsFile = IsFile;
            nSize = Size;
            szSourcePath = SourcePath;
            szDestinationPath = DestinationPath;
            nTotalDiscNumber = TotalDiscNumber;
            nDiscTotalSize = DiscTotalSize;
            nDiscKind = DiskKind;
            nKindDiscNumber = KindDiscNumber;
            // Guid.ToString() with no format gives the hyphenated 36-character form: 32 hex digits
            // in groups of 8-4-4-4-12.
            szGUID = guid.ToString();
            // bValidSize is true after every constructor and every Init call, and nothing in this
            // class sets it to false.
            bValidSize = true;
        }
    }
}
