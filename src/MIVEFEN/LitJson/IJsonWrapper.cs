using System.Collections;
using System.Collections.Specialized;

namespace MIVEFEN.LitJson
{
    /// <summary>
    /// Implements both IList and IOrderedDictionary, so one wrapper can stand for a JSON array or a
    /// JSON object. The Is properties tell which one it is.
    /// </summary>
    public interface IJsonWrapper : IList, IOrderedDictionary
    {
        bool IsObject { get; }
        bool IsArray { get; }
        bool IsString { get; }
        /// <summary>
        /// Natural values are held as long and Real values as double, matching GetNatural and
        /// GetReal.
        /// </summary>
        bool IsNatural { get; }
        bool IsReal { get; }
        bool IsBoolean { get; }

        JsonType GetJsonType();

        /// <summary> Returns the wrapper's value internally as a string. </summary>
        string GetString();
        /// <summary> Returns the wrapper's value internally as a signed integer. </summary>
        long GetNatural();
        /// <summary> Returns the wrapper's value internally as a double. </summary>
        double GetReal();
        /// <summary> Returns the wrapper's value internally as a boolean. </summary>
        bool GetBoolean();

        void SetJsonType(JsonType type);

        /// <summary> Sets the wrapper's internal value from a string. </summary>
        void SetString(string val);
        /// <summary> Sets the wrapper's internal value from a signed integer. </summary>
        void SetNatural(long val);
        /// <summary> Sets the wrapper's internal value from a double. </summary>
        void SetReal(double val);
        /// <summary> Sets the wrapper's internal value from a boolean. </summary>
        void SetBoolean(bool val);

        string ToJson();
        void ToJson(JsonWriter writer);
    }
    public delegate IJsonWrapper WrapperFactory ();
}
