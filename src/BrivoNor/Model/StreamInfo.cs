/*
 * Holds one audio stream's id, stream string, bitrate and numeric format code, and turns the code
 * and bitrate into short display text.
 */
namespace BrivoNor.Model {
    public class StreamInfo {
        public const short FORMAT_UNDEFINED = 0;
        public const short FORMAT_MP3 = 1;
        public const short FORMAT_AAC = 2;
        public const short FORMAT_OGG = 3;
        public const short FORMAT_OPUS = 4;
        public const short FORMAT_FLAC = 5;
        public const short FORMAT_M4A = 6;
        public const short FORMAT_WAV = 7;
        public short Id;
        public string Stream;
        public int Bitrate;
        /// <summary>
        /// Expected to hold a FORMAT_ constant; any other value, FORMAT_UNDEFINED included, yields
        /// an empty format name.
        /// </summary>
        public short Format;

        public StreamInfo() {
    
        }

        /// <summary>
        /// The defaults of 0 and FORMAT_UNDEFINED both render as empty text.
        /// </summary>
        public StreamInfo(short id, string stream, int bitrate = 0, short format = FORMAT_UNDEFINED) {
            Id = id;
            Stream = stream;
            Bitrate = bitrate;
            Format = format;
        }

        internal string GetFormatName() {
            switch (Format) {
                case FORMAT_MP3:
                    return "MP3";
                case FORMAT_AAC:
                    return "AAC";
                case FORMAT_OGG:
                    return "OGG";
                case FORMAT_OPUS:
                    return "OPUS";
                case FORMAT_FLAC:
                    return "FLAC";
                case FORMAT_M4A:
                    return "M4A";
                case FORMAT_WAV:
                    // FORMAT_WAV is labelled "WAVE", not the constant's suffix.
                    return "WAVE";
            }
            return string.Empty;
        }

        /// <summary>
        /// A negative bitrate reads "VBR", zero gives empty text, and a positive value gives its
        /// digits, e.g. 128 gives "128".
        /// </summary>
        internal string GetBitrateText() {
            if (Bitrate < 0) {
                return "VBR";
            }
            if (Bitrate == 0) {
                return string.Empty;
            }
            return string.Format("{0}", Bitrate);
        }
    }
}
