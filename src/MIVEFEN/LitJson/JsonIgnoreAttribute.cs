using System;

namespace MIVEFEN.LitJson
{
    /// <summary>
    /// Leaves a field or property out of the JSON; by default both when writing and when reading.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonIgnoreAttribute : Attribute
    {
        public JsonIgnoreWhen Usage { get; private set; }

        public JsonIgnoreAttribute() : this(JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing)
        {
        }

        public JsonIgnoreAttribute(JsonIgnoreWhen usage)
        {
            Usage = usage;
        }
    }
}
