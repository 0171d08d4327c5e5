/*
 * Drives the shared main window of the running app to check playback, stream choice, volume and
 * mute, play statistics, star ratings, and the similar, recent, favourites and top panels. Every
 * read or change of window state goes through app.Ui, and private members are reached by
 * reflection through Field, Set and Call, so the tests can raise the same handlers the controls
 * would. All tests work on one window and one catalogue, so each test records the values it
 * changes and puts them back in a finally block. Timer ticks are invoked by hand, so each tick's
 * effect can be counted exactly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using App.Menu;
using BrivoNor.Model;
using Favorites;
using WMPLib;
using Xunit;
using static Tests.AppFixture;
using Period = BrivoNor.Model.StationManager.TopPeriod;

namespace Tests
{
    /// <summary>
    /// The App collection makes xUnit run these tests one at a time, together with the settings
    /// tests, against a single fixture instance that owns the one window they all drive.
    /// </summary>
    [Collection("App")]
    public class PlaybackAndStatisticsTests
    {
        const WMPPlayState Playing = WMPPlayState.wmppsPlaying, Ready = WMPPlayState.wmppsReady;
        readonly AppFixture app;

        public PlaybackAndStatisticsTests(AppFixture app)
        {
            this.app = app;
            // The constructor blocks until the station manager exists and its lookup for id 9
            // returns that station, so every test can assume the catalogue is loaded.
            AppFixture.WaitFor(() => app.Ui(() => StationManager.instance != null && StationManager.instance.Stations.GetStation(9).Id == 9), 30);
        }

        MainWindow Window
        {
            get { return app.Window; }
        }

        AxWMPLib.AxWindowsMediaPlayer Player
        {
            // The player control is a private field of the window, so it is read by reflection.
            get { return Field<AxWMPLib.AxWindowsMediaPlayer>(Window, "axWindowsMediaPlayer"); }
        }

        static void Set(object target, string name, object value)
        {
            Type type = target.GetType();
            // GetField with NonPublic does not find private fields declared on a base class, so
            // the loop climbs BaseType until some type declares the name.
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
                type = type.BaseType;
            type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        static Station Catalogue(int id)
        {
            return StationManager.instance.Stations.GetStation(id);
        }

        T Ui<T>(Func<T> func)
        {
            return app.Ui(func);
        }

        void Ui(Action action)
        {
            app.Ui(action);
        }

        void Click(Control control, int x = 1, int y = 1, MouseButtons button = MouseButtons.Left)
        {
            // Defaults to a left click one pixel in from the control's corner, raised on the UI
            // thread.
            Ui(() => AppFixture.Click(control, x, y, button));
        }

        void Call(object target, string name, params object[] args)
        {
            Ui(() => AppFixture.Call(target, name, args));
        }

        string Label(string name)
        {
            return Ui(() => Field<Label>(Window, name).Text);
        }

        WMPPlayState State()
        {
            return Ui(() => Window.GetPlayState());
        }

        void WaitFor(WMPPlayState state)
        {
            // Each poll marshals its own read of the play state to the UI thread, so the test
            // thread never touches the player directly.
            AppFixture.WaitFor(() => State() == state);
        }

        /// <summary>Plays the catalogue station anew (another one first if it is the active one).</summary>
        Station Play(int id)
        {
            return Ui(() =>
            {
                // PlayStation returns false and leaves the active station alone, so when the
                // station is already active another one (2 when the id is 1, otherwise 1) is
                // played first to force a real restart.
                if (Window.ActiveStation == Catalogue(id))
                    Window.PlayStation(Catalogue(id == 1 ? 2 : 1));
                Window.PlayStation(Catalogue(id));
                return Window.ActiveStation;
            });
        }

        void Tick(int times = 1)
        {
            // The private tick handler is called directly with a null sender, so the number of
            // ticks is fixed by the test and not by the running timer.
            for (int i = 0; i < times; i++)
                Call(Window, "OnPlayTimerTick", null, EventArgs.Empty);
        }

        /// <summary>Runs the action; gives the volume, then " muted" and " checked" (tray item) when so.</summary>
        string Volume(Action action)
        {
            return Ui(() =>
            {
                action();
                // For example "50 muted checked". The values are read in the same UI call as the
                // action, so no other UI work can run between the action and the reading.
                return Window.GetVolume() + (Player.settings.mute ? " muted" : "") + (Field<ToolStripMenuItem>(Window, "TrayMuteButton").Checked ? " checked" : "");
            });
        }

        /// <summary>Sets an option as the options pane does, unsaved; gives the old value.</summary>
        bool Option(OptionsMenu.OptionEntry entry, bool value)
        {
            // The old value is read before the change, so the caller can hand it back later to
            // restore the option.
            bool old = Ui(() => MainWindow.Options.GetOption(entry));
            Call(MainWindow.Options, "SetOption", entry, value);
            return old;
        }

        [Fact]
        public void StationBoxClickPlaysThroughTheStatesAndSavesTheStation()
        {
            // The toolbar is filled with every station except the active one, so clicking its
            // first box always switches to another station.
            Station station = Ui(() =>
            {
                StationToolbar.instance.SetStations(StationManager.instance.Stations.Where(s => s != Window.ActiveStation).ToList());
                return Field<List<Station>>(StationToolbar.instance, "ActiveStations")[0];
            });
            PictureBox box = Field<PictureBox[]>(StationToolbar.instance, "Box")[0];
            Call(box, "OnMouseLeave", EventArgs.Empty);
            // The state and the status text are read in the same UI call as the click, so the
            // transitioning state is seen before the player moves on.
            Assert.Equal("wmppsTransitioning BN", Ui(() =>
            {
                AppFixture.Click(box);
                return Window.GetPlayState() + " " + Label("Status");
            }));
            // Reapplying the current country selection must leave the clicked station active.
            Ui(() => StationManager.instance.SetNewSelection(CountrySelector.instance.SelectedObject));
            Assert.Same(station, Window.ActiveStation);
            // The status text passes through one more value before settling once the player
            // reports Playing.
            AppFixture.WaitFor(() => Label("Status") == "BMBm");
            AppFixture.WaitFor(() => Label("Status") == "Bk" && State() == Playing);
            Assert.Equal(station.Name, Ui(() => Window.Text));
            Assert.Equal(station.GetStream(), Player.URL);
            // The last played station is saved as its id in plain text.
            Assert.Equal(station.Id.ToString(), File.ReadAllText(app.DataPath("aN/aU")));
        }

        [Fact]
        public void StationImageStopsAndRestartsAndTheTimerReconnectsOnlyAPlayedStream()
        {
            Station station = Play(6);
            WaitFor(Playing);
            // Playing the station that is already active returns false and does not interrupt
            // playback.
            Assert.False(Ui(() => Window.PlayStation(station)));
            Assert.Equal(Playing, State());
            // A click on the station image while it is playing stops the player.
            Click(Window.ActiveStationImage);
            Assert.Equal(WMPPlayState.wmppsStopped, State());
            Assert.Equal("Bn", Label("Status"));
            // Without a station a click on the image starts nothing.
            Ui(() => Window.ActiveStation = null);
            // The finally puts the station back even if the click throws, because the later steps
            // need it active.
            try { Click(Window.ActiveStationImage); } finally { Ui(() => Window.ActiveStation = station); }
            Assert.Equal(WMPPlayState.wmppsStopped, State());
            // A second click on the image starts the same station's stream again.
            Click(Window.ActiveStationImage);
            Assert.Equal(station.GetStream(), Player.URL);
            WaitFor(Playing);

            // The stream drops: the player ends up Ready without the user stopping it.
            Ui(() => Player.URL = "http://streams.radio.example/99/1");
            WaitFor(Ready);
            // One tick sees the player in Ready while the active station has played, and sets that
            // station's stream again.
            Tick();
            Assert.Equal(station.GetStream(), Player.URL);
            WaitFor(Playing);
            // A stream that never played is not retried.
            Ui(() => Window.PlayStation(new Station(-77, "Dead", "http://streams.radio.example/98/1", "")));
            WaitFor(Ready);
            Tick();
            Assert.Equal(Ready, State());
            // Leaves a playable station active for the tests that follow.
            Play(6);
        }

        [Fact]
        public void StreamListRestartsWithThePickedStreamAndKeepsIt()
        {
            Station station = Play(3);
            StreamListBox list = Field<StreamListBox>(Window, "BitrateSelector");
            PictureBox box = Field<PictureBox>(list, "Box");
            string file = app.DataPath("Data/streamQualities.txt");
            // A stream id apart from the stream's row tells the two apart.
            station.Streams[1].Id = 7;
            try
            {
                // The list shows the automatic row first, then one row for each of the station's
                // three streams.
                Assert.Equal(new[] { "BG", "MP3Bg128", "OGGBg96", "AACBg256" }, Ui(() => list.Items().ToArray()));
                // The first click opens the list. The second, at y 68 (24 + 18 × 2 + 8), lands on
                // the row of the second stream, as the URL check that follows shows.
                Click(box, 10, 5);
                Click(box, 10, 24 + 18 * 2 + 8);
                Assert.Equal("http://streams.radio.example/3/2", Player.URL);
                // The file holds comma-separated pairs of station id and stream id.
                Assert.Contains("3:7", File.ReadAllText(file).Split(','));
                WaitFor(Playing);
                // Loading the catalogue selects the kept stream again; unknown ids are skipped.
                StationManager loaded = (StationManager)new XmlSerializer(typeof(StationManager)).Deserialize(new StringReader(File.ReadAllText(app.Catalogue)));
                // The file keeps stream id 7, so the loaded copy needs that id as well for the
                // pick to match.
                loaded.Stations.GetStation(3).Streams[1].Id = 7;
                AppFixture.Call(loaded, "LoadSelectedStreamQualities");
                // Streams[1] shows as index 2, because index 0 is the automatic row.
                Assert.Equal(2, loaded.Stations.GetStation(3).GetSelectedStreamIndex());
                // The entries are an unknown station, an unknown stream id for station 3, a
                // malformed entry, and a valid pick. The result "0 2" shows that station 3 falls
                // back to automatic while the bad entries do not stop the valid pick for station
                // 1.
                File.WriteAllText(file, "99:1,3:9,bad,1:2");
                AppFixture.Call(loaded, "LoadSelectedStreamQualities");
                Assert.Equal("0 2", loaded.Stations.GetStation(3).GetSelectedStreamIndex() + " " + loaded.Stations.GetStation(1).GetSelectedStreamIndex());
            }
            finally
            {
                // Row 0, the automatic choice, plays the first stream and keeps no pick.
                station.Streams[1].Id = 2;
                // SelectedIndex is set as a field, which Set finds even on a base class, and
                // ApplySelection then acts as if the row had been chosen.
                Ui(() => Set(list, "SelectedIndex", 0));
                Call(list, "ApplySelection", true);
            }
            Assert.Equal(0, station.GetSelectedStreamIndex());
            Assert.Equal("http://streams.radio.example/3/1", Player.URL);
            // Choosing the automatic row removes the station's entry from the file.
            Assert.DoesNotContain("3:", File.ReadAllText(file));
        }

        [Fact]
        public void VolumeControlsAndMuteSetTheVolumeThatSettingsKeep()
        {
            string file = app.DataPath("e/at");
            int argument = Field<int>(Window, "argVolume");
            // The volume is first set to 10 so a restored value can be seen. An argument of -1
            // means none was given, so the file's value is used; an argument of 30 wins over the
            // file; an unreadable file gives 50.
            Func<int, string> restore = arg => Volume(() =>
            {
                Window.SetVolume(10);
                Set(Window, "argVolume", arg);
                AppFixture.Call(Window, "RestoreVolume");
            });
            PictureBox bar = Field<PictureBox>(Window, "VolumeBar"), ball = Field<PictureBox>(Window, "VolumeBall"), button = Field<PictureBox>(Window, "VolumeButton");
            ToolStripMenuItem tray = Field<ToolStripMenuItem>(Window, "TrayMuteButton");
            // This is how far, in pixels, the ball can travel along the bar.
            int range = Ui(() => bar.Width - ball.Width);
            try
            {
                // A click sets where the ball's centre goes. Clicking at range / 2 plus half the
                // ball puts the ball's left edge range / 2 into the bar, which is volume 50.
                Assert.Equal("50", Volume(() => Click(bar, range / 2 + ball.Width / 2)));
                Assert.Equal(bar.Left + range / 2, Ui(() => ball.Left));
                // Clicks before the bar or past its end clamp the volume to 0 and 100.
                Assert.Equal("0", Volume(() => Click(bar, 0)));
                Assert.Equal("100", Volume(() => Click(bar, bar.Width + 20)));
                // From 100, -15 gives 85; +30 from 85 stops at 100; SetVolume(-5) stops at 0.
                Assert.Equal("85", Volume(() => Window.ChangeVolumeBy(-15)));
                Assert.Equal("100", Volume(() => Window.ChangeVolumeBy(30)));
                Assert.Equal("0", Volume(() => Window.SetVolume(-5)));
                // The ball, held 10 pixels into it, dragged to the middle of the bar.
                Assert.Equal("50", Volume(() =>
                {
                    // The ball is grabbed 10 pixels in, and the cursor is moved to the middle plus
                    // 10. The move subtracts that grab offset, so the ball's left edge lands at
                    // the middle, which is volume 50.
                    MouseEventArgs held = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
                    AppFixture.Call(ball, "OnMouseDown", held);
                    Cursor.Position = Window.PointToScreen(new System.Drawing.Point(bar.Left + range / 2 + 10, ball.Top + 10));
                    AppFixture.Call(ball, "OnMouseMove", held);
                }));

                // The volume button toggles mute and the tray item's check together, and the tray
                // item does the same. The volume stays at 50 throughout.
                Assert.Equal("50 muted checked", Volume(() => Click(button)));
                Assert.Equal("50", Volume(() => Click(button)));
                Assert.Equal("50 muted checked", Volume(() => tray.PerformClick()));
                // Changing the volume while muted unmutes: 50 + 5 gives 55 with no mute flag.
                Assert.Equal("55", Volume(() => Window.ChangeVolumeBy(5)));

                Volume(() => Window.SetVolume(42));
                Ui(() => Window.SaveSettings());
                // SaveSettings writes the volume as the file's first line.
                Assert.Equal("42", File.ReadAllLines(file)[0]);
                Assert.Equal("42", restore(-1));
                Assert.Equal("30", restore(30));
                File.WriteAllText(file, "loud\n");
                Assert.Equal("50", restore(-1));
            }
            finally
            {
                // The argument and the volume are restored and saved, so the file no longer holds
                // the unreadable text.
                Ui(() => Set(Window, "argVolume", argument));
                Ui(() => Window.SetVolume(30));
                Ui(() => Window.SaveSettings());
            }
        }

        [Fact]
        public void FivePlayingTicksCountAHitAndPlayTimeThatStatsSaves()
        {
            bool stats = Option(OptionsMenu.OptionEntry.Stats, true);
            Timer timer = Field<Timer>(Window, "PTimer");
            // The real timer is stopped, so only the hand-made ticks count.
            Ui(() => timer.Enabled = false);
            Ui(() => Window.SetVolume(30));
            Station station = Play(9);
            uint hits = station.Hits, time = station.PlayTime;
            DateTime last = station.LastPlayed, before = DateTime.Now.AddSeconds(-1);
            // Hits and seconds added, in memory and in the saved statistics.
            Func<string> added = () => (station.Hits - hits) + " " + (station.PlayTime - time) + ", " + (new Station { Id = 9 }.PlayTime - time);
            try
            {
                WaitFor(Playing);
                // Four playing ticks add nothing. The fifth adds one hit and all five seconds at
                // once, and also saves them.
                Tick(4);
                Assert.Equal("0 0, 0", added());
                Tick();
                Assert.Equal("1 5, 5", added());
                Assert.InRange(station.LastPlayed, before, DateTime.Now);
                // A muted tick adds nothing, a further tick a second.
                Call(Window, "ToggleMute");
                // Here the memory total goes from 5 to 6 seconds while the saved figure stays 5,
                // so the single second is not written yet.
                Tick(2);
                Call(Window, "ToggleMute");
                Tick();
                Assert.Equal("1 6, 5", added());
                // Without the option the statistics are neither saved nor shown.
                Option(OptionsMenu.OptionEntry.Stats, false);
                // Four more ticks still raise the memory total from 6 to 10 seconds, while the
                // saved figure stays at 5.
                Tick(4);
                Assert.Equal("1 10, 5", added());
                Assert.StartsWith("0Bg", Label("PlayedTime"));
            }
            finally
            {
                station.Hits = hits;
                station.PlayTime = time;
                station.LastPlayed = last;
                // The counts are saved again, so the statistics file matches the restored values.
                station.SaveStatistics();
                Option(OptionsMenu.OptionEntry.Stats, stats);
                Ui(() => timer.Enabled = true);
            }
        }

        [Fact]
        public void StarClickRatesUnlessAutoRateFollowsPlayTime()
        {
            bool auto = Option(OptionsMenu.OptionEntry.AutoRate, false);
            Station station = Play(8);
            byte rating = station.Rating;
            uint time = station.PlayTime;
            PictureBox[] star = Field<PictureBox[]>(Window, "StationStar");
            try
            {
                // Stars are indexed from zero: star 2 rates 3 and star 4 rates 5.
                Click(star[2]);
                Assert.Equal(3, station.Rating);
                Click(star[4]);
                Assert.Equal(5, station.Rating);
                // Without a station a star rates nothing.
                Ui(() => Window.ActiveStation = null);
                try { Click(star[1]); } finally { Ui(() => Window.ActiveStation = station); }
                Assert.Equal(5, station.Rating);

                Option(OptionsMenu.OptionEntry.AutoRate, true);
                // With auto-rate on, the click does not change the stored rating, which comes back
                // once auto-rate is off.
                Click(star[0]);
                string stars = "";
                // The rating is derived from play time. It steps up at 60, 600, 3600, 18000 and
                // 72000 seconds: for example 599 seconds gives 1 and 600 gives 2.
                foreach (uint seconds in new uint[] { 59, 60, 599, 600, 3599, 3600, 17999, 18000, 71999, 72000, 999999 })
                {
                    station.PlayTime = seconds;
                    stars += station.Rating;
                }
                Assert.Equal("01122334455", stars);
                Option(OptionsMenu.OptionEntry.AutoRate, false);
                Assert.Equal(5, station.Rating);
            }
            finally
            {
                // Play time is put back before the rating.
                station.PlayTime = time;
                station.Rating = rating;
                Option(OptionsMenu.OptionEntry.AutoRate, auto);
            }
        }

        [Fact]
        public void SimilarAndRecentTilesAndTrayMenusPlayTheirStations()
        {
            Play(2);
            List<Station> similar = Field<List<Station>>(SimilarStationsPanel.instance, "_similarStationList");
            PictureBox[] tiles = Field<PictureBox[]>(SimilarStationsPanel.instance, "_similarBoxes");
            // The similar stations of station 2 are 6 and 8, sorted here because the panel's order
            // is not what is checked.
            Assert.Equal(new[] { 6, 8 }, Ui(() => similar.Select(s => s.Id).OrderBy(i => i).ToArray()));
            Station second = Ui(() => similar[1]);
            Click(tiles[1]);
            Assert.Same(second, Window.ActiveStation);
            // There are only two similar stations, so the third tile plays nothing.
            Click(tiles[2]);
            Assert.Same(second, Window.ActiveStation);

            // Recent tiles and tray history: the four last stations, newest first.
            List<Station> history = Field<List<Station>>(RecentStationsPanel.instance, "_historyList");
            // Each call also checks that the tray history shows the panel's stations by name, in
            // the same order.
            Func<int[]> ids = () => Ui(() =>
            {
                Assert.Equal(history.Select(s => s.Name), Window.TrayHistoryMenu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                return history.Select(s => s.Id).ToArray();
            });
            // After playing 1 to 6, the active station 6 is not in the history. The four before it
            // are listed newest first: 5, 4, 3, 2.
            for (int id = 1; id <= 6; id++)
                Play(id);
            Assert.Equal(new[] { 5, 4, 3, 2 }, ids());
            // Tray item 2 is station 3. The station it replaces, 6, goes to the front, 3 leaves
            // the list, and 2 drops off the end.
            Ui(() => Window.TrayHistoryMenu.DropDownItems[2].PerformClick());
            Assert.Equal(3, Window.ActiveStation.Id);
            Assert.Equal(new[] { 6, 5, 4, 3 }, ids());
            // History box 1 holds station 5. The station it replaces, 3, goes to the front.
            Click(Field<PictureBox[]>(RecentStationsPanel.instance, "_historyBoxes")[1]);
            Assert.Equal(5, Window.ActiveStation.Id);
            Assert.Equal(new[] { 3, 6, 5, 4 }, ids());

            // The favourites' own SetStations fills the tray menu; the file puts it back.
            MethodInfo favourites = typeof(FavoritesPanel).GetMethod("SetStations", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(List<Station>) }, null);
            Ui(() => favourites.Invoke(FavoritesPanel.instance, new object[] { new List<Station> { Catalogue(7) } }));
            Ui(() => Window.TrayFavoritesMenu.DropDownItems[0].PerformClick());
            // Reloading the favourites from their file restores the panel; the check that follows
            // shows the played station stays active.
            Ui(() => FavoritesPanel.instance.LoadStations());
            Assert.Same(Catalogue(7), Window.ActiveStation);
        }

        [Fact]
        public void TopStripShowsThreePeriodsAndPlaysABox()
        {
            StationStrip strip = StationStrip.instance;
            PictureBox title = Field<PictureBox>(strip, "TitleBox");
            Func<int, Period, string> top = (i, period) => Ui(() =>
            {
                TopStation t = StationManager.instance.GetTop(i, period);
                return t.Station.Id + "#" + t.Percentage;
            });
            // The test waits for the top statistics to load. Each entry is written as station id,
            // "#", then the percentage.
            AppFixture.WaitFor(() => top(0, Period.Yesterday) == "1#18.4");
            Assert.Equal("9#4.9", top(8, Period.Yesterday));
            Assert.Equal("3#16.9", top(0, Period.LastWeek));
            // Index 9 for last month gives an entry with station id 0 and an empty percentage.
            Assert.Equal("0#", top(9, Period.LastMonth));
            short mode = strip.curMode;
            // Clicks a third of the title, then a box: gives the period and the station.
            Func<int, int, string> pick = (x, box) => Ui(() =>
            {
                Click(title, x, 5);
                Click(Field<PictureBox[]>(strip, "ShowingBox")[box]);
                return strip.curMode + " " + Window.ActiveStation.Name;
            });
            // Station 7 is played first, so each pick visibly changes the active station.
            Play(7);
            // Title clicks at x 10, 300 and 500 select modes 0, 1 and 2.
            Assert.Equal("2 Sunvalley Radio", pick(500, 0));
            Assert.Equal("1 Harbour FM", pick(300, 1));
            Assert.Equal("0 Fjordvale Rock", pick(10, 2));
            // Box 27 leaves the active station as box 2 left it.
            Assert.Equal("0 Fjordvale Rock", pick(10, 27));
            // The old mode is put back and the boxes are refreshed to show it.
            strip.curMode = mode;
            Ui(() => strip.RefreshBoxes());
        }
    }
}
