/*
 * Declares a dual COM interface for a string collection that extends IWMPStringCollection with
 * per-item lookups. Calls can go through the vtable or through IDispatch, using the DispIds shown.
 * The declaration order fixes the vtable slots the runtime calls through, so reordering or
 * inserting members would send calls to the wrong slots.
 */
#pragma warning disable
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace WMPLib
{
    [ComImport]
    [ComVisible(true)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("46AD648D-53F1-4A74-92E2-2A1B68D63FD4")]
    public interface IWMPStringCollection2 : IWMPStringCollection
    {
        [DispId(401)]
        int ItemCount { [DispId(401), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(402), MethodImpl(MethodImplOptions.InternalCall)]
        string Item([In] int lIndex);
        /// <summary>
        /// The other collection is passed as a COM interface pointer, and the result comes back as
        /// a bool.
        /// </summary>
        [DispId(1451), MethodImpl(MethodImplOptions.InternalCall)]
        bool isIdentical([In, MarshalAs(UnmanagedType.Interface)] IWMPStringCollection2 pIWMPStringCollection2);
        [DispId(1452), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getItemInfo([In] int lCollectionIndex, [In, MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [DispId(1453), MethodImpl(MethodImplOptions.InternalCall)]
        int getAttributeCountByType([In] int lCollectionIndex, [In, MarshalAs(UnmanagedType.BStr)] string bstrType, [In, MarshalAs(UnmanagedType.BStr)] string bstrLanguage);
        /// <summary>
        /// MarshalAs Struct marshals the return as a COM VARIANT. The result arrives as a boxed
        /// object whose runtime type is set by the COM side, so callers must check or cast it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1454), MethodImpl(MethodImplOptions.InternalCall)]
        object getItemInfoByType([In] int lCollectionIndex, [In, MarshalAs(UnmanagedType.BStr)] string bstrType, [In, MarshalAs(UnmanagedType.BStr)] string bstrLanguage, [In] int lAttributeIndex);
    }
}
