using System;
using Pro.Common;
using Xunit;

namespace Pro.Tests.Common
{
    public class MyConvertTests
    {
        [Fact]
        public void ReadableValuesConvertAndOthersGiveTheDefault()
        {
            Assert.Equal(12345678901L, MyConvert.ToLong(" 12345678901 "));
            Assert.Equal(12L, MyConvert.ToLong("12.0"));
            Assert.Equal(7, MyConvert.ToInt(DBNull.Value, 7));
            Assert.Equal(0, MyConvert.ToInt("abc"));
            Assert.Equal(0.5, MyConvert.ToDouble("0.5"));
        }

        [Fact]
        public void FlagsReadFromTextOrNumbers()
        {
            Assert.True(MyConvert.ToBool("True"));
            Assert.True(MyConvert.ToBool(1));
            Assert.False(MyConvert.ToBool("0"));
        }
    }
}
