// The JSON serialization of the cloud client's models, missing from the first commit: properties
// marked with JsonProperty are written and read under the names given there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace FastReport.Utils.Json.Serialization
{
    /// <summary>Marks a property that is written to and read from JSON under a name.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class JsonPropertyAttribute : Attribute
    {
        public string Name { get; }

        /// <summary>Whether a null value is left out of the JSON that is written.</summary>
        public bool IgnoreNullValue { get; }

        public JsonPropertyAttribute(string name, bool ignoreNullValue)
        {
            Name = name;
            IgnoreNullValue = ignoreNullValue;
        }
    }

    /// <summary>Writes and reads objects as JSON by their JsonProperty properties; enums go by name, dates as ISO 8601.</summary>
    internal static class JsonConverter
    {
        public static byte[] SerializeToBytes<T>(T value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(ms))
                    Write(writer, value);
                return ms.ToArray();
            }
        }

        public static T Deserialize<T>(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return (T)Read(doc.RootElement, typeof(T));
        }

        private static IEnumerable<KeyValuePair<PropertyInfo, JsonPropertyAttribute>> Properties(Type type)
        {
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                JsonPropertyAttribute a = p.GetCustomAttribute<JsonPropertyAttribute>();
                if (a != null)
                    yield return new KeyValuePair<PropertyInfo, JsonPropertyAttribute>(p, a);
            }
        }

        private static void Write(Utf8JsonWriter writer, object value)
        {
            switch (value)
            {
                case null: writer.WriteNullValue(); break;
                case string s: writer.WriteStringValue(s); break;
                case bool b: writer.WriteBooleanValue(b); break;
                case Enum e: writer.WriteStringValue(e.ToString()); break;
                case DateTime d: writer.WriteStringValue(d.ToString("o", CultureInfo.InvariantCulture)); break;
                case int i: writer.WriteNumberValue(i); break;
                case long l: writer.WriteNumberValue(l); break;
                case double f: writer.WriteNumberValue(f); break;
                case IEnumerable list:
                    writer.WriteStartArray();
                    foreach (object item in list)
                        Write(writer, item);
                    writer.WriteEndArray();
                    break;
                default:
                    writer.WriteStartObject();
                    foreach (KeyValuePair<PropertyInfo, JsonPropertyAttribute> p in Properties(value.GetType()))
                    {
                        object v = p.Key.GetValue(value);
                        if (v == null && p.Value.IgnoreNullValue)
                            continue;
                        writer.WritePropertyName(p.Value.Name);
                        Write(writer, v);
                    }
                    writer.WriteEndObject();
                    break;
            }
        }

        private static object Read(JsonElement e, Type type)
        {
            if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined)
                return null;
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t == typeof(string))
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool))
                return e.GetBoolean();
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, e.GetInt32()) : Enum.Parse(t, e.GetString(), true);
            if (t == typeof(DateTime))
                return DateTime.Parse(e.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (t == typeof(int))
                return e.GetInt32();
            if (t == typeof(long))
                return e.GetInt64();
            if (t == typeof(double))
                return e.GetDouble();
            if (e.ValueKind == JsonValueKind.Array)
            {
                Type itemType = t.IsArray ? t.GetElementType() : t.GetGenericArguments().First();
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                foreach (JsonElement item in e.EnumerateArray())
                    list.Add(Read(item, itemType));
                return list;
            }
            object obj = Activator.CreateInstance(t, true);
            foreach (KeyValuePair<PropertyInfo, JsonPropertyAttribute> p in Properties(t))
                if (e.TryGetProperty(p.Value.Name, out JsonElement v))
                    p.Key.SetValue(obj, Read(v, p.Key.PropertyType));
            return obj;
        }
    }
}
