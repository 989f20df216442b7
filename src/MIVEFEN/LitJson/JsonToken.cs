/*
 * Token kinds a JSON reader reports; None is zero, so it is the default value.
 */
using System;

namespace MIVEFEN.LitJson
{
    public enum JsonToken
    {
        None,

        Null,
        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Real,
        Natural,

        String,
        Boolean
    }
}
