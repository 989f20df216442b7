/*
 * Holds one parsed JSON value as a tagged union: type says which of value, list or members is
 * live, and SetJsonType is the single place that switches it, clearing the other two.
 * JsonMapper.ReadWrapper builds trees of these by calling SetJsonType or the scalar setters and
 * then adding children through the list and dictionary members. JsonMapper.ToJson writes them back
 * through IJsonWrapper.ToJson(JsonWriter). An untyped value turns into an object or an array on
 * its first object or array access, while a scalar asked for as another kind throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace MIVEFEN.LitJson
{
    /// <summary>
    /// One JSON value of any kind, as JsonMapper.ToObject(string) gives it: an object (ordered
    /// members), an array, a string, a natural (long), a real (double) or a boolean.
    /// </summary>
    public class JsonData : IJsonWrapper
    {
        /// <summary>
        /// None until a setter or SetJsonType runs; the meaning of every other field depends on it.
        /// </summary>
        private JsonType type;
        /// <summary>
        /// Boxed string, long, double or bool for the scalar types; null for None, Object and
        /// Array.
        /// </summary>
        private object value;
        /// <summary>
        /// Non-null only while type is Array, and members only while type is Object, as SetJsonType
        /// arranges.
        /// </summary>
        private List<JsonData> list;
        private OrderedDictionary<string, JsonData> members;

        /// <summary> Member names; makes an untyped value an empty object. </summary>
        public ICollection<string> Keys
        {
            get { return Members.Keys; }
        }

        /// <summary> Throws KeyNotFoundException for a missing member. </summary>
        public JsonData this[string key]
        {
            get { return Members[key]; }
            // Like the getter, this first turns an untyped value into an object, so data["a"] = x
            // on a fresh JsonData builds an object.
            set { Members[key] = value; }
        }

        public static explicit operator string(JsonData data)
        {
            return (string)data.Get(JsonType.String);
        }

        public static explicit operator int(JsonData data)
        {
            // A natural is stored boxed as long, so it is unboxed as long before narrowing;
            // unboxing straight to int would throw InvalidCastException.
            return (int)(long)data.Get(JsonType.Natural);
        }

        private object Get(JsonType wanted)
        {
            // Types must match exactly: a 3 stored as Natural and asked for as Real throws here
            // rather than being converted.
            if (type != wanted)
            {
                throw new InvalidCastException("JsonData holds " + type + ", not " + wanted);
            }
            return value;
        }

        private void Set(JsonType newType, object newValue)
        {
            ((IJsonWrapper)this).SetJsonType(newType);
            value = newValue;
        }

        private OrderedDictionary<string, JsonData> Members
        {
            get
            {
                // A fresh JsonData becomes an empty object the first time it is used as one, so
                // Keys on it gives an empty collection.
                if (type == JsonType.None)
                {
                    ((IJsonWrapper)this).SetJsonType(JsonType.Object);
                }
                // Reached by every type other than Object after the promotion above, e.g. indexing
                // a parsed array or string by name.
                if (members == null)
                {
                    throw new InvalidOperationException("JsonData holds " + type + ", not an object");
                }
                return members;
            }
        }

        private List<JsonData> List
        {
            get
            {
                if (type == JsonType.None)
                {
                    ((IJsonWrapper)this).SetJsonType(JsonType.Array);
                }
                if (list == null)
                {
                    throw new InvalidOperationException("JsonData holds " + type + ", not an array");
                }
                return list;
            }
        }

        private ICollection Collection
        {
            // Every non-array goes through Members, so Count on an untyped value makes it an empty
            // object, and Count on a string throws InvalidOperationException.
            get { return type == JsonType.Array ? (ICollection)List : Members; }
        }

        #region IJsonWrapper

        bool IJsonWrapper.IsObject { get { return type == JsonType.Object; } }
        bool IJsonWrapper.IsArray { get { return type == JsonType.Array; } }
        bool IJsonWrapper.IsString { get { return type == JsonType.String; } }
        bool IJsonWrapper.IsNatural { get { return type == JsonType.Natural; } }
        bool IJsonWrapper.IsReal { get { return type == JsonType.Real; } }
        bool IJsonWrapper.IsBoolean { get { return type == JsonType.Boolean; } }

        JsonType IJsonWrapper.GetJsonType() { return type; }
        string IJsonWrapper.GetString() { return (string)Get(JsonType.String); }
        long IJsonWrapper.GetNatural() { return (long)Get(JsonType.Natural); }
        double IJsonWrapper.GetReal() { return (double)Get(JsonType.Real); }
        bool IJsonWrapper.GetBoolean() { return (bool)Get(JsonType.Boolean); }

        void IJsonWrapper.SetJsonType(JsonType newType)
        {
            type = newType;
            value = null;
            // Switching type drops earlier contents; e.g. SetString on an array discards all its
            // elements.
            list = newType == JsonType.Array ? new List<JsonData>() : null;
            members = newType == JsonType.Object ? new OrderedDictionary<string, JsonData>() : null;
        }

        void IJsonWrapper.SetString(string val) { Set(JsonType.String, val); }
        void IJsonWrapper.SetNatural(long val) { Set(JsonType.Natural, val); }
        void IJsonWrapper.SetReal(double val) { Set(JsonType.Real, val); }
        void IJsonWrapper.SetBoolean(bool val) { Set(JsonType.Boolean, val); }

        string IJsonWrapper.ToJson()
        {
            return JsonMapper.ToJson(this);
        }

        void IJsonWrapper.ToJson(JsonWriter writer)
        {
            switch (type)
            {
                case JsonType.Object:
                    writer.WriteObjectStart();
                    foreach (KeyValuePair<string, JsonData> member in members)
                    {
                        writer.WritePropertyName(member.Key);
                        JsonMapper.ToJson(member.Value, writer);
                    }
                    writer.WriteObjectEnd();
                    break;
                case JsonType.Array:
                    writer.WriteArrayStart();
                    foreach (JsonData item in list)
                    {
                        JsonMapper.ToJson(item, writer);
                    }
                    writer.WriteArrayEnd();
                    break;
                // An untyped value is written the same way JsonMapper.ToJson writes a null
                // reference.
                case JsonType.None:
                    writer.Write((string)null);
                    break;
                default:
                    // Scalars go back through JsonMapper.ToJson, which picks its string, bool,
                    // double or number branch from the boxed value's runtime type.
                    JsonMapper.ToJson(value, writer);
                    break;
            }
        }

        #endregion

        #region IList, IOrderedDictionary

        /// <summary>
        /// The ICollection members serve both shapes through Collection; the IList and IDictionary
        /// members below go straight to List or Members and throw if the value already has the
        /// other shape.
        /// </summary>
        int ICollection.Count { get { return Collection.Count; } }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(Array array, int index) { Collection.CopyTo(array, index); }
        IEnumerator IEnumerable.GetEnumerator() { return Collection.GetEnumerator(); }

        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        object IList.this[int index] { get { return List[index]; } set { List[index] = (JsonData)value; } }
        /// <summary>
        /// List performs the None-to-Array promotion, so the list field is only read after that
        /// getter has run.
        /// </summary>
        int IList.Add(object item) { List.Add((JsonData)item); return list.Count - 1; }
        void IList.Clear() { List.Clear(); }
        bool IList.Contains(object item) { return List.Contains((JsonData)item); }
        int IList.IndexOf(object item) { return List.IndexOf((JsonData)item); }
        void IList.Insert(int index, object item) { List.Insert(index, (JsonData)item); }
        void IList.Remove(object item) { List.Remove((JsonData)item); }
        void IList.RemoveAt(int index) { List.RemoveAt(index); }

        bool IDictionary.IsFixedSize { get { return false; } }
        bool IDictionary.IsReadOnly { get { return false; } }
        object IDictionary.this[object key] { get { return Members[(string)key]; } set { Members[(string)key] = (JsonData)value; } }
        ICollection IDictionary.Keys { get { return ((IDictionary)Members).Keys; } }
        ICollection IDictionary.Values { get { return ((IDictionary)Members).Values; } }
        void IDictionary.Add(object key, object item) { Members.Add((string)key, (JsonData)item); }
        void IDictionary.Clear() { Members.Clear(); }
        bool IDictionary.Contains(object key) { return Members.ContainsKey((string)key); }
        void IDictionary.Remove(object key) { Members.Remove((string)key); }
        IDictionaryEnumerator IDictionary.GetEnumerator() { return ((IDictionary)Members).GetEnumerator(); }

        IDictionaryEnumerator IOrderedDictionary.GetEnumerator() { return ((IDictionary)Members).GetEnumerator(); }
        /// <summary>
        /// Positional access follows member order, so index 0 is the first member added or parsed.
        /// </summary>
        object IOrderedDictionary.this[int index] { get { return Members.GetAt(index).Value; } set { Members.SetAt(index, (JsonData)value); } }
        void IOrderedDictionary.Insert(int index, object key, object item) { Members.Insert(index, (string)key, (JsonData)item); }
        void IOrderedDictionary.RemoveAt(int index) { Members.RemoveAt(index); }

        #endregion
    }
}
