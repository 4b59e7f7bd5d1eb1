using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// Coclass interface of the file system image; "new MsftFileSystemImage()" creates a
	/// MsftFileSystemImageClass. Created by ProgID it is "IMAPI2FS.MsftFileSystemImage".
	/// </summary>
	[Guid("7CFF842C-7E97-4807-8304-910DD8F7C051")]
	[CoClass(typeof(MsftFileSystemImageClass))]
	[ComImport]
	public interface MsftFileSystemImage : IFileSystemImage3, DFileSystemImageEvents_Event
	{
	}
}
