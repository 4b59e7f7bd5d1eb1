using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Answer of Exists: what, if anything, the image holds at a path.
	/// </summary>
	public enum FsiItemType
	{
		FsiItemNotFound = 0,
		FsiItemDirectory = 1,
		FsiItemFile = 2
	}
}
