/*
 * Declares the dual COM interface of a subscription service for outside callers, then adds
 * DownloadManager. It restates every member of IWMPSubscriptionServiceLimited with the same
 * DispIds and in the same order. The restatement is needed because the runtime builds a ComImport
 * interface's vtable only from the members it declares itself. Every call is forwarded by the
 * runtime to the underlying COM object, and strings cross as BSTRs.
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
    [Guid("2E922378-EE70-4CEB-BBAB-CE7CE4A04816")]
    public interface IWMPSubscriptionServiceExternal : IWMPSubscriptionServiceLimited
    {
        [DispId(10005)]
        string ServiceName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10005), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10012)]
        string ServiceUrl
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10012), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This property has only a setter, so the callback cannot be read back. The value is
        /// marshaled as an IDispatch pointer, so any object assigned must be exposable through
        /// IDispatch.
        /// </summary>
        [DispId(10018)]
        object ServiceCallback
        {
            [DispId(10018), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(10013)]
        string ServiceTitle
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10013), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10014)]
        string ServiceStatus
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10014), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10015)]
        string ServiceIcon
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10015), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10016)]
        string ServiceDescription
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10016), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10017)]
        string ServiceCategory
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(10017), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(10026), MethodImpl(MethodImplOptions.InternalCall)]
        void NavigateTaskPaneURL([In, MarshalAs(UnmanagedType.BStr)] string bstrKeyName, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskPane, [In, MarshalAs(UnmanagedType.BStr)] string bstrParams);

        /// <summary>
        /// This is the only string property here that can be both read and written. Its get and put
        /// share DispId 10027.
        /// </summary>
        [DispId(10027)]
        string ServiceLocale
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
        /// DownloadManager takes the last vtable slot, so any new member must go after it to keep
        /// the slots above unchanged. The getter hands back another COM interface, which the
        /// runtime wraps.
        /// </summary>
        [DispId(10009)]
        IWMPDownloadManager DownloadManager
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(10009), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
