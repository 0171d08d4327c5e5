/*
 * Declares a COM interface for a sync device. It exposes identity, capacity, partnership and sync
 * state, plus calls to create or remove a partnership, start and stop sync, and show settings. The
 * interface is IUnknown-based, so calls go through the vtable in declaration order and the DispIds
 * serve only as type-library ids. Values cross as BSTR strings, VARIANT_BOOL bools and 32-bit
 * ints.
 */
#pragma warning disable
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace WMPLib
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [Guid("82A2986C-0293-4FD0-B279-B21B86C058BE")]
    public interface IWMPSyncDevice
    {
        [DispId(0x60010000)]
        string DeviceName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(0x60010002)]
        string DeviceId
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0x60010003)]
        string DeviceType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// A read-only 32-bit signed value, so it cannot exceed Int32.MaxValue (2147483647).
        /// </summary>
        [DispId(0x60010004)]
        int StorageCapacity
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(0x60010005)]
        bool IsPartnered
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The runtime converts the raw COM value to WMPDeviceStatus without checking it against
        /// the enum's defined members.
        /// </summary>
        [DispId(0x60010006)]
        WMPDeviceStatus DeviceStatus
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(0x60010007)]
        WMPSyncState SyncState
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(0x60010008)]
        int PendingItemCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getItemInfo([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        /// <summary>
        /// vbShowUI is marshaled as a VARIANT_BOOL, and a failure HRESULT surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void createPartnership([In] bool vbShowUI);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void deletePartnership();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Start();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void stop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void showSettings();
        /// <summary>
        /// The other device is passed as a COM interface pointer, and the comparison result comes
        /// back as a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool isIdentical([In, MarshalAs(UnmanagedType.Interface)] IWMPSyncDevice pDevice);
    }
}
