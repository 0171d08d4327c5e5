/*
 * Builds a panel of three tabs over a 7-by-4 grid of 28 picture boxes, each showing the station
 * ranked at that position for the period picked by the active tab. curMode holds the chosen tab
 * and is cast to StationManager.TopPeriod whenever a box asks StationManager for its TopStation.
 * Every picture is redrawn into a fresh bitmap and swapped in: a tab click redraws the tab strip
 * and all boxes, while mouse moves redraw only the tab strip or the one box whose hover state
 * changed. Hovering a box shows the now-playing overlay next to it, and a left click plays its
 * station.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrivoNor;
using BrivoNor.Model;

namespace App.Menu {
    public class StationStrip {
        /// <summary>
        /// Points to the most recently constructed strip; set in the constructor.
        /// </summary>
        public static StationStrip instance = null;
        private readonly Panel DisplayPanel;
        private PictureBox TitleBox;
        private PictureBox[] ShowingBox;
        private int ShowingBoxN;
        /// <summary>
        /// Box count per tab; all three start at 28.
        /// </summary>
        public int[] ModeN;
        /// <summary>
        /// Active tab, 0 to 2, used directly as the TopPeriod value.
        /// </summary>
        public short curMode;
        /// <summary>
        /// Hover state per box, indexed like ShowingBox, so DrawBox knows whether to add the name
        /// and percentage bands.
        /// </summary>
        private MouseStatus[] MStat;
        // 4 matches no tab, so no tab shows the hover highlight before the mouse comes.
        private byte TitleMouseIndex = 4;
        readonly MainWindow MainForm = MainWindow.GetInstance();

        public StationStrip(Panel panel) {
            DisplayPanel = panel;
            instance = this;
            this.BuildLayout();
        }

        private void BuildLayout() {
            // Each station tile is 86x69; seven tiles with 1-pixel gaps give the 608-pixel tab
            // strip width.
            Size boxSize = new Size(86, 69);

            TitleBox = new PictureBox();
            TitleBox.Width = 7 * boxSize.Width + 6;
            TitleBox.Height = 22;
            // Centers the strip horizontally, 2 pixels from the top of the panel.
            TitleBox.Location = new Point((DisplayPanel.Width - TitleBox.Width) / 2, 2);
            TitleBox.MouseClick += new MouseEventHandler(this.OnTitleMouseClick);
            // Double clicks go to the click handler too, so a quick second click on another tab
            // still switches.
            TitleBox.MouseDoubleClick += new MouseEventHandler(this.OnTitleMouseClick);
            TitleBox.MouseMove += new MouseEventHandler(this.OnTitleMouseMove);
            TitleBox.MouseLeave += new EventHandler(this.OnTitleMouseLeave);
            DisplayPanel.Controls.Add(TitleBox);

            curMode = 0;
            ShowingBoxN = 28;
            ModeN = new int[3]; { for (int i = 0; i < 3; i++) ModeN[i] = ShowingBoxN; }
            ShowingBox = new PictureBox[ShowingBoxN];
            MStat = new MouseStatus[ShowingBoxN];
            for (int i = 0; i < ShowingBoxN; i++) {
                MStat[i] = MouseStatus.Out;
                ShowingBox[i] = new PictureBox();
                ShowingBox[i].Size = boxSize;
                ShowingBox[i].SizeMode = PictureBoxSizeMode.StretchImage;
                // Tile i sits in column i%7 and row i/7 with 1-pixel gaps, starting 1 pixel under
                // the tab strip; tile 9 lands in column 2, row 1.
                ShowingBox[i].Left = TitleBox.Left + i % 7 * (ShowingBox[i].Width + 1);
                ShowingBox[i].Top = TitleBox.Bottom + 1 + i / 7 * (ShowingBox[i].Height + 1);
                ShowingBox[i].MouseClick += this.OnBoxMouseClick;
                ShowingBox[i].MouseHover += this.OnBoxMouseHover;
                ShowingBox[i].MouseMove += this.OnBoxMouseMove;
                ShowingBox[i].MouseLeave += this.OnBoxMouseLeave;
            }
            DisplayPanel.Controls.AddRange(ShowingBox);
            // Boxes and tabs are both drawn from curMode, which is set to 0 above.
            this.RefreshBoxes();
            this.DrawTitle();
        }

        /// <summary>表盘上按钮的MouseOver，改变背景</summary>
        private void OnBoxMouseMove(object sender, MouseEventArgs e) {
            MouseStatus status = MouseStatus.Over;
            int index = this.BoxIndexOf(sender);
            // Redraws only on the change from Out to Over, not on every move.
            if (status != MStat[index]) {
                MStat[index] = status;
                this.DrawBox(index);
            }
        }

        /// <summary>表盘按钮Hover，显示频道介绍</summary>
        private void OnBoxMouseHover(object sender, EventArgs e) {
            // Looks up the station at this box's rank for the current tab; a missing station shows
            // no overlay.
            TopStation top = StationManager.instance.GetTop(this.BoxIndexOf(sender), (StationManager.TopPeriod)curMode);
            Station station = top.Station;
            if (station == null)
                return;
            NowPlayingOverlay.GetInstance().PlaceNearPicture((PictureBox)sender, station);
        }

        /// <summary>表盘上按钮的MouseLeave，沉降</summary>
        private void OnBoxMouseLeave(object sender, EventArgs e) {
            // Resets the hover state, repaints the plain tile and hides the overlay that hover
            // opened.
            MStat[this.BoxIndexOf(sender)] = MouseStatus.Out;
            this.DrawBox(this.BoxIndexOf(sender));
            NowPlayingOverlay.GetInstance().Hide();
        }

        /// <summary>点击表盘按钮播放频道</summary>
        private void OnBoxMouseClick(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) { return; }
            // Plays whatever station the ranking returns for this tile under the current tab.
            TopStation top = StationManager.instance.GetTop(this.BoxIndexOf(sender), (StationManager.TopPeriod)curMode);
            MainForm.PlayStation(top.Station);
        }

        /// <summary>点击本周上周历史排行标签切换显示内容</summary>
        private void OnTitleMouseClick(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Left) {
                return;
            }
            byte index = this.TitleIndexAt(e.X);
            // 3 means left of the strip; clicking the tab that is already active changes nothing.
            if (index != 3 && curMode != index) {
                curMode = index;
                this.DrawTitle();
                this.RefreshBoxes();
            }
        }

        /// <summary>表盘标签页标签变色</summary>
        private void OnTitleMouseMove(object sender, MouseEventArgs e) {
            byte index = this.TitleIndexAt(e.X);
            // Repaints only when the pointer crosses into another third.
            if (index != TitleMouseIndex) {
                TitleMouseIndex = index;
                this.DrawTitle();
            }
        }

        /// <summary>表盘标签页标签取消变色</summary>
        private void OnTitleMouseLeave(object sender, EventArgs e) {
            TitleMouseIndex = 4;
            this.DrawTitle();
        }

        /// <summary>获取鼠标X对标签页标签个数的虚拟索引</summary>
        /// <param name="x">鼠标点击</param>
        private byte TitleIndexAt(int x) {
            // Splits the strip into thirds: with width 608, x above 405 is tab 2, above 202 tab 1,
            // from 0 up tab 0, and a negative x gives 3.
            if (x > 2 * TitleBox.Width / 3) { return 2; } if (x > TitleBox.Width / 3) { return 1; } if (x >= 0) { return 0; } return 3;
        }

        /// <summary>获取表盘按钮对标签个数的虚拟索引</summary>
        /// <param name="box">鼠标点击按钮</param>
        private int BoxIndexOf(object box) {
            // Linear search by reference; returns -1 for a control that is not in ShowingBox.
            for (int index = 0; index < ShowingBoxN; index++) {
                if (box == ShowingBox[index]) {
                    return index;
                }
            }
            return -1;
        }

        private void DrawTitle() {
            Bitmap image = new Bitmap(TitleBox.Width, TitleBox.Height);
            int width = image.Width;
            using (Graphics graphics = Graphics.FromImage(image)) {
                // Vertical gradient: each row fills a 3-pixel band that darkens by 1 every 3 rows,
                // and later rows overwrite the lower parts of earlier bands.
                for (int i = 0; i < image.Height; i++) {
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(170 - i / 3, 150 - i / 3, 100 - i / 3)), 0, i, image.Width, 3);
                }
                // Tab captions are entries 5, 6 and 7 of the shared channel title table,
                // translated on every draw.
                string[] titles = new string[] { Labels.Translate(BrivoNor.Model.ChannelManager.cChannelTitles[5]), Labels.Translate(BrivoNor.Model.ChannelManager.cChannelTitles[6]), Labels.Translate(BrivoNor.Model.ChannelManager.cChannelTitles[7]) };
                for (int i = 0; i < 3; i++) {
                    if (i == curMode) {
                        // The active tab gets a gold 3-pixel underline and bold yellow text; the
                        // others get regular white text.
                        graphics.FillRectangle(new SolidBrush(Color.Gold), i * (width / 3), image.Height - 3, width / 3, 3);
                        DrawingHelper.DrawCenteredText(titles[i], graphics, new Rectangle(i * ((width + 2) / 3), 0, width / 3, image.Height), Color.Yellow, System.Drawing.FontStyle.Bold, 9, 7);
                    }
                    else {
                        DrawingHelper.DrawCenteredText(titles[i], graphics, new Rectangle(i * ((width + 2) / 3), 0, width / 3, image.Height), Color.White, System.Drawing.FontStyle.Regular, 9, 7);
                    }
                    // The hover highlight is a faint white wash over one third; 4 matches no tab.
                    if (i == TitleMouseIndex) {
                        graphics.FillRectangle(new SolidBrush(Color.FromArgb(30, 255, 255, 255)), i * (width / 3), 0, width / 3, image.Height);
                    }
                    if (i > 0) {
                        // Black separators at each third, between the tabs.
                        graphics.DrawLine(new Pen(new SolidBrush(Color.Black)), i * width / 3, 0, i * width / 3, image.Height);
                    }
                }
            }
            // Disposes the previous bitmap before replacing it, so redraws do not pile up old
            // images.
            TitleBox.Image?.Dispose();
            TitleBox.Image = image;
        }

        /// <summary>点击标签页的标签重画表盘，互斥，注意在单击启动之前有两次mouseover</summary>
        public void RefreshBoxes() {
            // Repaints all 28 tiles for the current tab.
            for (int i = 0; i < ShowingBoxN; i++) {
                this.DrawBox(i);
            }
        }

        private void DrawBox(int index) {
            // Tile index doubles as the rank asked for in the current tab's period.
            TopStation tStat = StationManager.instance.GetTop(index, (StationManager.TopPeriod)curMode);
            Bitmap image = new Bitmap(ShowingBox[index].Width, ShowingBox[index].Height);
            using (Graphics graphics = Graphics.FromImage(image)) {
                for (int i = 0; i < image.Height; i++) {
                    // The left part, width minus height (86-69=17 pixels), gets a warm gradient in
                    // 2-pixel bands with the 1-based rank centered on it.
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 190 + i / 2, 150 + i / 2, 50 + i / 2)), 0, i, image.Width - image.Height, 2);
                }
                string number = (index + 1).ToString();
                Font font = new Font(Localization.Strings.FontName(), 7f, FontStyle.Bold);
                SizeF size = graphics.MeasureString(number, font);
                graphics.DrawString(number, font, new SolidBrush(Color.White), (image.Width - image.Height - size.Width) / 2f, (image.Height - size.Height) / 2f);

                // The right part is a height-by-height square: white background under the station
                // image scaled to 69x69.
                graphics.FillRectangle(new SolidBrush(Color.White), image.Width - image.Height, 0, image.Height, image.Height);
                graphics.DrawImage(tStat.Station.Image, image.Width - image.Height, 0, image.Height, image.Height);
                // On hover, darkens the square and adds dark 16-pixel bands, with the station name
                // on top and the percentage with ChannelManager.cOnesString at the bottom.
                if (MStat[index] != MouseStatus.Out) {
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(40, 50, 50, 50)), image.Width - image.Height, 0, image.Width, image.Height);

                    Rectangle rc = new Rectangle(image.Width - image.Height, 0, image.Height, 16);
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(225, 30, 30, 30)), rc);
                    DrawingHelper.DrawCenteredText(tStat.Station.Name, graphics, rc, Color.White, FontStyle.Regular, 8, 5);
                    rc = new Rectangle(rc.Left, image.Height - 16, rc.Width, 16);
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(225, 30, 30, 30)), rc);
                    DrawingHelper.DrawCenteredText(tStat.Percentage + ChannelManager.cOnesString, graphics, rc, Color.LightBlue, FontStyle.Regular, 7, 5);
                }
            }
            // Same dispose-then-replace step as for the tab strip.
            ShowingBox[index].Image?.Dispose();
            ShowingBox[index].Image = image;
        }
    }
}
