// Stand-in for the IMAPI2 write progress object passed with the data writer's Update event.
using System;
using System.Runtime.InteropServices;
using IMAPI2.Interop;

namespace IMAPI2Stub
{
    [ComVisible(true)]
    public class DiscFormat2DataEventArgs : IDiscFormat2DataEventArgs
    {
        public int StartLba { get; set; }
        public int SectorCount { get; set; }
        public int LastWrittenLba { get; set; }
        public int ElapsedTime { get; set; }
        public int RemainingTime { get; set; }
        public int TotalTime { get; set; }
        public IMAPI_FORMAT2_DATA_WRITE_ACTION CurrentAction { get; set; }

        // Not read by the engine.
        public int LastReadLba { get { throw new NotImplementedException(); } }
        public int TotalSystemBuffer { get { throw new NotImplementedException(); } }
        public int UsedSystemBuffer { get { throw new NotImplementedException(); } }
        public int FreeSystemBuffer { get { throw new NotImplementedException(); } }
    }
}
