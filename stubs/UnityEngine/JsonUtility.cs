// Stand-in for Unity's engine (UnityEngine): JsonUtility over System.Text.Json, with Unity's rules: the public and
// [SerializeField] fields, lists and nested [Serializable] classes; no properties.
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static JsonSerializerOptions s_Options;
        private static JsonSerializerOptions s_Pretty;

        private static JsonSerializerOptions Options(bool pretty)
        {
            if (s_Options == null)
            {
                var resolver = new DefaultJsonTypeInfoResolver();
                resolver.Modifiers.Add(UnityFields);
                s_Options = new JsonSerializerOptions { TypeInfoResolver = resolver, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };
                s_Pretty = new JsonSerializerOptions(s_Options) { WriteIndented = true, IndentSize = 4 };
            }
            return pretty ? s_Pretty : s_Options;
        }

        private static void UnityFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            foreach (var field in Serializer.SerializedFields(info.Type).GroupBy(f => f.DeclaringType).Reverse().SelectMany(g => g))
            {
                var f = field;
                var property = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                property.Get = o => f.GetValue(o);
                property.Set = (o, v) => f.SetValue(o, v);
                info.Properties.Add(property);
            }
            // Types derived from Object are built here as well, so FromJson can make new
            // components or assets from JSON in this stub, unlike Unity, whose FromJson throws an
            // ArgumentException for such types and fills them only through FromJsonOverwrite.
            if (!info.Type.IsValueType && !info.Type.IsAbstract)
                info.CreateObject = () => Activator.CreateInstance(info.Type, true);
        }

        /// <summary>"" for null.</summary>
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint));

        /// <summary>The default for an empty string.</summary>
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : (T)JsonSerializer.Deserialize(json, typeof(T), Options(false));

        public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, Options(false));
    }
}
