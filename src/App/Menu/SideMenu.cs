/*
 * Builds the main form's side menu: a thin bar that collapses or expands the form, a five-tab
 * selector drawn as one bitmap, and five panels stacked in one spot, only the selected one
 * visible. The constructor settles the collapse state, creates the bar, then the selector and
 * panels positioned below it, and finally fills the panels and restores the last tab. Selector
 * clicks map the pointer's x to a tab with PaneAt and switch panels with SelectPane. The latest
 * instance is kept in a static field for GetCurrent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Favorites;
using Localization;
using BrivoNor.Model;

namespace App.Menu
{
    public class SideMenu
    {
        //Item
        System.Windows.Forms.PictureBox CollapseButton;

        //Values
        private static SideMenu menuobject;

        //MainForm
        MainWindow MainForm;

        /// <summary>
        /// True while the form is in its shorter layout; in this class only ToggleCollapse flips
        /// it.
        /// </summary>
        public bool IsCollapsed;

        //Panels
        Panel MenuPanel;
        /// <summary>
        /// One panel per tab, in the same order as Category and the selector's icons.
        /// </summary>
        Panel[] CategoryPanel;

        //Category
        System.Windows.Forms.PictureBox CategorySelector;
        public int SelectedPane;
        String[] Category;
        /// <summary>
        /// Tab under the pointer, or -1 when the pointer is outside the selector.
        /// </summary>
        int MouseOverIndex;

        public static SideMenu GetCurrent()
        {
            return menuobject;
        }

        public SideMenu(Boolean Collapsed)
        {
            menuobject = this;

            MainForm = MainWindow.GetInstance();
            // Starts as expanded, the form's own layout, so that ToggleCollapse, when it runs,
            // shrinks the form to the collapsed layout exactly once.
            IsCollapsed = false;
            if (Collapsed)
                ToggleCollapse();

            MouseOverIndex = -1;

            String[] Names = new String[] { Labels.Translate(Strings.FavoritesTab()), Labels.Translate(Strings.StationsTab()), Labels.Translate(Strings.StripTab()), Labels.Translate(Strings.OptionsTab()), Labels.Translate(Strings.AboutTab()) };
            Category = Names;
            // Order matters: the menu panel is placed just below the bar, and CreatePanes fills
            // panels that CreateMenuPanel makes. The bar's first drawing reads IsCollapsed, so its
            // arrow already matches the collapse done above.
            CreateCollapseButton();
            CreateMenuPanel();
            CreatePanes();
        }

        void CreatePanes()
        {
            int SelectedTab = 1, SelectedDetail = 1, SelectedStat = 1;
            try
            {
                String[] File = FileUtil.ReadAllLines(Strings.SettingsFolder(), Strings.MenuStateFile());

                SelectedDetail = Convert.ToInt32(File[0]);
                SelectedStat = Convert.ToInt32(File[1]);
                SelectedTab = Convert.ToInt32(File[2]);
            }
            catch { }

            new FavoritesPanel(CategoryPanel[0], new Panel(), SelectedDetail);
            new StationToolbar(CategoryPanel[1], SelectedStat);
            new StationStrip(CategoryPanel[2]);
            new OptionsMenu(CategoryPanel[3]);
            new AboutPanel(CategoryPanel[4]);

            // SelectPane hides the panel named by SelectedPane, so it must hold a valid index
            // first; panel 0 is already hidden.
            SelectedPane = 0;
            SelectPane(SelectedTab, true);
        }

        /// <summary>
        /// The bar ends at 168 + 14 = 182, so the menu starts at y 183, 652 by 400. The selector
        /// takes the top 50 pixels and all five panels share y 51, hidden until SelectPane shows
        /// one.
        /// </summary>
        void CreateMenuPanel()
        {
            MenuPanel = new Panel();
            MenuPanel.Location = new Point(0, CollapseButton.Bottom + 1);
            MenuPanel.Size = new Size(CollapseButton.Width, 400);

            MainForm.Controls.Add(MenuPanel);

            //Category
            CategorySelector = new System.Windows.Forms.PictureBox();
            CategorySelector.Location = new Point(0, 0);
            CategorySelector.Size = new Size(MenuPanel.Width, 50);
            CategorySelector.MouseMove += CategorySelector_MouseMove;
            CategorySelector.MouseLeave += CategorySelector_MouseLeave;
            CategorySelector.MouseClick += CategorySelector_MouseClick;

            MenuPanel.Controls.Add(CategorySelector);

            //Panels
            CategoryPanel = new Panel[Category.Length];
            Size PanelSize = new Size(CategorySelector.Width, 305);
            Point Point = new Point(0, CategorySelector.Bottom + 1);
            for (int i = 0; i < CategoryPanel.Length; i++)
            {
                CategoryPanel[i] = new Panel();
                CategoryPanel[i].Location = Point;
                CategoryPanel[i].Size = PanelSize;
                CategoryPanel[i].Visible = false;
            }
            MenuPanel.Controls.AddRange(CategoryPanel);
        }

        void CreateCollapseButton()
        {
            CollapseButton = new System.Windows.Forms.PictureBox();
            CollapseButton.Size = new Size(652, 14);
            CollapseButton.Location = new Point(0, 168);
            CollapseButton.MouseEnter += CollapseButton_MouseEnter;
            CollapseButton.MouseLeave += CollapseButton_MouseLeave;
            CollapseButton.MouseClick += CollapseButton_MouseClick;
            // The double-click event runs the same handler, so a fast second click reported as a
            // double-click still toggles.
            CollapseButton.MouseDoubleClick += CollapseButton_MouseClick;
            MainForm.Controls.Add(CollapseButton);

            DrawCollapseButton(false);
        }

        /// <summary>
        /// A gray ramp with alpha rising by 5 per row upward, 80 at row 12 to 140 at row 0, then a
        /// warm wash, a faint yellow tint on hover and a 14 x 14 arrow at x = (652 - 14) / 2 = 319.
        /// </summary>
        void DrawCollapseButton(bool Hover)
        {
            Bitmap image = new Bitmap(CollapseButton.Width, CollapseButton.Height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                int RowAlpha = 80;
                for (int y = 0; y < image.Height; y += 1)
                {
                    using (SolidBrush RowBrush = new SolidBrush(Color.FromArgb(RowAlpha, 150, 150, 150)))
                        graphics.FillRectangle(RowBrush, 0, image.Height - y - 2, image.Width, 1);
                    RowAlpha += 5;
                }

                int Alpha = 150;
                using (SolidBrush AlphaBrush = new SolidBrush(Color.FromArgb(Alpha, 255, 245, 240)))
                    graphics.FillRectangle(AlphaBrush, 0, 0, image.Width, image.Height);

                if (Hover)
                    using (System.Drawing.SolidBrush HoverBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(32, System.Drawing.Color.Yellow)))
                        graphics.FillRectangle(HoverBrush, 0, 0, image.Width, image.Height);

                if (IsCollapsed)
                    graphics.DrawImage(Icons.ExpandArrow(), (CollapseButton.Width - CollapseButton.Height) / 2, 0, CollapseButton.Height, CollapseButton.Height);
                else
                    graphics.DrawImage(Icons.CollapseArrow(), (CollapseButton.Width - CollapseButton.Height) / 2, 0, CollapseButton.Height, CollapseButton.Height);

                CollapseButton.Image?.Dispose();
                CollapseButton.Image = image;
            }
        }

        void CollapseButton_MouseEnter(object Sender, EventArgs Args)
        {
            DrawCollapseButton(true);
        }

        void CollapseButton_MouseLeave(object Sender, EventArgs Args)
        {
            DrawCollapseButton(false);
        }

        /// <summary>
        /// Args may be null; otherwise only the left button counts. The bar is redrawn as hovered,
        /// and that redraw flips its arrow.
        /// </summary>
        void CollapseButton_MouseClick(object Sender, MouseEventArgs Args)
        {
            if (Args != null && Args.Button != MouseButtons.Left)
                return;

            ToggleCollapse();
            DrawCollapseButton(true);
        }

        void ToggleCollapse()
        {
            IsCollapsed = !IsCollapsed;
            // The form is 358 pixels shorter when collapsed and taller when expanded, so calls
            // must alternate to keep the height consistent.
            MainForm.Height += 358 * (IsCollapsed ? -1 : 1);
        }

        void CategorySelector_MouseMove(object Sender, MouseEventArgs Args)
        {
            int Index = PaneAt(Args.X);
            // Repaints only when the pointer crosses into a different tab.
            if (Index == this.MouseOverIndex)
                return;

            this.MouseOverIndex = Index;
            DrawCategorySelector();
        }

        void CategorySelector_MouseLeave(object Sender, EventArgs Args)
        {
            this.MouseOverIndex = -1;
            DrawCategorySelector();
        }

        void CategorySelector_MouseClick(object Sender, MouseEventArgs Args)
        {
            if (Args.Button != MouseButtons.Left)
                return;

            int Index = PaneAt(Args.X);
            if (Index == SelectedPane)
                return;

            SelectPane(Index);
            DrawCategorySelector();
        }

        /// <summary>
        /// Out-of-range indexes fall back to 0. Focus goes to the favorites or stations search box
        /// through those panes' static instances, so CreatePanes must have built them; other tabs
        /// focus the form.
        /// </summary>
        public void SelectPane(int Pane, bool Redraw = false)
        {
            if (Pane < 0 || Pane > 4)
                Pane = 0;

            CategoryPanel[SelectedPane].Visible = false;
            CategoryPanel[Pane].Visible = true;
            SelectedPane = Pane;

            if (Pane == 0)
                FavoritesPanel.instance.FocusSearchBox();
            else if (Pane == 1)
                StationToolbar.instance.FocusSearchBox();
            else
                MainForm.Focus();

            if (Redraw)
                DrawCategorySelector();
        }

        int PaneAt(int X)
        {
            // Divides by the tab width in floating point: 652 / 5 = 130.4, so x = 300 gives 2.3,
            // truncated to tab 2.
            return (int)(X / ((double)CategorySelector.Width / Category.Length));
        }

        /// <summary>
        /// A gray ramp over the top 42 rows with alpha rising from 50 by 4, an 8 pixel dark red
        /// strip at the bottom, a black wash, then the selected tab tinted in its own color.
        /// </summary>
        void DrawCategorySelector()
        {
            Bitmap image = new Bitmap(CategorySelector.Size.Width, CategorySelector.Size.Height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                int RowAlpha = 50;
                for (int y = 0; y < image.Height - 8; y += 1)
                {
                    using (SolidBrush RowBrush = new SolidBrush(Color.FromArgb(RowAlpha, 150, 150, 150)))
                        graphics.FillRectangle(RowBrush, 0, y, image.Width, 1);
                    RowAlpha += 4;
                }
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(70, 40, 40)), 0, image.Height - 8, image.Width, 8);

                int Alpha = 115;
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(Alpha, Color.Black)), 0, 0, image.Width, image.Height);

                Color PaneColor = Color.White;
                switch (SelectedPane)
                {
                    case 0:
                        PaneColor = Color.FromArgb(255, 75, 75);
                        break;

                    case 1:
                        PaneColor = Color.FromArgb(75, 75, 255);
                        break;

                    case 2:
                        PaneColor = Color.FromArgb(255, 255, 50);
                        break;

                    case 3:
                        PaneColor = Color.FromArgb(Color.LightBlue.R - 30, Color.LightBlue.G - 30, Color.LightBlue.B);
                        break;

                    case 4:
                        PaneColor = Color.FromArgb(75, 255, 75);
                        break;
                }

                // Integer division can leave a gap, so the width gets one extra pixel: tab 1
                // starts at 652 * 1 / 5 = 130 and is 131 wide.
                graphics.FillRectangle(new SolidBrush(Color.FromArgb(Alpha, PaneColor)), image.Width * SelectedPane / Category.Length, 0, image.Width / Category.Length + 1, image.Height);

                using (Font Font = new Font(Strings.FontName(), 11f))
                using (Font Font2 = new Font(Strings.FontName(), 11f, FontStyle.Bold))
                using (Brush Brush = new SolidBrush(Color.White))
                using (Brush Brush2 = new SolidBrush(Color.FromArgb(32, 255, 255, 255)))
                for (int i = 0; i < Category.Length; i++)
                {
                    if (MouseOverIndex == i)
                        graphics.FillRectangle(Brush2, i * image.Width / Category.Length, 0, image.Width / Category.Length + 1, image.Height);

                    Font TextFont = Font;
                    if (SelectedPane == i)
                        TextFont = Font2;
                    SizeF TextSize = graphics.MeasureString(Category[i], TextFont);
                    // (2i + 1) * width / 5 is twice the tab's center, so subtracting the text
                    // width and halving gives the left edge; the extra 9 pixels put the label
                    // below the icon.
                    graphics.DrawString(Category[i], TextFont, Brush, ((2 * i + 1) * image.Width / Category.Length - TextSize.Width) / 2, 9 + (image.Height - TextSize.Height) / 2);
                }

                double PaneWidth = (double)image.Width / Category.Length;
                Bitmap[] PaneIcons = new Bitmap[Category.Length];
                PaneIcons[0] = Icons.FavoritesIcon();
                PaneIcons[1] = Icons.StationsIcon();
                PaneIcons[2] = Icons.StripIcon();
                PaneIcons[3] = Icons.OptionsIcon();
                PaneIcons[4] = Icons.AboutIcon();
                for (int i = 0; i < Category.Length; i++)
                {
                    // Dividers sit on every tab's left edge except the first; each 28 x 28 icon is
                    // centered, e.g. tab 1 at 130.4 + (130.4 - 28) / 2 = 181.6, truncated to 181.
                    if (i != 0)
                        using (SolidBrush LineBrush = new SolidBrush(Color.Black))
                        using (Pen LinePen = new Pen(LineBrush))
                            graphics.DrawLine(LinePen, new Point(image.Width * i / Category.Length, 0), new Point(image.Width * i / Category.Length, image.Height));

                    graphics.DrawImage(PaneIcons[i], (int)(PaneWidth * i + (PaneWidth - 28) / 2), 0, 28, 28);
                }
                CategorySelector.Image?.Dispose();
                CategorySelector.Image = image;
            }
        }
    }
}
