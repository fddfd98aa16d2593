using Pro.ProBiddingAd.Baidu.CenterGrid;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;

namespace Pro.ProBiddingAd.Baidu
{
    /// <summary>
    /// 百度调价模块：关键词调价（账户列表与调价面板）和调价设置两页
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        /// <summary>
        /// 路由带来的账户 ID（关键词调价页打开时选中该账户）
        /// </summary>
        public static string accountID;

        private readonly BiddingControl biddingControl = new BiddingControl();
        private readonly BiddingSystemSet biddingSystemSet = new BiddingSystemSet();

        public ProjectMain()
        {
            setButton("But_Project", "关键词调价", true, biddingControl, null);
            setButton("But_Setting", "调价设置", false, biddingSystemSet, null);
        }

        public override PlatformType GetPlatformType()
        {
            return PlatformType.Baidu;
        }

        public ProjectType GetProjectType()
        {
            return ProjectType.ProBiddingAdBaidu;
        }

        public string GetProjectName()
        {
            return "ProBiddingAD_Baidu";
        }

        public string GetProjectTitle()
        {
            return "百度调价";
        }

        /// <summary>
        /// BaiduBiddingByID names the account (its id) that the keyword-bidding page selects when
        /// it is next shown; other requests fail.
        /// </summary>
        public ResultRouted ExecuteRouted(Routed routed)
        {
            if (routed.Operation != OperationType.BaiduBiddingByID || routed.Value == null)
                return new ResultRouted { State = ResultRouted.EState.fail };
            accountID = routed.Value.ToString();
            return new ResultRouted { State = ResultRouted.EState.OK };
        }
    }
}
