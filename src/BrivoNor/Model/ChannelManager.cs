namespace BrivoNor.Model
{
    /// <summary>
    /// Translation keys and separators shared by the stream list, the selectors and the top strip.
    /// </summary>
    public static class ChannelManager
    {
        /// <summary>
        /// 0 to 2: the entries for every country, the whole country and every genre; 3: a stream
        /// without a format; 5 to 7: the top-list periods.
        /// </summary>
        public static string[] cChannelTitles = { "AllCountries", "AllLocations", "AllGenres", "Stream", null, "Yesterday", "LastWeek", "LastMonth" };
        /// <summary>
        /// Separates the "id:streamId" items of the stream quality file.
        /// </summary>
        public static string cListSplitter = ",";
        public static string cRadioChoiceHint = "#{0}";
        public static string cOnesString = "%";
    }
}
