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
        /// The pages read the shell's accounts (Settings) when they are shown, so nothing is
        /// reloaded here.
        /// </summary>
        public ResultRouted ExecuteRouted(Routed routed)
        {
            return new ResultRouted { State = ResultRouted.EState.OK };
        }
    }
}
