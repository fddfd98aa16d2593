using Pro.Error;
using Xunit;

namespace Pro.Tests.Foundation
{
    public class ModelTests
    {
        [Fact]
        public void OnlyACodeAboveZeroIsAnError()
        {
            Assert.False(ResManager.GetValidationResult().IsError);
            ValidResult result = ResManager.GetValidationResult(8904);
            Assert.True(result.IsError);
            Assert.Equal(8904, result.ErrorCode);
        }
    }
}
