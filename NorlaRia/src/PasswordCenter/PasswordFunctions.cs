using System;

namespace PasswordCenter
{
    /// <summary>
    /// Password checks the Restore panel makes.
    /// </summary>
    public class PasswordFunctions
    {
        public PasswordFunctions()
        {
        }

        /// <summary>
        /// True while a restore password is stored (the engine's store, read through eRySvc).
        /// </summary>
        public bool PasswordExisted()
        {
            return PasswordManager.ReadStoreValue(PasswordManager.STORE_KEY_PASSWORD) != "";
        }
    }
}
