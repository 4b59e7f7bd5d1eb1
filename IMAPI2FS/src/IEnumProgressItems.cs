/*
 * Declares the COM enumerator over progress items in vtable order, so the methods must keep this
 * order and none may be inserted.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Enumerator over progress items, in the slot order EnumProgressItemsClass implements.
	/// </summary>
	[Guid("2C941FD6-975B-59BE-A960-9A2A262853A5")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	public interface IEnumProgressItems
	{
		/// <summary>
		/// rgelt is a single interface, so ask for one item per call; pceltFetched reports how many
		/// came back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void RemoteNext([In] uint celt, [MarshalAs(UnmanagedType.Interface)] out ProgressItem rgelt, out uint pceltFetched);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Skip([In] uint celt);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Reset();

		[MethodImpl(MethodImplOptions.InternalCall)]
		void Clone([MarshalAs(UnmanagedType.Interface)] out EnumProgressItems ppEnum);
	}
}
