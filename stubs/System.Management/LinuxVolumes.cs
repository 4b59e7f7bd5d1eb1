// Stand-in fact source for System.Management on Linux: disks, partitions, mounts, labels and sizes of this machine.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace System.Management
{
    /// <summary>
    /// Reads this machine's block devices from /sys/block (disks that have a device; partitions, or the
    /// whole disk when it has none), their mounts from /proc/self/mountinfo, labels and ids from
    /// /dev/disk/by-label, /dev/disk/by-partuuid or the file-system superblock (ext2/3/4, FAT, NTFS), and
    /// sizes from statvfs. Drive letters: the volume mounted at "/" is C:, the other mounted volumes follow
    /// (D:, E:, ...) in disk and partition order; unmounted volumes have no letter, as a hidden partition.
    /// </summary>
    internal static class LinuxVolumes
    {
        [DllImport("libc", EntryPoint = "statvfs", SetLastError = true)]
        private static extern int statvfs(string path, IntPtr buf);

        [DllImport("libc", EntryPoint = "readlink", SetLastError = true)]
        private static extern int readlink(string path, byte[] buf, int size);

        internal static List<LinuxVolume> Volumes()
        {
            Dictionary<string, string> mounts = Mounts();
            List<LinuxVolume> volumes = new List<LinuxVolume>();
            foreach (LinuxDisk disk in Disks())
            {
                string diskDir = "/sys/block/" + disk.Name;
                List<string> parts = Directory.GetDirectories(diskDir)
                    .Where(d => File.Exists(d + "/partition"))
                    .OrderBy(d => int.Parse(Read(d + "/partition")))
                    .ToList();
                if (parts.Count == 0)
                {
                    parts.Add(diskDir);
                }

                for (int i = 0; i < parts.Count; i++)
                {
                    LinuxVolume v = new LinuxVolume();
                    v.Name = Path.GetFileName(parts[i]);
                    v.DevicePath = "/dev/" + v.Name;
                    v.MajorMinor = Read(parts[i] + "/dev");
                    v.Disk = disk;
                    v.PartitionIndex = i;
                    v.PartitionBytes = long.Parse(Read(parts[i] + "/size") ?? "0") * 512;
                    string mount;
                    if (v.MajorMinor != null && mounts.TryGetValue(v.MajorMinor, out mount))
                    {
                        v.MountPoint = mount;
                    }

                    if (v.PartitionBytes == 0)
                    {
                        continue;
                    }

                    ProbeFileSystem(v);
                    volumes.Add(v);
                }
            }

            char letter = 'C';
            // Letters stop at Z, so any mounted volume after the twenty-fourth gets no drive
            // letter.
            foreach (LinuxVolume v in volumes.Where(x => x.MountPoint != null).OrderBy(x => x.MountPoint == "/" ? 0 : 1))
            {
                if (letter <= 'Z')
                {
                    v.DriveLetter = letter + ":";
                    letter++;
                }
            }

            return volumes;
        }

        internal static List<LinuxDisk> Disks()
        {
            List<LinuxDisk> disks = new List<LinuxDisk>();
            if (!Directory.Exists("/sys/block"))
            {
                return disks;
            }

            foreach (string dir in Directory.GetDirectories("/sys/block").OrderBy(d => d, StringComparer.Ordinal))
            {
                if (!Directory.Exists(dir + "/device"))
                {
                    continue;
                }

                LinuxDisk disk = new LinuxDisk();
                disk.Name = Path.GetFileName(dir);
                disk.Index = disks.Count;
                disk.Removable = Read(dir + "/removable") == "1";
                string vendor = Read(dir + "/device/vendor");
                string model = Read(dir + "/device/model");
                if (vendor != null && vendor.StartsWith("0x"))
                {
                    vendor = null;
                }

                disk.Caption = model != null ? ((vendor != null ? vendor + " " : "") + model) : (Read(dir + "/serial") ?? Read(dir + "/device/serial") ?? disk.Name);
                disks.Add(disk);
            }

            return disks;
        }

        /// <summary>
        /// "major:minor" of the block device mounted at the given point, or null.
        /// </summary>
        internal static string DeviceMountedAt(string mountPoint)
        {
            foreach (KeyValuePair<string, string> m in Mounts())
            {
                if (m.Value == mountPoint)
                {
                    return m.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// File-system size and free bytes (f_blocks, f_bfree of statvfs) of a mount point, or null.
        /// </summary>
        internal static ulong[] SizeAndFree(string mountPoint)
        {
            IntPtr buf = Marshal.AllocHGlobal(256);
            try
            {
                if (statvfs(mountPoint, buf) != 0)
                {
                    return null;
                }

                ulong frsize = (ulong)Marshal.ReadInt64(buf, 8);
                return new ulong[] { frsize * (ulong)Marshal.ReadInt64(buf, 16), frsize * (ulong)Marshal.ReadInt64(buf, 24) };
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }
        }

        internal static string Read(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        // major:minor -> mount point (the mount of the device's root; "/" wins).
        private static Dictionary<string, string> Mounts()
        {
            Dictionary<string, string> mounts = new Dictionary<string, string>();
            string text = Read("/proc/self/mountinfo") ?? "";
            foreach (string line in text.Split('\n'))
            {
                string[] f = line.Split(' ');
                if (f.Length < 5 || f[3] != "/")
                {
                    continue;
                }

                string point = Unescape(f[4]);
                string current;
                if (!mounts.TryGetValue(f[2], out current) || point == "/")
                {
                    mounts[f[2]] = point;
                }
            }

            return mounts;
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 3 < s.Length)
                {
                    sb.Append((char)Convert.ToInt32(s.Substring(i + 1, 3), 8));
                    i += 3;
                }
                else
                {
                    sb.Append(s[i]);
                }
            }

            return sb.ToString();
        }

        private static void ProbeFileSystem(LinuxVolume v)
        {
            string fsId = null;
            byte[] sb = ReadDevice(v.DevicePath, 0, 2048);
            if (sb != null && sb[1080] == 0x53 && sb[1081] == 0xEF)
            {
                v.FileSystem = "ext";
                v.Label = Text(sb, 1024 + 120, 16);
                fsId = new Guid(BigEndianGuid(sb, 1024 + 104)).ToString();
            }
            else if (sb != null && Encoding.ASCII.GetString(sb, 3, 8) == "NTFS    ")
            {
                v.FileSystem = "NTFS";
                v.Label = NtfsLabel(v.DevicePath, sb);
                fsId = BitConverter.ToUInt64(sb, 0x48).ToString("X16");
            }
            else if (sb != null && sb[510] == 0x55 && sb[511] == 0xAA && (Encoding.ASCII.GetString(sb, 0x52, 3) == "FAT" || Encoding.ASCII.GetString(sb, 0x36, 3) == "FAT"))
            {
                bool fat32 = Encoding.ASCII.GetString(sb, 0x52, 3) == "FAT";
                // FAT12, FAT16 and FAT32 all report "FAT" here, whereas Windows reports a FAT32
                // volume as "FAT32".
                v.FileSystem = "FAT";
                v.Label = Text(sb, fat32 ? 0x47 : 0x2B, 11);
                fsId = BitConverter.ToUInt32(sb, fat32 ? 0x43 : 0x27).ToString("X8");
                if (v.Label == "NO NAME")
                {
                    v.Label = null;
                }
            }

            string byLabel = Link("/dev/disk/by-label", v.Name);
            if (byLabel != null)
            {
                v.Label = System.Text.RegularExpressions.Regex.Replace(byLabel, @"\\x([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            }

            string partUuid = Link("/dev/disk/by-partuuid", v.Name);
            Guid guid;
            if (partUuid == null || !Guid.TryParse(partUuid, out guid))
            {
                // No GPT partition id: a stable id made from the disk, the partition and the file system.
                string seed = v.Disk.Caption + "|" + v.Disk.Name + "|" + v.PartitionIndex + "|" + v.PartitionBytes + "|" + fsId;
                using (MD5 md5 = MD5.Create())
                {
                    guid = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(seed)));
                }
            }

            v.VolumeGuid = guid.ToString();
            if (v.FileSystem == null && v.MountPoint != null)
            {
                string[] lines = (Read("/proc/self/mountinfo") ?? "").Split('\n');
                foreach (string line in lines)
                {
                    string[] f = line.Split(' ');
                    int dash = Array.IndexOf(f, "-");
                    if (f.Length > 4 && f[2] == v.MajorMinor && dash > 0 && dash + 1 < f.Length)
                    {
                        v.FileSystem = f[dash + 1];
                        break;
                    }
                }
            }
        }

        // Name in a /dev/disk/by-* folder whose link points at the device, or null.
        private static string Link(string folder, string deviceName)
        {
            if (!Directory.Exists(folder))
            {
                return null;
            }

            foreach (string entry in Directory.GetFileSystemEntries(folder))
            {
                byte[] buf = new byte[512];
                int n = readlink(entry, buf, buf.Length);
                if (n > 0 && Path.GetFileName(Encoding.UTF8.GetString(buf, 0, n)) == deviceName)
                {
                    return Path.GetFileName(entry);
                }
            }

            return null;
        }

        private static byte[] ReadDevice(string device, long offset, int count)
        {
            try
            {
                using (FileStream fs = new FileStream(device, FileMode.Open, FileAccess.Read))
                {
                    byte[] buf = new byte[count];
                    fs.Seek(offset, SeekOrigin.Begin);
                    int read = 0;
                    while (read < count)
                    {
                        int n = fs.Read(buf, read, count - read);
                        if (n <= 0)
                        {
                            return null;
                        }

                        read += n;
                    }

                    return buf;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        // The volume name attribute (0x60) of MFT record 3 ($Volume).
        private static string NtfsLabel(string device, byte[] boot)
        {
            int bytesPerSector = BitConverter.ToUInt16(boot, 0x0B);
            int clusterBytes = bytesPerSector * boot[0x0D];
            sbyte perRecord = (sbyte)boot[0x40];
            int recordBytes = perRecord < 0 ? 1 << -perRecord : perRecord * clusterBytes;
            byte[] rec = ReadDevice(device, BitConverter.ToInt64(boot, 0x30) * clusterBytes + 3L * recordBytes, recordBytes);
            if (rec == null || Encoding.ASCII.GetString(rec, 0, 4) != "FILE")
            {
                return null;
            }

            int usa = BitConverter.ToUInt16(rec, 4);
            int usaCount = BitConverter.ToUInt16(rec, 6);
            for (int i = 1; i < usaCount && i * bytesPerSector <= recordBytes; i++)
            {
                rec[i * bytesPerSector - 2] = rec[usa + 2 * i];
                rec[i * bytesPerSector - 1] = rec[usa + 2 * i + 1];
            }

            int off = BitConverter.ToUInt16(rec, 0x14);
            while (off + 0x18 <= recordBytes)
            {
                uint type = BitConverter.ToUInt32(rec, off);
                int len = (int)BitConverter.ToUInt32(rec, off + 4);
                if (type == 0xFFFFFFFF || len <= 0)
                {
                    break;
                }

                if (type == 0x60 && rec[off + 8] == 0)
                {
                    int valueLength = (int)BitConverter.ToUInt32(rec, off + 0x10);
                    return Encoding.Unicode.GetString(rec, off + BitConverter.ToUInt16(rec, off + 0x14), valueLength);
                }

                off += len;
            }

            return null;
        }

        private static string Text(byte[] b, int offset, int count)
        {
            string s = Encoding.UTF8.GetString(b, offset, count).TrimEnd('\0', ' ');
            return s.Length == 0 ? null : s;
        }

        private static byte[] BigEndianGuid(byte[] b, int offset)
        {
            byte[] g = new byte[16];
            Array.Copy(b, offset, g, 0, 16);
            Array.Reverse(g, 0, 4);
            Array.Reverse(g, 4, 2);
            Array.Reverse(g, 6, 2);
            return g;
        }
    }
}
