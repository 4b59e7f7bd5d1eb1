using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Managed event side of DFileSystemImageImportEvents; MsftFileSystemImageClass declares no
	/// event, so none is declared here.
	/// </summary>
	[TypeLibType((short)16)]
	[ComVisible(false)]
	public interface DFileSystemImageImportEvents_Event
	{
	}
}
