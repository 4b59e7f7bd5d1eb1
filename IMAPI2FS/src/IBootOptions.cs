using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Boot image of an El Torito disc; BootOptionsClass implements only AssignBootImage.
	/// </summary>
	[Guid("2C941FD4-975B-59BE-A960-9A2A262853A5")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	[ComImport]
	public interface IBootOptions
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(20)]
		void AssignBootImage([In][MarshalAs(UnmanagedType.Interface)] FsiStream newVal);
	}
}
