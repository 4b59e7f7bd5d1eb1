// Stand-in for the IMAPI2FS file system image (ProgID IMAPI2FS.MsftFileSystemImage): builds the ISO-9660/Joliet image with DiscUtils.
using System;
using System.IO;
using System.Runtime.InteropServices;
using DiscUtils.Iso9660;

namespace IMAPI2Stub
{
    /// <summary>
    /// Collects a folder tree under Root and, on CreateResultImage, hands it to DiscUtils'
    /// CDBuilder (Joliet names, El Torito no-emulation boot image when one is set). The image may
    /// not exceed the free blocks taken from the recorder by ChooseImageDefaults.
    /// </summary>
    [ProgId("IMAPI2FS.MsftFileSystemImage")]
    [ComVisible(true)]
    public class MsftFileSystemImage : IMAPI2FS.IFileSystemImage
    {
        private readonly FsiDirectoryItem m_Root = new FsiDirectoryItem("\\");
        private BootOptions m_Boot;

        public IMAPI2FS.IFsiDirectoryItem Root
        {
            get { return m_Root; }
        }

        public int FreeMediaBlocks { get; set; }

        public string VolumeName { get; set; }

        public IMAPI2FS.FsiFileSystems FileSystemsToCreate { get; set; }

        public IMAPI2FS.BootOptions BootImageOptions
        {
            get { return m_Boot; }
            set { m_Boot = (BootOptions)value; }
        }

        /// <summary>Sizes the image for the disc in the recorder.</summary>
        public void ChooseImageDefaults(IMAPI2FS.IDiscRecorder2 discRecorder)
        {
            StubDrive drive = ((MsftDiscRecorder2)discRecorder).Drive;
            FreeMediaBlocks = drive.IsUsed ? 0 : StubDrive.DVD_SECTORS;
            FileSystemsToCreate = IMAPI2FS.FsiFileSystems.FsiFileSystemISO9660 | IMAPI2FS.FsiFileSystems.FsiFileSystemJoliet;
        }

        public IMAPI2FS.FsiItemType Exists(string FullPath)
        {
            return m_Root.Find(FullPath);
        }

        public IMAPI2FS.FileSystemImageResult CreateResultImage()
        {
            CDBuilder builder = new CDBuilder();
            builder.UseJoliet = (FileSystemsToCreate & IMAPI2FS.FsiFileSystems.FsiFileSystemJoliet) != 0;
            builder.VolumeIdentifier = IsoVolumeName(VolumeName);
            m_Root.Walk(
                dir => builder.AddDirectory(dir),
                (file, source) =>
                {
                    if (source is string)
                    {
                        builder.AddFile(file, (string)source);
                    }
                    else
                    {
                        builder.AddFile(file, new StreamOnComStream((IMAPI2FS.FsiStream)source));
                    }
                });
            if (m_Boot != null && m_Boot.BootImage != null)
            {
                builder.SetBootImage(new StreamOnComStream(m_Boot.BootImage), BootDeviceEmulation.NoEmulation, 0);
            }
            Stream image = builder.Build();
            long blocks = (image.Length + 2047) / 2048;
            if (blocks > FreeMediaBlocks)
            {
                throw new COMException("The image (" + blocks + " blocks) does not fit the " + FreeMediaBlocks + " free blocks.", unchecked((int)0xC0AAB120));
            }
            return new FileSystemImageResult(new ComStream(image));
        }

        /// <summary>ISO-9660 volume names are upper case letters, digits and "_", 32 at most.</summary>
        private static string IsoVolumeName(string name)
        {
            char[] chars = (name ?? "").ToUpperInvariant().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (!((chars[i] >= 'A' && chars[i] <= 'Z') || (chars[i] >= '0' && chars[i] <= '9')))
                {
                    chars[i] = '_';
                }
            }
            string result = new string(chars);
            return result.Length > 32 ? result.Substring(0, 32) : result;
        }
            // Not called by the engine.
        public int SessionStartBlock { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public void SetMaxMediaBlocksFromDevice(IMAPI2FS.IDiscRecorder2 discRecorder) { throw new NotImplementedException(); }
        public int UsedBlocks { get { throw new NotImplementedException(); } }
        public string ImportedVolumeName { get { throw new NotImplementedException(); } }
        public int FileCount { get { throw new NotImplementedException(); } }
        public int DirectoryCount { get { throw new NotImplementedException(); } }
        public string WorkingDirectory { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public int ChangePoint { get { throw new NotImplementedException(); } }
        public bool StrictFileSystemCompliance { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public bool UseRestrictedCharacterSet { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public IMAPI2FS.FsiFileSystems FileSystemsSupported { get { throw new NotImplementedException(); } }
        public int UDFRevision { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public Array UDFRevisionsSupported { get { throw new NotImplementedException(); } }
        public void ChooseImageDefaultsForMediaType(IMAPI2FS.IMAPI_MEDIA_PHYSICAL_TYPE value) { throw new NotImplementedException(); }
        public int ISO9660InterchangeLevel { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public Array ISO9660InterchangeLevelsSupported { get { throw new NotImplementedException(); } }
        public string CalculateDiscIdentifier() { throw new NotImplementedException(); }
        public IMAPI2FS.FsiFileSystems IdentifyFileSystemsOnDisc(IMAPI2FS.IDiscRecorder2 discRecorder) { throw new NotImplementedException(); }
        public IMAPI2FS.FsiFileSystems GetDefaultFileSystemForImport(IMAPI2FS.FsiFileSystems fileSystems) { throw new NotImplementedException(); }
        public IMAPI2FS.FsiFileSystems ImportFileSystem() { throw new NotImplementedException(); }
        public void ImportSpecificFileSystem(IMAPI2FS.FsiFileSystems fileSystemToUse) { throw new NotImplementedException(); }
        public void RollbackToChangePoint(int ChangePoint) { throw new NotImplementedException(); }
        public void LockInChangePoint() { throw new NotImplementedException(); }
        public IMAPI2FS.IFsiDirectoryItem CreateDirectoryItem(string Name) { throw new NotImplementedException(); }
        public IMAPI2FS.IFsiFileItem CreateFileItem(string Name) { throw new NotImplementedException(); }
        public string VolumeNameUDF { get { throw new NotImplementedException(); } }
        public string VolumeNameJoliet { get { throw new NotImplementedException(); } }
        public string VolumeNameISO9660 { get { throw new NotImplementedException(); } }
        public bool StageFiles { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public Array MultisessionInterfaces { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }
}
