/*
 * Shows a list of radio stations as a scrollable grid of boxes inside a WinForms panel, in one of
 * four layouts, and lets subclasses supply the toolbar and selector drawing. BuildBoxes lays out
 * PictureBox controls and a custom scroll bar, and SetStations or the sort methods fill and order
 * ActiveStations. DrawBox then paints each box from the station at FirstStationIndex plus the box
 * index. The mouse handlers share MouseOverIndex, MStatus and RightClick: a right click switches a
 * box into a mode with favorite and website buttons, and a left click plays or acts. The scroll
 * bar maps FirstStationIndex to a thumb position and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Favorites;
using BrivoNor;
using BrivoNor.Model;

namespace App.Menu
{
    public abstract class StationBoxListBase
    {
        /// <summary>
        /// Kept as a separate list while search results are shown: SetStations reads its sort,
        /// RestoreSub swaps it back in, and GetSortCode reports it during search.
        /// </summary>
        protected StationList SubStations;
        protected MainWindow MainForm;
        protected Panel WorkingPanel;
        /// <summary>
        /// Index into ActiveStations of the station shown in box 0; it is kept at the start of a
        /// line (a multiple of BoxesPerLine) by BuildBoxes and ScrollBoxes, and dragging the thumb
        /// sets it to one too.
        /// </summary>
        protected int FirstStationIndex;
        /// <summary>
        /// Visible rows and boxes per row, set by BuildBoxes for the chosen layout; Box.Length
        /// equals their product.
        /// </summary>
        protected int NumOfLines;
        /// <summary>
        /// Highest allowed first visible line, from UpdateLastLine; 0 when everything fits.
        /// </summary>
        protected int LastLine;
        protected int BoxesPerLine;
        protected int SortSelectorOver;
        /// <summary>
        /// True while ActiveStations holds unsorted search results rather than the list in
        /// SubStations.
        /// </summary>
        protected bool SearchMode;

        /// <summary>
        /// The numeric values 0 to 3 are what BuildBoxes receives as an int, so their order
        /// matters.
        /// </summary>
        public enum DisplayType
        {
            BigBoxes,
            Boxes,
            Tiles,
            Lines
        }
        private DisplayType displayType;
        public DisplayType GetDisplayType()
        {
            return displayType;
        }
        private void SetDisplayType(DisplayType type)
        {
            displayType = type;
        }
        /// <summary>
        /// GetSortCode and ApplySortCode store these as their zero-based position plus one, so
        /// reordering members changes the meaning of saved codes.
        /// </summary>
        protected enum SortType
        {
            Name,
            Recent,
            Freq,
            Rank,
            Rating,
            User
        }

        /// <summary>
        /// Chooses how SetStations treats the incoming list: replace, add to, show as search
        /// results, or bring back SubStations.
        /// </summary>
        protected enum SetActiveType
        {
            New,
            Append,
            Search,
            RestoreSub
        }

        /// <summary>
        /// BuildToolbar is abstract and runs from this base constructor, before any derived
        /// constructor body. Box is set to an empty array first so that BuildBoxes finds no old
        /// controls to remove, and ActiveStations is still the empty list from its field
        /// initializer, so the first drawing shows only black empty slots.
        /// </summary>
        public StationBoxListBase(Panel panel, int displayType, int boxesTop)
        {
            this.MainForm = MainWindow.GetInstance();
            this.WorkingPanel = panel;
            this.FirstStationIndex = 0;
            this.RightClick = false;
            this.Box = new PictureBox[0];
            this.BoxesTop = boxesTop;
            this.BuildToolbar();
            this.BuildBoxes(displayType);
        }

        /// <summary>
        /// Repaints only the visible boxes whose station is, by reference, one of the two given
        /// stations, instead of redrawing the whole grid; a null argument matches nothing unless a
        /// list entry is null.
        /// </summary>
        public void RefreshStations(Station first, Station second)
        {
            for (int index = 0; index < this.Box.Length; index++)
            {
                if (this.ActiveStations.Count > index + this.FirstStationIndex && (
                    object.ReferenceEquals(this.ActiveStations[index + this.FirstStationIndex], first) ||
                    object.ReferenceEquals(this.ActiveStations[index + this.FirstStationIndex], second))) {
                    this.DrawBox(index);
                }
            }
        }
        protected abstract void BuildToolbar();
        /// <summary>
        /// Public entry point that always replaces the list, keeping the current sort.
        /// </summary>
        public void SetStations(List<Station> stations)
        {
            this.SetStations(stations, SetActiveType.New);
        }
        /// <summary>
        /// For New and Append the sort type and direction are read before the list changes, taken
        /// from SubStations when search results are showing, then reapplied: a fresh SortBy sorts
        /// ascending and a second toggling SortBy reverses it. Example: the saved sort is Rating
        /// descending; the new list is sorted by Rating, then reversed. Search mode keeps the
        /// incoming order. Every branch ends by returning to the top of the list and redrawing.
        /// </summary>
        protected void SetStations(List<Station> stations, SetActiveType setType = SetActiveType.New)
        {
            if (setType == SetActiveType.RestoreSub)
            {
                this.ActiveStations = this.SubStations;
                this.SearchMode = false;
            }
            else if (setType == SetActiveType.New)
            {
                SortType sortType = this.ActiveStations.CurrentSort();
                bool ascending = this.ActiveStations.Ascending;
                if (this.SearchMode)
                {
                    sortType = this.SubStations.CurrentSort();
                    ascending = this.SubStations.Ascending;
                }
                // The constructor with true first sorts by Recent; the following calls then
                // replace that with the saved sort.
                this.ActiveStations = new StationList(stations, true);
                this.ActiveStations.SortBy(sortType, false);
                // After the sort above, the current sort equals sortType, so this call toggles and
                // reverses the list rather than sorting again.
                if (!ascending)
                {
                    this.ActiveStations.SortBy(sortType, true);
                }
                this.SearchMode = false;
            }
            else if (setType == SetActiveType.Append)
            {
                SortType sortType = this.ActiveStations.CurrentSort();
                bool ascending = this.ActiveStations.Ascending;
                if (this.SearchMode)
                {
                    sortType = this.SubStations.CurrentSort();
                    ascending = this.SubStations.Ascending;
                }
                this.ActiveStations.AddRange(stations);
                this.ActiveStations.SortBy(sortType, false);
                if (!ascending)
                {
                    this.ActiveStations.SortBy(sortType, true);
                }
                this.SearchMode = false;
            }
            else
            {
                // Search results keep their given order: the list is marked as sorted by User,
                // which SortBy leaves unsorted.
                this.ActiveStations = new StationList(stations, false);
                this.SearchMode = true;
            }
            // Scrolling back to the top before ScrollBoxes(0) keeps the thumb position and the
            // visible boxes within the new list's range.
            this.FirstStationIndex = 0;
            this.UpdateLastLine();
            this.ScrollBoxes(0);
            this.RedrawAllBoxes();
            this.DrawSearchButton();
            this.DrawSortSelector();
        }
        /// <summary>
        /// Works out the last line that may be shown first. Example: 30 stations, 8 per line and 3
        /// lines give 29 / 8 = 3, then 3 - 3 + 1 = 1. For an empty list, -1 / 8 truncates to 0 and
        /// gives a negative value, which is clamped to 0.
        /// </summary>
        private void UpdateLastLine()
        {
            int lastLine = (this.ActiveStations.Count - 1) / this.BoxesPerLine - this.NumOfLines + 1;
            this.LastLine = ((lastLine > 0) ? lastLine : 0);
        }
        /// <summary>
        /// Sorts by Recent again while keeping the direction, so changed play times take effect; it
        /// acts only when the relevant list is already sorted by Recent. SortBy with false resets
        /// Ascending to true, so a descending list is toggled back afterwards. In search mode only
        /// SubStations is re-sorted and nothing is redrawn; if SubStations is not sorted by Recent,
        /// the ActiveStations branch is checked instead.
        /// </summary>
        public void ReverseRecentSort()
        {
            if (this.SearchMode && this.SubStations.CurrentSort() == SortType.Recent)
            {
                bool ascending = this.SubStations.Ascending;
                this.SubStations.SortBy(SortType.Recent, false);
                if (ascending != this.SubStations.Ascending)
                {
                    this.SubStations.SortBy(SortType.Recent, true);
                }
            }
            else if (this.ActiveStations.CurrentSort() == SortType.Recent)
            {
                bool ascending = this.ActiveStations.Ascending;
                this.ActiveStations.SortBy(SortType.Recent, false);
                if (ascending != this.ActiveStations.Ascending)
                {
                    this.ActiveStations.SortBy(SortType.Recent, true);
                }
                this.RedrawAllBoxes();
                // The hover handler is run again so the overlay is given whichever station now
                // sits at the hovered box index after the reorder.
                this.Box_MouseHover(null, null);
            }
        }
        /// <summary>
        /// Encodes the sort as its enum position plus one, negated for descending, so 0 never
        /// occurs. Example: Rank is position 3, so descending gives -4. During search the code
        /// describes SubStations, the list that was searched.
        /// </summary>
        public int GetSortCode()
        {
            StationList stations = this.SearchMode ? this.SubStations : this.ActiveStations;
            int code = (int)stations.CurrentSort() + 1;
            return stations.Ascending ? code : -code;
        }
        /// <summary>
        /// Reverses GetSortCode on ActiveStations. A string that does not parse leaves value at 0,
        /// which returns without redrawing. Example: "-2" selects Recent, sorts ascending, then
        /// toggles to descending. A number outside the enum range reaches SortBy's default case,
        /// which records that sort type without reordering.
        /// </summary>
        public void ApplySortCode(string code)
        {
            int value;
            int.TryParse(code, out value);
            if (value > 0)
            {
                this.ActiveStations.SortBy((SortType)(value - 1), false);
            }
            else if (value < 0)
            {
                SortType sortType = (SortType)(-value - 1);
                this.ActiveStations.SortBy(sortType, false);
                this.ActiveStations.SortBy(sortType, true);
            }
            else
            {
                return;
            }
            this.DrawSortSelector();
            this.RedrawAllBoxes();
        }
        /// <summary>
        /// Rebuilds the box controls for a layout. Old boxes are removed from the panel first, and
        /// any value outside 0 to 3 falls back to BigBoxes. Each case sets the grid size, places
        /// the boxes, and sets FavoriteBox and WebsiteBox in box-local coordinates, because
        /// Box_MouseMove tests them against the mouse position within a box.
        /// </summary>
        protected void BuildBoxes(int type)
        {
            foreach (PictureBox box in this.Box)
            {
                this.WorkingPanel.Controls.Remove(box);
            }
            if (type < 0 || type > 3)
            {
                type = 0;
            }
            DisplayType layout = (DisplayType)type;
            switch (layout)
            {
                case DisplayType.BigBoxes:
                    {
                        // Six by two boxes with 1 pixel gaps. Example: index 7 is column 1, row 1,
                        // so left = 2 + 1 + 105 = 108 and top = BoxesTop + 1 + 119.
                        Size size = new Size(104, 118);
                        int gap = 1;
                        this.NumOfLines = 2;
                        this.BoxesPerLine = 6;
                        this.Box = new PictureBox[this.NumOfLines * this.BoxesPerLine];
                        for (int index = 0; index < this.Box.Length; index++)
                        {
                            int left = 2 + gap + index % this.BoxesPerLine * (gap + size.Width);
                            int top = this.BoxesTop + gap + index / this.BoxesPerLine * (size.Height + gap);
                            this.Box[index] = this.CreateBox(size, new Point(left, top));
                        }
                        int boxWidth = this.Box[0].Width;
                        // The two buttons split the square image area (width minus 4 pixels on
                        // each side) into left and right halves, each 50 by 100 pixels for a 104
                        // pixel box.
                        this.FavoriteBox = new Rectangle(2, 2, boxWidth / 2 - 2, boxWidth - 4);
                        this.WebsiteBox = new Rectangle(boxWidth / 2, 2, boxWidth / 2 - 2, boxWidth - 4);
                        break;
                    }
                case DisplayType.Boxes:
                    {
                        // Eight by three boxes of 79 pixels with no gaps.
                        Size size = new Size(79, 79);
                        this.NumOfLines = 3;
                        this.BoxesPerLine = 8;
                        this.Box = new PictureBox[this.NumOfLines * this.BoxesPerLine];
                        for (int index = 0; index < this.Box.Length; index++)
                        {
                            int left = 1 + index % this.BoxesPerLine * size.Width;
                            int top = this.BoxesTop + 2 + index / this.BoxesPerLine * size.Height;
                            this.Box[index] = this.CreateBox(size, new Point(left, top));
                        }
                        // Two 39 pixel squares side by side along the bottom edge: half = 79 / 2 =
                        // 39 and bottom = 79 - 39 = 40.
                        int half = this.Box[0].Width / 2;
                        int bottom = this.Box[0].Height - half;
                        this.FavoriteBox = new Rectangle(0, bottom, half, half);
                        this.WebsiteBox = new Rectangle(1 + half, bottom, half, half);
                        break;
                    }
                case DisplayType.Tiles:
                    {
                        // Four by seven tiles with 1 pixel gaps; buttons sit at the right end of
                        // each tile.
                        Size size = new Size(157, 33);
                        int gap = 1;
                        this.NumOfLines = 7;
                        this.BoxesPerLine = 4;
                        this.Box = new PictureBox[this.NumOfLines * this.BoxesPerLine];
                        for (int index = 0; index < this.Box.Length; index++)
                        {
                            int left = 2 + index % this.BoxesPerLine * (size.Width + gap);
                            int top = this.BoxesTop + 1 + gap + index / this.BoxesPerLine * (size.Height + gap);
                            this.Box[index] = this.CreateBox(size, new Point(left, top));
                        }
                        this.SetCornerButtons();
                        break;
                    }
                case DisplayType.Lines:
                    {
                        // Seven single full-width rows, 2 pixels apart.
                        Size size = new Size(631, 32);
                        int gap = 2;
                        this.NumOfLines = 7;
                        this.BoxesPerLine = 1;
                        this.Box = new PictureBox[this.NumOfLines * this.BoxesPerLine];
                        for (int index = 0; index < this.Box.Length; index++)
                        {
                            this.Box[index] = this.CreateBox(size, new Point(2, this.BoxesTop + 2 + index * (size.Height + gap)));
                        }
                        this.SetCornerButtons();
                        break;
                    }
            }
            // The number of lines changes with the layout, so LastLine is recomputed.
            // FirstStationIndex is then rounded down to the start of a line in the new width and
            // stepped back a line at a time until it is within range. Example: index 10 with 8 per
            // line becomes 8, and becomes 0 if LastLine is 0.
            this.UpdateLastLine();
            this.FirstStationIndex -= this.FirstStationIndex % this.BoxesPerLine;
            while (this.FirstStationIndex > this.LastLine * this.BoxesPerLine)
            {
                this.FirstStationIndex -= this.BoxesPerLine;
            }
            // The type must be stored before CreateScrollBar and RedrawAllBoxes, because DrawBox
            // chooses its painting by GetDisplayType.
            this.SetDisplayType(layout);
            this.CreateScrollBar();
            this.RedrawAllBoxes();
            this.DrawDisplaySelector();
            this.WorkingPanel.Controls.AddRange(this.Box);
        }
        /// <summary>
        /// Every box shares the same handlers; the handlers find out which box raised the event
        /// through GetBoxIndex.
        /// </summary>
        private PictureBox CreateBox(Size size, Point location)
        {
            PictureBox box = new PictureBox();
            box.Size = size;
            box.Location = location;
            box.MouseClick += this.Box_MouseClick;
            box.MouseMove += this.Box_MouseMove;
            box.MouseLeave += this.Box_MouseLeave;
            box.MouseHover += this.Box_MouseHover;
            return box;
        }
        /// <summary>
        /// Places two squares as tall as the box at its right end. Example: a 157 by 33 tile gets
        /// Favorite at x 91 and Website at x 124; a 631 by 32 line gets them at 567 and 599.
        /// </summary>
        private void SetCornerButtons()
        {
            int boxWidth = this.Box[0].Width;
            int boxHeight = this.Box[0].Height;
            this.FavoriteBox = new Rectangle(boxWidth - boxHeight * 2, 0, boxHeight, boxHeight);
            this.WebsiteBox = new Rectangle(boxWidth - boxHeight, 0, boxHeight, boxHeight);
        }
        /// <summary>
        /// Starts as an empty list so the constructor can lay out and draw boxes before any
        /// stations are set.
        /// </summary>
        protected StationList ActiveStations = new StationList();
        /// <summary>
        /// Static, so DrawBox calls from every instance of any subclass are serialized against one
        /// another.
        /// </summary>
        private static readonly object LockObject = new object();
        /// <summary>
        /// A station list that remembers which sort was last applied and in which direction, so
        /// toggling the same sort only reverses it.
        /// </summary>
        protected class StationList : List<Station>
        {
            public SortType CurrentSort()
            {
                return currentSort;
            }
            private void SetCurrentSort(SortType sortType)
            {
                currentSort = sortType;
            }
            private SortType currentSort;
            /// <summary>
            /// True after any fresh sort, so it means the comparator's own order; for Recent and
            /// Rating that is newest or highest first.
            /// </summary>
            public bool Ascending;
            public StationList()
            {
                this.Ascending = true;
            }
            /// <summary>
            /// The current sort is set to User before SortBy(Recent, true), so the toggle test
            /// fails and a real Recent sort runs instead of a reverse.
            /// </summary>
            public StationList(List<Station> stations, bool sortByRecent) : base(stations)
            {
                this.Ascending = true;
                if (sortByRecent)
                {
                    this.SetCurrentSort(SortType.User);
                    this.SortBy(SortType.Recent, true);
                    return;
                }
                this.SetCurrentSort(SortType.User);
            }
            /// <summary>
            /// When the same sort is asked for with toggle set, the list is reversed in place and
            /// the direction flipped. Otherwise it records the new sort, resets to ascending and
            /// sorts. List.Sort is not stable, so items that compare equal can change places. User
            /// and any unknown value only record the sort and keep the order.
            /// </summary>
            public void SortBy(SortType sortType, bool toggle = true)
            {
                if (this.CurrentSort() == sortType && toggle)
                {
                    this.Ascending = !this.Ascending;
                    this.Reverse();
                    return;
                }
                this.SetCurrentSort(sortType);
                this.Ascending = true;
                switch (sortType)
                {
                    case SortType.Name:
                        base.Sort((Station x, Station y) => string.Compare(x.Name, y.Name));
                        return;
                    // Newest LastPlayed first; equal times fall back to name in ascending order,
                    // since negating Compare(y, x) gives the order of Compare(x, y).
                    case SortType.Recent:
                        base.Sort(delegate (Station x, Station y)
                        {
                            if (DateTime.Compare(y.LastPlayed, x.LastPlayed) == 0)
                            {
                                return string.Compare(y.Name, x.Name) * -1;
                            }
                            return DateTime.Compare(y.LastPlayed, x.LastPlayed);
                        });
                        return;
                    case SortType.Freq:
                        // The difference is scaled by 100 and truncated, so frequencies closer
                        // than 0.01 compare as equal; for example 0.005 times 100 is 0.5, which
                        // becomes 0.
                        base.Sort((Station x, Station y) => (int)((x.Frequency - y.Frequency) * 100f));
                        return;
                    case SortType.Rank:
                        // The difference is truncated to an int, so ranks closer than 1 compare as
                        // equal.
                        base.Sort((Station x, Station y) => (int)(x.Rank - y.Rank));
                        return;
                    case SortType.Rating:
                        // y minus x sorts highest rating first, with ratings closer than 0.01
                        // treated as equal.
                        base.Sort((Station x, Station y) => (int)((y.Rating - x.Rating) * 100.0));
                        return;
                    default:
                        return;
                }
            }
            /// <summary>
            /// Writes a comma-terminated list: positive ids as the id alone, negative ids as id,
            /// name, stream and website joined by tildes. Stations with id 0 are left out.
            /// </summary>
            public override string ToString()
            {
                StringBuilder stringBuilder = new StringBuilder();
                foreach (Station current in this)
                {
                    if (current.Id > 0)
                    {
                        stringBuilder.Append(current.Id).Append(',');
                    }
                    else if (current.Id < 0)
                    {
                        stringBuilder.Append(current.Id).Append('~').Append(current.Name).Append('~').Append(current.GetStream()).Append('~').Append(current.Website).Append(',');
                    }
                }
                return stringBuilder.ToString();
            }
        }
        /// <summary>
        /// Subclasses can override this to show a different icon on the favorite button; the base
        /// shows the add-favorite icon.
        /// </summary>
        protected virtual Image GetFavoriteBoxImage(Station station)
        {
            return Icons.AddFavoriteIcon();
        }
        private PictureBox[] Box;
        private object PaintLockObject = new object();
        /// <summary>
        /// Pointer state for the hovered box: Out, Over, or over one of the two buttons.
        /// </summary>
        private MouseStatus MStatus = MouseStatus.Out;
        /// <summary>
        /// Box index (not station index) under the pointer, or -1 when none.
        /// </summary>
        private int MouseOverIndex = -1;
        /// <summary>
        /// Static background bitmaps for Tiles and Lines, each built once from the first box bitmap
        /// drawn in that layout and shared by all instances.
        /// </summary>
        private static Image PairImage;
        private static Image LineImage;
        /// <summary>
        /// Button areas in coordinates relative to a single box, set by BuildBoxes for the current
        /// layout.
        /// </summary>
        private Rectangle FavoriteBox;
        private Rectangle WebsiteBox;
        protected int BoxesTop;
        /// <summary>
        /// Set while the hovered box shows its favorite and website buttons; a left click then acts
        /// on a button instead of playing.
        /// </summary>
        private bool RightClick;
        /// <summary>
        /// Offset of the grab point below the thumb's top while dragging; 0 means no drag in
        /// progress.
        /// </summary>
        private int CatchedAt;
        private PictureBox Bar;
        private Size BarSize;
        /// <summary>
        /// Thumb rectangle in scroll bar coordinates.
        /// </summary>
        private Rectangle SB_Rec;
        /// <summary>
        /// Pointer state for the scroll bar, where OverFavorites stands for being over or dragging
        /// the thumb.
        /// </summary>
        private MouseStatus BarMStatus;
        public void RedrawAllBoxes()
        {
            for (int index = 0; index < this.Box.Length; index++)
            {
                this.DrawBox(index);
            }
        }
        /// <summary>
        /// Paints box index into a new bitmap from the station at FirstStationIndex plus index,
        /// then swaps it in and disposes the old image. Slots past the end of the list are filled
        /// black. Both the static lock and the instance lock are held for the whole paint.
        /// </summary>
        private void DrawBox(int index)
        {
            lock (LockObject)
            {
                if (index < this.Box.Length)
                {
                    int width = this.Box[index].Width;
                    int height = this.Box[index].Height;
                    Bitmap bitmap = new Bitmap(width, height);
                    lock (this.PaintLockObject)
                    {
                        using (Graphics graphics = Graphics.FromImage(bitmap))
                        {
                            if (this.FirstStationIndex + index >= this.ActiveStations.Count)
                            {
                                using (SolidBrush brush = new SolidBrush(Color.Black))
                                {
                                    graphics.FillRectangle(brush, 0, 0, width, height);
                                }
                            }
                            else
                            {
                                int alpha = 0;
                                Station station = this.ActiveStations[this.FirstStationIndex + index];
                                switch (this.GetDisplayType())
                                {
                                    case DisplayType.BigBoxes:
                                        {
                                            // The station image takes the top square of the tall
                                            // box; the strip below, from y = width to the bottom,
                                            // holds the name.
                                            Rectangle rectangle = new Rectangle(2, 2, width - 4, width - 4);
                                            graphics.FillRectangle(new SolidBrush(Color.FromArgb(70, 70, 70)), 0, 0, width, height);
                                            if (station == this.MainForm.ActiveStation)
                                            {
                                                graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Lime)), 0, 0, width, height);
                                            }
                                            if (this.MouseOverIndex == index && this.MStatus != MouseStatus.Out)
                                            {
                                                graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, 200, 200, 200)), 0, 0, width, height);
                                                graphics.DrawRectangle(new Pen(Color.AliceBlue), 0, 0, width - 1, height - 1);
                                            }
                                            // White is painted under the image so transparent
                                            // parts show on white rather than on the highlight
                                            // colours.
                                            graphics.FillRectangle(new SolidBrush(Color.White), rectangle);
                                            graphics.DrawImage(station.Image, rectangle);
                                            DrawingHelper.DrawCenteredText(station.Name, graphics, new Rectangle(0, width, width, height - width), Color.SeaShell, FontStyle.Regular, 9, 7);
                                            if (this.MouseOverIndex == index && this.RightClick)
                                            {
                                                using (SolidBrush normalBrush = new SolidBrush(Color.FromArgb(165, 0, 0, 0)))
                                                {
                                                    using (SolidBrush highlightBrush = new SolidBrush(Color.FromArgb(225, 150, 175, 150)))
                                                    {
                                                        graphics.FillRectangle((this.MStatus == MouseStatus.OverFavorites) ? highlightBrush : normalBrush, this.FavoriteBox);
                                                        graphics.FillRectangle((this.MStatus == MouseStatus.OverWebsite) ? highlightBrush : normalBrush, this.WebsiteBox);
                                                    }
                                                }
                                                // The icons are drawn as squares as wide as each
                                                // button and centered vertically; for the 50 by 100
                                                // buttons that is y = 2 + (100 - 50) / 2 = 27.
                                                graphics.DrawImage(this.GetFavoriteBoxImage(station), this.FavoriteBox.Left, this.FavoriteBox.Top + (this.FavoriteBox.Height - this.FavoriteBox.Width) / 2, this.FavoriteBox.Width, this.FavoriteBox.Width);
                                                graphics.DrawImage(Icons.WebsiteIcon(), this.WebsiteBox.Left, this.WebsiteBox.Top + (this.WebsiteBox.Height - this.WebsiteBox.Width) / 2, this.WebsiteBox.Width, this.WebsiteBox.Width);
                                            }
                                            break;
                                        }
                                    case DisplayType.Boxes:
                                        {
                                            if (station == this.MainForm.ActiveStation)
                                            {
                                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(75, 175, 45)))
                                                {
                                                    // Only the left square of the box is tinted; in this
                                                    // layout the box is square, so that is the whole
                                                    // box.
                                                    graphics.FillRectangle(brush, 0, 0, height, height);
                                                }
                                            }
                                            int padding = 2;
                                            using (SolidBrush brush = new SolidBrush(Color.White))
                                            {
                                                graphics.FillRectangle(brush, padding, padding, height - 2 * padding, height - 2 * padding);
                                            }
                                            graphics.DrawImage(station.Image, padding, padding, height - 2 * padding, height - 2 * padding);
                                            // The name appears only while hovering, on a dark
                                            // strip across the top of the box.
                                            if (this.MouseOverIndex == index && this.MStatus != MouseStatus.Out)
                                            {
                                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, 35, 35, 35)))
                                                {
                                                    graphics.FillRectangle(brush, 2, 2, width - 4, 15);
                                                }
                                                DrawingHelper.DrawCenteredText(station.Name, graphics, new Rectangle(2, 2, width - 4, 15), Color.SeaShell, FontStyle.Regular, 9, 7);
                                                if (this.RightClick)
                                                {
                                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, Color.Black)))
                                                    {
                                                        graphics.FillRectangle(brush, this.FavoriteBox);
                                                        graphics.FillRectangle(brush, this.WebsiteBox);
                                                    }
                                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, Color.White)))
                                                    {
                                                        if (this.MStatus == MouseStatus.OverFavorites)
                                                        {
                                                            graphics.FillRectangle(brush, this.FavoriteBox);
                                                        }
                                                        else if (this.MStatus == MouseStatus.OverWebsite)
                                                        {
                                                            graphics.FillRectangle(brush, this.WebsiteBox);
                                                        }
                                                    }
                                                    graphics.DrawImage(this.GetFavoriteBoxImage(station), this.FavoriteBox);
                                                    graphics.DrawImage(Icons.WebsiteIcon(), this.WebsiteBox);
                                                }
                                                using (SolidBrush brush = new SolidBrush(Color.SeaShell))
                                                {
                                                    using (Pen pen = new Pen(brush, 1f))
                                                    {
                                                        // Border drawn at the box's last pixel, 78 for a 79
                                                        // pixel box.
                                                        graphics.DrawRectangle(pen, 0, 0, 78, 78);
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                    case DisplayType.Tiles:
                                        {
                                            // Built on first use: a grey gradient whose alpha
                                            // rises by one per row from the bottom, a tint over
                                            // the whole tile, and a white square on the left
                                            // behind the station image.
                                            if (PairImage == null)
                                            {
                                                PairImage = new Bitmap(bitmap);
                                                using (Graphics gradientGraphics = Graphics.FromImage(PairImage))
                                                {
                                                    for (int row = 0; row <= bitmap.Height; row++)
                                                    {
                                                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha++, 120, 120, 120)))
                                                        {
                                                            gradientGraphics.FillRectangle(brush, 0, bitmap.Height - row - 1, bitmap.Width, 1);
                                                        }
                                                    }
                                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, Color.FromArgb(96, 128, 111, 140))))
                                                    {
                                                        gradientGraphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                                                    }
                                                    using (SolidBrush brush = new SolidBrush(Color.White))
                                                    {
                                                        gradientGraphics.FillRectangle(brush, 0, 0, height, height);
                                                    }
                                                }
                                            }
                                            graphics.DrawImage(PairImage, 0, 0);
                                            if (station == this.MainForm.ActiveStation)
                                            {
                                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(92, Color.LimeGreen)))
                                                {
                                                    // The tint starts after the image square; the width
                                                    // past the bitmap's edge is clipped.
                                                    graphics.FillRectangle(brush, height, 0, width, height);
                                                }
                                            }
                                            string genre = station.GetGenre();
                                            // With a genre the bottom 13 pixels hold it and the
                                            // name uses the rest of the height; without one the
                                            // name gets the whole height.
                                            if (!string.IsNullOrEmpty(genre))
                                            {
                                                DrawingHelper.DrawText(genre, graphics, new Rectangle(height + 1, height - 13, width - height, 9), Color.Gold, FontStyle.Regular, 8, 7);
                                            }
                                            DrawingHelper.DrawText(station.Name, graphics, new Rectangle(height + 1, 0, width - height - 2, string.IsNullOrEmpty(genre) ? height : (height - 13)), Color.White, FontStyle.Bold | FontStyle.Italic, 10, 7);
                                            graphics.DrawImage(station.Image, 0, 0, height, height);
                                            if (this.MouseOverIndex == index)
                                            {
                                                if (this.RightClick)
                                                {
                                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, Color.Black)))
                                                    {
                                                        // Darkens the text area in two halves behind the
                                                        // buttons; the extra pixel in the lower half covers
                                                        // the row lost when an odd height is halved.
                                                        graphics.FillRectangle(brush, height, 0, width - height, height / 2);
                                                        graphics.FillRectangle(brush, height, height / 2, width - height, height / 2 + 1);
                                                    }
                                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(50, Color.White)))
                                                    {
                                                        if (this.MStatus == MouseStatus.OverFavorites)
                                                        {
                                                            graphics.FillRectangle(brush, this.FavoriteBox);
                                                        }
                                                        else if (this.MStatus == MouseStatus.OverWebsite)
                                                        {
                                                            graphics.FillRectangle(brush, this.WebsiteBox);
                                                        }
                                                    }
                                                    graphics.DrawImage(Icons.WebsiteIcon(), this.WebsiteBox);
                                                    graphics.DrawImage(this.GetFavoriteBoxImage(station), this.FavoriteBox);
                                                }
                                                else if (this.MStatus == MouseStatus.Over)
                                                {
                                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(45, Color.White)))
                                                    {
                                                        graphics.FillRectangle(brush, height, 0, width, height);
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                    case DisplayType.Lines:
                                        // Same approach as the Tiles background, but alpha rises
                                        // by two per row for a stronger gradient.
                                        if (LineImage == null)
                                        {
                                            LineImage = new Bitmap(bitmap);
                                            using (Graphics gradientGraphics = Graphics.FromImage(LineImage))
                                            {
                                                for (int row = 0; row <= bitmap.Height; row++)
                                                {
                                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, 150, 150, 150)))
                                                    {
                                                        gradientGraphics.FillRectangle(brush, 0, bitmap.Height - row - 1, bitmap.Width, 1);
                                                    }
                                                    alpha += 2;
                                                }
                                                using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, Color.FromArgb(96, 105, 95, 100))))
                                                {
                                                    gradientGraphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                                                }
                                                using (SolidBrush brush = new SolidBrush(Color.White))
                                                {
                                                    gradientGraphics.FillRectangle(brush, 0, 0, height, height);
                                                }
                                            }
                                        }
                                        graphics.DrawImage(LineImage, 0, 0);
                                        // Stripes use the absolute station index, so each station
                                        // keeps its shade while the list scrolls.
                                        if ((index + this.FirstStationIndex) % 2 == 1)
                                        {
                                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(25, 75, 50, 25)))
                                            {
                                                graphics.FillRectangle(brush, bitmap.Height, 0, bitmap.Width - bitmap.Height, bitmap.Height);
                                            }
                                        }
                                        if (station == this.MainForm.ActiveStation)
                                        {
                                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(50, Color.LimeGreen)))
                                            {
                                                graphics.FillRectangle(brush, height, 0, width, height);
                                            }
                                        }
                                        if (this.MouseOverIndex == index && this.MStatus == MouseStatus.Over)
                                        {
                                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(42, Color.AntiqueWhite)))
                                            {
                                                graphics.FillRectangle(brush, 0, 0, width, height);
                                            }
                                        }
                                        graphics.DrawImage(station.Image, 0, 0, height, height);
                                        if (this.MouseOverIndex == index && this.MStatus != MouseStatus.Out && this.RightClick)
                                        {
                                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, Color.Black)))
                                            {
                                                graphics.FillRectangle(brush, this.FavoriteBox);
                                                graphics.FillRectangle(brush, this.WebsiteBox);
                                            }
                                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, Color.White)))
                                            {
                                                if (this.MStatus == MouseStatus.OverFavorites)
                                                {
                                                    graphics.FillRectangle(brush, this.FavoriteBox);
                                                }
                                                else if (this.MStatus == MouseStatus.OverWebsite)
                                                {
                                                    graphics.FillRectangle(brush, this.WebsiteBox);
                                                }
                                            }
                                            graphics.DrawImage(this.GetFavoriteBoxImage(station), this.FavoriteBox);
                                            graphics.DrawImage(Icons.WebsiteIcon(), this.WebsiteBox);
                                        }
                                        // Text columns share the width after the image square.
                                        // Example: 631 by 32 gives 599 pixels, so genre starts 239
                                        // pixels in and is 239 wide, and play time and hits share
                                        // the last 119 pixels, one above the other.
                                        DrawingHelper.DrawText(station.Name, graphics, new Rectangle(height, 2, (width - height) / 3, height / 2), Color.White, FontStyle.Bold, 13, 7);
                                        DrawingHelper.DrawText(station.GetLocationAndCountry(), graphics, new Rectangle(height + 1, height / 2, 2 * (width - height) / 5, height / 2), Color.LawnGreen, FontStyle.Bold, 8, 7);
                                        DrawingHelper.DrawCenteredText(station.GetGenre(), graphics, new Rectangle(height + 2 * (width - height) / 5, 0, 2 * (width - height) / 5, height), Color.Gold, FontStyle.Bold, 8, 7);
                                        DrawingHelper.DrawCenteredText(station.GetTimePlayed(), graphics, new Rectangle(height + 4 * (width - height) / 5, 1, (width - height) / 5, height / 2), Color.SeaShell, FontStyle.Regular, 8, 7);
                                        DrawingHelper.DrawCenteredText(station.GetHits(), graphics, new Rectangle(height + 4 * (width - height) / 5, height / 2, (width - height) / 5, height / 2), Color.Silver, FontStyle.Regular, 8, 7);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // The previous bitmap is disposed before the new one replaces it, so each
                        // repaint does not keep the old image alive.
                        this.Box[index].Image?.Dispose();
                        this.Box[index].Image = bitmap;
                    }
                }
            }
        }
        /// <summary>
        /// Clicks on empty slots are ignored. A right click toggles button mode, recomputes the
        /// hover state and repaints the box. A left click in button mode acts only when over a
        /// button, and elsewhere does nothing; outside button mode it plays the station.
        /// </summary>
        private void Box_MouseClick(object sender, MouseEventArgs e)
        {
            int stationIndex = this.GetBoxIndex(sender) + this.FirstStationIndex;
            if (this.ActiveStations.Count <= stationIndex)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                this.RightClick = !this.RightClick;
                // Recomputes MStatus for the new mode, since the pointer may already be over a
                // button when the mode turns on.
                this.Box_MouseMove(sender, e);
                this.DrawBox(this.GetBoxIndex(sender));
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                if (this.RightClick)
                {
                    if (this.MStatus == MouseStatus.OverFavorites)
                    {
                        // Passes the station index in ActiveStations, not the box index.
                        this.OnFavoriteBoxClick(stationIndex);
                    }
                    if (this.MStatus == MouseStatus.OverWebsite)
                    {
                        this.ActiveStations[stationIndex].VisitWebsite();
                        return;
                    }
                }
                else
                {
                    this.MainForm.PlayStation(this.ActiveStations[stationIndex]);
                }
            }
        }

        /// <summary>
        /// Repaints only when the hover state changes, so moving within the same area causes no
        /// redraw. Button areas are tested only in button mode.
        /// </summary>
        private void Box_MouseMove(object sender, MouseEventArgs e)
        {
            int boxIndex = this.GetBoxIndex(sender);
            this.MouseOverIndex = boxIndex;
            MouseStatus mouseStatus = MouseStatus.Over;
            if (this.RightClick)
            {
                if (this.FavoriteBox.Contains(e.Location))
                {
                    mouseStatus = MouseStatus.OverFavorites;
                }
                else if (this.WebsiteBox.Contains(e.Location))
                {
                    mouseStatus = MouseStatus.OverWebsite;
                }
            }
            if (this.MStatus != mouseStatus)
            {
                this.MStatus = mouseStatus;
                this.DrawBox(boxIndex);
            }
        }
        /// <summary>
        /// Leaving a box ends button mode, repaints that box without highlight and hides the
        /// overlay.
        /// </summary>
        private void Box_MouseLeave(object sender, EventArgs e)
        {
            this.MouseOverIndex = -1;
            this.RightClick = false;
            int boxIndex = this.GetBoxIndex(sender);
            this.MStatus = MouseStatus.Out;
            this.DrawBox(boxIndex);
            NowPlayingOverlay.GetInstance().Hide();
        }
        /// <summary>
        /// The guard skips the overlay when no box is hovered or the hovered box is an empty slot;
        /// the cast passes sender through unchanged, including null from ReverseRecentSort and
        /// ScrollBoxes.
        /// </summary>
        private void Box_MouseHover(object sender, EventArgs e)
        {
            if (this.MouseOverIndex >= 0 && this.MouseOverIndex + this.FirstStationIndex < this.ActiveStations.Count)
            {
                NowPlayingOverlay.GetInstance().PlaceNearPicture((PictureBox)sender, this.ActiveStations[this.MouseOverIndex + this.FirstStationIndex]);
            }
        }
        /// <summary>
        /// Linear search over the boxes; returns -1 when sender is not one of them.
        /// </summary>
        private int GetBoxIndex(object sender)
        {
            for (int index = 0; index < this.Box.Length; index++)
            {
                if (sender == this.Box[index])
                {
                    return index;
                }
            }
            return -1;
        }
        /// <summary>
        /// index is a position in ActiveStations; the default adds that station to the favorites
        /// panel.
        /// </summary>
        protected virtual void OnFavoriteBoxClick(int index)
        {
            FavoritesPanel.instance.AddStation(this.ActiveStations[index]);
        }
        /// <summary>
        /// Empty hooks that subclasses can override to redraw their toolbar controls after layout,
        /// list or sort changes.
        /// </summary>
        protected virtual void DrawDisplaySelector()
        {
        }
        protected virtual void DrawSortSelector()
        {
        }
        protected virtual void DrawSearchButton()
        {
        }
        /// <summary>
        /// Replaces the scroll bar with one spanning from the top of the first box to the bottom of
        /// the last, just right of the first row's last box. Example for Boxes: height 3 times 79 =
        /// 237 and left 633 + 1 = 634. The thumb gets its real size and position from
        /// ScrollBoxes(0).
        /// </summary>
        private void CreateScrollBar()
        {
            if (this.Bar != null)
            {
                this.WorkingPanel.Controls.Remove(this.Bar);
            }
            this.Bar = new PictureBox();
            this.BarSize = new Size(16, this.Box[this.Box.Length - 1].Bottom - this.Box[0].Top);
            this.Bar.Top = this.Box[0].Top;
            this.Bar.Left = this.Box[this.BoxesPerLine - 1].Right + 1;
            this.Bar.Size = this.BarSize;
            this.BarMStatus = MouseStatus.Out;
            this.SB_Rec = new Rectangle(1, 1, this.Bar.Width - 2, 50);
            this.CatchedAt = 0;
            this.Bar.MouseMove += this.Bar_MouseMove;
            this.Bar.MouseLeave += this.Bar_MouseLeave;
            this.Bar.MouseDown += this.Bar_MouseDown;
            this.Bar.MouseUp += this.Bar_MouseUp;
            this.ScrollBoxes(0);
            this.WorkingPanel.Controls.Add(this.Bar);
        }
        /// <summary>
        /// The bar is more opaque while hovered (alpha 180 instead of 120), and the thumb is 15
        /// percent brighter while over or dragging it: 140, 175, 185 become 161, 201, 212.
        /// </summary>
        private void DrawScrollBar()
        {
            Bitmap bitmap = new Bitmap(this.BarSize.Width, this.BarSize.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                int alpha = (this.BarMStatus == MouseStatus.Over) ? 180 : 120;
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(alpha, 90, 95, 140)), 0, 0, bitmap.Width, bitmap.Height);
                graphics.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(255, 210, 210, 210))), 0, 0, bitmap.Width - 1, bitmap.Height - 1);
                int brightness = (this.BarMStatus == MouseStatus.OverFavorites) ? 115 : 100;
                graphics.FillRectangle(new SolidBrush(Color.Black), this.SB_Rec);
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(140 * brightness / 100, 175 * brightness / 100, 185 * brightness / 100)), this.SB_Rec.Left + 1, this.SB_Rec.Top + 1, this.SB_Rec.Width - 2, this.SB_Rec.Height - 2);
                this.Bar.Image = bitmap;
            }
        }
        /// <summary>
        /// A positive count moves toward the start and a negative one toward the end, one line per
        /// step, stopping at 0 or LastLine and dropping any remaining steps. Each step ends button
        /// mode and downgrades a button hover to plain Over. The thumb is then resized and moved,
        /// and boxes, bar and overlay are updated.
        /// </summary>
        public void ScrollBoxes(int lines)
        {
            int currentLine = this.FirstStationIndex / this.BoxesPerLine;
            while (lines < 0 && currentLine < this.LastLine)
            {
                this.FirstStationIndex += this.BoxesPerLine;
                currentLine++;
                lines++;
                this.RightClick = false;
                if (this.MStatus != MouseStatus.Out)
                {
                    this.MStatus = MouseStatus.Over;
                }
            }
            while (lines > 0 && currentLine > 0)
            {
                this.FirstStationIndex -= this.BoxesPerLine;
                currentLine--;
                lines--;
                this.RightClick = false;
                if (this.MStatus != MouseStatus.Out)
                {
                    this.MStatus = MouseStatus.Over;
                }
            }
            // Thumb height is 20 percent of the track plus 80 percent divided by the number of
            // first-line positions. Example: a 237 pixel bar with LastLine 3 gives 235 times 0.4 =
            // 94 pixels; with LastLine 0 it fills all 235.
            int height = (int)((this.Bar.Height - 2) * (0.2 + 0.8 / (this.LastLine + 1)));
            // Places the thumb in proportion to the current line. Example: 1 + (235 - 94) * 3 / 3
            // = 142 for the last line. Max avoids dividing by zero when LastLine is 0, where
            // currentLine is 0 too.
            this.SB_Rec = new Rectangle(1, 1 + (this.Bar.Height - 2 - height) * currentLine / System.Math.Max(1, this.LastLine), this.SB_Rec.Width, height);
            this.RedrawAllBoxes();
            this.DrawScrollBar();
            this.Box_MouseHover(null, null);
        }
        /// <summary>
        /// Pressing on the thumb starts a drag; pressing above or below it scrolls one line in that
        /// direction.
        /// </summary>
        private void Bar_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.SB_Rec.Contains(e.Location))
            {
                this.CatchedAt = e.Y - this.SB_Rec.Top;
                return;
            }
            if (e.Y < this.SB_Rec.Top)
            {
                this.ScrollBoxes(1);
                return;
            }
            if (e.Y > this.SB_Rec.Bottom)
            {
                this.ScrollBoxes(-1);
            }
        }
        private void Bar_MouseUp(object sender, MouseEventArgs e)
        {
            this.CatchedAt = 0;
        }
        /// <summary>
        /// While dragging, the thumb follows the pointer, clamped to the track, and the top is
        /// turned back into a first line. Otherwise the handler only tracks whether the pointer is
        /// over the thumb and repaints the bar.
        /// </summary>
        private void Bar_MouseMove(object sender, MouseEventArgs e)
        {
            MouseStatus mouseStatus = MouseStatus.Over;
            if (this.CatchedAt > 0)
            {
                int top = e.Y - this.CatchedAt;
                if (top <= 0)
                {
                    top = 1;
                } else if (top >= this.Bar.Height - this.SB_Rec.Height) {
                    top = this.Bar.Height - 1 - this.SB_Rec.Height;
                }
                this.SB_Rec.Offset(0, top - this.SB_Rec.Top);
                mouseStatus = MouseStatus.OverFavorites;
                int track = this.Bar.Height - 2 - this.SB_Rec.Height;
                if (this.LastLine <= 0)
                {
                    // With nothing to scroll the handler returns here, so neither the boxes nor
                    // the bar are repainted during the drag.
                    return;
                }
                int firstIndex = (this.SB_Rec.Top - 1 + track / (2 * LastLine)) * this.LastLine / track * this.BoxesPerLine;
                if (firstIndex != this.FirstStationIndex)
                {
                    this.FirstStationIndex = firstIndex;
                    this.RedrawAllBoxes();
                }
            }
            else if (this.SB_Rec.Contains(e.Location))
            {
                mouseStatus = MouseStatus.OverFavorites;
            }
            this.BarMStatus = mouseStatus;
            this.DrawScrollBar();
        }
        /// <summary>
        /// Clears the bar hover state and repaints it; an ongoing drag offset is kept.
        /// </summary>
        private void Bar_MouseLeave(object sender, EventArgs e)
        {
            this.BarMStatus = MouseStatus.Out;
            this.DrawScrollBar();
        }
    }
}
