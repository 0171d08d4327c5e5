/*
 * Drives the running program's station catalogue and browsing UI through the shared fixture:
 * loading from the server and the gzip cache, a version update, selector narrowing, sort columns,
 * box layouts and scrolling, the hover overlay and search. Every read or change of UI state goes
 * through Ui(..) so it runs on the program's UI thread, and private fields and handlers are
 * reached by reflection through Field and Call. All tests share one program instance, so a test
 * that changes the layout, sort, pane or favourites puts it back in a finally block. Expected id
 * lists follow the catalogue copied into the fixture's folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using App.Menu;
using BrivoNor;
using BrivoNor.Model;
using Favorites;
using Xunit;
using static Tests.AppFixture;

namespace Tests
{
    /// <summary>Catalogue update, browsing the stations pane, search.</summary>
    [Collection("App")]
    public class CatalogueAndBrowseTests
    {
        /// <summary>
        /// The collection fixture, created once for every test class in the "App" collection, so
        /// state left by one test is seen by the next.
        /// </summary>
        readonly AppFixture app;

        public CatalogueAndBrowseTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// The program's gzip-compressed copy of the catalogue XML, under the fixture's data
        /// folder.
        /// </summary>
        string Cache
        {
            get { return app.DataPath("Data/data.srg"); }
        }

        /// <summary>
        /// The setter lets a test put back the manager that a reload replaced, so the rest of the
        /// program keeps working on it.
        /// </summary>
        static StationManager Manager
        {
            get { return StationManager.instance; }
            set { StationManager.instance = value; }
        }

        static StationToolbar Bar
        {
            get { return StationToolbar.instance; }
        }

        T Ui<T>(Func<T> func)
        {
            return app.Ui(func);
        }

        void Ui(Action action)
        {
            app.Ui(action);
        }

        /// <summary>
        /// Decompresses the whole cache and compares its text exactly; any failure, such as a
        /// missing, partly written or non-gzip file, yields false so WaitFor keeps polling.
        /// </summary>
        bool CacheHolds(string xml)
        {
            try
            {
                using (var reader = new StreamReader(new GZipStream(new MemoryStream(File.ReadAllBytes(Cache)), CompressionMode.Decompress)))
                    return reader.ReadToEnd() == xml;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the pane's private ActiveStations list; sorted by default so membership checks
        /// ignore display order, unsorted when a test checks the order shown.
        /// </summary>
        static List<int> Ids(object pane, bool sorted = true)
        {
            var ids = Field<List<Station>>(pane, "ActiveStations").Select(s => s.Id);
            return (sorted ? ids.OrderBy(i => i) : ids).ToList();
        }

        /// <summary>
        /// Item ids in the order the selector lists them; the tests expect 0, the "all" item,
        /// first.
        /// </summary>
        static List<uint> Items(NamedObjectSelector selector)
        {
            return selector.Items().Select(i => i.Id).ToList();
        }

        /// <summary>
        /// Sets all three selectors in one UI call, where 0 selects "all", then returns the
        /// stations pane's ids.
        /// </summary>
        List<int> Show(uint country, uint location = 0, uint genre = 0)
        {
            return Ui(() =>
            {
                CountrySelector.instance.Select(country);
                LocationSelector.instance.Select(location);
                GenreSelector.instance.Select(genre);
                return Ids(Bar);
            });
        }

        /// <summary>A click on the header opens the list, one on a row picks the item.</summary>
        List<int> Pick(NamedObjectSelector selector, uint id)
        {
            // The list rows start 38 pixels down and are 32 high, and the row index is relative to
            // the first visible item; +15 aims at a row's middle. Example: an item at list index 3
            // with FirstItem 0 is clicked at y = 38 + 96 + 15 = 149.
            return Ui(() =>
            {
                PictureBox box = Field<PictureBox>(selector, "Box");
                AppFixture.Click(box, 10, 10);
                Assert.True(selector.isOpen);
                int row = Items(selector).IndexOf(id) - Field<int>(selector, "FirstItem");
                AppFixture.Click(box, 50, 38 + 32 * row + 15);
                Assert.False(selector.isOpen);
                return Ids(Bar);
            });
        }

        /// <summary>
        /// The layout cells are 26 pixels wide; x = cell * 26 + 5 lands just inside the cell, for
        /// example x 57 for cell 2.
        /// </summary>
        void Layout(int cell)
        {
            Ui(() => AppFixture.Click(Field<PictureBox>(Bar, "DisplaySelector"), cell * 26 + 5, 10));
        }

        /// <summary>Runs the action with these lines in Data/Fav.rls, then restores it.</summary>
        void WithFavourites(string[] lines, Action action)
        {
            // The old bytes, or null when there was no file, so the finally block can restore or
            // delete it even when the action throws.
            string path = app.DataPath("Data/Fav.rls");
            byte[] old = File.Exists(path) ? File.ReadAllBytes(path) : null;
            try
            {
                File.WriteAllLines(path, lines);
                // Reloaded after writing so the panel reads the new lines before the action runs.
                Ui(() => FavoritesPanel.instance.LoadStations());
                action();
            }
            finally
            {
                if (old == null)
                    File.Delete(path);
                else
                    File.WriteAllBytes(path, old);
                Ui(() => FavoritesPanel.instance.LoadStations());
            }
        }

        [Fact]
        public void StartUpdateFillsTheViewsAndTheCacheWhichLoadsAtOnceOrFallsBackToTheServer()
        {
            // The catalogue served by the fixture holds stations 1 to 9.
            Assert.Equal(Enumerable.Range(1, 9), Manager.Stations.Select(s => s.Id));
            // Built on the empty catalogue, the selector got the countries from ReloadData.
            Assert.Equal(new uint[] { 0, 1, 2, 3 }, Ui(() => Items(CountrySelector.instance)));
            Assert.Equal(Enumerable.Range(1, 9), Show(0));
            // The cache holds exactly what the server sent.
            Assert.True(CacheHolds(File.ReadAllText(app.Catalogue)));

            // The reload replaces StationManager.instance; the test keeps the freshly loaded
            // manager for its checks and puts the old one back.
            StationManager loaded = Ui(() =>
            {
                StationManager old = Manager;
                StationManager.LoadAllDataAndCheckForUpdates();
                // No update can land before this returns; same version, so none follows.
                StationManager cached = Manager;
                Manager = old;
                return cached;
            });
            Assert.Equal(Enumerable.Range(1, 9), loaded.Stations.Select(s => s.Id));
            Assert.Equal(Manager.Version, loaded.Version);

            // Four bytes that are not valid gzip, so loading the cache fails.
            File.WriteAllBytes(Cache, new byte[] { 1, 2, 3, 4 });
            Assert.Equal(0, Ui(() =>
            {
                StationManager.LoadAllDataAndCheckForUpdates();
                // Count plus version is 0 only when both are 0, that is, nothing was loaded from
                // the broken cache.
                return Manager.Stations.Count + (int)Manager.Version;
            }));
            // The update from the server then refills the stations and rewrites the cache with the
            // served text.
            AppFixture.WaitFor(() => Manager.Stations.Count == 9 && CacheHolds(File.ReadAllText(app.Catalogue)));
        }

        [Fact]
        public void NewerCatalogueReplacesTheOldKeepsTheSelectionAndRefetchesChangedImages()
        {
            // Saved so the finally block can restore whichever layout the earlier tests left.
            int layout = Ui(() => (int)Bar.GetDisplayType());
            try
            {
                // All nine drawn, so all nine images are cached.
                Layout(0);
                Show(0);
                // Waits until drawing the nine boxes has cached every station image.
                AppFixture.WaitFor(() => Enumerable.Range(1, 9).All(id => File.Exists(app.DataPath("Data/Images/" + id + ".png"))));
                Assert.Equal(new[] { 1, 2, 3, 4 }, Show(1, 101));
                // Counts the server's log lines that mention the image; the array spans ids 0 to 9
                // so its index matches the station id.
                Func<int, int> requests = id => app.RequestCount("images/" + id + ".png");
                int[] before = Enumerable.Range(0, 10).Select(requests).ToArray();
                uint version = Manager.Version;
                // The trailing "<" anchors the match to the whole number, so version 1 does not
                // also match "<Version>12<".
                string xml = File.ReadAllText(app.Catalogue).Replace("<Version>" + version + "<", "<Version>" + (version + 1) + "<");
                // Lazily spans from station 2's Id to the first ImageVersion after it and
                // increments that one number (count 1), for example 4 becomes 5.
                xml = new Regex(@"(<Id>2</Id>[\s\S]*?<ImageVersion>)(\d+)").Replace(xml, m => m.Groups[1].Value + (int.Parse(m.Groups[2].Value) + 1), 1);
                File.WriteAllText(app.Catalogue, xml);

                // Favourite 3 makes the update rebuild the favourites from the new catalogue.
                WithFavourites(new[] { "3" }, () =>
                {
                    // Waits for both the new version and the rewritten cache, since they are
                    // written separately.
                    Ui(() => Manager.CheckForUpdates());
                    AppFixture.WaitFor(() => Manager.Version == version + 1 && CacheHolds(xml));
                    // The favourites were read again from the new catalogue.
                    Assert.Same(Manager.Stations.GetStation(3), Ui(() => Field<List<Station>>(FavoritesPanel.instance, "ActiveStations").Single()));
                });

                // Only the station whose image changed is downloaded again.
                AppFixture.WaitFor(() => requests(2) > before[2] && File.Exists(app.DataPath("Data/Images/2.png")));
                // Redrawing would request any image the program considers stale, so the counts
                // after it show which images were fetched again.
                Ui(() => Bar.RedrawAllBoxes());
                for (int id = 1; id <= 9; id++)
                    Assert.Equal(before[id] + (id == 2 ? 1 : 0), requests(id));

                // The country and location chosen before the update are still selected and still
                // filter the stations pane.
                Assert.Equal(1u, Ui(() => CountrySelector.instance.SelectedObject.Id));
                Assert.Equal(101u, Ui(() => LocationSelector.instance.SelectedObject.Id));
                Assert.Equal(new[] { 1, 2, 3, 4 }, Ui(() => Ids(Bar)));
            }
            finally
            {
                Layout(layout);
            }
        }

        [Fact]
        public void SelectorsNarrowLocationsGenresAndStations()
        {
            Show(0);
            Assert.Equal(new[] { 1, 2, 3, 4 }, Pick(CountrySelector.instance, 1));
            // The whole-country location 100 is the "all" item; the others by name.
            Assert.Equal(new uint[] { 0, 101, 102, 104, 103 }, Ui(() => Items(LocationSelector.instance)));
            // The genres are not listed in id order.
            Assert.Equal(new uint[] { 0, 5, 3, 4, 1, 2 }, Ui(() => Items(GenreSelector.instance)));

            // A location includes its sub-locations and the parents' stations that apply to them.
            Assert.Equal(new[] { 1, 2, 3 }, Pick(LocationSelector.instance, 102));
            // Location 101 lists four stations while its sub-location 102 lists three.
            Assert.Equal(new[] { 1, 2, 3, 4 }, Show(1, 101));
            Assert.Equal(new[] { 3 }, Show(1, 104));
            Assert.Equal(new[] { 5, 6, 7 }, Show(2, 202));

            // A genre includes its child genres.
            Show(1, 101);
            Assert.Equal(new[] { 2 }, Pick(GenreSelector.instance, 2));
            // Genre 2 matches stations across all countries because country and location are both
            // "all".
            Assert.Equal(new[] { 2, 6, 8 }, Show(0, 0, 2));
            Assert.Equal(new[] { 2, 8 }, Show(0, 0, 3));
            Assert.Equal(new[] { 5, 9 }, Show(0, 0, 7));
            // An unknown id selects the "all" item.
            Assert.Equal(Enumerable.Range(1, 9), Show(0, 0, 999));
        }

        [Fact]
        public void SortColumnsOrderTheListAndASecondClickReverses()
        {
            Show(0);
            // Saved as a string because ApplySortCode takes the textual form.
            string saved = Ui(() => Bar.GetSortCode().ToString());
            PictureBox sort = Field<PictureBox>(Bar, "SortSelector");
            Func<int, List<int>> click = column => Ui(() =>
            {
                // The sort bar is split into five equal columns; x = column * width / 5 + 4 hits
                // just inside a column's left edge, for example x 104 for column 2 of a 250-pixel
                // bar.
                AppFixture.Click(sort, column * sort.Width / 5 + 4, 10);
                return Ids(Bar, false);
            });
            Func<int> code = () => Ui(() => Bar.GetSortCode());
            Func<int, List<Station>> stations = column => click(column).Select(Manager.Stations.GetStation).ToList();
            try
            {
                // Starting from column 3's code makes the first click on column 0 a fresh
                // ascending sort rather than a reversal.
                Ui(() => Bar.ApplySortCode("4"));
                Assert.Equal(new[] { 2, 8, 1, 9, 3, 4, 5, 7, 6 }, click(0));
                // The code is the column number plus one, negated after a second click on the same
                // column reverses it.
                Assert.Equal(1, code());
                Assert.Equal(new[] { 6, 7, 5, 4, 3, 9, 1, 8, 2 }, click(0));
                Assert.Equal(-1, code());
                // Most recently played first, then by name.
                List<Station> recent = stations(1);
                Assert.Equal(2, code());
                // Played times may vary between runs, so the order is checked against the
                // stations' own values instead of fixed ids.
                Assert.Equal(recent.OrderByDescending(s => s.LastPlayed).ThenBy(s => s.Name, StringComparer.CurrentCulture), recent);
                Assert.Equal(new[] { 4, 8, 6, 1, 2, 5, 9, 3, 7 }, click(2));
                Assert.Equal(3, code());
                Assert.Equal(new[] { 1, 3, 2, 5, 6, 4, 7, 8, 9 }, click(3));
                Assert.Equal(4, code());
                List<byte> ratings = stations(4).Select(s => s.Rating).ToList();
                Assert.Equal(5, code());
                Assert.Equal(ratings.OrderByDescending(r => r), ratings);

                // A new selection keeps the sort, also a descending one.
                click(2);
                click(2);
                // Clicking column 2 twice gives code -3, which must survive changing the country.
                Show(2);
                Assert.Equal(new[] { 7, 5, 6 }, Ui(() => Ids(Bar, false)));
                Assert.Equal(-3, code());
            }
            finally
            {
                Ui(() => Bar.ApplySortCode(saved));
            }
        }

        [Fact]
        public void LayoutsRebuildTheBoxesAndScrollingStaysWithinTheList()
        {
            Show(0);
            int layout = Ui(() => (int)Bar.GetDisplayType());
            int pane = Ui(() => SideMenu.GetCurrent().SelectedPane);
            Func<int> first = () => Ui(() => Field<int>(Bar, "FirstStationIndex"));
            Action<int> wheel = delta => Ui(() => AppFixture.Call(app.Window, "MainWindow_MouseWheel", app.Window, new MouseEventArgs(0, 0, 9, 9, delta)));
            try
            {
                // Box counts for layouts 0 to 3; the loop begins and ends on layout 3 so each of
                // the other layouts is reached from a different one.
                int[] boxes = { 12, 24, 28, 7 };
                foreach (int cell in new[] { 3, 0, 1, 2, 3 })
                {
                    Layout(cell);
                    Assert.Equal((StationBoxListBase.DisplayType)cell, Ui(() => Bar.GetDisplayType()));
                    Assert.Equal(boxes[cell], Ui(() => Field<PictureBox[]>(Bar, "Box").Length));
                }
                // A click on the current layout builds nothing.
                PictureBox[] built = Ui(() => Field<PictureBox[]>(Bar, "Box"));
                Layout(3);
                Assert.Same(built, Ui(() => Field<PictureBox[]>(Bar, "Box")));

                // Lines: seven of the nine show, so the list scrolls by up to two lines.
                Ui(() => Bar.ScrollBoxes(-1));
                Assert.Equal(1, first());
                Ui(() => Bar.ScrollBoxes(10));
                Assert.Equal(0, first());
                // A click on the bar below or above the thumb.
                PictureBox bar = Field<PictureBox>(Bar, "Bar");
                // A click below the thumb pages forward, one above it pages back.
                Ui(() => AppFixture.Click(bar, 5, bar.Height - 3));
                Assert.Equal(1, first());
                Ui(() => AppFixture.Click(bar, 5, 2));
                Assert.Equal(0, first());
                Ui(() => SideMenu.GetCurrent().SelectPane(1));
                // One wheel notch down, -120, moves the list one line forward.
                wheel(-120);
                Assert.Equal(1, first());
                wheel(120);
                Assert.Equal(0, first());
                // With a selector's list open the wheel scrolls that list instead.
                PictureBox genres = Field<PictureBox>(GenreSelector.instance, "Box");
                Ui(() => AppFixture.Click(genres, 10, 10));
                wheel(-120);
                // The open genre list scrolls while the stations pane stays where it was.
                Assert.Equal(1, Field<int>(GenreSelector.instance, "FirstItem"));
                Assert.Equal(0, first());
                // Leaving the selector's box closes its list.
                Ui(() => AppFixture.Call(genres, "OnMouseLeave", EventArgs.Empty));
                Assert.False(GenreSelector.instance.isOpen);

                // Scrolled to the end, then Tiles (nine fit on one screen) starts at the top.
                Ui(() => Bar.ScrollBoxes(-5));
                Assert.Equal(2, first());
                Layout(2);
                Assert.Equal(0, first());
            }
            finally
            {
                Layout(layout);
                Ui(() => SideMenu.GetCurrent().SelectPane(pane));
            }
        }

        [Fact]
        public void HoverAndRightClickOverlayAddToFavourites()
        {
            Show(2);
            int layout = Ui(() => (int)Bar.GetDisplayType());
            Layout(0);
            PictureBox box = Ui(() => Field<PictureBox[]>(Bar, "Box")[0]);
            // The hover state name followed by the right-click flag, for example
            // "OverFavoritesTrue".
            Func<string> status = () => Ui(() => Field<MouseStatus>(Bar, "MStatus").ToString() + Field<bool>(Bar, "RightClick"));
            Action<int> move = x => Ui(() => AppFixture.Call(box, "OnMouseMove", new MouseEventArgs(0, 0, x, 40, 0)));
            Action leave = () => Ui(() => AppFixture.Call(box, "OnMouseLeave", EventArgs.Empty));
            try
            {
                // An empty favourites file, so the first add succeeds and the second reports a
                // duplicate.
                WithFavourites(new string[0], () =>
                {
                    leave();
                    move(20);
                    Assert.Equal("OverFalse", status());
                    // BigBoxes: the favourite button is the left half, the website button the right.
                    Ui(() => AppFixture.Click(box, 20, 40, MouseButtons.Right));
                    Assert.Equal("OverFavoritesTrue", status());
                    // Dialog returns the message box text; the add puts the first shown station
                    // into the favourites.
                    Assert.Contains("NewFavoriteAdded", app.Dialog(() => AppFixture.Click(box, 20, 40)));
                    Assert.Equal(Ui(() => Ids(Bar, false)[0]), Ui(() => Ids(FavoritesPanel.instance).Single()));
                    Assert.Contains("StationExists", app.Dialog(() => AppFixture.Click(box, 20, 40)));
                    Assert.Single(Ui(() => Ids(FavoritesPanel.instance)));
                    move(80);
                    Assert.Equal("OverWebsiteTrue", status());
                    leave();
                    Assert.Equal("OutFalse", status());
                });
            }
            finally
            {
                // Clears any hover state before restoring the layout, so a failed assertion does
                // not leave the overlay shown.
                leave();
                Layout(layout);
            }
        }

        [Fact]
        public void SearchListsMatchingCatalogueStationsAndEscapeRestoresTheList()
        {
            Show(2);
            List<int> shown = Ui(() => Ids(Bar, false));
            TextBox box = Field<TextBox>(Bar, "SearchBox");
            Action<Keys> key = k => Ui(() => AppFixture.Call(box, "OnKeyDown", new KeyEventArgs(k)));
            PictureBox button = Field<PictureBox>(Bar, "SearchButton");

            // The whole catalogue, ignoring case, names that start with the query first.
            Ui(() => box.Text = "RE");
            key(Keys.Return);
            Assert.Equal(new[] { 5, 4 }, Ui(() => Ids(Bar, false)));
            // A new selection ends the search; the button searches for the box's text again.
            Show(2);
            Assert.False(Field<bool>(Bar, "SearchMode"));
            Ui(() => AppFixture.Click(button));
            Assert.Equal(new[] { 5, 4 }, Ui(() => Ids(Bar, false)));
            key(Keys.Escape);
            Assert.Equal("PlaceholderText", Ui(() => box.Text));
            Assert.Equal(shown, Ui(() => Ids(Bar, false)));

            // A blank query keeps the list; the button then ends the search.
            Ui(() => box.Text = "  ");
            Assert.Equal(shown, Ui(() => Ids(Bar, false)));
            // Search mode stays on with a blank query, but the list is kept.
            Assert.True(Field<bool>(Bar, "SearchMode"));
            Ui(() => AppFixture.Click(button));
            Assert.False(Field<bool>(Bar, "SearchMode"));

            // No match lists nothing; at most 28 stations are listed.
            Ui(() => box.Text = "zzz");
            Assert.Empty(Ui(() => Ids(Bar)));
            int many = Ui(() =>
            {
                // Thirty extra stations with negative ids, which cannot clash with the
                // catalogue's, exist only while the search runs; the listed result keeps 28 of
                // them after they are removed.
                var extra = Enumerable.Range(1, 30).Select(i => new Station(-1000 - i, "Extra " + i, "http://streams.radio.example/1/1", "")).ToList();
                Manager.Stations.AddRange(extra);
                box.Text = "extra";
                Manager.Stations.RemoveAll(s => extra.Contains(s));
                return Ids(Bar).Count;
            });
            Assert.Equal(28, many);
            key(Keys.Escape);
            Assert.Equal(shown, Ui(() => Ids(Bar, false)));
        }

        [Fact]
        public void FavouritesFilterSearchesTheFavourites()
        {
            // Four favourites for the filter to narrow and widen again.
            WithFavourites(new[] { "1", "2", "8", "9" }, () =>
            {
                TextBox box = Field<TextBox>(FavoritesPanel.instance, "SearchBox");
                List<int> all = Ui(() => Ids(FavoritesPanel.instance, false));
                // The filter ignores case, so "ROCK" finds two favourites.
                Ui(() => box.Text = "ROCK");
                Assert.Equal(new[] { 2, 8 }, Ui(() => Ids(FavoritesPanel.instance)));
                // A shorter query finds more of the favourites again.
                Ui(() => box.Text = "r");
                Assert.Equal(new[] { 1, 2, 8, 9 }, Ui(() => Ids(FavoritesPanel.instance)));
                Ui(() => AppFixture.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Escape)));
                Assert.Equal(all, Ui(() => Ids(FavoritesPanel.instance, false)));
            });
        }
    }
}
