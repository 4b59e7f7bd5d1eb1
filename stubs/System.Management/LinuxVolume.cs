// Stand-in data for System.Management: one partition of this Linux machine (a WMI volume / logical disk).
namespace System.Management
{
    internal class LinuxVolume
    {
        public string Name;
        public string DevicePath;
        public string MajorMinor;
        public LinuxDisk Disk;
        public int PartitionIndex;
        public long PartitionBytes;
        public string MountPoint;
        public string FileSystem;
        public string Label;
        public string VolumeGuid;
        public string DriveLetter;
    }
}
