/*
 * Drop-down selectors over catalogue objects: each list holds a shared "all" entry first, then the
 * loaded items, and is drawn into a bitmap with the chosen item in the header and, when open, up
 * to eight rows and a scroll bar. A chosen item goes to StationManager.instance.SetNewSelection.
 * The country selector loads its sorted countries and applies the given id when built; the
 * location and genre selectors load nothing in their constructors. Each subclass keeps its latest
 * instance in a static field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrivoNor.Model;

namespace App.Menu
{
    /// <summary>
    /// Drop-down list of catalogue objects above the stations pane, in the manner of the stream
    /// list. Its first item, with Id 0, stands for all of them; a pick narrows the pane through
    /// StationManager.SetNewSelection.
    /// </summary>
    public abstract class NamedObjectSelector : CollapsibleListBase<NamedObject>
    {
        private static readonly Brush SelectedBrush = new SolidBrush(Color.FromArgb(100, 100, 130, 130));
        /// <summary>
        /// The same object is put at the head of every list loaded, with Id 0.
        /// </summary>
        private readonly NamedObject allItem;
        private List<NamedObject> items;

        protected NamedObjectSelector(int x, int y, Panel parent, NamedObject allItem)
        {
            this.allItem = allItem;
            CreateBox(x, y, parent);
        }

        protected override int ChoiceCount()
        {
            return 8;
        }

        protected override int ChoicePadding()
        {
            return 2;
        }

        protected override int ScrollBarWidth()
        {
            return 8;
        }

        public override List<NamedObject> Items()
        {
            return items;
        }

        protected override void SetItems(List<NamedObject> option)
        {
            items = option;
        }

        protected override Size DefaultBoxSize()
        {
            return new Size(216, 38);
        }

        /// <summary>
        /// A small picture drawn before an item's name, or null.
        /// </summary>
        protected virtual Image ItemImage(NamedObject item)
        {
            return null;
        }

        /// <summary>
        /// Shows the list after the item for all of them and selects the item with the id of the
        /// given option, or that first item, without applying the selection.
        /// </summary>
        public override void LoadItems(List<NamedObject> list, NamedObject selectedOption, bool toEnd)
        {
            // Insert changes the caller's list, so the "all" item is first in it too.
            list.Insert(0, allItem);
            SetItems(list);
            FirstItem = 0;
            // FindIndex gives -1 for a null option or an unmatched id, and Max turns that into 0,
            // the "all" item; an option with Id 0 also lands there.
            SelectedIndex = Math.Max(0, list.FindIndex(item => selectedOption != null && item.Id == selectedOption.Id));
            SelectedObject = list[SelectedIndex];
            // The highest first row that still fills the window: 12 items with 8 rows give 4,
            // while 5 items give 0.
            LastLine = Math.Max(0, list.Count - ChoiceCount());
            // The thumb takes the track height less 2 in the ratio of visible rows to all rows, in
            // integer steps: a track of 100 with 12 items gives 98 * 8 / 12 = 65; with eight items
            // or fewer it fills the track.
            SB_Rec = new Rectangle(BB_Rec.Left, BB_Rec.Top + 1, BB_Rec.Width, (BB_Rec.Height - 2) * ChoiceCount() / (LastLine + ChoiceCount()));
            Redraw();
        }

        /// <summary>
        /// Selects the item with the id, or the first item when none has it, and applies it.
        /// </summary>
        public void Select(uint id)
        {
            // Needs LoadItems to have run first, since items is read here; unlike LoadItems this
            // also applies the pick.
            SelectedIndex = Math.Max(0, items.FindIndex(item => item.Id == id));
            SelectedObject = items[SelectedIndex];
            ApplySelection(true);
            Redraw();
        }

        protected override void ApplySelection(bool reset)
        {
            StationManager.instance.SetNewSelection(SelectedObject);
        }

        protected override void Redraw()
        {
            // Drawing goes onto a new bitmap copied from the open or closed image, so the template
            // images stay unchanged.
            Bitmap image = new Bitmap(isOpen ? OpenImage : ClosedImage);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                int padding = ChoicePadding();
                if (SelectedObject != null)
                    DrawItem(graphics, SelectedObject, new Rectangle(padding + 2, padding, SelectedBoxSize.Width - 2 * padding - 4, SelectedBoxSize.Height - 2 * padding), FontStyle.Bold);
                // MouseOver -1 marks the pointer over the header, and -3 lightens the thumb
                // further down.
                if (MouseOver == -1)
                    graphics.FillRectangle(OverBrush, 0, 0, SelectedBoxSize.Width, SelectedBoxSize.Height);
                if (isOpen)
                {
                    // Stops after eight rows or at the end of the list, whichever comes first.
                    for (int row = 0; row < ChoiceCount() && FirstItem + row < items.Count; row++)
                    {
                        // The selected row's shading takes precedence over hover shading.
                        if (SelectedIndex == FirstItem + row)
                            graphics.FillRectangle(SelectedBrush, ChoiceRec[row]);
                        else if (MouseOver == row)
                            graphics.FillRectangle(OverBrush, ChoiceRec[row]);
                        DrawItem(graphics, items[FirstItem + row], ChoiceRec[row], FontStyle.Regular);
                    }
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(70, 70, 60)), BB_Rec);
                    graphics.FillRectangle(new SolidBrush(MouseOver == -3 ? Color.FromArgb(91, 130, 165) : Color.FromArgb(78, 111, 141)), SB_Rec.Left + 1, SB_Rec.Top, SB_Rec.Width - 2, SB_Rec.Height);
                }
            }
            Box.Image = image;
        }

        private void DrawItem(Graphics graphics, NamedObject item, Rectangle rect, FontStyle style)
        {
            Image picture = ItemImage(item);
            if (picture != null)
            {
                // The picture is scaled to 30 by 20 and centred vertically; the text then starts
                // 34 pixels in, leaving a 4-pixel gap.
                graphics.DrawImage(picture, rect.Left, rect.Top + (rect.Height - 20) / 2, 30, 20);
                rect = new Rectangle(rect.Left + 34, rect.Top, rect.Width - 34, rect.Height);
            }
            // Names shrink from 10 down to 7 points to fit, then get an ellipsis.
            DrawingHelper.DrawText(item.Name, graphics, rect, Color.White, style, 10, 7);
        }
    }

    public class CountrySelector : NamedObjectSelector
    {
        public static CountrySelector instance;

        public CountrySelector(int x, int y, Panel parent, uint selectedId)
            : base(x, y, parent, new Country(0, Labels.Translate(ChannelManager.cChannelTitles[0])))
        {
            instance = this;
            // Loaded without a preselection; Select then picks the item for selectedId and applies
            // it, falling back to the "all" item.
            LoadItems(StationManager.instance.Countries.OrderBy(c => c.Name).Cast<NamedObject>().ToList(), null, false);
            Select(selectedId);
        }

        protected override Image ItemImage(NamedObject item)
        {
            return ((Country)item).Flag;
        }
    }

    public class LocationSelector : NamedObjectSelector
    {
        public static LocationSelector instance;

        public LocationSelector(int x, int y, Panel parent)
            : base(x, y, parent, new Location(0, Labels.Translate(ChannelManager.cChannelTitles[1])))
        {
            instance = this;
        }
    }

    public class GenreSelector : NamedObjectSelector
    {
        public static GenreSelector instance;

        public GenreSelector(int x, int y, Panel parent)
            : base(x, y, parent, new Genre(0, Labels.Translate(ChannelManager.cChannelTitles[2]), 0))
        {
            instance = this;
        }
    }
}
