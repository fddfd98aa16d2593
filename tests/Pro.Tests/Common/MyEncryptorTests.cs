using Pro.Common;
using Xunit;

namespace Pro.Tests.Common
{
    public class MyEncryptorTests
    {
        [Fact]
        public void LocalDataReadsBackAndIsHidden()
        {
            var stored = MyEncryptor.Local.MyEncryption("{\"UserName\":\"a\"}");

            Assert.DoesNotContain("UserName", stored);
            Assert.Equal("{\"UserName\":\"a\"}", MyEncryptor.Local.MyDecryption(stored));
        }

        [Fact]
        public void TimestampBoundTextNeedsTheSameTimestamp()
        {
            var sent = MyEncryptor.ServerApi.AdvKeyEncrypt("token", 1700000000000);

            Assert.Equal("token", MyEncryptor.ServerApi.AdvKeyDecryption(sent, 1700000000000));
            Assert.NotEqual("token", MyEncryptor.ServerApi.AdvKeyDecryption(sent, 1700000000001));
        }

        [Fact]
        public void PasswordHashIsLowerCaseHexMd5()
        {
            Assert.Equal("5f4dcc3b5aa765d61d8327deb882cf99", MyEncryptor.MD5Encrypt("password"));
        }
    }
}
