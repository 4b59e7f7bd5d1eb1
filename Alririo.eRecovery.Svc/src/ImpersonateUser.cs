using System;
using System.Diagnostics;
using System.Security.Principal;

namespace Alririo.eRecovery.Svc
{
    /// <summary>
    /// Starts processes under the identity of the user running eRySvc.
    /// </summary>
    internal static class ImpersonateUser
    {
        /// <summary>
        /// Impersonates the current user and starts the process; does not wait for it.
        /// </summary>
        /// <param name="startInfo">what to start</param>
        /// <returns>true if the process was started</returns>
        public static bool ImpersonateUserToCreateProcess(ProcessStartInfo startInfo)
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            using (WindowsImpersonationContext context = identity.Impersonate())
            {
                using (Process process = Process.Start(startInfo))
                {
                    return process != null;
                }
            }
        }
    }
}
