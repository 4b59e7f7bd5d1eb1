using System.Globalization;
using System.Threading;
using Microsoft.Win32;

namespace AlririoLib
{
    /// <summary>
    /// Start-up helpers of the UI.
    /// </summary>
    public static class BaseFunction
    {
        /// <summary>
        /// The culture of the UI texts: the Framework\LanguageOverride value when it names a valid
        /// culture, else the current UI culture.
        /// </summary>
        public static CultureInfo GetCurrentUICulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Recovery Management\\Framework", false);
                if (key != null)
                {
                    string szOverride = key.GetValue("LanguageOverride", null) as string;
                    key.Close();
                    if (!string.IsNullOrEmpty(szOverride))
                        culture = new CultureInfo(szOverride);
                }
            }
            catch
            {
            }
            return culture;
        }
    }
}
