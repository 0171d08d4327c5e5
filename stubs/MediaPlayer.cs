// Stand-in for the Windows Media Player control, which can't run here. It opens the URL over HTTP
// (the proxy setting points it at the stand-in server), reads the stream and reports the play
// states the real control reports, but plays no sound: volume and mute are only kept.
using System.Net;
using System.Threading;
using System.Windows.Forms;
using MediaPlayer.Events;
using WMPLib;

namespace MediaPlayer.Events
{
    public delegate void PlayerEventHandler(object sender, PlayStateEventArgs e);
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control
    {
        /// <summary>
        /// Bytes read before a stream counts as playing.
        /// </summary>
        const int BufferSize = 16384;

        public class PlayerControls
        {
            readonly AxWindowsMediaPlayer player;

            public PlayerControls(AxWindowsMediaPlayer player)
            {
                this.player = player;
            }

            public void play()
            {
                if (player.state != WMPPlayState.wmppsPlaying && player.state != WMPPlayState.wmppsBuffering && player.state != WMPPlayState.wmppsTransitioning)
                    player.Open();
            }
        }

        public class PlayerSettings
        {
            /// <summary>0 to 100.</summary>
            public int volume;
            public bool mute;
        }

        private string url = string.Empty;
        private WMPPlayState state = WMPPlayState.wmppsReady;
        /// <summary>
        /// Counts the opens, so a reader of an older URL stops and reports nothing.
        /// </summary>
        private volatile int opened;
        private SynchronizationContext uiContext;

        public AxWindowsMediaPlayer()
        {
            Ctlcontrols = new PlayerControls(this);
            settings = new PlayerSettings();
        }

        public event PlayerEventHandler PlayStateChange;

        public PlayerControls Ctlcontrols { get; private set; }

        public PlayerSettings settings { get; private set; }

        public WMPPlayState playState
        {
            get { return state; }
        }

        /// <summary>
        /// Setting a URL opens it; an empty one stops.
        /// </summary>
        public string URL
        {
            get { return url; }
            set
            {
                url = value ?? string.Empty;
                Open();
            }
        }

        private void Open()
        {
            uiContext = SynchronizationContext.Current ?? uiContext;
            int current = ++opened;
            if (url.Length == 0)
            {
                SetState(current, WMPPlayState.wmppsStopped);
                return;
            }
            SetState(current, WMPPlayState.wmppsTransitioning);
            string address = url;
            new Thread(() => Read(current, address)) { IsBackground = true }.Start();
        }

        private void Read(int current, string address)
        {
            try
            {
                using (WebResponse response = WebRequest.Create(address).GetResponse())
                using (System.IO.Stream stream = response.GetResponseStream())
                {
                    Post(current, WMPPlayState.wmppsBuffering);
                    byte[] buffer = new byte[4096];
                    long total = 0;
                    int read;
                    while (current == opened && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        total += read;
                        if (total >= BufferSize && total - read < BufferSize)
                            Post(current, WMPPlayState.wmppsPlaying);
                    }
                }
            }
            catch
            {
            }
            Post(current, WMPPlayState.wmppsReady);
        }

        private void Post(int current, WMPPlayState newState)
        {
            uiContext.Post(delegate { SetState(current, newState); }, null);
        }

        private void SetState(int current, WMPPlayState newState)
        {
            if (current != opened || state == newState)
                return;
            state = newState;
            if (PlayStateChange != null)
                PlayStateChange(this, new PlayStateEventArgs((int)newState));
        }
    }
}
