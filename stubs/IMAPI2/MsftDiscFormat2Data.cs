// Stand-in for the IMAPI2 data writer (ProgID IMAPI2.MsftDiscFormat2Data): writes the image it is given onto a folder drive.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using IMAPI2.Interop;

namespace IMAPI2Stub
{
    /// <summary>
    /// The disc in the recorder's StubDrive is a DVD-R: blank until an image is written, then
    /// closed. Write copies the image stream to the drive (raising Update as it goes), after which
    /// the disc's files show under the drive letter.
    /// </summary>
    [ProgId("IMAPI2.MsftDiscFormat2Data")]
    [ComVisible(true)]
    public class MsftDiscFormat2Data : IDiscFormat2Data, DiscFormat2Data_Events
    {
        private const int SECTOR = 2048;
        private MsftDiscRecorder2 m_Recorder;

        public event DiscFormat2Data_EventsHandler Update;

        public IDiscRecorder2 Recorder
        {
            set { m_Recorder = (MsftDiscRecorder2)value; }
            get { return m_Recorder; }
        }

        public bool ForceMediaToBeClosed { set; get; }

        public string ClientName { set; get; }

        public bool IsRecorderSupported(IDiscRecorder2 recorder)
        {
            return recorder is MsftDiscRecorder2;
        }

        public bool IsCurrentMediaSupported(IDiscRecorder2 recorder)
        {
            return recorder is MsftDiscRecorder2;
        }

        public bool MediaPhysicallyBlank
        {
            get { return !m_Recorder.Drive.IsUsed; }
        }

        public bool MediaHeuristicallyBlank
        {
            get { return !m_Recorder.Drive.IsUsed; }
        }

        public IMAPI_MEDIA_PHYSICAL_TYPE CurrentPhysicalMediaType
        {
            get { return IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDDASHR; }
        }

        public IMAPI_FORMAT2_DATA_MEDIA_STATE CurrentMediaStatus
        {
            get
            {
                return m_Recorder.Drive.IsUsed
                    ? IMAPI_FORMAT2_DATA_MEDIA_STATE.IMAPI_FORMAT2_DATA_MEDIA_STATE_FINALIZED | IMAPI_FORMAT2_DATA_MEDIA_STATE.IMAPI_FORMAT2_DATA_MEDIA_STATE_NON_EMPTY_SESSION
                    : IMAPI_FORMAT2_DATA_MEDIA_STATE.IMAPI_FORMAT2_DATA_MEDIA_STATE_BLANK;
            }
        }

        public int TotalSectorsOnMedia
        {
            get { return StubDrive.DVD_SECTORS; }
        }

        public int FreeSectorsOnMedia
        {
            get { return m_Recorder.Drive.IsUsed ? 0 : StubDrive.DVD_SECTORS; }
        }

        /// <summary>
        /// Copies the image to the disc 1 MB at a time, raising Update (writing-data action) after
        /// each chunk; refuses a used disc and an image larger than the disc.
        /// </summary>
        public void Write(System.Runtime.InteropServices.ComTypes.IStream data)
        {
            StubDrive drive = m_Recorder.Drive;
            if (drive.IsUsed)
            {
                throw new COMException("The media is not blank.", unchecked((int)0xC0AA0404));
            }
            Stream image = new StreamOnComStream(data);
            int sectors = (int)((image.Length + SECTOR - 1) / SECTOR);
            if (sectors > FreeSectorsOnMedia)
            {
                throw new COMException("The image is larger than the free space on the media.", unchecked((int)0xC0AA0407));
            }
            string temp = drive.DiscImage + ".writing";
            Stopwatch clock = Stopwatch.StartNew();
            byte[] buffer = new byte[512 * SECTOR];
            long written = 0;
            using (FileStream output = File.Create(temp))
            {
                int n;
                while ((n = image.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, n);
                    written += n;
                    RaiseUpdate(sectors, (int)(written / SECTOR), clock.Elapsed.TotalSeconds);
                }
            }
            drive.StoreDisc(temp);
        }

        private void RaiseUpdate(int sectors, int done, double elapsed)
        {
            DiscFormat2Data_EventsHandler handler = Update;
            if (handler == null)
            {
                return;
            }
            DiscFormat2DataEventArgs args = new DiscFormat2DataEventArgs();
            args.StartLba = 0;
            args.SectorCount = sectors;
            args.LastWrittenLba = done;
            args.ElapsedTime = (int)elapsed;
            args.RemainingTime = (done > 0) ? (int)(elapsed * (sectors - done) / done) : 0;
            args.TotalTime = args.ElapsedTime + args.RemainingTime;
            args.CurrentAction = IMAPI_FORMAT2_DATA_WRITE_ACTION.IMAPI_FORMAT2_DATA_WRITE_ACTION_WRITING_DATA;
            handler(this, args);
        }

        // Not called by the engine.
        public object[] SupportedMediaTypes { get { throw new NotImplementedException(); } }
        public bool BufferUnderrunFreeDisabled { set { throw new NotImplementedException(); } get { throw new NotImplementedException(); } }
        public bool PostgapAlreadyInImage { set { throw new NotImplementedException(); } get { throw new NotImplementedException(); } }
        public IMAPI_MEDIA_WRITE_PROTECT_STATE WriteProtectStatus { get { throw new NotImplementedException(); } }
        public int NextWritableAddress { get { throw new NotImplementedException(); } }
        public int StartAddressOfPreviousSession { get { throw new NotImplementedException(); } }
        public int LastWrittenAddressOfPreviousSession { get { throw new NotImplementedException(); } }
        public bool DisableConsumerDvdCompatibilityMode { set { throw new NotImplementedException(); } get { throw new NotImplementedException(); } }
        public int RequestedWriteSpeed { get { throw new NotImplementedException(); } }
        public bool RequestedRotationTypeIsPureCAV { get { throw new NotImplementedException(); } }
        public int CurrentWriteSpeed { get { throw new NotImplementedException(); } }
        public bool CurrentRotationTypeIsPureCAV { get { throw new NotImplementedException(); } }
        public object[] SupportedWriteSpeeds { get { throw new NotImplementedException(); } }
        public object[] SupportedWriteSpeedDescriptors { get { throw new NotImplementedException(); } }
        public bool ForceOverwrite { set { throw new NotImplementedException(); } get { throw new NotImplementedException(); } }
        public object[] MultisessionInterfaces { get { throw new NotImplementedException(); } }
    }
}
