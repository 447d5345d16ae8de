// Stand-in for the game's GameSparks back end (the server side, not the SDK): answers each request
// from a JSON file of responses, on a later frame, as the real SDK delivers them.
using System;
using System.Collections.Generic;
using System.IO;
using GameSparks.Api.Messages;
using GameSparks.Core;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameSparks
{
    /// <summary>
    /// The responses file is a JSON object: key (event key of a LogEventRequest, else the request
    /// class such as ".AuthenticationRequest") to the response JSON, e.g. {"scriptData": {...}} or
    /// {"error": {...}}, or to a list of them, answered in turn with the last one repeating.
    /// The host may set one key's answer, push messages, read what was sent and reset.
    /// </summary>
    public static class GameSparksServer
    {
        private static string _responsesFile;
        private static JObject _answers;
        private static bool _hasFile;
        private static int _generation;
        private static readonly Dictionary<string, int> _turns = new Dictionary<string, int>();

        /// <summary>
        /// Every request sent: its key and its JSON, in order.
        /// </summary>
        public static readonly List<(string Key, string Json)> Sent = new List<(string Key, string Json)>();

        /// <summary>
        /// The responses file: set by the host, else env var GS_SERVER_FILE, else
        /// GameSparks/server.json beside the program. Setting it reloads the answers.
        /// </summary>
        public static string ResponsesFile
        {
            get
            {
                return _responsesFile ?? Environment.GetEnvironmentVariable("GS_SERVER_FILE")
                    ?? Path.Combine(AppContext.BaseDirectory, "GameSparks", "server.json");
            }
            set
            {
                _responsesFile = value;
                _answers = null;
                _turns.Clear();
            }
        }

        /// <summary>
        /// True when the responses file could be read.
        /// </summary>
        public static bool Available
        {
            get
            {
                Load();
                return _hasFile;
            }
        }

        /// <summary>
        /// Sets the answer of one key (a response JSON, or a JSON list of them).
        /// </summary>
        public static void Respond(string key, string json)
        {
            Load();
            _answers[key] = JToken.Parse(json);
            _turns.Remove(key);
        }

        /// <summary>
        /// Pushes a server message; on the next frame it goes to the listener of its "@class".
        /// </summary>
        public static void Push(string json)
        {
            var data = GSData.Parse(json);
            Debug.Log("GS message: " + data.JSON);
            Later(() => GSMessage.Dispatch(data));
        }

        /// <summary>
        /// Back to the start: default file, no answers set by the host, nothing sent, no pending
        /// answers, no availability or message listeners.
        /// </summary>
        public static void Reset()
        {
            ResponsesFile = null;
            Sent.Clear();
            _generation++;
            GS.Reset();
            AchievementEarnedMessage.Listener = null;
        }

        internal static void Send(string key, string json, Action<GSData> answer)
        {
            Debug.Log("GS request: " + json);
            Sent.Add((key, json));
            var response = GSData.Parse(NextAnswer(key).ToString());
            Later(() => answer(response));
        }

        private static JToken NextAnswer(string key)
        {
            Load();
            var answer = key != null ? _answers[key] : null;
            if (answer == null)
            {
                // Not connected: the SDK's own time-out; connected: the server knows no such request.
                Debug.LogWarning("GS server has no answer for " + key);
                return _hasFile ? JObject.Parse("{\"error\": {\"message\": \"no answer for " + key + "\"}}")
                    : JObject.Parse("{\"error\": {\"error\": \"timeout\"}}");
            }
            if (answer is JArray list)
            {
                _turns.TryGetValue(key, out int turn);
                _turns[key] = turn + 1;
                return list[Math.Min(turn, list.Count - 1)];
            }
            return answer;
        }

        private static void Load()
        {
            if (_answers != null)
            {
                return;
            }
            string file = ResponsesFile;
            _hasFile = File.Exists(file);
            _answers = _hasFile ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            if (!_hasFile)
            {
                Debug.LogWarning("GS server has no responses file: " + file);
            }
        }

        private static void Later(Action action)
        {
            int generation = _generation;
            EngineHost.NextFrame(() =>
            {
                if (generation == _generation)
                {
                    action();
                }
            });
        }
    }
}
