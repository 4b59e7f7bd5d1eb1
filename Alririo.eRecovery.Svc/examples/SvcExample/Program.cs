/*
 * Exercises eRySvc against input it builds itself: it recreates a work folder holding two
 * zero-filled files and a shell script, writes a profile file and reads it back, launches the
 * script twice while timing each call, then sizes the folder and queries the D2D and BitLocker
 * state. Each result is printed, in places beside the value the input should give.
 */
using System;
using System.IO;
using System.Text;
using Alririo.eRecovery.Svc;

namespace Alririo.eRecovery.Svc.Example
{
    /// <summary>
    /// Makes its own input in a work folder (argument 1, default $TMPDIR/eRySvcExample), then calls the
    /// eRySvc members that can run here and prints what they returned.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            string work = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), "eRySvcExample");
            if (Directory.Exists(work))
            {
                // Deleting first gives every run an empty start; child.out is appended to, so it
                // would otherwise still hold lines from earlier runs.
                Directory.Delete(work, true);
            }

            Directory.CreateDirectory(Path.Combine(work, "D2D", "IMAGES"));
            File.WriteAllBytes(Path.Combine(work, "D2D", "a.bin"), new byte[1000]);
            File.WriteAllBytes(Path.Combine(work, "D2D", "IMAGES", "b.swm"), new byte[2345]);
            string child = Path.Combine(work, "child.sh");
            // The script sleeps one second before appending its arguments, so a call that waits
            // for it takes at least a second, which the printed timings show.
            File.WriteAllText(child, "#!/bin/sh\nsleep 1\necho \"ran with [$*]\" >> \"" + Path.Combine(work, "child.out") + "\"\n");
            // WaitForExit makes sure the execute bit is set before the script is launched below.
            System.Diagnostics.Process.Start("chmod", "+x " + child).WaitForExit();
            // Mono starts a shell-execute FileName from the current directory, not from WorkingDirectory.
            Environment.CurrentDirectory = work;
            Console.WriteLine("work folder: " + work);

            eRySvc svc = new eRySvc();
            Console.WriteLine("LogFlag (HKLM\\SOFTWARE\\OEM\\Recovery Management\\Log\\eRecovery, Service == 1): " + svc.LogFlag);

            string ini = Path.Combine(work, "Restore.dat");
            Console.WriteLine("AdminWritePrivateProfileString(eRecovery, Source, HDD) = " + svc.AdminWritePrivateProfileString("eRecovery", "Source", "HDD", ini));
            Console.WriteLine("AdminWritePrivateProfileString(DiscKind, DiscKind, DVD) = " + svc.AdminWritePrivateProfileString("DiscKind", "DiscKind", "DVD", ini));
            StringBuilder value = new StringBuilder();
            int n = svc.AdminGetPrivateProfileString("eRecovery", "Source", "none", ref value, 260, ini);
            Console.WriteLine("AdminGetPrivateProfileString(eRecovery, Source) = " + n + " \"" + value + "\"");
            // This key is never written, so the call shows what comes back with the "none"
            // default.
            n = svc.AdminGetPrivateProfileString("eRecovery", "Missing", "none", ref value, 260, ini);
            Console.WriteLine("AdminGetPrivateProfileString(eRecovery, Missing, default none) = " + n + " \"" + value + "\"");
            Console.WriteLine("Restore.dat now holds:");
            Console.Write(File.ReadAllText(ini));

            DateTime start = DateTime.Now;
            bool launched = svc.LaunchProcessWait(child);
            Console.WriteLine("LaunchProcessWait(child.sh) = " + launched + " after " + (DateTime.Now - start).TotalSeconds.ToString("0.0") + " s");
            start = DateTime.Now;
            launched = svc.LaunchProcessWaitTime(work + "\\child.sh", "second run", 5000);
            Console.WriteLine("LaunchProcessWaitTime(" + work + "\\child.sh, \"second run\", 5000) = " + launched + " after " + (DateTime.Now - start).TotalSeconds.ToString("0.0") + " s");
            // Holds one line for each script run that reached the echo, with the arguments that
            // run got.
            Console.Write("child.out: " + File.ReadAllText(Path.Combine(work, "child.out")));

            // The two files total 1000 + 2345 = 3345 bytes, one of them inside the IMAGES
            // subfolder.
            Console.WriteLine("GetFolderSize(D2D) = " + svc.GetFolderSize(Path.Combine(work, "D2D")) + " bytes (input: 1000 + 2345)");
            Console.WriteLine("GetD2DStatus() = " + svc.GetD2DStatus());

            // Both start empty because ref arguments must be assigned before the call.
            string bootMgr = "", bootLoader = "";
            bool bitLocker = svc.IsBitLockerPartitionLayout(ref bootMgr, ref bootLoader);
            Console.WriteLine("IsBitLockerPartitionLayout = " + bitLocker + " (boot manager on " + bootMgr + ", OS loader on " + bootLoader + ")");
            return 0;
        }
    }
}
