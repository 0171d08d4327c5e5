/*
 * Declares the base dual COM interface for a subscription service, extending IWMPExternalColors.
 * It adds read-only service details, a callback setter, task-pane navigation and a settable
 * locale. DispIds 10005 to 10027 name the members for IDispatch callers. Both derived interfaces
 * in this namespace reuse these ids unchanged, and the declaration order here fixes the vtable
 * slots the runtime calls through.
 */
#pragma warning disable
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace WMPLib
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("54DF358E-CF38-4010-99F1-F44B0E9000E5")]
    [ComVisible(true)]
    public interface IWMPSubscriptionServiceLimited : IWMPExternalColors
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
        /// This property is write-only. The runtime passes the assigned object as an IDispatch
        /// pointer, so anything assigned must support IDispatch.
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

        /// <summary>
        /// The method sends three BSTR arguments and returns nothing. Because the signature keeps
        /// the default HRESULT translation, a failure HRESULT from the COM object surfaces as an
        /// exception.
        /// </summary>
        [DispId(10026), MethodImpl(MethodImplOptions.InternalCall)]
        void NavigateTaskPaneURL([In, MarshalAs(UnmanagedType.BStr)] string bstrKeyName, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskPane, [In, MarshalAs(UnmanagedType.BStr)] string bstrParams);

        /// <summary>
        /// The locale can be read and written under the single DispId 10027, and the setter's
        /// string is marshaled in as a BSTR.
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
    }
}
