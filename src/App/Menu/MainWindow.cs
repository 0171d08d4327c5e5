/*
 * Runs the main window of a radio player: a hidden Windows Media Player ActiveX control plays the
 * chosen station's stream, while the form shows the station image, its status, play statistics,
 * rating stars and a volume slider. On load it sets the language, creates the data directories and
 * loads station data. Action buttons, stars and border images are built on a worker thread while
 * the side menu is built, and the thread is joined before they are added. Position and volume are
 * then restored and an initial station is played. A one-second timer counts play time and restarts
 * a dropped stream, and a 250 ms timer applies image redraws requested through a lock-guarded
 * flag. Settings go to files on closing, and the static MainForm lets other components reach the
 * window through GetInstance.
 */
using AxWMPLib;
using Favorites;
using Localization;
using MediaPlayer.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Views;
using BrivoNor.Model;
using WMPLib;
using Timer = System.Windows.Forms.Timer;

namespace App.Menu
{
	public class MainWindow : Form
	{
		/// <summary>
		/// Chooses where ShowInfo writes. Action puts yellow text in the Status label. Rate puts
		/// text in PlayedTime and sets Star_Mouse_Over, so that statistics updates leave the hint
		/// alone.
		/// </summary>
		public enum InfoStyle
		{
			Rate,
			Action
		}

		/// <summary>
		/// Set by the constructor, so GetInstance returns the most recently constructed window.
		/// </summary>
		private static MainWindow MainForm;

		private readonly AxWindowsMediaPlayer axWindowsMediaPlayer = new AxWindowsMediaPlayer();

		private PictureBox VolumeButton = new PictureBox();

		private PictureBox VolumeBall = new PictureBox();

		private PictureBox VolumeBar = new PictureBox();

		/// <summary>
		/// -1 means no volume was passed in. RestoreVolume accepts this value only when it lies in
		/// 0..100; otherwise it falls back to the saved file.
		/// </summary>
		private int argVolume = -1;

		/// <summary>
		/// When true, the window is being rebuilt for a language switch. Load then skips the
		/// instance check, and closing skips saving settings and ending the process.
		/// </summary>
		public bool LanguageChanged;

		/// <summary>
		/// Counts one-second ticks of audible playback on the current station. PlayStation resets
		/// it, and reaching 5 counts as one hit.
		/// </summary>
		private int HitTimer;

		/// <summary>
		/// Horizontal offset inside the volume ball where the drag started, so the ball keeps its
		/// place under the cursor while moving.
		/// </summary>
		private int VolumeBallX;

		/// <summary>
		/// Starts as Playing, so the first UpdatePlayState that sees any other state redraws the
		/// image and reports the change.
		/// </summary>
		private WMPPlayState LastWMPState = WMPPlayState.wmppsPlaying;

		/// <summary>
		/// While true, UpdatePlayedTime leaves the PlayedTime text unchanged, so the rating hint
		/// stays visible.
		/// </summary>
		public volatile bool Star_Mouse_Over;

		/// <summary>
		/// While true, UpdatePlayState does not overwrite the Status label, so a hover hint stays
		/// visible.
		/// </summary>
		public volatile bool Info_Mouse_Over;

		private bool isActiveStationMouseOver;

		/// <summary>
		/// Makes the update check run only on the first activation of the window.
		/// </summary>
		private bool hasCheckedForUpdates;

		/// <summary>
		/// Index 0 adds the active station to the favourites, and index 1 opens its website.
		/// </summary>
		private PictureBox[] ASButton;

		public Station ActiveStation;

		private PictureBox[] StationStar;

		private NowPlaying NowPlayingManager;

		public SideMenu MainMenu;

		public static OptionsMenu Options;

		private Image[] BorderImage;

		/// <summary>
		/// Guards needImageUpdate between RequestImageUpdate, which may be called from any thread,
		/// and ApplyImageUpdate, which runs on the UI timer.
		/// </summary>
		private readonly object imageUpdateLock = new object();

		private StreamListBox BitrateSelector;

		private Label Status;

		private Label ActiveStationName;

		private int argStationId;

		private string argStationName;

		/// <summary>
		/// Together with stoppedByUser, lets the play timer restart a stream that has fallen back
		/// to Ready after playing, unless the user stopped it.
		/// </summary>
		private bool hasPlayed;

		private bool stoppedByUser;

		private bool needImageUpdate;

		private IContainer components;

		private Timer PTimer;

		private Label PlayedTime;

		private NotifyIcon NotifyIcon;

		private ToolStripMenuItem restoreWindowButton;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripMenuItem TrayExitButton;

		public PictureBox ActiveStationImage;

		private ToolStripMenuItem minimizeWindowButton;

		public ToolStripMenuItem TrayFavoritesMenu;

		public ContextMenuStrip TrayMenu;

		private ToolStripMenuItem TrayMuteButton;

		private ToolStripSeparator toolStripSeparator4;

		private ToolStripMenuItem PostFBButton;

		private ToolStripMenuItem DisconnectButton;

		private ToolStripMenuItem ConnectingButton;

		private ToolStripSeparator toolStripSeparator6;

		public ToolStripMenuItem BrivoNorWebsiteButton;

		public ToolStripMenuItem VisitFBButton;

		public ToolStripMenuItem ConnectButton;

		private ToolStripMenuItem LoginFBButton;

		private ToolStripSeparator toolStripSeparator5;

		private ToolStripSeparator toolStripSeparator7;

		public Label ListeningSong;

		private ToolStripSeparator toolStripSeparator2;

		private Timer InfoUpdater;

		public ToolStripMenuItem TrayHistoryMenu;

		private Label LocAndGenre;

		public static MainWindow GetInstance()
		{
			return MainForm;
		}

		/// <summary>
		/// Only stores the arguments; Load uses them once the controls exist.
		/// </summary>
		public MainWindow(int stationId, string stationName, int volume)
		{
			InitializeComponent();
			MainForm = this;
			argStationId = stationId;
			argStationName = stationName;
			argVolume = volume;
		}

		private void MainWindow_Load(object sender, EventArgs e)
		{
			// The saved language file is used when it is not empty; otherwise the two-letter code
			// of the installed UI culture is used.
			string language = FileUtil.ReadAllText(Strings.e(), Strings.F());
			Labels.SetLanguage((!string.IsNullOrEmpty(language)) ? language : CultureInfo.InstalledUICulture.TwoLetterISOLanguageName, false);
			// Adding the ActiveX control fails when the player component is not available, and the
			// app then reports an error and exits.
			try
			{
				Controls.Add(axWindowsMediaPlayer);
			}
			catch
			{
				MessageBox.Show(Labels.Translate(Strings.aj()), Strings.aK(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Application.Exit();
			}
			axWindowsMediaPlayer.PlayStateChange += new PlayerEventHandler(OnPlayStateChange);
			axWindowsMediaPlayer.Enabled = true;
			axWindowsMediaPlayer.Location = new Point(44, 61);
			axWindowsMediaPlayer.Margin = new Padding(5, 4, 5, 4);
			axWindowsMediaPlayer.Name = Strings.ak();
			axWindowsMediaPlayer.Size = new Size(59, 33);
			axWindowsMediaPlayer.TabIndex = 30;
			axWindowsMediaPlayer.Visible = false;
			new CategoryPanel();
			BuildVolumeControls();
			Status = new Label();
			Status.BackColor = Color.Transparent;
			Status.Font = new Font(Font.FontFamily, 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			Status.Size = new Size(220, 17);
			// Placed right-aligned just left of the station image and below the volume button, so
			// BuildVolumeControls must have run before this line.
			Status.Location = new Point(ActiveStationImage.Left - Status.Size.Width, VolumeButton.Bottom + 2);
			Status.TextAlign = ContentAlignment.MiddleRight;
			Controls.Add(Status);
			ActiveStationName = new Label();
			ActiveStationName.BackColor = Color.Transparent;
			ActiveStationName.Font = new Font(Strings.h(), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			ActiveStationName.ForeColor = Color.White;
			ActiveStationName.Size = new Size(Status.Width, 20);
			ActiveStationName.Location = new Point(Status.Left, Status.Bottom);
			ActiveStationName.Margin = new Padding(5, 0, 5, 0);
			ActiveStationName.TextAlign = ContentAlignment.MiddleRight;
			Controls.Add(ActiveStationName);
			ActiveStationName.Text = Labels.Translate(Strings.aL());
			NotifyIcon.Icon = Icon;
			// A language switch recreates the window. The flag is cleared here and the check for
			// other instances is skipped.
			if (LanguageChanged)
			{
				LanguageChanged = false;
			}
			else
			{
				CheckOtherInstances();
			}
			// The directories must exist before StationManager loads its data files.
			CreateDataDirectories();
			StationManager.LoadAllDataAndCheckForUpdates();
			// BuildControls runs while SideMenu is constructed. Join guarantees ASButton and
			// StationStar exist before they are added to Controls.
			Thread thread = new Thread(BuildControls);
			thread.Start();
			MainMenu = new SideMenu(LoadMenuCollapsed());
			thread.Join();
			Controls.AddRange(ASButton);
			Controls.AddRange(StationStar);
			BitrateSelector = new StreamListBox(263, 2, this);
			// Order matters here. RestoreVolume needs the volume controls, and PlayInitialStation
			// needs BitrateSelector because PlayStation loads the stream list into it.
			RestoreWindowPosition();
			RestoreVolume();
			PlayInitialStation();
			// The timers start only after the initial station is chosen.
			PTimer.Enabled = true;
			InfoUpdater.Enabled = true;
			if (Options.GetOption(OptionsMenu.OptionEntry.VLink))
			{
				PlaybackHelper.Connect(this);
			}
		}

		/// <summary>
		/// Reads the control's current playState rather than the event data. Playing marks the
		/// stream as having played. MediaEnded clears that mark, so the play timer will not restart
		/// it.
		/// </summary>
		private void OnPlayStateChange(object sender, PlayStateEventArgs e)
		{
			WMPPlayState state = axWindowsMediaPlayer.playState;
			if (state == WMPPlayState.wmppsPlaying)
			{
				hasPlayed = true;
				stoppedByUser = false;
			}
			else if (state == WMPPlayState.wmppsMediaEnded)
			{
				hasPlayed = false;
				stoppedByUser = false;
			}
			UpdatePlayState();
		}

		private void MainWindow_Activated(object sender, EventArgs e)
		{
			// The check runs on a worker thread, so a slow or failing download does not block the
			// window.
			if (!hasCheckedForUpdates)
			{
				hasCheckedForUpdates = true;
				new Thread(CheckForUpdates).Start();
			}
		}

		private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A language switch skips saving. The null-conditional covers closing before
			// BuildControls has created NowPlayingManager.
			if (!LanguageChanged)
			{
				SaveSettings();
			}
			NowPlayingManager?.Close();
			NotifyIcon.Icon = null;
		}

		/// <summary>
		/// Ends the whole process after a normal close. During a language switch the process keeps
		/// running for the replacement window.
		/// </summary>
		private void MainWindow_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (!LanguageChanged)
			{
				PlaybackHelper.Disconnect();
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Swaps the restore and minimize tray items. With the Taskbar option on, a minimized
		/// window stays in the taskbar; otherwise it is hidden and a tray balloon is shown.
		/// </summary>
		private void MainWindow_Resize(object sender, EventArgs e)
		{
			if (base.WindowState == FormWindowState.Minimized)
			{
				restoreWindowButton.Visible = true;
				minimizeWindowButton.Visible = false;
				if (Options.GetOption(OptionsMenu.OptionEntry.Taskbar))
				{
					return;
				}
				Hide();
				NotifyIcon.ShowBalloonTip(3, Strings.aK(), Labels.Translate(Strings.al()), ToolTipIcon.Info);
			}
			else if (base.WindowState == FormWindowState.Normal)
			{
				restoreWindowButton.Visible = false;
				minimizeWindowButton.Visible = true;
			}
		}

		private void MainWindow_MouseWheel(object sender, MouseEventArgs e)
		{
			// Only the sign of the wheel delta is used, so each event scrolls by exactly one step
			// whatever its magnitude.
			int delta = 0;
			if (e.Delta > 0)
			{
				delta = 1;
			}
			else if (e.Delta < 0)
			{
				delta = -1;
			}
			// Pane 0 scrolls the favourites. Pane 1 scrolls the first open selector, checked in
			// the order country, location, genre, and otherwise the station list. Other panes
			// ignore the wheel.
			if (MainMenu.SelectedPane == 0)
			{
				FavoritesPanel.instance.ScrollBoxes(delta);
			}
			else if (MainMenu.SelectedPane == 1)
			{
				if (CountrySelector.instance.isOpen)
				{
					CountrySelector.instance.Scroll(delta);
				}
				else if (LocationSelector.instance.isOpen)
				{
					LocationSelector.instance.Scroll(delta);
				}
				else if (GenreSelector.instance.isOpen)
				{
					GenreSelector.instance.Scroll(delta);
				}
				else
				{
					StationToolbar.instance.ScrollBoxes(delta);
				}
			}
		}

		private void CheckOtherInstances()
		{
			// Finds processes with the same name as this one, including the current process.
			Process[] processesByName = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
			// With other instances running, answering No exits this process. Yes, or having no
			// other instance, falls through to the loop, which kills every process except the
			// current one.
			if (processesByName.Length > 1 && MessageBox.Show(Labels.Translate(Strings.aM()), Strings.aK(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				Environment.Exit(0);
				return;
			}
			for (int i = 0; i < processesByName.Length; i++)
			{
				if (processesByName[i].Id != Process.GetCurrentProcess().Id)
				{
					processesByName[i].Kill();
				}
			}
		}

		/// <summary>
		/// Creates all data directories, and on a first run moves older data into them. Whether the
		/// data directory existed is read before it is created, so the move of old files runs only
		/// when it is new.
		/// </summary>
		private void CreateDataDirectories()
		{
			System.IO.Directory.CreateDirectory(FileUtil.GetPath(Strings.am()));
			bool dataExisted = System.IO.Directory.Exists(FileUtil.GetPath(Strings.aN()));
			System.IO.Directory.CreateDirectory(FileUtil.GetPath(Strings.aN()));
			System.IO.Directory.CreateDirectory(FileUtil.GetPath(Strings.an()));
			System.IO.Directory.CreateDirectory(FileUtil.GetPath(Strings.aO()));
			System.IO.Directory.CreateDirectory(FileUtil.GetPath(Strings.ao()));
			System.IO.Directory.CreateDirectory(FileUtil.GetPath(Strings.e()));
			System.IO.Directory.CreateDirectory(FileUtil.GetPath("Data/Flags"));
			System.IO.Directory.CreateDirectory(FileUtil.GetPath("Data/Images"));
			if (!dataExisted)
			{
				try
				{
					// Source paths are relative to the working directory, while targets go through
					// FileUtil.GetPath. Files are moved by name only, and the whole move is
					// skipped unless the old root directory exists.
					if (File.Exists(Strings.aP()))
					{
						File.Move(Strings.aP(), FileUtil.GetPath(Strings.ap()));
					}
					if (System.IO.Directory.Exists(Strings.e()))
					{
						string[] files = System.IO.Directory.GetFiles(Strings.e());
						foreach (string file in files)
						{
							File.Move(file, FileUtil.GetPath(Strings.e(), Path.GetFileName(file)));
						}
					}
					if (System.IO.Directory.Exists(Strings.aQ()))
					{
						if (System.IO.Directory.Exists(Strings.aq()))
						{
							string[] files = System.IO.Directory.GetFiles(Strings.aq());
							foreach (string file in files)
							{
								File.Move(file, FileUtil.GetPath(Strings.aN(), Path.GetFileName(file)));
							}
						}
						if (System.IO.Directory.Exists(Strings.aR()))
						{
							string[] files = System.IO.Directory.GetFiles(Strings.aR());
							foreach (string file in files)
							{
								File.Move(file, FileUtil.GetPath(Strings.an(), Path.GetFileName(file)));
							}
						}
						if (System.IO.Directory.Exists(Strings.ar()))
						{
							string[] files = System.IO.Directory.GetFiles(Strings.ar());
							foreach (string file in files)
							{
								File.Move(file, FileUtil.GetPath(Strings.aN(), Path.GetFileName(file)));
							}
						}
						if (System.IO.Directory.Exists(Strings.aS()))
						{
							string[] files = System.IO.Directory.GetFiles(Strings.aS());
							foreach (string file in files)
							{
								File.Move(file, FileUtil.GetPath(Strings.aO(), Path.GetFileName(file)));
							}
						}
						if (System.IO.Directory.Exists(Strings.@as()))
						{
							string[] files = System.IO.Directory.GetFiles(Strings.@as());
							foreach (string file in files)
							{
								File.Move(file, FileUtil.GetPath(Strings.ao(), Path.GetFileName(file)));
							}
						}
					}
				}
				catch
				{
				}
			}
		}

		internal void DownloadTopStations()
		{
			StationManager.instance.DownloadTopStationsAsync();
		}

		/// <summary>
		/// The indices match UpdateStationImage: 0 for playing, 1 for buffering, 2 for
		/// transitioning, and 3 for every other state.
		/// </summary>
		private void LoadBorderImages()
		{
			BorderImage = new Image[4];
			BorderImage[0] = Icons.PlayingBorder();
			BorderImage[1] = Icons.BufferingBorder();
			BorderImage[2] = Icons.TransitioningBorder();
			BorderImage[3] = Icons.StoppedBorder();
		}

		/// <summary>
		/// Five 20-pixel stars, right-aligned 4 pixels inside PlayedTime's right edge and just
		/// below it. Star 0 is leftmost: its left is Right - 104, and star 4's left is Right - 24.
		/// </summary>
		private void BuildStationStars()
		{
			StationStar = new PictureBox[5];
			for (int i = 0; i < 5; i++)
			{
				StationStar[i] = new PictureBox();
				StationStar[i].Top = PlayedTime.Bottom + 1;
				StationStar[i].Size = new Size(20, 20);
				StationStar[i].Left = PlayedTime.Right - (5 - i) * StationStar[i].Width - 4;
				StationStar[i].Image = Icons.EmptyStar();
				StationStar[i].BackColor = Color.Black;
				StationStar[i].MouseClick += OnStarClick;
				StationStar[i].MouseEnter += OnStarMouseEnter;
				StationStar[i].MouseLeave += OnStarMouseLeave;
			}
		}

		/// <summary>
		/// Buttons are laid out right to left, starting 30 pixels left of the volume button with
		/// 3-pixel gaps. With VolumeButton.Left at 398, button 0 sits at 368 and button 1 at 368 -
		/// 24 - 3 = 341.
		/// </summary>
		private void BuildActionButtons()
		{
			ASButton = new PictureBox[2];
			for (int i = 0; i < ASButton.Length; i++)
			{
				ASButton[i] = new PictureBox();
				ASButton[i].Size = new Size((i != 2) ? 24 : 72, 24);
				int x = (i == 0) ? (VolumeButton.Left - 30) : (ASButton[i - 1].Left - ASButton[i].Width - 3);
				ASButton[i].Location = new Point(x, ActiveStationImage.Top - 2);
				ASButton[i].MouseEnter += OnActionButtonMouseEnter;
				ASButton[i].MouseLeave += OnActionButtonMouseLeave;
				ASButton[i].MouseClick += OnActionButtonClick;
				DrawActionButton(i);
			}
		}

		private void RestoreWindowPosition()
		{
			try
			{
				if (Options.GetOption(OptionsMenu.OptionEntry.LastPosition) && FileUtil.Exists(Strings.e(), Strings.aT()))
				{
					// The saved text holds left and top separated by the first comma. A parse
					// failure is caught below and leaves the form at its default centred position.
					string text = FileUtil.ReadAllText(Strings.e(), Strings.aT());
					int commaIndex = -1;
					while (text[++commaIndex] != ',');
					int left = Convert.ToInt32(text.Substring(0, commaIndex));
					int top = Convert.ToInt32(text.Substring(commaIndex + 1));
					// The window is kept on the screen that holds the saved position.
					Rectangle area = Screen.GetWorkingArea(new Point(left, top));
					if (left < area.Left)
					{
						Left = area.Left;
					}
					else if (left + base.Width > area.Right)
					{
						Left = area.Right - base.Width;
					}
					else
					{
						Left = left;
					}
					if (top < area.Top)
					{
						Top = area.Top;
					}
					else if (top + base.Height > area.Bottom)
					{
						Top = area.Bottom - base.Height;
					}
					else
					{
						Top = top;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// A passed-in volume in 0..100 wins. Otherwise the first line of the saved volume file is
		/// used, and 50 is the default when the file is missing, empty or unreadable.
		/// </summary>
		private void RestoreVolume()
		{
			int volume = 50;
			if (argVolume >= 0 && argVolume <= 100)
			{
				volume = argVolume;
			}
			else
			{
				try
				{
					if (FileUtil.Exists(Strings.e(), Strings.at()))
					{
						string[] lines = FileUtil.ReadAllLines(Strings.e(), Strings.at());
						if (!Labels.IsEmpty(lines[0]))
						{
							volume = Convert.ToInt32(lines[0]);
						}
					}
				}
				catch
				{
				}
			}
			SetVolume(volume);
			VolumeBall.Image = Icons.VolumeBall();
			VolumeBar.Image = Icons.VolumeBar();
		}

		/// <summary>
		/// Tries, in order: the passed-in id in the catalogue, the passed-in name in the catalogue,
		/// a custom favourite with that name, and then the last-played station if that option is
		/// on. A station with Id 0 means nothing was found.
		/// </summary>
		private void PlayInitialStation()
		{
			if (argStationId != 0)
			{
				Station station = StationManager.instance.Stations.GetStation(argStationId);
				if (station.Id != 0)
				{
					PlayStation(station);
					return;
				}
			}
			if (!Labels.IsEmpty(argStationName))
			{
				Station station = StationManager.instance.Stations.GetStation(argStationName);
				if (station.Id != 0)
				{
					PlayStation(station);
					return;
				}
				station = FavoritesPanel.instance.FindCustomStation(argStationName);
				if (station.Id != 0)
				{
					PlayStation(station);
					return;
				}
			}
			if (!Options.GetOption(OptionsMenu.OptionEntry.LastPlayed))
			{
				return;
			}
			string lastPlayed = FileUtil.ReadAllText(Strings.aN(), Strings.aU());
			try
			{
				// The last-played file holds a number for catalogue stations and a name for custom
				// ones, so a failed parse falls back to a lookup by name.
				int stationId = int.Parse(lastPlayed);
				PlayStation(StationManager.instance.Stations.GetStation(stationId));
			}
			catch
			{
				PlayStation(FavoritesPanel.instance.FindCustomStation(lastPlayed));
			}
		}

		/// <summary>
		/// Reads the first line of the menu file as a boolean. A missing, empty or unreadable file
		/// yields true, a collapsed menu.
		/// </summary>
		private bool LoadMenuCollapsed()
		{
			try
			{
				if (FileUtil.Exists(Strings.e(), Strings.au()))
				{
					string[] lines = FileUtil.ReadAllLines(Strings.e(), Strings.au());
					if (!Labels.IsEmpty(lines[0]))
					{
						return Convert.ToBoolean(lines[0]);
					}
				}
			}
			catch
			{
			}
			return true;
		}

		/// <summary>
		/// The bar is 58 pixels wide at x 424 and the ball is 20 wide, so the ball travels 38
		/// pixels, from 424 to 462. SetVolume and the drag handlers scale volume over that span.
		/// </summary>
		private void BuildVolumeControls()
		{
			VolumeBar.Location = new Point(424, ActiveStationImage.Top + 7);
			VolumeBar.Name = Strings.aV();
			VolumeBar.Size = new Size(58, 7);
			VolumeBar.TabIndex = 24;
			VolumeBar.TabStop = false;
			VolumeBar.MouseDown += OnVolumeBarMouseDown;
			VolumeButton.BackColor = Color.Transparent;
			VolumeButton.Location = new Point(398, ActiveStationImage.Top);
			VolumeButton.Margin = new Padding(5);
			VolumeButton.Name = Strings.av();
			VolumeButton.Size = new Size(20, 20);
			VolumeButton.SizeMode = PictureBoxSizeMode.StretchImage;
			VolumeButton.TabIndex = 25;
			VolumeButton.TabStop = false;
			VolumeButton.MouseClick += OnVolumeButtonClick;
			// A double click is handled like a click, so two quick clicks toggle mute twice
			// instead of being swallowed.
			VolumeButton.MouseDoubleClick += OnVolumeButtonClick;
			VolumeButton.MouseEnter += OnVolumeButtonMouseEnter;
			VolumeButton.MouseLeave += OnVolumeButtonMouseLeave;
			VolumeBall.BackColor = Color.Transparent;
			VolumeBall.Location = new Point(439, ActiveStationImage.Top);
			VolumeBall.Margin = new Padding(5);
			VolumeBall.Name = Strings.aW();
			VolumeBall.Size = new Size(20, 20);
			VolumeBall.SizeMode = PictureBoxSizeMode.StretchImage;
			VolumeBall.TabIndex = 23;
			VolumeBall.TabStop = false;
			VolumeBall.MouseDown += OnVolumeBallMouseDown;
			VolumeBall.MouseEnter += OnVolumeBallMouseEnter;
			VolumeBall.MouseLeave += OnVolumeBallMouseLeave;
			VolumeBall.MouseMove += OnVolumeBallMouseMove;
			VolumeBall.MouseUp += OnVolumeBallMouseUp;
			Controls.Add(VolumeButton);
			Controls.Add(VolumeBall);
			Controls.Add(VolumeBar);
		}

		public WMPPlayState GetPlayState()
		{
			return axWindowsMediaPlayer.playState;
		}

		/// <summary>
		/// Writes volume, menu state, window position, the display types and selected pane, the
		/// selector ids and sort code, and the favourites sort code, each to its own file. An
		/// exception stops the remaining writes silently.
		/// </summary>
		public void SaveSettings()
		{
			try
			{
				string[] value = new string[1]
				{
					Convert.ToString(axWindowsMediaPlayer.settings.volume)
				};
				FileUtil.Save(Strings.e(), Strings.at(), value);
				value[0] = Convert.ToString(MainMenu.IsCollapsed);
				FileUtil.Save(Strings.e(), Strings.au(), value);
				value[0] = Convert.ToString(Left) + Strings.aw() + Convert.ToString(Top);
				FileUtil.Save(Strings.e(), Strings.aT(), value);
				// Display types are stored as their integer values.
				value = new string[3]
				{
					Convert.ToString((int)FavoritesPanel.instance.GetDisplayType()),
					Convert.ToString((int)StationToolbar.instance.GetDisplayType()),
					SideMenu.GetCurrent().SelectedPane.ToString()
				};
				FileUtil.Save(Strings.e(), Strings.aX(), value);
				value = new string[4]
				{
					LocationSelector.instance.SelectedObject.Id.ToString(),
					CountrySelector.instance.SelectedObject.Id.ToString(),
					GenreSelector.instance.SelectedObject.Id.ToString(),
					StationToolbar.instance.GetSortCode().ToString()
				};
				FileUtil.Save(Strings.e(), Strings.ax(), value);
				value[0] = FavoritesPanel.instance.GetSortCode().ToString();
				FileUtil.Save(Strings.e(), Strings.aY(), value[0]);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Matches by reference. An unknown sender gives -1, which DrawActionButton ignores.
		/// </summary>
		private int IndexOfActionButton(object button)
		{
			for (int i = 0; i < ASButton.Length; i++)
			{
				if (button == ASButton[i])
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Paints the button's icon onto a fresh bitmap of the button's size.
		/// OnActionButtonMouseLeave calls it to restore the normal look.
		/// </summary>
		private void DrawActionButton(int index)
		{
			if (index < 0 || index >= ASButton.Length)
			{
				return;
			}
			Size size = ASButton[index].Size;
			Bitmap bitmap = new Bitmap(size.Width, size.Height);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				switch (index)
				{
				case 0:
					graphics.DrawImage(Icons.AddToFavoritesButton(), 0, 0, 24, 24);
					break;
				case 1:
					graphics.DrawImage(Icons.WebsiteButton(), 0, 0, 24, 24);
					break;
				}
			}
			ASButton[index].Image = bitmap;
		}

		private void OnActionButtonMouseEnter(object sender, EventArgs e)
		{
			switch (IndexOfActionButton(sender))
			{
			case 0:
				ShowInfo(Labels.Translate(Strings.ay()), InfoStyle.Action);
				break;
			case 1:
				ShowInfo(Labels.Translate(Strings.aZ()), InfoStyle.Action);
				break;
			case 2:
				ShowInfo(Labels.Translate(Strings.az()), InfoStyle.Action);
				break;
			}
		}

		private void OnActionButtonMouseLeave(object sender, EventArgs e)
		{
			DrawActionButton(IndexOfActionButton(sender));
			ResetInfo();
		}

		private void OnActionButtonClick(object sender, MouseEventArgs e)
		{
			// Actions need a left click and an active station.
			if (e.Button != MouseButtons.Left || ActiveStation == null)
			{
				return;
			}
			switch (IndexOfActionButton(sender))
			{
			case 0:
				FavoritesPanel.instance.AddStation(ActiveStation);
				break;
			case 1:
				ActiveStation.VisitWebsite();
				break;
			}
		}

		private void CheckForUpdates()
		{
			try
			{
				bool newer = false;
				WebClient webClient = new WebClient();
				// The downloaded text is parsed as a Version. Network or parse failures end up in
				// the outer catch, and nothing is shown.
				Version latest = new Version(webClient.DownloadString(new Uri(Strings.BA())));
				webClient.Dispose();
				Version current = new Version(ProductVersion);
				if (latest.Major == current.Major)
				{
					if (latest.Minor != current.Minor)
					{
						if (latest.Minor > current.Minor)
						{
							newer = true;
						}
					}
					else if (latest.Build != current.Build)
					{
						if (latest.Build > current.Build)
						{
							newer = true;
						}
					}
					else if (latest.Revision > current.Revision)
					{
						newer = true;
					}
				}
				else if (latest.Major > current.Major)
				{
					newer = true;
				}
				if (newer && MessageBox.Show(string.Format(Labels.Translate(Strings.Ba()), latest.ToString()), Strings.BB(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					try
					{
						// The installer is stored under the local application data folder, and any
						// earlier copy there is deleted first.
						string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Strings.Bb();
						System.IO.Directory.CreateDirectory(path);
						path += Strings.BC();
						File.Delete(path);
						using (WebClient client = new WebClient())
						{
							client.DownloadFileCompleted += OnUpdateDownloaded;
							client.DownloadFileAsync(new Uri(Strings.Bc()), path);
						}
					}
					catch
					{
						MessageBox.Show(Labels.Translate(Strings.BD()), Strings.aK(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// A download error shows a message. Otherwise the downloaded file is started through the
		/// shell with the startup path as argument, and this process ends; if the start fails, an
		/// error is shown instead.
		/// </summary>
		private void OnUpdateDownloaded(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show(Labels.Translate(Strings.BD()), Strings.aK(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			try
			{
				Process.Start(new ProcessStartInfo
				{
					UseShellExecute = true,
					FileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Strings.Bd(),
					Verb = Strings.BE(),
					Arguments = Application.StartupPath
				});
				Environment.Exit(0);
			}
			catch
			{
				MessageBox.Show(Labels.Translate(Strings.Be()), Strings.aK(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void OnStarClick(object sender, MouseEventArgs e)
		{
			// With AutoRate on, clicks never change the rating. Clicking star i gives a rating of
			// i + 1.
			if (Options.GetOption(OptionsMenu.OptionEntry.AutoRate) || e.Button != MouseButtons.Left || ActiveStation == null)
			{
				return;
			}
			for (int i = 0; i < 5; i++)
			{
				if (sender == StationStar[i])
				{
					RateStation(i + 1);
					break;
				}
			}
		}

		private void OnStarMouseEnter(object sender, EventArgs e)
		{
			if (ActiveStation == null)
			{
				return;
			}
			for (int i = 0; i < 5; i++)
			{
				if (sender == StationStar[i])
				{
					if (Options.GetOption(OptionsMenu.OptionEntry.AutoRate))
					{
						break;
					}
					// The first star uses a singular text and the others a plural format, both
					// filled with the star count.
					string text = string.Format(Labels.Translate((i == 0) ? Strings.Bf() : Strings.BF()), i + 1);
					ShowInfo(text, InfoStyle.Rate);
					UpdateStarImages(i + 1);
					break;
				}
			}
		}

		/// <summary>
		/// Restores the status texts and, unless AutoRate is on, the stars showing the stored
		/// rating.
		/// </summary>
		private void OnStarMouseLeave(object sender, EventArgs e)
		{
			ResetInfo();
			UpdatePlayedTime(false);
			if (!Options.GetOption(OptionsMenu.OptionEntry.AutoRate))
			{
				for (int i = 0; i < 5; i++)
				{
					if (sender == StationStar[i] && ActiveStation != null)
					{
						UpdateStarImages(0);
						break;
					}
				}
			}
		}

		public void NotifyStationChanged(Station oldStation, Station newStation)
		{
			StationToolbar.instance.RefreshStations(oldStation, newStation);
			FavoritesPanel.instance.RefreshStations(oldStation, newStation);
		}

		/// <summary>
		/// Returns true only when it switches to a different station. Id 0 is rejected. Choosing
		/// the active station again with the same URL restarts the stream if it is stopped or
		/// ready, resumes it otherwise, and returns false.
		/// </summary>
		public bool PlayStation(Station station)
		{
			if (station.Id == 0)
			{
				return false;
			}
			hasPlayed = false;
			stoppedByUser = false;
			if (ActiveStation == station && axWindowsMediaPlayer.URL == ActiveStation.GetStream())
			{
				if (axWindowsMediaPlayer.playState == WMPPlayState.wmppsReady || axWindowsMediaPlayer.playState == WMPPlayState.wmppsStopped)
				{
					axWindowsMediaPlayer.URL = ActiveStation.GetStream();
				}
				else
				{
					axWindowsMediaPlayer.Ctlcontrols.play();
				}
				return false;
			}
			PlaybackHelper.UpdateStation(station, false);
			Station previousStation = ActiveStation;
			ActiveStation = station;
			if (previousStation != null)
			{
				// The previous station goes into the recent list before both lists are told about
				// the change.
				RecentStationsPanel.instance.AddStation(previousStation);
			}
			NotifyStationChanged(previousStation, station);
			UpdateStarImages(0);
			// The first entry is a translated heading, followed by one entry per stream: format
			// name, separator and bitrate. An entry that comes out empty is replaced by a numbered
			// label, for example 2 for the second stream.
			List<string> list = new List<string>(ActiveStation.Streams.Count + 1);
			list.Add(Labels.Translate(Strings.BG()));
			for (int i = 0; i < ActiveStation.Streams.Count; i++)
			{
				StreamInfo streamInfo = ActiveStation.Streams[i];
				string text = streamInfo.GetFormatName() + Strings.Bg() + streamInfo.GetBitrateText();
				if (Labels.IsEmpty(text))
				{
					text = string.Format(Strings.BH(), Labels.Translate(Strings.Bh()), i + 1);
				}
				list.Add(text);
			}
			BitrateSelector.LoadItems(list, Strings.am(), false);
			ResetInfo();
			// Resetting the counter makes hits and play time count afresh for the new station.
			HitTimer = 0;
			UpdatePlayedTime(false);
			axWindowsMediaPlayer.URL = ActiveStation.GetStream();
			UpdateStationImage();
			SaveLastPlayed();
			NowPlayingManager.InitNewWorker();
			Text = ActiveStation.Name;
			SimilarStationsPanel.instance.SetStations(StationManager.instance.GetSimilarStations(station, 3));
			NowPlayingOverlay.GetInstance().Hide();
			return true;
		}

		/// <summary>
		/// Clearing the URL stops playback, and stoppedByUser keeps the play timer from restarting
		/// the stream.
		/// </summary>
		public void StopPlayback()
		{
			stoppedByUser = true;
			axWindowsMediaPlayer.URL = string.Empty;
		}

		/// <summary>
		/// SetVolume clamps the result, so 98 plus 5 becomes 100.
		/// </summary>
		public void ChangeVolumeBy(int delta)
		{
			SetVolume(axWindowsMediaPlayer.settings.volume + delta);
		}

		private void SaveLastPlayed()
		{
			// A custom station is kept by its name, which PlayInitialStation looks up among the favourites.
			FileUtil.Save(Strings.aN(), Strings.aU(), (ActiveStation.Id < 0) ? ActiveStation.Name : ActiveStation.Id.ToString());
		}

		/// <summary>
		/// Copies the border image for the current state, fills a white square inset by 5 pixels,
		/// and draws the station image at 150 by 150 on it. On hover it darkens the square with
		/// alpha 42 and centres a play overlay (when ready or stopped) or a stop overlay.
		/// </summary>
		public void UpdateStationImage()
		{
			if (ActiveStation == null)
			{
				return;
			}
			WMPPlayState state = GetPlayState();
			Image image;
			switch (state)
			{
			case WMPPlayState.wmppsPlaying:
				image = new Bitmap(BorderImage[0]);
				break;
			case WMPPlayState.wmppsBuffering:
				image = new Bitmap(BorderImage[1]);
				break;
			case WMPPlayState.wmppsTransitioning:
				image = new Bitmap(BorderImage[2]);
				break;
			default:
				image = new Bitmap(BorderImage[3]);
				break;
			}
			Graphics graphics = Graphics.FromImage(image);
			int padding = 5;
			int size = ActiveStationImage.Width - 2 * padding;
			using (SolidBrush brush = new SolidBrush(Color.White))
				graphics.FillRectangle(brush, padding, padding, size, size);
			graphics.DrawImage(ActiveStation.Image, padding, padding, 150, 150);
			if (isActiveStationMouseOver)
			{
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(42, Color.Black)))
					graphics.FillRectangle(brush, padding, padding, size, size);
				if (state == WMPPlayState.wmppsReady || state == WMPPlayState.wmppsStopped)
				{
					// Both coordinates use the image width, which centres the overlay only on a
					// square image.
					graphics.DrawImage(Icons.PlayOverlay(), (image.Width - Icons.PlayOverlay().Width) / 2, (image.Width - Icons.PlayOverlay().Width) / 2);
				}
				else
				{
					graphics.DrawImage(Icons.StopOverlay(), (image.Width - Icons.StopOverlay().Width) / 2, (image.Width - Icons.StopOverlay().Width) / 2);
				}
			}
			graphics.Dispose();
			// The previous image is disposed before the new one replaces it.
			ActiveStationImage.Image?.Dispose();
			ActiveStationImage.Image = image;
		}

		private void OnPlayTimerTick(object sender, EventArgs e)
		{
			UpdatePlayedTime(true);
			// Restarts a stream that played and then fell back to Ready, unless the user stopped
			// it.
			if (hasPlayed && !stoppedByUser && axWindowsMediaPlayer.playState == WMPPlayState.wmppsReady)
			{
				axWindowsMediaPlayer.URL = ActiveStation.GetStream();
			}
		}

		/// <summary>
		/// Play time counts only on timer ticks (tick true) while playing and not muted. At tick 5
		/// one hit is added, unless the station is already the most recent, and 5 seconds are
		/// credited at once; each later tick adds 1. Example: after tick 6 the play time has risen
		/// by 6.
		/// </summary>
		private void UpdatePlayedTime(bool tick)
		{
			if (ActiveStation != null)
			{
				bool statistics = Options.GetOption(OptionsMenu.OptionEntry.Stats);
				if (tick && axWindowsMediaPlayer.playState == WMPPlayState.wmppsPlaying && !axWindowsMediaPlayer.settings.mute)
				{
					if (++HitTimer > 5)
					{
						ActiveStation.PlayTime++;
					}
					if (HitTimer == 5)
					{
						if (!RecentStationsPanel.instance.IsMostRecent(ActiveStation))
						{
							ActiveStation.Hits++;
						}
						ActiveStation.PlayTime += 5u;
						ActiveStation.LastPlayed = DateTime.Now;
						FavoritesPanel.instance.ReverseRecentSort();
						StationToolbar.instance.ReverseRecentSort();
					}
				}
				// Statistics are saved whenever HitTimer is a multiple of 5, which includes every
				// call while it is still 0.
				if (statistics && HitTimer % 5 == 0)
				{
					ActiveStation.SaveStatistics();
				}
				if (!Star_Mouse_Over)
				{
					PlayedTime.Text = (!statistics) ? FormatStatistics(0u, 0u) : FormatStatistics(ActiveStation.PlayTime, ActiveStation.Hits);
				}
			}
			else if (!Star_Mouse_Over)
			{
				PlayedTime.Text = string.Empty;
			}
		}

		/// <summary>
		/// Builds the hit count and its word, then days only when above 0, then hours, minutes and
		/// seconds, each padded when below 10. Example: 3725 seconds gives 1 hour, 2 minutes, 5
		/// seconds and no days.
		/// </summary>
		private string FormatStatistics(uint playTime, uint hits)
		{
			string text = Convert.ToString(hits) + Strings.Bg() + ((hits == 1) ? Labels.Translate(Strings.Bi()) : Labels.Translate(Strings.BI())) + Strings.BJ();
			uint seconds = playTime % 60u;
			uint minutes = playTime / 60u % 60u;
			uint hours = playTime / 3600u % 24u;
			uint days = playTime / 3600u / 24u;
			if (days > 0)
			{
				text = text + Convert.ToString(days) + Strings.Bj();
			}
			if (hours / 10u < 1)
			{
				text += Strings.BK();
			}
			text = text + Convert.ToString(hours) + Strings.Bj();
			if (minutes / 10u < 1)
			{
				text += Strings.BK();
			}
			text = text + Convert.ToString(minutes) + Strings.Bj();
			if (seconds / 10u < 1)
			{
				text += Strings.BK();
			}
			text += Convert.ToString(seconds);
			return text;
		}

		private void RateStation(int rating)
		{
			// The rating is stored as a byte, so clicks give only 1 to 5.
			ActiveStation.Rating = (byte)rating;
			UpdateStarImages(0);
		}

		/// <summary>
		/// The first hovered stars get the hover image, the stars up to the rating get the rated
		/// image, and the rest are empty. Example: rating 3 with hovered 2 gives hover, hover,
		/// rated, empty, empty. The rating is capped at 5.
		/// </summary>
		public void UpdateStarImages(int hovered = 0)
		{
			if (ActiveStation == null)
			{
				return;
			}
			int rating = ActiveStation.Rating;
			if (rating > 5)
			{
				rating = 5;
			}
			for (int i = 0; i < hovered; i++)
			{
				StationStar[i].Image = Icons.HoverStar();
			}
			for (int j = hovered; j < rating; j++)
			{
				StationStar[j].Image = Icons.RatedStar();
			}
			for (int k = Math.Max(hovered, rating); k < 5; k++)
			{
				StationStar[k].Image = Icons.EmptyStar();
			}
		}

		private void ToggleWindow(object sender, EventArgs e)
		{
			if (base.WindowState == FormWindowState.Normal)
			{
				base.WindowState = FormWindowState.Minimized;
			}
			else
			{
				// Show comes first because a minimized window may have been hidden to the tray by
				// the Resize handler.
				Show();
				base.WindowState = FormWindowState.Normal;
			}
		}

		private void OnExitClick(object sender, EventArgs e)
		{
			Close();
		}

		private void OnStationImageClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left || ActiveStation == null)
			{
				return;
			}
			// Any state other than ready or stopped counts as playing, so a click stops it;
			// otherwise the stream is started afresh.
			if (axWindowsMediaPlayer.playState != WMPPlayState.wmppsReady && axWindowsMediaPlayer.playState != WMPPlayState.wmppsStopped)
			{
				StopPlayback();
				return;
			}
			stoppedByUser = false;
			hasPlayed = false;
			axWindowsMediaPlayer.URL = ActiveStation.GetStream();
		}

		private void OnStationImageMouseEnter(object sender, EventArgs e)
		{
			if (ActiveStation != null)
			{
				isActiveStationMouseOver = true;
				UpdateStationImage();
			}
		}

		private void OnStationImageMouseLeave(object sender, EventArgs e)
		{
			if (ActiveStation != null)
			{
				isActiveStationMouseOver = false;
				UpdateStationImage();
			}
		}

		private void OnRestoreClick(object sender, EventArgs e)
		{
			ToggleWindow(sender, e);
		}

		private void OnNotifyIconMouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (base.WindowState == FormWindowState.Minimized)
			{
				Focus();
			}
		}

		/// <summary>
		/// Info_Mouse_Over is set for both styles, so UpdatePlayState stops overwriting Status
		/// until ResetInfo.
		/// </summary>
		private void ShowInfo(string text, InfoStyle style)
		{
			Info_Mouse_Over = true;
			switch (style)
			{
			case InfoStyle.Action:
				Status.ForeColor = Color.Yellow;
				Status.Text = text;
				break;
			case InfoStyle.Rate:
				Star_Mouse_Over = true;
				PlayedTime.Text = text;
				break;
			}
		}

		private void ResetInfo()
		{
			Star_Mouse_Over = false;
			Info_Mouse_Over = false;
			PlayedTime.Visible = true;
			ActiveStationName.ForeColor = Color.White;
			if (ActiveStation != null)
			{
				ActiveStationName.Font = new Font(Strings.h(), 12f, FontStyle.Bold);
				ActiveStationName.Text = ActiveStation.Name;
				// Starting at 12 points, the name font shrinks by 0.75 points until the text fits
				// the label width, and each replaced font is disposed.
				while (ActiveStationName.Width < TextRenderer.MeasureText(ActiveStationName.Text, ActiveStationName.Font).Width)
				{
					Font font = ActiveStationName.Font;
					ActiveStationName.Font = new Font(ActiveStationName.Font.FontFamily, ActiveStationName.Font.Size - 0.75f, ActiveStationName.Font.Style);
					font.Dispose();
				}
				string genre = ActiveStation.GetGenre();
				// Shows the genre followed by a separator, when there is a genre, then the
				// location and country.
				LocAndGenre.Text = (string.IsNullOrEmpty(genre) ? string.Empty : (genre + Strings.BJ())) + ActiveStation.GetLocationAndCountry();
			}
			else
			{
				ActiveStationName.Text = Labels.Translate(Strings.aL());
				LocAndGenre.Text = null;
			}
			UpdatePlayedTime(false);
			UpdateStarImages(0);
			UpdatePlayState();
		}

		private void UpdatePlayState()
		{
			WMPPlayState state = axWindowsMediaPlayer.playState;
			// The image is redrawn and the stopped flag reported only when the state differs from
			// the last one seen.
			if (LastWMPState != state)
			{
				LastWMPState = state;
				UpdateStationImage();
				if (ActiveStation != null)
				{
					PlaybackHelper.UpdateStopped(state == WMPPlayState.wmppsReady || state == WMPPlayState.wmppsStopped);
				}
			}
			if (Info_Mouse_Over)
			{
				return;
			}
			switch (state)
			{
			case WMPPlayState.wmppsPlaying:
				Status.Text = Labels.Translate(Strings.Bk());
				Status.ForeColor = Color.LawnGreen;
				if (base.WindowState == FormWindowState.Minimized)
				{
					NotifyIcon.ShowBalloonTip(1000, Labels.Translate(Strings.BL()) + Strings.Bl(), ActiveStation.Name, ToolTipIcon.Info);
				}
				break;
			case WMPPlayState.wmppsBuffering:
				Status.Text = Labels.Translate(Strings.BM()) + Strings.Bm();
				Status.ForeColor = Color.Plum;
				break;
			case WMPPlayState.wmppsTransitioning:
				Status.Text = Labels.Translate(Strings.BN());
				Status.ForeColor = Color.Yellow;
				break;
			default:
				Status.Text = Labels.Translate(Strings.Bn());
				Status.ForeColor = Color.Red;
				break;
			}
		}

		private void OnMinimizeClick(object sender, EventArgs e)
		{
			base.WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// The ball's left is the cursor x minus the grab offset, clamped to the bar. Volume is 100
		/// times the ball's offset divided by the 38-pixel travel; example: ball at 443 gives 100 *
		/// 19 / 38 = 50.
		/// </summary>
		private void OnVolumeBallMouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Point point = PointToClient(Cursor.Position);
				int left = point.X - VolumeBallX;
				if (left < VolumeBar.Left)
				{
					left = VolumeBar.Left;
				}
				else if (left > VolumeBar.Left + VolumeBar.Width - VolumeBall.Width)
				{
					left = VolumeBar.Left + VolumeBar.Width - VolumeBall.Width;
				}
				VolumeBall.Left = left;
				// setBarPosition is false so the ball stays at the dragged pixel instead of being
				// snapped by rounding.
				SetVolume(100 * (VolumeBall.Left - VolumeBar.Left) / (VolumeBar.Width - VolumeBall.Width), setBarPosition: false);
			}
		}

		private void OnVolumeBallMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				VolumeBall.Image = Icons.VolumeBallPressed();
				VolumeBallX = e.X;
			}
		}

		private void OnVolumeBallMouseEnter(object sender, EventArgs e)
		{
			VolumeBall.Image = Icons.VolumeBallOver();
		}

		private void OnVolumeBallMouseLeave(object sender, EventArgs e)
		{
			VolumeBall.Image = Icons.VolumeBall();
		}

		private void OnVolumeBallMouseUp(object sender, MouseEventArgs e)
		{
			VolumeBall.Image = Icons.VolumeBallOver();
		}

		/// <summary>
		/// Clamps to 0..100, and any volume change also unmutes. The ball position is the inverse
		/// of the drag formula: 50 maps to 424 + 50 * 38 / 100 = 443.
		/// </summary>
		public void SetVolume(int volume = 50, bool setBarPosition = true)
		{
			if (volume < 0)
			{
				volume = 0;
			}
			else if (volume > 100)
			{
				volume = 100;
			}
			axWindowsMediaPlayer.settings.volume = volume;
			if (axWindowsMediaPlayer.settings.mute)
			{
				axWindowsMediaPlayer.settings.mute = false;
				TrayMuteButton.Checked = false;
			}
			if (setBarPosition)
			{
				VolumeBall.Left = VolumeBar.Left + volume * (VolumeBar.Width - VolumeBall.Width) / 100;
			}
			UpdateVolumeIcon();
			PlaybackHelper.UpdateVolume(volume);
		}

		public int GetVolume()
		{
			return axWindowsMediaPlayer.settings.volume;
		}

		private void UpdateVolumeIcon(bool mouseOver = false)
		{
			int volume = axWindowsMediaPlayer.settings.volume;
			// Level 0 for silence, 1 for 1..33, 2 for 34..66, and 3 for 67..100.
			int level = (volume != 0) ? ((volume >= 34) ? ((volume >= 67) ? 3 : 2) : 1) : 0;
			string text = Strings.BO() + Convert.ToString(level);
			if (mouseOver)
			{
				text += Strings.Bo();
			}
			// The icon is looked up by name in the resources: a prefix plus the level, with a
			// suffix added for the hover look.
			VolumeButton.Image = (Bitmap)Icons.ResourceManager.GetObject(text);
		}

		private void ToggleMute()
		{
			if (axWindowsMediaPlayer.settings.mute)
			{
				// SetVolume clears mute, so unmuting keeps the current volume and ball position.
				SetVolume(axWindowsMediaPlayer.settings.volume, setBarPosition: false);
				TrayMuteButton.Checked = false;
				return;
			}
			axWindowsMediaPlayer.settings.mute = true;
			VolumeButton.Image = Icons.Muted();
			TrayMuteButton.Checked = true;
		}

		private void OnMuteClick(object sender, EventArgs e)
		{
			ToggleMute();
		}

		private void OnVolumeButtonMouseEnter(object sender, EventArgs e)
		{
			if (axWindowsMediaPlayer.settings.mute)
			{
				VolumeButton.Image = Icons.MutedOver();
			}
			else
			{
				UpdateVolumeIcon(true);
			}
		}

		private void OnVolumeButtonMouseLeave(object sender, EventArgs e)
		{
			if (axWindowsMediaPlayer.settings.mute)
			{
				VolumeButton.Image = Icons.Muted();
			}
			else
			{
				UpdateVolumeIcon();
			}
		}

		private void OnVolumeButtonClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			ToggleMute();
			// The cursor is still over the button, so the hover version of the new icon is drawn.
			OnVolumeButtonMouseEnter(sender, e);
		}

		private void OnVolumeBarMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			// e.X is relative to the bar, and the ball is centred on the click. Example: a click
			// at x 29 gives left 19, and 100 * 19 / 38 = 50; SetVolume then moves the ball there.
			int left = e.X - VolumeBall.Width / 2;
			if (left < 0)
			{
				left = 0;
			}
			else if (left > VolumeBar.Width - VolumeBall.Width)
			{
				left = VolumeBar.Width - VolumeBall.Width;
			}
			SetVolume(100 * left / (VolumeBar.Width - VolumeBall.Width));
		}

		/// <summary>
		/// Several requests made between ticks collapse into one redraw. The flag is cleared under
		/// the lock, so a request made meanwhile waits and is applied on the next tick.
		/// </summary>
		private void ApplyImageUpdate()
		{
			lock (imageUpdateLock)
			{
				if (needImageUpdate)
				{
					needImageUpdate = false;
					UpdateStationImage();
					StationToolbar.instance.RedrawAllBoxes();
					FavoritesPanel.instance.RedrawAllBoxes();
					SimilarStationsPanel.instance.RefreshBoxes();
					StationStrip.instance.RefreshBoxes();
				}
			}
		}

		/// <summary>
		/// Shows a catalogue that has replaced the old one: the country list is loaded anew, keeping
		/// the selected country, and the top strip asks for the new top list.
		/// </summary>
		public void ReloadData()
		{
			// Countries are sorted by name.
			CountrySelector.instance.LoadItems(StationManager.instance.Countries.OrderBy(c => c.Name).Cast<NamedObject>().ToList(), CountrySelector.instance.SelectedObject, false);
			StationStrip.instance.RefreshBoxes();
		}

		/// <summary>
		/// Sorts and redraws a pane (0 favourites, 1 stations) and the stars again, after the
		/// ratings changed.
		/// </summary>
		public void RefreshView(int pane)
		{
			// Any pane other than 0 uses the station list. Re-applying the current sort code
			// re-sorts with the changed ratings.
			StationBoxListBase view = (pane == 0) ? (StationBoxListBase)FavoritesPanel.instance : StationToolbar.instance;
			view.ApplySortCode(view.GetSortCode().ToString());
			UpdateStarImages(0);
		}

		/// <summary>
		/// Only sets the flag; the 250 ms timer does the redraw on the UI thread.
		/// </summary>
		public void RequestImageUpdate()
		{
			lock (imageUpdateLock)
			{
				needImageUpdate = true;
			}
		}

		private void OnInfoUpdaterTick(object sender, EventArgs e)
		{
			ApplyImageUpdate();
		}

		private void OnSongMouseLeave(object sender, EventArgs e)
		{
			ListeningSong.Font = new Font(ListeningSong.Font, FontStyle.Regular);
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Checking the cursor first means the underline font is created only on a change, not on
		/// every mouse move.
		/// </summary>
		private void OnSongMouseMove(object sender, MouseEventArgs e)
		{
			if (!Options.GetOption(OptionsMenu.OptionEntry.YoutubeOnClick))
			{
				return;
			}
			if (Labels.IsEmpty(ListeningSong.Text))
			{
				if (Cursor == Cursors.Hand)
				{
					ListeningSong.Font = new Font(ListeningSong.Font, FontStyle.Regular);
					Cursor = Cursors.Default;
				}
			}
			else if (Cursor != Cursors.Hand)
			{
				ListeningSong.Font = new Font(ListeningSong.Font, FontStyle.Underline);
				Cursor = Cursors.Hand;
			}
		}

		private void OnSongClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			if (!Options.GetOption(OptionsMenu.OptionEntry.YoutubeOnClick))
			{
				return;
			}
			// The song text is changed by a regex replace and then escaped before being appended
			// to the URL prefix.
			if (!Labels.IsEmpty(ListeningSong.Text))
			{
				Process.Start(Strings.BP() + DrawingHelper.EscapeForUrl(Regex.Replace(ListeningSong.Text, Strings.Bp(), Strings.Bg())));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the designer-style controls. PTimer ticks every 1000 ms and InfoUpdater every
		/// 250 ms; both stay disabled until Load enables them. The tray menu holds nine items.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainWindow));
			PTimer = new Timer(components);
			PlayedTime = new Label();
			NotifyIcon = new NotifyIcon(components);
			TrayMenu = new ContextMenuStrip(components);
			restoreWindowButton = new ToolStripMenuItem();
			minimizeWindowButton = new ToolStripMenuItem();
			toolStripSeparator1 = new ToolStripSeparator();
			TrayFavoritesMenu = new ToolStripMenuItem();
			TrayHistoryMenu = new ToolStripMenuItem();
			toolStripSeparator2 = new ToolStripSeparator();
			TrayMuteButton = new ToolStripMenuItem();
			toolStripSeparator4 = new ToolStripSeparator();
			TrayExitButton = new ToolStripMenuItem();
			LoginFBButton = new ToolStripMenuItem();
			toolStripSeparator5 = new ToolStripSeparator();
			PostFBButton = new ToolStripMenuItem();
			toolStripSeparator7 = new ToolStripSeparator();
			VisitFBButton = new ToolStripMenuItem();
			ConnectButton = new ToolStripMenuItem();
			ConnectingButton = new ToolStripMenuItem();
			DisconnectButton = new ToolStripMenuItem();
			toolStripSeparator6 = new ToolStripSeparator();
			BrivoNorWebsiteButton = new ToolStripMenuItem();
			ListeningSong = new Label();
			InfoUpdater = new Timer(components);
			ActiveStationImage = new PictureBox();
			LocAndGenre = new Label();
			TrayMenu.SuspendLayout();
			((ISupportInitialize)ActiveStationImage).BeginInit();
			SuspendLayout();
			PTimer.Interval = 1000;
			PTimer.Tick += OnPlayTimerTick;
			PlayedTime.BackColor = Color.Transparent;
			PlayedTime.Font = new Font(Strings.h(), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			PlayedTime.ForeColor = Color.FromArgb(220, 210, 92);
			PlayedTime.Location = new Point(285, 82);
			PlayedTime.Name = Strings.BQ();
			PlayedTime.Size = new Size(203, 15);
			PlayedTime.TabIndex = 3;
			PlayedTime.TextAlign = ContentAlignment.TopRight;
			NotifyIcon.BalloonTipText = Strings.Bq();
			NotifyIcon.ContextMenuStrip = TrayMenu;
			NotifyIcon.Tag = Strings.am();
			NotifyIcon.Text = Strings.aK();
			NotifyIcon.Visible = true;
			NotifyIcon.DoubleClick += ToggleWindow;
			NotifyIcon.MouseDoubleClick += OnNotifyIconMouseDoubleClick;
			TrayMenu.Items.AddRange(new ToolStripItem[9]
			{
				restoreWindowButton,
				minimizeWindowButton,
				toolStripSeparator1,
				TrayFavoritesMenu,
				TrayHistoryMenu,
				toolStripSeparator2,
				TrayMuteButton,
				toolStripSeparator4,
				TrayExitButton
			});
			TrayMenu.Name = Strings.BR();
			TrayMenu.Size = new Size(171, 154);
			restoreWindowButton.Name = Strings.Br();
			restoreWindowButton.Size = new Size(170, 22);
			restoreWindowButton.Text = Strings.BS();
			restoreWindowButton.Visible = false;
			restoreWindowButton.Click += OnRestoreClick;
			minimizeWindowButton.Name = Strings.Bs();
			minimizeWindowButton.Size = new Size(170, 22);
			minimizeWindowButton.Text = Strings.BT();
			minimizeWindowButton.Click += OnMinimizeClick;
			toolStripSeparator1.Name = Strings.Bt();
			toolStripSeparator1.Size = new Size(167, 6);
			TrayFavoritesMenu.Name = Strings.BU();
			TrayFavoritesMenu.Size = new Size(170, 22);
			TrayFavoritesMenu.Text = Strings.Bu();
			TrayHistoryMenu.Name = Strings.BV();
			TrayHistoryMenu.Size = new Size(170, 22);
			TrayHistoryMenu.Text = Strings.Bv();
			toolStripSeparator2.Name = Strings.BW();
			toolStripSeparator2.Size = new Size(167, 6);
			TrayMuteButton.Name = Strings.Bw();
			TrayMuteButton.Size = new Size(170, 22);
			TrayMuteButton.Text = Strings.BX();
			TrayMuteButton.Click += OnMuteClick;
			toolStripSeparator4.Name = Strings.Bx();
			toolStripSeparator4.Size = new Size(167, 6);
			TrayExitButton.Name = Strings.BY();
			TrayExitButton.Size = new Size(170, 22);
			TrayExitButton.Text = Strings.By();
			TrayExitButton.Click += OnExitClick;
			LoginFBButton.Name = Strings.BZ();
			LoginFBButton.Size = new Size(32, 19);
			toolStripSeparator5.Name = Strings.Bz();
			toolStripSeparator5.Size = new Size(6, 6);
			PostFBButton.Name = Strings.bA();
			PostFBButton.Size = new Size(32, 19);
			toolStripSeparator7.Name = Strings.ba();
			toolStripSeparator7.Size = new Size(6, 6);
			VisitFBButton.Name = Strings.bB();
			VisitFBButton.Size = new Size(32, 19);
			ConnectButton.Name = Strings.bb();
			ConnectButton.Size = new Size(32, 19);
			ConnectingButton.Name = Strings.bC();
			ConnectingButton.Size = new Size(32, 19);
			DisconnectButton.Name = Strings.bc();
			DisconnectButton.Size = new Size(32, 19);
			toolStripSeparator6.Name = Strings.bD();
			toolStripSeparator6.Size = new Size(6, 6);
			BrivoNorWebsiteButton.Name = Strings.bd();
			BrivoNorWebsiteButton.Size = new Size(32, 19);
			ListeningSong.BackColor = Color.Transparent;
			ListeningSong.Font = new Font(Strings.h(), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			ListeningSong.ForeColor = Color.DeepSkyBlue;
			ListeningSong.Location = new Point(288, 120);
			ListeningSong.Name = Strings.bE();
			ListeningSong.Size = new Size(200, 43);
			ListeningSong.TabIndex = 29;
			ListeningSong.TextAlign = ContentAlignment.MiddleRight;
			ListeningSong.MouseClick += OnSongClick;
			ListeningSong.MouseLeave += OnSongMouseLeave;
			ListeningSong.MouseMove += OnSongMouseMove;
			InfoUpdater.Interval = 250;
			InfoUpdater.Tick += OnInfoUpdaterTick;
			ActiveStationImage.Location = new Point(489, 4);
			ActiveStationImage.Name = Strings.be();
			ActiveStationImage.Size = new Size(160, 160);
			ActiveStationImage.SizeMode = PictureBoxSizeMode.AutoSize;
			ActiveStationImage.TabIndex = 4;
			ActiveStationImage.TabStop = false;
			ActiveStationImage.MouseClick += OnStationImageClick;
			ActiveStationImage.MouseDoubleClick += OnStationImageClick;
			ActiveStationImage.MouseEnter += OnStationImageMouseEnter;
			ActiveStationImage.MouseLeave += OnStationImageMouseLeave;
			LocAndGenre.BackColor = Color.Transparent;
			LocAndGenre.Font = new Font(Strings.h(), 9f, FontStyle.Regular, GraphicsUnit.Point, 161);
			LocAndGenre.ForeColor = Color.FromArgb(255, 255, 192);
			LocAndGenre.Location = new Point(273, 65);
			LocAndGenre.Name = Strings.bF();
			LocAndGenre.Size = new Size(216, 18);
			LocAndGenre.TabIndex = 30;
			LocAndGenre.TextAlign = ContentAlignment.TopRight;
			base.AutoScaleMode = AutoScaleMode.None;
			base.BackColor = Color.Black;
			base.ClientSize = new Size(652, 540);
			Controls.Add(LocAndGenre);
			Controls.Add(ActiveStationImage);
			Controls.Add(PlayedTime);
			Controls.Add(ListeningSong);
			base.Font = new Font(Strings.h(), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Icon = (Icon)componentResourceManager.GetObject(Strings.bf());
			base.KeyPreview = true;
			base.Margin = new Padding(5, 4, 5, 4);
			base.MaximizeBox = false;
			base.Name = Strings.bG();
			base.StartPosition = FormStartPosition.CenterScreen;
			Text = Strings.aK();
			base.Activated += MainWindow_Activated;
			base.FormClosing += MainWindow_FormClosing;
			base.FormClosed += MainWindow_FormClosed;
			Load += MainWindow_Load;
			base.MouseWheel += MainWindow_MouseWheel;
			base.Resize += MainWindow_Resize;
			TrayMenu.ResumeLayout(false);
			((ISupportInitialize)ActiveStationImage).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Runs on the worker thread started in Load. It relies on VolumeButton, ActiveStationImage
		/// and PlayedTime already being placed, and must finish before Load adds the buttons and
		/// stars.
		/// </summary>
		private void BuildControls()
		{
			BuildActionButtons();
			BuildStationStars();
			LoadBorderImages();
			NowPlayingManager = new NowPlaying(this);
		}
	}
}
