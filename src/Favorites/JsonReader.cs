using System;
using System.Globalization;
using System.Text;

namespace Favorites
{
    /// <summary>
    /// Kind of the next value, as reported by JsonReader.PeekToken.
    /// </summary>
    public enum JsonToken
    {
        BEGIN_OBJECT,
        BEGIN_ARRAY,
        STRING,
        NUMBER,
        BOOLEAN,
        NULL,
    }

    /// <summary>
    /// Small pull reader for the favourites export. The caller walks the structure itself and
    /// every method throws a FormatException when the text does not match what it expects.
    /// A trailing comma before ']' or '}' is accepted because the export writes one.
    /// </summary>
    public class JsonReader
    {
        private readonly string json;
        private int pos;
        // True right after '[' or '{', where the first item needs no comma before it.
        private bool atStart;

        public JsonReader(string json)
        {
            this.json = json;
        }

        public void BeginArray()
        {
            Expect('[');
            atStart = true;
        }

        public void EndArray()
        {
            Expect(']');
            atStart = false;
        }

        public void BeginObject()
        {
            Expect('{');
            atStart = true;
        }

        public void EndObject()
        {
            Expect('}');
            atStart = false;
        }

        /// <summary>
        /// True when another item follows, after consuming the comma before it. False when the
        /// closing bracket is next; the bracket is left for EndArray or EndObject.
        /// </summary>
        public bool ReadItemBeginsHere()
        {
            char c = PeekChar();
            if (!atStart && c == ',')
            {
                pos++;
                c = PeekChar();
            }
            atStart = false;
            return c != ']' && c != '}';
        }

        public string PropertyName()
        {
            string name = ReadString();
            Expect(':');
            return name;
        }

        public string ReadString()
        {
            Expect('"');
            var sb = new StringBuilder();
            while (pos < json.Length)
            {
                char c = json[pos++];
                if (c == '"') return sb.ToString();
                if (c != '\\') sb.Append(c);
                else if (pos < json.Length) sb.Append(ReadEscape(json[pos++]));
            }
            throw Error("Unterminated string");
        }

        public int ReadInt()
        {
            string text = ReadNumberText();
            if (!int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int value))
                throw Error("Expected an int but found '" + text + "'");
            return value;
        }

        /// <summary>
        /// Skips one value of any kind, including a whole nested object or array.
        /// </summary>

        public void SkipValue()
        {
            JsonToken token = PeekToken();
            if (token == JsonToken.STRING) ReadString();
            else if (token == JsonToken.NUMBER) ReadNumberText();
            else if (token == JsonToken.BEGIN_ARRAY)
            {
                BeginArray();
                while (ReadItemBeginsHere()) SkipValue();
                EndArray();
            }
            else if (token == JsonToken.BEGIN_OBJECT)
            {
                BeginObject();
                while (ReadItemBeginsHere())
                {
                    PropertyName();
                    SkipValue();
                }
                EndObject();
            }
            else if (!SkipWord("true") && !SkipWord("false") && !SkipWord("null"))
            {
                throw Error("Unknown literal");
            }
        }

        public JsonToken PeekToken()
        {
            char c = PeekChar();
            switch (c)
            {
                case '{': return JsonToken.BEGIN_OBJECT;
                case '[': return JsonToken.BEGIN_ARRAY;
                case '"': return JsonToken.STRING;
                case 't': case 'f': return JsonToken.BOOLEAN;
                case 'n': return JsonToken.NULL;
            }
            if (c == '-' || (c >= '0' && c <= '9')) return JsonToken.NUMBER;
            throw Error(pos >= json.Length ? "Unexpected end of JSON" : "Unexpected '" + c + "'");
        }

        private string ReadNumberText()
        {
            PeekChar();
            int start = pos;
            while (pos < json.Length && "+-.eE0123456789".IndexOf(json[pos]) >= 0) pos++;
            return json.Substring(start, pos - start);
        }

        private char ReadEscape(char c)
        {
            switch (c)
            {
                case '"': case '\\': case '/': return c;
                case 'b': return '\b';
                case 'f': return '\f';
                case 'n': return '\n';
                case 'r': return '\r';
                case 't': return '\t';
                case 'u':
                    if (pos + 4 > json.Length || !int.TryParse(json.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out int code))
                        throw Error("Bad \\u escape");
                    pos += 4;
                    return (char) code;
            }
            throw Error("Bad escape '\\" + c + "'");
        }

        private bool SkipWord(string word)
        {
            if (string.CompareOrdinal(json, pos, word, 0, word.Length) != 0) return false;
            pos += word.Length;
            return true;
        }

        // Skips whitespace and returns the next character without consuming it, or '\0' at the end.
        private char PeekChar()
        {
            while (pos < json.Length && char.IsWhiteSpace(json[pos])) pos++;
            return pos < json.Length ? json[pos] : '\0';
        }

        private void Expect(char c)
        {
            if (PeekChar() != c) throw Error("Expected '" + c + "'");
            pos++;
        }

        private FormatException Error(string message)
        {
            return new FormatException(message + " at position " + pos);
        }
    }
}
