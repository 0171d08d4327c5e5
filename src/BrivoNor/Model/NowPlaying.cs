/*
 * Polls the active station every 15 seconds on a BackgroundWorker and shows the current song in
 * the main window's ListeningSong text. ClickID works as a generation number: InitNewWorker bumps
 * it and hands the new value to its worker, and Close bumps it too. Any worker whose value no
 * longer matches stops at its next check, so only the newest worker keeps reporting.
 */
using System;
using System.ComponentModel;
using System.Threading;
using App.Menu;

namespace BrivoNor.Model
{
	public class NowPlaying
	{
		private uint ClickID;
		private MainWindow MainForm;

		public NowPlaying(MainWindow mainForm)
		{
			MainForm = mainForm;
			ClickID = 0;
		}

		public void Close()
		{
			ClickID++;
		}

		public void InitNewWorker()
		{
			lock (this)
			{
				var worker = new BackgroundWorker() { WorkerReportsProgress = true };
				worker.DoWork += new DoWorkEventHandler(Work);
				worker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
				MainForm.ListeningSong.Text = "";

				worker.RunWorkerAsync(++ClickID);
			}
		}

		private void Work(object sender, DoWorkEventArgs e)
		{
			uint ID = (uint)e.Argument;

			while (true)
			{
				if (MainWindow.Options.GetOption(OptionsMenu.OptionEntry.PlayingSong))
				{
					var retInfo = MainForm.ActiveStation.GetPlayingSongInfo();
					lock (this)
					{
						// The check comes after the fetch, so a worker superseded during a slow
						// request drops its result instead of overwriting the newer worker's text.
						if (ID != ClickID) break;
					}
					(sender as BackgroundWorker).ReportProgress(retInfo.Success ? 1 : 0, retInfo.NowPlaying);
				}
				else
				{
					lock (this)
					{
						if (ID != ClickID) break;
					}
					(sender as BackgroundWorker).ReportProgress(0, null);
				}

				Thread.Sleep(15000);
			}
		}

		void ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Progress 1 marks a successful lookup. Any other value clears the label, including
			// the 0 sent when the option is off.
			MainForm.ListeningSong.Text = e.ProgressPercentage == 1 ? ((string)e.UserState) : string.Empty;
		}

		public enum Type
		{
			None,
			Shoutcast,
			Icecast
		}
	}
}
