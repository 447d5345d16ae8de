using System;

namespace EvneTec.ForgingFighters.Example
{
    /// <summary>
    /// The console: starts the game (--debug-login for the debug login scene, --server FILE for
    /// another responses file), then plays the commands read from standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int server = Array.IndexOf(args, "--server");
            Console.Write(Host.Start(Array.IndexOf(args, "--debug-login") >= 0, server >= 0 && server + 1 < args.Length ? args[server + 1] : null));
            string line;
            while (!Host.Finished && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                Console.Write(Host.Run(line));
            }
        }
    }
}
