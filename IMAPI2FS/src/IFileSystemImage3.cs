/*
 * Extends IFileSystemImage2 with ProbeSpecificFileSystem. It also redeclares a subset of the
 * inherited methods with the same DispIds and signatures. In C#, the redeclared members hide the
 * inherited ones, so a call through an IFileSystemImage3 reference binds to the declarations here.
 * Late-bound callers still reach the same dispatch members, because the numbers are identical.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace IMAPI2FS
{
	/// <summary>
	/// This Guid differs from IFileSystemImage2's, so casting a COM object to this type succeeds
	/// only if it answers QueryInterface for this identifier.
	/// </summary>
	[Guid("7CFF842C-7E97-4807-8304-910DD8F7C051")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	[DefaultMember("Root")]
	[ComImport]
	public interface IFileSystemImage3 : IFileSystemImage2
	{
		/// <summary>
		/// The redeclared methods keep their base DispIds, such as 36 here, so IDispatch calls
		/// through either interface send the same number. Their order in this file sets the slots
		/// used for early-bound calls through this type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(36)]
		void SetMaxMediaBlocksFromDevice([In][MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(32)]
		void ChooseImageDefaults([In][MarshalAs(UnmanagedType.Interface)] IDiscRecorder2 discRecorder);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(33)]
		void ChooseImageDefaultsForMediaType([In][ComAliasName("IMAPI2FS.IMAPI_MEDIA_PHYSICAL_TYPE")] IMAPI_MEDIA_PHYSICAL_TYPE value);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		[return: MarshalAs(UnmanagedType.Interface)]
		FileSystemImageResult CreateResultImage();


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

		/// <summary>
		/// The int argument crosses by value; its parameter name only mirrors the ChangePoint
		/// property of the base interface.
		/// </summary>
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

		/// <summary>
		/// The only member that is new to this interface. The result is a VARIANT_BOOL converted to
		/// bool, and the order of the attributes has no effect.
		/// </summary>
		[DispId(70)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ProbeSpecificFileSystem([In] FsiFileSystems fileSystemToProbe);
    }
}
