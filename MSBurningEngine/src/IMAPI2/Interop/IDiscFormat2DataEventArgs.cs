/*
 * Declares, in COM slot order, the properties read from the args object of each progress update
 * during a data write. Moving, adding or removing a member would shift every later slot.
 */
using System.Runtime.InteropServices;
using System;

namespace IMAPI2.Interop
{
    /// <summary>
    /// The args object of DiscFormat2Data_Events.Update. The first seven slots come from
    /// IWriteEngine2EventArgs; block numbers are sectors, times are seconds.
    /// </summary>
    [ComImport, Guid("2735413D-7F64-5B0F-8F00-5D77AFBE261E"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IDiscFormat2DataEventArgs
    {
        [DispId(0x100)]
        int StartLba { get; }

        /// <summary>
        /// Together with StartLba it gives the span being written. For example, StartLba 0 and
        /// SectorCount 1000 cover sectors 0 to 999.
        /// </summary>
        [DispId(0x101)]
        int SectorCount { get; }

        [DispId(0x102)]
        int LastReadLba { get; }

        [DispId(0x103)]
        int LastWrittenLba { get; }

        [DispId(0x106)]
        int TotalSystemBuffer { get; }

        [DispId(0x107)]
        int UsedSystemBuffer { get; }

        [DispId(0x108)]
        int FreeSystemBuffer { get; }

        [DispId(0x300)]
        int ElapsedTime { get; }

        [DispId(0x301)]
        int RemainingTime { get; }

        [DispId(0x302)]
        int TotalTime { get; }

        [DispId(0x303)]
        IMAPI_FORMAT2_DATA_WRITE_ACTION CurrentAction { get; }
    }
}
