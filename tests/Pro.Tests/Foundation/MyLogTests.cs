using System;
using System.IO;
using System.Linq;
using Pro.Log;
using Xunit;

namespace Pro.Tests.Foundation
{
    public class MyLogTests
    {
        [Fact]
        public void AChannelWritesItsLinesToItsOwnFile()
        {
            string text = "found-log-" + Guid.NewGuid().ToString("N");
            MyLog.Windows.Print.Error(text);

            string file = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*", SearchOption.AllDirectories)
                .Where(f => f.Contains("Windows"))
                .FirstOrDefault(f => ReadShared(f).Contains(text));
            Assert.NotNull(file);
        }

        internal static string ReadShared(string path)
        {
            using (var s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var r = new StreamReader(s))
                return r.ReadToEnd();
        }
    }
}
