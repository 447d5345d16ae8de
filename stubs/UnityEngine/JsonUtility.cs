// Stand-in for UnityEngine's JsonUtility, handed on to Newtonsoft.Json with Unity's field rules.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Reads and writes the fields Unity serializes: public ones and [SerializeField] others.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = UnityFieldsResolver.Instance };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);
    }

    /// <summary>
    /// Contract of fields only: public non-[NonSerialized] fields and [SerializeField] fields,
    /// declared below UnityEngine.Object.
    /// </summary>
    internal sealed class UnityFieldsResolver : DefaultContractResolver
    {
        internal static readonly UnityFieldsResolver Instance = new UnityFieldsResolver();

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var properties = new List<JsonProperty>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic ? field.IsDefined(typeof(NonSerializedAttribute), false) : !field.IsDefined(typeof(SerializeField), true))
                        continue;
                    JsonProperty property = CreateProperty(field, memberSerialization);
                    property.Readable = property.Writable = true;
                    properties.Add(property);
                }
            }
            return properties;
        }
    }
}
