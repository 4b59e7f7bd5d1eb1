using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// File systems an image can hold; the values are distinct bits, so ISO9660 | Joliet is 3.
	/// </summary>
	public enum FsiFileSystems
	{
		FsiFileSystemNone = 0,
		FsiFileSystemISO9660 = 1,
		FsiFileSystemJoliet = 2,
		FsiFileSystemUDF = 4,
		FsiFileSystemUnknown = 0x40000000
	}
}
