/*
 * Runs the options tab as a vertical list of clickable rows. Some rows are section headers and the
 * rest are on/off switches whose values live in one bool array indexed by OptionEntry. The
 * constructor registers the instance on MainWindow, loads saved values, then builds one PictureBox
 * per row and paints each as a bitmap. A click on a switch flips it through SetOption, rewrites
 * the whole options file and repaints. Hover state per row only changes how that row is painted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Localization;
using BrivoNor;
using BrivoNor.Model;

namespace App.Menu
{
    public class OptionsMenu
    {
        readonly Pen PeriPen = new Pen(new SolidBrush(Color.FromArgb(75, Color.White)), 2);
        readonly Brush BackgroundBrush = new SolidBrush(Color.FromArgb(25, 25, 25));
        readonly Brush BackgroundOverBrush = new SolidBrush(Color.FromArgb(50, 50, 50));
        readonly Brush BackgroundCategoryBrush = new SolidBrush(Color.FromArgb(75, 100, 120));
        readonly Font CategoryFont = new Font(Strings.FontName(), 10F, FontStyle.Bold);
        readonly Font OptionFont = new Font(Strings.FontName(), 10F);
        /// <summary>
        /// Header rows, here indexes 0, 5 and 8, which are painted differently and ignore clicks.
        /// This array, OptionString, Option and OptionEntry are all indexed by the same row number,
        /// so they must keep the same length and order.
        /// </summary>
        readonly bool[] isCategory = new bool[] { true, false, false, false, false, true, false, false, true, false, false };

        readonly String[] OptionString = new string[]
        {
            Labels.Translate(Strings.GeneralLabel()),
            Labels.Translate(Strings.TaskbarLabel()),
            Labels.Translate(Strings.PlayingSongLabel()),
            Labels.Translate(Strings.YoutubeOnClickLabel()),
            Labels.Translate(Strings.VLinkLabel()),
            Labels.Translate(Strings.StartupLabel()),
            Labels.Translate(Strings.LastPlayedLabel()),
            Labels.Translate(Strings.LastPositionLabel()),
            Labels.Translate(Strings.StatsCategoryLabel()),
            Labels.Translate(Strings.StatsLabel()),
            Labels.Translate(Strings.AutoRateLabel()),
        };

        /// <summary>
        /// Current value of each row, indexed by (int)OptionEntry; these literals are the defaults
        /// that stay when the file is missing or lacks a key.
        /// </summary>
        readonly bool[] Option = new bool[]
        {
            true,
            true,
            true,
            true,
            false,
            true,
            true,
            false,
            true,
            true,
            true,
        };

        /// <summary>
        /// Each member's value is its row index, which is how the casts in the click handler,
        /// GetOption and SetOption find the matching label and value.
        /// </summary>
        public enum OptionEntry
        {
            General = 0,
            Taskbar,
            PlayingSong,
            YoutubeOnClick,
            VLink,

            Startup,
            LastPlayed,
            LastPosition,

            StatsCat,
            Stats,
            AutoRate,
        };

        /// <summary>
        /// Box[i] shows row i and MStatus[i] records whether the pointer is over it; both are sized
        /// from OptionString.
        /// </summary>
        PictureBox[] Box;
        MouseStatus[] MStatus;
        Panel WorkingPanel;

        public OptionsMenu(Panel Panel)
        {
            // Registered before LoadOptions, which can run SetOption's side effects; loading does
            // not need Box, since SetOption never touches the rows.
            MainWindow.Options = this;
            LoadOptions();
            WorkingPanel = Panel;

            new Views.MenuButton(225, 12, WorkingPanel, Strings.OptionsTitle());

            Box = new PictureBox[OptionString.Length];
            MStatus = new MouseStatus[Box.Length];

            for (int i = 0; i < Box.Length; i++)
            {
                Box[i] = new PictureBox();
                Box[i].Size = new Size(WorkingPanel.Width - 2, 21);
                // Rows are 21 pixels high with a 1 pixel gap from y = 64, so row 3 sits at 64 + 3
                // * 22 = 130.
                Box[i].Location = new Point(1, 64 + i * (Box[i].Height + 1));
                Box[i].MouseClick += Box_MouseClick;
                Box[i].MouseEnter += Box_MouseEnter;
                Box[i].MouseLeave += Box_MouseLeave;
                MStatus[i] = MouseStatus.Out;
            }

            WorkingPanel.Controls.AddRange(Box);

            DrawBoxes();
        }

        /// <summary>
        /// Reads alternating key and value lines. A recognized key consumes the next line through
        /// ++i, and other lines are skipped one at a time. Values go through SetOption, so VLink
        /// and AutoRate apply their side effects as a click would. A value bool.Parse rejects, or a
        /// key on the last line, throws; the empty catch then ends loading, keeping options already
        /// read and defaults for the rest.
        /// </summary>
        void LoadOptions()
        {
            try { Directory.CreateDirectory(FileUtil.GetPath(Strings.SettingsFolder())); } catch { }

            try
            {
                if (FileUtil.Exists(Strings.SettingsFolder(), Strings.OptionsFile()))
                {
                    String[] File = FileUtil.ReadAllLines(Strings.SettingsFolder(), Strings.OptionsFile());
                    for (int i = 0; i < File.Length; i++)
                    {
                        String Key = File[i];
                        if (Key == Strings.LastPlayedKey())
                            SetOption(OptionEntry.LastPlayed, bool.Parse(File[++i]));
                        else if (Key == Strings.StatsKey())
                            SetOption(OptionEntry.Stats, bool.Parse(File[++i]));
                        else if (Key == Strings.AutoRateKey())
                            SetOption(OptionEntry.AutoRate, bool.Parse(File[++i]));
                        else if (Key == Strings.TaskbarKey())
                            SetOption(OptionEntry.Taskbar, bool.Parse(File[++i]));
                        else if (Key == Strings.LastPositionKey())
                            SetOption(OptionEntry.LastPosition, bool.Parse(File[++i]));
                        else if (Key == Strings.PlayingSongKey())
                            SetOption(OptionEntry.PlayingSong, bool.Parse(File[++i]));
                        else if (Key == Strings.YoutubeOnClickKey())
                            SetOption(OptionEntry.YoutubeOnClick, bool.Parse(File[++i]));
                        else if (Key == Strings.VLinkKey())
                            SetOption(OptionEntry.VLink, bool.Parse(File[++i]));
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes one key/value pair for each of the eight switch rows, with headers left out.
        /// Convert.ToString gives True or False, which bool.Parse reads back, and the loader
        /// matches by key, so pair order does not matter.
        /// </summary>
        void SaveOptions()
        {
            String[] File = new String[]
            {
                Strings.LastPlayedKey(),
                Convert.ToString(GetOption(OptionEntry.LastPlayed)),

                Strings.StatsKey(),
                Convert.ToString(GetOption(OptionEntry.Stats)),

                Strings.AutoRateKey(),
                Convert.ToString(GetOption(OptionEntry.AutoRate)),

                Strings.TaskbarKey(),
                Convert.ToString(GetOption(OptionEntry.Taskbar)),

                Strings.LastPositionKey(),
                Convert.ToString(GetOption(OptionEntry.LastPosition)),

                Strings.PlayingSongKey(),
                Convert.ToString(GetOption(OptionEntry.PlayingSong)),

                Strings.YoutubeOnClickKey(),
                Convert.ToString(GetOption(OptionEntry.YoutubeOnClick)),

                Strings.VLinkKey(),
                Convert.ToString(GetOption(OptionEntry.VLink)),
            };

            FileUtil.Save(Strings.SettingsFolder(), Strings.OptionsFile(), File);
        }

        public bool GetOption(OptionEntry Entry)
        {
            return Option[(int)Entry];
        }

        /// <summary>
        /// Stores the value and applies the two options that reach outside this class: VLink
        /// connects or disconnects PlaybackHelper, and AutoRate sets Station.AutoRating and
        /// refreshes the main view. Saving and repainting are left to the caller.
        /// </summary>
        private void SetOption(OptionEntry Entry, bool Value)
        {
            Option[(int)Entry] = Value;
            switch (Entry)
            {
                case OptionEntry.VLink:
                    if (Value)
                        PlaybackHelper.Connect(MainWindow.GetInstance());
                    else
                        PlaybackHelper.Disconnect();
                    break;

                case OptionEntry.AutoRate:
                    Station.AutoRating = Value;
                    MainWindow.GetInstance().RefreshView(0);
                    break;
            }
        }

        void DrawBoxes()
        {
            for (int i = 0; i < Box.Length; i++)
                DrawBox(i);
        }

        /// <summary>
        /// Paints one row into a new bitmap and swaps it into its box. Headers use the bold font,
        /// the category background and text at x = 4. Switches put text at x = 21, the row height,
        /// right of a checkbox, and hovering gives them a lighter background.
        /// </summary>
        void DrawBox(int Index)
        {
            Bitmap image = new Bitmap(Box[Index].Width, Box[Index].Height);
            Font Font = OptionFont;
            Brush BackgroundBrush = this.BackgroundBrush;

            using (Graphics G = Graphics.FromImage(image))
            {
                int TextX = 4;
                if (isCategory[Index])
                {
                    Font = CategoryFont;
                    BackgroundBrush = BackgroundCategoryBrush;
                }
                else
                {
                    TextX = image.Height;
                    if (MStatus[Index] != MouseStatus.Out)
                        BackgroundBrush = BackgroundOverBrush;
                }

                G.FillRectangle(BackgroundBrush, 0, 0, image.Width, image.Height);
                using (SolidBrush TextBrush = new SolidBrush(Color.White))
                    G.DrawString(OptionString[Index], Font, TextBrush, TextX, 2);

                if (!isCategory[Index])
                {
                    // White 17 x 17 frame at (2,2) with a 15 x 15 fill at (3,3): steel blue when
                    // on, translucent gray when off.
                    using (SolidBrush BoxBrush = new SolidBrush(Color.White))
                        G.FillRectangle(BoxBrush, 2, 2, image.Height - 4, image.Height - 4);
                    if (Option[Index])
                        using (SolidBrush FillBrush = new SolidBrush(Color.SteelBlue))
                            G.FillRectangle(FillBrush, 3, 3, image.Height - 6, image.Height - 6);
                    else
                        using (SolidBrush FillBrush = new SolidBrush(Color.FromArgb(175, Color.DimGray)))
                            G.FillRectangle(FillBrush, 3, 3, image.Height - 6, image.Height - 6);

                    // The hover hint names the action a click would take: the disable hint in
                    // orange-red when on, the enable hint in gold when off.
                    if (MStatus[Index] != MouseStatus.Out)
                        DrawingHelper.DrawText(Labels.Translate(Option[Index] ? Strings.DisableHint() : Strings.EnableHint()), G, new Rectangle(0, 0, image.Width, image.Height),
                            4, Option[Index] ? Color.OrangeRed : Color.Gold, FontStyle.Regular, 8);
                }
                else
                {
                    // Fading header stripe: alpha is 40 - x / 9 in integer steps, so x = 0 gives
                    // 40 and x = 359 gives 1.
                    for (int x = 0; x < 360; x++)
                        G.FillRectangle(new SolidBrush(Color.FromArgb(40 - (x / 9), Color.White)), x, 1, 2, image.Height - 2);
                }

                G.DrawRectangle(PeriPen, 0, 0, image.Width, image.Height);
                // Each repaint allocates a bitmap, so the previous one is disposed here.
                Box[Index].Image?.Dispose();
                Box[Index].Image = image;
            }
        }

        private int IndexOfBox(object Sender)
        {
            for (int i = 0; i < Box.Length; i++)
                if (Box[i] == Sender)
                    return i;

            return -1;
        }

        /// <summary>
        /// Only left clicks on switch rows count; the new value is saved at once and every row
        /// repainted.
        /// </summary>
        void Box_MouseClick(object Sender, MouseEventArgs Args)
        {
            if (Args.Button != MouseButtons.Left)
                return;

            int Index = IndexOfBox(Sender);
            if (isCategory[Index])
                return;

            SetOption((OptionEntry)Index, !Option[Index]);

            SaveOptions();
            DrawBoxes();
        }

        /// <summary>
        /// Hover changes repaint only the affected row.
        /// </summary>
        void Box_MouseEnter(object Sender, EventArgs Args)
        {
            int Index = IndexOfBox(Sender);

            MStatus[Index] = MouseStatus.Over;
            DrawBox(Index);
        }

        void Box_MouseLeave(object Sender, EventArgs Args)
        {
            int Index = IndexOfBox(Sender);

            MStatus[Index] = MouseStatus.Out;
            DrawBox(Index);
        }
    }
}
