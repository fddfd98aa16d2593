using System.IO;
using Pro.Common;
using Xunit;

namespace Pro.Tests.Common
{
    public class MyCompressionTests
    {
        [Fact]
        public void BackupZipOpensOnlyWithItsPassword()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var csv = Path.Combine(folder, "rules.csv");
            File.WriteAllText(csv, "id,price\n1,0.5");
            var zip = Path.Combine(folder, "backup.zip");

            MyCompression.MakeZipFile(new[] { csv }, zip, 6, "uuid-1", "uuid-1");

            Assert.False(MyCompression.UnMakeZipFile(zip, Path.Combine(folder, "wrong"), "other"));
            Assert.True(MyCompression.UnMakeZipFile(zip, Path.Combine(folder, "out"), "uuid-1"));
            Assert.Equal("id,price\n1,0.5", File.ReadAllText(Path.Combine(folder, "out", "rules.csv")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CompressedTextReadsBack()
        {
            var data = MyCompression.CompressToByteUtf8("<html>出价</html>");

            Assert.Equal("<html>出价</html>", MyCompression.UnMakeGZipToStringUTF8(data));
        }
    }
}
