/*
 * Shows one shared label beside a station's picture with the song that station is playing.
 * PlaceNearPicture fits the label inside the picture's parent and then calls RequestPlayingSong.
 * That method shows a cached result if it is fresh; otherwise it starts a background fetch and
 * shows interim text. When a fetch completes, its result is stored per station and shown only if
 * the label is still visible and that station is still current. CurrentStationId and
 * PlayingSongDic are shared state, read and written under lock(this).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrivoNor.Model;

namespace App.Menu {
  public class NowPlayingOverlay {
    private static NowPlayingOverlay instance;
    private Label SongEtiquette;

    private int CurrentStationId;
    private Dictionary<int, NowPlayingInfo.RetrievalStatus> PlayingSongDic;

    public static NowPlayingOverlay GetInstance() {
      return instance ?? (instance = new NowPlayingOverlay());
    }

    /// <summary>
    /// The label is added to MainWindow's controls here, so MainWindow.GetInstance() must work
    /// before GetInstance() is first called.
    /// </summary>
    private NowPlayingOverlay() {
      instance = this;
      this.PlayingSongDic = new Dictionary<int, NowPlayingInfo.RetrievalStatus>();

      this.SongEtiquette = new Label();
      this.SongEtiquette.Font = new Font(this.SongEtiquette.Font.FontFamily, 12f);
      this.SongEtiquette.Size = new Size(425, 26);
      this.SongEtiquette.BorderStyle = BorderStyle.FixedSingle;
      this.SongEtiquette.TextAlign = ContentAlignment.MiddleCenter;
      this.SongEtiquette.BackColor = Color.FromArgb(125, 125, 100);
      this.SongEtiquette.ForeColor = Color.FromArgb(0xea, 0xea, 0xea);
      this.SongEtiquette.Visible = false;
      MainWindow.GetInstance().Controls.Add(this.SongEtiquette);
    }

    public void PlaceNearPicture(PictureBox picture, Station station) {
      if (picture == null || !MainWindow.Options.GetOption(OptionsMenu.OptionEntry.PlayingSong))
        return;

      //calculate notification box location
      Size size = this.SongEtiquette.Size;
      //align center
      int left = picture.Left - (size.Width - picture.Size.Width) / 2;

      //if right edge of etiquette is out of play window, align it to right edge of play window
      if (left > picture.Parent.Right - size.Width)
        left = (picture.Parent.Right - size.Width) - 5;

      //if left edge of etiquette is out of play window, align it to left edge of play window
      if (left < picture.Parent.Left)
        left = picture.Parent.Left + 5;

      //decide vertical location
      int top = picture.Bottom + 5;
      //can't show notification to down, show it to upside
      if (top + size.Height + 15 > picture.Parent.Height)
        top = picture.Top - 5 - size.Height;

      //panel position correction
      var offset = 0;
      Control parent = picture.Parent;
      // Adds the Y position of each container up to the Form, since the label lives on the main
      // window. Example: a panel at Y 20 holding one at Y 40 gives an offset of 60. No X offset is
      // added.
      while (!(parent is Form)) {
        offset += parent.Location.Y;
        parent = parent.Parent;
      }
      this.SongEtiquette.Location = new Point(left, top + offset);
      this.RequestPlayingSong(station);
    }

    public void Hide() {
      this.SongEtiquette.Visible = false;
    }

    void RequestPlayingSong(Station station) {
      lock (this) {
        this.CurrentStationId = station.Id;
        if (this.PlayingSongDic.ContainsKey(station.Id)) {
          NowPlayingInfo.RetrievalStatus status = this.PlayingSongDic[station.Id];
          // A result checked within the last 15 seconds is reused. One checked 10 seconds ago is
          // shown directly, while one checked 20 seconds ago is fetched again.
          if (status.TimeChecked > DateTime.Now.AddSeconds(-15)) {
            this.ShowSong(station.Id, status.NowPlaying);
            return;
          }
        }

        var worker = new BackgroundWorker();
        worker.DoWork += new DoWorkEventHandler(this.OnDoWork);
        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnWorkCompleted);
        worker.RunWorkerAsync(station);

        // Replaces any old entry with an empty status until the worker's result arrives.
        if (this.PlayingSongDic.ContainsKey(station.Id)) {
          this.PlayingSongDic.Remove(station.Id);
        }
        this.PlayingSongDic.Add(station.Id, new NowPlayingInfo.RetrievalStatus());
        this.ShowSong(station.Id, Labels.Translate(Localization.Strings.CE()));
      }
    }

    void ShowSong(int stationId, string text) {
      // Results for a station that is no longer current are dropped, because a slow fetch can
      // finish after another picture was chosen.
      if (this.CurrentStationId != stationId)
        return;

      // One particular reply text is swapped for a translated message; any other text is shown as
      // is.
      this.SongEtiquette.Text = text == Localization.Strings.am() ? Labels.Translate(Localization.Strings.Ce()) : text;
      this.SongEtiquette.Visible = true;
      this.SongEtiquette.BringToFront();
    }

    /// <summary>
    /// Runs on a worker thread and returns the station id with its status, so the completion
    /// handler knows which station the result belongs to.
    /// </summary>
    void OnDoWork(object sender, DoWorkEventArgs e) {
      e.Result = new List<object> {
        ((Station)e.Argument).Id,
        ((Station)e.Argument).GetPlayingSongInfo()
      };
    }

    void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e) {
      // Unpacks the list in the same order OnDoWork built it: id first, then status.
      var result = (List<object>)e.Result;
      int stationId = (int)result[0];
      var status = (NowPlayingInfo.RetrievalStatus)result[1];
      lock (this) {
        this.PlayingSongDic[stationId] = status;
        // The cache is always updated, but the text is shown only while the label is visible, so a
        // finished fetch never reopens a hidden overlay.
        if (this.SongEtiquette.Visible)
          this.ShowSong(stationId, status.NowPlaying);
      }
    }
  }
}
