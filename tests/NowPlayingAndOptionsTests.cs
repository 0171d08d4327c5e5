/*
 * Tests covering song lookup against stub status pages, the hover overlay and the window's song
 * label, options rows, tray and taskbar handling under Xvfb, the link service, About tiles, the
 * side menu and the catalogue language. Options are switched through SettingsTests.SetOption, and
 * each test restores what it changed in a finally block. URL launches are observed through shell
 * scripts that Openers writes: each one appends its URL to the file app.Opened. Expected songs
 * come from the stub data file, indexed by the clock minute the way the stub server does.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using App.Menu;
using BrivoNor.Model;
using Favorites;
using Localization;
using Xunit;
using static Tests.AppFixture;
using Entry = App.Menu.OptionsMenu.OptionEntry;
using Status = BrivoNor.Model.NowPlayingInfo.RetrievalStatus;

namespace Tests
{
    /// <summary>The song now playing, options and the rest.</summary>
    [Collection("App")]
    public class NowPlayingAndOptionsTests
    {
        /// <summary>
        /// Shared fixture that owns the running window, the data folder and the Opened log.
        /// </summary>
        readonly AppFixture app;

        public NowPlayingAndOptionsTests(AppFixture app)
        {
            this.app = app;
        }

        void SetOption(Entry entry, bool on)
        {
            // Uses the helper from SettingsTests so options change the same way in every class.
            SettingsTests.SetOption(app, entry, on);
        }

        bool Opt(Entry entry)
        {
            // Reads the in-memory option value on the UI thread.
            return app.Ui(() => MainWindow.Options.GetOption(entry));
        }

        internal static Station S(int id)
        {
            // Internal and static so other test classes can look up catalogue stations by id.
            return StationManager.instance.Stations.GetStation(id);
        }

        static string[] AllSongs(int id)
        {
            // Keeps only lines of the form "id|artist|title" for this station and formats each as
            // "artist - title"; for example, "5|A|B" gives "A - B".
            return File.ReadAllLines(Path.Combine(AppFixture.Repo, "stubs/data/songs.txt")).Select(l => l.Split('|'))
                .Where(p => p.Length == 3 && p[0] == id.ToString()).Select(p => p[1] + " - " + p[2]).ToArray();
        }

        /// <summary>The songs the server gave the station this minute and the one before.</summary>
        static string[] Songs(int id)
        {
            string[] songs = AllSongs(id);
            // The index is the minute of the day modulo the song count; for example, 10:07 with
            // four songs gives 607 % 4 = 3. The previous minute is also accepted because the clock
            // may roll over between the fetch and the check.
            return new[] { DateTime.Now.AddMinutes(-1), DateTime.Now }.Select(t => songs[(t.Hour * 60 + t.Minute) % songs.Length]).ToArray();
        }

        /// <summary>
        /// Mono here gives up on Process.Start(url) after finding xdg-open, but it runs an
        /// executable of that name on PATH; one in the fixture's folder notes the URL in Opened.
        /// </summary>
        void Openers(params string[] urls)
        {
            // Creates the log if it is missing, so Opened() can read it before any script has run.
            File.AppendAllText(app.Opened, "");
            foreach (string url in urls)
            {
                string path = Path.Combine(app.Root, url);
                // The script's file name is the URL itself, so a launch of that exact URL appends
                // one line to the log.
                File.WriteAllText(path, "#!/bin/sh\necho '" + url + "' >> " + app.Opened + "\n");
                // Waits for chmod to finish so the script is executable before any click can run
                // it.
                Process.Start("chmod", "+x " + path).WaitForExit();
            }
        }

        string[] Opened()
        {
            return File.ReadAllLines(app.Opened);
        }

        int PlayOther(int first, int second)
        {
            return app.Ui(() =>
            {
                // Picks whichever of the two stations is not active, so every call really switches
                // station and starts a fresh song lookup.
                int id = app.Window.ActiveStation != null && app.Window.ActiveStation.Id == first ? second : first;
                app.Window.PlayStation(S(id));
                return id;
            });
        }

        [Fact]
        public void GetPlayingSongInfoReadsTheStatusPageOfEachParserType()
        {
            // Each of stations 1 to 3 must succeed with one of its two expected songs.
            foreach (int id in new[] { 1, 2, 3 })
            {
                Status status = S(id).GetPlayingSongInfo();
                Assert.True(status.Success, "station " + id);
                Assert.Contains(status.NowPlaying, Songs(id));
            }
            // Station 7 fails and reports an empty string rather than null.
            Status none = S(7).GetPlayingSongInfo();
            Assert.False(none.Success);
            Assert.Equal("", none.NowPlaying);
        }

        [Fact]
        public void APageWithoutArtistGivesTheSongAndOneWithoutTheSongStartGivesNone()
        {
            NowPlayingInfo info = new NowPlayingInfo { Type = NowPlayingInfo.TypeEnum.NowOnAirXML };
            // A Song element with a title and no artist yields the title alone.
            Status song = (Status)Call(info, "GetNowOnAirXML", "<?xml version=\"1.0\"?><NowOnAir><Current><Song title=\"Blue\"></Song></Current></NowOnAir>");
            Assert.True(song.Success && song.NowPlaying == "Blue", song.NowPlaying);
            // Sets song and artist markers; the pages below contain no artist marker, so only the
            // song markers matter to them.
            info.AfterBeforeParameters = new NowPlayingInfo.StartAfterEndBeforeParams { SongStartAfter = "<b>", SongEndBefore = "</b>", ArtistStartAfter = "<i class=\"[R*]\">", ArtistEndBefore = "</i>" };
            song = (Status)Call(info, "GetStartAfterEndBefore", "<p><b>Blue</b></p>");
            Assert.True(song.Success && song.NowPlaying == "Blue", song.NowPlaying);
            // Without the song start marker "<b>" the lookup fails and returns an empty string.
            Status none = (Status)Call(info, "GetStartAfterEndBefore", "<p>Blue</b></p>");
            Assert.True(!none.Success && none.NowPlaying == "", none.NowPlaying);
        }

        [Fact]
        public void GetPlayingSongInfoFailsQuietlyOnAMissingPage()
        {
            // An unreachable status page gives a failed status instead of throwing.
            Status status = new NowPlayingInfo { URL = "http://streams.radio.example/7/status" }.GetPlayingSongInfo();
            Assert.True(!status.Success && status.NowPlaying == "");
        }

        [Fact]
        public void HoveringAStationBoxShowsItsSongAndLeavingHidesIt()
        {
            StationToolbar bar = StationToolbar.instance;
            bool option = Opt(Entry.PlayingSong);
            List<Station> shown = app.Ui(() => Field<List<Station>>(bar, "ActiveStations").ToList());
            PictureBox box = null;
            Label label = null;
            // Moves the mouse and then fires hover on the box; returns the label's text only while
            // the label is visible.
            Func<string> hover = () => app.Ui(() =>
            {
                Call(bar, "Box_MouseMove", box, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
                Call(bar, "Box_MouseHover", box, EventArgs.Empty);
                return label.Visible ? label.Text : null;
            });
            try
            {
                SetOption(Entry.PlayingSong, true);
                app.Ui(() =>
                {
                    // Uses a toolbar holding only station 8 and clears the overlay's song cache,
                    // so the first hover has to fetch.
                    bar.SetStations(new List<Station> { S(8) });
                    box = Field<PictureBox[]>(bar, "Box")[0];
                    NowPlayingOverlay overlay = NowPlayingOverlay.GetInstance();
                    label = Field<Label>(overlay, "SongEtiquette");
                    Field<Dictionary<int, Status>>(overlay, "PlayingSongDic").Clear();
                });
                // Until the lookup returns, the label shows the Strings.CE() text; the test then
                // waits for that text to be replaced by one of the expected songs.
                Assert.Equal(Strings.CE(), hover());
                WaitFor(() => app.Ui(() => label.Text) != Strings.CE());
                Assert.Contains(app.Ui(() => label.Text), Songs(8));

                app.Ui(() => Call(bar, "Box_MouseLeave", box, EventArgs.Empty));
                Assert.False(app.Ui(() => label.Visible));

                SetOption(Entry.PlayingSong, false);
                // With the option off, hovering shows nothing.
                Assert.Null(hover());
            }
            finally
            {
                SetOption(Entry.PlayingSong, option);
                app.Ui(() => bar.SetStations(shown));
            }
        }

        [Fact]
        public void ThePlayingSongShowsWhilePlayingSongIsOnAndAClickSearchesForIt()
        {
            bool[] options = { Opt(Entry.PlayingSong), Opt(Entry.YoutubeOnClick) };
            Label song = app.Window.ListeningSong;
            try
            {
                SetOption(Entry.PlayingSong, true);
                int id = PlayOther(5, 6);
                // One script for each song the station can play, named after the URL a click on
                // that song would open.
                Openers(AllSongs(id).Select(s => "BP" + Uri.EscapeDataString(s)).ToArray());
                WaitFor(() => app.Ui(() => song.Text) != "");
                Assert.Contains(app.Ui(() => song.Text), Songs(id));
                // Lines already in the log are skipped, so only launches from this test are
                // compared.
                int before = Opened().Length;

                SetOption(Entry.YoutubeOnClick, false);
                // These two clicks, a left click with the option off and a right click with it on,
                // must open nothing; the final assertion allows exactly one new line.
                app.Ui(() => Click(song));
                SetOption(Entry.YoutubeOnClick, true);
                app.Ui(() => Click(song, 1, 1, MouseButtons.Right));
                app.Ui(() => Call(app.Window, "OnSongMouseMove", song, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0)));
                // Moving over the label turns the cursor into a hand and underlines the text;
                // leaving is undone in the finally block.
                Assert.True(app.Ui(() => app.Window.Cursor == Cursors.Hand && song.Font.Underline));
                string text = app.Ui(() =>
                {
                    Click(song);
                    return song.Text;
                });
                WaitFor(() => Opened().Length > before);
                // Allows time for any extra launch to reach the log before checking that there was
                // exactly one.
                Thread.Sleep(500);
                Assert.Equal(new[] { "BP" + Uri.EscapeDataString(text) }, Opened().Skip(before));

                SetOption(Entry.PlayingSong, false);
                PlayOther(3, 4);
                // With the option off, a station switch must leave the label empty after two
                // seconds.
                Thread.Sleep(2000);
                Assert.Equal("", app.Ui(() => song.Text));
            }
            finally
            {
                app.Ui(() => Call(app.Window, "OnSongMouseLeave", song, EventArgs.Empty));
                SetOption(Entry.PlayingSong, options[0]);
                SetOption(Entry.YoutubeOnClick, options[1]);
                app.Ui(() => app.Window.StopPlayback());
            }
        }

        [Fact]
        public void EachOptionRowTogglesOnAClickIsSavedReadBackAndHintsOnHover()
        {
            OptionsMenu options = MainWindow.Options;
            PictureBox[] rows = Field<PictureBox[]>(options, "Box");
            bool[] values = Field<bool[]>(options, "Option");
            string file = app.DataPath("e/OptionsFile");
            Func<string> text = () => File.Exists(file) ? File.ReadAllText(file) : null;
            // Pixels of the hint's gold or orange-red text.
            Func<int, int> hint = i => app.Ui(() =>
            {
                Bitmap image = (Bitmap)rows[i].Image;
                int n = 0;
                for (int x = image.Width / 2; x < image.Width; x++)
                    for (int y = 0; y < image.Height; y++)
                        n += image.GetPixel(x, y).R - image.GetPixel(x, y).B > 100 ? 1 : 0;
                return n;
            });
            foreach (Entry entry in Enum.GetValues(typeof(Entry)))
            {
                int i = (int)entry;
                // Category rows are headings: they show no hint, do not toggle and do not change
                // the options file.
                bool category = entry == Entry.General || entry == Entry.Startup || entry == Entry.StatsCat;
                bool before = Opt(entry);
                string saved = text();

                app.Ui(() => Call(rows[i], "OnMouseEnter", EventArgs.Empty));
                Assert.True(category ? hint(i) == 0 : hint(i) > 0, entry + " hint");
                app.Ui(() => Click(rows[i]));
                app.Ui(() => Call(rows[i], "OnMouseLeave", EventArgs.Empty));
                Assert.Equal(0, hint(i));
                Assert.Equal(category ? before : !before, Opt(entry));
                if (category)
                {
                    Assert.Equal(saved, text());
                    continue;
                }
                string[] lines = File.ReadAllLines(file);
                // The file stores a line "<entry>Key" followed by the value line, which must now
                // be the toggled value.
                Assert.Equal((!before).ToString(), lines[Array.IndexOf(lines, entry + "Key") + 1]);
                app.Ui(() =>
                {
                    // Resets the in-memory value and reloads the file, proving that the saved
                    // value is read back.
                    values[i] = before;
                    Call(options, "LoadOptions");
                });
                Assert.Equal(!before, Opt(entry));
                // A second click returns the option to its starting value.
                app.Ui(() => Click(rows[i]));
                Assert.Equal(before, Opt(entry));
            }
        }

        [Fact]
        public void TaskbarOffHidesTheMinimisedWindowAndTheTrayRestoresItAndMutes()
        {
            MainWindow w = app.Window;
            ToolStripMenuItem[] items = new[] { "restoreWindowButton", "minimizeWindowButton", "TrayMuteButton" }
                .Select(name => Field<ToolStripMenuItem>(w, name)).ToArray();
            ToolStripMenuItem restore = items[0], minimize = items[1], mute = items[2];
            NotifyIcon icon = Field<NotifyIcon>(w, "NotifyIcon");
            AxWMPLib.AxWindowsMediaPlayer player = Field<AxWMPLib.AxWindowsMediaPlayer>(w, "axWindowsMediaPlayer");
            bool option = Opt(Entry.Taskbar);
            // Xvfb has no window manager, so this helper sets the X property one would set.
            WindowManager wm = app.Ui(() => new WindowManager(w));
            // The state asked for, kept by Mono until WindowState reads X again.
            Func<Action, FormWindowState> ask = act => app.Ui(() =>
            {
                act();
                FormWindowState asked = Field<FormWindowState>(w, "window_state");
                // Reading WindowState afterwards clears the recorded request, as the comment above
                // notes; KeepAlive only makes the read happen.
                GC.KeepAlive(w.WindowState);
                return asked;
            });
            // Returns, in order, the window state, visibility, and whether Restore and Minimise
            // are available in the tray.
            Func<object[]> state = () => app.Ui(() => new object[] { w.WindowState, w.Visible, restore.Available, minimize.Available });
            Action doubleClick = () => Call(icon, "OnDoubleClick", EventArgs.Empty);
            try
            {
                SetOption(Entry.Taskbar, true);
                // With the taskbar option on, a double click on the tray icon asks for Minimized.
                // Iconify then plays the window manager's part, after which the tray offers
                // Restore.
                Assert.Equal(FormWindowState.Minimized, ask(doubleClick));
                wm.Iconify(true);
                WaitFor(() => app.Ui(() => restore.Available));
                Assert.Equal(new object[] { FormWindowState.Minimized, true, true, false }, state());
                Assert.Equal(FormWindowState.Normal, ask(doubleClick));
                wm.Iconify(false);
                WaitFor(() => app.Ui(() => minimize.Available));
                Assert.Equal(new object[] { FormWindowState.Normal, true, false, true }, state());

                SetOption(Entry.Taskbar, false);
                // With the taskbar option off, minimising also hides the window.
                Assert.Equal(FormWindowState.Minimized, ask(minimize.PerformClick));
                wm.Iconify(true);
                WaitFor(() => !app.Ui(() => w.Visible));
                Assert.Equal(new object[] { FormWindowState.Minimized, false, true, false }, state());
                // A window manager drops the state of a hidden window.
                wm.Iconify(false);
                // Waits until Mono has noticed the dropped state; restoring earlier would act on a
                // stale cached state.
                WaitFor(wm.Seen);
                Assert.Equal(FormWindowState.Normal, ask(restore.PerformClick));
                WaitFor(() => app.Ui(() => w.Visible && w.WindowState == FormWindowState.Normal));

                app.Ui(() => mute.PerformClick());
                // The tray mute item drives both its own check mark and the player's mute setting.
                Assert.True(app.Ui(() => mute.Checked && player.settings.mute));
                app.Ui(() => mute.PerformClick());
                Assert.False(app.Ui(() => mute.Checked || player.settings.mute));
            }
            finally
            {
                SetOption(Entry.Taskbar, option);
                wm.Iconify(false);
                app.Ui(() => w.Show());
            }
        }

        [Fact]
        public void VLinkConnectsTheLinkServiceWhichKeepsStationStopAndVolume()
        {
            bool option = Opt(Entry.VLink);
            int volume = app.Ui(() => app.Window.GetVolume());
            try
            {
                SetOption(Entry.VLink, true);
                // Turning the option on hands the window to PlaybackHelper, which then follows
                // station, stop and volume.
                Assert.Same(app.Window, PlaybackHelper.Window);

                // Switches to whichever of stations 9 and 8 is not playing, so the helper sees a
                // real change.
                int id = PlayOther(9, 8);
                Assert.Equal(id, PlaybackHelper.Station.Id);
                Assert.False(PlaybackHelper.Stopped);
                app.Ui(() => app.Window.SetVolume(37));
                Assert.Equal(37, PlaybackHelper.Volume);
                app.Ui(() => app.Window.StopPlayback());
                WaitFor(() => PlaybackHelper.Stopped);

                SetOption(Entry.VLink, false);
                Assert.Null(PlaybackHelper.Window);
                app.Ui(() => app.Window.SetVolume(61));
                // Once disconnected, later volume changes are no longer forwarded, so the helper
                // keeps 37.
                Assert.Equal(37, PlaybackHelper.Volume);
            }
            finally
            {
                SetOption(Entry.VLink, option);
                app.Ui(() => app.Window.SetVolume(volume));
            }
        }

        [Fact]
        public void AboutPaneTilesOpenTheirPages()
        {
            // The product version must parse as a Version.
            Assert.NotNull(new Version(app.Ui(() => app.Window.ProductVersion)));
            // Pane 4 of the side menu holds the tiles clicked here.
            Panel about = Field<Panel[]>(SideMenu.GetCurrent(), "CategoryPanel")[4];
            MenuEntry[] tiles = app.Ui(() => about.Controls.OfType<MenuEntry>().ToArray());
            // These strings are the script names Openers creates, so each tile's click has to
            // launch exactly one of them.
            string[] urls = { "WebsiteUrl", "SupportUrl", "FeedbackUrl", "DonationUrl" };
            Openers(urls);
            int before = Opened().Length;
            app.Ui(() => Array.ForEach(tiles, t => Click(t)));
            WaitFor(() => Opened().Length >= before + 4);
            Thread.Sleep(500);
            // Compared without order, because the four launches run as separate processes and may
            // finish in any order.
            Assert.Equal(urls.OrderBy(u => u), Opened().Skip(before).OrderBy(u => u));
        }

        [Fact]
        public void SideMenuCollapsesAndSwitchesPanesOnClicks()
        {
            SideMenu menu = SideMenu.GetCurrent();
            PictureBox collapse = Field<PictureBox>(menu, "CollapseButton");
            PictureBox selector = Field<PictureBox>(menu, "CategorySelector");
            Panel[] panes = Field<Panel[]>(menu, "CategoryPanel");
            int pane = app.Ui(() => menu.SelectedPane);
            try
            {
                // Two rounds: collapse then expand, or the reverse, so the menu ends as it
                // started.
                for (int i = 0; i < 2; i++)
                {
                    bool collapsed = menu.IsCollapsed;
                    int height = app.Ui(() => app.Window.Height);
                    app.Ui(() => Click(collapse, 300, 5));
                    Assert.Equal(!collapsed, menu.IsCollapsed);
                    // The window grows or shrinks by 358 pixels with each toggle.
                    Assert.Equal(height + (collapsed ? 358 : -358), app.Ui(() => app.Window.Height));
                    // Collapsed, the form ends at the collapse button; expanded, it shows the panes.
                    int client = app.Ui(() => app.Window.ClientSize.Height);
                    Assert.True(menu.IsCollapsed ? client == collapse.Bottom : client >= collapse.Bottom + 1 + panes[0].Bottom, "client height " + client);
                }
                // Visits the current pane first, then the others; the finally block restores the
                // starting pane.
                foreach (int p in new[] { 0, 1, 2, 3, 4 }.OrderBy(p => p == pane ? 0 : 1))
                {
                    // The selector is split into five equal slots; for example, a width of 500 and
                    // p = 2 gives a click at x = 210.
                    app.Ui(() => Click(selector, p * selector.Width / 5 + 10, 10));
                    Assert.Equal(p, menu.SelectedPane);
                    Assert.Equal(Enumerable.Range(0, 5).Select(i => i == p), app.Ui(() => panes.Select(x => x.Visible).ToArray()));
                }
            }
            finally
            {
                app.Ui(() => menu.SelectPane(pane, true));
            }
        }

        [Fact]
        public void LanguageCodeSelectsTheTranslatedCatalogueNames()
        {
            string code = Labels.CurrentLanguage.Code;
            Country north = StationManager.instance.Countries.GetCountry(1);
            try
            {
                app.Ui(() => Labels.SetLanguage("de", false));
                Assert.Equal("de", Labels.CurrentLanguage.Code);
                // "de" gives the translated country name, while "fr" is expected to show the
                // untranslated one.
                Assert.Equal("Nordland", north.Name);
                app.Ui(() => Labels.SetLanguage("fr", false));
                Assert.Equal("Northland", north.Name);
            }
            finally
            {
                // Restores the starting language code.
                app.Ui(() => Labels.SetLanguage(code, false));
            }
        }

        /// <summary>Xvfb runs no window manager: this sets or drops the state Mono reads as Minimized.</summary>
        sealed class WindowManager
        {
            /// <summary>
            /// Direct Xlib calls, because Mono's System.Windows.Forms exposes no way to set a
            /// window manager property.
            /// </summary>
            [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
            [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr d, string name, bool onlyIfExists);
            [DllImport("libX11.so.6")] static extern int XChangeProperty(IntPtr d, IntPtr w, IntPtr p, IntPtr t, int f, int mode, IntPtr[] data, int n);
            [DllImport("libX11.so.6")] static extern int XFlush(IntPtr d);

            /// <summary>
            /// One display connection, shared by every instance.
            /// </summary>
            static readonly IntPtr D = XOpenDisplay(IntPtr.Zero);
            readonly IntPtr window;
            readonly object hwnd;

            public WindowManager(Form form)
            {
                // Reflection into Mono's internal Hwnd type yields the X id of the form's outer
                // window, which is where the property is set.
                Type type = typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd");
                hwnd = type.GetMethod("ObjectFromHandle").Invoke(null, new object[] { form.Handle });
                window = (IntPtr)type.GetProperty("WholeWindow").GetValue(hwnd, null);
            }

            public void Iconify(bool on)
            {
                IntPtr[] hidden = { XInternAtom(D, "_NET_WM_STATE_HIDDEN", false) };
                // Replaces _NET_WM_STATE (mode 0 is PropModeReplace, format 32) with a list
                // holding only _NET_WM_STATE_HIDDEN, or with an empty list when on is false.
                XChangeProperty(D, window, XInternAtom(D, "_NET_WM_STATE", false), XInternAtom(D, "ATOM", false), 32, 0, hidden, on ? 1 : 0);
                // Flushes so the X server has the change before the test starts polling.
                XFlush(D);
            }

            /// <summary>Whether Mono has seen the state of the hidden window dropped.</summary>
            public bool Seen()
            {
                // Cast to int because -1 is not a named FormWindowState value.
                return (int)Field<FormWindowState>(hwnd, "cached_window_state") == -1;
            }
        }
    }
}
