/*
 * Draws and handles a toolbar row above the station boxes: a five-column sort strip, a search
 * toggle button, a text box and a four-slot display-mode picker, laid out left to right. Each
 * strip is repainted into a fresh bitmap whenever its hover or selection state changes, and the
 * previous bitmap is disposed after the swap. Typing in the box replaces the shown stations with
 * results from the subclass's LoadStations. Before the first search it saves the current list as
 * SubStations, so the placeholder text can restore it. Escape, or the button while searching,
 * resets the text to that placeholder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Menu;
using Localization;
using BrivoNor;
using BrivoNor.Model;

namespace Views
{
    public abstract class StationToolbarBase : StationBoxListBase
    {
        PictureBox DisplaySelector, SortSelector;
        protected TextBox SearchBox;
        PictureBox SearchButton;
        MouseStatus SearchButtonMStatus;
        /// <summary>
        /// Index of the display slot under the mouse; 4 means no hover, one past the last slot.
        /// </summary>
        byte DSMStatus;

        public StationToolbarBase(Panel panel, int displayType, int boxesTop) : base(panel, displayType, boxesTop) { }

        /// <summary>
        /// Each control is placed to the right of the one before it, starting at BoxesTop, so the
        /// order matters because each Location reads the previous control's Right. BoxesTop then
        /// moves down to the sort strip's bottom, so the boxes are laid out below the toolbar.
        /// </summary>
        protected override void BuildToolbar()
        {
            SortSelectorOver = -1;
            SortSelector = new PictureBox();
            SortSelector.Location = new Point(1, BoxesTop);
            SortSelector.Size = new Size(269, 25);
            SortSelector.MouseClick += SortSelector_MouseUpDown;
            SortSelector.MouseDoubleClick += SortSelector_MouseUpDown;
            SortSelector.MouseMove += SortSelector_MouseMove;
            SortSelector.MouseLeave += SortSelector_MouseLeave;
            DrawSortSelector();
            WorkingPanel.Controls.Add(SortSelector);

            SearchButtonMStatus = MouseStatus.Out;
            SearchButton = new PictureBox();
            SearchButton.Location = new Point(SortSelector.Right + 1, SortSelector.Top);
            // The button is square, with each side equal to the sort strip height of 25 px.
            SearchButton.Size = new Size(SortSelector.Height, SortSelector.Height);
            SearchButton.MouseClick += SearchButton_MouseClick;
            SearchButton.MouseEnter += SearchButton_MouseEnter;
            SearchButton.MouseLeave += SearchButton_MouseLeave;
            DrawSearchButton();
            WorkingPanel.Controls.Add(SearchButton);

            SearchBox = new TextBox();
            SearchBox.Location = new Point(SearchButton.Right + 2, SearchButton.Top);
            SearchBox.Font = new Font(Strings.FontName(), 11f);
            SearchBox.Width = 248;
            SearchBox.MaxLength = 16;
            SearchBox.TextChanged += SearchBox_TextChanged;
            SearchBox.KeyDown += SearchBox_KeyDown;
            WorkingPanel.Controls.Add(SearchBox);

            DSMStatus = 4;
            DisplaySelector = new PictureBox();
            DisplaySelector.Location = new Point(SearchBox.Right + 2, SearchButton.Top);
            DisplaySelector.Size = new Size(103, 25);
            DisplaySelector.MouseMove += DisplaySelector_MouseMove;
            DisplaySelector.MouseLeave += DisplaySelector_MouseLeave;
            DisplaySelector.MouseClick += DisplaySelector_MouseUpDown;
            DisplaySelector.MouseDoubleClick += DisplaySelector_MouseUpDown;
            DrawDisplaySelector();
            WorkingPanel.Controls.Add(DisplaySelector);

            BoxesTop = SortSelector.Bottom;
        }

        protected override void DrawDisplaySelector()
        {
            Image img = new Bitmap(DisplaySelector.Size.Width, DisplaySelector.Size.Height);
            Graphics g = Graphics.FromImage(img);
            using (SolidBrush back = new SolidBrush(Color.FromArgb(105, 95, 95)))
                g.FillRectangle(back, 0, 0, img.Width, img.Height);
            SolidBrush brush = new SolidBrush(Color.FromArgb(195, 215, 200));
            // Each slot is one height wide plus a 1 px gap, so slot n starts at n*26. Display type
            // 2 highlights x 52 to 76, and the 103 px width holds four slots.
            int selectorLeft = (byte)GetDisplayType() * (DisplaySelector.Height + 1);
            g.FillRectangle(brush, selectorLeft, 0, DisplaySelector.Height, DisplaySelector.Height);
            // The background image is drawn after the selection fill, on top of it.
            g.DrawImage(Icons.StationButtonBackground(), 0, 0);
            if (DSMStatus != 4)
            {
                SolidBrush overBrush = new SolidBrush(Color.FromArgb(50, Color.White));
                int overLeft = DSMStatus * (DisplaySelector.Height + 1);
                g.FillRectangle(overBrush, overLeft, 0, DisplaySelector.Height, DisplaySelector.Height);
                overBrush.Dispose();
            }
            g.Dispose();
            brush.Dispose();
            Image old = DisplaySelector.Image;
            DisplaySelector.Image = img;
            old?.Dispose();
        }

        void DisplaySelector_MouseMove(object sender, MouseEventArgs e)
        {
            // This uses the same slot math as drawing: X 60 divided by 26 gives slot 2. Only a
            // change of slot triggers a repaint.
            byte newDSMOver = (byte)(e.X / (DisplaySelector.Height + 1));
            if (newDSMOver != DSMStatus)
            {
                DSMStatus = newDSMOver;
                DrawDisplaySelector();
            }
        }

        void DisplaySelector_MouseLeave(object sender, EventArgs e)
        {
            DSMStatus = 4;
            DrawDisplaySelector();
        }

        void DisplaySelector_MouseUpDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // Buttons other than the left are ignored, and boxes are rebuilt only when the clicked
            // slot differs from the current display type.
            byte newDisplayMode = (byte)(e.X / (DisplaySelector.Height + 1));
            if ((int)GetDisplayType() != newDisplayMode)
                BuildBoxes(newDisplayMode);
        }

        protected override void DrawSortSelector()
        {
            Image img = new Bitmap(SortSelector.Size.Width, SortSelector.Size.Height);
            Graphics g = Graphics.FromImage(img);
            Font font = new Font(Strings.FontName(), 8f, FontStyle.Bold);
            Brush brush = new SolidBrush(Color.White);
            Pen pen = new Pen(Color.Black);
            int alpha = 100;
            // Vertical gradient over the top Height-6 rows: alpha starts at 100 and rises by 3 per
            // row, reaching 154 on row 18 of the 25 px strip. The last 5 rows get a separate band.
            for (int i = 0; i < img.Height - 6; i++)
            {
                using (SolidBrush rowBrush = new SolidBrush(Color.FromArgb(alpha, 125, 100, 100)))
                    g.FillRectangle(rowBrush, 0, i, img.Width, 1);
                alpha += 3;
            }
            using (SolidBrush bottomBrush = new SolidBrush(Color.FromArgb(100, 150, 50, 50)))
                g.FillRectangle(bottomBrush, 0, img.Height - 5, img.Width, 5);
            short num = 5;
            // Five columns, one per SortType value in enum order. At 269 px each column is 53 px
            // wide by integer division, so column 4 spans x 212 to 265 and a few pixels are left
            // after it.
            for (int i = 0; i < num; i++)
            {
                if (i == SortSelectorOver)
                    using (SolidBrush overBrush = new SolidBrush(Color.FromArgb(50, 200, 200, 200)))
                        g.FillRectangle(overBrush, i * img.Width / num + 1, 0, img.Width / num, img.Height);
                // The active sort column gets a green bottom band and an A-Z or Z-A icon, chosen
                // by Ascending.
                if (i == (int)ActiveStations.CurrentSort())
                {
                    using (SolidBrush sortBrush = new SolidBrush(Color.FromArgb(130, 30, 250, 30)))
                        g.FillRectangle(sortBrush, i * img.Width / num + 1, img.Height - 5, img.Width / num, 5);
                    if (ActiveStations.Ascending)
                        g.DrawImage(Icons.AToZSortIcon(), i * img.Width / num + img.Width / num / 2 - 3, img.Height - 7, 8, 8);
                    else
                        g.DrawImage(Icons.ZToASortIcon(), i * img.Width / num + img.Width / num / 2 - 3, img.Height - 7, 8, 8);
                }
                g.DrawLine(pen, i * img.Width / num, 0, i * img.Width / num, img.Height);
                SortType type = (SortType)i;
                string text = Labels.Translate(type.ToString());
                SizeF size = g.MeasureString(text, font);
                g.DrawString(text, font, brush, i * img.Width / num + (img.Width / num - size.Width) / 2, (img.Height - size.Height + 1) / 2f - 2f);
            }
            g.Dispose();
            font.Dispose();
            brush.Dispose();
            pen.Dispose();
            Image old = SortSelector.Image;
            SortSelector.Image = img;
            old?.Dispose();
        }

        /// <summary>
        /// The column is 5*X/Width, so a click at X 120 gives 600/269 = 2. The list is resorted,
        /// then the strip and every box are redrawn so the new order and highlight show.
        /// </summary>
        void SortSelector_MouseUpDown(object sender, MouseEventArgs e)
        {
            int selected = 5 * e.X / SortSelector.Width;
            // A double click also lands here, so each click calls SortBy again for the same
            // column.
            ActiveStations.SortBy((SortType)selected, true);
            DrawSortSelector();
            RedrawAllBoxes();
        }

        void SortSelector_MouseMove(object sender, MouseEventArgs e)
        {
            // The hover column uses the same formula; -1 means none, which forces a repaint when
            // the mouse re-enters.
            int newSelectorOver = 5 * e.X / SortSelector.Width;
            if (newSelectorOver != SortSelectorOver)
            {
                SortSelectorOver = newSelectorOver;
                DrawSortSelector();
            }
        }

        void SortSelector_MouseLeave(object sender, EventArgs e)
        {
            SortSelectorOver = -1;
            DrawSortSelector();
        }


        void SearchButton_MouseEnter(object sender, EventArgs e)
        {
            SearchButtonMStatus = MouseStatus.Over;
            DrawSearchButton();
        }

        void SearchButton_MouseLeave(object sender, EventArgs e)
        {
            SearchButtonMStatus = MouseStatus.Out;
            DrawSearchButton();
        }

        void SearchButton_MouseClick(object sender, MouseEventArgs e)
        {
            // The button acts as a toggle by faking a key press: Escape clears an active search,
            // and Return runs one from the box's current text.
            KeyEventArgs k;
            if (SearchMode)
                k = new KeyEventArgs(Keys.Escape);
            else
                k = new KeyEventArgs(Keys.Return);
            SearchBox_KeyDown(sender, k);
        }

        void SearchBox_TextChanged(object sender, EventArgs e)
        {
            // Saves the list shown before a search begins, so it can be put back when the search
            // is cleared; during a search the saved list is kept as it is.
            if (!SearchMode)
                SubStations = ActiveStations;
            
            // Placeholder text means no search, so the saved list comes back instead of a search
            // for the placeholder itself.
            if (SearchBox.Text == Strings.PlaceholderText())
            {
                SetStations(SubStations, SetActiveType.RestoreSub);
                return;
            }
            SetStations(LoadStations(SearchBox.Text), SetActiveType.Search);
        }

        void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Setting Text raises TextChanged when the value changes, and that handler's
                // placeholder branch restores the saved list.
                SearchBox.Text = Strings.PlaceholderText();
                return;
            }
            if (e.KeyCode == Keys.Return)
                SearchBox_TextChanged(sender, e);
        }

        protected override void DrawSearchButton()
        {
            Image img = new Bitmap(SearchButton.Size.Width, SearchButton.Size.Height);
            Graphics g = Graphics.FromImage(img);
            if (SearchButtonMStatus == MouseStatus.Out)
                g.DrawImage(Icons.SearchButtonOut(), 0, 0, img.Width, img.Height);
            else
                g.DrawImage(Icons.SearchButtonOver(), 0, 0, img.Width, img.Height);
            // Shows the magnifier outside a search and the erase icon during one, matching what a
            // click will do.
            if (!SearchMode)
                g.DrawImage(Icons.Magnifier(), 0, 0, img.Width, img.Height);
            else
                g.DrawImage(Icons.Erase(), 0, 0, img.Width, img.Height);
            g.Dispose();
            // The old bitmap is disposed only after the new one is assigned, so the control does
            // not keep showing a disposed image.
            Image old = SearchButton.Image;
            SearchButton.Image = img;
            old?.Dispose();
        }

        public void FocusSearchBox()
        {
            SearchBox.Focus();
        }

        /// <summary>
        /// Supplies the stations that match the search key; the result replaces the shown list
        /// under SetActiveType.Search.
        /// </summary>
        protected abstract List<Station> LoadStations(string searchKey);
    }
}
