/*
 * xUnit tests that drive the running app's favourites panel through AppFixture. Each UI step runs
 * on the UI thread via Ui, and private fields and methods are reached by reflection through Field
 * and Call. A test first writes a known favourites file with SetFavorites, which also reloads the
 * panel. It then checks both the panel's ActiveStations list and the sorted lines of that file.
 * The constructor saves the file, the search text and the side-menu pane, and Dispose puts them
 * back, deletes the legacy file and the recorded images, and reloads. Run queues an action on the
 * UI thread so the test thread can read and answer any modal message box the action shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Menu;
using BrivoNor.Model;
using Favorites;
using Xunit;
using static Tests.AppFixture;

namespace Tests
{
    /// <summary>
    /// Puts the class in the "App" xUnit collection, so its tests run one at a time alongside the
    /// other classes in that collection rather than in parallel. This matters because they all
    /// change one shared window and data folder.
    /// </summary>
    [Collection("App")]
    public class FavoritesTests : IDisposable
    {
        readonly AppFixture app;
        /// <summary>
        /// Paths of the current favourites file and the legacy file that LoadStations merges, plus
        /// the search box text to put back in Dispose.
        /// </summary>
        readonly string favFile, oldFile, searchText;
        /// <summary>
        /// The favourites file's bytes before the test, or null when there was no file, so Dispose
        /// can either rewrite it or delete it.
        /// </summary>
        readonly byte[] savedFavs;
        readonly int pane;
        /// <summary>
        /// Image names registered by ImagePath. The list may hold duplicates, because each call
        /// adds its name again.
        /// </summary>
        readonly List<string> images = new List<string>();

        public FavoritesTests(AppFixture app)
        {
            this.app = app;
            // Waits until the station catalogue has loaded, with a limit of 60 passed to WaitFor,
            // because every id the tests use is resolved through StationManager.
            WaitFor(() => Ui(() => StationManager.instance.Stations.Count) > 0, 60);
            favFile = app.DataPath("Data/Fav.rls");
            oldFile = app.DataPath("Data/Favorites.rls");
            savedFavs = File.Exists(favFile) ? File.ReadAllBytes(favFile) : null;
            searchText = Ui(() => Field<TextBox>(Fav, "SearchBox").Text);
            pane = Ui(() => SideMenu.GetCurrent().SelectedPane);
            // Switches to pane 0 for the test; the pane read just above is restored in Dispose.
            Ui(() => SideMenu.GetCurrent().SelectPane(0, true));
        }

        public void Dispose()
        {
            // An editor left open by a failed test is closed before the state is reset.
            if (EditorOpen)
                Ui(() => Call(Fav, "FavoritesVisibility"));
            Ui(() => Field<TextBox>(Fav, "SearchBox").Text = searchText);
            // The legacy file is removed before the final reload, so the reload does not merge it
            // into the restored favourites.
            File.Delete(oldFile);
            // ToArray copies the list because ImagePath adds to images inside the loop, and
            // changing a List during foreach throws.
            foreach (string name in images.ToArray())
                File.Delete(ImagePath(name));
            if (savedFavs == null)
                File.Delete(favFile);
            else
                File.WriteAllBytes(favFile, savedFavs);
            // Reloads last so the panel matches the file just restored.
            Ui(() => Fav.LoadStations());
            Ui(() => SideMenu.GetCurrent().SelectPane(pane, true));
        }

        static FavoritesPanel Fav
        {
            // Read on every use, so a test that replaces FavoritesPanel.instance is seen at once.
            get { return FavoritesPanel.instance; }
        }

        void Ui(Action action)
        {
            app.Ui(action);
        }

        T Ui<T>(Func<T> func)
        {
            return app.Ui(func);
        }

        bool EditorOpen
        {
            // The editor counts as open while its PerColPanel is visible.
            get { return Ui(() => Field<Panel>(Fav, "PerColPanel").Visible); }
        }

        List<Station> Favs()
        {
            // ToList takes a snapshot, so later changes to the panel's list do not alter what a
            // test asserts on.
            return Ui(() => Field<List<Station>>(Fav, "ActiveStations").ToList());
        }

        IEnumerable<string> Names()
        {
            // Sorted by name, so comparisons do not depend on the panel's own sort order.
            return Favs().Select(s => s.Name).OrderBy(n => n);
        }

        IEnumerable<string> FileLines()
        {
            // Sorted the same way; for example, "2","8","4","5" with 1 added and 8 removed reads
            // back as "1","2","4","5".
            return File.ReadAllLines(favFile).OrderBy(l => l);
        }

        void SetFavorites(params string[] lines)
        {
            // Each argument becomes one line, either an id or a custom-station line; with no
            // arguments the file is written empty.
            File.WriteAllLines(favFile, lines);
            Ui(() => Fav.LoadStations());
        }

        int Import(string text)
        {
            // The returned count is the number of favourites added: the tests expect 3 for a first
            // import and 0 when the same text is imported again.
            return Ui(() => (int)Call(Fav, "HandlePotentialFavoriteImport", text, true));
        }

        string ImagePath(string name)
        {
            // Registers the name even when the path is only computed, so Dispose also deletes
            // image files the app itself writes under that name.
            images.Add(name);
            return app.DataPath("Data/Images/" + name + ".png");
        }

        static Bitmap Picture(Color color)
        {
            // A plain 8x8 fill, so any single pixel, such as (4,4) or (1,1), shows whether the
            // image survived a save, export or import.
            Bitmap bitmap = new Bitmap(8, 8);
            Graphics.FromImage(bitmap).Clear(color);
            return bitmap;
        }

        // Runs the action on the UI thread; returns the text of the message box it showed, answered
        // with the given button, or null when it showed none.
        string Run(Action action, DialogResult answer = DialogResult.OK)
        {
            // done and error are written on the UI thread and polled from the test thread.
            bool done = false;
            Exception error = null;
            // BeginInvoke does not wait, so the test thread stays free while the action sits
            // inside a modal message box.
            app.Window.BeginInvoke((Action)(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                done = true;
            }));
            Form box = null;
            // The assignment inside the condition keeps the box that was found, so its text can be
            // read and a button clicked afterwards.
            WaitFor(() => done || (box = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"))) != null);
            // Joins the texts of the box's child controls with its private msgbox_text; callers
            // search this string with Assert.Contains.
            string text = box == null ? null : Ui(() => string.Join("|", box.Controls.Cast<Control>().Select(c => c.Text)) + "|" + Field<string>(box, "msgbox_text"));
            // Removes the & accelerator marks before comparing, so "&Yes" matches
            // DialogResult.Yes.
            if (box != null)
                Ui(() => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == answer.ToString()).PerformClick());
            // Waits for the action to finish after the box is answered, since it resumes only
            // then.
            WaitFor(() => done);
            // Rethrows on the test thread so that failures inside the action fail the test.
            if (error != null)
                throw error;
            return text;
        }

        static Point Center(Rectangle r)
        {
            // Uses integer division; for example, Rectangle(10, 20, 7, 5) gives the point (13,
            // 22).
            return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }

        // Opens the right-click overlay on a box of the view and clicks its favourite button.
        static void OverlayClick(StationBoxListBase view, int index)
        {
            PictureBox box = Field<PictureBox[]>(view, "Box")[index];
            Point button = Center(Field<Rectangle>(view, "FavoriteBox"));
            // The mouse-leave events on either side clear any hover state. The right click opens
            // the overlay, and the left click at the centre of FavoriteBox hits its button.
            Call(box, "OnMouseLeave", EventArgs.Empty);
            Click(box, button.X, button.Y, MouseButtons.Right);
            Click(box, button.X, button.Y);
            Call(box, "OnMouseLeave", EventArgs.Empty);
        }

        string OverlayClickFavorite(int id)
        {
            // FindIndex gives -1 for an id that is not shown; indexing Box with -1 then throws,
            // and Run rethrows the error.
            return Run(() => OverlayClick(Fav, Field<List<Station>>(Fav, "ActiveStations").FindIndex(s => s.Id == id)));
        }

        string Save(string name, string stream, string website, string button = "SaveButton", DialogResult answer = DialogResult.OK)
        {
            return Run(() =>
            {
                TextBox[] input = Field<TextBox[]>(Fav, "InputBox");
                // A null name leaves the inputs as they are, which is how the delete flow clicks
                // DeleteButton without typing.
                if (name != null)
                {
                    input[0].Text = name;
                    input[1].Text = stream;
                    input[2].Text = website;
                }
                Click(Field<Label>(Fav, button));
            }, answer);
        }

        void OpenNewStationEditor()
        {
            Ui(() =>
            {
                PictureBox header = Field<PictureBox>(Fav, "FavHeader");
                Point link = Center(Field<Rectangle>(Fav, "AddNewStationBounds"));
                // Moves the mouse over the link first so the header has its hover position before
                // the click lands.
                Call(header, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, link.X, link.Y, 0));
                Click(header, link.X, link.Y);
            });
            Assert.True(EditorOpen);
        }

        [Fact]
        public void PlayingStationAndPaneOverlayAddAFavoriteOnceAndItsOverlayRemovesIt()
        {
            // Starts with no favourites, so each add in this test is the first one.
            SetFavorites();
            StationToolbar stations = StationToolbar.instance;
            List<Station> shown = Ui(() =>
            {
                // Fills the toolbar with the whole catalogue; shown records its order, so shown[0]
                // and shown[1] are the first two boxes.
                stations.SetStations(StationManager.instance.Stations.ToList());
                return Field<List<Station>>(stations, "ActiveStations").ToList();
            });
            Station before = Ui(() => app.Window.ActiveStation);
            // The active station is what ASButton[0] adds; the finally block puts back the one
            // that was active before.
            Ui(() => app.Window.ActiveStation = shown[1]);
            try
            {
                PictureBox add = Ui(() => Field<PictureBox[]>(app.Window, "ASButton")[0]);
                Assert.Contains("NewFavoriteAdded", Run(() => Click(add)));
                // A second click on the same station reports StationExists and adds nothing.
                Assert.Contains("StationExists", Run(() => Click(add)));
            }
            finally
            {
                Ui(() => app.Window.ActiveStation = before);
            }
            Assert.Contains("NewFavoriteAdded", Run(() => OverlayClick(stations, 0)));
            Assert.Contains("StationExists", Run(() => OverlayClick(stations, 0)));
            Assert.Equal(new[] { shown[0].Name, shown[1].Name }.OrderBy(n => n), Names());
            // Catalogue favourites are stored as bare ids.
            Assert.Equal(new[] { shown[0].Id.ToString(), shown[1].Id.ToString() }.OrderBy(l => l), FileLines());

            // The favourites pane's overlay removes a catalogue favourite.
            Assert.Contains("FavoriteRemoved", OverlayClickFavorite(shown[0].Id));
            Assert.Equal(new[] { shown[1].Name }, Names());
            Assert.Equal(new[] { shown[1].Id.ToString() }, FileLines());
        }

        [Fact]
        public void FilterShowsMatchingFavoritesAndClearingItShowsAll()
        {
            // Filtering with "ROCK" here and "rock" in the next test both match, so the filter
            // ignores letter case.
            SetFavorites("1", "2", "4");
            TextBox search = Ui(() => Field<TextBox>(Fav, "SearchBox"));
            Ui(() => search.Text = "ROCK");
            Assert.Equal(new[] { "Fjordvale Rock" }, Names());
            // Setting the placeholder text counts as an empty filter, so all three favourites show
            // again.
            Ui(() => search.Text = Localization.Strings.PlaceholderText());
            Assert.Equal(3, Favs().Count);
        }

        [Fact]
        public void AddingAndRemovingWhileFilteredKeepTheHiddenFavorites()
        {
            SetFavorites("2", "8", "4", "5");
            TextBox search = Ui(() => Field<TextBox>(Fav, "SearchBox"));
            Ui(() => search.Text = "rock");
            Assert.Contains("NewFavoriteAdded", Run(() => Fav.AddStation(StationManager.instance.Stations.GetStation(1))));
            // Applies the filter again before the removal.
            Ui(() => search.Text = "rock");
            Assert.Contains("FavoriteRemoved", OverlayClickFavorite(8));
            // The favourites hidden by the filter, 4 and 5, stay in the file after adding 1 and
            // removing 8 while filtered.
            Assert.Equal(new[] { "1", "2", "4", "5" }, FileLines());
            Assert.Equal(4, Favs().Count);
        }

        [Fact]
        public void HeaderLinkEditorRejectsBadInputAndSavesACustomStationWithItsImage()
        {
            SetFavorites("2");
            // Registered before saving, so the PNG written for "Zed Custom" is deleted in Dispose.
            ImagePath("Zed Custom");
            OpenNewStationEditor();
            Assert.Contains("FavoriteManualNameStationError", Save("", "s.example", ""));
            Assert.Contains("FavoriteManualNameStationError", Save("Name", "", ""));
            // Twelve characters, each added to field i % 3: '|' goes to the name, '[' to the
            // stream, ']' to the website, ',' to the name again, and so on. Every one of these
            // saves must be refused.
            string bad = "|[],*+&%'`!\\";
            for (int i = 0; i < bad.Length; i++)
            {
                string[] fields = { "Name", "s.example", "w.example" };
                fields[i % 3] += bad[i];
                Assert.Contains("FavoriteEditInvalidChar", Save(fields[0], fields[1], fields[2]));
            }
            // A name already used by a favourite is refused.
            Assert.Contains("FavoriteNameExists", Save("Fjordvale Rock", "s.example", ""));
            // None of the refused saves wrote to the file.
            Assert.Equal(new[] { "2" }, FileLines());

            Ui(() => Field<PictureBox>(Fav, "ManualStationImageBox").Image = Picture(Color.Red));
            // A successful save shows no message box, so Run returns null.
            Assert.Null(Save("Zed Custom", "zed.example/live", "zed.example"));
            Assert.False(EditorOpen);
            Station custom = Favs().Single(s => s.Name == "Zed Custom");
            // Custom stations get negative ids, which keeps them apart from catalogue ids.
            Assert.True(custom.Id < 0);
            Assert.Equal("Zed Custom,http://zed.example/live,http://zed.example," + custom.Id, custom.ToString());
            Assert.Equal(new[] { "2", custom.ToString() }, FileLines());

            // Reloading reads the custom line and its PNG back from disk.
            Ui(() => Fav.LoadStations());
            Station read = Favs().Single(s => s.Name == "Zed Custom");
            Assert.Equal(custom.ToString(), read.ToString());
            Assert.Equal(Color.Red.ToArgb(), Ui(() => ((Bitmap)read.Image).GetPixel(4, 4).ToArgb()));
        }

        [Fact]
        public void OverlayOnACustomStationEditsItRenamesItsImageAndDeletesItOnYes()
        {
            SetFavorites("2", "Old Name,http://old.example/s,http://old.example,-5");
            // The image is saved under the old name so the rename can be checked to move it.
            Picture(Color.Blue).Save(ImagePath("Old Name"), ImageFormat.Png);
            Station custom = Favs().Single(s => s.Id == -5);
            // Clicking the overlay on a custom station opens the editor on that same Station
            // object, with no message box.
            Assert.Null(OverlayClickFavorite(-5));
            Assert.Same(custom, Ui(() => Field<Station>(Fav, "EditingStation")));
            Assert.Equal(new[] { "Old Name", "http://old.example/s", "http://old.example" }, Ui(() => Field<TextBox[]>(Fav, "InputBox").Select(b => b.Text).ToArray()));
            // Changing only the stream updates the existing object and adds the missing scheme.
            Assert.Null(Save("Old Name", "new.example/s", "http://old.example"));
            Assert.Equal("http://new.example/s", custom.GetStream());

            Assert.Null(OverlayClickFavorite(-5));
            Assert.Null(Save("New Name", "http://new.example/s", "https://new.example"));
            Assert.Equal("New Name,http://new.example/s,https://new.example,-5", custom.ToString());
            Assert.Equal(new[] { "2", custom.ToString() }, FileLines());
            // Renaming moves the image file; ImagePath registers both names for cleanup.
            Assert.False(File.Exists(ImagePath("Old Name")));
            Assert.True(File.Exists(ImagePath("New Name")));

            Assert.Null(OverlayClickFavorite(-5));
            // Delete asks for confirmation; answering No keeps both favourites.
            Assert.Contains("FavoriteDelete", Save(null, null, null, "DeleteButton", DialogResult.No));
            Assert.Equal(2, Favs().Count);
            Assert.Contains("FavoriteDelete", Save(null, null, null, "DeleteButton", DialogResult.Yes));
            Assert.Equal(new[] { "Fjordvale Rock" }, Names());
            Assert.Equal(new[] { "2" }, FileLines());
            // Deleting also removes the station's image and closes the editor.
            Assert.False(File.Exists(ImagePath("New Name")));
            Assert.False(EditorOpen);
        }

        [Fact]
        public void FavFileLinesOfEachKindAreReadBack()
        {
            SetFavorites();
            // The lines cover a catalogue id, a non-numeric id, an unknown id, a blank line, and
            // custom lines with two, three and four fields, the last of them with a positive id.
            SetFavorites("1", "abc", "999", "", "A Custom,http://a.example", "B Custom,http://b.example,http://b.web",
                "C Custom,http://c.example,http://c.web,-7", "D Custom,http://d.example,,5");
            // Only id 1 and the four custom stations load; "abc", 999 and the blank line are
            // dropped.
            Assert.Equal(new[] { "A Custom", "B Custom", "C Custom", "D Custom", "Harbour FM" }, Names());
            List<int> custom = Favs().Where(s => s.Id != 1).Select(s => s.Id).ToList();
            Assert.Contains(-7, custom);
            // The -7 id is kept, and the custom line with id 5 is still given a negative id.
            Assert.All(custom, id => Assert.True(id < 0));
            // Its website button opens nothing for a favourite without a website.
            Ui(() => Favs().Single(s => s.Name == "A Custom").VisitWebsite());
        }

        [Fact]
        public void OldFavoritesFileIsMergedOnlyOnce()
        {
            SetFavorites("2");
            // Only the lines between "Favorites:" and "EndFavorites:" count. The entry with an
            // empty id still yields station 4, and the entry for 2 duplicates the existing
            // favourite.
            File.WriteAllLines(oldFile, new[] { "[Other]", "Sunvalley Radio,1", "Favorites:", "Harbour FM,1,a", "Pinecrest Jazz,", "Fjordvale Rock,2", "EndFavorites:", "Southmark Talk,7" });
            Ui(() => Fav.LoadStations());
            Assert.Equal(new[] { "Fjordvale Rock", "Harbour FM", "Pinecrest Jazz" }, Names());
            Assert.Equal(new[] { "1", "2", "4" }, FileLines());

            // A migrated favourite the user removes stays removed on the next load.
            Assert.Contains("FavoriteRemoved", OverlayClickFavorite(4));
            Ui(() => Fav.LoadStations());
            Assert.Equal(new[] { "Fjordvale Rock", "Harbour FM" }, Names());
        }

        [Fact]
        public void SortIsSavedWithTheSettingsAndAppliedByTheNextPanel()
        {
            SetFavorites("1", "2", "4", "6");
            FavoritesPanel old = Fav;
            // The current code is saved so the finally block can put it back and save settings
            // again.
            int code = Ui(() => old.GetSortCode());
            try
            {
                Ui(() => old.ApplySortCode("-1"));
                Ui(() => app.Window.SaveSettings());
                // The settings file is expected to hold the sort code as plain text.
                Assert.Equal("-1", File.ReadAllText(app.DataPath("e/aY")));
                // A newly built panel must read the saved code back and order by it, here names in
                // descending order.
                FavoritesPanel next = Ui(() => new FavoritesPanel(new Panel { Size = new Size(640, 400) }, new Panel()));
                Assert.Equal(-1, Ui(() => next.GetSortCode()));
                Assert.Equal(new[] { "Sunvalley Radio", "Pinecrest Jazz", "Harbour FM", "Fjordvale Rock" },
                    Ui(() => Field<List<Station>>(next, "ActiveStations").Select(s => s.Name).ToArray()));
            }
            finally
            {
                // Puts the original panel back as FavoritesPanel.instance for Fav and the later
                // tests.
                FavoritesPanel.instance = old;
                Ui(() => old.ApplySortCode(code.ToString()));
                Ui(() => app.Window.SaveSettings());
            }
        }

        [Fact]
        public void TrayMenuListsTheFavoritesAndAClickPlaysOne()
        {
            SetFavorites("2", "4", "Tray Custom,http://tray.example/s,,-2");
            ToolStripItemCollection items = Ui(() => app.Window.TrayFavoritesMenu.DropDownItems);
            // The tray menu lists the favourites in the panel's order, the custom station
            // included.
            Assert.Equal(Favs().Select(s => s.Name), Ui(() => items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
            Ui(() => items.Cast<ToolStripItem>().Single(i => i.Text == "Pinecrest Jazz").PerformClick());
            Assert.Equal(4, Ui(() => app.Window.ActiveStation.Id));
            Ui(() => app.Window.StopPlayback());
        }

        [Fact]
        public void ExportedFileImportsBackIntoEmptyFavoritesOnlyOnce()
        {
            SetFavorites("2", "Exp One,http://exp.example/1,http://exp.example,-4", "Exp Two,http://exp.example/2,,-3");
            Picture(Color.Blue).Save(ImagePath("Exp One"), ImageFormat.Png);
            string file = Path.Combine(app.Root, "export.json");
            // Passes ActiveStations as a plain object to the private export method, which writes
            // the file.
            Ui(() => Call(Fav, "HandleFavoriteExport", file, Field<object>(Fav, "ActiveStations")));
            string text = File.ReadAllText(file);

            SetFavorites();
            // With the favourites emptied and the image deleted, the import has to restore the
            // custom station's PNG from the export text itself.
            File.Delete(ImagePath("Exp One"));
            Assert.Equal(3, Import(text));
            Assert.Equal(new[] { "Exp One", "Exp Two", "Fjordvale Rock" }, Names());
            Station one = Favs().Single(s => s.Name == "Exp One");
            Assert.Equal("http://exp.example/1", one.GetStream());
            Assert.Equal("http://exp.example", one.Website);
            Assert.Equal(Color.Blue.ToArgb(), Ui(() => one.GetLocalImage().GetPixel(4, 4).ToArgb()));

            // A second import of the same text adds nothing.
            Assert.Equal(0, Import(text));
            Assert.Equal(3, Favs().Count);
        }

        [Fact]
        public void DesktopFormatImportsIdsAndCustomStationsOnceAndSkipsBadEntries()
        {
            SetFavorites("1");
            ImagePath("Desk One");
            MemoryStream png = new MemoryStream();
            Picture(Color.Yellow).Save(png, ImageFormat.Png);
            // Entries are separated by commas; a custom entry splits its id, name, stream, website
            // and base64 PNG with "<?>". Base64 never contains a comma, so the image field cannot
            // split an entry.
            string text = "3,-5<?>Desk One<?>http://desk.example/1<?>http://desk.example<?>" + Convert.ToBase64String(png.ToArray()) + ",-9<?>Desk Two<?>http://desk.example/2";
            string[] names = { "Desk One", "Desk Two", "Harbour FM", "Northland Classics" };
            // Three are added: id 3 and both custom entries; id 1 was already a favourite.
            Assert.Equal(3, Import(text));
            Assert.Equal(names, Names());
            Station one = Favs().Single(s => s.Name == "Desk One");
            // An imported custom station gets a new negative id rather than the -5 written in the
            // text.
            Assert.True(one.Id < 0 && one.Id != -5);
            Assert.Equal("http://desk.example", one.Website);
            Assert.Equal(Color.Yellow.ToArgb(), Ui(() => one.GetLocalImage().GetPixel(1, 1).ToArgb()));
            Assert.Equal(4, FileLines().Count());

            // Repeated entries add nothing, and neither does a new custom entry whose stream
            // equals Desk Two's.
            Assert.Equal(0, Import(text + ",1,-2<?>Same Stream<?>http://desk.example/2"));
            // Id 0, unknown 999, "abc", a custom entry with a positive id, and one with no stream
            // are all skipped.
            Assert.Equal(0, Import("0,999,abc,7<?>Positive<?>http://pos.example,-2<?>No Stream<?>"));
            Assert.Equal(names, Names());
        }

        /// <summary>Imports the file through the header's Import link and the file dialog; gives the message.</summary>
        string ImportThroughLink(string file)
        {
            // The file dialog is modal and would block the UI call, so a background task waits for
            // it, types the path into its owner's file name box and presses its open button.
            System.Threading.Tasks.Task.Run(() =>
            {
                Form dialog = null;
                WaitFor(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm"))) != null);
                Ui(() =>
                {
                    object owner = Field<object>(dialog, "owner");
                    Field<ComboBox>(owner, "fileNameComboBox").Text = file;
                    Call(owner, "OnClickOpenSaveButton", null, EventArgs.Empty);
                });
            });
            // Run clicks the header's Import link, hovering first as OpenNewStationEditor does,
            // and returns the result message.
            return Run(() =>
            {
                PictureBox header = Field<PictureBox>(Fav, "FavHeader");
                Point link = Center(Field<Rectangle>(Fav, "ImportFavoritesBounds"));
                Call(header, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, link.X, link.Y, 0));
                Click(header, link.X, link.Y);
            });
        }

        [Fact]
        public void ImportLinkImportsTheChosenFileAndABadFileNone()
        {
            SetFavorites();
            string good = Path.Combine(app.Root, "import.txt"), bad = Path.Combine(app.Root, "bad.json");
            // Ids separated by commas, so the import adds 1 and 3.
            File.WriteAllText(good, "1,3");
            // A Favorites entry that matches no station, so the import finds none and leaves the
            // file as it was.
            File.WriteAllText(bad, "{ \"Favorites\": [ \"no guid\" ] }");
            Assert.Contains("FavoritesImportedSucc", ImportThroughLink(good));
            Assert.Equal(new[] { "1", "3" }, FileLines());
            Assert.Contains("FavoritesNoneFound", ImportThroughLink(bad));
            Assert.Equal(new[] { "1", "3" }, FileLines());
        }

        [Fact]
        public void JsonImportFollowsTheReaderRules()
        {
            SetFavorites();
            ImagePath("Json Pic");
            // This guid links the first Stations entry to a reference inside the Favorites folder.
            string guid = Guid.NewGuid().ToString();
            // Wraps a PNG as an object whose "data" field holds base64, the form Image64 items
            // take here.
            Func<Color, string> png = color =>
            {
                MemoryStream stream = new MemoryStream();
                Picture(color).Save(stream, ImageFormat.Png);
                return "{\"data\": \"" + Convert.ToBase64String(stream.ToArray()) + "\"}";
            };
            string json = "{ \"Version\": 2.5e0, \"Meta\": {\"a\": [1, {\"b\": null}, true, false], \"c\": \"x\\\"}\"},\n"
                + " \"Stations\": [ { \"GUID\": \"" + guid + "\", \"Name\": \"Esc \\\"Q\\\" \\\\ \\u00e9\\/\", \"Extra\": [false],"
                + " \"Streams\": [ {\"Stream\": \"http://json.example/a\", \"Format\": 1, \"Bitrate\": 128, \"Gain\": -1.5e3,}, ], \"Website\": \"http://json.example\", },\n"
                + " { \"GUID\": \"" + Guid.NewGuid() + "\", \"Name\": \"Json Pic\", \"Streams\": [ {\"Stream\": \"http://json.example/p\"} ], \"Image64\": [ " + png(Color.Green) + ", " + png(Color.Red) + " ] }, ],\n"
                + " \"Favorites\": [ 1, { \"Name\": \"Folder\", \"Favorites\": [ 3, \"" + guid + "\", { \"Favorites\": [ 4, ], }, ], }, ], }";
            // Five are added: ids 1, 3 and 4, plus the two custom Stations entries. The first of
            // these is also referenced by guid in the folder but is added only once.
            Assert.Equal(5, Import(json));
            Assert.Equal(new[] { "Esc \"Q\" \\ \u00e9/", "Harbour FM", "Json Pic", "Northland Classics", "Pinecrest Jazz" }, Names());
            // Of two images the first is kept.
            Assert.Equal(Color.Green.ToArgb(), Ui(() => Favs().Single(s => s.Name == "Json Pic").GetLocalImage().GetPixel(4, 4).ToArgb()));
            Station custom = Favs().Single(s => s.Id < 0 && s.Name != "Json Pic");
            Assert.Equal("http://json.example/a", custom.GetStream());
            Assert.Equal("http://json.example", custom.Website);
        }
    }
}
