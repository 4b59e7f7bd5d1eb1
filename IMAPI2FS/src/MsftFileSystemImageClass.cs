/*
 * Declares the managed wrapper class for a COM object that builds file system images, so managed
 * code can create that object with new and call it through several interfaces. No member has a
 * managed body: each is an InternalCall extern that the runtime turns into a call on the matching
 * COM interface, converting arguments as the MarshalAs attributes direct. The same operations
 * appear up to three times: as public virtual members, as explicit implementations of
 * IFileSystemImage2, and as explicit implementations of IFileSystemImage. All three copies act on
 * the one COM object instance behind the wrapper. The class keeps no fields, so it caches nothing,
 * and this code imposes no call order; any such rule lives in the COM object.
 */
namespace IMAPI2FS
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// TypeLibType 2 is the type library "can create" flag, which lets clients create this coclass
    /// directly. ComImport with the Guid below means "new" creates the COM object behind that class
    /// id. Every member here is extern, so calls go straight to the COM object and no managed body
    /// runs.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2C941FC5-975B-59BE-A960-9A2A262853A5")]
    [DefaultMember("Root")]
    [ComSourceInterfaces("IMAPI2FS.DFileSystemImageEvents\0IMAPI2FS.DFileSystemImageImportEvents\0\0")]
    [ComImport()]
    public class MsftFileSystemImageClass : IFileSystemImage3, MsftFileSystemImage, DFileSystemImageEvents_Event, IFileSystemImage2, IConnectionPointContainer, IFileSystemImage, DFileSystemImageImportEvents_Event
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        public virtual extern void SetMaxMediaBlocksFromDevice([In, MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        /// <summary>
        /// DispId ties each public member to its IDispatch member number in the COM type library.
        /// Changing a number would send late-bound calls to a different member, while early-bound
        /// calls go through the interface vtable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
        public virtual extern void ChooseImageDefaults([In, MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        /// <summary>
        /// ComAliasName only records the type library alias of the parameter type. The enum itself
        /// crosses as its underlying integer value.
        /// </summary>
        [DispId(33), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ChooseImageDefaultsForMediaType([In, ComAliasName("IMAPI2FS.IMAPI_MEDIA_PHYSICAL_TYPE")] IMAPI_MEDIA_PHYSICAL_TYPE value);
        /// <summary>
        /// The result is returned as a new runtime callable wrapper. The underlying COM object
        /// stays alive until that wrapper is collected or explicitly released.
        /// </summary>
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern FileSystemImageResult CreateResultImage();
        /// <summary>
        /// The path is copied into a new BSTR for the call. The FsiItemType value that comes back
        /// is decided by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        public virtual extern FsiItemType Exists([In, MarshalAs(UnmanagedType.BStr)] string FullPath);
        /// <summary>
        /// The BSTR returned by COM is converted to a managed string and then freed by the interop
        /// marshaler, so the caller holds no native memory afterwards.
        /// </summary>
        [DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string CalculateDiscIdentifier();
        /// <summary>
        /// The recorder goes to COM as an interface pointer, and a null argument becomes a null
        /// pointer. How that case is handled is up to the COM object.
        /// </summary>
        [DispId(19), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern FsiFileSystems IdentifyFileSystemsOnDisc([In, MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        /// <summary>
        /// The parameter and the result share the FsiFileSystems flags type. A flags value returned
        /// by IdentifyFileSystemsOnDisc can therefore be passed straight in with no conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        public virtual extern FsiFileSystems GetDefaultFileSystemForImport([In] FsiFileSystems fileSystems);
        /// <summary>
        /// No PreserveSig is applied anywhere in the class. A failing HRESULT from this or any
        /// other member therefore surfaces as a managed exception instead of a return code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
        public virtual extern FsiFileSystems ImportFileSystem();
        [DispId(22), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ImportSpecificFileSystem([In] FsiFileSystems fileSystemToUse);
        /// <summary>
        /// ChangePoint is a plain int, the same type the ChangePoint properties return, so a value
        /// read there can be handed back here unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
        public virtual extern void RollbackToChangePoint([In] int ChangePoint);
        [DispId(24), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LockInChangePoint();
        /// <summary>
        /// Name crosses as a BSTR, and the result comes back as an interface wrapper for the new
        /// directory item.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IFsiDirectoryItem CreateDirectoryItem([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Uses the same marshaling as CreateDirectoryItem, except that the wrapper is typed
        /// IFsiFileItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IFsiFileItem CreateFileItem([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// With no MarshalAs on the return, the bool comes back from COM as a VARIANT_BOOL. DispId
        /// 70 lies outside the 15 to 36 range of the other public members, yet like them it must
        /// match the type library.
        /// </summary>
        [DispId(70), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ProbeSpecificFileSystem([In] FsiFileSystems fileSystemToProbe);
        
        /// <summary>
        /// The members from here down to EnumConnectionPoints implement IFileSystemImage2
        /// explicitly. They are reachable only through an IFileSystemImage2 reference, even where a
        /// public method with the same name exists above.
        /// </summary>
        extern IFsiDirectoryItem IFileSystemImage2.Root
        {
            // Only a getter is declared, so through IFileSystemImage2 the root directory can be
            // read but not replaced. Each read yields an interface wrapper for the COM directory
            // object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Block counts and positions are signed 32-bit ints. Any block arithmetic done by callers
        /// on these values can overflow int and should be widened first.
        /// </summary>
        extern int IFileSystemImage2.SessionStartBlock
        {
            // The getter and the setter each map to their own COM accessor. [param: In] marks the
            // value as sent to COM only, with nothing copied back.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// This is the same int get/set pair as SessionStartBlock, bound to a different pair of COM
        /// accessors.
        /// </summary>
        extern int IFileSystemImage2.FreeMediaBlocks
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// This is the explicit twin of the public SetMaxMediaBlocksFromDevice. It carries no
        /// DispId of its own and is routed through the IFileSystemImage2 interface definition.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage2.SetMaxMediaBlocksFromDevice([In, MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        
        /// <summary>
        /// No setter is declared, so through this interface the count can only be queried.
        /// </summary>
        extern int IFileSystemImage2.UsedBlocks
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The volume name crosses as a BSTR in both directions. A null value is passed as a null
        /// BSTR, and what the COM side does with it is up to that object.
        /// </summary>
        extern string IFileSystemImage2.VolumeName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // [param: In] with BStr copies the managed string into a BSTR for the call only. That
            // BSTR is not copied back into the caller's string.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// This is a get-only BStr property; this interface offers no way to set it.
        /// </summary>
        extern string IFileSystemImage2.ImportedVolumeName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Boot options travel as a COM interface pointer, so the getter hands back a wrapper
        /// around the COM object itself, not a managed copy of it.
        /// </summary>
        extern BootOptions IFileSystemImage2.BootImageOptions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // The setter passes the underlying interface pointer of the wrapper it is given. The
            // COM object therefore receives the same BootOptions object the caller holds, not a
            // copy.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// FileCount and DirectoryCount are read-only and ask the COM object on every access, since
        /// this class stores nothing.
        /// </summary>
        extern int IFileSystemImage2.FileCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IFileSystemImage2.DirectoryCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern string IFileSystemImage2.WorkingDirectory
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ChangePoint has no setter here, and this class exposes no member that writes it
        /// directly.
        /// </summary>
        extern int IFileSystemImage2.ChangePoint
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Setting this flag sends it to the COM object at once, and reading it queries the COM
        /// object again each time.
        /// </summary>
        extern bool IFileSystemImage2.StrictFileSystemCompliance
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Uses the same bool get/set pattern as StrictFileSystemCompliance, on its own COM
        /// accessors.
        /// </summary>
        extern bool IFileSystemImage2.UseRestrictedCharacterSet
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// FileSystemsToCreate takes a flags value, so several file systems can be requested at
        /// once by OR-ing FsiFileSystems bits.
        /// </summary>
        extern FsiFileSystems IFileSystemImage2.FileSystemsToCreate
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // The setter replaces the whole flags value. To add one file system, a caller reads
            // the current value, ORs in the new bit and writes the result back.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern FsiFileSystems IFileSystemImage2.FileSystemsSupported
        {
            // This property is read-only. A caller can test a request against it: (requested &
            // ~supported) != 0 means at least one requested bit is not in the supported set.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// UDFRevision is a plain int in both directions with no check on this side. An unsupported
        /// value is rejected, if at all, by the COM object.
        /// </summary>
        extern int IFileSystemImage2.UDFRevision
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// A System.Array on a COM interface is marshaled as a SAFEARRAY by default. Element types
        /// come from the COM side, so callers must cast the elements themselves.
        /// </summary>
        extern Array IFileSystemImage2.UDFRevisionsSupported
        {
            // Each read converts a fresh SAFEARRAY, so reading this property inside a loop repeats
            // both the COM call and the copy.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is the explicit twin of the public ChooseImageDefaults. It is reached only when the
        /// object is typed as IFileSystemImage2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage2.ChooseImageDefaults([In, MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage2.ChooseImageDefaultsForMediaType([In, ComAliasName("IMAPI2FS.IMAPI_MEDIA_PHYSICAL_TYPE")] IMAPI_MEDIA_PHYSICAL_TYPE value);
        
        /// <summary>
        /// Uses the same int get/set pattern as UDFRevision; the accepted values can be listed
        /// through ISO9660InterchangeLevelsSupported below.
        /// </summary>
        extern int IFileSystemImage2.ISO9660InterchangeLevel
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// This property is read-only and is marshaled like UDFRevisionsSupported.
        /// </summary>
        extern Array IFileSystemImage2.ISO9660InterchangeLevelsSupported
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This explicit twin of CreateResultImage returns its own wrapper, which follows the same
        /// lifetime rule as the public method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FileSystemImageResult IFileSystemImage2.CreateResultImage();
        
        /// <summary>
        /// Routes to the IFileSystemImage2 Exists entry, with the same marshaling as the public
        /// Exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FsiItemType IFileSystemImage2.Exists([In, MarshalAs(UnmanagedType.BStr)] string FullPath);
        
        /// <summary>
        /// CalculateDiscIdentifier and the import methods that follow mirror the public members of
        /// the same names, with identical marshaling, but bind to IFileSystemImage2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IFileSystemImage2.CalculateDiscIdentifier();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FsiFileSystems IFileSystemImage2.IdentifyFileSystemsOnDisc([In, MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FsiFileSystems IFileSystemImage2.GetDefaultFileSystemForImport([In] FsiFileSystems fileSystems);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FsiFileSystems IFileSystemImage2.ImportFileSystem();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage2.ImportSpecificFileSystem([In] FsiFileSystems fileSystemToUse);
        
        /// <summary>
        /// RollbackToChangePoint and LockInChangePoint below are both void, so a failure reaches
        /// the caller only as an exception raised from the HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage2.RollbackToChangePoint([In] int ChangePoint);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage2.LockInChangePoint();
        
        /// <summary>
        /// These are the explicit twins of the two item factories. Through IFileSystemImage2 their
        /// results have the same types as the public versions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IFsiDirectoryItem IFileSystemImage2.CreateDirectoryItem([In, MarshalAs(UnmanagedType.BStr)] string Name);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IFsiFileItem IFileSystemImage2.CreateFileItem([In, MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// VolumeNameUDF, VolumeNameJoliet and VolumeNameISO9660 are get-only BStr strings, kept
        /// apart from the settable VolumeName.
        /// </summary>
        extern string IFileSystemImage2.VolumeNameUDF
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IFileSystemImage2.VolumeNameJoliet
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        extern string IFileSystemImage2.VolumeNameISO9660
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// StageFiles has the same bool get/set shape as its IFileSystemImage twin further down.
        /// </summary>
        extern bool IFileSystemImage2.StageFiles
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// This property is an Array both ways. The setter passes a SAFEARRAY to COM, and the
        /// getter returns a new managed array built from the SAFEARRAY it receives.
        /// </summary>
        extern Array IFileSystemImage2.MultisessionInterfaces
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // Assignment replaces the whole set at once. No member here adds a single element, so
            // callers must build the complete Array before setting it.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// BootImageOptionsArray is declared only for IFileSystemImage2. The IFileSystemImage block
        /// below has no such member, so code holding only that interface cannot reach it.
        /// </summary>
        extern Array IFileSystemImage2.BootImageOptionsArray
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// EnumConnectionPoints and FindConnectionPoint implement IConnectionPointContainer. Event
        /// hookups for the source interfaces listed on the class go through these two methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnumConnectionPoints([MarshalAs(UnmanagedType.Interface)] out IEnumConnectionPoints ppEnum);
        /// <summary>
        /// riid is passed by reference because the COM signature takes a pointer to the GUID. ppCP
        /// is an out wrapper that stays unset if the call throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FindConnectionPoint([In] ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out IConnectionPoint ppCP);
        
        /// <summary>
        /// The members from here to the end repeat the set above for IFileSystemImage. They also
        /// bind explicitly, so a call through an IFileSystemImage reference lands here and not on
        /// the IFileSystemImage2 entries.
        /// </summary>
        extern IFsiDirectoryItem IFileSystemImage.Root
        {
            // Root again has only a getter, as in the IFileSystemImage2 block.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// SessionStartBlock and the members after it keep the same types and marshaling as their
        /// IFileSystemImage2 counterparts. A value read through one interface can be written
        /// through the other without conversion.
        /// </summary>
        extern int IFileSystemImage.SessionStartBlock
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern int IFileSystemImage.FreeMediaBlocks
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// This is the IFileSystemImage twin of SetMaxMediaBlocksFromDevice. A call made on the
        /// class type itself goes to the public member instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage.SetMaxMediaBlocksFromDevice([In, MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        
        /// <summary>
        /// This property is read-only, as it is in IFileSystemImage2.
        /// </summary>
        extern int IFileSystemImage.UsedBlocks
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern string IFileSystemImage.VolumeName
        {
            // The order of attributes on an accessor does not matter, so this block marshals the
            // same way as the IFileSystemImage2 version even though its attributes are listed in a
            // different order.
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Uses the same read-only BStr getter as the IFileSystemImage2 version.
        /// </summary>
        extern string IFileSystemImage.ImportedVolumeName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Both accessors keep the interface marshaling of the IFileSystemImage2 BootImageOptions,
        /// so the same object passes through without a copy.
        /// </summary>
        extern BootOptions IFileSystemImage.BootImageOptions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
        
        extern int IFileSystemImage.FileCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern int IFileSystemImage.DirectoryCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The value crosses as a BSTR in both directions, matching the IFileSystemImage2
        /// WorkingDirectory.
        /// </summary>
        extern string IFileSystemImage.WorkingDirectory
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// This property is also get-only here. The rollback and lock methods for this interface
        /// are declared further down.
        /// </summary>
        extern int IFileSystemImage.ChangePoint
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A bool get/set pair with no MarshalAs, as in IFileSystemImage2.
        /// </summary>
        extern bool IFileSystemImage.StrictFileSystemCompliance
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern bool IFileSystemImage.UseRestrictedCharacterSet
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// This is the same flags property as in IFileSystemImage2, and its setter likewise
        /// replaces the whole value.
        /// </summary>
        extern FsiFileSystems IFileSystemImage.FileSystemsToCreate
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern FsiFileSystems IFileSystemImage.FileSystemsSupported
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// UDFRevision and UDFRevisionsSupported repeat the IFileSystemImage2 int and Array shapes
        /// unchanged.
        /// </summary>
        extern int IFileSystemImage.UDFRevision
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern Array IFileSystemImage.UDFRevisionsSupported
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// These are the ChooseImageDefaults twins for IFileSystemImage. The media type parameter
        /// keeps its ComAliasName, so the alias stays recorded for this interface too.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage.ChooseImageDefaults([In, MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage.ChooseImageDefaultsForMediaType([In, ComAliasName("IMAPI2FS.IMAPI_MEDIA_PHYSICAL_TYPE")] IMAPI_MEDIA_PHYSICAL_TYPE value);
        
        /// <summary>
        /// ISO9660InterchangeLevel and its supported list match the IFileSystemImage2 pair.
        /// </summary>
        extern int IFileSystemImage.ISO9660InterchangeLevel
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        extern Array IFileSystemImage.ISO9660InterchangeLevelsSupported
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Calling through IFileSystemImage returns its own result wrapper, which follows the same
        /// release rule as the public method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern FileSystemImageResult IFileSystemImage.CreateResultImage();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FsiItemType IFileSystemImage.Exists([In, MarshalAs(UnmanagedType.BStr)] string FullPath);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string IFileSystemImage.CalculateDiscIdentifier();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FsiFileSystems IFileSystemImage.IdentifyFileSystemsOnDisc([In, MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FsiFileSystems IFileSystemImage.GetDefaultFileSystemForImport([In] FsiFileSystems fileSystems);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern FsiFileSystems IFileSystemImage.ImportFileSystem();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage.ImportSpecificFileSystem([In] FsiFileSystems fileSystemToUse);
        
        /// <summary>
        /// The int argument has the same type as the IFileSystemImage ChangePoint getter above, so
        /// a value read there can be passed straight back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage.RollbackToChangePoint([In] int ChangePoint);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IFileSystemImage.LockInChangePoint();
        
        /// <summary>
        /// These item factories return the same wrapper types as the other two copies.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern IFsiDirectoryItem IFileSystemImage.CreateDirectoryItem([In, MarshalAs(UnmanagedType.BStr)] string Name);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IFsiFileItem IFileSystemImage.CreateFileItem([In, MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// The three per-file-system volume names are get-only in this interface as well.
        /// </summary>
        extern string IFileSystemImage.VolumeNameUDF
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern string IFileSystemImage.VolumeNameJoliet
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern string IFileSystemImage.VolumeNameISO9660
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// StageFiles is a plain bool property. Under default COM interop marshaling it crosses as
        /// VARIANT_BOOL in both the getter and the setter.
        /// </summary>
        extern bool IFileSystemImage.StageFiles
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// As in the IFileSystemImage2 version, assigning replaces the whole array.
        /// </summary>
        extern Array IFileSystemImage.MultisessionInterfaces
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
    }
}
