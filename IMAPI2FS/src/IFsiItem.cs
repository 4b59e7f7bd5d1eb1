using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Common base of directory and file items; IFsiDirectoryItem repeats the item members itself,
	/// so none are declared here.
	/// </summary>
	[Guid("2C941FD9-975B-59BE-A960-9A2A262853A5")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	[ComImport]
	public interface IFsiItem
	{
	}
}
