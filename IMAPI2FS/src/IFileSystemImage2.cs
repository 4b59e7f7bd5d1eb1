/*
 * Declares the managed view of a COM dual interface for building a file system image, so .NET code
 * can drive the platform's IMAPI2 image object through a runtime callable wrapper. Every member is
 * an InternalCall stub with no managed body: the runtime forwards each call to the COM object and
 * converts strings to BSTRs and interface arguments to COM pointers as the MarshalAs attributes
 * direct. Early-bound calls go by vtable slot and late-bound calls go through IDispatch by DispId,
 * so both the order and the numbers here must match the native definition.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace IMAPI2FS
{
	/// <summary>
	/// The Guid is the interface identifier the runtime asks QueryInterface for when a COM object
	/// is cast to this type. FDual exposes the members both through the vtable and through
	/// IDispatch. For a ComImport interface, the order in which members are declared fixes their
	/// vtable slots, so inserting or reordering members shifts which native method each call
	/// reaches.
	/// </summary>
	[Guid("D7644B2C-1537-4767-B62F-F1387B02DDFD")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	[DefaultMember("Root")]
	[ComImport]
	public interface IFileSystemImage2 : IFileSystemImage
	{
		/// <summary>
		/// DispId 0 is the dispatch default value and agrees with DefaultMember("Root") above, so a
		/// late-bound call that names no member resolves to Root.
		/// </summary>
		[DispId(0)]
		IFsiDirectoryItem Root
		{
			// The returned COM pointer is wrapped as IFsiDirectoryItem. The property has no
			// setter, so callers can read the root but cannot replace it through this interface.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1)]
		int SessionStartBlock
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: In]
			set;
		}

		[DispId(2)]
		int FreeMediaBlocks
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: In]
			set;
		}

		/// <summary>
		/// DispIds are matched by number, not by position, so 36 sitting between 2 and 3 is
		/// harmless; each value must simply equal the native one.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(36)]
		void SetMaxMediaBlocksFromDevice([In][MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);

		[DispId(3)]
		int UsedBlocks
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
		}

		/// <summary>
		/// Both accessors marshal the string as a BSTR; a null managed string crosses as a null
		/// BSTR.
		/// </summary>
		[DispId(4)]
		string VolumeName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(5)]
		string ImportedVolumeName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// BootOptions is passed as a COM interface pointer in both directions rather than as a
		/// managed object.
		/// </summary>
		[DispId(6)]
		BootOptions BootImageOptions
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(7)]
		int FileCount
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			get;
		}

		[DispId(8)]
		int DirectoryCount
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			get;
		}

		[DispId(9)]
		string WorkingDirectory
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(10)]
		int ChangePoint
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(10)]
			get;
		}

		/// <summary>
		/// Under COM interop a bool defaults to VARIANT_BOOL, so true and false cross as -1 and 0.
		/// </summary>
		[DispId(11)]
		bool StrictFileSystemCompliance
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			[param: In]
			set;
		}

		[DispId(12)]
		bool UseRestrictedCharacterSet
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(12)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(12)]
			[param: In]
			set;
		}

		/// <summary>
		/// The FsiFileSystems enum crosses as its underlying integer, so combined flag values pass
		/// through unchanged.
		/// </summary>
		[DispId(13)]
		FsiFileSystems FileSystemsToCreate
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			[param: In]
			set;
		}

		[DispId(14)]
		FsiFileSystems FileSystemsSupported
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(14)]
			get;
		}

		[DispId(37)]
		int UDFRevision
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(37)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(37)]
			[param: In]
			set;
		}

		/// <summary>
		/// Array marshals as a SAFEARRAY whose element type is not fixed here, so callers must cast
		/// the elements they read.
		/// </summary>
		[DispId(31)]
		Array UDFRevisionsSupported
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(31)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(32)]
		void ChooseImageDefaults([In][MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(33)]
		void ChooseImageDefaultsForMediaType([In][ComAliasName("IMAPI2FS.IMAPI_MEDIA_PHYSICAL_TYPE")] IMAPI_MEDIA_PHYSICAL_TYPE value);

		[DispId(34)]
		int ISO9660InterchangeLevel
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(34)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(34)]
			[param: In]
			set;
		}

		[DispId(38)]
		Array ISO9660InterchangeLevelsSupported
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(38)]
			get;
		}

		/// <summary>
		/// FileSystemImageResult is declared as a class type but is marshaled as an interface
		/// pointer, which the runtime wraps on return.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		[return: MarshalAs(UnmanagedType.Interface)]
		FileSystemImageResult CreateResultImage();

		/// <summary>
		/// The path is sent as a BSTR, and the answer comes back as an FsiItemType enum value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(16)]
		FsiItemType Exists([In][MarshalAs(UnmanagedType.BStr)] string FullPath);


		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(18)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string CalculateDiscIdentifier();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(19)]
		FsiFileSystems IdentifyFileSystemsOnDisc([In][MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(20)]
		FsiFileSystems GetDefaultFileSystemForImport([In] FsiFileSystems fileSystems);


		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(21)]
		FsiFileSystems ImportFileSystem();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(22)]
		void ImportSpecificFileSystem([In] FsiFileSystems fileSystemToUse);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(23)]
		void RollbackToChangePoint([In] int ChangePoint);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(24)]
		void LockInChangePoint();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(25)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IFsiDirectoryItem CreateDirectoryItem([In][MarshalAs(UnmanagedType.BStr)] string Name);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(26)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IFsiFileItem CreateFileItem([In][MarshalAs(UnmanagedType.BStr)] string Name);

		[DispId(27)]
		string VolumeNameUDF
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(27)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(28)]
		string VolumeNameJoliet
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(28)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(29)]
		string VolumeNameISO9660
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(29)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(30)]
		bool StageFiles
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(30)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(30)]
			[param: In]
			set;
		}

		/// <summary>
		/// On set, the managed Array is marshaled to a SAFEARRAY; on get, a SAFEARRAY comes back as
		/// a new Array.
		/// </summary>
		[DispId(40)]
		Array MultisessionInterfaces
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(40)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(40)]
			[param: In]
			set;
		}

		/// <summary>
		/// This property follows the same SAFEARRAY rules as MultisessionInterfaces. It is separate
		/// from BootImageOptions, which carries a single interface pointer.
		/// </summary>
		[DispId(60)]
		Array BootImageOptionsArray
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(60)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(60)]
			[param: In]
			set;
		}
	}
}
