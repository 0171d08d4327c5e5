/*
 * Fetches a station's now-playing source over HTTP and extracts the current song text. Type
 * chooses the parser: fixed ShoutCast/IceCast status-page markers, configurable start and end
 * markers, or a preset of those markers for XML with Song title and Artist name attributes. The
 * public fields are configuration handled by XmlSerializer. GetPlayingSongInfo reads the response
 * and passes it to one parser. GetStartAfterEndBefore relies on GetReplacedString to make [R*]
 * wildcards in its markers match. Exceptions never escape GetPlayingSongInfo.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using App.Menu;

namespace BrivoNor.Model
{
    public class NowPlayingInfo
    {
        [XmlElement("Type")]
        public TypeEnum Type = TypeEnum.ShoutCastOrIceCast;
        [XmlElement("URL")]
        public string URL;
        /// <summary>
        /// Only consulted for types other than ShoutCastOrIceCast: true reads the whole response
        /// and false reads only its first line.
        /// </summary>
        [XmlElement("ReadToEnd")]
        public bool ReadToEnd = true;
        /// <summary>
        /// Token indicating start of string before Song/Artist name
        /// </summary>
        /// 
        [XmlElement("StartAfterEndBeforeParams")]
        public StartAfterEndBeforeParams AfterBeforeParameters;

        private string _UserAgent;
        /// <summary>
        /// The getter ignores the stored value for two types: ShoutCastOrIceCast always sends
        /// Mozilla/5.0 and NowOnAirXML sends an empty agent. Only the other types use what was set
        /// or deserialized.
        /// </summary>
        [XmlElement("UserAgent")]
        public string UserAgent
        {
            get
            {
                switch (Type)
                {
                    case TypeEnum.ShoutCastOrIceCast:
                        // IceCast returns no stats <data> section to anything less than Mozilla/5
                        return "Mozilla/5.0";
                    case TypeEnum.NowOnAirXML:
                        return "";
                    default:
                        return _UserAgent;
                }
            }
            set { _UserAgent = value; }
        }

        #region Public Methods

        /// <summary>
        /// Any exception from the request, the read or a parser becomes a fresh RetrievalStatus
        /// with Success false and empty text. None skips the request. The Free values send the
        /// request but match no case, so they return the same empty status.
        /// </summary>
        public RetrievalStatus GetPlayingSongInfo()
        {
            try
            {
                if (Type != TypeEnum.None)
                {
                    // [TIME_NOW] in the URL becomes the current UTC tick count, so each poll
                    // requests a different URL.
                    var request = (HttpWebRequest)WebRequest.Create(URL.Replace("[TIME_NOW]", DateTime.UtcNow.Ticks.ToString()));
                    request.Method = "GET";
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ProtocolVersion = HttpVersion.Version10;
                    request.KeepAlive = true;
                    request.UnsafeAuthenticatedConnectionSharing = true;
                    request.UserAgent = UserAgent;
                    request.Timeout = 10000;

                    string html;
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        if (Type == TypeEnum.ShoutCastOrIceCast)
                        {
                            html = sr.ReadLine();
                            // Only the first line is kept unless it or one of the next two lines
                            // holds the XHTML doctype. In that case html becomes the rest of the
                            // response after the lines already read. A response shorter than three
                            // lines makes Contains throw on a null line, and the empty catch keeps
                            // the first line.
                            try
                            {
                                // ShoutCast and some newer IceCast stations do not auto format..so, needs to read further at times
                                if (html.Contains("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">") ||
                                    sr.ReadLine().Contains("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">") ||
                                    sr.ReadLine().Contains("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">"))
                                {
                                    html = sr.ReadToEnd();
                                }
                            }
                            catch { }

                        }
                        else
                        {
                            html = ReadToEnd ? sr.ReadToEnd() : sr.ReadLine();
                        }
                    }

                    switch (Type)
                    {
                        case TypeEnum.ShoutCastOrIceCast:
                            return GetShoutCastOrIceCast(html);
                        case TypeEnum.StartAfterEndBefore:
                            return GetStartAfterEndBefore(html);
                        case TypeEnum.NowOnAirXML:
                            return GetNowOnAirXML(html);
                    }
                }
            }
            catch { }
            return new RetrievalStatus();
        }

        /// <summary>
        /// Tries three layouts in order. First, the text after "Current Song:" inside the next
        /// mdata"&gt; cell. Otherwise, the text inside the next &lt;b&gt; element with "Now On
        /// Air:" removed. Otherwise, the text after "Currently playing:" inside the next
        /// mstats"&gt; cell. A label at index 0 counts as absent because the checks use &gt; 0. A
        /// missing closing tag makes the text run to the end of input.
        /// </summary>
        private RetrievalStatus GetShoutCastOrIceCast(string input)
        {
            var retval = new RetrievalStatus();

            try
            {
                int startPos = input.IndexOf("Current Song:");
                int endPos;
                if (startPos > 0)
                {
                    // 13 is the length of "Current Song:". For input Current Song:</td><td
                    // class="streamdata">Tune</td> the result is Tune.
                    startPos += 13;
                    endPos = input.IndexOf("mdata\">", startPos);
                    if (endPos > 0)
                    {
                        startPos = endPos + 7;
                        endPos = input.IndexOf("</td>", startPos);
                        retval.Success = true;
                        retval.NowPlaying = startPos > endPos ? input.Substring(startPos) : input.Substring(startPos, endPos - startPos);
                    }
                    else
                    {
                        endPos = input.IndexOf("<b>", startPos);
                        if (endPos > 0)
                        {
                            startPos = endPos + 3;
                            endPos = input.IndexOf("</b>", startPos);
                            retval.Success = true;
                            retval.NowPlaying = (startPos > endPos ? input.Substring(startPos) : input.Substring(startPos, endPos - startPos)).Replace("Now On Air:", "");
                        }
                    }
                }
                else
                {
                    startPos = input.IndexOf("Currently playing:");
                    if (startPos > 0)
                    {
                        // 18 and 8 are the lengths of "Currently playing:" and mstats">, so the
                        // position steps past each marker.
                        startPos += 18;
                        endPos = input.IndexOf("mstats\">", startPos);
                        if (endPos > 0)
                        {
                            startPos = endPos + 8;
                            endPos = input.IndexOf("</td>", startPos);
                            retval.Success = true;
                            retval.NowPlaying = startPos < endPos ? input.Substring(startPos, endPos - startPos) : input.Substring(startPos);
                        }
                    }
                }
            }
            catch
            {
                retval.Success = false;
            }

            return retval;
        }

        /// <summary>
        /// Cuts the song out between SongStartAfter and SongEndBefore and the artist between the
        /// artist markers. It then builds "artist - song", or the song alone with line breaks
        /// turned into " - ". An empty start marker starts the song at the top of the page, and an
        /// empty end marker runs it to the end. A missing end marker gives Substring a negative
        /// length and a null marker throws in Split; the catch then returns Success false.
        /// </summary>
        private RetrievalStatus GetStartAfterEndBefore(string Input)
        {
            var retval = new RetrievalStatus();
            try
            {
                string songName = "", artistName = "";
                string[] replaceBy = new string[] { "[R*]" };

                // [R*] in a marker is a wildcard. GetReplacedString rewrites the page so the
                // variable text at that spot reads literally [R*], which lets the plain IndexOf
                // below match the marker as written.
                string htmlEdit = GetReplacedString(AfterBeforeParameters.SongStartAfter.Split(replaceBy, StringSplitOptions.None), Input, "[R*]");
                htmlEdit = GetReplacedString(AfterBeforeParameters.SongEndBefore.Split(replaceBy, StringSplitOptions.None), htmlEdit, "[R*]");

                int startPos, endPos;
                if (!string.IsNullOrEmpty(AfterBeforeParameters.SongStartAfter))
                {
                    startPos = htmlEdit.IndexOf(AfterBeforeParameters.SongStartAfter) + AfterBeforeParameters.SongStartAfter.Length;
                    // Without the start marker (IndexOf gave -1) the page holds no song.
                    if (startPos < AfterBeforeParameters.SongStartAfter.Length)
                        return retval;
                    if (string.IsNullOrEmpty(AfterBeforeParameters.SongEndBefore))
                        songName = htmlEdit.Substring(startPos);
                    else
                    {
                        endPos = htmlEdit.IndexOf(AfterBeforeParameters.SongEndBefore, startPos) - startPos;
                        songName = htmlEdit.Substring(startPos, endPos).Trim();
                    }
                }
                else
                    songName = htmlEdit;

                // The artist markers start again from the unmodified Input, so replacements made
                // for the song markers do not affect them.
                htmlEdit = GetReplacedString(AfterBeforeParameters.ArtistStartAfter.Split(replaceBy, StringSplitOptions.None), Input, "[R*]");
                htmlEdit = GetReplacedString(AfterBeforeParameters.ArtistEndBefore.Split(replaceBy, StringSplitOptions.None), htmlEdit, "[R*]");
                
                if (!Labels.IsNullOrTrimEmpty(songName) &&
                    (!string.IsNullOrEmpty(AfterBeforeParameters.ArtistStartAfter) || !string.IsNullOrEmpty(AfterBeforeParameters.ArtistEndBefore)))
                {
                    // An empty ArtistStartAfter makes IndexOf return 0, so the artist search
                    // starts at the top of the page. An empty ArtistEndBefore gives an empty
                    // artist.
                    startPos = htmlEdit.IndexOf(AfterBeforeParameters.ArtistStartAfter) + AfterBeforeParameters.ArtistStartAfter.Length;
                    endPos = htmlEdit.IndexOf(AfterBeforeParameters.ArtistEndBefore, startPos) - startPos;
                    // A page without the artist markers gives the song alone.
                    if (startPos >= AfterBeforeParameters.ArtistStartAfter.Length && endPos >= 0)
                        artistName = htmlEdit.Substring(startPos, endPos).Trim();
                    retval.Success = true;
                }

                if (!Labels.IsNullOrTrimEmpty(songName))
                {
                    // With the NowOnAirXML markers, <Song title="Tune"><Artist name="Band"> gives
                    // songName Tune and artistName Band, so the result is Band - Tune.
                    if (!Labels.IsNullOrTrimEmpty(artistName))
                        retval.NowPlaying = artistName.Trim() + " - " + songName.Trim();
                    else
                        retval.NowPlaying = songName.Replace(Environment.NewLine, " - ");

                    retval.Success = true;
                }
            }
            catch { }
            return retval;
        }

        /// <summary>
        /// Splits a marker at [R*] and takes each pair of neighbouring pieces. It finds the first
        /// piece, then the next piece after it, and replaces every occurrence of the text between
        /// them with symbol. Example: pieces id=" and "&gt; on &lt;td id="x42"&gt;Tune turn x42
        /// into [R*], giving &lt;td id="[R*]"&gt;Tune. A marker without [R*] gives one piece and
        /// leaves Input unchanged. An empty gap makes Replace throw, which the caller's catch turns
        /// into Success false.
        /// </summary>
        private string GetReplacedString(string[] str, string Input, string symbol)
        {
            for (int cnt = 1; cnt < str.Length; cnt++)
            {
                int tmpstart = Input.IndexOf(str[cnt - 1]) + str[cnt - 1].Length, tmpend = Input.IndexOf(str[cnt], tmpstart) - tmpstart;
                // Pieces missing from Input leave it as it is.
                if (tmpstart < str[cnt - 1].Length || tmpend < 0)
                    break;
                string rs = Input.Substring(tmpstart, tmpend);
                Input = Input.Replace(rs, symbol);
            }
            return Input;
        }

        /// <summary>
        /// Result of one lookup: Success starts false and NowPlaying starts empty. Setting
        /// NowPlaying trims it, maps null to an empty string and sets TimeChecked to the local
        /// time.
        /// </summary>
        public class RetrievalStatus
        {
            private string _NowPlaying;
            public bool Success;

            public DateTime TimeChecked { get; private set; }

            public RetrievalStatus()
            {
                _NowPlaying = "";
                TimeChecked = DateTime.Now;
            }

            public string NowPlaying
            {
                get
                {
                    return _NowPlaying;
                }
                set
                {
                    _NowPlaying = value == null ? "" : value.Trim();
                    TimeChecked = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Text markers used by GetStartAfterEndBefore, each of which may contain [R*] wildcards.
        /// NowOnAirXMLParams is one shared preset for pages with Song title and Artist name
        /// attributes.
        /// </summary>
        public class StartAfterEndBeforeParams
        {
            [XmlElement("SongStartAfter")]
            public string SongStartAfter;
            [XmlElement("SongEndBefore")]
            public string SongEndBefore;
            [XmlElement("ArtistStartAfter")]
            public string ArtistStartAfter;
            [XmlElement("ArtistEndBefore")]
            public string ArtistEndBefore;

            public static StartAfterEndBeforeParams NowOnAirXMLParams = CreateNowOnAirXMLParams();
            private static StartAfterEndBeforeParams CreateNowOnAirXMLParams()
            {
                return new StartAfterEndBeforeParams
                {
                    SongStartAfter = "Song title=\"",
                    SongEndBefore = "\"",
                    ArtistStartAfter = "Artist name=\"",
                    ArtistEndBefore = "\""
                };
            }
        }

        private RetrievalStatus GetNowOnAirXML(string Input)
        {
            // Overwrites the configured markers with the shared static preset. The object keeps
            // the preset after this call, and every object points at the same preset instance.
            AfterBeforeParameters = StartAfterEndBeforeParams.NowOnAirXMLParams;

            return GetStartAfterEndBefore(Input);
        }

        public enum TypeEnum
        {
            None,
            ShoutCastOrIceCast,
            StartAfterEndBefore,
            NowOnAirXML,

            // for future
            Free0,
            Free1,
            Free2,
            Free3,
            Free4,
            Free5,
            Free6,
            Free7,
            Free8,
            Free9,
        }

        #endregion
    }
}
