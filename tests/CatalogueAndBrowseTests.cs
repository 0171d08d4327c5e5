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

namespace Tests
{
    /// <summary>Catalogue update, browsing the stations pane, search.</summary>
    [Collection("App")]
    public class CatalogueAndBrowseTests
    {
        readonly AppFixture app;

        public CatalogueAndBrowseTests(AppFixture app)
        {
            this.app = app;
        }

        string Cache
        {
            get { return app.DataPath("Data/data.srg"); }
        }

        static StationManager M
        {
            get { return StationManager.instance; }
            set { StationManager.instance = value; }
        }

        static StationToolbar Bar
        {
            get { return StationToolbar.instance; }
        }

        static T F<T>(object target, string name)
        {
            return AppFixture.Field<T>(target, name);
        }

        T U<T>(Func<T> func)
        {
            return app.Ui(func);
        }

        void U(Action action)
        {
            app.Ui(action);
        }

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

        static List<int> Ids(object pane, bool sorted = true)
        {
            var ids = F<List<Station>>(pane, "ActiveStations").Select(s => s.Id);
            return (sorted ? ids.OrderBy(i => i) : ids).ToList();
        }

        static List<uint> Items(NamedObjectSelector selector)
        {
            return selector.Items().Select(i => i.Id).ToList();
        }

        List<int> Show(uint country, uint location = 0, uint genre = 0)
        {
            return U(() =>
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
            return U(() =>
            {
                PictureBox box = F<PictureBox>(selector, "Box");
                AppFixture.Click(box, 10, 10);
                Assert.True(selector.isOpen);
                int row = Items(selector).IndexOf(id) - F<int>(selector, "FirstItem");
                AppFixture.Click(box, 50, 38 + 32 * row + 15);
                Assert.False(selector.isOpen);
                return Ids(Bar);
            });
        }

        void Layout(int cell)
        {
            U(() => AppFixture.Click(F<PictureBox>(Bar, "DisplaySelector"), cell * 26 + 5, 10));
        }

        /// <summary>Runs the action with these lines in Data/Fav.rls, then restores it.</summary>
        void WithFavourites(string[] lines, Action action)
        {
            string path = app.DataPath("Data/Fav.rls");
            byte[] old = File.Exists(path) ? File.ReadAllBytes(path) : null;
            try
            {
                File.WriteAllLines(path, lines);
                U(() => FavoritesPanel.instance.LoadStations());
                action();
            }
            finally
            {
                if (old == null)
                    File.Delete(path);
                else
                    File.WriteAllBytes(path, old);
                U(() => FavoritesPanel.instance.LoadStations());
            }
        }

        [Fact]
        public void StartUpdateFillsTheViewsAndTheCacheWhichLoadsAtOnceOrFallsBackToTheServer()
        {
            Assert.Equal(Enumerable.Range(1, 9), M.Stations.Select(s => s.Id));
            // Built on the empty catalogue, the selector got the countries from ReloadData.
            Assert.Equal(new uint[] { 0, 1, 2, 3 }, U(() => Items(CountrySelector.instance)));
            Assert.Equal(Enumerable.Range(1, 9), Show(0));
            // The cache holds exactly what the server sent.
            Assert.True(CacheHolds(File.ReadAllText(app.Catalogue)));

            StationManager loaded = U(() =>
            {
                StationManager old = M;
                StationManager.LoadAllDataAndCheckForUpdates();
                // No update can land before this returns; same version, so none follows.
                StationManager cached = M;
                M = old;
                return cached;
            });
            Assert.Equal(Enumerable.Range(1, 9), loaded.Stations.Select(s => s.Id));
            Assert.Equal(M.Version, loaded.Version);

            File.WriteAllBytes(Cache, new byte[] { 1, 2, 3, 4 });
            Assert.Equal(0, U(() =>
            {
                StationManager.LoadAllDataAndCheckForUpdates();
                return M.Stations.Count + (int)M.Version;
            }));
            AppFixture.WaitFor(() => M.Stations.Count == 9 && CacheHolds(File.ReadAllText(app.Catalogue)));
        }

        [Fact]
        public void NewerCatalogueReplacesTheOldKeepsTheSelectionAndRefetchesChangedImages()
        {
            int layout = U(() => (int)Bar.GetDisplayType());
            try
            {
                // All nine drawn, so all nine images are cached.
                Layout(0);
                Show(0);
                AppFixture.WaitFor(() => Enumerable.Range(1, 9).All(id => File.Exists(app.DataPath("Data/Images/" + id + ".png"))));
                Assert.Equal(new[] { 1, 2, 3, 4 }, Show(1, 101));
                Func<int, int> requests = id => app.RequestCount("images/" + id + ".png");
                int[] before = Enumerable.Range(0, 10).Select(requests).ToArray();
                uint version = M.Version;
                string xml = File.ReadAllText(app.Catalogue).Replace("<Version>" + version + "<", "<Version>" + (version + 1) + "<");
                xml = new Regex(@"(<Id>2</Id>[\s\S]*?<ImageVersion>)(\d+)").Replace(xml, m => m.Groups[1].Value + (int.Parse(m.Groups[2].Value) + 1), 1);
                File.WriteAllText(app.Catalogue, xml);

                WithFavourites(new[] { "3" }, () =>
                {
                    U(() => M.CheckForUpdates());
                    AppFixture.WaitFor(() => M.Version == version + 1 && CacheHolds(xml));
                    // The favourites were read again from the new catalogue.
                    Assert.Same(M.Stations.GetStation(3), U(() => F<List<Station>>(FavoritesPanel.instance, "ActiveStations").Single()));
                });

                // Only the station whose image changed is downloaded again.
                AppFixture.WaitFor(() => requests(2) > before[2] && File.Exists(app.DataPath("Data/Images/2.png")));
                U(() => Bar.RedrawAllBoxes());
                for (int id = 1; id <= 9; id++)
                    Assert.Equal(before[id] + (id == 2 ? 1 : 0), requests(id));

                Assert.Equal(1u, U(() => CountrySelector.instance.SelectedObject.Id));
                Assert.Equal(101u, U(() => LocationSelector.instance.SelectedObject.Id));
                Assert.Equal(new[] { 1, 2, 3, 4 }, U(() => Ids(Bar)));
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
            Assert.Equal(new uint[] { 0, 101, 102, 104, 103 }, U(() => Items(LocationSelector.instance)));
            Assert.Equal(new uint[] { 0, 5, 3, 4, 1, 2 }, U(() => Items(GenreSelector.instance)));

            // A location includes its sub-locations and the parents' stations that apply to them.
            Assert.Equal(new[] { 1, 2, 3 }, Pick(LocationSelector.instance, 102));
            Assert.Equal(new[] { 1, 2, 3, 4 }, Show(1, 101));
            Assert.Equal(new[] { 3 }, Show(1, 104));
            Assert.Equal(new[] { 5, 6, 7 }, Show(2, 202));

            // A genre includes its child genres.
            Show(1, 101);
            Assert.Equal(new[] { 2 }, Pick(GenreSelector.instance, 2));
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
            string saved = U(() => Bar.GetSortCode().ToString());
            PictureBox sort = F<PictureBox>(Bar, "SortSelector");
            Func<int, List<int>> click = column => U(() =>
            {
                AppFixture.Click(sort, column * sort.Width / 5 + 4, 10);
                return Ids(Bar, false);
            });
            Func<int> code = () => U(() => Bar.GetSortCode());
            Func<int, List<Station>> stations = column => click(column).Select(M.Stations.GetStation).ToList();
            try
            {
                U(() => Bar.ApplySortCode("4"));
                Assert.Equal(new[] { 2, 8, 1, 9, 3, 4, 5, 7, 6 }, click(0));
                Assert.Equal(1, code());
                Assert.Equal(new[] { 6, 7, 5, 4, 3, 9, 1, 8, 2 }, click(0));
                Assert.Equal(-1, code());
                // Most recently played first, then by name.
                List<Station> recent = stations(1);
                Assert.Equal(2, code());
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
                Show(2);
                Assert.Equal(new[] { 7, 5, 6 }, U(() => Ids(Bar, false)));
                Assert.Equal(-3, code());
            }
            finally
            {
                U(() => Bar.ApplySortCode(saved));
            }
        }

        [Fact]
        public void LayoutsRebuildTheBoxesAndScrollingStaysWithinTheList()
        {
            Show(0);
            int layout = U(() => (int)Bar.GetDisplayType());
            int pane = U(() => SideMenu.GetCurrent().SelectedPane);
            Func<int> first = () => U(() => F<int>(Bar, "FirstStationIndex"));
            Action<int> wheel = delta => U(() => AppFixture.Call(app.Window, "MainWindow_MouseWheel", app.Window, new MouseEventArgs(0, 0, 9, 9, delta)));
            try
            {
                int[] boxes = { 12, 24, 28, 7 };
                foreach (int cell in new[] { 3, 0, 1, 2, 3 })
                {
                    Layout(cell);
                    Assert.Equal((StationBoxListBase.DisplayType)cell, U(() => Bar.GetDisplayType()));
                    Assert.Equal(boxes[cell], U(() => F<PictureBox[]>(Bar, "Box").Length));
                }
                // A click on the current layout builds nothing.
                PictureBox[] built = U(() => F<PictureBox[]>(Bar, "Box"));
                Layout(3);
                Assert.Same(built, U(() => F<PictureBox[]>(Bar, "Box")));

                // Lines: seven of the nine show, so the list scrolls by up to two lines.
                U(() => Bar.ScrollBoxes(-1));
                Assert.Equal(1, first());
                U(() => Bar.ScrollBoxes(10));
                Assert.Equal(0, first());
                // A click on the bar below or above the thumb.
                PictureBox bar = F<PictureBox>(Bar, "Bar");
                U(() => AppFixture.Click(bar, 5, bar.Height - 3));
                Assert.Equal(1, first());
                U(() => AppFixture.Click(bar, 5, 2));
                Assert.Equal(0, first());
                U(() => SideMenu.GetCurrent().SelectPane(1));
                wheel(-120);
                Assert.Equal(1, first());
                wheel(120);
                Assert.Equal(0, first());
                // With a selector's list open the wheel scrolls that list instead.
                PictureBox genres = F<PictureBox>(GenreSelector.instance, "Box");
                U(() => AppFixture.Click(genres, 10, 10));
                wheel(-120);
                Assert.Equal(1, F<int>(GenreSelector.instance, "FirstItem"));
                Assert.Equal(0, first());
                U(() => AppFixture.Call(genres, "OnMouseLeave", EventArgs.Empty));
                Assert.False(GenreSelector.instance.isOpen);

                // Scrolled to the end, then Tiles (nine fit on one screen) starts at the top.
                U(() => Bar.ScrollBoxes(-5));
                Assert.Equal(2, first());
                Layout(2);
                Assert.Equal(0, first());
            }
            finally
            {
                Layout(layout);
                U(() => SideMenu.GetCurrent().SelectPane(pane));
            }
        }

        [Fact]
        public void HoverAndRightClickOverlayAddToFavourites()
        {
            Show(2);
            int layout = U(() => (int)Bar.GetDisplayType());
            Layout(0);
            PictureBox box = U(() => F<PictureBox[]>(Bar, "Box")[0]);
            Func<string> status = () => U(() => F<MouseStatus>(Bar, "MStatus").ToString() + F<bool>(Bar, "RightClick"));
            Action<int> move = x => U(() => AppFixture.Call(box, "OnMouseMove", new MouseEventArgs(0, 0, x, 40, 0)));
            Action leave = () => U(() => AppFixture.Call(box, "OnMouseLeave", EventArgs.Empty));
            try
            {
                WithFavourites(new string[0], () =>
                {
                    leave();
                    move(20);
                    Assert.Equal("OverFalse", status());
                    // BigBoxes: the favourite button is the left half, the website button the right.
                    U(() => AppFixture.Click(box, 20, 40, MouseButtons.Right));
                    Assert.Equal("OverFavoritesTrue", status());
                    Assert.Contains("NewFavoriteAdded", app.Dialog(() => AppFixture.Click(box, 20, 40)));
                    Assert.Equal(U(() => Ids(Bar, false)[0]), U(() => Ids(FavoritesPanel.instance).Single()));
                    Assert.Contains("StationExists", app.Dialog(() => AppFixture.Click(box, 20, 40)));
                    Assert.Single(U(() => Ids(FavoritesPanel.instance)));
                    move(80);
                    Assert.Equal("OverWebsiteTrue", status());
                    leave();
                    Assert.Equal("OutFalse", status());
                });
            }
            finally
            {
                leave();
                Layout(layout);
            }
        }

        [Fact]
        public void SearchListsMatchingCatalogueStationsAndEscapeRestoresTheList()
        {
            Show(2);
            List<int> shown = U(() => Ids(Bar, false));
            TextBox box = F<TextBox>(Bar, "SearchBox");
            Action<Keys> key = k => U(() => AppFixture.Call(box, "OnKeyDown", new KeyEventArgs(k)));
            PictureBox button = F<PictureBox>(Bar, "SearchButton");

            // The whole catalogue, ignoring case, names that start with the query first.
            U(() => box.Text = "RE");
            key(Keys.Return);
            Assert.Equal(new[] { 5, 4 }, U(() => Ids(Bar, false)));
            // A new selection ends the search; the button searches for the box's text again.
            Show(2);
            Assert.False(F<bool>(Bar, "SearchMode"));
            U(() => AppFixture.Click(button));
            Assert.Equal(new[] { 5, 4 }, U(() => Ids(Bar, false)));
            key(Keys.Escape);
            Assert.Equal("PlaceholderText", U(() => box.Text));
            Assert.Equal(shown, U(() => Ids(Bar, false)));

            // A blank query keeps the list; the button then ends the search.
            U(() => box.Text = "  ");
            Assert.Equal(shown, U(() => Ids(Bar, false)));
            Assert.True(F<bool>(Bar, "SearchMode"));
            U(() => AppFixture.Click(button));
            Assert.False(F<bool>(Bar, "SearchMode"));

            // No match lists nothing; at most 28 stations are listed.
            U(() => box.Text = "zzz");
            Assert.Empty(U(() => Ids(Bar)));
            int many = U(() =>
            {
                var extra = Enumerable.Range(1, 30).Select(i => new Station(-1000 - i, "Extra " + i, "http://streams.radio.example/1/1", "")).ToList();
                M.Stations.AddRange(extra);
                box.Text = "extra";
                M.Stations.RemoveAll(s => extra.Contains(s));
                return Ids(Bar).Count;
            });
            Assert.Equal(28, many);
            key(Keys.Escape);
            Assert.Equal(shown, U(() => Ids(Bar, false)));
        }

        [Fact]
        public void FavouritesFilterSearchesTheFavourites()
        {
            WithFavourites(new[] { "1", "2", "8", "9" }, () =>
            {
                TextBox box = F<TextBox>(FavoritesPanel.instance, "SearchBox");
                List<int> all = U(() => Ids(FavoritesPanel.instance, false));
                U(() => box.Text = "ROCK");
                Assert.Equal(new[] { 2, 8 }, U(() => Ids(FavoritesPanel.instance)));
                // A shorter query finds more of the favourites again.
                U(() => box.Text = "r");
                Assert.Equal(new[] { 1, 2, 8, 9 }, U(() => Ids(FavoritesPanel.instance)));
                U(() => AppFixture.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Escape)));
                Assert.Equal(all, U(() => Ids(FavoritesPanel.instance, false)));
            });
        }
    }
}
