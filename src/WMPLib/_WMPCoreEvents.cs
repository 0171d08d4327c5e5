/*
 * Declares the managed side of a COM event source for a media player core. An interface of paired
 * add_ and remove_ methods attaches and detaches a delegate for each event, and delegate types fix
 * the arguments each event delivers. The ComEventInterface attribute ties the interface to the COM
 * source interface _WMPCoreEvents and to _WMPCoreEvents_EventProvider, so the runtime routes every
 * add_ or remove_ call to that provider rather than to a body here. Callbacks then reach the
 * registered delegates with arguments marshalled as declared: ints and doubles by value, enum
 * values, and COM objects passed as IDispatch.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WMPLib
{
	/// <summary>
	/// FHidden marks the type as hidden in a type library description, and ComVisible(false) keeps
	/// it out of COM exports, so it serves managed callers only. Its link to COM is the
	/// ComEventInterface attribute: the first type names the source interface the events come from,
	/// and the second names the class that carries out these methods.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComEventInterface(typeof(_WMPCoreEvents), typeof(_WMPCoreEvents_EventProvider))]
	[ComVisible(false)]
	public interface _WMPCoreEvents_Event
	{
		/// <summary>
		/// None of these methods has a body. InternalCall leaves the implementation to the runtime,
		/// which forwards the call to the event provider named on the interface. Each add_ takes
		/// the handler to attach as p0, and that delegate type fixes what the handler will receive.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_OpenStateChange(_WMPCoreEvents_OpenStateChangeEventHandler p0);

		/// <summary>
		/// Every add_/remove_ pair in this interface takes the same delegate type; to detach, pass
		/// the handler that was attached through the matching add_ method.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_OpenStateChange(_WMPCoreEvents_OpenStateChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_PlayStateChange(_WMPCoreEvents_PlayStateChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_PlayStateChange(_WMPCoreEvents_PlayStateChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_AudioLanguageChange(_WMPCoreEvents_AudioLanguageChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_AudioLanguageChange(_WMPCoreEvents_AudioLanguageChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_StatusChange(_WMPCoreEvents_StatusChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_StatusChange(_WMPCoreEvents_StatusChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_ScriptCommand(_WMPCoreEvents_ScriptCommandEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_ScriptCommand(_WMPCoreEvents_ScriptCommandEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_NewStream(_WMPCoreEvents_NewStreamEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_NewStream(_WMPCoreEvents_NewStreamEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_Disconnect(_WMPCoreEvents_DisconnectEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_Disconnect(_WMPCoreEvents_DisconnectEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_Buffering(_WMPCoreEvents_BufferingEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_Buffering(_WMPCoreEvents_BufferingEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_Error(_WMPCoreEvents_ErrorEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_Error(_WMPCoreEvents_ErrorEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_Warning(_WMPCoreEvents_WarningEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_Warning(_WMPCoreEvents_WarningEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_EndOfStream(_WMPCoreEvents_EndOfStreamEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_EndOfStream(_WMPCoreEvents_EndOfStreamEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_PositionChange(_WMPCoreEvents_PositionChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_PositionChange(_WMPCoreEvents_PositionChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_MarkerHit(_WMPCoreEvents_MarkerHitEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_MarkerHit(_WMPCoreEvents_MarkerHitEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_DurationUnitChange(_WMPCoreEvents_DurationUnitChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_DurationUnitChange(_WMPCoreEvents_DurationUnitChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_CdromMediaChange(_WMPCoreEvents_CdromMediaChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_CdromMediaChange(_WMPCoreEvents_CdromMediaChangeEventHandler p0);

		/// <summary>
		/// PlaylistChange handlers receive the playlist object together with a
		/// WMPPlaylistChangeEventType value, so one subscription covers every kind of change and
		/// the handler branches on that value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_PlaylistChange(_WMPCoreEvents_PlaylistChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_PlaylistChange(_WMPCoreEvents_PlaylistChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_CurrentPlaylistChange(_WMPCoreEvents_CurrentPlaylistChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_CurrentPlaylistChange(_WMPCoreEvents_CurrentPlaylistChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_CurrentPlaylistItemAvailable(_WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_CurrentPlaylistItemAvailable(_WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_MediaChange(_WMPCoreEvents_MediaChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_MediaChange(_WMPCoreEvents_MediaChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_CurrentMediaItemAvailable(_WMPCoreEvents_CurrentMediaItemAvailableEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_CurrentMediaItemAvailable(_WMPCoreEvents_CurrentMediaItemAvailableEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_CurrentItemChange(_WMPCoreEvents_CurrentItemChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_CurrentItemChange(_WMPCoreEvents_CurrentItemChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_MediaCollectionChange(_WMPCoreEvents_MediaCollectionChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_MediaCollectionChange(_WMPCoreEvents_MediaCollectionChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_MediaCollectionAttributeStringAdded(_WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_MediaCollectionAttributeStringAdded(_WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_MediaCollectionAttributeStringRemoved(_WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_MediaCollectionAttributeStringRemoved(_WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_MediaCollectionAttributeStringChanged(_WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_MediaCollectionAttributeStringChanged(_WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_PlaylistCollectionChange(_WMPCoreEvents_PlaylistCollectionChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_PlaylistCollectionChange(_WMPCoreEvents_PlaylistCollectionChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_PlaylistCollectionPlaylistAdded(_WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_PlaylistCollectionPlaylistAdded(_WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_PlaylistCollectionPlaylistRemoved(_WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_PlaylistCollectionPlaylistRemoved(_WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_PlaylistCollectionPlaylistSetAsDeleted(_WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_PlaylistCollectionPlaylistSetAsDeleted(_WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_ModeChange(_WMPCoreEvents_ModeChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_ModeChange(_WMPCoreEvents_ModeChangeEventHandler p0);

		/// <summary>
		/// A MediaError handler receives a single COM object marshalled as IDispatch, as its
		/// delegate below declares, and nothing else about the error.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_MediaError(_WMPCoreEvents_MediaErrorEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_MediaError(_WMPCoreEvents_MediaErrorEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_OpenPlaylistSwitch(_WMPCoreEvents_OpenPlaylistSwitchEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_OpenPlaylistSwitch(_WMPCoreEvents_OpenPlaylistSwitchEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_DomainChange(_WMPCoreEvents_DomainChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_DomainChange(_WMPCoreEvents_DomainChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_StringCollectionChange(_WMPCoreEvents_StringCollectionChangeEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_StringCollectionChange(_WMPCoreEvents_StringCollectionChangeEventHandler p0);

		/// <summary>
		/// MediaCollectionMediaAdded and MediaCollectionMediaRemoved handlers each get the affected
		/// media as one IDispatch object. A MediaCollectionChange handler gets no arguments, so it
		/// learns nothing in the callback about what changed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_MediaCollectionMediaAdded(_WMPCoreEvents_MediaCollectionMediaAddedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_MediaCollectionMediaAdded(_WMPCoreEvents_MediaCollectionMediaAddedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void add_MediaCollectionMediaRemoved(_WMPCoreEvents_MediaCollectionMediaRemovedEventHandler p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void remove_MediaCollectionMediaRemoved(_WMPCoreEvents_MediaCollectionMediaRemovedEventHandler p0);
	}

	/// <summary>
	/// Each delegate below is ComVisible(false) and only gives the managed callback shape. [In]
	/// marks every parameter as passed from the event source into the handler, with nothing
	/// marshalled back. MarkerHit delivers its marker as a plain int.
	/// </summary>
	[ComVisible(false)]
	public delegate void _WMPCoreEvents_MarkerHitEventHandler([In] int MarkerNum);

	/// <summary>
	/// MarshalAs(UnmanagedType.IDispatch) makes the runtime hand the COM object to the handler as a
	/// plain object. The handler casts it to the managed interface it expects or uses late binding,
	/// and a cast to an interface the object does not support throws InvalidCastException.
	/// </summary>
	[ComVisible(false)]
	public delegate void _WMPCoreEvents_MediaChangeEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Item);

	/// <summary>
	/// Parameterless delegates, here and for NewStream, PlaylistCollectionChange and StatusChange,
	/// only signal that something happened. The handler must read any new state from objects it
	/// already holds.
	/// </summary>
	[ComVisible(false)]
	public delegate void _WMPCoreEvents_MediaCollectionChangeEventHandler();

	[ComVisible(false)]
	public delegate void _WMPCoreEvents_MediaCollectionMediaAddedEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);

	[ComVisible(false)]
	public delegate void _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);

	[ComVisible(false)]
	public delegate void _WMPCoreEvents_MediaErrorEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object pMediaObject);

	[ComVisible(false)]
	public delegate void _WMPCoreEvents_NewStreamEventHandler();

	[ComVisible(false)]
	public delegate void _WMPCoreEvents_OpenPlaylistSwitchEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object pItem);

	/// <summary>
	/// OpenStateChange and PlayStateChange both pass only the new state, as a bare int rather than
	/// an enum. A handler compares it against the numbers the source defines and does not get the
	/// previous state.
	/// </summary>
	[ComVisible(false)]
	public delegate void _WMPCoreEvents_OpenStateChangeEventHandler([In] int NewState);

	[ComVisible(false)]
	public delegate void _WMPCoreEvents_PlayStateChangeEventHandler([In] int NewState);

	[ComVisible(false)]
	public delegate void _WMPCoreEvents_PlaylistChangeEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Playlist, [In] WMPPlaylistChangeEventType change);

	[ComVisible(false)]
	public delegate void _WMPCoreEvents_PlaylistCollectionChangeEventHandler();

	/// <summary>
	/// The order is old position first, then new. For example, old 10.0 and new 25.5 give
	/// newPosition minus oldPosition equal to +15.5, a forward move, without the handler tracking
	/// the previous position. Swapping the parameters in a handler flips that sign.
	/// </summary>
	[ComVisible(false)]
	public delegate void _WMPCoreEvents_PositionChangeEventHandler([In] double oldPosition, [In] double newPosition);

	[ComVisible(false)]
	public delegate void _WMPCoreEvents_StatusChangeEventHandler();

	/// <summary>
	/// The handler gets three values in this order: the collection object as IDispatch, a
	/// WMPStringCollectionChangeEventType value, and an int index. Together they let one handler
	/// tell which collection, what kind of change and which position a callback concerns.
	/// </summary>
	[ComVisible(false)]
	public delegate void _WMPCoreEvents_StringCollectionChangeEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object pdispStringCollection, [In] WMPStringCollectionChangeEventType change, [In] int lCollectionIndex);
}
