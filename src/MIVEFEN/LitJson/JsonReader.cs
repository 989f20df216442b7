/*
 * Turns JSON text into a flat list of JsonTokens with parallel values, doing all parsing in the
 * constructor. NextLexToken is the lexer: it skips whitespace and leaves in lexToken either a
 * punctuation char code or a ParserToken, with the string, number or nothing in lexValue.
 * ParseValue and ParsePair walk the grammar one lex token ahead and append through Add, so the
 * lists are complete before JsonMapper ever calls Read. After that Read is only a cursor over the
 * lists, and Token and Value read at the cursor.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MIVEFEN.LitJson
{
    /// <summary>
    /// Parses the whole text up front (recursive descent over the lexer's ParserTokens; a
    /// punctuation char is its own token) and then hands out the JsonTokens one by one. Bad JSON
    /// throws JsonException from the constructor; empty text gives no tokens.
    /// </summary>
    internal class JsonReader
    {
        private readonly string json;
        private int pos;
        private int lexToken;
        private object lexValue;
        /// <summary>
        /// tokens and values always grow together in Add, so one index serves both.
        /// </summary>
        private readonly List<JsonToken> tokens = new List<JsonToken>();
        private readonly List<object> values = new List<object>();
        /// <summary>
        /// Before the first Read there is no current token; Token or Value then throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private int current = -1;

        public JsonToken Token { get { return tokens[current]; } }

        /// <summary> string for String and PropertyName, long (or ulong if larger) for Natural,
        /// double for Real, bool for Boolean. </summary>
        public object Value { get { return values[current]; } }

        public JsonReader(string json)
        {
            // null text is read as empty, giving no tokens rather than an exception.
            this.json = json ?? string.Empty;
            NextLexToken();
            // Exactly one value must fill the text; e.g. "[1] [2]" fails at the second '[' with
            // "end of text expected".
            if (lexToken != (int)ParserToken.End)
            {
                ParseValue();
                Expect((int)ParserToken.End);
            }
        }

        public bool Read()
        {
            // At the end the cursor stays on the last token and false is returned.
            if (current + 1 >= tokens.Count)
            {
                return false;
            }
            current++;
            return true;
        }

        private void ParseValue()
        {
            // Each case leaves lexToken on the lex token after the value it consumed.
            switch (lexToken)
            {
                case '{':
                    Add(JsonToken.ObjectStart, null);
                    NextLexToken();
                    // An empty object {} goes straight to the closing brace; a trailing comma as
                    // in {"a":1,} fails in ParsePair with "a property name expected".
                    if (lexToken != '}')
                    {
                        ParsePair();
                        while (lexToken == ',')
                        {
                            NextLexToken();
                            ParsePair();
                        }
                    }
                    Expect('}');
                    Add(JsonToken.ObjectEnd, null);
                    // return, not break: Expect has already moved past the closing brace.
                    return;
                case '[':
                    Add(JsonToken.ArrayStart, null);
                    NextLexToken();
                    // A trailing comma as in [1,] fails on the ']' with "a value expected".
                    if (lexToken != ']')
                    {
                        ParseValue();
                        while (lexToken == ',')
                        {
                            NextLexToken();
                            ParseValue();
                        }
                    }
                    Expect(']');
                    Add(JsonToken.ArrayEnd, null);
                    return;
                case (int)ParserToken.CharSeq:
                    Add(JsonToken.String, lexValue);
                    break;
                case (int)ParserToken.Number:
                    // The lexer has already chosen the number's type: double means Real, long or
                    // ulong means Natural.
                    Add(lexValue is double ? JsonToken.Real : JsonToken.Natural, lexValue);
                    break;
                case (int)ParserToken.True:
                case (int)ParserToken.False:
                    Add(JsonToken.Boolean, lexToken == (int)ParserToken.True);
                    break;
                case (int)ParserToken.Null:
                    Add(JsonToken.Null, null);
                    break;
                default:
                    throw Error("a value expected");
            }
            // Scalars are one lex token long, so one step moves past them.
            NextLexToken();
        }

        private void ParsePair()
        {
            // Names must be quoted strings; {a:1} fails here.
            if (lexToken != (int)ParserToken.CharSeq)
            {
                throw Error("a property name expected");
            }
            Add(JsonToken.PropertyName, lexValue);
            NextLexToken();
            Expect(':');
            ParseValue();
        }

        private void Expect(int token)
        {
            if (lexToken != token)
            {
                // End is not a character, so it gets its own message instead of a quoted char.
                throw Error(token == (int)ParserToken.End ? "end of text expected" : "'" + (char)token + "' expected");
            }
            NextLexToken();
        }

        private void Add(JsonToken token, object value)
        {
            tokens.Add(token);
            values.Add(value);
        }

        private JsonException Error(string message)
        {
            // pos is where the lexer stands, usually just past the lex token the parser rejected.
            return new JsonException("Invalid JSON at position " + pos + ": " + message);
        }

        private void NextLexToken()
        {
            // char.IsWhiteSpace accepts more than JSON's space, tab, CR and LF, such as a
            // non-breaking space.
            while (pos < json.Length && char.IsWhiteSpace(json[pos]))
            {
                pos++;
            }
            lexValue = null;
            if (pos >= json.Length)
            {
                lexToken = (int)ParserToken.End;
                return;
            }
            char c = json[pos];
            switch (c)
            {
                // Punctuation uses its own char code as the lex token.
                case '{': case '}': case '[': case ']': case ':': case ',':
                    lexToken = c;
                    pos++;
                    return;
                case '"':
                    lexToken = (int)ParserToken.CharSeq;
                    lexValue = LexString();
                    return;
                case 't':
                    // Only the exact lowercase word is matched; the character after it is checked
                    // by the next lex step, so "trueX" fails there as an unexpected character.
                    LexWord("true", ParserToken.True);
                    return;
                case 'f':
                    LexWord("false", ParserToken.False);
                    return;
                case 'n':
                    LexWord("null", ParserToken.Null);
                    return;
            }
            // A number must start with '-' or a digit, so "+1" and ".5" fail as unexpected
            // characters.
            if (c == '-' || char.IsDigit(c))
            {
                lexToken = (int)ParserToken.Number;
                lexValue = LexNumber();
                return;
            }
            throw Error("unexpected character '" + c + "'");
        }

        private void LexWord(string word, ParserToken token)
        {
            if (string.CompareOrdinal(json, pos, word, 0, word.Length) != 0)
            {
                throw Error("unknown word");
            }
            pos += word.Length;
            lexToken = (int)token;
        }

        private object LexNumber()
        {
            int start = pos;
            // Takes the longest run of number characters without checking their order; "1-2"
            // becomes one text and fails below as a bad number.
            while (pos < json.Length && "0123456789+-.eE".IndexOf(json[pos]) >= 0)
            {
                pos++;
            }
            string text = json.Substring(start, pos - start);
            // Only text without '.', 'e' or 'E' can be natural, so 2.0 and 1e3 are reals.
            if (text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
            {
                long natural;
                ulong bigNatural;
                // e.g. "-5" gives long -5; leading zeros are accepted, so "007" gives 7.
                if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out natural))
                {
                    return natural;
                }
                // Unsigned text beyond long.MaxValue fits ulong up to 18446744073709551615; a
                // negative below long.MinValue fails both and falls through to double.
                if (ulong.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out bigNatural))
                {
                    return bigNatural;
                }
            }
            double real;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
            {
                throw Error("bad number '" + text + "'");
            }
            return real;
        }

        private string LexString()
        {
            StringBuilder sb = new StringBuilder();
            // Skips the opening quote; from here pos always points at the next unread character.
            pos++;
            while (true)
            {
                if (pos >= json.Length)
                {
                    throw Error("unterminated string");
                }
                char c = json[pos++];
                if (c == '"')
                {
                    return sb.ToString();
                }
                if (c != '\\')
                {
                    // Any other character, control characters included, is kept as it stands.
                    sb.Append(c);
                    continue;
                }
                if (pos >= json.Length)
                {
                    throw Error("unterminated string");
                }
                char e = json[pos++];
                switch (e)
                {
                    case '"': case '\\': case '/': sb.Append(e); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        int code;
                        // Exactly four hex digits are taken, with the bounds test first so
                        // Substring can't run past the end; a surrogate pair arrives as two
                        // escapes, each appended as one UTF-16 char.
                        if (pos + 4 > json.Length || !int.TryParse(json.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                        {
                            throw Error("bad \\u escape");
                        }
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default:
                        throw Error("bad escape '\\" + e + "'");
                }
            }
        }
    }
}
