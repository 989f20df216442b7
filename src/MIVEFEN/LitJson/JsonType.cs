/*
 * Kinds of value a JSON node can hold; None is zero and the default.
 */
namespace MIVEFEN.LitJson
{
    public enum JsonType
    {
        None,

        Object,
        Array,
        String,
        Natural,
        Real,
        Boolean
    }
}
