using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// The COM IStream under the name the image API uses for file data and for the built image.
	/// </summary>
	[Guid("0000000C-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	public interface FsiStream : System.Runtime.InteropServices.ComTypes.IStream
	{
	}
}
