/*
 * Declares the dual COM interface for a subscription service that can also start playback of a
 * URL. It restates each IWMPSubscriptionServiceLimited member with new, keeping the same DispIds
 * and order. The runtime builds a ComImport interface's vtable only from its own declarations, so
 * playMedia is appended last. Keeping the restated block identical to the base keeps playMedia in
 * the right slot.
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
    [Guid("5F0248C1-62B3-42D7-B927-029119E6AD14")]
    public interface IWMPSubscriptionServicePlayMedia : IWMPSubscriptionServiceLimited
    {
        /// <summary>
        /// The new modifier hides the base member only in C#. Both declarations map to DispId 10005
        /// on the COM object.
        /// </summary>
        [DispId(10005)]
        new string ServiceName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10005), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10012)]
        new string ServiceUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10012), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// As in the base interface, there is only a setter, and the value is marshaled as an
        /// IDispatch pointer.
        /// </summary>
        [DispId(10018)]
        new object ServiceCallback
        {
            [DispId(10018), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(10013)]
        new string ServiceTitle
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10013), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10014)]
        new string ServiceStatus
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10014), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10015)]
        new string ServiceIcon
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10015), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10016)]
        new string ServiceDescription
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10016), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10017)]
        new string ServiceCategory
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10017), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10026), MethodImpl(MethodImplOptions.InternalCall)]
        new void NavigateTaskPaneURL([In, MarshalAs(UnmanagedType.BStr)] string bstrKeyName, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskPane, [In, MarshalAs(UnmanagedType.BStr)] string bstrParams);

        [DispId(10027)]
        new string ServiceLocale
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10027), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(10027), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// playMedia comes after the restated members, so its vtable slot follows the ServiceLocale
        /// setter. The URL crosses as a BSTR, and a failure HRESULT surfaces as an exception.
        /// </summary>
        [DispId(10004), MethodImpl(MethodImplOptions.InternalCall)]
        void playMedia([In, MarshalAs(UnmanagedType.BStr)] string bstrURL);
    }
}
