/*
 * Declares an IUnknown-based COM interface that extends IWMPSyncDevice with setItemInfo. Each base
 * member is restated with new, in the same order and with the same signatures, because the runtime
 * lays out a ComImport interface's vtable only from its own members. setItemInfo then takes the
 * slot after isIdentical. Any change to IWMPSyncDevice's member order has to be copied here, or
 * every call at or after the change reaches the wrong slot.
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
    [Guid("88AFB4B2-140A-44D2-91E6-4543DA467CD1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IWMPSyncDevice2 : IWMPSyncDevice
    {
        /// <summary>
        /// The restated members hide the base ones in C#, and a call through either interface
        /// reaches the same vtable slot.
        /// </summary>
        [DispId(0x60010000)]
        new string DeviceName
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
        new string DeviceId
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0x60010003)]
        new string DeviceType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(0x60010004)]
        new int StorageCapacity
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(0x60010005)]
        new bool IsPartnered
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(0x60010006)]
        new WMPDeviceStatus DeviceStatus
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(0x60010007)]
        new WMPSyncState SyncState
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(0x60010008)]
        new int PendingItemCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new string getItemInfo([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void createPartnership([In] bool vbShowUI);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void deletePartnership();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Start();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void stop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void showSettings();
        /// <summary>
        /// The parameter still takes the base IWMPSyncDevice type, so an IWMPSyncDevice2 can be
        /// passed without a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new bool isIdentical([In, MarshalAs(UnmanagedType.Interface)] IWMPSyncDevice pDevice);

        /// <summary>
        /// This is the only member added here. Both strings are passed in as BSTRs and nothing is
        /// returned, so an exception from a failure HRESULT is the only error signal.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void setItemInfo([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName, [In, MarshalAs(UnmanagedType.BStr)] string bstrVal);
    }
}
