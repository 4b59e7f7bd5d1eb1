using System;

namespace Alririo.eRecovery.Svc
{
    /// <summary>
    /// How eRySvc.ExecuteProcess starts a process.
    /// </summary>
    public enum ProcessRunType
    {
        /// <summary>Start it and wait for it to end.</summary>
        Normal,

        /// <summary>Hand it to ImpersonateUser, which starts it without waiting.</summary>
        Administrator
    }
}
