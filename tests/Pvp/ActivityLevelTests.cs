using System.IO;
using Xunit;

namespace Tests.Pvp
{
    public class ActivityLevelTests
    {
        // each level of an activity has its field: the first, one past the first page's third and the last
        // (cells done 0, 3 and 10: five levels and the box a page) each enter their battle
        [Theory]
        [InlineData(0, "NewGamingType1")]
        [InlineData(3, "NewGamingType4")]
        [InlineData(10, "NewGamingType10")]
        public void EachLevelEntersItsBattle(int uDone, string sLevel)
        {
            string sScript = Session.AccountAnswering("GetShowActivityBtn", "RetShowActivityBtn " + uDone);
            MainThread.Run(() =>
            {
                using Session s = new Session(sScript);
                Fields.OpenActivityLevel(s, "ActivesOne", sLevel);
                Fields.Fight(s, sLevel);
            });
            File.Delete(sScript);
        }
    }
}
