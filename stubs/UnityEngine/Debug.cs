// Stand-in for UnityEngine's Debug: one line per message on standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Logs to Console.Out; errors are prefixed "ERROR: ", warnings "WARNING: ".
    /// </summary>
    public class Debug
    {
        public static void Log(object message) => Write("", message);

        public static void LogWarning(object message) => Write("WARNING: ", message);

        public static void LogError(object message) => Write("ERROR: ", message);

        /// <summary>
        /// The exception with its stack trace.
        /// </summary>
        public static void LogException(Exception exception) => Write("ERROR: ", exception);

        private static void Write(string prefix, object message) => Console.Out.WriteLine(prefix + (message ?? "Null"));
    }
}
