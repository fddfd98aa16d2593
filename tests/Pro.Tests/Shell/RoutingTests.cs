using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Pro.Common;
using Pro.DeskTopVip;
using Pro.ProIdeaSearch.Model;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Xunit;
using BaiduBiddingModule = Pro.ProBiddingAd.Baidu.ProjectMain;
using IdeaSearch = Pro.ProIdeaSearch.ProjectMain;
using PreventMaliciousClick = Pro.ProPreventMaliciousClick.ProjectMain;
using SogouBiddingModule = Pro.ProBiddingAd.Sogou.ProjectMain;

namespace Pro.Tests.Shell
{
    /// <summary>
    /// Routed requests through the shell (ProjectHost) to the modules' own ExecuteRouted. The modules are made without
    /// their constructors, which build their WPF pages (Linux has no WPF), and hold the accounts given.
    /// </summary>
    public class RoutingTests
    {
        private readonly ProjectHost host = new ProjectHost();
        private InterfaceMain shown;

        public RoutingTests()
        {
            BaiduBiddingModule.accountID = SogouBiddingModule.accountID = PreventMaliciousClick.accountID = null;
            host.Show = project => shown = project;
            host.Projects.Add(Module<ProjectMainAccount>());
            host.Projects.Add(Module<BaiduBiddingModule>());
            host.Projects.Add(Module<SogouBiddingModule>());
            host.Projects.Add(Module<IdeaSearch>(
                new ISettingItem { AccountID = "7", AccountName = "sogou-shop", Platform = PlatformType.Sogou },
                new ISettingItem { AccountID = "8", AccountName = "baidu-shop", AccountPassword = "pw", AccessToken = "tk", Platform = PlatformType.Baidu }));
            host.Projects.Add(Module<PreventMaliciousClick>());
        }

        private static T Module<T>(params ISettingItem[] accounts) where T : ProjectTemplate
        {
            T module = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            typeof(ProjectTemplate).GetField("settings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(module, accounts.ToList());
            return module;
        }

        private ResultRouted Send(NavigationType navigation, OperationType operation, object value)
        {
            return host.RoutedRequest(new Routed { Navigation = navigation, Operation = operation, Value = value });
        }

        [Fact]
        public void GoToBiddingShowsThatPlatformsModuleWithTheAccountAndNoOtherTakesIt()
        {
            Assert.Equal(ResultRouted.EState.Success, Send(NavigationType.DeskTopVip, OperationType.BaiduBiddingByID, "1001").State);
            Assert.IsType<BaiduBiddingModule>(shown);
            Assert.Equal("1001", BaiduBiddingModule.accountID);
            Assert.Null(SogouBiddingModule.accountID);

            Assert.Equal(ResultRouted.EState.Success, Send(NavigationType.DeskTopVip, OperationType.SogouBiddingDetailByID, "2002").State);
            Assert.IsType<SogouBiddingModule>(shown);
            Assert.Equal("2002", SogouBiddingModule.accountID);
            Assert.Equal("1001", BaiduBiddingModule.accountID);
            Assert.Null(PreventMaliciousClick.accountID);
        }

        [Fact]
        public void TheIdeaSearchGetsTheBaiduAccountItAsksFor()
        {
            ResultRouted answer = Send(NavigationType.ProIdeaSearch, OperationType.LoadBaiduRouted, 1);

            AInfo account = MyJson.Deserialize<AInfo>(answer.Value.ToString());
            Assert.Equal(new[] { "baidu-shop", "pw", "tk" }, new[] { account.a, account.p, account.t });
            Assert.Null(shown);
        }

        [Fact]
        public void AJumpToAccountManagementShowsTheAccountManagerAndAnAbsentModuleFails()
        {
            Assert.Equal(ResultRouted.EState.Success, Send(NavigationType.GoTo, OperationType.InitPage, "账户管理").State);
            Assert.IsType<ProjectMainAccount>(shown);
            shown = null;

            Assert.Equal(ResultRouted.EState.fail, Send(NavigationType.DeskTopVip, OperationType.BaiduStationByID, "1001").State);
            Assert.Null(shown);
            Assert.Null(BaiduBiddingModule.accountID);
        }

        [Fact]
        public void ARegisteredRouteTakesTheRequestsOfItsNavigation()
        {
            RoutedManager.AddRoute(NavigationType.Shenma, r => new ResultRouted { State = ResultRouted.EState.OK, Value = r.Value });

            Assert.Equal("x", Send(NavigationType.Shenma, OperationType.Tab, "x").Value);
        }
    }
}
