using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Menu;
using BrivoNor.Model;
using Favorites;
using Xunit;

namespace Tests
{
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
    }
}
