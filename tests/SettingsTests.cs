/*
 * Checks that what SaveSettings and the options code write to their files is read back by the
 * window's start-up routines, and how PlayInitialStation picks the first station from its start
 * arguments. These tests share the App collection's single window with the playback tests, so they
 * run one at a time. Private fields, handlers and start-up methods are reached by reflection: the
 * start arguments are set as fields right before PlayInitialStation is called. Each test snapshots
 * what it changes and, in finally, restores it and saves again, so the files on disk match the
 * restored state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Menu;
using BrivoNor.Model;
using Favorites;
using Localization;
using Xunit;
using static Tests.AppFixture;
using Entry = App.Menu.OptionsMenu.OptionEntry;

namespace Tests
{
    /// <summary>The settings SaveSettings keeps and the start reads back; the start options.</summary>
    [Collection("App")]
    public class SettingsTests
    {
        readonly AppFixture app;

        public SettingsTests(AppFixture app)
        {
            this.app = app;
        }

        static void Set(object target, string name, object value)
        {
            // Unlike the playback tests' Set, this looks only at the target's own runtime type, so
            // it reaches just the fields declared there.
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>Sets an option as a user does, by clicking its row when it differs.</summary>
        internal static void SetOption(AppFixture app, Entry entry, bool on)
        {
            app.Ui(() =>
            {
                // A click toggles the option, so the row is clicked only when the value differs.
                // The row index is the entry's numeric value.
                if (MainWindow.Options.GetOption(entry) != on)
                    Click(Field<PictureBox[]>(MainWindow.Options, "Box")[(int)entry]);
            });
        }

        static Station S(int id)
        {
            return NowPlayingAndOptionsTests.S(id);
        }

        /// <summary>Runs PlayInitialStation with the start arguments; returns the station then active.</summary>
        int Start(int id, string name)
        {
            return app.Ui(() =>
            {
                // Both start arguments are set each time, so a value from an earlier call cannot
                // leak into this one.
                Set(app.Window, "argStationId", id);
                Set(app.Window, "argStationName", name);
                Call(app.Window, "PlayInitialStation");
                return app.Window.ActiveStation.Id;
            });
        }

        /// <summary>Plays the station and returns what the program saved as the last played.</summary>
        string Play(Station station)
        {
            app.Ui(() => app.Window.PlayStation(station));
            // The file is read right after PlayStation returns, so it shows what that call saved.
            return File.ReadAllText(app.DataPath("aN/aU"));
        }

        [Fact]
        public void SaveSettingsWritesWhatTheStartReadsBack()
        {
            MainWindow w = app.Window;
            SideMenu menu = SideMenu.GetCurrent();
            FavoritesPanel fav = FavoritesPanel.instance;
            StationToolbar bar = StationToolbar.instance;
            // Snapshot slots: 0 volume, 1 favourites layout, 2 stations layout, 3 pane, 4
            // favourites sort, 5 stations sort, 6 to 8 the country, location and genre ids.
            object[] state = app.Ui(() => new object[]
            {
                w.GetVolume(), (int)fav.GetDisplayType(), (int)bar.GetDisplayType(), menu.SelectedPane,
                fav.GetSortCode(), bar.GetSortCode(), CountrySelector.instance.SelectedObject.Id,
                LocationSelector.instance.SelectedObject.Id, GenreSelector.instance.SelectedObject.Id
            });
            try
            {
                app.Ui(() =>
                {
                    w.SetVolume(42);
                    // The handler toggles the collapse state, so the resulting state depends on
                    // what it was before.
                    Call(menu, "CollapseButton_MouseClick", null, null);
                    Call(fav, "BuildBoxes", 2);
                    Call(bar, "BuildBoxes", 3);
                    menu.SelectPane(2);
                    CountrySelector.instance.Select(1);
                    LocationSelector.instance.Select(101);
                    GenreSelector.instance.Select(2);
                    bar.ApplySortCode("-5");
                    fav.ApplySortCode("3");
                    w.SaveSettings();
                });
                // The state is read after the toggle, so the later checks compare against the
                // value that was saved.
                bool collapsed = menu.IsCollapsed;

                // Volume, read back while no volume option was given.
                app.Ui(() =>
                {
                    // argVolume is set to -1 so RestoreVolume takes the saved file's value, then
                    // the real argument is put back.
                    int arg = Field<int>(w, "argVolume");
                    w.SetVolume(10);
                    Set(w, "argVolume", -1);
                    Call(w, "RestoreVolume");
                    Set(w, "argVolume", arg);
                });
                Assert.Equal(42, app.Ui(() => w.GetVolume()));
                Assert.Equal(collapsed, app.Ui(() => (bool)Call(w, "LoadMenuCollapsed")));
                app.Ui(() =>
                {
                    // Toggling and saving again must flip what LoadMenuCollapsed reads back.
                    Call(menu, "CollapseButton_MouseClick", null, null);
                    w.SaveSettings();
                });
                Assert.Equal(!collapsed, app.Ui(() => (bool)Call(w, "LoadMenuCollapsed")));

                // SideMenu.CreatePanes: favourites layout, stations layout, pane; the favourites
                // sort as FavoritesPanel reads it.
                Assert.Equal(new[] { "2", "3", "2" }, FileUtil.ReadAllLines(Strings.SettingsFolder(), Strings.MenuStateFile()));
                Assert.Equal("3", FileUtil.ReadAllText(Strings.DataDirectory(), Strings.FavoritesSortFile()));

                // A stations pane built as CreatePanes builds it reads selection and sort back.
                object[] restored = app.Ui(() =>
                {
                    // The four static instances are kept and reassigned in finally, so the spare
                    // toolbar does not leave the live panel replaced.
                    object[] old = { StationToolbar.instance, CountrySelector.instance, LocationSelector.instance, GenreSelector.instance };
                    try
                    {
                        StationToolbar spare = new StationToolbar(new Panel { Size = new Size(652, 305) }, 3);
                        return new object[]
                        {
                            (int)spare.GetDisplayType(), spare.GetSortCode(), CountrySelector.instance.SelectedObject.Id,
                            LocationSelector.instance.SelectedObject.Id, GenreSelector.instance.SelectedObject.Id
                        };
                    }
                    finally
                    {
                        StationToolbar.instance = (StationToolbar)old[0];
                        CountrySelector.instance = (CountrySelector)old[1];
                        LocationSelector.instance = (LocationSelector)old[2];
                        GenreSelector.instance = (GenreSelector)old[3];
                    }
                });
                // The ids are compared as uint, as the selectors return them.
                Assert.Equal(new object[] { 3, -5, 1u, 101u, 2u }, restored);
            }
            finally
            {
                app.Ui(() =>
                {
                    w.SetVolume((int)state[0]);
                    Call(fav, "BuildBoxes", state[1]);
                    Call(bar, "BuildBoxes", state[2]);
                    menu.SelectPane((int)state[3], true);
                    fav.ApplySortCode(state[4].ToString());
                    CountrySelector.instance.Select((uint)state[6]);
                    LocationSelector.instance.Select((uint)state[7]);
                    GenreSelector.instance.Select((uint)state[8]);
                    // The stations sort is reapplied after the three selections have been
                    // restored.
                    bar.ApplySortCode(state[5].ToString());
                    w.SaveSettings();
                });
            }
        }

        [Fact]
        public void RestoreWindowPositionFollowsLastPositionAndKeepsTheWindowOnTheScreen()
        {
            MainWindow w = app.Window;
            bool option = app.Ui(() => MainWindow.Options.GetOption(Entry.LastPosition));
            Point start = app.Ui(() => w.Location);
            Func<string, Point> restore = text =>
            {
                if (text != null)
                    File.WriteAllText(app.DataPath("e/aT"), text);
                // The window is moved to (90, 80) first, so an unchanged location shows the saved
                // position was not applied.
                return app.Ui(() =>
                {
                    w.Location = new Point(90, 80);
                    Call(w, "RestoreWindowPosition");
                    return w.Location;
                });
            };
            try
            {
                app.Ui(() =>
                {
                    w.Location = new Point(40, 30);
                    w.SaveSettings();
                });
                // The position is saved as "x,y".
                Assert.Equal("40,30", File.ReadAllText(app.DataPath("e/aT")).Trim());
                SetOption(app, Entry.LastPosition, false);
                Assert.Equal(new Point(90, 80), restore(null));
                SetOption(app, Entry.LastPosition, true);
                Assert.Equal(new Point(40, 30), restore(null));

                Rectangle screen = app.Ui(() => Screen.PrimaryScreen.WorkingArea);
                Size size = app.Ui(() => w.Size);
                // Negative coordinates are clamped to (0, 0). A far position is pulled back so the
                // window's right and bottom edges meet the working area. A single value or text
                // that is not a number leaves the window where it was.
                Assert.Equal(new Point(0, 0), restore("-50,-60"));
                Assert.Equal(new Point(screen.Right - size.Width, screen.Bottom - size.Height), restore("5000,5000"));
                Assert.Equal(new Point(90, 80), restore("120"));
                Assert.Equal(new Point(90, 80), restore("a,b"));
            }
            finally
            {
                SetOption(app, Entry.LastPosition, option);
                app.Ui(() => w.Location = start);
            }
        }

        [Fact]
        public void LoadOptionsKeepsTheKeysBeforeABadValueAndSkipsUnknownLines()
        {
            OptionsMenu options = MainWindow.Options;
            Entry[] entries = { Entry.LastPlayed, Entry.Stats, Entry.AutoRate };
            bool[] values = app.Ui(() => entries.Select(options.GetOption).ToArray());
            try
            {
                foreach (Entry entry in entries)
                    SetOption(app, entry, true);
                // The lines are scanned by key: the unknown line is skipped on its own, and a
                // known key takes the line after it. The bad value for Stats stops the read there,
                // so Stats and AutoRate stay true even though the file gives AutoRate False.
                File.WriteAllLines(app.DataPath("e/OptionsFile"), new[] { "Unknown", "LastPlayedKey", "False", "StatsKey", "maybe", "AutoRateKey", "False" });
                app.Ui(() => Call(options, "LoadOptions"));
                Assert.Equal(new[] { false, true, true }, app.Ui(() => entries.Select(options.GetOption).ToArray()));
            }
            finally
            {
                app.Ui(() =>
                {
                    for (int i = 0; i < entries.Length; i++)
                        Call(options, "SetOption", entries[i], values[i]);
                    // The restored values are saved, so the options file no longer holds the bad
                    // lines.
                    Call(options, "SaveOptions");
                });
            }
        }

        [Fact]
        public void PlayInitialStationPlaysTheStationGivenByIdOrByName()
        {
            Station custom = new Station(-901, "Settings Custom", "http://streams.radio.example/1/1", "http://custom.example/");
            List<Station> favourites = Field<List<Station>>(FavoritesPanel.instance, "ActiveStations");
            try
            {
                app.Ui(() =>
                {
                    favourites.Add(custom);
                    // Station 1 is active first, so each Start result shows the station it chose.
                    app.Window.PlayStation(S(1));
                });
                // An id is found in the catalogue; with id 0, the name is looked up, and that
                // lookup also finds the custom favourite. An unknown id such as 999 falls back to
                // the name.
                Assert.Equal(3, Start(3, ""));
                Assert.Equal(4, Start(0, "Pinecrest Jazz"));
                Assert.Equal(-901, Start(0, "Settings Custom"));
                Assert.Equal(2, Start(999, "Fjordvale Rock"));
            }
            finally
            {
                app.Ui(() =>
                {
                    Set(app.Window, "argStationId", 0);
                    Set(app.Window, "argStationName", "");
                    favourites.Remove(custom);
                    // Both arguments are cleared and playback is stopped, so later starts begin
                    // from nothing.
                    app.Window.StopPlayback();
                });
            }
        }

        [Fact]
        public void PlayInitialStationReplaysTheLastPlayedStationWhileLastPlayedIsOn()
        {
            bool option = app.Ui(() => MainWindow.Options.GetOption(Entry.LastPlayed));
            Station custom = new Station(-902, "Settings Last", "http://streams.radio.example/1/1", "http://custom.example/");
            List<Station> favourites = Field<List<Station>>(FavoritesPanel.instance, "ActiveStations");
            string last = app.DataPath("aN/aU");
            try
            {
                app.Ui(() => favourites.Add(custom));
                string saved = Play(S(2));
                Assert.Equal("2", saved);
                Play(S(1));
                // The file is made to hold station 2 again while station 1 is active.
                File.WriteAllText(last, saved);
                SetOption(app, Entry.LastPlayed, false);
                // With LastPlayed off, the active station 1 stays; with it on, the saved station 2
                // is played.
                Assert.Equal(1, Start(0, ""));
                SetOption(app, Entry.LastPlayed, true);
                Assert.Equal(2, Start(0, ""));

                // A custom favourite is kept as the last played station too.
                saved = Play(custom);
                Play(S(1));
                File.WriteAllText(last, saved);
                // The custom favourite's negative id is resolved from the favourites list as well.
                Assert.Equal(-902, Start(0, ""));
            }
            finally
            {
                SetOption(app, Entry.LastPlayed, option);
                app.Ui(() =>
                {
                    favourites.Remove(custom);
                    app.Window.StopPlayback();
                });
            }
        }
    }
}
