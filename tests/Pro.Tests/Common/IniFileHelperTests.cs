using System.IO;
using Pro.Common.FileHelper;
using Xunit;

namespace Pro.Tests.Common
{
    public class IniFileHelperTests
    {
        [Fact]
        public void WrittenValuesReadBackPerSection()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "app.ini");
            var ini = new IniFileHelper(path);

            ini.WriteString("Config", "UserTemp", "abc");
            ini.WriteString("Other", "UserTemp", "x");
            ini.WriteString("Config", "UserTemp", "def");
            ini.WriteString("Config", "FrozenCount1", "7");

            var again = new IniFileHelper(path);
            Assert.Equal("def", again.ReadString("Config", "UserTemp", string.Empty));
            Assert.Equal("x", again.ReadString("Other", "UserTemp", string.Empty));
            Assert.Equal(7, again.ReadInteger("Config", "FrozenCount1", 5));
            Assert.Equal(5, again.ReadInteger("Config", "Missing", 5));
            Directory.Delete(Path.GetDirectoryName(path), true);
        }
    }
}
