/*
 * Implements a drop-down list drawn entirely into one PictureBox: a header row showing the
 * selection and, when open, a fixed number of rows plus a vertical scroll track with a draggable
 * thumb. Subclasses supply the sizes, the item list, the drawing in Redraw and the reaction to a
 * pick in ApplySelection. The constructor reads those sizes once to lay out every rectangle and to
 * prebuild the closed and open background bitmaps. Mouse handlers update the shared fields
 * FirstItem, SelectedIndex, MouseOver and the thumb rectangle, then call Redraw. CreateBox must
 * run before any handler or Redraw, since they use Box and SB_Rec.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using BrivoNor;
using BrivoNor.Model;

namespace App.Menu {
    public abstract class CollapsibleListBase<T> {
        protected readonly Size SelectedBoxSize;
        protected readonly Size ChoiceBoxSize;
        /// <summary>
        /// Scroll track at the right edge, starting right under the header and as tall as all the
        /// rows together.
        /// </summary>
        protected readonly Rectangle BB_Rec;
        /// <summary>
        /// One hit and paint rectangle per visible row, below the header, in box coordinates.
        /// </summary>
        protected readonly Rectangle[] ChoiceRec;
        protected int SelectedIndex;
        /// <summary>
        /// Hover code read by Redraw: -4 nothing, -3 the thumb, -2 the track, -1 the header, and 0
        /// or more a visible row index.
        /// </summary>
        protected int MouseOver = -4;
        /// <summary>
        /// Index into Items() of the item shown in the top visible row, kept between 0 and
        /// LastLine.
        /// </summary>
        protected int FirstItem;
        /// <summary>
        /// Largest allowed FirstItem; 0 disables both Scroll and thumb dragging.
        /// </summary>
        protected int LastLine;
        /// <summary>
        /// Distance from the thumb top to the point where the left button grabbed it; a positive
        /// value marks a drag in progress, and mouse-up resets it to 0.
        /// </summary>
        protected int CatchedAt;
        protected bool paintFlag;
        /// <summary>
        /// True while the list is open and showing its rows.
        /// </summary>
        public bool isOpen;
        /// <summary>
        /// Thumb rectangle inside BB_Rec; its top encodes FirstItem.
        /// </summary>
        protected Rectangle SB_Rec;
        protected PictureBox Box;
        public T SelectedObject;
        protected string Name;
        protected Image ClosedImage;
        protected Image OpenImage;

        protected abstract int ChoiceCount();

        protected abstract int ChoicePadding();

        protected abstract int ScrollBarWidth();

        public abstract List<T> Items();

        protected abstract void SetItems(List<T> option);

        protected abstract Size DefaultBoxSize();

        protected CollapsibleListBase() {
            SelectedBoxSize = this.DefaultBoxSize();
            // With the StreamListBox values (box 74x24, bar 5, padding 2) a row is 74-5-1=68 wide
            // and 24-4+2-6=16 tall.
            ChoiceBoxSize = new Size(SelectedBoxSize.Width - this.ScrollBarWidth() - 1, SelectedBoxSize.Height - 2 * this.ChoicePadding() + 2 - 6);
            // The same values give a track at x=67, y=24, 5 wide and (16+2)*6-2+1=107 tall, so it
            // ends at y=131.
            BB_Rec = new Rectangle(SelectedBoxSize.Width - this.ScrollBarWidth() - this.ChoicePadding(), SelectedBoxSize.Height, this.ScrollBarWidth(), (ChoiceBoxSize.Height + 2) * this.ChoiceCount() - this.ChoicePadding() + 1);

            // Starts with an empty list so Items() is non-null before LoadItems runs.
            this.SetItems(new List<T>());
            // Rows must exist before the bitmaps are built, because BuildOpenImage paints into
            // ChoiceRec.
            ChoiceRec = this.BuildChoiceRects();
            ClosedImage = this.BuildClosedImage();
            OpenImage = this.BuildOpenImage();
        }

        /// <summary>
        /// Creates the box on the parent, with the placeholder thumb filling the track until the
        /// first load of items.
        /// </summary>
        protected void CreateBox(int x, int y, Control parent) {
            Box = new PictureBox();
            Box.Size = SelectedBoxSize;
            Box.Location = new Point(x, y);
            Box.MouseMove += OnBodyMouseMove;
            Box.MouseDown += OnBodyMouseDown;
            Box.MouseUp += OnBodyMouseUp;
            Box.MouseLeave += OnBodyMouseLeave;
            parent.Controls.Add(Box);
            Box.BringToFront();
            // The thumb sits one pixel inside the track on every side.
            SB_Rec = new Rectangle(BB_Rec.Left + 1, BB_Rec.Top + 1, BB_Rec.Width - 2, BB_Rec.Height - 2);
        }

        //* 鼠标和键盘事件
        protected void OnBodyMouseMove(object sender, MouseEventArgs e) {
            int top;
            // Dragging moves the thumb with the pointer, clamped inside the track, then maps its
            // offset to a first row.
            if (CatchedAt > 0) {
                if (LastLine > 0) {
                    top = e.Y - CatchedAt;
                    if (top <= BB_Rec.Top)
                        top = BB_Rec.Top + 1;
                    else if (top >= BB_Rec.Bottom - SB_Rec.Height)
                        top = BB_Rec.Bottom - 1 - SB_Rec.Height;
                    //top为滚动条Rec.top的计划位置，SB_Rec是滚动条的Rec
                    SB_Rec.Offset(0, top - SB_Rec.Top);

                    //滚动方块到下边沿有 BB_Rec.Height - 2 - SB_Rec.Height 个像素
                    //同时滚动方块离顶最远有 LastLine 行
                    int travel = BB_Rec.Height - 2 - SB_Rec.Height;
                    int line = (SB_Rec.Top - BB_Rec.Top - 1) * LastLine / travel;
                    if (line != FirstItem)
                        FirstItem = line;
                }
            }
            else
            {
                // When not dragging, works out the hover code, testing the thumb before the track
                // because the thumb lies inside it.
                if (SB_Rec.Contains(e.Location))
                    MouseOver = -3;
                else if (BB_Rec.Contains(e.Location))
                    MouseOver = -2;
                else
                    MouseOver = (e.Y <= SelectedBoxSize.Height ? -1 : this.ChoiceIndexAt(e.Location));
            }
            Redraw();
        }


        protected void OnBodyMouseLeave(object sender, EventArgs e)
        {
            // Leaving the box collapses an open list, so a pick needs the pointer to stay inside
            // it.
            MouseOver = -4;
            if (isOpen)
                CloseList();
            Redraw();
        }


        protected void OnBodyMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            // Clicks on the track are handled whether or not the list is open.
            if (BB_Rec.Contains(e.Location))
            {
                if (SB_Rec.Contains(e.Location))
                {
                    // Keeps the grab offset so the thumb holds its position relative to the
                    // pointer while moving.
                    CatchedAt = e.Y - SB_Rec.Top;
                    return;
                }
                // Clicking the track above the thumb scrolls up one row, below it down one row.
                if (e.Y < SB_Rec.Top)
                    this.Scroll(1);
                else if (e.Y > SB_Rec.Bottom)
                    this.Scroll(-1);
            }
            else if (isOpen)
            {
                // A miss returns -4, which puts index below FirstItem and fails the first test;
                // clicking the already selected item does nothing and leaves the list open.
                int index = FirstItem + this.ChoiceIndexAt(e.Location);
                if (index >= FirstItem && index < this.Items().Count && index != SelectedIndex)
                {
                    SelectedIndex = index;
                    SelectedObject = this.Items()[SelectedIndex];
                    this.ApplySelection(true);
                    CloseList();
                    Redraw();
                }
            }
            else
            {
                // A click anywhere on the closed box, header included, opens it.
                this.OpenList();
                Redraw();
            }
        }

        protected abstract void Redraw();

        protected abstract void ApplySelection(bool reset);

        protected void OnBodyMouseUp(object sender, MouseEventArgs e)
        { CatchedAt = 0; }
        //* 鼠标和键盘事件

        public abstract void LoadItems(List<T> list, T selectedOption, bool toEnd);

        /// <summary>
        /// Returns the visible row under the point, or -4 when the point is in no row.
        /// </summary>
        private int ChoiceIndexAt(Point point)
        {
            for (int index = 0; index < this.ChoiceCount(); index++)
                if (ChoiceRec[index].Contains(point))
                    return index;
            return -4;
        }

        private Rectangle[] BuildChoiceRects()
        {
            Rectangle[] rects = new Rectangle[this.ChoiceCount()];
            // Rows are stacked with a 2-pixel gap: row i starts at the header height plus
            // (height+2)*i and is inset by the padding on both sides.
            for (int i = 0; i < this.ChoiceCount(); i++)
                rects[i] = new Rectangle(this.ChoicePadding(), SelectedBoxSize.Height + (ChoiceBoxSize.Height + 2) * i, ChoiceBoxSize.Width - 2 * this.ChoicePadding(), ChoiceBoxSize.Height);
            return rects;
        }

        /// <summary> 滚动条. </summary>
        /// <param name="direction">往上或者往下滚动一行</param>
        public void Scroll(int direction)
        {
            // Nothing to scroll when all items fit.
            if (LastLine == 0)
                return;
            // A negative direction moves down the list (FirstItem grows) and a positive one moves
            // up, each by one row and clamped to 0..LastLine.
            if (direction < 0 && FirstItem < LastLine)
                FirstItem++;
            else if (direction > 0 && FirstItem > 0)
                FirstItem--;
            // Places the thumb proportionally: with travel 42 and LastLine 4, FirstItem 2 puts its
            // top at track top+1+21.
            SB_Rec = new Rectangle(SB_Rec.Left, BB_Rec.Top + 1 + (BB_Rec.Height - SB_Rec.Height - 2) * FirstItem / LastLine, SB_Rec.Width, SB_Rec.Height);
            Redraw();
        }

        private void OpenList()
        {
            // Growing the PictureBox to the prebuilt open bitmap's height reveals the rows.
            Box.Height = OpenImage.Height;
            isOpen = true;
        }

        private void CloseList()
        {
            Box.Height = ClosedImage.Height;
            isOpen = false;
        }

        private Image BuildOpenImage()
        {
            // Tall enough for the header, every row with its 2-pixel gap, and 2 extra pixels.
            Bitmap image = new Bitmap(SelectedBoxSize.Width, SelectedBoxSize.Height + (ChoiceBoxSize.Height + 2) * this.ChoiceCount() + 2);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, 60, 60)))
                    graphics.FillRectangle(brush, 0, 0, image.Width, image.Height);
                // Paints the header interior, then lays a translucent light wash over the whole
                // image; rows are repainted solid afterwards, so the header and frame keep the
                // wash while each row stays black.
                graphics.FillRectangle(CollapsibleListBase<T>.BackBrush, this.ChoicePadding(), this.ChoicePadding(), SelectedBoxSize.Width - 2 * this.ChoicePadding(), SelectedBoxSize.Height - 2 * this.ChoicePadding());
                graphics.FillRectangle(CollapsibleListBase<T>.OverBrush, 0, 0, image.Width, image.Height);
                for (int index = 0; index < this.ChoiceCount(); index++)
                    graphics.FillRectangle(CollapsibleListBase<T>.BackBrush, ChoiceRec[index]);
            }
            return image;
        }

        private Image BuildClosedImage()
        {
            Bitmap image = new Bitmap(SelectedBoxSize.Width, SelectedBoxSize.Height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, 60, 60)))
                    graphics.FillRectangle(brush, 0, 0, image.Width, image.Height);
                using (SolidBrush brush = new SolidBrush(Color.Black))
                    graphics.FillRectangle(brush, this.ChoicePadding(), this.ChoicePadding(), SelectedBoxSize.Width - 2 * this.ChoicePadding(), SelectedBoxSize.Height - 2 * this.ChoicePadding());
            }
            return image;
        }

        /// <summary>
        /// Solid black fill for the rows and the header interior.
        /// </summary>
        private static readonly Brush BackBrush = new SolidBrush(Color.Black);

        /// <summary>
        /// Translucent light gray, protected so subclasses can draw with it too.
        /// </summary>
        protected static readonly Brush OverBrush = new SolidBrush(Color.FromArgb(50, 225, 225, 225));
    }
}
