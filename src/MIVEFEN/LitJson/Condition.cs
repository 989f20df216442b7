/*
 * Internal enum of JSON context states: inside an array or object, a property, or a value.
 */
namespace MIVEFEN.LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
