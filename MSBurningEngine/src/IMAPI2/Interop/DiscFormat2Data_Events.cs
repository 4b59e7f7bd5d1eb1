/*
 * Declares the IMAPI2 data-writer progress callback as a COM dispatch source interface, with a
 * managed event interface and delegate so .NET code can subscribe to Update as an ordinary event.
 */
#pragma warning disable 1591

namespace IMAPI2.Interop
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible), Guid("2735413C-7F64-5B0F-8F00-5D77AFBE261E")]
    public interface DDiscFormat2DataEvents
    {
        [DispId(0x200), MethodImpl(MethodImplOptions.InternalCall)]
        void Update([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In, MarshalAs(UnmanagedType.IDispatch)] object progress);
    }

    /// <summary>
    /// ComEventInterface routes handler adds and removes through the named provider type, linking
    /// this event to the dispatch interface above.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false), ComEventInterface(typeof(DDiscFormat2DataEvents), typeof(DiscFormat2Data_EventsProvider))]
    public interface DiscFormat2Data_Events
    {
        event DiscFormat2Data_EventsHandler Update;
    }

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void DiscFormat2Data_EventsHandler([MarshalAs(UnmanagedType.IDispatch), In] object sender, [MarshalAs(UnmanagedType.IDispatch), In] object args);
}
