using Pro.Bidding.SQLite;
using Xunit;

namespace Pro.Tests.Foundation
{
    public class DBKeyTests
    {
        [Fact]
        public void KeysOfTheSameDatabaseAreEqualWhateverTheirTag()
        {
            var key = new DBKey { Type = DBType.Bidding, Key = "7", Tag = "a" };
            Assert.Equal("Bidding_7", key.GetName());
            Assert.Equal("Bidding", new DBKey { Type = DBType.Bidding }.GetName());
            Assert.Equal(key, new DBKey { Type = DBType.Bidding, Key = "7", Tag = "b" });
            Assert.NotEqual(key, new DBKey { Type = DBType.Bidding, Key = "8" });

            DBKey copy = key.Copy();
            copy.Key = "9";
            Assert.Equal("7", key.Key);
            Assert.Equal("a", copy.Tag);
        }
    }
}
