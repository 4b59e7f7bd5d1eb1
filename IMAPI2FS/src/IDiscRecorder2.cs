using System;
using System.Runtime.InteropServices;

namespace IMAPI2FS
{
	/// <summary>
	/// The recorder as the image API sees it: it is only handed on to the native side (for example
	/// to ChooseImageDefaults), so no member is declared; the IID is the one of the IMAPI2 recorder.
	/// </summary>
	[Guid("27354133-7F64-5B0F-8F00-5D77AFBE261E")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	[ComImport]
	public interface IDiscRecorder2
	{
	}
}
