// Stand-in for UnityEngine.JsonUtility with Unity's field rules (public / [SerializeField], [Serializable] classes, arrays, lists), through Newtonsoft.Json.
using System;
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Unity also has a one-argument ToJson and FromJsonOverwrite, which this stub lacks.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            StringWriter sw = new StringWriter();
            using (JsonTextWriter w = new JsonTextWriter(sw) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None, Indentation = 4 })
                WriteObject(w, obj, 0);
            return sw.ToString();
        }

        static void WriteObject(JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            foreach (var f in Serialization.SerializedFields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
            }
            w.WriteEndObject();
        }

        static void WriteValue(JsonWriter w, object value, Type type, int depth)
        {
            if (type == typeof(string)) w.WriteValue((string)value ?? "");
            else if (type.IsEnum) w.WriteValue(Convert.ToInt64(value));
            else if (type.IsPrimitive) w.WriteValue(value);
            else if (typeof(Object).IsAssignableFrom(type))
            {
                w.WriteStartObject();
                w.WritePropertyName("instanceID");
                w.WriteValue(value is Object o && o ? o.instanceId : 0);
                w.WriteEndObject();
            }
            else if (Serialization.IsCollection(type))
            {
                Type element = Serialization.ElementType(type);
                w.WriteStartArray();
                if (value != null)
                    foreach (object item in (IEnumerable)value) WriteValue(w, item, element, depth);
                w.WriteEndArray();
            }
            else if (depth < 10) WriteObject(w, value ?? Serialization.New(type), depth);
            else w.WriteNull();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object obj = Serialization.New(type);
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                ReadObject((JObject)JToken.ReadFrom(reader), obj);
            return obj;
        }

        static object ReadObject(JObject j, object obj)
        {
            foreach (var f in Serialization.SerializedFields(obj.GetType()))
                if (j.TryGetValue(f.Name, out JToken token))
                    f.SetValue(obj, ReadValue(token, f.FieldType, f.GetValue(obj)));
            return obj;
        }

        static object ReadValue(JToken token, Type type, object current)
        {
            if (type == typeof(string)) return token.Type == JTokenType.Null ? "" : token.ToString();
            if (type.IsEnum) return Enum.ToObject(type, token.Value<long>());
            if (type.IsPrimitive) return token.ToObject(type);
            if (typeof(Object).IsAssignableFrom(type)) return current;
            if (Serialization.IsCollection(type))
            {
                Type element = Serialization.ElementType(type);
                IList list = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(element));
                if (token is JArray arr)
                    foreach (JToken item in arr) list.Add(ReadValue(item, element, null));
                if (!type.IsArray) return list;
                Array a = Array.CreateInstance(element, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            if (token is JObject jo) return ReadObject(jo, current ?? Serialization.New(type));
            return current;
        }
    }
}
