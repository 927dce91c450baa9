/*
 * Drives language loading end to end. Game.Local writes a .po into StreamingAssets of a fresh
 * temporary current directory, and Start hands the game to ClientApplication.Initialize. The tests
 * then read results through I10N.Instance and the count of LoadFinish calls.
 */
using System.IO;
using I10NLibrary.Definations;
using I10NLibrary.Utilities;
using Xunit;

namespace I10NLibrary.Tests
{
    public class LoadTests
    {
        [Fact]
        public void LocalLoadReadsStreamingAssetsThenCallsLoadFinish()
        {
            // Entries are separated by a blank line, and one Start must give exactly one
            // LoadFinish.
            var game = Game.Local("zh_CN", "msgid \"Hello\"\nmsgstr \"你好\"\n\nmsgid \"Start game\"\nmsgstr \"开始\"\n").Start();

            Assert.Equal(1, game.Finished);
            Assert.Equal("你好", I10N.Instance.GetI10NString("Hello"));
            Assert.Equal("开始", I10N.Instance.GetI10NString("Start game"));
        }

        [Fact]
        public void ServerLoadKeepsTheCachedCopyUntilTheVersionChanges()
        {
            // The test's StreamingAssets folder plays the server.
            var game = Game.Local("fr", "msgid \"Hello\"\nmsgstr \"Bonjour\"\n");
            game.LoadType = LoadLanguageType.serverType;
            game.Version = "1";

            // A failed download is not cached: the next load with the same version downloads.
            game.Url = "file://" + Path.GetFullPath("Missing");
            game.Start();
            game.Url = "file://" + Path.GetFullPath("StreamingAssets");
            // With the same version and a working url, the test expects a download this time,
            // cached as PersistentData/fr.po beside zhVersion.txt holding the version.
            game.Start();
            Assert.Equal("Bonjour", I10N.Instance.GetI10NString("Hello"));
            Assert.Equal("1", File.ReadAllText("PersistentData/zhVersion.txt"));
            Assert.True(File.Exists("PersistentData/fr.po"));

            File.WriteAllText("StreamingAssets/fr.po", "msgid \"Hello\"\nmsgstr \"Salut\"\n");
            // The server copy now says Salut, but the version is still 1, so the cached Bonjour is
            // expected.
            game.Start();
            Assert.Equal("Bonjour", I10N.Instance.GetI10NString("Hello"));

            game.Version = "2";
            game.Start();
            Assert.Equal("Salut", I10N.Instance.GetI10NString("Hello"));
            Assert.Equal("2", File.ReadAllText("PersistentData/zhVersion.txt"));
            // Four Starts give four LoadFinish calls, so the failed download counts too.
            Assert.Equal(4, game.Finished);
        }

        [Fact]
        public void ReadPoAppliesThePoRules()
        {
            // Covers skipped comments and #: references, the empty-msgid header, joined
            // continuation lines, and unescaped \n and \". It also covers an empty msgstr falling
            // back to its msgid, the later duplicate winning, and a plural entry left
            // untranslated.
            Game.Local("fr",
                "# translator comment\n" +
                "msgid \"\"\nmsgstr \"\"\n\"Content-Type: text/plain; charset=UTF-8\\n\"\n\n" +
                "#: menu.cs:10\nmsgid \"Start \"\n\"game\"\nmsgstr \"Commencer \"\n\"la partie\"\n\n" +
                "msgid \"Line\\nbreak\"\nmsgstr \"Ligne\\n\\\"coupée\\\"\"\n\n" +
                "msgid \"Empty\"\nmsgstr \"\"\n\n" +
                "msgid \"Twice\"\nmsgstr \"first\"\n\n" +
                "msgid \"Twice\"\nmsgstr \"second\"\n\n" +
                "msgid \"apple\"\nmsgid_plural \"apples\"\nmsgstr[0] \"pomme\"\n\n" +
                "msgid \"Last\"\nmsgstr \"Dernier\"\n").Start();

            Assert.Equal("", I10N.Instance.GetI10NString(""));
            Assert.Equal("Commencer la partie", I10N.Instance.GetI10NString("Start game"));
            Assert.Equal("Ligne\n\"coupée\"", I10N.Instance.GetI10NString("Line\nbreak"));
            Assert.Equal("Empty", I10N.Instance.GetI10NString("Empty"));
            Assert.Equal("second", I10N.Instance.GetI10NString("Twice"));
            Assert.Equal("apple", I10N.Instance.GetI10NString("apple"));

            // Loading a second language replaces the table, so Twice from fr is no longer
            // translated.
            Game.Local("de", "msgid \"Hello\"\nmsgstr \"Hallo\"\n").Start();
            Assert.Equal("Hallo", I10N.Instance.GetI10NString("Hello"));
            Assert.Equal("Twice", I10N.Instance.GetI10NString("Twice"));
        }
    }
}
