/*
 * Declares the managed face of an unmanaged COM dual interface that builds a file system image:
 * callers set its properties, add items and import existing file systems, then ask for a result
 * image. No managed code runs here, because every accessor and method is an InternalCall that the
 * runtime forwards to the COM object. Arguments and results cross the boundary as BSTR strings,
 * interface pointers, ints, bools, enums and untyped arrays. The native vtable is laid out in the
 * order the members are declared, so that order must stay as it is.
 */
namespace IMAPI2FS { 
    
    
    /// <summary>
    /// Makes Root the default member, so late-bound callers that use the object without naming a
    /// member reach the same getter as DISPID 0.
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Root")]
    [System.Runtime.InteropServices.GuidAttribute("2C941FE1-975B-59BE-A960-9A2A262853A5")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IFileSystemImage {
    
        /// <summary>
        /// DISPID 0 is the default value of a dispatch interface, which matches the DefaultMember
        /// attribute on the interface; the property is get-only, so callers change the tree through
        /// the returned item and cannot replace the root.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        IFsiDirectoryItem Root {
            // The directory item comes back as a COM interface pointer, and the runtime wraps it
            // in a runtime-callable wrapper typed as IFsiDirectoryItem.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A plain int read and written across the boundary; the COM object does any range
        /// checking, and a rejected value surfaces as an exception from the setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int SessionStartBlock {
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The In attribute marks the new value as passed only into the COM object, so nothing
            // is copied back after the call.
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Like SessionStartBlock this is a read-write int, and the setter sends its value into the
        /// COM object only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int FreeMediaBlocks {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// The DispId here is 36, not 3, and yet the member sits in the fourth slot: vtable order
        /// comes from declaration order while late binding uses the DispId, so the two numbering
        /// schemes are independent and neither may be changed to match the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetMaxMediaBlocksFromDevice([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        
        /// <summary>
        /// Get-only, so the count can only be read here; it is computed on the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int UsedBlocks {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Both accessors marshal the string as a BSTR, so the runtime allocates the native string
        /// for the setter and frees the one that the getter returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        string VolumeName {
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The BSTR passed in is allocated by the runtime for the call and released after it,
            // so the COM object gets no lasting ownership of that buffer.
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Read-only BSTR, kept apart from the writable VolumeName above; nothing in this
        /// declaration links their values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        string ImportedVolumeName {
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The value is sent and received as an interface pointer typed by the BootOptions class,
        /// so a setter argument must be an object that COM can expose through an interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        BootOptions BootImageOptions {
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// FileCount and DirectoryCount are get-only ints computed by the COM object, so the
        /// managed side can read them but never set them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int FileCount {
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        int DirectoryCount {
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A read-write BSTR property with the same string marshaling as VolumeName.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        string WorkingDirectory {
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Get-only int. RollbackToChangePoint below takes an int parameter with the same name, and
        /// that name is the only link between the two that this declaration shows.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int ChangePoint {
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Without a MarshalAs attribute a bool in a COM interface member travels as a
        /// VARIANT_BOOL, so the native side sees -1 for true and 0 for false rather than a 4-byte
        /// BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        bool StrictFileSystemCompliance {
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Another read-write VARIANT_BOOL property whose meaning is enforced on the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        bool UseRestrictedCharacterSet {
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// The FsiFileSystems enum value passes as its underlying integer, so combined flag values
        /// reach the COM object unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        FsiFileSystems FileSystemsToCreate {
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Get-only counterpart of FileSystemsToCreate, typed with the same enum.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        FsiFileSystems FileSystemsSupported {
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DispId 37 is declared after DispIds up to 14, which again shows that slot order and
        /// DispId order differ here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        int UDFRevision {
            [System.Runtime.InteropServices.DispIdAttribute(37)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(37)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Typed only as System.Array, so the element type is not declared in this interface and
        /// callers must inspect the elements at run time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        System.Array UDFRevisionsSupported {
            [System.Runtime.InteropServices.DispIdAttribute(31)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Takes the recorder as an interface pointer; the same IDiscRecorder2 type is also
        /// accepted by SetMaxMediaBlocksFromDevice and IdentifyFileSystemsOnDisc.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ChooseImageDefaults([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        
        /// <summary>
        /// ComAliasName records the enum's type-library name for tools; at run time the value still
        /// passes as the underlying integer of IMAPI_MEDIA_PHYSICAL_TYPE.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ChooseImageDefaultsForMediaType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("IMAPI2FS.IMAPI_MEDIA_PHYSICAL_TYPE")] IMAPI_MEDIA_PHYSICAL_TYPE value);
        
        /// <summary>
        /// A read-write int paired with the get-only array of supported values below, following the
        /// same pattern as UDFRevision.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        int ISO9660InterchangeLevel {
            [System.Runtime.InteropServices.DispIdAttribute(34)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(34)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Like UDFRevisionsSupported, the array has no declared element type here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        System.Array ISO9660InterchangeLevelsSupported {
            [System.Runtime.InteropServices.DispIdAttribute(38)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The return type is the FileSystemImageResult class, marshaled as an interface pointer,
        /// so the caller receives a wrapper around the COM object that the image produces.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        FileSystemImageResult CreateResultImage();
        
        /// <summary>
        /// The path goes in as a BSTR, and the answer comes back as an FsiItemType enum value
        /// instead of an exception for an ordinary lookup.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        FsiItemType Exists([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FullPath);
        
        /// <summary>
        /// Takes no arguments and returns a BSTR that the runtime converts to a managed string and
        /// then frees.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string CalculateDiscIdentifier();
        
        /// <summary>
        /// Takes the recorder by interface pointer and returns its result as FsiFileSystems flags.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        FsiFileSystems IdentifyFileSystemsOnDisc([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IDiscRecorder2 discRecorder);
        
        /// <summary>
        /// Both the argument and the result are FsiFileSystems, so a caller can pass a value
        /// received from IdentifyFileSystemsOnDisc and get one value back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        FsiFileSystems GetDefaultFileSystemForImport([System.Runtime.InteropServices.InAttribute()] FsiFileSystems fileSystems);
        
        /// <summary>
        /// Takes no parameter and returns FsiFileSystems, while ImportSpecificFileSystem below
        /// takes the value as input and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        FsiFileSystems ImportFileSystem();
        
        /// <summary>
        /// The caller chooses the FsiFileSystems value here; a value the COM object rejects
        /// surfaces as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ImportSpecificFileSystem([System.Runtime.InteropServices.InAttribute()] FsiFileSystems fileSystemToUse);
        
        /// <summary>
        /// The int argument is passed in only; this declaration does not check it against the
        /// ChangePoint getter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RollbackToChangePoint([System.Runtime.InteropServices.InAttribute()] int ChangePoint);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so success is reported only by the absence of an
        /// exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LockInChangePoint();
        
        /// <summary>
        /// The name goes in as a BSTR and the new item comes back as an IFsiDirectoryItem wrapper;
        /// this call alone does not place it anywhere in the tree reached through Root.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IFsiDirectoryItem CreateDirectoryItem([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Mirrors CreateDirectoryItem but returns an IFsiFileItem wrapper.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        IFsiFileItem CreateFileItem([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// VolumeNameUDF, VolumeNameJoliet and VolumeNameISO9660 are get-only BSTR properties with
        /// no setters, unlike VolumeName.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        string VolumeNameUDF {
            [System.Runtime.InteropServices.DispIdAttribute(27)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        string VolumeNameJoliet {
            [System.Runtime.InteropServices.DispIdAttribute(28)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        string VolumeNameISO9660 {
            [System.Runtime.InteropServices.DispIdAttribute(29)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A read-write VARIANT_BOOL property with DispId 30, declared after DispIds up to 29.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        bool StageFiles {
            [System.Runtime.InteropServices.DispIdAttribute(30)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(30)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// The only array property with a setter; whatever System.Array the caller assigns is
        /// marshaled to the COM object, and its element types are not constrained by this
        /// declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        System.Array MultisessionInterfaces {
            [System.Runtime.InteropServices.DispIdAttribute(40)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.InteropServices.DispIdAttribute(40)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
    }
}
