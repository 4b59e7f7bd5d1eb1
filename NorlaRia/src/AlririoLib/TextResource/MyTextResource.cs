/*
 * Looks up every UI text by name through one ResourceManager. Each property passes its own key to
 * GetText, which asks for that key in MyStringResource.UIDefaultCulture rather than the thread's
 * culture. The culture is read on every get, so changing UIDefaultCulture changes the next lookup
 * without rebuilding anything. No text is cached in this class; each property get is a fresh
 * lookup.
 */
using System.Resources;

namespace AlririoLib.TextResource
{
    /// <summary>
    /// The texts the UI shows, read from the MyTextResource resources in the culture
    /// MyStringResource.UIDefaultCulture. A satellite assembly of a culture
    /// (xx\NorlaRia.resources.dll with AlririoLib.TextResource.MyTextResource.xx.resources)
    /// replaces them; a text it lacks falls back to the neutral one.
    /// </summary>
    public static class MyTextResource
    {
        /// <summary>
        /// The base name must equal the embedded resource's full name, namespace included, or no
        /// text resolves. The manager is created once per process when the class is first used, and
        /// it keeps the resource sets it has loaded for each culture.
        /// </summary>
        private static readonly ResourceManager m_ResourceManager = new ResourceManager("AlririoLib.TextResource.MyTextResource", typeof(MyTextResource).Assembly);

        public static string Backup
        {
            // Each key string must match a resource entry exactly; GetString returns null for a
            // name found in no culture. Renaming an entry in the resources without changing its
            // string here turns that text into null.
            get { return GetText("Backup"); }
        }

        public static string Restore
        {
            get { return GetText("Restore"); }
        }

        public static string Settings
        {
            get { return GetText("Settings"); }
        }

        public static string Help
        {
            get { return GetText("Help"); }
        }

        public static string Notice
        {
            get { return GetText("Notice"); }
        }

        public static string AC_Warning
        {
            get { return GetText("AC_Warning"); }
        }

        public static string Hidden_Part_Invalid_Backup
        {
            get { return GetText("Hidden_Part_Invalid_Backup"); }
        }

        public static string Hidden_Part_Invalid_Restore
        {
            get { return GetText("Hidden_Part_Invalid_Restore"); }
        }

        public static string SWCD_Missing
        {
            get { return GetText("SWCD_Missing"); }
        }

        /// <summary>
        /// The key is spelled as it stands in this string, so the resource entry must carry the
        /// same spelling.
        /// </summary>
        public static string SWCD_Impmpleted
        {
            get { return GetText("SWCD_Impmpleted"); }
        }

        public static string OnlyAdminUser
        {
            get { return GetText("OnlyAdminUser"); }
        }

        public static string ForbidMultiUser
        {
            get { return GetText("ForbidMultiUser"); }
        }

        public static string Tip_Backup
        {
            get { return GetText("Tip_Backup"); }
        }

        /// <summary>
        /// The password texts that follow are read with the same culture as every other text, so
        /// they switch language together with the rest.
        /// </summary>
        public static string RestoreProtectedByPW
        {
            get { return GetText("RestoreProtectedByPW"); }
        }

        public static string PasswordHint
        {
            get { return GetText("PasswordHint"); }
        }

        public static string Password
        {
            get { return GetText("Password"); }
        }

        public static string OK
        {
            get { return GetText("OK"); }
        }

        public static string Cancel
        {
            get { return GetText("Cancel"); }
        }

        public static string Yes
        {
            get { return GetText("Yes"); }
        }

        public static string No
        {
            get { return GetText("No"); }
        }

        public static string Retry
        {
            get { return GetText("Retry"); }
        }

        public static string WrongPassword
        {
            get { return GetText("WrongPassword"); }
        }

        public static string PasswordIsIncorrect
        {
            get { return GetText("PasswordIsIncorrect"); }
        }

        public static string Abort
        {
            get { return GetText("Abort"); }
        }

        public static string Abort_Description
        {
            get { return GetText("Abort_Description"); }
        }

        /// <summary>
        /// Like every other key, this one is case-sensitive in its lookup.
        /// </summary>
        public static string Disc_Finish_Label_it
        {
            get { return GetText("Disc_Finish_Label_it"); }
        }

        public static string InsertCD
        {
            get { return GetText("InsertCD"); }
        }

        public static string InsertCD_Description
        {
            get { return GetText("InsertCD_Description"); }
        }

        public static string InsertCDDVD
        {
            get { return GetText("InsertCDDVD"); }
        }

        public static string InsertCDDVD_Description
        {
            get { return GetText("InsertCDDVD_Description"); }
        }

        public static string UnsupportedDisc
        {
            get { return GetText("UnsupportedDisc"); }
        }

        public static string SetPassword
        {
            get { return GetText("SetPassword"); }
        }

        public static string RemovePassword
        {
            get { return GetText("RemovePassword"); }
        }

        public static string NewPassword
        {
            get { return GetText("NewPassword"); }
        }

        public static string ConfirmPassword
        {
            get { return GetText("ConfirmPassword"); }
        }

        public static string PasswordNotMatch
        {
            get { return GetText("PasswordNotMatch"); }
        }

        public static string RemovePasswordConfirm
        {
            get { return GetText("RemovePasswordConfirm"); }
        }

        public static string PasswordDescription
        {
            get { return GetText("PasswordDescription"); }
        }

        /// <summary>
        /// Lookup falls back from the specific culture to its parent and then to the neutral
        /// resources. For example, fr-CA tries fr-CA, then fr, then the neutral text, taking the
        /// first one that has the key.
        /// </summary>
        private static string GetText(string szName)
        {
            return m_ResourceManager.GetString(szName, MyStringResource.UIDefaultCulture);
        }
    }
}
