using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Managed event side of DFileSystemImageImportEvents; MsftFileSystemImageClass declares no
	/// event, so none is declared here.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface DFileSystemImageImportEvents_Event
	{
	}
}
