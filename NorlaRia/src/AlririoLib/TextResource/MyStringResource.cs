using System.Globalization;
using System.Threading;

namespace AlririoLib.TextResource
{
    /// <summary>
    /// The UI language.
    /// </summary>
    public static class MyStringResource
    {
        private static CultureInfo m_UIDefaultCulture = Thread.CurrentThread.CurrentUICulture;

        /// <summary>
        /// The culture MyTextResource reads its texts in. Setting it also sets the UI culture of
        /// the calling thread, so the forms' resources follow the same language.
        /// </summary>
        public static CultureInfo UIDefaultCulture
        {
            get { return m_UIDefaultCulture; }
            set
            {
                m_UIDefaultCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
            }
        }
    }
}
