/*
 * Holds the station catalogue (stations, countries, locations, genres and networks) read from a
 * gzip-compressed XML file, and drives the selector and toolbar views from it.
 * LoadAllDataAndCheckForUpdates sets the static instance, or an empty manager if loading fails,
 * then starts an update check in its finally block. When the server reports a newer version, a
 * background worker downloads the new data and swaps it in on the main window's thread.
 * Popular-station lists are fetched the first time GetTop is called and are replaced under a lock
 * on TopList. SetNewSelection narrows stations by country, then location, then genre, and pushes
 * the results to the selectors and the toolbar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;
using System.ComponentModel;
using System.Net;
using App.Menu;
using Views;
using Favorites;

namespace BrivoNor.Model
{
    public class StationManager
    {
        /// <summary>
        /// Shared by the views and replaced by Update once newer data has been loaded.
        /// </summary>
        public static StationManager instance;
        /// <summary>
        /// Update URL
        /// </summary>
        private const string UpdateURL = "http://radio-updates.example/update/";
        
        /// <summary>
        /// Compared with the first four bytes of upd.info, and a newer download is started only
        /// when the remote value is greater.
        /// </summary>
        public uint Version;

        public Stations Stations = new Stations();
        public Countries Countries = new Countries();
        public Locations Locations = new Locations();
        public Genres Genres = new Genres();
        public Networks Networks = new Networks();
        /// <summary>
        /// One list per TopPeriod, indexed by its numeric value (0 to 2).
        /// </summary>
        readonly List<TopStation>[] TopList = new[] { new List<TopStation>(), new List<TopStation>(), new List<TopStation>() };

        public enum TopPeriod { Yesterday = 0, LastWeek = 1, LastMonth = 2 }

        /// <summary>
        /// Set before the download starts, so only the first GetTop call requests the list.
        /// </summary>
        private bool hasDownloadedTopList = false;

        /// <summary>
        /// Splits the text on '~' into at most three sections, one per TopPeriod. Each section is
        /// '#'-separated triples, and only the first two fields (id and percentage) are read. For
        /// example, "5#12#x#7#4#y" yields two entries, and a trailing group of fewer than three
        /// fields is dropped by the integer division. Ids not found in Stations get an empty
        /// Station.
        /// </summary>
        private void DownloadTopStationsAsyncCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error != null) { return; }
            var str = e.Result;
            if (string.IsNullOrEmpty(str)) { return; }
            var sa = str.Split(new char[] { '~' });
            var si = Math.Min(3, sa.Length);
            var stemp = new string[si][];
            var temp = new List<TopStation>[si];
            for (int i = 0; i < si; i++)
            {
                stemp[i] = sa[i].Split(new char[] { '#' });
                int slength = stemp[i].Length / 3;
                temp[i] = new List<TopStation>();
                for (int j = 0; j < slength; j++)
                {
                    int k;
                    if (int.TryParse(stemp[i][j * 3], out k))
                    {
                        Station st = Stations.FirstOrDefault(s => s.Id == k) ?? new Station();
                        var percentage = stemp[i][j * 3 + 1];
                        temp[i].Add(new TopStation(st, percentage));
                    }
                }
            }
            // The new lists are built outside the lock, so readers wait only for the swap. If
            // fewer than three sections arrived, the remaining periods stay cleared.
            lock (TopList)
            {
                foreach (var tsl in TopList)
                {
                    tsl.Clear();
                }
                for (int i = 0; i < si; i++)
                {
                    TopList[i] = temp[i];
                }
            }

            StationStrip.instance.RefreshBoxes();
        }

        public void DownloadTopStationsAsync()
        {
            hasDownloadedTopList = true;
            using (WebClient wc = new WebClient())
            {
                wc.DownloadStringCompleted += DownloadTopStationsAsyncCompleted;
                wc.DownloadStringAsync(new Uri("http://radio-updates.example/files/Popular2.txt"));
            }
        }

        /// <summary>
        /// Returns a placeholder with an empty Station and an empty percentage while the list is
        /// still downloading or when index is past its end.
        /// </summary>
        public TopStation GetTop(int index, TopPeriod period)
        {
            if (!hasDownloadedTopList)
                DownloadTopStationsAsync();

            var tsl = TopList[(int)period];
            // The same lock as the writer, which clears and replaces the lists.
            lock (TopList)
            {
                if (tsl.Count > index)
                {
                    return tsl[index];
                }
            }
            return new TopStation(new Station(), "");
        }

        /// <summary>
        /// Any exception while opening, decompressing, deserializing or reading stream qualities
        /// replaces the instance with an empty manager, so CheckForUpdates always has an instance
        /// to work on.
        /// </summary>
        public static void LoadAllDataAndCheckForUpdates()
        {
            try
            {
                var serializer = new XmlSerializer(typeof(StationManager));

                using (FileStream stream = new FileStream(FileUtil.GetPath("Data", "data.srg"), FileMode.Open))
                {
                    using (var compressed = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        instance = (StationManager)serializer.Deserialize(compressed);
                        instance.LoadSelectedStreamQualities();
                    }
                }
            }
            catch
            {
                instance = new StationManager();
            }
            finally
            {
                instance.CheckForUpdates();
            }
        }

        /// <summary>
        /// A country id of 0 returns every station, and a location id of 0 returns stations with
        /// any location in the selected country. Otherwise a station matches if one of its
        /// locations is the selection or lies below it, or if one is an ancestor of the selection
        /// and is marked ApplyToSubLocations.
        /// </summary>
        private List<Station> GetStations(Location selection)
        {
            if (CountrySelector.instance.SelectedObject.Id == 0)
            {
                return Stations.ToList();
            }
            if (selection.Id == 0)
            {
                return Stations.Where(s =>
                    s.Locations.Exists(l =>
                        this.Locations.GetLocation(l.Location).Country == CountrySelector.instance.SelectedObject.Id)).ToList();
            }

            HashSet<uint> parentLocations = new HashSet<uint>();
            parentLocations.Add(selection.Id);
            int i = 0;
            foreach (var loc in Locations)
            {
                i = 0;
                Location curLoc = loc;
                // The counter limits each parent walk to ten steps. For example, with B under A
                // and C under B, selecting A adds B at the first step and C at the second.
                while (curLoc.Parent > 0 && i++<10)
                {
                    if (curLoc.Parent == selection.Id)
                    {
                        parentLocations.Add(loc.Id);
                        break;
                    }
                    curLoc = Locations.GetLocation(curLoc.Parent);
                }
            }

            i = 0;
            HashSet<uint> selParentLocs = new HashSet<uint>();
            var curSel = selection;
            // Collects the selection's ancestors. Selecting C in the example above gives {B, A}.
            while (curSel.Parent > 0 && i++<10)
            {
                selParentLocs.Add(curSel.Parent);
                curSel = this.Locations.GetLocation(curSel.Parent);
            }

            List<Station> sta = new List<Station>();
            foreach (var stat in Stations)
            {
                foreach (var loc in stat.Locations)
                {
                    if (parentLocations.Contains(loc.Location) || (loc.ApplyToSubLocations && selParentLocs.Contains(loc.Location)))
                    {
                        // The break adds a station at most once, even when several of its
                        // locations match.
                        sta.Add(stat);
                        break;
                    }
                }
            }

            return sta;
        }

        /// <summary>
        /// Dispatches on the exact runtime type of the selection, so a subclass of Country,
        /// Location or Genre matches none of the branches.
        /// </summary>
        public void SetNewSelection(NamedObject Selection)
        {
            if(StationToolbar.instance == null)
                return;
            List<Station> newList = Stations;
            var type = Selection.GetType();

            if (type == typeof(Country))
            {
                var sel = Locations.Where(loc => loc.Country == Selection.Id && loc.Browsable).OrderBy(loc => loc.Name).ToList();
                // The country's own location is removed from the list, and whether anything was
                // removed is passed on to LoadItems.
                int removed = sel.RemoveAll(loc => loc.Id == ((Country)Selection).Location);
                LocationSelector.instance.LoadItems(sel.Cast<NamedObject>().ToList(), null, removed > 0);

                // Reads the location selection after LoadItems has repopulated the selector.
                newList = GetStations((Location)LocationSelector.instance.SelectedObject);

                // Pairs every genre with every station, keeps the pairs where the station has that
                // genre, and sorts by name and deduplicates, giving the genres present in the
                // filtered stations. The cost grows with genres times stations.
                GenreSelector.instance.LoadItems(
                    Genres.SelectMany(genre => newList, (genre, stat) => new { Station = stat, Genre = genre })
                    .Where(c => c.Station.HasGenre(c.Genre.Id, Genres)).OrderBy(c => c.Genre.Name).Select(c => c.Genre)
                    .Cast<NamedObject>().Distinct().ToList(), null, false);
                
                newList = newList.Where(stat => stat.HasGenre(GenreSelector.instance.SelectedObject.Id, Genres)).ToList();                

                StationToolbar.instance.SetStations(newList);
            }
            else if (type == typeof(Location))
            {
                newList = GetStations((Location)Selection);

                GenreSelector.instance.LoadItems(
                    Genres.SelectMany(genre => newList, (genre, stat) => new { Station = stat, Genre = genre })
                         .Where(c => c.Station.HasGenre(c.Genre.Id, Genres)).OrderBy(c => c.Genre.Name).Select(c => c.Genre)
                         .Cast<NamedObject>().Distinct().ToList(), null, false);
                newList = newList.Where(stat => stat.HasGenre(GenreSelector.instance.SelectedObject.Id, Genres)).ToList();

                StationToolbar.instance.SetStations(newList);
            }
            else if (type == typeof(Genre))
            {
                // Only the genre changed, so the location filter is recomputed. A genre id of 0
                // shows every station for that location.
                var pos = GetStations((Location)LocationSelector.instance.SelectedObject);
                if (GenreSelector.instance.SelectedObject.Id == 0)
                {
                    StationToolbar.instance.SetStations(pos);
                }
                else
                {
                    StationToolbar.instance.SetStations(pos.Where(stat => stat.HasGenre(Selection.Id, Genres)).ToList());
                }
            }
        }

        /// <summary>
        /// Scores each other station by how many of this station's genres it shares. Stations with
        /// a score of zero, and the station itself, are skipped. Buckets are filled from the
        /// highest score down: a bucket is taken whole while it fits, otherwise random picks fill
        /// the remainder and the loop stops. For example, with two genres and count 3, one station
        /// scoring 2 and five scoring 1, the result is that station plus two random ones. Fewer
        /// than count are returned when not enough stations qualify.
        /// </summary>
        public List<Station> GetSimilarStations(Station station, int count)
        {
            int gc = station.Genre.Count;
            List<Station> sim = new List<Station>(count);
            if (gc > 0)
            {
                List<List<Station>> simls = new List<List<Station>>(gc + 1);
                for (int i = 0; i <= gc; i++)
                    simls.Add(new List<Station>());

                foreach (var stat in Stations)
                {
                    int simValue = 0;
                    foreach (var geng in station.Genre)
                    {
                        foreach (var genl in stat.Genre)
                        {
                            if (geng == genl)
                            {
                                simValue++;
                                // The break counts each genre of the given station once, however
                                // often it appears in the other station's list.
                                break;
                            }
                        }
                    }
                    if (simValue > 0 && stat.Id != station.Id)
                        simls[simValue].Add(stat);
                }

                for (int i = gc; i > 0; i--)
                {
                    if (simls[i].Count <= count - sim.Count)
                    {
                        sim.AddRange(simls[i]);
                        if (sim.Count == count)
                            break;
                    }
                    else
                    {
                        Random rnd = new Random();
                        while (sim.Count < count)
                        {
                            var r = rnd.Next(simls[i].Count);
                            sim.Add(simls[i][r]);
                            simls[i].RemoveAt(r);
                        }
                        break;
                    }
                }
            }
            return sim;
        }

        private void LoadSelectedStreamQualities()
        {
            // Expects comma-separated "stationId:streamId" pairs. Entries that don't split into
            // exactly two parseable numbers are skipped.
            var cont = FileUtil.ReadAllText(FileUtil.RootConfigFolder, FileUtil.StreamQualitiesFile).Split(new char[] { ',' });

            foreach (var c in cont)
            {
                var ps = c.Split(new char[] { ':' });
                int i;
                short j;
                if (ps.Length == 2 && int.TryParse(ps[0], out i) && short.TryParse(ps[1], out j))
                {
                    Stations.GetStation(i).SelectStreamById(j);
                }
            }
        }

        /// <summary>
        /// The client is disposed in the completion handler, after the asynchronous download has
        /// finished.
        /// </summary>
        public void CheckForUpdates()
        {
            WebClient client = new WebClient();
            client.DownloadDataCompleted += CheckForUpdates_DownloadDataCompleted;
            client.DownloadDataAsync(new Uri(UpdateURL + "upd.info"));
        }

        void CheckForUpdates_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error == null)
                try
                {
                    // BitConverter reads in the machine's byte order. A result shorter than four
                    // bytes throws, and the empty catch ignores it.
                    uint newVersion = BitConverter.ToUInt32(e.Result, 0);
                    if (newVersion > Version)
                    {
                        // Runs Update on a background worker so the download and parsing stay off
                        // the UI thread.
                        var upd = new BackgroundWorker();
                        upd.DoWork += Update;
                        upd.RunWorkerCompleted += Update_RunWorkerCompleted;
                        upd.RunWorkerAsync();
                    }
                }
                catch { }
            ((WebClient)sender).Dispose();
        }
        /// <summary>
        /// Downloads and parses the new data, deletes cached images whose ImageVersion increased,
        /// swaps the instance on the main window's thread, and then saves the raw compressed bytes
        /// for the next start. Any exception is swallowed. If parsing fails, the old instance and
        /// file stay as they were.
        /// </summary>
        void Update(object sender, DoWorkEventArgs e)
        {
            try
                {
                using (var client = new WebClient())
                {
                    var data = client.DownloadData(UpdateURL + "data.srg");
                    using (MemoryStream stream = new MemoryStream(data))
                    {
                        using (var compressed = new GZipStream(stream, CompressionMode.Decompress))
                        {
                            var serializer = new XmlSerializer(typeof(StationManager));
                            var newSm = (StationManager)serializer.Deserialize(compressed);
                            newSm.LoadSelectedStreamQualities();
                            foreach (var st in newSm.Stations)
                            {
                                // Compared against the instance currently in use, before it is
                                // replaced.
                                var c = instance.Stations.GetStation(st.Id);
                                if (c.Id != 0 && c.ImageVersion < st.ImageVersion)
                                {
                                    FileUtil.Delete("Data/Images/", c.Id + ".png");
                                }
                            }
                            // The views belong to the UI thread.
                            MainWindow.GetInstance().Invoke((Action)delegate {
                            instance = newSm;
                            MainWindow.GetInstance().ReloadData();
                        
                            // Selections are captured after ReloadData and restored by id, country
                            // first, then location, then genre.
                            var oldGenre = GenreSelector.instance.SelectedObject;
                            var oldLocation = LocationSelector.instance.SelectedObject;
                            var oldCountry = CountrySelector.instance.SelectedObject;
                            CountrySelector.instance.Select(oldCountry.Id);
                            LocationSelector.instance.Select(oldLocation.Id);
                            GenreSelector.instance.Select(oldGenre.Id);
                        
                            var ps = MainWindow.GetInstance().ActiveStation;
                            if (ps != null)
                            {
                                ps = instance.Stations.GetStation(ps.Id);
                                // The active station is replaced only if its id still exists in
                                // the new data.
                                if (ps.Id != 0)
                                    MainWindow.GetInstance().ActiveStation = ps;
                            }
                            FavoritesPanel.instance.LoadStations();
                            });
                            FileUtil.Save("Data", "data.srg", data);
                        }
                    }
                }
            }
            catch { }
        }
        void Update_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
    }

    [XmlRoot("Locations")]
    public class Locations : List<Location>
    {
        /// <summary>
        /// Linear search. An unknown id returns a new "Other" location with id 0 instead of null.
        /// </summary>
        public Location GetLocation(uint Id)
        {
            foreach (var loc in this)
            {
                if (loc.Id == Id)
                    return loc;
            }
            return new Location(0, "Other", 0, 0, true);
        }
    }

    [XmlRoot("Genres")]
    public class Genres : List<Genre>
    {
        /// <summary>
        /// Linear search. An unknown id returns a new "Other" genre with id 0.
        /// </summary>
        public Genre GetGenre(ushort Id)
        {
            foreach (var loc in this)
            {
                if (loc.Id == Id)
                    return loc;
            }
            return new Genre(0, "Other", 0);
        }
    }
}
