/*
 * Declares the WMPLib types the player control code refers to: a play-state enum whose members
 * carry explicit numbers, several enums and interfaces with no members, and delegate types for
 * core player events. The player control stores a WMPPlayState value and raises PlayStateChange
 * with that value cast to int, so listeners compare against these numbers. The other types only
 * give signatures and names for code that mentions them.
 */
namespace WMPLib
{
	/// <summary>
	/// The player's play states, with the values the player reports.
	/// </summary>
	public enum WMPPlayState
	{
		/// <summary>
		/// The numbers are not consecutive; because the player casts the state to int for its event
		/// arguments, renumbering a member changes what every PlayStateChange handler receives.
		/// </summary>
		wmppsStopped = 1,
		wmppsPlaying = 3,
		wmppsBuffering = 6,
		wmppsMediaEnded = 8,
		wmppsTransitioning = 9,
		/// <summary>
		/// wmppsReady is both the player's initial state and the state its reader posts after a
		/// stream ends, fails or is superseded.
		/// </summary>
		wmppsReady = 10
	}

	/// <summary>
	/// Declared without members, so only the default value 0 exists; it serves as the parameter
	/// type of the playlist-change delegate below.
	/// </summary>
	public enum WMPPlaylistChangeEventType { }

	public enum WMPStringCollectionChangeEventType { }

	public enum WMPDeviceStatus { }

	public enum WMPSyncState { }

	public interface IWMPExternalColors { }

	public interface IWMPStringCollection { }

	public interface IWMPDownloadManager { }

	public interface IWMPLibrary { }

	public interface _WMPCoreEvents { }

	public class _WMPCoreEvents_EventProvider { }

	/// <summary>
	/// None of these delegate types is raised by the player control, which raises only
	/// PlayStateChange through its own handler type.
	/// </summary>
	public delegate void _WMPCoreEvents_AudioLanguageChangeEventHandler(int LangID);
	public delegate void _WMPCoreEvents_ScriptCommandEventHandler(string scType, string Param);
	public delegate void _WMPCoreEvents_DisconnectEventHandler(int Result);
	public delegate void _WMPCoreEvents_BufferingEventHandler(bool Start);
	public delegate void _WMPCoreEvents_ErrorEventHandler();
	public delegate void _WMPCoreEvents_WarningEventHandler(int WarningType, int Param, string Description);
	public delegate void _WMPCoreEvents_EndOfStreamEventHandler(int Result);
	public delegate void _WMPCoreEvents_DurationUnitChangeEventHandler(int NewDurationUnit);
	public delegate void _WMPCoreEvents_CdromMediaChangeEventHandler(int CdromNum);
	public delegate void _WMPCoreEvents_CurrentPlaylistChangeEventHandler(WMPPlaylistChangeEventType change);
	public delegate void _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler(string bstrItemName);
	public delegate void _WMPCoreEvents_CurrentMediaItemAvailableEventHandler(string bstrItemName);
	public delegate void _WMPCoreEvents_CurrentItemChangeEventHandler(object pdispMedia);
	public delegate void _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler(string bstrAttribName, string bstrAttribVal);
	public delegate void _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler(string bstrAttribName, string bstrAttribVal);
	public delegate void _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler(string bstrAttribName, string bstrOldAttribVal, string bstrNewAttribVal);
	public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler(string bstrPlaylistName);
	public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler(string bstrPlaylistName);
	public delegate void _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler(string bstrPlaylistName, bool varfIsDeleted);
	public delegate void _WMPCoreEvents_ModeChangeEventHandler(string ModeName, bool NewValue);
	public delegate void _WMPCoreEvents_DomainChangeEventHandler(string strDomain);
}
