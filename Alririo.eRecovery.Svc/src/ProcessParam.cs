/*
 * Holds the start settings of one process as public fields, each named after the ProcessStartInfo
 * property it goes into.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace Alririo.eRecovery.Svc
{
    /// <summary>
    /// Start settings of a process, copied by eRySvc.ExecuteProcess into a ProcessStartInfo.
    /// </summary>
    public class ProcessParam
    {
        public string Arguments;
        public bool CreateNoWindow;
        public string Domain;
        public bool ErrorDialog;
        public IntPtr ErrorDialogParentHandle;
        public string FileName;
        public bool LoadUserProfile;
        public bool RedirectStandardError;
        public bool RedirectStandardInput;
        public bool RedirectStandardOutput;
        /// <summary>
        /// ProcessStartInfo accepts these encodings only together with the matching Redirect flag,
        /// and Process.Start rejects them otherwise.
        /// </summary>
        public Encoding StandardErrorEncoding;
        public Encoding StandardOutputEncoding;
        public bool UseShellExecute;
        public string Verb;
        public string[] Verbs;
        public ProcessWindowStyle WindowStyle;
        public string WorkingDirectory;
    }
}
