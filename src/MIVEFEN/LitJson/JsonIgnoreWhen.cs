/*
 * Flags for when a member is skipped; Serializing and Deserializing can be combined, giving 3.
 */
using System;

namespace MIVEFEN.LitJson
{
    [Flags]
    public enum JsonIgnoreWhen
    {
        Never = 0,
        Serializing = 1,
        Deserializing = 2
    }
}
