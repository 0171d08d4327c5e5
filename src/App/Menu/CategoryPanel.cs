/*
 * Builds a two-tab switcher on the main window: a 260×26 picture strip drawn by hand and, below
 * it, two panels of the same width in the same spot, of which only the selected one is visible.
 * Panel 0 goes to SimilarStationsPanel and panel 1 to RecentStationsPanel, matching the icons and
 * captions drawn on the left and right halves. Clicks, moves and leaves on the strip update
 * _selectedCategory and _mouseStatus, and each change repaints the whole strip through
 * DrawSelector.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace App.Menu
{
	public class CategoryPanel
	{
		private MainWindow _mainWindow;

		private PictureBox _categorySelector;
		/// <summary>
		/// Hit areas of the two halves: i * (1 + 130) gives x 0–129 and 131–260, so column 130,
		/// where the divider line is drawn, belongs to neither.
		/// </summary>
		private Rectangle[] _buttonRec;

		private Panel[] _workingPanels;
		private byte _selectedCategory;
		/// <summary>
		/// Index of the hovered half, or -1 when the pointer is over neither.
		/// </summary>
		private int _mouseStatus;

		public CategoryPanel()
		{
			_mainWindow = MainWindow.GetInstance();

			_categorySelector = new System.Windows.Forms.PictureBox();
			_categorySelector.Size = new System.Drawing.Size(260, 26);
			_categorySelector.Location = new System.Drawing.Point(1, 1);
			_categorySelector.MouseClick += OnSelectorClick;
			_categorySelector.MouseMove += OnSelectorMouseMove;
			_categorySelector.MouseLeave += OnSelectorMouseLeave;
			_mainWindow.Controls.Add(_categorySelector);

			_mouseStatus = -1;

			_buttonRec = new System.Drawing.Rectangle[2];
			_workingPanels = new System.Windows.Forms.Panel[2];

			for (int i = 0; i < _workingPanels.Length; i++)
			{
				_buttonRec[i] = new System.Drawing.Rectangle(i * (1 + _categorySelector.Width / 2), 0, _categorySelector.Width / 2, _categorySelector.Height);

				_workingPanels[i] = new System.Windows.Forms.Panel();
				_workingPanels[i].Size = new System.Drawing.Size(_categorySelector.Width, 139);
				// Both panels sit just under the strip at y = 27 and differ only in Visible.
				_workingPanels[i].Location = new System.Drawing.Point(_categorySelector.Left, _categorySelector.Bottom);
				_workingPanels[i].Visible = false;
			}

			_mainWindow.Controls.AddRange(_workingPanels);

			new SimilarStationsPanel(_workingPanels[0]);
			new RecentStationsPanel(_workingPanels[1]);

			// Set to 1 so that SelectCategory(0) gets past its early return; it hides panel 1,
			// shows panel 0 and draws the strip for the first time. Left at its default 0, no
			// panel would be shown and the strip would have no image.
			_selectedCategory = 1;
			SelectCategory(0);
		}

		/// <summary>
		/// Paints into a fresh bitmap, then swaps it in and disposes the old image, so repeated
		/// hover redraws don't keep old bitmaps alive.
		/// </summary>
		private void DrawSelector()
		{
			System.Drawing.Bitmap image = new System.Drawing.Bitmap(_categorySelector.Width, _categorySelector.Height);

			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
			{
				for (int y = 0; y < image.Height; y++)
				{
					// Per-row gradient. The channel values stay within 0–255 only while y is at
					// most 72, so a strip taller than 73 rows would make FromArgb throw; at y = 25
					// the left half gets (139, 159, 114).
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(89 + y * 2, 109 + y * 2, 39 + y * 3)))
						g.FillRectangle(brush, 0, y, _buttonRec[0].Width, 1);
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(139 + y, 69 + y * 2, 19 + y * 3)))
						g.FillRectangle(brush, _buttonRec[1].Left, y, _buttonRec[1].Width, 1);
				}

				for (int i = 0; i < _buttonRec.Length; i++)
				{
					// The bottom 5-pixel bar marks state: bright white for the selected half, dark
					// for the other, lightened again when that other half is hovered. The selected
					// half ignores hover.
					if (_selectedCategory == i)
					{
						using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(140, System.Drawing.Color.White)))
							g.FillRectangle(brush, _buttonRec[i].Left, image.Height - 5, _buttonRec[i].Width, 5);
						continue;
					}

					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(150, System.Drawing.Color.Black)))
						g.FillRectangle(brush, _buttonRec[i].Left, image.Height - 5, _buttonRec[i].Width, 5);

					if (_mouseStatus == i)
					{
						using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, System.Drawing.Color.White)))
							g.FillRectangle(brush, _buttonRec[i].Left, image.Height - 5, _buttonRec[i].Width, 5);
					}
				}

				using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
				using (System.Drawing.Pen pen = new System.Drawing.Pen(brush, 1f))
					g.DrawLine(pen, image.Width / 2, 0, image.Width / 2, image.Height);

				g.DrawImage(Icons.SimilarStations(), _buttonRec[0].Left, 0, _categorySelector.Height, _categorySelector.Height);
				g.DrawImage(Icons.RecentStations(), _buttonRec[1].Left, 0, _categorySelector.Height, _categorySelector.Height);

				// Captions sit right of each square icon: on the 260×26 strip they start at x 26
				// and x 158, each 102 pixels wide.
				DrawingHelper.DrawText(Labels.Translate(Localization.Strings.SimilarStationsCaption()), g, new System.Drawing.Rectangle(image.Height, 0, image.Width / 2 - image.Height - 2, image.Height), System.Drawing.Color.White, System.Drawing.FontStyle.Regular, 10, 7);
				DrawingHelper.DrawText(Labels.Translate(Localization.Strings.RecentStationsCaption()), g, new System.Drawing.Rectangle(image.Width / 2 + image.Height + 2, 0, image.Width / 2 - image.Height - 2, image.Height), System.Drawing.Color.White, System.Drawing.FontStyle.Regular, 10, 7);
			}
			_categorySelector.Image?.Dispose();
			_categorySelector.Image = image;
		}

		private void SelectCategory(int category)
		{
			// Selecting the current half again does nothing, not even a repaint.
			if (_selectedCategory == category)
				return;

			_workingPanels[_selectedCategory].Visible = false;
			_workingPanels[category].Visible = true;
			_selectedCategory = (byte)category;

			DrawSelector();
		}

		private void OnSelectorClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
				return;

			// A click on column 130 matches no rectangle and changes nothing.
			for (int i = 0; i < _buttonRec.Length; i++)
				if (_buttonRec[i].Contains(e.Location))
				{
					SelectCategory(i);
					return;
				}
		}
		private void OnSelectorMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int over = -1;
			for (int i = 0; i < _buttonRec.Length; i++)
				if (_buttonRec[i].Contains(e.Location))
				{
					over = i;
					break;
				}

			// Repaints only when the hovered half changes, so moving within one half causes no
			// redraw.
			if (over != _mouseStatus)
			{
				_mouseStatus = over;
				DrawSelector();
			}
		}
		private void OnSelectorMouseLeave(object sender, System.EventArgs e)
		{
			_mouseStatus = -1;
			DrawSelector();
		}
	}
}
