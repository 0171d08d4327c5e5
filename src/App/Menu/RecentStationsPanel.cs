/*
 * Keeps up to four recently played stations, newest first, shown both as picture boxes stacked in
 * a panel and as items in the tray history menu. AddStation is the only way entries change; it
 * keeps _historyList and the tray drop-down in the same order, so tray item i stands for station
 * i, and then redraws the boxes. A left click on a box plays its station, a hover shows the
 * now-playing overlay beside it, and enter and leave toggle a highlight. The constructor stores
 * itself in the static instance field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace App.Menu
{
	public class RecentStationsPanel
	{
		public static RecentStationsPanel instance;
		private const int size = 4;

		private System.Collections.Generic.List<BrivoNor.Model.Station> _historyList;
		private System.Windows.Forms.Panel _workingPanel;
		private System.Windows.Forms.PictureBox[] _historyBoxes;
		private System.Drawing.Size _historyBoxSize;
		private bool[] _mouseOver;
		private ToolStripItemCollection _trayItems;

		public RecentStationsPanel(Panel workingPanel)
		{
			instance = this;
			_trayItems = MainWindow.GetInstance().TrayHistoryMenu.DropDownItems;

			_historyList = new System.Collections.Generic.List<BrivoNor.Model.Station>(size);
			_workingPanel = workingPanel;

			_workingPanel.BringToFront();
			_workingPanel.BackColor = Color.FromArgb(100, Color.BurlyWood);

			// Four equal rows: with the 260×139 panel from CategoryPanel each box is 258×34,
			// placed at y 1, 36, 71 and 106.
			_historyBoxSize = new Size(_workingPanel.Width - 2, _workingPanel.Height / size);

			_historyBoxes = new PictureBox[size];
			_mouseOver = new bool[size];

			for (int i = 0; i < _historyBoxes.Length; i++)
			{
				_historyBoxes[i] = new PictureBox();
				_historyBoxes[i].Size = _historyBoxSize;
				_historyBoxes[i].Location = new Point(1, 1 + i * (_historyBoxSize.Height + 1));
				_historyBoxes[i].MouseClick += OnBoxClick;
				_historyBoxes[i].MouseEnter += OnBoxEnter;
				_historyBoxes[i].MouseHover += OnBoxHover;
				_historyBoxes[i].MouseLeave += OnBoxLeave;
				_mouseOver[i] = false;
			}

			_workingPanel.Controls.AddRange(_historyBoxes);
			for (int i = 0; i < _historyBoxes.Length; i++)
				DrawBox(i);
		}

		public void AddStation(BrivoNor.Model.Station station)
		{
			bool isNew = true;

			// A station already in the list moves to the front together with its tray item, and
			// nothing is dropped. Example: [A, B, C] plus C gives [C, A, B]. Matching uses ==.
			for (int i = 0; i < _historyList.Count; i++)
			{
				if (station == _historyList[i])
				{
					_historyList.RemoveAt(i);
					_historyList.Insert(0, station);

					ToolStripItem item = _trayItems[i];
					_trayItems.RemoveAt(i);
					_trayItems.Insert(0, item);

					isNew = false;
					break;
				}
			}

			if (isNew)
			{
				// With all four slots taken, the oldest station is evicted: its Image is disposed
				// and cleared, and its tray item is unhooked and removed before the new one goes
				// in front.
				if (_historyList.Count == size)
				{
					_historyList[size - 1].Image.Dispose();
					_historyList[size - 1].Image = null;
					_historyList.RemoveAt(size - 1);
					_trayItems[size - 1].Click -= OnTrayItemClick;
					_trayItems.RemoveAt(size - 1);
				}
				_historyList.Insert(0, station);
				_trayItems.Insert(0, new ToolStripMenuItem(station.Name));
				_trayItems[0].Click += OnTrayItemClick;
			}

			// Only filled slots are redrawn; the count never shrinks, so empty boxes keep their
			// earlier image.
			for (int i = 0; i < _historyList.Count; i++)
				DrawBox(i);
		}
		public bool IsMostRecent(BrivoNor.Model.Station station)
		{
			// False on an empty history.
			return _historyList.Count > 0 && station == _historyList[0];
		}

		private void DrawBox(int ind)
		{
			System.Drawing.Bitmap image = new System.Drawing.Bitmap(_historyBoxSize.Width, _historyBoxSize.Height);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
			{
				System.Drawing.Rectangle boxRec = new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), _historyBoxSize);

				// Filled slot: the station image in a white square on the left, name and optional
				// genre to its right. Without a genre the name gets the full height; with one, in
				// a 34-pixel box, the name takes the top 22 pixels and the genre starts at y 14.
				if (_historyList.Count > ind)
				{
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(154, 99, 64)))
						g.FillRectangle(brush, boxRec);

					if (_mouseOver[ind])
						using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(30, System.Drawing.Color.White)))
							g.FillRectangle(brush, boxRec);

					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
						g.FillRectangle(brush, new System.Drawing.Rectangle(0, 0, boxRec.Height, boxRec.Height));
					g.DrawImage(_historyList[ind].Image, 0, 0, boxRec.Height, boxRec.Height);
					System.String genre = _historyList[ind].GetGenre();
					bool noGenre = System.String.IsNullOrEmpty(genre);

					if (!noGenre)
						DrawingHelper.DrawText(genre, g, new System.Drawing.Rectangle(image.Height + 2, image.Height * 3 / 7, image.Width - image.Height - 2, image.Height * 3 / 5), System.Drawing.Color.LightYellow, System.Drawing.FontStyle.Regular, 8, 7);

					DrawingHelper.DrawText(_historyList[ind].Name, g, new System.Drawing.Rectangle(image.Height + 2, 0, image.Width - image.Height - 3, noGenre ? image.Height : image.Height * 2 / 3), System.Drawing.Color.White, System.Drawing.FontStyle.Bold, 10, 7);
				}
				else
				{
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.DarkGray))
						g.FillRectangle(brush, boxRec);

					// An empty slot shows its hint text only while hovered.
					if (_mouseOver[ind])
					{
						using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(35, System.Drawing.Color.Black)))
							g.FillRectangle(brush, boxRec);
						DrawingHelper.DrawCenteredText(Labels.Translate(Localization.Strings.EmptySlotText()), g, boxRec, System.Drawing.Color.White, System.Drawing.FontStyle.Regular, 10, 7);
					}
				}
			}
			_historyBoxes[ind].Image?.Dispose();
			_historyBoxes[ind].Image = image;
		}
		private int IndexOfBox(object picBox)
		{
			for (int i = 0; i < _historyBoxes.Length; i++)
				if (picBox == _historyBoxes[i])
					return i;

			return -1;
		}
		private void OnBoxClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
				return;

			int ind = IndexOfBox(sender);
			if (ind >= 0 && ind < _historyList.Count)
				MainWindow.GetInstance().PlayStation(_historyList[ind]);
		}
		private void OnBoxHover(object sender, System.EventArgs e)
		{
			int ind = IndexOfBox(sender);
			if (ind >= 0 && ind < _historyList.Count)
				NowPlayingOverlay.GetInstance().PlaceNearPicture((PictureBox)sender, _historyList[ind]);
		}
		private void OnBoxEnter(object sender, System.EventArgs e)
		{
			int ind = IndexOfBox(sender);
			// Checked against Capacity, which stays 4 because the list never grows past size, so
			// empty boxes get the hover state and hint too; click and hover use Count and ignore
			// empty boxes.
			if (ind >= 0 && ind < _historyList.Capacity)
			{
				_mouseOver[ind] = true;
				DrawBox(ind);
			}
		}
		private void OnBoxLeave(object sender, System.EventArgs e)
		{
			int ind = IndexOfBox(sender);
			if (ind >= 0 && ind < _historyList.Capacity)
			{
				_mouseOver[ind] = false;
				DrawBox(ind);
			}
			// Hides the overlay on every leave, including empty boxes.
			NowPlayingOverlay.GetInstance().Hide();
		}
		private void OnTrayItemClick(object sender, System.EventArgs e)
		{
			// Finds the clicked tray item by position and plays the station at the same index,
			// relying on the matching order kept by AddStation.
			for (int i = 0; i < size; i++)
				if (sender == _trayItems[i])
				{
					MainWindow.GetInstance().PlayStation(_historyList[i]);
					return;
				}
		}
	}
}
