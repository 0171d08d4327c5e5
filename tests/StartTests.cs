/*
 * Checks how the app starts: one test inspects the running instance held by the shared AppFixture,
 * and the other starts a second instance on its own display with a seeded volume file, then reads
 * that file back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Menu;
using BrivoNor.Model;
using Favorites;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit gives every class in the "App" collection the same AppFixture and runs them one after
    /// another.
    /// </summary>
    [Collection("App")]
    public class StartTests
    {
        readonly AppFixture app;

        public StartTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void StartOpensTheMainWindowWithItsPanesAndTheVolumeOption()
        {
            Assert.True(app.Ui(() => app.Window.Visible));
            Assert.Equal(30, app.Ui(() => app.Window.GetVolume()));
            Assert.NotNull(SideMenu.GetCurrent());
            Assert.NotNull(FavoritesPanel.instance);
            Assert.NotNull(StationToolbar.instance);
            Assert.NotNull(CountrySelector.instance);
            Assert.NotNull(StationStrip.instance);
            Assert.NotNull(SimilarStationsPanel.instance);
            Assert.Equal(5, app.Ui(() => AppFixture.Field<Panel[]>(SideMenu.GetCurrent(), "CategoryPanel").Length));
        }

        [Fact]
        public void AVolumeOptionThatIsNoNumberKeepsTheSavedVolume()
        {
            // A start of its own on a display of its own, closed as a window manager closes it.
            string root = Path.Combine(app.Root, "second"), volume = Path.Combine(root, "V-Radio/e/at");
            Directory.CreateDirectory(Path.GetDirectoryName(volume));
            File.WriteAllText(volume, "70");
            // Backdating by an hour lets the check below tell a fresh save from the seeded file.
            File.SetLastWriteTime(volume, DateTime.Now.AddHours(-1));
            // The sh script gets the assembly path as $0 and the script path as $1, and once the
            // script ends, kill -9 $! stops the backgrounded mono process.
            ProcessStartInfo start = new ProcessStartInfo("xvfb-run", "-a sh -c 'mono \"$0\" CG abc & python3 \"$1\" aK; kill -9 $!' "
                + new Uri(typeof(MainWindow).Assembly.CodeBase).LocalPath + " " + Path.Combine(AppFixture.Repo, "tests/close_window.py")) { UseShellExecute = false };
            start.EnvironmentVariables["XDG_DATA_HOME"] = root;
            Assert.True(Process.Start(start).WaitForExit(90000));
            Assert.True(File.GetLastWriteTime(volume) > DateTime.Now.AddMinutes(-5), "not saved");
            // The first line must still hold the seeded 70.
            Assert.Equal("70", File.ReadAllLines(volume)[0]);
        }
    }
}
