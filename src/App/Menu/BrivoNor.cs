/*
 * Wraps Windows Media Player (WMPLib) objects and event values in small COM-visible classes. Each
 * constructor copies its arguments into public fields and does nothing else, so an instance holds
 * exactly what it was built with. The ComVisible attribute exposes these public fields to COM
 * clients, and those fields are the whole surface of each class.
 */
namespace App.Menu
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class PlayerLibrary
    {
        /// <summary>
        /// Holds the reference that was passed in rather than a copy, so it refers to the same
        /// library object as the caller. The constructor does no null check, so null is stored as
        /// given.
        /// </summary>
        public WMPLib.IWMPLibrary pLibrary;
        public PlayerLibrary(WMPLib.IWMPLibrary library)
        {
            pLibrary = library;
        }
    }
}
namespace MediaPlayer.Events
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ObjectEventArgs
    {
        /// <summary>
        /// Typed as object so any value can travel in it, which means readers must cast it to the
        /// type they expect.
        /// </summary>
        public object pItem;
        public ObjectEventArgs(object item)
        {
            pItem = item;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class DomainEventArgs
    {
        /// <summary>
        /// Stored without any check, so a null or empty string reaches readers unchanged.
        /// </summary>
        public string strDomain;
        public DomainEventArgs(string domain)
        {
            strDomain = domain;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class MouseDownEventArgs
    {
        /// <summary>
        /// Button and shift state keep the raw short values from the caller, and no flag decoding
        /// happens here.
        /// </summary>
        public short nButton;
        public short nShiftState;
        /// <summary>
        /// X and Y are stored as received, with no conversion between coordinate spaces.
        /// </summary>
        public int X;
        public int Y;
        public MouseDownEventArgs(short button, short shiftState, int x, int y)
        {
            nButton = button;
            nShiftState = shiftState;
            X = x;
            Y = y;
        }
    }
    /// <summary>
    /// Has the same fields as MouseDownEventArgs but no shared base type, so a change to the mouse
    /// field set has to be repeated by hand in each mouse class.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class MouseUpEventArgs
    {
        public short nButton;
        public short nShiftState;
        public int X;
        public int Y;
        public MouseUpEventArgs(short button, short shiftState, int x, int y)
        {
            nButton = button;
            nShiftState = shiftState;
            X = x;
            Y = y;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class KeyDownEventArgs
    {
        public short nKeyCode;
        public short nShiftState;
        public KeyDownEventArgs(short keyCode, short shiftState)
        {
            nKeyCode = keyCode;
            nShiftState = shiftState;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class KeyPressEventArgs
    {
        /// <summary>
        /// Holds the key value exactly as the caller passed it.
        /// </summary>
        public short nKeyAscii;
        public KeyPressEventArgs(short keyAscii)
        {
            nKeyAscii = keyAscii;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class KeyUpEventArgs
    {
        public short nKeyCode;
        public short nShiftState;
        public KeyUpEventArgs(short keyCode, short shiftState)
        {
            nKeyCode = keyCode;
            nShiftState = shiftState;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class MouseMoveEventArgs
    {
        public short nButton;
        public short nShiftState;
        public int X;
        public int Y;
        public MouseMoveEventArgs(short button, short shiftState, int x, int y)
        {
            nButton = button;
            nShiftState = shiftState;
            X = x;
            Y = y;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class MouseClickEventArgs
    {
        public short nButton;
        public short nShiftState;
        public int X;
        public int Y;
        public MouseClickEventArgs(short button, short shiftState, int x, int y)
        {
            nButton = button;
            nShiftState = shiftState;
            X = x;
            Y = y;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class MouseDoubleClickEventArgs
    {
        public short nButton;
        public short nShiftState;
        public int X;
        public int Y;
        public MouseDoubleClickEventArgs(short button, short shiftState, int x, int y)
        {
            nButton = button;
            nShiftState = shiftState;
            X = x;
            Y = y;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class SyncDeviceEventArgs
    {
        /// <summary>
        /// Keeps the caller's device reference. SyncDeviceStateEventArgs below has an identical
        /// layout.
        /// </summary>
        public WMPLib.IWMPSyncDevice pDevice;
        public SyncDeviceEventArgs(WMPLib.IWMPSyncDevice device)
        {
            pDevice = device;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class SyncDeviceStateEventArgs
    {
        public WMPLib.IWMPSyncDevice pDevice;
        public SyncDeviceStateEventArgs(WMPLib.IWMPSyncDevice device)
        {
            pDevice = device;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class PlayStateChangeEventArgs
    {
        /// <summary>
        /// The state is a raw int with no enum mapping. PlayStateEventArgs carries the same field,
        /// so readers must know which of the two types they were given.
        /// </summary>
        public int newState;
        public PlayStateChangeEventArgs(int state)
        {
            newState = state;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class PlayStateEventArgs
    {
        public int newState;
        public PlayStateEventArgs(int state)
        {
            newState = state;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class LanguageChangeEventArgs
    {
        /// <summary>
        /// The language identifier is passed through unchanged and not validated.
        /// </summary>
        public int langID;
        public LanguageChangeEventArgs(int languageId)
        {
            langID = languageId;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ScriptCommandEventArgs
    {
        /// <summary>
        /// The command type and its parameter are stored as two independent strings, and neither is
        /// checked for null.
        /// </summary>
        public string scType;
        public string param;
        public ScriptCommandEventArgs(string commandType, string parameter)
        {
            scType = commandType;
            param = parameter;
        }
    }
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ResultEventArgs
    {
        /// <summary>
        /// Stores the int result as given, with no meaning attached to particular values.
        /// </summary>
        public int result;
        public ResultEventArgs(int value)
        {
            result = value;
        }
    }
}
