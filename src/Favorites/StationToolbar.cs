/*
 * Builds the favorites station toolbar and restores its saved state. Up to four lines from the
 * local settings file supply location, country, genre and sort code, and these seed three
 * selectors placed across the panel. Searches run over every managed station unless the key is
 * judged too specific, and genre checks look only at the stations currently shown.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using App.Menu;
using Localization;
using Views;
using BrivoNor.Model;

namespace Favorites
{
    public class StationToolbar : Views.StationToolbarBase
    {
        /// <summary>
        /// Each constructor run sets this, so it refers to the most recently built toolbar.
        /// </summary>
        public static StationToolbar instance;
        public StationToolbar(Panel panel, int displayType) : base(panel, displayType, 41)
        {
            instance = this;

            string[] settings = new string[4];
            // Read errors are swallowed, lines after the fourth are ignored, and any line that is
            // missing stays null.
            try { int num = 0; foreach (var line in BrivoNor.Model.FileUtil.ReadAllLines(Strings.LocalSettingsFileName(), Strings.LocalSep())) { if (num >= settings.Length) break; settings[num] = line; num++; } } catch { }

            uint locationId, countryId, genreId;
            // A null or non-numeric entry makes TryParse fail and leaves the id at 0.
            uint.TryParse(settings[0], out locationId);
            uint.TryParse(settings[1], out countryId);
            uint.TryParse(settings[2], out genreId);
            new GenreSelector(435, 1, panel);
            new LocationSelector(218, 1, panel);
            new CountrySelector(1, 1, panel, countryId);
            LocationSelector.instance.Select(locationId);
            GenreSelector.instance.Select(genreId);
            ApplySortCode(settings[3]);
        }

        protected override List<Station> LoadStations(string searchKey)
        {
            if (!Labels.SearchTooSpecific(searchKey))
                return DrawingHelper.Search(searchKey, BrivoNor.Model.StationManager.instance.Stations, 28);
            else
                return ActiveStations;
        }

        public bool ContainsGenre(Genre genre)
        {
            foreach (BrivoNor.Model.Station station in ActiveStations)
                if (station.HasGenre(genre.Id, BrivoNor.Model.StationManager.instance.Genres)) return true;
            return false;
        }
    }
}
