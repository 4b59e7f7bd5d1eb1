/*
 * Declares the COM interop view of a directory node in a file system image: its names, timestamps
 * and hidden flag, plus members that add and remove entries. Implementing IEnumerable, with
 * GetEnumerator marshaled from the COM enumerator, lets foreach walk the node's items. The string
 * indexer at DispId 0 is the default member for late-bound access. As with the image interfaces,
 * every member is an InternalCall stub forwarded to the native object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;

namespace IMAPI2FS
{
	/// <summary>
	/// The Guid must equal the native interface identifier, because casts from IFsiItem or other
	/// wrappers succeed only through QueryInterface with this value.
	/// </summary>
	[Guid("2C941FDC-975B-59BE-A960-9A2A262853A5")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	[ComImport]
	public interface IFsiDirectoryItem : IFsiItem, IEnumerable
	{
		[DispId(11)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(12)]
		string FullPath
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(12)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// DateTime marshals as an OLE Automation DATE, which holds no DateTimeKind, so whether a
		/// value was local or UTC is lost on the way to the native object.
		/// </summary>
		[DispId(13)]
		DateTime CreationTime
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
		DateTime LastAccessedTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(14)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(14)]
			[param: In]
			set;
		}

		[DispId(15)]
		DateTime LastModifiedTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(15)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(15)]
			[param: In]
			set;
		}

		/// <summary>
		/// This bool crosses as a VARIANT_BOOL, -1 for true and 0 for false.
		/// </summary>
		[DispId(16)]
		bool IsHidden
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(16)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(16)]
			[param: In]
			set;
		}

		/// <summary>
		/// The result depends on the single FsiFileSystems value passed in and is returned as a
		/// BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(17)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string FileSystemName([In] FsiFileSystems fileSystem);

		[DispId(18)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string FileSystemPath([In] FsiFileSystems fileSystem);

		/// <summary>
		/// DispId -4 is DISPID_NEWENUM. The custom marshaler turns the returned IEnumVARIANT into a
		/// managed IEnumerator, which is what makes foreach work on this interface. Restricted and
		/// Hidden keep the member out of scripting member lists.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		IEnumerator GetEnumerator();

		/// <summary>
		/// C# exposes the indexer as a property named Item. DispId 0 makes it the dispatch default,
		/// so late-bound callers can index the node directly; the result is wrapped as IFsiItem.
		/// </summary>
		[DispId(0)]
		IFsiItem this[[In][MarshalAs(UnmanagedType.BStr)] string path]
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			get;
		}

		/// <summary>
		/// The property shares its name with its return type, which C# allows. It is hidden and
		/// restricted like GetEnumerator.
		/// </summary>
		[DispId(2)]
		EnumFsiItems EnumFsiItems
		{
			[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30)]
		void AddDirectory([In][MarshalAs(UnmanagedType.BStr)] string path);

		/// <summary>
		/// The file data goes across as a COM interface pointer wrapped from the FsiStream
		/// argument, alongside the BSTR path.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(31)]
		void AddFile([In][MarshalAs(UnmanagedType.BStr)] string path, [In][MarshalAs(UnmanagedType.Interface)] FsiStream fileData);

		/// <summary>
		/// includeBaseDirectory crosses as a VARIANT_BOOL; sourceDirectory is sent as a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(32)]
		void AddTree([In][MarshalAs(UnmanagedType.BStr)] string sourceDirectory, [In] bool includeBaseDirectory);

		/// <summary>
		/// Unlike AddFile and AddDirectory, Add takes an existing IFsiItem pointer instead of a
		/// path.
		/// </summary>
		[DispId(33)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Add([In][MarshalAs(UnmanagedType.Interface)] IFsiItem Item);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(34)]
		void Remove([In][MarshalAs(UnmanagedType.BStr)] string path);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(35)]
		void RemoveTree([In][MarshalAs(UnmanagedType.BStr)] string path);
	}
}
