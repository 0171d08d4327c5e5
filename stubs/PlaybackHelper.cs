// Stand-in for the link service behind the VLink option, which can't be had here. While
// connected it keeps what the main window tells it: the station, whether playback stopped, and
// the volume.
using BrivoNor.Model;

namespace App.Menu
{
    public static class PlaybackHelper
    {
        /// <summary>The connected window, null while not connected.</summary>
        public static MainWindow Window;
        public static Station Station;
        public static bool Stopped;
        public static int Volume;

        public static void Connect(MainWindow window)
        {
            Window = window;
        }

        public static void Disconnect()
        {
            Window = null;
        }

        public static void UpdateStation(Station station, bool stopped)
        {
            if (Window != null)
            {
                Station = station;
                Stopped = stopped;
            }
        }

        public static void UpdateStopped(bool stopped)
        {
            if (Window != null)
                Stopped = stopped;
        }

        public static void UpdateVolume(int volume)
        {
            if (Window != null)
                Volume = volume;
        }
    }
}
