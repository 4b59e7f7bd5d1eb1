using System.Runtime.InteropServices;
using System;

namespace IMAPI2.Interop
{
    /// <summary>
    /// The data writer. The first five slots come from IDiscFormat2; the order is the vtable order,
    /// so Write keeps its place after every property before it.
    /// </summary>
    [ComImport, Guid("27354153-9F64-5B0F-8F00-5D77AFBE261E"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IDiscFormat2Data
    {
        [DispId(0x800)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsRecorderSupported(IDiscRecorder2 recorder);

        [DispId(0x801)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsCurrentMediaSupported(IDiscRecorder2 recorder);

        [DispId(0x700)]
        bool MediaPhysicallyBlank { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        /// <summary>
        /// Blank, or erased so that it can be written from the start.
        /// </summary>
        [DispId(0x701)]
        bool MediaHeuristicallyBlank { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0x702)]
        object[] SupportedMediaTypes { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] get; }

        [DispId(0x100)]
        IDiscRecorder2 Recorder { set; get; }

        [DispId(0x101)]
        bool BufferUnderrunFreeDisabled { [param: MarshalAs(UnmanagedType.VariantBool)] set; [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0x104)]
        bool PostgapAlreadyInImage { [param: MarshalAs(UnmanagedType.VariantBool)] set; [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0x106)]
        IMAPI_FORMAT2_DATA_MEDIA_STATE CurrentMediaStatus { get; }

        [DispId(0x107)]
        IMAPI_MEDIA_WRITE_PROTECT_STATE WriteProtectStatus { get; }

        /// <summary>
        /// Sectors of 2048 bytes.
        /// </summary>
        [DispId(0x108)]
        int TotalSectorsOnMedia { get; }

        [DispId(0x109)]
        int FreeSectorsOnMedia { get; }

        [DispId(0x10A)]
        int NextWritableAddress { get; }

        [DispId(0x10B)]
        int StartAddressOfPreviousSession { get; }

        [DispId(0x10C)]
        int LastWrittenAddressOfPreviousSession { get; }

        /// <summary>
        /// True closes the disc after this session, so nothing more can be appended.
        /// </summary>
        [DispId(0x10D)]
        bool ForceMediaToBeClosed { [param: MarshalAs(UnmanagedType.VariantBool)] set; [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0x10E)]
        bool DisableConsumerDvdCompatibilityMode { [param: MarshalAs(UnmanagedType.VariantBool)] set; [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0x10F)]
        IMAPI_MEDIA_PHYSICAL_TYPE CurrentPhysicalMediaType { get; }

        [DispId(0x110)]
        string ClientName { [param: MarshalAs(UnmanagedType.BStr)] set; [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x111)]
        int RequestedWriteSpeed { get; }

        [DispId(0x112)]
        bool RequestedRotationTypeIsPureCAV { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0x113)]
        int CurrentWriteSpeed { get; }

        [DispId(0x114)]
        bool CurrentRotationTypeIsPureCAV { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0x115)]
        object[] SupportedWriteSpeeds { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] get; }

        [DispId(0x116)]
        object[] SupportedWriteSpeedDescriptors { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] get; }

        [DispId(0x117)]
        bool ForceOverwrite { [param: MarshalAs(UnmanagedType.VariantBool)] set; [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0x118)]
        object[] MultisessionInterfaces { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] get; }

        /// <summary>
        /// Blocks until the whole stream is on the disc; progress arrives through the Update event
        /// of DiscFormat2Data_Events meanwhile.
        /// </summary>
        [DispId(0x200)]
        void Write([In, MarshalAs(UnmanagedType.Interface)] System.Runtime.InteropServices.ComTypes.IStream data);
    }
}
