using Pro.RoutedProtocol;
using Xunit;

namespace Pro.Tests.Foundation
{
    public class RoutedManagerTests
    {
        [Fact]
        public void ARequestGoesToTheHandlerOfItsTargetElseFails()
        {
            RoutedManager.Register();
            RoutedManager.AddRoute(NavigationType.Shenma, r => new ResultRouted { State = ResultRouted.EState.OK, Value = r.Value });

            ResultRouted result = RoutedManager.Send(new Routed { Navigation = NavigationType.Shenma, Operation = OperationType.Tab, Value = "x" });
            Assert.Equal(ResultRouted.EState.Success, result.State);
            Assert.Equal("x", result.Value);
            Assert.Equal(ResultRouted.EState.fail, RoutedManager.Send(new Routed { Navigation = NavigationType.GoTo }).State);
        }
    }
}
