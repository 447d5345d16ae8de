using System;
using System.IO;
using System.Linq;
using EvneTec.ForgingFighters.Example;
using GameSparks;
using Newtonsoft.Json.Linq;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// Base of the job tests: the game started as the console starts it, played by typed commands.
    /// </summary>
    public abstract class JobTests : World
    {
        protected JobTests()
        {
            Host.CommandSeconds = 1f;
        }

        /// <summary>
        /// Starts the game; each answer ("KEY JSON", as the respond command takes) replaces that
        /// key in a copy of the server stand-in's file, which the game then runs on.
        /// </summary>
        protected static string Start(bool debugLogin, params string[] answers)
        {
            string file = null;
            if (answers.Length > 0)
            {
                JObject server = Server();
                foreach (string answer in answers)
                    server[answer.Substring(0, answer.IndexOf(' '))] = JToken.Parse(answer.Substring(answer.IndexOf(' ') + 1));
                file = Path.Combine(AppContext.BaseDirectory, "server.test.json");
                File.WriteAllText(file, server.ToString());
            }
            return Host.Start(debugLogin, file);
        }

        /// <summary>
        /// The server stand-in's default answer for the key.
        /// </summary>
        protected static JToken Answer(string key)
        {
            return Server()[key];
        }

        private static JObject Server()
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameSparks", "server.json")));
        }

        /// <summary>
        /// Plays the commands in turn and returns all they printed.
        /// </summary>
        protected static string Run(params string[] commands)
        {
            return string.Concat(commands.Select(Host.Run));
        }

        /// <summary>
        /// The event key (or request class) of every request sent since the last start.
        /// </summary>
        protected static string[] Keys
        {
            get { return GameSparksServer.Sent.Select(s => s.Key).ToArray(); }
        }

        /// <summary>
        /// The last request sent under the key.
        /// </summary>
        protected static JObject Sent(string key)
        {
            return JObject.Parse(GameSparksServer.Sent.Last(s => s.Key == key).Json);
        }
    }
}
