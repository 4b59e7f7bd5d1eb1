/*
 * Wraps Microsoft.Win32 registry access: callers pick a hive through a RegistryRoot value and get
 * back a RegistryKey for a path under it. OpenSubKey opens an existing key either read-only or
 * writable, and CreateSubKey opens or creates one. Both methods return null for a null path or one
 * over 255 characters. Both send any root other than CURRENTUSER, LOCALMACHINE or CURRENTCONFIG to
 * ClassesRoot. The class shares its name with Microsoft.Win32.Registry, which is why the hives are
 * reached through the full namespace.
 */
using System;
using Microsoft.Win32;
using eRecoveryKernel.Enum;

namespace eRecoveryKernel
{
    /// <summary>
    ///  登錄檔類別，包裝手動eRecovery專用的寫入與讀取程式
    /// </summary>
    public class Registry
    {
        //eRY安裝路徑
        private String eRYInstalledPath = "";

        /// <summary>
        ///  類別建構式
        /// </summary>
        public Registry()
        {

        }

        // ――――――――――――以下為 .NET Registry 方法的包裝 Method――――――――――――

        /// <summary>
        ///  打開Window登錄檔[Registry]物件.
        ///  設定為可讀可寫的Registry，會搜尋指定的 key 
        /// 嘗試去打開相對應的 key.
        ///  </summary>
        /// <param name="regRoot">   登錄檔的RegistryRoot [例如LocalMachine or CurrentUser]  
        /// </param>
        /// <param name="name">
        ///   登錄檔的key 名稱，通常為檔案路徑
        /// </param>
        /// <param name="writeable">是否可寫入</param>
        public RegistryKey OpenSubKey(RegistryRoot regRoot, String name, Boolean writeable)
        {
            // A null name or one longer than 255 characters skips the registry entirely and
            // returns null, the same result as a key that does not exist.
            if (name != null && name.Length <= 255)
            {
                if (regRoot == RegistryRoot.CURRENTUSER)
                {
                    return Microsoft.Win32.Registry.CurrentUser.OpenSubKey(name, writeable);
                }
                else if (regRoot == RegistryRoot.LOCALMACHINE)
                {
                    // RegistryKey.OpenSubKey returns null when the key is missing, so callers must
                    // check the result in every case. The caller owns the returned key and should
                    // dispose it.
                    return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(name, writeable);
                }
                else if (regRoot == RegistryRoot.CURRENTCONFIG)
                {
                    return Microsoft.Win32.Registry.CurrentConfig.OpenSubKey(name, writeable);
                }
                else
                {
                    // Any RegistryRoot value not matched above lands on ClassesRoot.
                    return Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(name, writeable);
                }
            }
            return null;
        }


        /// <summary>
        /// 建立一個 Key
        /// </summary>
        /// <param name="regRoot">要指定的系統階層節點，例如：LocalMacine / CurrentUser / ClassesRoot</param>
        /// <param name="subkey">要建立的Key路徑 </param>
        /// <returns></returns>
        public RegistryKey CreateSubKey(RegistryRoot regRoot, String subkey)
        {

            // This is the same path check as OpenSubKey. RegistryKey.CreateSubKey opens the key if
            // it already exists or creates it otherwise, and returns it open for writing.
            if (subkey != null && subkey.Length <= 255)
            {
                if (regRoot == RegistryRoot.CURRENTUSER)
                {
                    return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subkey);
                }
                else if (regRoot == RegistryRoot.LOCALMACHINE)
                {
                    return Microsoft.Win32.Registry.LocalMachine.CreateSubKey(subkey);
                }
                else if (regRoot == RegistryRoot.CURRENTCONFIG)
                {
                    return Microsoft.Win32.Registry.CurrentConfig.CreateSubKey(subkey);
                }
                else
                {
                    return Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(subkey);
                }
            }
            return null;
        }
    }
}
