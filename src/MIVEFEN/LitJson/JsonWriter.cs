/*
 * Writes JSON text into the caller's StringBuilder and keeps a stack of open containers, so that
 * commas, line breaks and indents fall between items. Every value write goes through BeforeValue,
 * which either uses up a pending property name or starts a new item in the innermost container.
 * Open and Close push and pop that stack and update hasItems. Callers must keep JSON order: a
 * property name before each value in an object, and each start matched by its end.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MIVEFEN.LitJson
{
    /// <summary>
    /// Writes JSON text into a StringBuilder; with PrettyPrint each member and element goes on its
    /// own line, indented by four spaces per level.
    /// </summary>
    public class JsonWriter
    {
        private readonly StringBuilder sb;
        /// <summary> InArray or InObject for each open container. </summary>
        private readonly Stack<Condition> scopes = new Stack<Condition>();
        /// <summary> Property right after a property name, Value otherwise. </summary>
        private Condition state = Condition.Value;
        /// <summary>
        /// True once the innermost open container holds an item, so the next item is preceded by a
        /// comma. Open resets it for the new container.
        /// </summary>
        private bool hasItems;

        public bool PrettyPrint { get; set; }

        public JsonWriter(StringBuilder sb)
        {
            this.sb = sb;
        }

        public void WriteObjectStart()
        {
            Open(Condition.InObject, '{');
        }

        public void WriteObjectEnd()
        {
            Close('}');
        }

        public void WriteArrayStart()
        {
            Open(Condition.InArray, '[');
        }

        public void WriteArrayEnd()
        {
            Close(']');
        }

        public void WritePropertyName(string name)
        {
            NextItem();
            WriteString(name);
            sb.Append(PrettyPrint ? ": " : ":");
            // Marks the pending name, so the next value skips NextItem and follows the colon
            // directly, with no comma or line break.
            state = Condition.Property;
        }

        public void Write(string value)
        {
            BeforeValue();
            if (value == null)
            {
                sb.Append("null");
            }
            else
            {
                WriteString(value);
            }
        }

        public void Write(bool value)
        {
            BeforeValue();
            sb.Append(value ? "true" : "false");
        }

        public void Write(decimal value)
        {
            BeforeValue();
            sb.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        public void Write(double value)
        {
            BeforeValue();
            // The "R" format round-trips, so parsing the text gives back the same double.
            sb.Append(value.ToString("R", CultureInfo.InvariantCulture));
        }

        private void Open(Condition scope, char bracket)
        {
            // A nested container is placed like any other value: after a property name, or as a
            // new array item.
            BeforeValue();
            sb.Append(bracket);
            scopes.Push(scope);
            hasItems = false;
        }

        private void Close(char bracket)
        {
            // Popping before NewLine indents the bracket at the outer level. Closing a top-level
            // object that has items gives a newline, zero spaces, then "}".
            scopes.Pop();
            if (hasItems)
            {
                NewLine();
            }
            sb.Append(bracket);
            // The container just closed is an item of the one around it.
            hasItems = true;
        }

        private void BeforeValue()
        {
            if (state == Condition.Property)
            {
                state = Condition.Value;
            }
            else if (scopes.Count > 0)
            {
                NextItem();
            }
        }

        private void NextItem()
        {
            if (hasItems)
            {
                sb.Append(',');
            }
            NewLine();
            hasItems = true;
        }

        private void NewLine()
        {
            if (PrettyPrint)
            {
                // Two open containers give a newline followed by 8 spaces.
                sb.Append('\n').Append(' ', scopes.Count * 4);
            }
        }

        private void WriteString(string value)
        {
            sb.Append('"');
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
