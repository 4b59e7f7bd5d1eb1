using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Coclass interface of the item enumerator.
	/// </summary>
	[Guid("2C941FDA-975B-59BE-A960-9A2A262853A5")]
	[CoClass(typeof(EnumFsiItemsClass))]
	[ComImport]
	public interface EnumFsiItems : IEnumFsiItems
	{
	}
}
