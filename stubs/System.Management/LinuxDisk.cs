// Stand-in data for System.Management: one disk of this Linux machine (as WMI's Win32_DiskDrive sees a disk).
namespace System.Management
{
    internal class LinuxDisk
    {
        public string Name;
        public int Index;
        public string Caption;
        public bool Removable;
    }
}
