/*
 * Shows stations supplied through SetStations in three picture boxes stacked in a panel; stations
 * past the third are kept but not drawn. A single pair of fields, _overIndex and _mouseStatus,
 * records which box the pointer is over, and DrawBox reads it to highlight that box or show the
 * hint on an empty one. A left click plays the station in the box, and a hover shows the
 * now-playing overlay beside it. The constructor stores itself in the static instance field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace App.Menu
{
	public class SimilarStationsPanel
	{
		public static SimilarStationsPanel instance;
		private readonly System.Collections.Generic.List<BrivoNor.Model.Station> _similarStationList;
		private readonly System.Windows.Forms.Panel _workingPanel;
		private readonly System.Windows.Forms.PictureBox[] _similarBoxes;
		/// <summary>
		/// Index of the box last seen under the pointer, or -1 after the pointer leaves a box.
		/// </summary>
		private int _overIndex = -1;

		private BrivoNor.MouseStatus _mouseStatus = BrivoNor.MouseStatus.Out;

		public SimilarStationsPanel(System.Windows.Forms.Panel workingPanel)
		{
			instance = this;
			_similarStationList = new System.Collections.Generic.List<BrivoNor.Model.Station>(6);
			_workingPanel = workingPanel;
			_workingPanel.BackColor = System.Drawing.Color.FromArgb(175, 145, 200, 55);

			// Boxes are 45 pixels high, placed at y 1, 47 and 93.
			System.Drawing.Size boxSize = new System.Drawing.Size(_workingPanel.Width - 2, 45);

			_similarBoxes = new System.Windows.Forms.PictureBox[3];
			for (int i = 0; i < _similarBoxes.Length; i++)
			{
				_similarBoxes[i] = new System.Windows.Forms.PictureBox();
				_similarBoxes[i].Size = boxSize;
				_similarBoxes[i].Location = new System.Drawing.Point(1, 1 + i * (boxSize.Height + 1));
				_similarBoxes[i].MouseMove += OnBoxMouseMove;
				_similarBoxes[i].MouseHover += OnBoxHover;
				_similarBoxes[i].MouseLeave += OnBoxLeave;
				_similarBoxes[i].MouseClick += OnBoxClick;
			}

			workingPanel.Controls.AddRange(_similarBoxes);
			RefreshBoxes();
		}

		public void RefreshBoxes()
		{
			for (int i = 0; i < _similarBoxes.Length; i++)
				DrawBox(i);
		}
		private void DrawBox(int ind)
		{
			System.Drawing.Bitmap img = new System.Drawing.Bitmap(_similarBoxes[ind].Width, _similarBoxes[ind].Height);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img))
			{
				System.Drawing.Rectangle boxRec = new System.Drawing.Rectangle(0, 0, _similarBoxes[ind].Width, _similarBoxes[ind].Height);

				if (_similarStationList.Count > ind)
				{
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(94, 114, 74)))
						g.FillRectangle(brush, boxRec);
					// Needs both the Over state and a matching index, so only the box under the
					// pointer lights up.
					if (_mouseStatus == BrivoNor.MouseStatus.Over && _overIndex == ind)
						using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(30, System.Drawing.Color.White)))
							g.FillRectangle(brush, boxRec);
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
						g.FillRectangle(brush, new System.Drawing.Rectangle(0, 0, boxRec.Height, boxRec.Height));
					g.DrawImage(_similarStationList[ind].Image, 0, 0, boxRec.Height, boxRec.Height);
					DrawingHelper.DrawText(_similarStationList[ind].Name, g, new System.Drawing.Rectangle(img.Height + 2, 0, img.Width - img.Height - 2, img.Height * 2 / 3), System.Drawing.Color.White, System.Drawing.FontStyle.Bold, 10, 7);
					// In a 45-pixel box the name band covers y 0–30 and the genre band starts at y
					// 18 and runs to the bottom.
					DrawingHelper.DrawText(_similarStationList[ind].GetGenre(), g, new System.Drawing.Rectangle(img.Height + 2, img.Height * 2 / 5, img.Width - img.Height - 2, img.Height * 3 / 5), System.Drawing.Color.LightYellow, System.Drawing.FontStyle.Regular, 8, 7);
				}
				else
				{
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.DarkGray))
						g.FillRectangle(brush, boxRec);
					// Empty boxes check only _mouseStatus, not _overIndex; each move redraws only
					// the box under the pointer, so the hint shows there.
					if (_mouseStatus == BrivoNor.MouseStatus.Over)
					{
						using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(35, System.Drawing.Color.Black)))
							g.FillRectangle(brush, boxRec);
						DrawingHelper.DrawCenteredText(Labels.Translate(Localization.Strings.EmptySlotText()), g, boxRec, System.Drawing.Color.White, System.Drawing.FontStyle.Regular, 10, 7);
					}
				}
			}
			_similarBoxes[ind].Image?.Dispose();
			_similarBoxes[ind].Image = img;
		}
		private BrivoNor.Model.Station GetStation(int ind)
		{
			// An index past the list yields a new default Station instead of throwing, so callers
			// always get an object.
			if (ind >= _similarStationList.Count)
				return new BrivoNor.Model.Station();

			return _similarStationList[ind];
		}

		public void SetStations(System.Collections.Generic.List<BrivoNor.Model.Station> stationList)
		{
			// Copies the entries into the panel's own list, so later changes to the caller's list
			// don't show. A null list throws in AddRange after the old entries were already
			// cleared.
			_similarStationList.Clear();
			_similarStationList.AddRange(stationList);

			this.RefreshBoxes();
		}
		private int IndexOfBox(object picBox)
		{
			for (int i = 0; i < _similarBoxes.Length; i++)
				if (picBox == _similarBoxes[i])
					return i;

			return -1;
		}
		private void OnBoxClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
				return;

			// An empty box passes GetStation's default Station on to PlayStation.
			MainWindow.GetInstance().PlayStation(GetStation(IndexOfBox(sender)));
		}
		private void OnBoxLeave(object sender, System.EventArgs e)
		{
			int ind = IndexOfBox(sender);

			// Clears the shared hover state before redrawing, so the left box loses its highlight
			// or hint.
			_overIndex = -1;
			_mouseStatus = BrivoNor.MouseStatus.Out;

			DrawBox(ind);
			NowPlayingOverlay.GetInstance().Hide();
		}
		private void OnBoxMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int ind = IndexOfBox(sender);

			_overIndex = ind;
			_mouseStatus = BrivoNor.MouseStatus.Over;

			// Redraws on every move event, not only when the pointer enters.
			DrawBox(ind);
		}
		private void OnBoxHover(object sender, System.EventArgs e)
		{
			var station = GetStation(IndexOfBox(sender));
			// No overlay is shown for a station whose Id is 0.
			if (station.Id == 0)
				return;
			NowPlayingOverlay.GetInstance().PlaceNearPicture((System.Windows.Forms.PictureBox)sender, station);
		}
	}
}
