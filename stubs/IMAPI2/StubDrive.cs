// Stand-in for an optical drive with its disc and its mounted volume (Windows drive letter), for Mono on Linux.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using DiscUtils.Iso9660;

namespace IMAPI2Stub
{
    /// <summary>
    /// One drive named by the environment variable IMAPI2_STUB_DRIVES, for example
    /// "E=/srv/odd0;F=/srv/odd1": letter E, folder /srv/odd0. In its folder the drive keeps
    /// disc.iso, the image burned on the disc in the tray (absent: a blank DVD-R), and volume/,
    /// the files of that disc. Ejecting moves disc.iso to ejected/ and leaves a new blank disc.
    /// The volume is "mounted" as Windows paths that Mono on Linux can open: entries in the current
    /// directory named "E:\", "E:\sub\" (links to each folder) and "e:\sub\file.txt" (lower-case
    /// links to each file), which is how the verifier reads "E:\..." names.
    /// </summary>
    public class StubDrive
    {
        public const string SETTING = "IMAPI2_STUB_DRIVES";
        /// <summary>Sectors of 2048 bytes on a blank 4.7 GB DVD-R.</summary>
        public const int DVD_SECTORS = 2298496;

        public readonly char Letter;
        public readonly string Folder;
        public int ExclusiveCount;
        public string ExclusiveOwner = "";

        private StubDrive(char letter, string folder)
        {
            Letter = char.ToUpperInvariant(letter);
            Folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(Folder);
        }

        public string UniqueId
        {
            get { return "IMAPI2STUB\\" + Letter; }
        }

        public string DiscImage
        {
            get { return Path.Combine(Folder, "disc.iso"); }
        }

        public string VolumeFolder
        {
            get { return Path.Combine(Folder, "volume"); }
        }

        /// <summary>True when the disc in the tray holds a burned session (it is then closed).</summary>
        public bool IsUsed
        {
            get { return File.Exists(DiscImage); }
        }

        /// <summary>The drives the setting names, in its order; none when it is unset.</summary>
        public static List<StubDrive> All()
        {
            List<StubDrive> drives = new List<StubDrive>();
            string setting = Environment.GetEnvironmentVariable(SETTING);
            if (string.IsNullOrEmpty(setting))
            {
                return drives;
            }
            foreach (string entry in setting.Split(';'))
            {
                int eq = entry.IndexOf('=');
                if (eq == 1 && entry.Length > 2)
                {
                    drives.Add(new StubDrive(entry[0], entry.Substring(2)));
                }
            }
            return drives;
        }

        public static StubDrive Find(string uniqueId)
        {
            foreach (StubDrive drive in All())
            {
                if (string.Equals(drive.UniqueId, uniqueId, StringComparison.OrdinalIgnoreCase))
                {
                    return drive;
                }
            }
            throw new COMException("No drive " + uniqueId + " in " + SETTING, unchecked((int)0x80070002));
        }

        /// <summary>
        /// Puts the written image on the disc: stores it, unpacks its files into volume/ and mounts
        /// them.
        /// </summary>
        public void StoreDisc(string writtenImage)
        {
            File.Copy(writtenImage, DiscImage, true);
            File.Delete(writtenImage);
            Mount();
        }

        /// <summary>
        /// Shows the files of a used disc under the drive letter (unpacking them first if needed).
        /// </summary>
        public void Mount()
        {
            Unmount();
            if (!IsUsed)
            {
                return;
            }
            if (!Directory.Exists(VolumeFolder))
            {
                Unpack();
            }
            string root = VolumeFolder;
            Link(root, Letter + ":\\");
            foreach (string dir in Directory.GetDirectories(root, "*", SearchOption.AllDirectories))
            {
                Link(dir, Letter + ":\\" + Relative(root, dir) + "\\");
            }
            CultureInfo culture = new CultureInfo("en-US", false);
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                Link(file, (Letter + ":\\" + Relative(root, file)).ToLower(culture));
            }
        }

        /// <summary>Removes this drive's entries from the current directory.</summary>
        public void Unmount()
        {
            string upper = Letter + ":\\";
            string lower = char.ToLowerInvariant(Letter) + ":\\";
            foreach (string entry in Directory.GetFileSystemEntries(Environment.CurrentDirectory))
            {
                string name = Path.GetFileName(entry);
                if (name.StartsWith(upper, StringComparison.Ordinal) || name.StartsWith(lower, StringComparison.Ordinal))
                {
                    unlink(entry);
                }
            }
        }

        /// <summary>Takes the disc out (keeping its image in ejected/) and loads a blank one.</summary>
        public void Eject()
        {
            Unmount();
            if (IsUsed)
            {
                string ejected = Path.Combine(Folder, "ejected");
                Directory.CreateDirectory(ejected);
                File.Move(DiscImage, Path.Combine(ejected, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".iso"));
            }
            if (Directory.Exists(VolumeFolder))
            {
                Directory.Delete(VolumeFolder, true);
            }
        }

        private void Unpack()
        {
            string temp = VolumeFolder + ".tmp";
            if (Directory.Exists(temp))
            {
                Directory.Delete(temp, true);
            }
            using (FileStream iso = File.OpenRead(DiscImage))
            {
                CDReader reader = new CDReader(iso, true);
                foreach (string dir in reader.GetDirectories("", "*.*", SearchOption.AllDirectories))
                {
                    Directory.CreateDirectory(Path.Combine(temp, HostPath(dir)));
                }
                Directory.CreateDirectory(temp);
                foreach (string file in reader.GetFiles("", "*.*", SearchOption.AllDirectories))
                {
                    string target = Path.Combine(temp, HostPath(file));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream source = reader.OpenFile(file, FileMode.Open))
                    using (FileStream output = File.Create(target))
                    {
                        source.CopyTo(output);
                    }
                }
            }
            Directory.Move(temp, VolumeFolder);
        }

        /// <summary>
        /// "\sub\a.txt;1" on the disc as "sub/a.txt" under a host folder; a name without
        /// extension ("bootmgr." as DiscUtils reads it) loses its dot.
        /// </summary>
        private static string HostPath(string discPath)
        {
            int version = discPath.IndexOf(';');
            if (version >= 0)
            {
                discPath = discPath.Substring(0, version);
            }
            return discPath.TrimStart('\\').TrimEnd('.').Replace('\\', '/');
        }

        private static string Relative(string root, string path)
        {
            return path.Substring(root.Length).TrimStart('/').Replace('/', '\\');
        }

        private static void Link(string target, string name)
        {
            string link = Path.Combine(Environment.CurrentDirectory, name);
            if (symlink(target, link) != 0)
            {
                throw new IOException("cannot make " + link + " (errno " + Marshal.GetLastWin32Error() + ")");
            }
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string linkpath);

        [DllImport("libc", SetLastError = true)]
        private static extern int unlink(string pathname);
    }
}
