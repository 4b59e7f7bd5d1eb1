// Stand-in for the IMAPI2 disc recorder (ProgID IMAPI2.MsftDiscRecorder2): one folder drive of IMAPI2_STUB_DRIVES.
using System;
using System.Runtime.InteropServices;

namespace IMAPI2Stub
{
    /// <summary>
    /// A DVD burner whose tray is a StubDrive. It is both recorder interfaces (IMAPI2 and
    /// IMAPI2FS), as the one COM object is on Windows.
    /// </summary>
    [ProgId("IMAPI2.MsftDiscRecorder2")]
    [ComVisible(true)]
    public class MsftDiscRecorder2 : IMAPI2.Interop.IDiscRecorder2, IMAPI2FS.IDiscRecorder2
    {
        public StubDrive Drive;

        public void InitializeDiscRecorder(string recorderUniqueId)
        {
            // Unlike IMAPI2, initialising here also mounts the disc's files under the drive
            // letter.
            Drive = StubDrive.Find(recorderUniqueId);
            Drive.Mount();
        }

        public void EjectMedia()
        {
            Drive.Eject();
        }

        public void AcquireExclusiveAccess(bool force, string clientName)
        {
            if (Drive.ExclusiveCount > 0 && Drive.ExclusiveOwner != clientName && !force)
            {
                throw new COMException("The drive is in use by " + Drive.ExclusiveOwner, unchecked((int)0xC0AA0210));
            }
            Drive.ExclusiveOwner = clientName;
            Drive.ExclusiveCount++;
        }

        public void ReleaseExclusiveAccess()
        {
            if (Drive.ExclusiveCount > 0)
            {
                Drive.ExclusiveCount--;
            }
        }

        public string ActiveDiscRecorder
        {
            get { return Drive.UniqueId; }
        }

        public string VendorId
        {
            // Fixed text in this stub, where IMAPI2 reports the drive's own vendor ID.
            get { return "IMAPI2ST"; }
        }

        public string ProductId
        {
            get { return "FOLDER DVD-RW " + Drive.Letter; }
        }

        public object[] VolumePathNames
        {
            get { return new object[] { Drive.Letter + ":\\" }; }
        }

        /// <summary>CD-ROM, CD-R, CD-RW, DVD-ROM, DVD-R, DVD-RW, DVD+RW, DVD+R.</summary>
        public object[] SupportedProfiles
        {
            get { return new object[] { 0x08, 0x09, 0x0A, 0x10, 0x11, 0x14, 0x1A, 0x1B }; }
        }

        // Not called by the engine.
        public void CloseTray() { throw new NotImplementedException(); }
        /// <summary>
        /// These members throw NotImplementedException in this stub, whereas IMAPI2 answers them
        /// from the drive.
        /// </summary>
        public void DisableMcn() { throw new NotImplementedException(); }
        public void EnableMcn() { throw new NotImplementedException(); }
        public string ProductRevision { get { throw new NotImplementedException(); } }
        public string VolumeName { get { throw new NotImplementedException(); } }
        public bool DeviceCanLoadMedia { get { throw new NotImplementedException(); } }
        public int LegacyDeviceNumber { get { throw new NotImplementedException(); } }
        public object[] SupportedFeaturePages { get { throw new NotImplementedException(); } }
        public object[] CurrentFeaturePages { get { throw new NotImplementedException(); } }
    }
}
