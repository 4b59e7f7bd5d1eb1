using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Result of CreateResultImage; ImageStream is the first slot and holds the finished image that
	/// a data writer burns.
	/// </summary>
	[Guid("2C941FD8-975B-59BE-A960-9A2A262853A5")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	[ComImport]
	public interface FileSystemImageResult
	{
		[DispId(1)]
		FsiStream ImageStream
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
