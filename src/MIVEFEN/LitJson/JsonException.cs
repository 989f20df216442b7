using System;

namespace MIVEFEN.LitJson
{
    /// <summary>
    /// Thrown when the text is not valid JSON or a JSON value cannot be put into the requested type.
    /// </summary>
    public class JsonException : Exception
    {
        public JsonException(string message) : base(message)
        {
        }
    }
}
