using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Serialization;
using App.Menu;

namespace BrivoNor.Model
{
    /// <summary>
    /// A catalogue station (positive Id) or a custom favourite (negative Id); Id 0 marks the
    /// placeholder that lookups return instead of null.
    /// </summary>
    public class Station
    {
        /// <summary>
        /// Folder of the station images, cached from the server by Id or saved for custom stations
        /// by Name.
        /// </summary>
        const string ImagePath = "Data/Images";
        const string ImageURL = "http://radio-updates.example/images/";

        /// <summary>
        /// While set, the rating follows the time played instead of the stars.
        /// </summary>
        public static bool AutoRating;

        public int Id;
        public string Name;
        public string Website;
        public uint Rank;
        public ushort ImageVersion;
        public List<StreamInfo> Streams = new List<StreamInfo>();
        public List<LocationInfo> Locations = new List<LocationInfo>();
        public List<ushort> Genre = new List<ushort>();
        public NowPlayingInfo NowPlayingInfo;

        /// <summary>
        /// 0 lets the first stream play; n picks stream n, as the stream list counts them.
        /// </summary>
        private int selectedStream;
        private Image image;
        private bool statisticsRead;
        private uint hits, playTime;
        private DateTime lastPlayed;
        private byte rating;

        public Station()
        {
        }

        public Station(int id, string name, string stream, string website)
        {
            Id = id;
            Name = name;
            Website = website;
            SetStream(stream);
        }

        [XmlIgnore]
        public Image Image
        {
            get
            {
                lock (this)
                {
                    // The local file comes first; a catalogue station without one shows the
                    // default while its image downloads.
                    if (image == null)
                    {
                        image = GetLocalImage();
                        if (image == null)
                        {
                            image = new Bitmap(Icons.Radios());
                            if (Id > 0)
                            {
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.DoWork += LoadImage;
                                worker.RunWorkerAsync();
                            }
                        }
                    }
                    return image;
                }
            }
            set
            {
                lock (this)
                {
                    image = value;
                }
            }
        }

        private void LoadImage(object sender, DoWorkEventArgs e)
        {
            try
            {
                byte[] data = new WebClient().DownloadData(ImageURL + Id + ".png");
                Bitmap downloaded = new Bitmap(new MemoryStream(data));
                FileUtil.Save(ImagePath, Id + ".png", data);
                Image = downloaded;
                MainWindow.GetInstance().RequestImageUpdate();
            }
            catch
            {
            }
        }

        private string LocalImageName()
        {
            return (Id < 0 ? Name : Id.ToString()) + ".png";
        }

        /// <summary>
        /// The image file kept on this machine, or null when there is none or it can't be read.
        /// </summary>
        public Bitmap GetLocalImage()
        {
            try
            {
                using (Image stored = System.Drawing.Image.FromStream(new MemoryStream(FileUtil.ReadAllBytes(ImagePath, LocalImageName()))))
                {
                    return new Bitmap(stored);
                }
            }
            catch
            {
                return null;
            }
        }

        public void SaveCustomImage(Image customImage)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                customImage.Save(stream, ImageFormat.Png);
                FileUtil.Save(ImagePath, LocalImageName(), stream.ToArray());
            }
        }

        public void DeleteCustomImage()
        {
            FileUtil.Delete(ImagePath, LocalImageName());
        }

        #region Statistics
        /// <summary>
        /// Statistics live beside the catalogue, one file per station, so they outlast a catalogue
        /// update; they are read on first use.
        /// </summary>
        private void ReadStatistics()
        {
            if (statisticsRead)
                return;
            statisticsRead = true;
            string[] values = FileUtil.ReadAllLines("Data", Id + ".stat");
            if (values.Length == 4)
            {
                long ticks;
                uint.TryParse(values[0], out hits);
                uint.TryParse(values[1], out playTime);
                if (long.TryParse(values[2], out ticks))
                    lastPlayed = new DateTime(ticks);
                byte.TryParse(values[3], out rating);
            }
        }

        public void SaveStatistics()
        {
            ReadStatistics();
            FileUtil.Save("Data", Id + ".stat", new string[] { hits.ToString(), playTime.ToString(), lastPlayed.Ticks.ToString(), rating.ToString() });
        }

        [XmlIgnore]
        public uint Hits
        {
            get { ReadStatistics(); return hits; }
            set { ReadStatistics(); hits = value; }
        }

        /// <summary>
        /// Seconds played.
        /// </summary>
        [XmlIgnore]
        public uint PlayTime
        {
            get { ReadStatistics(); return playTime; }
            set { ReadStatistics(); playTime = value; }
        }

        [XmlIgnore]
        public DateTime LastPlayed
        {
            get { ReadStatistics(); return lastPlayed; }
            set { ReadStatistics(); lastPlayed = value; }
        }

        /// <summary>
        /// Stars from 0 to 5. With AutoRating each of 1 minute, 10 minutes, 1, 5 and 20 hours
        /// played earns a star.
        /// </summary>
        [XmlIgnore]
        public byte Rating
        {
            get
            {
                ReadStatistics();
                if (!AutoRating)
                    return rating;
                return (byte)new uint[] { 60, 600, 3600, 18000, 72000 }.Count(t => playTime >= t);
            }
            set { ReadStatistics(); rating = value; }
        }

        public string GetTimePlayed()
        {
            return TimeSpan.FromSeconds(PlayTime).ToString();
        }

        public string GetHits()
        {
            return Hits.ToString();
        }
        #endregion

        #region Streams
        private StreamInfo SelectedStream()
        {
            return selectedStream > 0 && selectedStream <= Streams.Count ? Streams[selectedStream - 1] : null;
        }

        public void SelectStreamByIndex(int index)
        {
            selectedStream = index;
        }

        /// <summary>
        /// An id that no stream has goes back to the first stream.
        /// </summary>
        public void SelectStreamById(short id)
        {
            selectedStream = Streams.FindIndex(s => s.Id == id) + 1;
        }

        public int GetSelectedStreamIndex()
        {
            return selectedStream;
        }

        public short GetSelectedStreamId()
        {
            StreamInfo stream = SelectedStream();
            return stream == null ? (short)0 : stream.Id;
        }

        public string GetFormatName()
        {
            StreamInfo stream = SelectedStream();
            return stream == null ? string.Empty : stream.GetFormatName();
        }

        public string GetBitrate()
        {
            StreamInfo stream = SelectedStream();
            return stream == null ? string.Empty : stream.GetBitrateText();
        }

        public string GetStream()
        {
            StreamInfo stream = SelectedStream() ?? Streams.FirstOrDefault();
            return stream == null ? string.Empty : stream.Stream;
        }

        /// <summary>
        /// A custom station has the one stream it was given.
        /// </summary>
        public void SetStream(string stream)
        {
            Streams = new List<StreamInfo> { new StreamInfo(0, stream) };
            selectedStream = 0;
        }
        #endregion

        /// <summary>
        /// Frequency of the first location that has one, 0 without.
        /// </summary>
        public float Frequency
        {
            get { return Locations.SelectMany(l => l.Frequencies).Select(f => f.Frequency).FirstOrDefault(); }
        }

        /// <summary>
        /// Genre 0 stands for every genre; a station also has each genre that is a parent of one of
        /// its own.
        /// </summary>
        public bool HasGenre(uint genreId, Genres genres)
        {
            if (genreId == 0)
                return true;
            foreach (ushort id in Genre)
            {
                Genre genre = genres.GetGenre(id);
                for (int i = 0; genre.Id != 0 && i < 10; i++, genre = genres.GetGenre(genre.Parent))
                {
                    if (genre.Id == genreId)
                        return true;
                }
            }
            return false;
        }

        public string GetGenre()
        {
            return string.Join(", ", Genre.Select(id => StationManager.instance.Genres.GetGenre(id).Name).ToArray());
        }

        public string GetLocationAndCountry()
        {
            if (Locations.Count == 0)
                return string.Empty;
            LocationInfo info = Locations[0];
            string country = StationManager.instance.Countries.GetCountry(info.Country).Name;
            return info.Location == 0 ? country : StationManager.instance.Locations.GetLocation(info.Location).Name + ", " + country;
        }

        public NowPlayingInfo.RetrievalStatus GetPlayingSongInfo()
        {
            return NowPlayingInfo == null ? new NowPlayingInfo.RetrievalStatus() : NowPlayingInfo.GetPlayingSongInfo();
        }

        public void VisitWebsite()
        {
            // A custom station may have no website, and an empty name starts nothing.
            if (!string.IsNullOrEmpty(Website))
                Process.Start(Website);
        }

        /// <summary>
        /// The favourites file line of a custom station: name, stream, website and id.
        /// </summary>
        public override string ToString()
        {
            return string.Join(",", new string[] { Name, GetStream(), Website, Id.ToString() });
        }
    }

    [XmlRoot("Stations")]
    public class Stations : List<Station>
    {
        /// <summary>
        /// A miss yields a new Station with Id 0, never null.
        /// </summary>
        public Station GetStation(int id)
        {
            foreach (Station station in this)
                if (station.Id == id)
                    return station;
            return new Station();
        }

        public Station GetStation(string name)
        {
            foreach (Station station in this)
                if (station.Name == name)
                    return station;
            return new Station();
        }
    }

    /// <summary>
    /// A station of the top list with its share of listeners.
    /// </summary>
    public class TopStation
    {
        public Station Station;
        public string Percentage;

        public TopStation(Station station, string percentage)
        {
            Station = station;
            Percentage = percentage;
        }
    }
}
