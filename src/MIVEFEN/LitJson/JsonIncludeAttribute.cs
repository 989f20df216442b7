using System;

namespace MIVEFEN.LitJson
{
    /// <summary>
    /// Makes a non-public field or property part of the JSON, written and read like a public one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonIncludeAttribute : Attribute
    {
    }
}
