// Stand-in for the GameSparks SDK's GameSparks.Core data types: GS (availability), GSData and
// GSRequestData over JSON (numbers boxed as double), GSEnumerable.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameSparks.Core
{
    /// <summary>
    /// Entry point of the SDK. Listeners hear whether the server stand-in is available on the frame
    /// after they subscribe.
    /// </summary>
    public class GS
    {
        private static Action<bool> _available;

        public static Action<bool> GameSparksAvailable
        {
            get { return _available; }
            set
            {
                _available = value;
                if (value != null)
                {
                    EngineHost.NextFrame(() => _available?.Invoke(GameSparksServer.Available));
                }
            }
        }

        internal static void Reset()
        {
            _available = null;
        }
    }

    /// <summary>
    /// A JSON object: nested objects are GSData, arrays are lists, numbers are boxed doubles.
    /// </summary>
    public class GSData
    {
        private readonly IDictionary<string, object> _data;

        public GSData() : this(new Dictionary<string, object>()) { }

        public GSData(IDictionary<string, object> data)
        {
            _data = data;
        }

        public IDictionary<string, object> BaseData => _data;

        public string JSON => ToToken(_data).ToString(Formatting.None);

        public bool ContainsKey(string name) => _data.ContainsKey(name);

        private object Get(string name) => _data.TryGetValue(name, out var value) ? value : null;

        public string GetString(string name) => Get(name) as string;

        public int? GetInt(string name) => Get(name) is double d ? (int)d : (int?)null;

        public long? GetLong(string name) => Get(name) is double d ? (long)d : (long?)null;

        public bool? GetBoolean(string name) => Get(name) is bool b ? b : (bool?)null;

        public GSData GetGSData(string name) => Get(name) is IDictionary<string, object> d ? new GSData(d) : null;

        public List<GSData> GetGSDataList(string name)
        {
            if (!(Get(name) is List<object> list))
            {
                return null;
            }
            return list.ConvertAll(item => item is IDictionary<string, object> d ? new GSData(d) : null);
        }

        public override string ToString() => JSON;

        internal static GSData Parse(string json) => new GSData((IDictionary<string, object>)FromToken(JToken.Parse(json)));

        internal static object FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var data = new Dictionary<string, object>();
                    foreach (var property in (JObject)token)
                    {
                        data[property.Key] = FromToken(property.Value);
                    }
                    return data;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (var item in (JArray)token)
                    {
                        list.Add(FromToken(item));
                    }
                    return list;
                case JTokenType.Integer:
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Null:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }

        private static JToken ToToken(object value)
        {
            switch (value)
            {
                case IDictionary<string, object> data:
                    var obj = new JObject();
                    foreach (var pair in data)
                    {
                        obj[pair.Key] = ToToken(pair.Value);
                    }
                    return obj;
                case List<object> list:
                    return new JArray(list.ConvertAll(ToToken));
                case double d when d == Math.Floor(d) && Math.Abs(d) < 1e18:
                    return new JValue((long)d);
                default:
                    return new JValue(value);
            }
        }
    }

    /// <summary>
    /// GSData that a request fills.
    /// </summary>
    public class GSRequestData : GSData
    {
        public GSRequestData AddString(string paramName, string value)
        {
            BaseData[paramName] = value;
            return this;
        }

        public GSRequestData AddNumber(string paramName, int value)
        {
            BaseData[paramName] = (double)value;
            return this;
        }
    }

    /// <summary>
    /// A read-only sequence from a response.
    /// </summary>
    public class GSEnumerable<T> : IEnumerable<T>
    {
        private readonly List<T> _items;

        internal GSEnumerable(List<T> items)
        {
            _items = items;
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
