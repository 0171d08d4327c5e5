/*
 * Specializes the collapsible list for the streams of the active station: six 16-pixel rows in a
 * 74x24 box with a 5-pixel scroll bar. LoadItems takes the list of stream names and the station's
 * current stream index, computes the scroll range and thumb size, then redraws. Picking a row
 * switches the active station to that stream, plays it again and writes every station's chosen
 * stream to the stream-qualities config file. Redraw paints the header with the active station's
 * format and bitrate and, when open, the visible rows and scroll bar onto a copy of the cached
 * background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using BrivoNor;
using BrivoNor.Model;

namespace App.Menu {
    /// <summary> 电台的数据源及图形GUI </summary>
    public class StreamListBox : CollapsibleListBase<string> {

        /// <summary>
        /// Row text font; Redraw derives smaller copies from it when a name does not fit.
        /// </summary>
        private static readonly Font NameFont = new Font(Localization.Strings.FontName(), 8f, FontStyle.Regular);

        /// <summary>
        /// Fill for the hovered row when it is not the selected one.
        /// </summary>
        private static readonly Brush OptionOverBrush = new SolidBrush(Color.FromArgb(1537977276));

        private List<string> items;

        protected override int ChoiceCount() {
            return 6;
        }

        protected override int ChoicePadding() {
            return 2;
        }

        protected override int ScrollBarWidth() {
            return 5;
        }

        public override List<string> Items() {
            return items;
        }

        protected override void SetItems(List<string> option) {
            items = option;
        }

        protected override Size DefaultBoxSize() {
            return new Size(74, 24);
        }


        /// <summary>对鼠标第二次点击启动按钮之前的确认工作；渠道发生变化时</summary>
        protected override void ApplySelection(bool reset) {
            // SelectedIndex was set by the base mouse-down just before this call, and the station
            // is played again with the new stream.
            Station station = MainWindow.GetInstance().ActiveStation;
            station.SelectStreamByIndex(SelectedIndex);
            MainWindow.GetInstance().PlayStation(station);

            // Saves only stations whose chosen stream id is positive, as "id:streamId" joined by
            // the list separator; an empty result still writes an empty file.
            string[] qualities = StationManager.instance.Stations.Where(e => e.GetSelectedStreamId() > 0).Select(e => string.Format("{0}:{1}", e.Id, e.GetSelectedStreamId())).ToArray();
            string text = string.Join(ChannelManager.cListSplitter, qualities);
            FileUtil.Save(FileUtil.RootConfigFolder, FileUtil.StreamQualitiesFile, text);
        }

        protected override void Redraw() {
            // Copies the cached background so drawing never alters OpenImage or ClosedImage.
            Bitmap image = new Bitmap(isOpen ? this.OpenImage : this.ClosedImage);
            Size boxSize = image.Size;
            using (Graphics graphics = Graphics.FromImage(image)) {
                using (SolidBrush titleBrush = new SolidBrush(Color.DeepSkyBlue))
                using (Font titleFont = new Font(NameFont, FontStyle.Bold)) {
                    using (Pen pen = new Pen(titleBrush, 2f))
                        graphics.DrawRectangle(pen, new Rectangle(2, 2, boxSize.Width - 4, boxSize.Height - 4));
                    // The left half of the header is filled solid; the format name is drawn black
                    // on it and the bitrate in blue on the right half.
                    graphics.FillRectangle(titleBrush, new Rectangle(2, 2, boxSize.Width / 2 - 3, this.DefaultBoxSize().Height - 4));
                    // With an empty list the header text is skipped.
                    if (SelectedIndex < this.Items().Count) {
                        // Falls back to a translated default title when there is no active station
                        // or it has no format name.
                        string formatTitle = MainWindow.GetInstance().ActiveStation?.GetFormatName();
                        if (string.IsNullOrEmpty(formatTitle))
                            formatTitle = Labels.Translate(ChannelManager.cChannelTitles[3]);
                        SizeF size = graphics.MeasureString(formatTitle, titleFont);
                        using (SolidBrush textBrush = new SolidBrush(Color.Black))
                            graphics.DrawString(formatTitle, titleFont, textBrush, new PointF((boxSize.Width / 2 - size.Width) / 2f, 5f));

                        string bitrateTitle = MainWindow.GetInstance().ActiveStation?.GetBitrate();
                        if (string.IsNullOrEmpty(bitrateTitle))
                            bitrateTitle = string.Format(ChannelManager.cRadioChoiceHint, Math.Max(1, SelectedIndex));
                        size = graphics.MeasureString(bitrateTitle, titleFont);
                        graphics.DrawString(bitrateTitle, titleFont, titleBrush, new PointF(boxSize.Width / 2 + (boxSize.Width / 2 - size.Width) / 2f - 2, 5f));
                    }
                }

                if (isOpen) {
                    int row;
                    for (row = 0; row < this.ChoiceCount(); row++) {
                        // Stops early when there are fewer items than rows.
                        if (this.Items().Count <= row)
                            break;
                        // The selected row wins over the hover highlight; MouseOver is a visible
                        // row index while the selection is an item index, hence the added
                        // FirstItem.
                        if (SelectedIndex == row + FirstItem) {
                            using (SolidBrush rowBrush = new SolidBrush(Color.FromArgb(100, 100, 130, 130)))
                                graphics.FillRectangle(rowBrush, ChoiceRec[row]);
                        }
                        else if (MouseOver == row)
                            graphics.FillRectangle(OptionOverBrush, ChoiceRec[row]);
                        SizeF size = graphics.MeasureString(this.Items()[FirstItem + row], NameFont);
                        Font goodFont = NameFont;
                        // Shrinks the font in half-point steps until the name fits the row width
                        // less padding (64 pixels here), disposing each intermediate font but
                        // never the shared NameFont.
                        while (size.Width > ChoiceBoxSize.Width - 2 * this.ChoicePadding()) {
                            Font previous = goodFont;
                            size = graphics.MeasureString(this.Items()[FirstItem + row], goodFont = new Font(goodFont.FontFamily, goodFont.Size - .5f));
                            if (previous != NameFont)
                                previous.Dispose();
                        }
                        using (SolidBrush textBrush = new SolidBrush(Color.White))
                            graphics.DrawString(this.Items()[FirstItem + row], goodFont, textBrush, this.ChoicePadding() + 2, ChoiceRec[row].Top + (ChoiceBoxSize.Height - size.Height + 1f) / 2f);
                        if (goodFont != NameFont)
                            goodFont.Dispose();
                    }
                    // The track gets a lower alpha (235) while hovered, and the thumb brightens
                    // from 60% to 70% of its base blue.
                    int alpha = 245;
                    if (MouseOver == -2)
                        alpha = 235;
                    using (SolidBrush barBrush = new SolidBrush(Color.FromArgb(255, 210, 210, 210)))
                        graphics.FillRectangle(barBrush, BB_Rec);
                    using (SolidBrush barBrush = new SolidBrush(Color.FromArgb(alpha, 70, 70, 60)))
                        graphics.FillRectangle(barBrush, BB_Rec.Left + 1, BB_Rec.Top + 1, BB_Rec.Width - 2, BB_Rec.Height - 2);
                    int brightness = 60;
                    if (MouseOver == -3)
                        brightness = 70;
                    using (SolidBrush barBrush = new SolidBrush(Color.FromArgb(130 * brightness / 100, 185 * brightness / 100, 235 * brightness / 100)))
                        graphics.FillRectangle(barBrush, SB_Rec.Left + 1, SB_Rec.Top, SB_Rec.Width - 2, SB_Rec.Height);
                }
            }

            Box.Image?.Dispose();
            Box.Image = image;
        }

        public override void LoadItems(List<string> option, string name = "", bool toEnd = false) {
            FirstItem = 0;
            // Uses the active station's current stream, or 0 without a station; option must
            // contain that index.
            SelectedIndex = MainWindow.GetInstance().ActiveStation?.GetSelectedStreamIndex() ?? 0;
            this.SetItems(option);
            SelectedObject = this.Items()[SelectedIndex];

            // LastLine is the largest first row: 10 items give 4, and lists of six or fewer give
            // 0, which disables scrolling.
            LastLine = option.Count < this.ChoiceCount() ? 0 : this.Items().Count - this.ChoiceCount();
            // Thumb height is the track interior scaled by visible rows over total rows:
            // 105*6/10=63 for 10 items, and the full 105 when everything fits.
            SB_Rec = new Rectangle(BB_Rec.Left, BB_Rec.Top + 1, BB_Rec.Width, (BB_Rec.Height - 2) * this.ChoiceCount() / (LastLine + this.ChoiceCount()));

            Redraw();
        }

        public StreamListBox(int x, int y, Control parent) {
            // Creates the box on the parent and paints the bare header; items stays empty until
            // LoadItems.
            CreateBox(x, y, parent);
            Redraw();
        }
    }
}
