/*
 * Describes a single disc in a burn job: its place in the sequence, its kind and per-kind
 * numbering, the bytes it holds, its volume label, the range of data nodes it covers, and whether
 * it is verified. The constructor and Reset write the same values. After Reset, an instance can be
 * reused for the next disc without allocating a new one.
 */
using System;
using eRecoveryKernel;

namespace eRecoveryKernel
{
    //--------------------------------------------------------------------------
    // 物件名稱：BURN_DISC_INFO
    //          燒錄資料單片光碟資訊
    // 內容說明：用於儲存與管理燒錄用資料單片光碟資訊
    // 備註：此物件主要用在燒錄程式與 Client 管理程式互相傳遞資料
    //--------------------------------------------------------------------------
    /// <summary>
    ///  燒錄資料單片光碟資訊
    /// </summary>
    public class BURN_DISC_INFO
    {
        /// <summary>這一片是第?片的光碟燒錄</summary>
        public int nThisBurnDiscNumber;
        /// <summary>所屬的系統光碟</summary>
        public DISC_KIND_ENUM nDiscKind;
        /// <summary>在系統光碟類型中的編號</summary>
        public int nToolDiscNumber;
        /// <summary>在還原影像類型中的編號</summary>
        public int nImageDiscNumber;
        /// <summary>在作業系統類型中的編號</summary>
        public int nPatchDiscNumber;
        /// <summary>這一片燒錄資料大小</summary>
        public long lThisBurnDataSize;
        /// <summary>光碟片的卷標</summary>
        public String szBurnDiscLabel;
        /// <summary>這一片的起始資料點位置</summary>
        public int nStartNodeNumber;
        /// <summary>這一片的最後資料點位置</summary>
        public int nEndNodeNumber;
        /// <summary>這一片是否要進行燒錄前檢查，由使用者來決定</summary>
        public bool bVerify;

        /// <summary>類別建構式</summary>
        public BURN_DISC_INFO()
        {
            // These defaults match Reset field for field. A field added to the class must be added
            // in both places, or a reset instance will differ from a new one.
            nThisBurnDiscNumber = 0;
            nDiscKind = DISC_KIND_ENUM.UNKNOWN;
            nToolDiscNumber = 0;
            nImageDiscNumber = 0;
            nPatchDiscNumber = 0;
            lThisBurnDataSize = 0;
            szBurnDiscLabel = "";
            nStartNodeNumber = 0;
            nEndNodeNumber = 0;
            bVerify = false;
        }

        /// <summary>重設</summary>
        public void Reset()
        {
            // Returns the object to the state of a newly built one, including setting bVerify back
            // to false, so a verify choice made for one disc does not carry over to the next.
            nThisBurnDiscNumber = 0;
            nDiscKind = DISC_KIND_ENUM.UNKNOWN;
            nToolDiscNumber = 0;
            nImageDiscNumber = 0;
            nPatchDiscNumber = 0;
            lThisBurnDataSize = 0;
            szBurnDiscLabel = "";
            nStartNodeNumber = 0;
            nEndNodeNumber = 0;
            bVerify = false;
        }
    }
}
