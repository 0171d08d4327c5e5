/*
 * A PictureBox that shows an uppercase caption on a framed dark tile and re-renders itself with a
 * light overlay while the pointer is over it. One background bitmap, built once and shared by all
 * instances, is copied for every render, and each render replaces and disposes the previous image.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace App.Menu
{
	public class MenuEntry : System.Windows.Forms.PictureBox
	{
		private static readonly System.Drawing.Size SelectedBoxSize = new System.Drawing.Size(216, 38);
		private static readonly int BorderSize = 4;
		private static readonly System.Drawing.Font NameFont = new System.Drawing.Font(Localization.Strings.FontName(), 11f);
		private static readonly System.Drawing.Brush OverBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(50, 225, 225, 225));
		/// <summary>
		/// Static initializers run in text order, so this must stay below SelectedBoxSize and
		/// BorderSize; placed above them, CreateBackground would read their unset values.
		/// </summary>
		private static readonly System.Drawing.Image Background = CreateBackground();

		protected bool isMouseOver;
		protected string caption;

		public MenuEntry(string caption)
		{
			// A null caption throws here.
			this.caption = caption.ToUpperInvariant();
			Width = SelectedBoxSize.Width;
			isMouseOver = false;
			Image = RenderImage();

			MouseEnter += OnEntryMouseEnter;
			MouseLeave += OnEntryMouseLeave;
		}

		private static System.Drawing.Image CreateBackground()
		{
			System.Drawing.Bitmap image = new System.Drawing.Bitmap(SelectedBoxSize.Width, SelectedBoxSize.Height);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
			{
				g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(60, 60, 60)), 0, 0, image.Width, image.Height);
				// Leaves a 4-pixel grey frame: the black inner area is 208×30 on the 216×38 tile.
				g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Black), BorderSize, BorderSize, SelectedBoxSize.Width - 2 * BorderSize, SelectedBoxSize.Height - 2 * BorderSize);
			}
			return image;
		}

		private System.Drawing.Image RenderImage()
		{
			// Draws on a copy so the shared background is never altered.
			System.Drawing.Bitmap image = new System.Drawing.Bitmap(Background);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
			{
				if (isMouseOver)
					g.FillRectangle(OverBrush, 0, 0, Width, Height);

				System.Drawing.SizeF textSize = g.MeasureString(caption, NameFont);
				System.Drawing.Font font = NameFont;
				// Runs at least once, so the caption is never drawn above 10 points; it shrinks by
				// 1 point until the text fits in 216 − 8 − 4 = 204 pixels. Each replaced font is
				// disposed except NameFont, which all instances share.
				do
				{
					System.Drawing.Font previous = font;
					font = new System.Drawing.Font(font.FontFamily, font.Size - 1f);
					if (previous != NameFont)
						previous.Dispose();
					textSize = g.MeasureString(caption, font);
				} while (textSize.Width > SelectedBoxSize.Width - 2 * BorderSize - 4);

				// Disposes the last font made by the loop, which is never NameFont.
				using (font)
				using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
					g.DrawString(caption, font, brush, (SelectedBoxSize.Width - textSize.Width + 1f) / 2f, (SelectedBoxSize.Height - textSize.Height) / 2f);

				using (System.Drawing.Font smallFont = new System.Drawing.Font(Localization.Strings.FontName(), 6f))
				using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.LightGoldenrodYellow))
				{
					// The control's Name is drawn in 6-point type, centred along the top edge.
					textSize = g.MeasureString(Name, smallFont);
					g.DrawString(Name, smallFont, brush, (image.Width - textSize.Width) / 2f, -2f);
				}
			}
			return image;
		}

		private void OnEntryMouseEnter(object sender, System.EventArgs e)
		{
			isMouseOver = true;
			Image?.Dispose();
			Image = RenderImage();
		}
		private void OnEntryMouseLeave(object sender, System.EventArgs e)
		{
			isMouseOver = false;
			Image?.Dispose();
			Image = RenderImage();
		}
	}
}
