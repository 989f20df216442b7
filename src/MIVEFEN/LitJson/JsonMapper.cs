/*
 * Maps between .NET objects and JSON text in both directions. Writing walks the object graph
 * recursively into a JsonWriter, choosing a branch by runtime type in a fixed order. Reading lets
 * JsonReader parse the whole text into tokens first, then ReadValue dispatches on the wanted type
 * and the current token to ReadArray, ReadObject, ReadWrapper or ConvertValue, each of which
 * consumes exactly the tokens of one value. GetMembers decides for both directions which fields
 * and properties take part, and registered importers extend the scalar conversions in
 * ConvertValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace MIVEFEN.LitJson
{
    /// <summary>
    /// Turns objects into JSON and back by reflection: public fields and read-write properties, plus
    /// non-public ones marked JsonInclude, minus those marked JsonIgnore. Lists and arrays are JSON
    /// arrays, string-keyed dictionaries are JSON objects, enums are numbers, DateTime is an ISO
    /// 8601 string.
    /// </summary>
    public static class JsonMapper
    {
        /// <summary>
        /// Non-public members are fetched too so that GetMembers can admit those marked
        /// JsonInclude; static members are never mapped.
        /// </summary>
        private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary> Importers keyed by the JSON value's type and the wanted type. </summary>
        private static readonly Dictionary<(Type, Type), ImporterFunc> importers = new Dictionary<(Type, Type), ImporterFunc>();

        public static string ToJson(object obj)
        {
            StringBuilder sb = new StringBuilder();
            ToJson(obj, new JsonWriter(sb));
            return sb.ToString();
        }

        public static void ToJson(object obj, JsonWriter writer)
        {
            // A null reference, whether at top level, as a member or as an element, goes out
            // through the same writer call as a null string.
            if (obj == null)
            {
                writer.Write((string)null);
                return;
            }
            // Checked before the dictionary and enumerable branches because JsonData implements
            // list and dictionary interfaces but must write itself according to its own type.
            if (obj is IJsonWrapper wrapper)
            {
                wrapper.ToJson(writer);
                return;
            }
            // Strings are caught before IEnumerable, which they implement, so they don't come out
            // as arrays of chars; a char is written as a one-character string.
            if (obj is string || obj is char)
            {
                writer.Write(obj.ToString());
                return;
            }
            if (obj is bool flag)
            {
                writer.Write(flag);
                return;
            }
            // A float is widened to double before writing.
            if (obj is double || obj is float)
            {
                writer.Write(Convert.ToDouble(obj));
                return;
            }
            // Enums are written by numeric value, e.g. a member defined as 2 gives 2; integer
            // types and decimal go through decimal, which holds every long and ulong exactly.
            if (obj is Enum || obj.GetType().IsPrimitive || obj is decimal)
            {
                writer.Write(Convert.ToDecimal(obj));
                return;
            }
            if (obj is DateTime date)
            {
                // The round-trip "o" format keeps the DateTimeKind, which ConvertValue restores by
                // parsing with DateTimeStyles.RoundtripKind.
                writer.Write(date.ToString("o", CultureInfo.InvariantCulture));
                return;
            }
            // Before IEnumerable, since dictionaries are enumerable and would otherwise come out
            // as arrays of entries; keys become text in the invariant culture, so a key 1.5 is
            // written "1.5".
            if (obj is IDictionary dictionary)
            {
                writer.WriteObjectStart();
                foreach (DictionaryEntry entry in dictionary)
                {
                    writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    ToJson(entry.Value, writer);
                }
                writer.WriteObjectEnd();
                return;
            }
            if (obj is IEnumerable items)
            {
                writer.WriteArrayStart();
                foreach (object item in items)
                {
                    ToJson(item, writer);
                }
                writer.WriteArrayEnd();
                return;
            }
            // Anything else becomes an object of its mapped members, named exactly as declared.
            writer.WriteObjectStart();
            foreach (MemberInfo member in GetMembers(obj.GetType(), JsonIgnoreWhen.Serializing))
            {
                writer.WritePropertyName(member.Name);
                ToJson(member is FieldInfo field ? field.GetValue(obj) : ((PropertyInfo)member).GetValue(obj), writer);
            }
            writer.WriteObjectEnd();
        }

        public static JsonData ToObject(string json)
        {
            return ToObject<JsonData>(json);
        }

        /// <summary> Empty text gives the default of T (null for classes). </summary>
        public static T ToObject<T>(string json)
        {
            JsonReader reader = new JsonReader(json);
            // Read moves onto the first token; false means the text was empty or all whitespace,
            // since bad text has already thrown in the JsonReader constructor.
            if (!reader.Read())
            {
                return default(T);
            }
            // For a non-nullable value type T, a JSON null throws JsonException inside ReadValue.
            return (T)ReadValue(typeof(T), reader);
        }

        public static void RegisterImporter<TJson, TValue>(ImporterFunc<TJson, TValue> importer)
        {
            // A later registration for the same pair replaces the earlier one; it only matches
            // when TJson is exactly the runtime type of the reader's value: string, long, ulong,
            // double or bool.
            importers[(typeof(TJson), typeof(TValue))] = input => importer((TJson)input);
        }

        /// <summary>
        /// Reads the value that starts at the reader's current token and leaves the reader on its
        /// last token.
        /// </summary>
        private static object ReadValue(Type type, JsonReader reader)
        {
            // Nullable targets are read as their underlying type, e.g. int? reads like int, except
            // that null is allowed.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (typeof(IJsonWrapper).IsAssignableFrom(target))
            {
                // Any JsonData-compatible target takes the value as a loose tree, whatever its
                // token.
                return ReadWrapper(reader);
            }
            switch (reader.Token)
            {
                case JsonToken.Null:
                    // target == type is false only for Nullable<T>, so int? gets null while int
                    // throws.
                    if (type.IsValueType && target == type)
                    {
                        throw new JsonException("Can't assign null to " + type);
                    }
                    return null;
                case JsonToken.ArrayStart:
                    return ReadArray(target, reader);
                case JsonToken.ObjectStart:
                    return ReadObject(target, reader);
                default:
                    return ConvertValue(reader.Value, target);
            }
        }

        private static object ReadArray(Type type, JsonReader reader)
        {
            if (!type.IsArray && !typeof(IList).IsAssignableFrom(type))
            {
                throw new JsonException("Type " + type + " can't hold a JSON array");
            }
            // For a list type the element type is its first generic argument, e.g. string for
            // List<string>.
            Type elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            // Arrays are gathered in an ArrayList first because the count is unknown until
            // ArrayEnd; e.g. [1,2,3] into int[] converts each long to int, then copies the three
            // items into a new int[3].
            IList items = type.IsArray ? new ArrayList() : (IList)Activator.CreateInstance(type);
            // The loop stops on ArrayEnd, leaving the reader on the array's last token as
            // ReadValue requires.
            while (reader.Read() && reader.Token != JsonToken.ArrayEnd)
            {
                items.Add(ReadValue(elementType, reader));
            }
            if (!type.IsArray)
            {
                return items;
            }
            Array array = Array.CreateInstance(elementType, items.Count);
            items.CopyTo(array, 0);
            return array;
        }

        private static object ReadObject(Type type, JsonReader reader)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            {
                throw new JsonException("Type " + type + " can't hold a JSON object");
            }
            // Passing true lets a non-public parameterless constructor be used; a type with no
            // parameterless constructor at all throws MissingMethodException here.
            object instance = Activator.CreateInstance(type, true);
            IDictionary dictionary = instance as IDictionary;
            Dictionary<string, MemberInfo> members = new Dictionary<string, MemberInfo>();
            if (dictionary == null)
            {
                foreach (MemberInfo member in GetMembers(type, JsonIgnoreWhen.Deserializing))
                {
                    // Lookup is by exact, case-sensitive name; if two members share a name, the
                    // one GetMembers yields later wins.
                    members[member.Name] = member;
                }
            }
            while (reader.Read() && reader.Token != JsonToken.ObjectEnd)
            {
                string name = (string)reader.Value;
                // Moves from the PropertyName token onto the first token of the value.
                reader.Read();
                MemberInfo member;
                if (dictionary != null)
                {
                    // Values are read as the dictionary's second generic argument, e.g. int for
                    // Dictionary<string, int>; a repeated name overwrites the earlier value.
                    dictionary[name] = ReadValue(type.GetGenericArguments()[1], reader);
                }
                else if (!members.TryGetValue(name, out member))
                {
                    // A member the type doesn't have is read and dropped.
                    ReadWrapper(reader);
                }
                else if (member is FieldInfo field)
                {
                    // Values are converted to the member's declared type, so a mismatch throws
                    // from ConvertValue or ReadObject.
                    field.SetValue(instance, ReadValue(field.FieldType, reader));
                }
                else
                {
                    PropertyInfo property = (PropertyInfo)member;
                    property.SetValue(instance, ReadValue(property.PropertyType, reader));
                }
            }
            return instance;
        }

        private static JsonData ReadWrapper(JsonReader reader)
        {
            JsonData data = new JsonData();
            IJsonWrapper wrapper = data;
            switch (reader.Token)
            {
                case JsonToken.Null:
                    // JSON null becomes a null reference, not a JsonData, so arrays and objects
                    // can hold null children.
                    return null;
                case JsonToken.String:
                    wrapper.SetString((string)reader.Value);
                    break;
                case JsonToken.Natural:
                    if (reader.Value is long natural)
                    {
                        wrapper.SetNatural(natural);
                    }
                    else
                    {
                        // A whole number past long.MaxValue arrives as ulong and is kept as a
                        // real, e.g. 10000000000000000000 becomes the double 1E+19.
                        wrapper.SetReal((ulong)reader.Value);
                    }
                    break;
                case JsonToken.Real:
                    wrapper.SetReal((double)reader.Value);
                    break;
                case JsonToken.Boolean:
                    wrapper.SetBoolean((bool)reader.Value);
                    break;
                case JsonToken.ArrayStart:
                    wrapper.SetJsonType(JsonType.Array);
                    while (reader.Read() && reader.Token != JsonToken.ArrayEnd)
                    {
                        // Commas are not tokens, so after each recursive read the next Read lands
                        // on the next element or on ArrayEnd.
                        wrapper.Add(ReadWrapper(reader));
                    }
                    break;
                case JsonToken.ObjectStart:
                    wrapper.SetJsonType(JsonType.Object);
                    while (reader.Read() && reader.Token != JsonToken.ObjectEnd)
                    {
                        string name = (string)reader.Value;
                        reader.Read();
                        data[name] = ReadWrapper(reader);
                    }
                    break;
            }
            return data;
        }

        private static object ConvertValue(object value, Type type)
        {
            Type source = value.GetType();
            ImporterFunc importer;
            if (type.IsAssignableFrom(source))
            {
                // Exact or base types pass the value through untouched, e.g. a long for a long or
                // object target, before any importer is consulted.
                return value;
            }
            if (importers.TryGetValue((source, type), out importer))
            {
                // Importers come before the built-in enum, date and number rules, so registering
                // (long, int) replaces the standard narrowing.
                return importer(value);
            }
            TypeCode code = Type.GetTypeCode(type);
            if (type.IsEnum && !(value is double) && !(value is string))
            {
                // Enum.ToObject doesn't check that the number is defined, so 7 for an enum without
                // a 7 still yields a value.
                return Enum.ToObject(type, value);
            }
            if (type == typeof(DateTime) && value is string text)
            {
                // A malformed date string throws FormatException from DateTime.Parse rather than
                // JsonException.
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            // Whole numbers fit any number type; a real only a floating one.
            if ((value is long || value is ulong) && code >= TypeCode.SByte && code <= TypeCode.Decimal
                || value is double && code >= TypeCode.Single && code <= TypeCode.Decimal)
            {
                // e.g. 2.0 read into an int is rejected because the lexer made it a real, while
                // 300 into a byte passes the check and throws OverflowException here.
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            throw new JsonException("Can't assign " + source.Name + " value '" + value + "' to " + type);
        }

        private static IEnumerable<MemberInfo> GetMembers(Type type, JsonIgnoreWhen direction)
        {
            // Type.GetMembers does not return private members declared in base classes, so those
            // never take part.
            foreach (MemberInfo member in type.GetMembers(InstanceMembers))
            {
                FieldInfo field = member as FieldInfo;
                PropertyInfo property = member as PropertyInfo;
                bool isPublic;
                if (field != null)
                {
                    isPublic = field.IsPublic;
                }
                else if (property != null && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    // A property counts as public only when both accessors are public; one with a
                    // private setter needs JsonInclude.
                    isPublic = property.GetGetMethod() != null && property.GetSetMethod() != null;
                }
                else
                {
                    // Methods, events, nested types, indexers and properties lacking a getter or
                    // setter are skipped, so a get-only property is never written either.
                    continue;
                }
                JsonIgnoreAttribute ignore = member.GetCustomAttribute<JsonIgnoreAttribute>(true);
                // JsonIgnore drops the member only for the directions its Usage includes, so
                // JsonIgnore(JsonIgnoreWhen.Serializing) still reads the member back.
                if ((isPublic || member.IsDefined(typeof(JsonIncludeAttribute), true)) && (ignore == null || (ignore.Usage & direction) == 0))
                {
                    yield return member;
                }
            }
        }
    }
}
