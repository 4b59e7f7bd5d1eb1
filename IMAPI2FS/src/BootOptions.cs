using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Coclass interface of the boot options; "new BootOptions()" creates a BootOptionsClass.
	/// </summary>
	[Guid("2C941FD4-975B-59BE-A960-9A2A262853A5")]
	[CoClass(typeof(BootOptionsClass))]
	[ComImport]
	public interface BootOptions : IBootOptions
	{
	}
}
