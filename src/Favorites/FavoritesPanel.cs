/*
 * Keeps the user's favourite stations and lets the user edit them. Catalog stations are stored by
 * positive id and custom stations carry negative ids; all are persisted one per line in Fav.rls
 * under Data/, and any old Favorites.rls is merged in once and then deleted. Every change to
 * ActiveStations is followed by SetStations, which also rebuilds the tray submenu, and by
 * SaveFavorites. The header is drawn as a bitmap whose link areas are kept as rectangles: mouse
 * moves set a hover state, and clicks act on that state to open the add form, export JSON or
 * import a file. FavoritesVisibility switches between the list and an editing form whose controls
 * are created each time it opens and disposed each time it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Menu;
using BrivoNor;
using BrivoNor.Model;
using Views;
using Strings = Localization.Strings;

namespace Favorites
{
    /// <summary>
    /// Represent Favorites Form
    /// </summary>
    public class FavoritesPanel : StationToolbarBase
    {
        #region Fields
        /// <summary>
        /// Set by the constructor to the panel built most recently, so other code can reach it
        /// without holding a reference.
        /// </summary>
        public static FavoritesPanel instance;
        /// <summary>
        /// Normal and hover back colours of the labels used as form buttons, swapped by
        /// ButtonOnMouseEnter and ButtonOnMouseLeave.
        /// </summary>
        private readonly Color ButtonBackColor = Color.FromArgb(65, 60, 70);
        private readonly Color ButtonOverBackColor = Color.FromArgb(78, 73, 83);
        /// <summary>
        /// FavPanel is the list panel passed in. PerColPanel is the editing form, placed over the
        /// same area, and only one of the two is visible at a time.
        /// </summary>
        private Panel FavPanel, PerColPanel;
        private PictureBox FavHeader;
        /// <summary>
        /// The old file is read only by ReadOldFavorites and is deleted once its stations have been
        /// merged; Fav.rls is the file that is read and written.
        /// </summary>
        private const string FavoritesOldFileName = "Favorites.rls";
        private const string FavoritesFileName = "Fav.rls";
        private const string FavoritesDirPath = "Data/";
        /// <summary>
        /// Last hover state computed from the mouse position; it picks the highlighted link and
        /// decides what a header click does.
        /// </summary>
        private MouseOnFavoritesHeaderStatus FavoritesHeaderMouseStatus;
        /// <summary>
        /// Link areas in header pixel coordinates, recomputed on every redraw. While the form is
        /// open this one holds the save link, and the other two are empty.
        /// </summary>
        private Rectangle AddNewStationBounds;
        private Rectangle ExportFavoritesBounds;
        private Rectangle ImportFavoritesBounds;
        /// <summary>
        /// Null while adding a new station; otherwise the custom station being edited. It must be
        /// set before FavoritesVisibility opens the form.
        /// </summary>
        private Station EditingStation;
        /// <summary>
        /// These form controls exist only while PerColPanel is shown and are null otherwise;
        /// DeleteButton is created only when editing an existing station.
        /// </summary>
        private PictureBox ManualStationImageBox;
        private TextBox[] InputBox;
        private Label[] InputCaption;
        private Label SelectImageButton;
        private Label SaveButton;
        private Label DeleteButton;
        
        #region Favorites Search
        /// <summary>
        /// Negative ids, which mark custom stations, get the favourites icon; ids of zero or above
        /// get the radio icon.
        /// </summary>
        protected override Image GetFavoriteBoxImage(Station station)
        {
            if (station.Id >= 0)
                return Icons.Radios();
            return Icons.Favorites();
        }
        /// <summary>
        /// A catalog station, with a positive id, is removed at once. A custom station, with a
        /// negative id, opens the edit form instead. A station with id zero does nothing.
        /// </summary>
        protected override void OnFavoriteBoxClick(int index)
        {
            Station sta = ActiveStations[index];
            if (sta.Id > 0)
            {
                // The name is read before Remove so the message can still name the removed
                // station.
                string cName = sta.Name;
                EndFilter();
                ActiveStations.Remove(sta);
                SetStations(ActiveStations);
                // The whole list is rewritten, so Fav.rls matches ActiveStations after the
                // removal.
                SaveFavorites(ActiveStations);
                MessageBox.Show(string.Format(Labels.Translate(Strings.FavoriteRemoved()), cName), Strings.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (sta.Id < 0)
            {
                EditingStation = sta;
                FavoritesVisibility();
            }
        }
        /// <summary>
        /// The filter runs over all favourites, which while filtering are the list kept in
        /// SubStations. An empty filter returns that live list itself, not a copy.
        /// </summary>
        protected override List<Station> LoadStations(string searchKey)
        {
            StationList favorites = SearchMode ? SubStations : ActiveStations;
            // This is the filter path; the -1 is passed through to Search unchanged.
            if (Labels.IsEmpty(searchKey))
                return favorites;
            return DrawingHelper.Search(searchKey, favorites, -1);
        }
        /// <summary>
        /// Ends the filter the way Escape does, so a change applies to all favourites and not
        /// only to the filtered list.
        /// </summary>
        private void EndFilter()
        {
            if (SearchMode)
                SearchBox.Text = Strings.PlaceholderText();
        }
        #endregion
        #endregion
        /// <summary>
        /// The order matters here: the header and PerColPanel must exist before LoadStations and
        /// UpdateFavoritesHeaderImage run, because the redraw reads FavHeader's size and
        /// PerColPanel.Visible. The base class gets fav, displayType and 1.
        /// </summary>
        public FavoritesPanel(Panel cPanel, Panel fav, int displayType = 1) : base(fav, displayType, 1)
        {
            instance = this;
            //load the saved sort order
            try
            {
                // Any failure, such as a missing sort file, is ignored and the base class keeps
                // its current order.
                ApplySortCode(FileUtil.ReadAllText(Strings.DataDirectory(), Strings.FavoritesSortFile()));
            }
            catch { }
            //Header Panel
            FavHeader = new PictureBox { Size = new Size(cPanel.Width - 2, 38), Location = new Point(1, 1) };
            FavHeader.MouseMove += OnMouseMoveOnFavHeader;
            FavHeader.MouseLeave += OnMouseLeaveOnFavHeader;
            FavHeader.MouseClick += OnMouseClickOnFavHeader;
            cPanel.Controls.Add(FavHeader);
            //Favorites Panel
            FavPanel = fav;
            fav.Size = cPanel.Size;
            fav.Location = new Point(0, FavHeader.Bottom + 1);
            cPanel.Controls.Add(fav);
            // Because PerColPanel has the same size and location as the list, toggling the two
            // visibilities swaps one view for the other in place.
            PerColPanel = new Panel();
            PerColPanel.Size = fav.Size;
            PerColPanel.Location = fav.Location;
            PerColPanel.Visible = false;
            cPanel.Controls.Add(PerColPanel);
            LoadStations();
            UpdateFavoritesHeaderImage();
        }

        #region Public and Private Methods

        /// <summary>
        /// Every list change in this class goes through here. After the base update, the tray
        /// submenu is rebuilt from ActiveStations in order, one item per station, each wired to
        /// OnTrayFavoriteClick, so items and stations line up.
        /// </summary>
        private void SetStations(List<Station> stations)
        {
            base.SetStations(stations);

            MainForm.TrayFavoritesMenu.DropDownItems.Clear();
            for (int i = 0; i < ActiveStations.Count; ++i)
            {
                MainForm.TrayFavoritesMenu.DropDownItems.Add(ActiveStations[i].Name);
                MainForm.TrayFavoritesMenu.DropDownItems[i].Click += OnTrayFavoriteClick;
            }
        }

        /// <summary>
        /// Custom stations use negative ids. The next id is one above the largest negative id in
        /// use in the given list, ActiveStations by default. With no custom stations,
        /// int.MinValue+1 is returned. For example, ids -5 and -2 give -1. If -1 is already taken,
        /// the result would be 0, which is not negative, so it throws.
        /// </summary>
        public int GetFreeFavoriteId(List<Station> stations = null)
        {
            int maxId = int.MinValue;
            foreach (Station sta in stations ?? ActiveStations)
            {
                if (sta.Id < 0 && sta.Id > maxId)
                    maxId = sta.Id;
            }
            maxId++;
            if (maxId >= 0)
                throw new Exception("No free favorite id");
            return maxId;
        }

        /// <summary>
        /// Fills the ActiveStations, reading the fav.rls file
        /// </summary>
        public void LoadStations()
        {
            // ReadFavorites catches its own errors, so a missing or partly broken file gives an
            // empty or shorter list here instead of an exception.
            SetStations(ReadFavorites());
        }

        /// <summary>
        /// Builds the list from Fav.rls. A line with one field is a catalog id. A line with more
        /// fields is a custom station whose fields 0 and 1 go to the Station constructor as name
        /// and stream, field 2 as website and field 3 as a saved id. The old-format file is then
        /// merged in.
        /// </summary>
        private StationBoxListBase.StationList ReadFavorites()
        {
            var favoritesStations = new StationBoxListBase.StationList();
            //Load fav.rls
            try
            {
                // The outer try only stops the read itself: when Fav.rls is missing, the list
                // stays empty but the old-file migration below still runs.
                foreach (string line in FileUtil.ReadAllLines(FavoritesDirPath, FavoritesFileName))
                {
                    string[] val = line.Split(',');
                    // A line that fails to parse is skipped alone, and the remaining lines still
                    // load.
                    try
                    {
                        // Convert.ToInt32 throws on a non-number, which skips the line; a lookup
                        // that yields id 0 is not added.
                        if (val.Length == 1)
                        {
                            Station sta = StationManager.instance.Stations.GetStation(Convert.ToInt32(line));
                            if (sta.Id != 0)
                                favoritesStations.Add(sta);
                        }
                        else
                        {
                            string website = val.Length > 2 ? val[2] : "";
                            int newId = 0;
                            // When the id field is missing or unparseable, or parses to zero or
                            // above, a fresh negative id is assigned, free in the list being built
                            // here.
                            if (val.Length > 3 && !int.TryParse(val[3], out newId))
                                newId = GetFreeFavoriteId(favoritesStations);
                            // For example, with ids -7 and -3 already built, "Jazz,stream" has
                            // only two fields, keeps newId 0, and so gets -2. A line whose fourth
                            // field is -5 keeps -5 unchanged.
                            favoritesStations.Add(new Station(newId < 0 ? newId : GetFreeFavoriteId(favoritesStations), val[0], val[1], website));       
                        }
                    }
                    catch { }
                }
            }
            catch { }

            //check favorites.rls
            try
            {
                // This is a one-time migration of the old Favorites.rls. Stations are merged by
                // id, then the merged list is saved, then the old file is deleted.
                if (FileUtil.Exists(FavoritesDirPath, FavoritesOldFileName))
                {
                    // Old stations are added only when no loaded station has the same id, so
                    // Fav.rls entries come first and win.
                    var favs = ReadOldFavorites();
                    // When the old file yields no stations, nothing is saved and the file is left
                    // in place, so it is read again on the next load.
                    if (favs.Count > 0)
                    {
                        foreach (Station sta in favs)
                        {
                            bool isInCollection = false;
                            foreach (Station loadedSta in favoritesStations)
                            {
                                if (loadedSta.Id == sta.Id)
                                {
                                    isInCollection = true;
                                    break;
                                }
                            }
                            if (!isInCollection)
                            {
                                favoritesStations.Add(sta);
                            }
                        }
                        favs.Clear();
                        SaveFavorites(favoritesStations);
                        // Its stations now stand in Fav.rls, so the old file goes and the
                        // migration is not repeated on the next load.
                        File.Delete(FileUtil.GetPath(FavoritesDirPath, FavoritesOldFileName));
                    }
                }
            }
            catch { }

            return favoritesStations;
        }
        
        /// <summary>
        /// Writes one line per station. A positive id is written as its number. A negative id is
        /// written as Station.ToString(), which ReadFavorites later splits on commas. Any write
        /// error is ignored, so the caller is not told.
        /// </summary>
        private void SaveFavorites(StationBoxListBase.StationList st)
        {
            try
            {
                string[] stationIds = new string[st.Count];
                for (int i = 0; i < st.Count; i++)
                {
                    if (st[i].Id > 0)
                        stationIds[i] = st[i].Id.ToString();
                    else if (st[i].Id < 0)
                        stationIds[i] = st[i].ToString();
                }
                FileUtil.Save(FavoritesDirPath, FavoritesFileName, stationIds);
            }
            catch { }
        }

        /// <summary>
        /// A duplicate is detected by reference, so the check rejects only the very same Station
        /// object. Otherwise the station is appended, the list is refreshed and saved, and the user
        /// is told.
        /// </summary>
        public void AddStation(Station inSta)
        {
            EndFilter();
            foreach (Station fSta in ActiveStations)
            {
                if (ReferenceEquals(fSta, inSta))
                {
                    MessageBox.Show(string.Format(Labels.Translate(Strings.StationExists()), fSta.Name), Strings.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            ActiveStations.Add(inSta);
            SetStations(ActiveStations);
            SaveFavorites(ActiveStations);
            MessageBox.Show(string.Format(Labels.Translate(Strings.NewFavoriteAdded()), inSta.Name), Strings.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        /// <summary>
        /// Reads the old format. Only lines between a "Favorites:" line and an "EndFavorites:" line
        /// count, and there may be several such sections. The text before each line's first comma
        /// is looked up in the catalog. If the file cannot be opened, the method returns an empty
        /// list.
        /// </summary>
        private StationBoxListBase.StationList ReadOldFavorites()
        {
            var stations = new StationBoxListBase.StationList();

            TextReader reader = null;
            try
            {
                //Open the file
                reader = new StreamReader(FileUtil.GetPath(FavoritesDirPath, FavoritesOldFileName));
            }
            catch { return stations; }
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line == "Favorites:")
                    {
                        //Read up to the end of the favorites section
                        while ((line = reader.ReadLine()) != null && line != "EndFavorites:")
                        {
                            // After the scan, i points one past the comma. When a line has no
                            // comma, i equals its length and the whole line is kept; an empty
                            // line stays empty and matches no station.
                            int i = 0;
                            //Only read up to the first comma
                            while (i < line.Length && line[i++] != ',') { }
                            //Cut the comma and everything after it
                            line = line.Substring(0, i > 0 && line[i - 1] == ',' ? i - 1 : i);
                            //Add this station if it loaded correctly
                            Station sta = StationManager.instance.Stations.GetStation(line);
                            if (sta.Id != 0)
                                stations.Add(sta);
                        }
                    }
                }
            }
            catch { }
            finally
            {
                // The reader is never null here, because a failed open has already returned.
                reader.Close();
            }
            return stations;
        }
        /// <summary>
        /// Update the header image with the caption and the action links
        /// </summary>
        private void UpdateFavoritesHeaderImage()
        {
            // The bitmap is the header's size, so the link rectangles are in FavHeader client
            // coordinates, the same coordinates as the mouse event locations.
            Bitmap image = new Bitmap(FavHeader.Size.Width, FavHeader.Size.Height);
            Graphics graph = Graphics.FromImage(image);
            using (SolidBrush back = new SolidBrush(Color.FromArgb(42, 42, 42)))
                graph.FillRectangle(back, 0, 0, image.Width, image.Height);
            string caption = "";

            using (SolidBrush frame = new SolidBrush(Color.FromArgb(60, 60, 60)))
                graph.FillRectangle(frame, 0, 0, image.Width, image.Height);
            // The inner fill is inset by 5 pixels on each side, leaving a 5-pixel frame; for a
            // 38-pixel header the inner area is 28 high.
            using (SolidBrush inner = new SolidBrush(Color.FromArgb(30, 30, 25)))
                graph.FillRectangle(inner, 5, 5, image.Width - 10, image.Height - 10);

            // With Padding 7, each link text rectangle starts at y 7 and is 38 - 14 = 24 pixels
            // high.
            int Padding = 7;
            Color color;
            if (PerColPanel.Visible)
            {
                // The caption tells adding (EditingStation null) apart from editing an existing
                // custom station.
                caption = Labels.Translate(EditingStation == null ? Strings.FavoritesHeaderManCol() : Strings.FavoritesHeaderEditCol());
                color = Color.FromArgb(225, 225, 160);

                // For a 38-pixel header the back icon is drawn at (8, 4): (38 - 28) / 2 + 3 and
                // (38 - 28) / 2 - 1.
                graph.DrawImage(Icons.Back(), (image.Height - 28) / 2 + 3, (image.Height - 28) / 2 - 1);
                AddNewStationBounds = DrawingHelper.DrawText(Labels.Translate(Strings.FavoritesHeaderSave()), graph, new Rectangle(0, Padding, image.Width - 9, image.Height - 2 * Padding), Padding, Color.SkyBlue, FontStyle.Regular, 8);
                // Empty rectangles contain no point, so while the form is open only the save link
                // can be hovered.
                ExportFavoritesBounds = new Rectangle();
                ImportFavoritesBounds = new Rectangle();
            }
            else
            {
                caption = Labels.Translate(Strings.FavoritesHeader());
                color = Color.FromArgb(255, 160, 160);

                graph.DrawImage(Icons.XMark(), (image.Height - 28) / 2 + 3, (image.Height - 28) / 2 - 1, image.Height - 10, image.Height - 10);
                // DrawText returns the bounds it used, and these are kept for hit testing. Each
                // later link's area ends Padding pixels before the left edge of the link drawn
                // before it, giving the order add, export, import from right to left.
                AddNewStationBounds = DrawingHelper.DrawText(Labels.Translate(Strings.FavoritesHeaderAdd()), graph, new Rectangle(0, Padding, image.Width - 9, image.Height - 2 * Padding), Padding, Color.SkyBlue, FontStyle.Regular, 8);
                ExportFavoritesBounds = DrawingHelper.DrawText(Labels.Translate(Strings.FavoritesHeaderExport()), graph, new Rectangle(0, Padding, AddNewStationBounds.Left - Padding, image.Height - 2 * Padding), Padding, Color.SkyBlue, FontStyle.Regular, 8);
                ImportFavoritesBounds = DrawingHelper.DrawText(Labels.Translate(Strings.FavoritesHeaderImport()), graph, new Rectangle(0, Padding, ExportFavoritesBounds.Left - Padding, image.Height - 2 * Padding), Padding, Color.SkyBlue, FontStyle.Regular, 8);
            }
            // For the Out state actionBounds stays empty, so the highlight fill below draws
            // nothing.
            Rectangle actionBounds = new Rectangle();
            switch (FavoritesHeaderMouseStatus)
            {
                case MouseOnFavoritesHeaderStatus.OverAddNewStation:
                    actionBounds = AddNewStationBounds;
                    break;
                case MouseOnFavoritesHeaderStatus.OverExport:
                    actionBounds = ExportFavoritesBounds;
                    break;
                case MouseOnFavoritesHeaderStatus.OverImport:
                    actionBounds = ImportFavoritesBounds;
                    break;
            }
            // Alpha 75 lays a light grey over the link without hiding its text.
            using (SolidBrush over = new SolidBrush(Color.FromArgb(75, 150, 150, 150)))
                graph.FillRectangle(over, actionBounds);
            Font headerFont = new Font(Strings.FontName(), 11);
            SizeF size = graph.MeasureString(caption, headerFont);
            using (SolidBrush captionBrush = new SolidBrush(color))
                graph.DrawString(caption, headerFont, captionBrush,
                    2 + image.Height, (FavHeader.Height - size.Height) / 2 + 1);
            headerFont.Dispose();
            graph.Dispose();
            // The old image is disposed only after the new one is assigned, so the picture box
            // never holds a disposed image.
            Image old = FavHeader.Image;
            FavHeader.Image = image;
            old?.Dispose();
        }

        #region Favorites Header Events
        /// <summary>
        /// Hit testing goes in the order add, export, import, then Out. The header is redrawn only
        /// when the state changes, not on every move.
        /// </summary>
        private void OnMouseMoveOnFavHeader(object sender, MouseEventArgs e)
        {
            var oldFavoritesHeaderMouseStatus = FavoritesHeaderMouseStatus;
            if (AddNewStationBounds.Contains(e.Location))
                FavoritesHeaderMouseStatus = MouseOnFavoritesHeaderStatus.OverAddNewStation;
            else if (ExportFavoritesBounds.Contains(e.Location))
                FavoritesHeaderMouseStatus = MouseOnFavoritesHeaderStatus.OverExport;
            else if (ImportFavoritesBounds.Contains(e.Location))
                FavoritesHeaderMouseStatus = MouseOnFavoritesHeaderStatus.OverImport;
            else FavoritesHeaderMouseStatus = MouseOnFavoritesHeaderStatus.Out;

            if (oldFavoritesHeaderMouseStatus != FavoritesHeaderMouseStatus)
                UpdateFavoritesHeaderImage();
        }
        /// <summary>
        /// Leaving the header clears the hover state; this redraws only if a link was highlighted.
        /// </summary>
        private void OnMouseLeaveOnFavHeader(object sender, EventArgs e)
        {
            var oldFavoritesHeaderMouseStatus = FavoritesHeaderMouseStatus;
            FavoritesHeaderMouseStatus = MouseOnFavoritesHeaderStatus.Out;
            if (oldFavoritesHeaderMouseStatus != FavoritesHeaderMouseStatus)
                UpdateFavoritesHeaderImage();
        }
        /// <summary>
        /// The action comes from the stored hover state, not from the click point, so a click acts
        /// on whatever was last highlighted. The Out state does nothing.
        /// </summary>
        private void OnMouseClickOnFavHeader(object sender, MouseEventArgs e)
        {
            switch (FavoritesHeaderMouseStatus)
            {
                case MouseOnFavoritesHeaderStatus.OverAddNewStation:
                    // Clearing EditingStation makes FavoritesVisibility build the empty add form
                    // when the list is showing.
                    EditingStation = null;
                    FavoritesVisibility();
                    break;
                case MouseOnFavoritesHeaderStatus.OverExport:
                    // Export is offered only when there is at least one favourite; otherwise a
                    // message says there is nothing to export.
                    StationBoxListBase.StationList favs = ActiveStations;
                    if (favs.Any())
                    {
                        using (var saveFileDialog = new SaveFileDialog())
                        {
                            saveFileDialog.FileName = Strings.ExportFileName();
                            saveFileDialog.Filter = Strings.JsonFilterDescription();
                            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                HandleFavoriteExport(saveFileDialog.FileName, favs);
                                MessageBox.Show(Labels.Translate(Strings.FavoritesExported()), Strings.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(Labels.Translate(Strings.NoFavoritesToExport()), Strings.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case MouseOnFavoritesHeaderStatus.OverImport:
                    using (OpenFileDialog openFileDialog = new OpenFileDialog())
                    {
                        openFileDialog.Filter = Strings.FavoritesFilterDescription();
                        if (openFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // The import count drives which message is shown; a file that can't
                            // be read or parsed imports none.
                            int imported = 0;
                            try
                            {
                                string fileContents = File.ReadAllText(openFileDialog.FileName);
                                imported = HandlePotentialFavoriteImport(fileContents, true);
                            }
                            catch { }
                            MessageBox.Show(imported > 0 ? string.Format(Labels.Translate(Strings.FavoritesImportedSucc()), imported) : Labels.Translate(Strings.FavoritesNoneFound()), Strings.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Writes JSON by hand as an object with a "Stations" array of custom stations and a
        /// "Favorites" array in list order. Each custom station gets a fresh GUID for this export.
        /// For example, favourites 101, -1 and 205 give one station object with GUID g, and
        /// Favorites [101,"g",205].
        /// </summary>
        private void HandleFavoriteExport(string file, StationBoxListBase.StationList favs)
        {
            // Maps each exported negative id to its GUID, so the Favorites array can refer to
            // custom stations.
            var resultIdMap = new Dictionary<int, Guid>();

            using (var fs = new FileStream(file, FileMode.Create))
            using (var streamWriter = new StreamWriter(fs))
            {
                // write header
                streamWriter.Write("{");
                streamWriter.Write("\"");
                streamWriter.Write("Stations");
                streamWriter.Write("\":[");

                //write custom stations
                bool skipNext = true;
                // Custom stations are written first, so every negative id already has its GUID in
                // the map when the Favorites array is written.
                foreach (var sta in favs.Where(sta => sta.Id < 0)) 
                {
                    Guid id;
                    // A new GUID is drawn until it differs from every GUID already used in this
                    // file.
                    do { id = Guid.NewGuid(); } while (resultIdMap.ContainsValue(id)); 

                    // The first item gets no comma, and every later item gets one before it.
                    if (skipNext) skipNext = false; else streamWriter.Write(",");
                    streamWriter.Write("{");
                    streamWriter.Write("\"");
                    streamWriter.Write("GUID");
                    streamWriter.Write(string.Format("\": \"{0}\",", id));
    
                    // Strings go through Labels.Quote, while Format and Bitrate are written as
                    // bare numbers, which ParseStations reads with ReadInt.
                    streamWriter.Write("\"Name\": " + Labels.Quote(sta.Name)  +",");
                    streamWriter.Write("\"Streams\":[");
                    int j;
                    for (j = 0; j < sta.Streams.Count; ++j)
                    {
                        if (j>0) streamWriter.Write(",");
                        StreamInfo info = sta.Streams[j];
                        streamWriter.Write("{");
                        streamWriter.Write("\"");
                        streamWriter.Write("Stream");
                        streamWriter.Write("\": " + Labels.Quote(info.Stream) + ",");
                        streamWriter.Write(string.Format("\"Format\": {0},", info.Format));
                        streamWriter.Write(string.Format("\"Bitrate\": {0}", info.Bitrate));
                        streamWriter.Write("}");
                    }
                    streamWriter.Write("],");
                    // The image is written as base64 in the "data" field of the one object in the
                    // "Image64" array, the form ParseStations reads.
                    Bitmap img = sta.GetLocalImage();

                    // A station without a local image simply has no Image64 field.
                    if (img != null)
                    {
                        using (var memStream = new MemoryStream())
                        {
                            img.Save(memStream, ImageFormat.Png);

                            string base64img = Convert.ToBase64String(memStream.ToArray());
                            streamWriter.Write("\"Image64\":[{\"data\":\"");
                            streamWriter.Write(base64img);
                            streamWriter.Write("\"}],");
                        }
                    }

                    if (!Labels.IsEmpty(sta.Website))
                    {
                        streamWriter.Write("\"Website\": " + Labels.Quote(sta.Website) + ",");
                    }

                    // close station object
                    streamWriter.Write("}");
                    resultIdMap[sta.Id] = id;
                }
                // close station array
                streamWriter.Write("],");

                // open favoriteIds array
                streamWriter.Write("\"Favorites\":[");

                skipNext = true;
                // Catalog ids are written as numbers and custom stations as quoted GUIDs. Stations
                // with id 0 are left out.
                foreach (var sta in favs)
                {
                    if (sta.Id > 0)
                    {
                        if (skipNext) skipNext = false; else streamWriter.Write(",");
                        streamWriter.Write(sta.Id); 
                    }
                    else if (sta.Id < 0 && resultIdMap.ContainsKey(sta.Id)) 
                    {
                        if (skipNext) skipNext = false; else streamWriter.Write(",");
                        streamWriter.Write(string.Format("\"{0}\"", resultIdMap[sta.Id]));
                    }
                }

                // close favoriteIds array
                streamWriter.Write("],");

                // close json
                streamWriter.Write("}");
            }
        }

        /// <summary>
        /// Returns how many favourites were added. Text starting with "{" is parsed as the exported
        /// JSON, and any other text as comma-separated desktop entries. The list is refreshed and
        /// saved only when at least one station was added.
        /// </summary>
        private int HandlePotentialFavoriteImport(string fileContents, bool fromFile)
        {
            int count = 0;
            EndFilter();

            // There is no trimming here, so JSON text with leading whitespace goes to the desktop
            // path.
            if (fileContents.StartsWith("{"))
            {
                // A parse error such as a bad GUID throws out of this method; the import click
                // handler catches it and reports none found.
                var root = ParseAnything(new JsonReader(fileContents));
                var createdCustomStations = new List<Guid>(); 

                foreach (object obj in root.favorites)
                {
                    if (obj is int)
                    {
                        var favoriteId = (int) obj;
                        Station sta = StationManager.instance.Stations.GetStation(favoriteId);
                        // The lookup must return the same id, so an unknown id adds nothing, and a
                        // station already present is not added again.
                        if (sta.Id == favoriteId && !ActiveStations.Exists(s => s.Id == favoriteId))
                        {
                            ActiveStations.Add(sta);
                            ++count;
                        }
                    }
                    else if (obj is Guid)
                    {
                        var customId = (Guid) obj;

                        // find custom by guid first
                        var customStation = root.userStations.FirstOrDefault(station => station.guid == customId);
                        // An existing custom station is matched by its stream: a favourite whose
                        // GetStream equals the imported station's first stream blocks the import.
                        if (customStation != null && !ActiveStations.Exists(s => s.GetStream() == customStation.streams[0].Stream))
                        {
                            // The id is taken from ActiveStations, which already holds earlier
                            // imports, so with -3 as the largest negative id the next imports get
                            // -2 and then -1.
                            var sta = new Station(GetFreeFavoriteId(), customStation.name, customStation.streams[0].Stream, customStation.website);
                            ActiveStations.Add(sta);
                            Bitmap image = customStation.image;
                            // Images of one pixel or less in width or height are not used.
                            if (image != null && image.Width > 1 && image.Height > 1)
                            {
                                sta.SaveCustomImage(image);
                                sta.Image = image;
                            }
                            ++count;
                            // The GUID is recorded so the second pass does not create this station
                            // again.
                            createdCustomStations.Add(customId);
                        }
                    }
                }

                // now look for custom items that were not created from the favorites list
                foreach (SavedStation customStation in root.userStations)
                {
                    var guid = customStation.guid;
                    // A station without a GUID is skipped here, and no Favorites entry can refer
                    // to it, so it is never imported.
                    if (guid == null)
                        continue;

                    if (!createdCustomStations.Contains((Guid) guid))
                    {
                        // find custom by url
                        if (!ActiveStations.Exists(s => s.GetStream() == customStation.streams[0].Stream))
                        {
                            var sta = new Station(GetFreeFavoriteId(), customStation.name, customStation.streams[0].Stream, customStation.website);
                            ActiveStations.Add(sta);
                            Bitmap image = customStation.image;
                            if (image != null && image.Width > 1 && image.Height > 1)
                            {
                                sta.SaveCustomImage(image);
                                sta.Image = image;
                            }
                            ++count;
                            createdCustomStations.Add((Guid) guid);
                        }
                    }
                }
            }
            else
            {
                // Empty entries between commas are dropped, and each remaining entry is imported
                // on its own.
                var lines = fileContents.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var line in lines)
                {
                    if (ImportDesktopFavorite(line)) 
                        count++;
                }
            }

            if (count > 0)
            {
                SetStations(ActiveStations);
                SaveFavorites(ActiveStations);
            }

            return count;
        }
        #endregion

        /// <summary>
        /// An entry is split on "&lt;?&gt;". One field is a positive catalog id. Three or more
        /// fields are a custom station: a negative id, name and stream, then an optional website
        /// and a base64 image. Two fields import nothing. Any parse failure returns false.
        /// </summary>
        private bool ImportDesktopFavorite(string line)
        {
            try
            {
                var data = line.Split(new string[] { "<?>" }, StringSplitOptions.None);
                if (data.Length == 1)
                {
                    int favoriteId = int.Parse(data[0]);
                    if (favoriteId > 0)
                    {
                        var staFavorite = StationManager.instance.Stations.GetStation(favoriteId);
                        // The catalog must know the id, and a favourite with the same id blocks
                        // the import.
                        if (staFavorite.Id > 0)
                        {
                            foreach (Station sta in ActiveStations)
                            {
                                if (sta.Id == favoriteId)
                                    return false;
                            }
                            ActiveStations.Add(staFavorite);
                            return true;
                        }
                    }
                }
                else if (data.Length > 2)
                {
                    int id = int.Parse(data[0]);
                    string name = data[1];
                    string stream = data[2];

                    // The id in the entry only marks the station as custom; the new station gets a
                    // fresh free id instead.
                    if (id < 0)
                    {
                        // Both name and stream must be non-empty, and no favourite may already
                        // play the same stream.
                        if (!Labels.IsEmpty(name) && !Labels.IsEmpty(stream))
                        {
                            foreach (Station sta in ActiveStations)
                            {
                                if (sta.GetStream() == stream)
                                    return false;
                            }
                            // The station is added after its image is decoded, so a bad base64
                            // image throws into the catch and returns false with nothing added.
                            Station newSta = new Station(GetFreeFavoriteId(), name, stream, data.Length > 3 ? data[3] : null);
                            if (data.Length > 4)
                            {
                                Bitmap img = null;
                                // A copy, since a bitmap needs its stream for as long as it lives.
                                using (MemoryStream memStream = new MemoryStream(Convert.FromBase64String(data[4])))
                                using (Bitmap decoded = new Bitmap(memStream))
                                {
                                    img = new Bitmap(decoded);
                                }
                                // An image of one pixel or less in either dimension is dropped,
                                // and the station is added without it.
                                if (img.Width > 1 && img.Height > 1)
                                {
                                    newSta.SaveCustomImage(img);
                                    newSta.Image = img;
                                }
                            }
                            ActiveStations.Add(newSta);
                            return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Toggles the panels visibility between FavoritesPanel and PerColPanel
        /// </summary>
        private void FavoritesVisibility()
        {
            // Opening the form creates all its controls and closing it disposes them and sets the
            // fields to null, so those fields are non-null only while PerColPanel is visible. The
            // header is redrawn at the end, after the visibility change, because its caption and
            // links depend on PerColPanel.Visible.
            if (FavPanel.Visible)
            {
                EndFilter();
                FavPanel.Visible = false;

                // The image box is 150 by 150 at (25, 40); the select-image button sits 6 pixels
                // below it, at y 196.
                ManualStationImageBox = new PictureBox { Size = new Size(150, 150), Location = new Point(25, 40), BackColor = Color.White, SizeMode = PictureBoxSizeMode.StretchImage, BorderStyle = BorderStyle.FixedSingle };
                ManualStationImageBox.MouseClick += ManualStationImageBoxMouseClick;
                PerColPanel.Controls.Add(ManualStationImageBox);
                SelectImageButton = new Label { Size = new Size(ManualStationImageBox.Width, 27), Location = new Point(ManualStationImageBox.Left, ManualStationImageBox.Bottom + 6), BackColor = ButtonBackColor, ForeColor = Color.White, AutoSize = false, Font = new Font(Strings.FontName(), 11), TextAlign = ContentAlignment.MiddleCenter, Text = Labels.Translate(Strings.FavoritesEditImage()) };
                SelectImageButton.MouseEnter += ButtonOnMouseEnter;
                SelectImageButton.MouseLeave += ButtonOnMouseLeave;
                SelectImageButton.MouseClick += ManualStationImageBoxMouseClick;
                PerColPanel.Controls.Add(SelectImageButton);

                // All three captions and text boxes share one size of 425 by 20.
                Size textboxSize = new Size(425, 20);
                Font textboxFont = new Font(Strings.FontName(), 10, FontStyle.Bold);
                InputCaption = new Label[3];
                InputBox = new TextBox[3];
                string[] captions = { Labels.Translate(Strings.FavoritesEditName()), Labels.Translate(Strings.FavoritesEditStation()), Labels.Translate(Strings.FavoritesEditWebsite()) };
                for (int i = 0; i < 3; i++)
                {
                    // The form column starts at x = 175 + 25 = 200. Captions sit at y 35, 86 and
                    // 137, with each text box 1 pixel below its caption.
                    InputCaption[i] = new Label { Size = textboxSize, Location = new Point(ManualStationImageBox.Right + ManualStationImageBox.Left, 35 + i * 51), ForeColor = Color.White, TextAlign = ContentAlignment.BottomLeft, Font = textboxFont, Text = captions[i] };
                    InputBox[i] = new TextBox { BackColor = Color.FromArgb(30, 30, 30), ForeColor = Color.White, Size = textboxSize, Location = new Point(InputCaption[i].Left, InputCaption[i].Bottom + 1), Font = textboxFont };
                }
                PerColPanel.Controls.AddRange(InputBox);
                PerColPanel.Controls.AddRange(InputCaption);

                // Adding shows only a full-width Save button. Editing shows a 160-wide Delete
                // button and an Update button that fills the rest: 425 - 12 - 160 = 253 pixels.
                if (EditingStation == null)
                {
                    SaveButton = new Label { Size = new Size(InputBox[2].Width, 27), Location = new Point(InputBox[2].Left, InputBox[2].Bottom + 20), BackColor = ButtonBackColor, ForeColor = Color.White, AutoSize = false, Font = new Font(Strings.FontName(), 11), TextAlign = ContentAlignment.MiddleCenter, Text = Labels.Translate(Strings.FavoritesEditSave()) };
                    SaveButton.MouseEnter += ButtonOnMouseEnter;
                    SaveButton.MouseLeave += ButtonOnMouseLeave;
                    SaveButton.MouseClick += SaveButtonMouseClick;
                    PerColPanel.Controls.Add(SaveButton);

                    InputBox[0].Text = InputBox[1].Text = InputBox[2].Text = "";
                }
                else
                {
                    // The box shows the station's own image, which ManualStationImageBoxMouseClick
                    // takes care not to dispose.
                    ManualStationImageBox.Image = EditingStation.Image;
                    DeleteButton = new Label { Size = new Size(160, 27), Location = new Point(InputBox[2].Left, InputBox[2].Bottom + 20), BackColor = ButtonBackColor, ForeColor = Color.White, AutoSize = false, Font = new Font(Strings.FontName(), 11), TextAlign = ContentAlignment.MiddleCenter, Text = Labels.Translate(Strings.FavoritesEditDelete()) };
                    DeleteButton.MouseEnter += ButtonOnMouseEnter;
                    DeleteButton.MouseLeave += ButtonOnMouseLeave;
                    DeleteButton.MouseClick += DeleteButtonMouseClick;
                    PerColPanel.Controls.Add(DeleteButton);
                    SaveButton = new Label { Size = new Size(InputBox[2].Width - 12 - DeleteButton.Width, DeleteButton.Height), Location = new Point(DeleteButton.Right + 12, InputBox[2].Bottom + 20), BackColor = ButtonBackColor, ForeColor = DeleteButton.ForeColor, AutoSize = false, Font = DeleteButton.Font, TextAlign = ContentAlignment.MiddleCenter, Text = Labels.Translate(Strings.FavoritesEditUpdate()) };
                    SaveButton.MouseEnter += ButtonOnMouseEnter;
                    SaveButton.MouseLeave += ButtonOnMouseLeave;
                    SaveButton.MouseClick += SaveButtonMouseClick;
                    PerColPanel.Controls.Add(SaveButton);

                    InputBox[0].Text = EditingStation.Name;
                    InputBox[1].Text = EditingStation.GetStream();
                    InputBox[2].Text = EditingStation.Website;
                }
                PerColPanel.Visible = true;
                InputBox[0].Focus();
            }
            else
            {
                // The form is hidden before its controls are removed, so the half-removed form is
                // never shown.
                PerColPanel.Visible = false;

                PerColPanel.Controls.Remove(ManualStationImageBox);
                ManualStationImageBox.Dispose();
                ManualStationImageBox = null;
                PerColPanel.Controls.Remove(SaveButton);
                SaveButton.Dispose();
                SaveButton = null;
                PerColPanel.Controls.Remove(SelectImageButton);
                SelectImageButton.Dispose();
                SelectImageButton = null;
                // DeleteButton exists only if the form was opened for editing.
                if (DeleteButton != null)
                {
                    PerColPanel.Controls.Remove(DeleteButton);
                    DeleteButton.Dispose();
                    DeleteButton = null;
                }
                for (int i = 0; i < 3; i++)
                {
                    PerColPanel.Controls.Remove(InputCaption[i]);
                    InputCaption[i].Dispose();
                    InputCaption[i] = null;
                    PerColPanel.Controls.Remove(InputBox[i]);
                    InputBox[i].Dispose();
                    InputBox[i] = null;
                }
                InputCaption = null;
                InputBox = null;

                FavPanel.Visible = true;
                // Focus returns to the search box once the list is visible again.
                SearchBox.Focus();
            }
            UpdateFavoritesHeaderImage();
        }

        /// <summary>
        /// Parsed form of one exported station object. The guid is nullable because a station
        /// object may have no GUID field.
        /// </summary>
        private class SavedStation
        {
            public Guid? guid;
            public string name;
            public string website;
            public System.Drawing.Bitmap image;
            public List<StreamInfo> streams = new List<StreamInfo>(3);
        }

        private class SavedFavorites
        {
            public List<SavedStation> userStations = new List<SavedStation>(100);
            /// <summary>
            /// Holds boxed ints for catalog ids and Guids for custom stations; the import checks
            /// each item's runtime type.
            /// </summary>
            public List<object> favorites = new List<object>(100);
        }

        private enum MouseOnFavoritesHeaderStatus
        {
            Out = 0,
            OverAddNewStation = 1,
            OverExport = 2,
            OverImport = 3,
        }

        /// <summary>
        /// Reads the Stations array. Unknown properties are skipped at every level, and the level
        /// argument is not used here. A station is kept only if it has a non-empty name and a first
        /// stream with a non-empty URL.
        /// </summary>
        static void ParseStations(JsonReader parser, List<SavedStation> arr, int level)
        {
            parser.BeginArray();
            while (parser.ReadItemBeginsHere())
            {
                var station = new SavedStation();

                parser.BeginObject();

                while (parser.ReadItemBeginsHere())
                {
                    switch (parser.PropertyName())
                    {
                        case "GUID":
                            // new Guid throws on a malformed string, which ends the whole parse.
                            station.guid = new Guid(parser.ReadString());
                            break;

                        case "Name":
                            station.name = parser.ReadString();
                            break;

                        case "Website":
                            station.website = parser.ReadString();
                            break;

                        case "Streams":
                            parser.BeginArray();
                            while (parser.ReadItemBeginsHere())
                            {
                                var stream = new StreamInfo();
                                parser.BeginObject();
                                while (parser.ReadItemBeginsHere())
                                {
                                    switch (parser.PropertyName())
                                    {
                                        case "Stream":
                                            stream.Stream = parser.ReadString();
                                            break;

                                        case "Bitrate":
                                            // Bitrate and Format are read as ints and narrowed to
                                            // short.
                                            stream.Bitrate = (short) parser.ReadInt();
                                            break;

                                        case "Format":
                                            stream.Format = (short) parser.ReadInt();
                                            break;

                                        default:
                                            parser.SkipValue();
                                            break;
                                    }
                                }
                                parser.EndObject();
                                station.streams.Add(stream);
                            }
                            parser.EndArray();
                            break;

                        case "Image64":
                            parser.BeginArray();
                            while (parser.ReadItemBeginsHere())
                            {
                                parser.BeginObject();
                                while (parser.ReadItemBeginsHere())
                                {
                                    switch (parser.PropertyName())
                                    {
                                        case "data":
                                            // Only the first decodable image is kept, and decode
                                            // errors are ignored; each value is read all the same,
                                            // so that the next one parses.
                                            string data = parser.ReadString();
                                            if (station.image == null)
                                            {
                                                try
                                                {
                                                    // A copy, since a bitmap needs its stream for
                                                    // as long as it lives.
                                                    using (var memStream = new MemoryStream(Convert.FromBase64String(data)))
                                                    using (var img = System.Drawing.Image.FromStream(memStream))
                                                    {
                                                        station.image = new System.Drawing.Bitmap(img);
                                                    }
                                                }
                                                catch { /* swallow */ }
                                            }
                                            break;

                                        default:
                                            parser.SkipValue();
                                            break;
                                    }
                                }
                                parser.EndObject();

                            }
                            parser.EndArray();
                            break;

                        default:
                            parser.SkipValue();
                            break;
                    }
                }

                parser.EndObject();

                // This check lets the import read streams[0].Stream without checking it again.
                if (!Labels.IsEmpty(station.name) && station.streams.Count > 0 && !Labels.IsEmpty(station.streams[0].Stream))
                {
                    arr.Add(station);
                }
            }
            parser.EndArray();
        }

        /// <summary>
        /// Reads a Favorites array into one flat list: numbers become ints and strings become
        /// Guids. Objects are groups whose nested "Favorites" array is read recursively into the
        /// same list, so [1, {"Name":"x","Favorites":[2,"g"]}] yields 1, 2 and g. A group's Name is
        /// read and discarded.
        /// </summary>
        static void ParseFavorites(JsonReader parser, List<object> arr, int level)
        {
            parser.BeginArray();
            while (parser.ReadItemBeginsHere())
            {
                switch (parser.PeekToken())
                {
                    case JsonToken.NUMBER:
                        arr.Add(parser.ReadInt());
                        break;

                    case JsonToken.STRING:
                        // A string that is not a GUID throws, which ends the parse.
                        arr.Add(new Guid(parser.ReadString()));
                        break;

                    default:
                        if (level >= 20)
                        {
                            // level might go out of control for invalid json (missing brackets etc)
                            parser.SkipValue();
                        }
                        else
                        {
                            parser.BeginObject();
                            while (parser.ReadItemBeginsHere())
                            {
                                switch (parser.PropertyName())
                                {
                                    case "Name":
                                        parser.ReadString();
                                        break;

                                    case "Favorites":
                                        ParseFavorites(parser, arr, level+1);
                                        break;

                                    default:
                                        parser.SkipValue();
                                        break;
                                }
                            }
                            parser.EndObject();
                        }
                        break;
                }

            }
            parser.EndArray();
        }

        /// <summary>
        /// Reads the root object. "Stations" and "Favorites" may appear in any order, any other
        /// property is skipped, and a missing one leaves its list empty.
        /// </summary>
        static SavedFavorites ParseAnything(JsonReader parser)
        {
            var root = new SavedFavorites();

            parser.BeginObject();

            while (parser.ReadItemBeginsHere())
            {
                switch (parser.PropertyName())
                {
                    case "Stations":
                        ParseStations(parser, root.userStations, 0);
                        break;

                    case "Favorites":
                        ParseFavorites(parser, root.favorites, 0);
                        break;

                    default:
                        parser.SkipValue();
                        break;
                }
            }

            parser.EndObject();

            return root;
        }

        /// <summary>
        /// Returns the first custom station, with a negative id, whose name matches exactly. If
        /// none matches it returns a new default Station, never null.
        /// </summary>
        public Station FindCustomStation(string name)
        {
            foreach (Station sta in ActiveStations)
            {
                if (sta.Name == name && sta.Id < 0) return sta;
            }
            return new Station();
        }

        /// <summary>
        /// All three values must match exactly on a custom station; otherwise a new default Station
        /// is returned.
        /// </summary>
        public Station FindStation(string name, string stream, string website)
        {
            foreach (Station sta in ActiveStations)
            {
                if (sta.Name == name && sta.GetStream() == stream && sta.Website == website && sta.Id < 0) return sta;
            }
            return new Station();
        }

        /// <summary>
        /// Validation runs in this order: left button only, name and stream required, no forbidden
        /// characters in any of the three fields, and a name unique among favourites. After that
        /// the station is created or updated, the list is refreshed and saved, and the form closes.
        /// </summary>
        private void SaveButtonMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (Labels.IsEmpty(InputBox[0].Text) || Labels.IsEmpty(InputBox[1].Text))
            {
                MessageBox.Show(Labels.Translate(Strings.FavoriteManualNameStationError()), Strings.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            for (int i = 0; i < 3; i++)
            {
                var inputText = InputBox[i].Text;
                // The comma is among the rejected characters, and ReadFavorites splits Fav.rls
                // lines on commas.
                if (inputText.Contains('|') || 
                    inputText.Contains('[') ||
                    inputText.Contains(']') ||
                    inputText.Contains(',') ||
                    inputText.Contains('*') ||
                    inputText.Contains('+') ||
                    inputText.Contains('&') ||
                    inputText.Contains('%') ||
                    inputText.Contains('\'') ||
                    inputText.Contains('`') ||
                    inputText.Contains('!') ||
                    inputText.Contains('\\'))
                {
                    MessageBox.Show(Labels.Translate(Strings.FavoriteEditInvalidChar()) + "\n\n[|]'`!*+&%,\\", Strings.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            // Names are compared case-sensitively. The station being edited may keep its own name,
            // but any other favourite with that name blocks the save.
            foreach (Station sta in ActiveStations)
            {
                if (sta.Name == InputBox[0].Text)
                {
                    if (EditingStation == null || !ReferenceEquals(sta, EditingStation))
                    {
                        MessageBox.Show(Labels.Translate(Strings.FavoriteNameExists()), Strings.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }

            if (!InputBox[1].Text.Contains("://")) InputBox[1].Text = "http://" + InputBox[1].Text;
            if (!Labels.IsEmpty(InputBox[2].Text) && !InputBox[2].Text.Contains("://")) InputBox[2].Text = "http://" + InputBox[2].Text;

            if (EditingStation == null)
            {
                var mSta = new Station(GetFreeFavoriteId(), InputBox[0].Text, InputBox[1].Text, InputBox[2].Text);
                ActiveStations.Add(mSta);

                // A copy of the picked image is stored on the station, so the station does not
                // share the picture box's bitmap.
                if (ManualStationImageBox.Image != null)
                {
                    try
                    {
                        mSta.SaveCustomImage(ManualStationImageBox.Image);                        
                        mSta.Image = new Bitmap(ManualStationImageBox.Image);
                    }
                    catch { }
                }
            }
            else
            {
                // DeleteCustomImage runs before the name is replaced, so it acts on the station
                // under its old name.
                if (EditingStation.Name != InputBox[0].Text)
                {
                    EditingStation.DeleteCustomImage();
                }
                EditingStation.Name = InputBox[0].Text;
                EditingStation.SetStream(InputBox[1].Text);
                EditingStation.Website = InputBox[2].Text;

                // If the edited station is the one playing, it is passed to PlayStation again with
                // its updated values.
                if (ReferenceEquals(EditingStation, MainForm.ActiveStation))
                {
                    MainForm.PlayStation(EditingStation);
                }

                if (ManualStationImageBox.Image != null)
                {
                    try
                    {
                        EditingStation.SaveCustomImage(ManualStationImageBox.Image);
                        EditingStation.Image = new Bitmap(ManualStationImageBox.Image);
                    }
                    catch { }
                }
            }
            // The form is closed last, after the refresh and save, which also redraws the header.
            SetStations(ActiveStations);
            SaveFavorites(ActiveStations);
            FavoritesVisibility();
        }

        /// <summary>
        /// Runs only for a left click while editing. After the user confirms, it deletes the custom
        /// image, removes the station, refreshes, saves and closes the form.
        /// </summary>
        private void DeleteButtonMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || EditingStation == null) return;
            if (DialogResult.Yes == MessageBox.Show(Labels.Translate(Strings.FavoriteDelete()), Strings.AppName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                EditingStation.DeleteCustomImage();
                ActiveStations.Remove(EditingStation);
                SetStations(ActiveStations);
                SaveFavorites(ActiveStations);
                FavoritesVisibility();
            }
        }

        /// <summary>
        /// Loads a picked image file into the picture box. A file that cannot be loaded is ignored
        /// and the previous image stays.
        /// </summary>
        private void ManualStationImageBoxMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = Labels.Translate(Strings.SelectImageDialogTitle());
                openFileDialog.Filter = Strings.ImageFilter();
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The file is copied so it is not kept locked; the previous pick is disposed,
                        // but not the edited station's own image, which the box shows first.
                        Image previous = ManualStationImageBox.Image;
                        using (Image loaded = Image.FromFile(openFileDialog.FileName))
                            ManualStationImageBox.Image = new Bitmap(loaded);
                        if (EditingStation == null || !ReferenceEquals(previous, EditingStation.Image))
                            previous?.Dispose();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Shared by all form buttons: the hover colour on enter, restored on leave.
        /// </summary>
        private void ButtonOnMouseEnter(object sender, EventArgs e)
        {
            ((Label) sender).BackColor = this.ButtonOverBackColor;
        }

        private void ButtonOnMouseLeave(object sender, EventArgs e)
        {
            ((Label) sender).BackColor = this.ButtonBackColor;
        }

        /// <summary>
        /// Every favourite whose name equals the clicked item's text is passed to PlayStation, in
        /// list order.
        /// </summary>
        private void OnTrayFavoriteClick(object sender, EventArgs e)
        {
            foreach (Station sta in ActiveStations)
            {
                if (sta.Name == ((ToolStripItem)sender).Text)
                {
                    MainForm.PlayStation(sta);
                }
            }
        }
        #endregion
    }
}
