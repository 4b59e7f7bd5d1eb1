using System.Runtime.InteropServices;
using System;

namespace IMAPI2.Interop
{
    /// <summary>
    /// One optical drive. Declared in slot order up to SupportedProfiles, the last member the
    /// engine reads; the same IID is IMAPI2FS.IDiscRecorder2 on the image side.
    /// </summary>
    [ComImport, Guid("27354133-7F64-5B0F-8F00-5D77AFBE261E"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IDiscRecorder2
    {
        [DispId(0x100)]
        void EjectMedia();

        [DispId(0x101)]
        void CloseTray();

        /// <summary>
        /// force takes the drive even from another client; clientName is what other programs see
        /// as the owner.
        /// </summary>
        [DispId(0x102)]
        void AcquireExclusiveAccess([MarshalAs(UnmanagedType.VariantBool)] bool force, [MarshalAs(UnmanagedType.BStr)] string clientName);

        [DispId(0x103)]
        void ReleaseExclusiveAccess();

        [DispId(0x104)]
        void DisableMcn();

        [DispId(0x105)]
        void EnableMcn();

        /// <summary>
        /// recorderUniqueId is one of the strings IDiscMaster2 lists.
        /// </summary>
        [DispId(0x106)]
        void InitializeDiscRecorder([MarshalAs(UnmanagedType.BStr)] string recorderUniqueId);

        [DispId(0)]
        string ActiveDiscRecorder { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x201)]
        string VendorId { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x202)]
        string ProductId { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x203)]
        string ProductRevision { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x204)]
        string VolumeName { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Mount points of the drive's volume, for example "E:\"; empty when it has no letter.
        /// </summary>
        [DispId(0x205)]
        object[] VolumePathNames { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] get; }

        [DispId(0x206)]
        bool DeviceCanLoadMedia { [return: MarshalAs(UnmanagedType.VariantBool)] get; }

        [DispId(0x207)]
        int LegacyDeviceNumber { get; }

        [DispId(0x208)]
        object[] SupportedFeaturePages { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] get; }

        [DispId(0x209)]
        object[] CurrentFeaturePages { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] get; }

        /// <summary>
        /// Every media profile the drive knows (IMAPI_PROFILE_TYPE values), readable or writable.
        /// </summary>
        [DispId(0x20A)]
        object[] SupportedProfiles { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] get; }
    }
}
