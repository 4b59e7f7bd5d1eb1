/*
 * Declares the IMAPI2 disc master COM interface: an indexed string collection with Count, plus a
 * supported-environment flag.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections;

namespace IMAPI2.Interop
{

    [ComImport, Guid("27354130-7F64-5B0F-8F00-5D77AFBE261E"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IDiscMaster2
    {
        /// <summary>
        /// DispId -4 is the standard COM new-enum ID, which lets foreach walk the collection.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden), DispId(-4)]
        IEnumerator GetEnumerator();

        [DispId(0)]
        string this[int index] { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(1)]
        int Count { get; }

        [DispId(2)]
        bool IsSupportedEnvironment { [return: MarshalAs(UnmanagedType.VariantBool)] get; }
        
    }

}
