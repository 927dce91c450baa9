using System.IO;
using I10NLibrary.Definations;
using UnityEngine;
using Xunit;

// The singletons and the current directory are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace I10NLibrary.Tests
{
    /// <summary>
    /// The game's part in the tests: the scene's Scripts/Singletons objects, made before any
    /// singleton, and the platform that the game hands to ClientApplication.Initialize.
    /// </summary>
    internal class Game : IPlatformFunctions
    {
        static Game()
        {
            var scripts = new GameObject("Scripts");
            new GameObject("Singletons").transform.parent = scripts.transform;
        }

        public LoadLanguageType LoadType = LoadLanguageType.localType;
        public string Language = "zh_CN";
        public string Url;
        public string Version;
        public int Finished;

        /// <summary>
        /// A new game in an empty current directory, with its language's .po in StreamingAssets.
        /// </summary>
        public static Game Local(string language, string po)
        {
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
            Directory.CreateDirectory("StreamingAssets");
            File.WriteAllText("StreamingAssets/" + language + ".po", po);
            return new Game { Language = language };
        }

        public Game Start()
        {
            ClientApplication.Instance.Initialize(this);
            return this;
        }

        public string GetZhUrlLocal()
        {
            return "file://";
        }

        public string GetZhUrl()
        {
            return Url;
        }

        public string GetZhVersion()
        {
            return Version;
        }

        public string GetLanguage()
        {
            return Language;
        }

        public LoadLanguageType GetLoadType()
        {
            return LoadType;
        }

        public void LoadFinish()
        {
            Finished++;
        }
    }
}
