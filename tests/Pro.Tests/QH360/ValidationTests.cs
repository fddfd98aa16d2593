using Pro.BidQH360.Platform;
using Xunit;

namespace Pro.Tests.QH360
{
    public class ValidationTests
    {
        [Fact]
        public void AFullAddressGivesItsDomain()
        {
            Assert.Equal("www.abc.com", Validation.GetHostUrl("http://www.abc.com/news/index.html", true));
            Assert.Equal("abc.com", Validation.GetHostUrl("https://www.abc.com/news/index.html", false));
        }
    }
}
