using I10NLibrary.Utilities;
using Xunit;

namespace I10NLibrary.Tests
{
    public class LoadTests
    {
        [Fact]
        public void LocalLoadReadsStreamingAssetsThenCallsLoadFinish()
        {
            var game = Game.Local("zh_CN", "msgid \"Hello\"\nmsgstr \"你好\"\n\nmsgid \"Start game\"\nmsgstr \"开始\"\n").Start();

            Assert.Equal(1, game.Finished);
            Assert.Equal("你好", I10N.Instance.GetI10NString("Hello"));
            Assert.Equal("开始", I10N.Instance.GetI10NString("Start game"));
        }
    }
}
