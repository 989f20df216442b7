// Stand-in for Unity's UnityEngine.JsonUtility: json from and into an object's serialized fields by Unity's rules (public
// and [SerializeField] fields, [Serializable] nested classes, arrays and lists, enums as numbers). In data files a
// field holding an asset (Sprite, prefab ...) may be given as a string: a Resources path.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint }))
                    Write(w, obj);
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            if (v == null) w.WriteNullValue();
            else if (v is string) w.WriteStringValue((string)v);
            else if (v is bool) w.WriteBooleanValue((bool)v);
            else if (v is float) w.WriteNumberValue((float)v);
            else if (v is double) w.WriteNumberValue((double)v);
            else if (v is Enum || v.GetType().IsPrimitive) w.WriteNumberValue(Convert.ToDecimal(v, CultureInfo.InvariantCulture));
            else if (v is Object)
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", ((Object)v).GetInstanceID());
                w.WriteEndObject();
            }
            else if (v is IList)
            {
                w.WriteStartArray();
                foreach (object x in (IList)v) Write(w, x);
                w.WriteEndArray();
            }
            else
            {
                w.WriteStartObject();
                foreach (FieldInfo f in Serializer.Fields(v.GetType()))
                {
                    w.WritePropertyName(f.Name);
                    Write(w, f.GetValue(v));
                }
                w.WriteEndObject();
            }
        }

        public static T FromJson<T>(string json)
        {
            // A T that derives from UnityEngine.Object is created and filled here, whereas Unity's
            // FromJson throws an ArgumentException for such types and needs FromJsonOverwrite on
            // an existing instance.
            object o = Serializer.New(typeof(T));
            FromJsonOverwrite(json, o);
            return (T)o;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) Fill(objectToOverwrite, doc.RootElement);
        }

        static void Fill(object target, JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in Serializer.Fields(target.GetType()))
            {
                JsonElement v;
                if (e.TryGetProperty(f.Name, out v)) f.SetValue(target, Read(v, f.FieldType, f.GetValue(target)));
            }
        }

        static object Read(JsonElement v, Type t, object existing)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? existing : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0;
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t.IsPrimitive) return Convert.ChangeType(v.GetDecimal(), t, CultureInfo.InvariantCulture);
            // A json string here is loaded as a Resources path, which Unity's JsonUtility does not
            // do; any other value keeps the field's current reference.
            if (typeof(Object).IsAssignableFrom(t)) return v.ValueKind == JsonValueKind.String ? Resources.Load(v.GetString(), t) : existing;
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (JsonElement x in v.EnumerateArray()) a.SetValue(Read(x, t.GetElementType(), null), i++);
                return a;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                IList list = (IList)Serializer.New(t);
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Read(x, t.GetGenericArguments()[0], null));
                return list;
            }
            object o = existing ?? Serializer.New(t);
            Fill(o, v);
            return o;
        }
    }
}
