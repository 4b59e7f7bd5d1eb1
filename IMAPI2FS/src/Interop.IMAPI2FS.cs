/*
 * Declares managed definitions of COM event interfaces, their matching delegates, sink classes
 * that implement those interfaces, a creatable boot options class and two enumerator classes.
 * Native code reports progress by calling Update or UpdateImport on a sink object, and each sink
 * passes the same arguments to the delegate stored in its public field. A sink does nothing while
 * that field is null. The ComImport classes have no managed bodies: the runtime sends each extern
 * method call to the underlying COM object.
 */
namespace IMAPI2FS {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Implements the import event interface in managed code so native callbacks land in
    /// UpdateImport. ClassInterfaceType.None means no extra class interface is generated, so COM
    /// sees only the implemented interface.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Interopt")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)]
    public sealed class DFileSystemImageImportEvents_SinkHelper : DFileSystemImageImportEvents
    {
        
        /// <summary>
        /// Target of forwarded import callbacks. It is public so subscribing code can assign or
        /// combine handlers directly, and while it is null every callback is dropped.
        /// </summary>
        public DFileSystemImageImportEvents_UpdateImportEventHandler m_UpdateImportDelegate;
        
        /// <summary>
        /// Integer slot kept with the sink for code outside this class. The constructor starts it
        /// at zero, and nothing in this class reads it.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Called through DFileSystemImageImportEvents and passes all seven arguments through
        /// unchanged and in the same order, so the delegate signature must stay identical to the
        /// interface method.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        public void UpdateImport(object @object, FsiFileSystems fileSystem, string currentItem, int importedDirectoryItems, int totalDirectoryItems, int importedFileItems, int totalFileItems)
        {
            // Guards against callbacks that arrive before any handler is attached, which would
            // otherwise throw a NullReferenceException inside the callback.
            if ((this.m_UpdateImportDelegate != null))
            {
                this.m_UpdateImportDelegate(@object, fileSystem, currentItem, importedDirectoryItems, totalDirectoryItems, importedFileItems, totalFileItems);
            }
        }
        
        /// <summary>
        /// Internal, so only this assembly can create sinks. Both fields start at their default
        /// values, with no handler attached.
        /// </summary>
        internal DFileSystemImageImportEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_UpdateImportDelegate = null;
        }
    }
    
    /// <summary>
    /// Same forwarding pattern as the import sink, for the four-argument progress callback.
    /// </summary>
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public sealed class DFileSystemImageEvents_SinkHelper : DFileSystemImageEvents
    {
        
        /// <summary>
        /// Receives each Update call. If several handlers are combined into this delegate, each is
        /// invoked in the order it was added.
        /// </summary>
        public DFileSystemImageEvents_UpdateEventHandler m_UpdateDelegate;
        
        /// <summary>
        /// Same role as the import sink's cookie: set and read by outside code, and zero after
        /// construction.
        /// </summary>
        public int m_dwCookie;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        public void Update(object @object, string currentFile, int copiedSectors, int totalSectors)
        {
            // Skips the call entirely when no handler is attached.
            if ((this.m_UpdateDelegate != null))
            {
                this.m_UpdateDelegate(@object, currentFile, copiedSectors, totalSectors);
            }
        }
        
        internal DFileSystemImageEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_UpdateDelegate = null;
        }
    }
    
    /// <summary>
    /// Creatable COM class. Constructing it with new makes the runtime create the native object
    /// identified by this GUID, and calls on it go to that object.
    /// </summary>
    [ComImportAttribute()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [GuidAttribute("2C941FCE-975B-59BE-A960-9A2A262853A5")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Interopt")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class BootOptionsClass : IBootOptions, BootOptions
    {
        
        /// <summary>
        /// DispId 20 is the dispatch identifier used when this member is called through IDispatch,
        /// and the stream argument is marshaled as an interface pointer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(20)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        public virtual extern void AssignBootImage([MarshalAs(UnmanagedType.Interface)] [In()] FsiStream newVal);
    }
    
    /// <summary>
    /// COM event interface that native code calls on a sink. In a ComImport interface the order of
    /// members sets their vtable slots, so reordering or inserting members would send calls to the
    /// wrong native slot.
    /// </summary>
    [ComImportAttribute()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable)]
    [GuidAttribute("2C941FDF-975B-59BE-A960-9A2A262853A5")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Interopt")]
    public interface DFileSystemImageEvents
    {
        
        /// <summary>
        /// The sender arrives as an IDispatch reference and the file name as a BSTR converted to a
        /// string. The two sector counts are plain 32-bit integers.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        void Update([MarshalAs(UnmanagedType.IDispatch)] [In()] object @object, [MarshalAs(UnmanagedType.BStr)] [In()] string currentFile, [In()] int copiedSectors, [In()] int totalSectors);
    }
    
    /// <summary>
    /// Handler type stored by DFileSystemImageEvents_SinkHelper. It is hidden from COM, and its
    /// parameters mirror DFileSystemImageEvents.Update so the sink can forward arguments without
    /// conversion.
    /// </summary>
    [ComVisibleAttribute(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Interopt")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1601:PartialElementsMustBeDocumented", Justification="Interopt")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
    public delegate void DFileSystemImageEvents_UpdateEventHandler([MarshalAs(UnmanagedType.IDispatch)] [In()] object @object, [MarshalAs(UnmanagedType.BStr)] [In()] string currentFile, [In()] int copiedSectors, [In()] int totalSectors);
    
    /// <summary>
    /// Import-progress counterpart of DFileSystemImageEvents, with the same rule that member order
    /// fixes vtable slots.
    /// </summary>
    [ComImportAttribute()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable)]
    [GuidAttribute("D25C30F9-4087-4366-9E24-E55BE286424B")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Interopt")]
    public interface DFileSystemImageImportEvents
    {
        
        /// <summary>
        /// Reports directory and file progress as separate imported and total pairs, along with the
        /// file system value and the name of the current item.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void UpdateImport([MarshalAs(UnmanagedType.IDispatch)] [In()] object @object, [In()] FsiFileSystems fileSystem, [MarshalAs(UnmanagedType.BStr)] [In()] string currentItem, [In()] int importedDirectoryItems, [In()] int totalDirectoryItems, [In()] int importedFileItems, [In()] int totalFileItems);
    }
    
    /// <summary>
    /// Handler type stored by DFileSystemImageImportEvents_SinkHelper, with parameters mirroring
    /// UpdateImport so all seven arguments forward unchanged.
    /// </summary>
    [ComVisibleAttribute(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Interopt")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.DocumentationRules", "SA1601:PartialElementsMustBeDocumented", Justification="Interopt")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
    public delegate void DFileSystemImageImportEvents_UpdateImportEventHandler([MarshalAs(UnmanagedType.IDispatch)] [In()] object @object, [In()] FsiFileSystems fileSystem, [MarshalAs(UnmanagedType.BStr)] [In()] string currentItem, [In()] int importedDirectoryItems, [In()] int totalDirectoryItems, [In()] int importedFileItems, [In()] int totalFileItems);
    
    /// <summary>
    /// Explicit values pin each member's integer, so reordering the members does not change what is
    /// stored or passed.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Interopt")]
    public enum EmulationType
    {
        
        /// <summary>
        /// Zero, so a default-initialized EmulationType field equals EmulationNone.
        /// </summary>
        EmulationNone = 0,
        
        Emulation12MFloppy = 1,
        
        Emulation144MFloppy = 2,
        
        Emulation288MFloppy = 3,
        
        EmulationHardDisk = 4,
    }
    
    /// <summary>
    /// Enumerator over IFsiItem objects backed by a COM object. Each of its four methods is an
    /// extern call into that object.
    /// </summary>
    [ComImportAttribute()]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [GuidAttribute("2C941FC6-975B-59BE-A960-9A2A262853A5")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Interopt")]
    public class EnumFsiItemsClass : IEnumFsiItems, EnumFsiItems
    {
        
        /// <summary>
        /// Asks for celt items. rgelt receives an item reference and pceltFetched the number
        /// actually returned, so callers should check pceltFetched rather than assume celt items
        /// came back.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        public virtual extern void RemoteNext([In()] uint celt, [MarshalAs(UnmanagedType.Interface)] out IFsiItem rgelt, out uint pceltFetched);
        
        /// <summary>
        /// Advances the enumerator past celt items without returning them.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        public virtual extern void Skip([In()] uint celt);
        
        /// <summary>
        /// Returns the enumeration to its start, so a later RemoteNext begins again from the first
        /// item.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        public virtual extern void Reset();
        
        /// <summary>
        /// Produces a separate enumerator through ppEnum, so advancing one enumerator does not move
        /// the other.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("AsyncUsage.CSharp.Contracts", "P007:DoNotHave3OrMoreParameters", Justification="Match")]
        public virtual extern void Clone([MarshalAs(UnmanagedType.Interface)] out EnumFsiItems ppEnum);
    }
    
    /// <summary>
    /// Same enumerator shape as EnumFsiItemsClass, yielding ProgressItem references instead of
    /// IFsiItem.
    /// </summary>
    [ComImportAttribute()]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [GuidAttribute("2C941FCA-975B-59BE-A960-9A2A262853A5")]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Interopt")]
    public class EnumProgressItemsClass : IEnumProgressItems, EnumProgressItems
    {
        
        /// <summary>
        /// Works like EnumFsiItemsClass.RemoteNext, except that the out item is a ProgressItem.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        public virtual extern void RemoteNext([In()] uint celt, [MarshalAs(UnmanagedType.Interface)] out ProgressItem rgelt, out uint pceltFetched);
        
        /// <summary>
        /// Moves past celt progress items without returning them.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        public virtual extern void Skip([In()] uint celt);
        
        /// <summary>
        /// Restarts the progress enumeration from its first item.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        public virtual extern void Reset();
        
        /// <summary>
        /// Returns a separate progress enumerator through ppEnum.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification="IMAPI")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification="Intropt")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("AsyncUsage.CSharp.Contracts", "P007:DoNotHave3OrMoreParameters", Justification="Match")]
        public virtual extern void Clone([MarshalAs(UnmanagedType.Interface)] out EnumProgressItems ppEnum);
    }
}
