/*
 * Records the dual-boot layout of the machine: whether two operating systems are present, which
 * kind each one is, which one is selected, and the folder name used by the second. The
 * parameterless constructor sets a single-system state with unknown OS kinds, and the other
 * constructor stores the caller's values as given.
 */
namespace eRecoveryKernel
{
    /// <summary>
    ///  DuoOS 雙系統啟動配置儲存資訊
    /// </summary>
    public class DUAL_LOAD_INFO
    {
        /// <summary>是否為雙OS</summary>
        public bool bIsDualLoadSystem;          //是否為雙OS
        /// <summary>第一個作業系統類型</summary>
        public OS_ENUM FirstOS;                 //第一個作業系統類型
        /// <summary>第二個作業系統類型</summary>
        public OS_ENUM SecondOS;                //第二個作業系統類型
        /// <summary>系統是利用哪一個Partition啟動</summary>
        public int nSelectedBurningOS;          //系統是利用哪一個Partition啟動
        /// <summary>
        /// This initializer runs before either constructor body, and both constructors then assign
        /// the field again.
        /// </summary>
        public string szSecondOSFolderName = "";//第二顆系統啟動資料夾名稱

        /// <summary>類別建構式</summary>
        public DUAL_LOAD_INFO()
        {
            bIsDualLoadSystem = false;
            FirstOS = OS_ENUM.UNKNOWN;
            SecondOS = OS_ENUM.UNKNOWN;
            nSelectedBurningOS = 0;
            szSecondOSFolderName = "";
        }

        /// <summary>類別建構式</summary>
        /// <param name="IsDualLoadSystem">是否為雙OS</param>
        /// <param name="FirstOSEnum">第一個作業系統類型</param>
        /// <param name="SecondOSEnum">第二個作業系統類型</param>
        /// <param name="nSelectOS">系統是利用哪一個Partition啟動</param>
        /// <param name="sz2ndOSFolderName">第二顆系統啟動資料夾名稱</param>
        public DUAL_LOAD_INFO(bool IsDualLoadSystem,
                                OS_ENUM FirstOSEnum,
                                OS_ENUM SecondOSEnum,
                                int nSelectOS,
                                string sz2ndOSFolderName)
        {
            // The values are stored without checks. A null sz2ndOSFolderName replaces the
            // empty-string initializer with null.
            bIsDualLoadSystem = IsDualLoadSystem;
            FirstOS = FirstOSEnum;
            SecondOS = SecondOSEnum;
            nSelectedBurningOS = nSelectOS;
            szSecondOSFolderName = sz2ndOSFolderName;
        }
    }
}
