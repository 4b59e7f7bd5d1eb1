/*
 * Describes one partition of the running system: disk and partition numbers, drive letter, label
 * and format status. The second constructor takes the numbers as strings and parses them. If
 * parsing throws, it falls back to zero numbers and a "?" letter, the same markers the
 * parameterless constructor uses.
 */
using System;


namespace eRecoveryKernel
{
    //--------------------------------------------------------------------------
    // 物件名稱：PARTITION_INFO
    //          磁碟分割區資訊
    // 內容說明：用於儲存與管理已開機系統的磁碟分割區資訊
    // 備註：此物件主要用在 .NET 環境與 eReanimateCore.dll 互相傳遞資料
    //--------------------------------------------------------------------------
    /// <summary>
    ///  磁碟分割區資訊
    /// </summary>
    public class PARTITION_INFO
    {
        /// <summary>磁碟編號</summary>
        public int nDiskNumber;                                   //磁碟編號
        /// <summary>磁碟分割區編號</summary>
        public int nPartitionNumber;                              //磁碟分割區編號
        /// <summary>磁碟分割區代號</summary>
        public String szDriverLetter;         //磁碟分割區代號
        /// <summary>磁碟分割區標籤名稱</summary>
        public String szPartitionLable;       //磁碟分割區標籤名稱
        /// <summary>磁碟分割區格式狀態</summary>
        public PARTITION_STATUS_ENUM nPartitionStatus;            //磁碟分割區狀態

        /// <summary>類別建構式</summary>
        public PARTITION_INFO()
        {
            nDiskNumber = 0;
            nPartitionNumber = 0;
            // "?" serves as the no-letter marker, both here and in the parse-failure path of the
            // other constructor.
            szDriverLetter = "?";
            szPartitionLable = "";
            nPartitionStatus = PARTITION_STATUS_ENUM.UNKNOWN;
        }

        /// <summary>類別建構式</summary>
        /// <param name="DiskNumber">磁碟編號</param>
        /// <param name="PartitionNumber">磁碟分割區編號</param>
        /// <param name="DrLetter">磁碟分割區代號</param>
        /// <param name="PartitionLable">磁碟標籤名稱</param>
        /// <param name="PartitionStatus">磁碟分割區狀態</param>
        public PARTITION_INFO(String DiskNumber,
                                String PartitionNumber,
                                String DrLetter,
                                String PartitionLable,
                                PARTITION_STATUS_ENUM PartitionStatus)
        {
            // Convert.ToInt32 turns a null string into 0, throws FormatException for non-numeric
            // text, and throws OverflowException for values outside the int range. For example,
            // with DiskNumber "1" and PartitionNumber "x", nDiskNumber is first set to 1, then the
            // second parse throws and the catch block puts nDiskNumber back to 0.
            try
            {
                nDiskNumber = Convert.ToInt32(DiskNumber);
                nPartitionNumber = Convert.ToInt32(PartitionNumber);
                szDriverLetter = DrLetter;
                szPartitionLable = PartitionLable;
                nPartitionStatus = PartitionStatus;
            }
            catch
            {
                // The throw happens before the label and status are assigned. On this path
                // szPartitionLable stays null and nPartitionStatus keeps its type's default value,
                // rather than taking the values passed in.
                nDiskNumber = 0;
                nPartitionNumber = 0;
                szDriverLetter = "?";
            }
        }
    }
}
