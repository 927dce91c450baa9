/*
 * Checks the command line for local or server mode, builds the Scripts/Singletons scene objects,
 * and initializes ClientApplication with a platform that reads its language, url and version from
 * the same arguments. It then prints each remaining argument with its translation. A malformed
 * command line prints usage and returns 2 before anything is built.
 */
using System;
using I10NLibrary.Definations;
using I10NLibrary.Utilities;
using UnityEngine;

namespace I10NLibrary.Example
{
    /// <summary>
    /// Does the game's part: the scene's Scripts/Singletons objects, the platform from the command
    /// line, ClientApplication.Initialize, then each text with its translation.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool server = args.Length > 0 && args[0] == "server";
            // Server mode needs the mode, language, url and version, and local mode needs the mode
            // and language, so "server fr u" (3 args) and "french fr" both fail. An empty array
            // fails on length before args[0] is read.
            if (args.Length < (server ? 4 : 2) || (!server && args[0] != "local"))
            {
                Console.Error.WriteLine("usage: local <language> <text>... | server <language> <url> <version> <text>...");
                return 2;
            }

            var scripts = new GameObject("Scripts");
            new GameObject("Singletons").transform.parent = scripts.transform;

            ClientApplication.Instance.Initialize(new CommandLinePlatform(args, server));

            // The texts follow the settings: they start at index 4 in server mode and 2 in local
            // mode, so "local fr" alone prints nothing.
            for (int i = server ? 4 : 2; i < args.Length; i++)
            {
                Console.WriteLine(args[i] + " => " + I10N.Instance.GetI10NString(args[i]));
            }
            return 0;
        }
    }

    /// <summary>
    /// The platform from the command line: local &lt;language&gt; or server &lt;language&gt; &lt;url&gt; &lt;version&gt;.
    /// </summary>
    internal class CommandLinePlatform : IPlatformFunctions
    {
        private readonly string[] _args;
        private readonly bool _server;

        /// <summary>
        /// Keeps the whole argument array, so index 0 is the mode and 1, 2, 3 are language, url and
        /// version.
        /// </summary>
        public CommandLinePlatform(string[] args, bool server)
        {
            _args = args;
            _server = server;
        }

        public string GetZhUrlLocal()
        {
            return "file://";
        }

        public string GetZhUrl()
        {
            return _server ? _args[2] : "";
        }

        public string GetZhVersion()
        {
            return _server ? _args[3] : "";
        }

        public string GetLanguage()
        {
            return _args[1];
        }

        public LoadLanguageType GetLoadType()
        {
            return _server ? LoadLanguageType.serverType : LoadLanguageType.localType;
        }

        public void LoadFinish()
        {
            Console.WriteLine("Language " + _args[1] + " has loaded.");
        }
    }
}
