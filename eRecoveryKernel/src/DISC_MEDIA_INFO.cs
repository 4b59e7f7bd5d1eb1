/*
 * Holds what is known about the disc currently in a drive: total and free capacity, whether it can
 * be written, and its media type. The constructor fills all four at once, and Reset puts them back
 * to the empty defaults.
 */
namespace eRecoveryKernel
{
    //--------------------------------------------------------------------------
    // 物件名稱：DISC_MEDIA_INFO
    //          已插入光碟媒體資訊
    // 內容說明：用於儲存已插入光碟媒體資訊
    // 備註：此物件主要用在 .NET 環境與 DVDMAGIC.dll 互相傳遞資料
    //--------------------------------------------------------------------------
    /// <summary>
    ///  已插入光碟媒體資訊
    /// </summary>
    public class DISC_MEDIA_INFO
    {
        /// <summary>已插入光碟可用容量</summary>
        public long nDisc_Total_Size;//已插入光碟可用容量
        /// <summary>剩餘的光碟容量</summary>
        public long nDisc_Free_Size;//剩餘的光碟容量
        /// <summary>已插入光碟媒體是否可燒錄</summary>
        public bool bBurnable;      //已插入光碟媒體是否可燒錄
        /// <summary>已插入光碟媒體類型</summary>
        public DISC_TYPE EnumDiscType;//已插入光碟媒體類型

        /// <summary>類別建構式</summary>
        public DISC_MEDIA_INFO()
        {
            // Zero capacity, not burnable and DISC_TYPE.UNKOWN together describe a drive with no
            // known media.
            nDisc_Total_Size = 0;
            nDisc_Free_Size = 0;
            bBurnable = false;
            EnumDiscType = DISC_TYPE.UNKOWN;
        }

        /// <summary>類別建構式</summary>
        /// <param name="DiscTotalSize">已插入光碟可用容量</param>
        /// <param name="DiscFreeSize">剩餘的光碟容量</param>
        /// <param name="Recordable">已插入光碟媒體是否可燒錄</param>
        /// <param name="DiscType">已插入光碟媒體類型</param>
        public DISC_MEDIA_INFO(long DiscTotalSize,
                                long DiscFreeSize,
                                bool Recordable,
                                DISC_TYPE DiscType)
        {
            // The sizes are stored as given, and the Recordable argument is stored into bBurnable.
            nDisc_Total_Size = DiscTotalSize;
            nDisc_Free_Size = DiscFreeSize;
            bBurnable = Recordable;
            EnumDiscType = DiscType;
        }

        /// <summary>重設</summary>
        public void Reset()
        {
            // These are the same values the parameterless constructor sets, so a reset object
            // reads as a drive with no known media.
            nDisc_Total_Size = 0;
            nDisc_Free_Size = 0;
            bBurnable = false;
            EnumDiscType = DISC_TYPE.UNKOWN;
        }
    }
}
