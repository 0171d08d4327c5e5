using System.Globalization;
using System.Text;
using BrivoNor.Model;

namespace App.Menu
{
    /// <summary>
    /// The interface language and the texts looked up for it, plus the small text tests the views
    /// share.
    /// </summary>
    public static class Labels
    {
        public static Language CurrentLanguage = new Language();

        /// <summary>
        /// Sets the interface language by its two-letter code; a code no culture knows keeps the
        /// neutral texts.
        /// </summary>
        public static void SetLanguage(string code, bool save)
        {
            CurrentLanguage = new Language(0, code, code);
            try
            {
                LocalizedStrings.Culture = new CultureInfo(code);
            }
            catch (CultureNotFoundException)
            {
                LocalizedStrings.Culture = CultureInfo.InvariantCulture;
            }
        }

        /// <summary>
        /// The text of a key in the current language; a key without a text is shown as it is.
        /// </summary>
        public static string Translate(string key)
        {
            return LocalizedStrings.ResourceManager.GetString(key, LocalizedStrings.Culture) ?? key;
        }

        public static bool IsEmpty(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static bool IsNullOrTrimEmpty(string text)
        {
            return text == null || text.Trim().Length == 0;
        }

        /// <summary>
        /// A query of blanks only would match every name, so it leaves the list as it is.
        /// </summary>
        public static bool SearchTooSpecific(string query)
        {
            return IsNullOrTrimEmpty(query);
        }

        /// <summary>
        /// The text as a JSON string literal.
        /// </summary>
        public static string Quote(string text)
        {
            StringBuilder literal = new StringBuilder("\"");
            foreach (char c in text)
            {
                if (c == '"' || c == '\\')
                    literal.Append('\\').Append(c);
                else if (c < ' ')
                    literal.AppendFormat("\\u{0:x4}", (int)c);
                else
                    literal.Append(c);
            }
            return literal.Append('"').ToString();
        }
    }
}
