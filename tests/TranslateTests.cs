/*
 * Checks that a script's _ returns the loaded translation, that unknown text comes back unchanged
 * and that null stays null.
 */
using I10NLibrary.Extensions;
using I10NLibrary.Utilities;
using Xunit;

namespace I10NLibrary.Tests
{
    public class TranslateTests
    {
        /// <summary>
        /// A game script that translates through _.
        /// </summary>
        private class Menu : ExtendedMonoBehaviour
        {
            public static string Title(string text)
            {
                // _ is reached from a static method, so it works without a Menu instance.
                return _(text);
            }
        }

        [Fact]
        public void TranslationOrTheTextItself()
        {
            Game.Local("zh_CN", "msgid \"Hello\"\nmsgstr \"你好\"\n").Start();

            Assert.Equal("你好", Menu.Title("Hello"));
            Assert.Equal("Bye", I10N.Instance.GetI10NString("Bye"));
            Assert.Null(I10N.Instance.GetI10NString(null));
        }
    }
}
