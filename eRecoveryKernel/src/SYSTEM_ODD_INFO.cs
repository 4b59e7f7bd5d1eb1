/*
 * Holds one optical drive found on the running system: its id, name, description, drive path,
 * whether it can burn, and its burning capability value from MSBurningEngine. The parameterless
 * constructor gives an empty record, and the other constructor copies each argument into the
 * matching field.
 */
using System;
using MSBurningEngine;

namespace eRecoveryKernel
{
    //--------------------------------------------------------------------------
    // 物件名稱：SYSTEM_ODD_INFO
    //          系統光碟機資訊
    // 內容說明：用於儲存與管理已開機系統的光碟機資訊
    // 備註：此物件主要用在 .NET 環境與 eReanimateCore.dll 互相傳遞資料
    //--------------------------------------------------------------------------
    /// <summary>
    ///  系統光碟機資訊
    /// </summary>
    public class SYSTEM_ODD_INFO
    {
        /// <summary>光碟機編號</summary>
        public int nODDid;
        /// <summary>光碟機名稱</summary>
        public String szODDName;
        /// <summary>光碟機描述</summary>
        public String szODDDescription;
        /// <summary>光碟機路徑</summary>
        public String szODDDriverLetter;
        /// <summary>是否為燒錄光碟機</summary>
        public bool bIsBurnDevice;
        /// <summary>此光碟機的燒錄光碟能力</summary>
        public ODD_ABILITY nODDAbility;

        /// <summary>類別建構式</summary>
        public SYSTEM_ODD_INFO()
        {
            nODDid = 0;
            szODDName = "";
            szODDDescription = "";
            szODDDriverLetter = "";
            bIsBurnDevice = false;
            // default(ODD_ABILITY) is the zero value of that type, so no particular capability
            // value has to be named here.
            nODDAbility = default(ODD_ABILITY);
        }

        /// <summary>類別建構式</summary>
        /// <param name="ODDid">光碟機編號</param>
        /// <param name="ODDName">光碟機名稱</param>
        /// <param name="ODDDescription">光碟機描述</param>
        /// <param name="ODDDriverLetter">光碟機路徑</param>
        /// <param name="IsBurnDevice">是否為燒錄光碟機</param>
        /// <param name="nODDAbility">此光碟機的燒錄光碟能力</param>
        public SYSTEM_ODD_INFO(int ODDid,
                                String ODDName,
                                String ODDDescription,
                                String ODDDriverLetter,
                                bool IsBurnDevice,
                                ODD_ABILITY nODDAbility)
        {
            // The arguments are stored without checks, so a null string argument stays null in its
            // field.
            nODDid = ODDid;
            szODDName = ODDName;
            szODDDescription = ODDDescription;
            szODDDriverLetter = ODDDriverLetter;
            bIsBurnDevice = IsBurnDevice;
            // The parameter has the same name as the field, so this. is required. Without it the
            // parameter would be assigned to itself and the field would keep its default.
            this.nODDAbility = nODDAbility;
        }
    }
    
}
