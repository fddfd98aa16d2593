using System.Collections.Generic;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;

namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// 搜狗竞价模块：用户的搜狗账户（Settings）；页面与模块共用的调价管理（BiddingManager）；页面见 ProjectMain.Pages.cs。
    /// </summary>
    public partial class ProjectMain : ProjectTemplate, InterfaceMain
    {
        /// <summary>
        /// The signed-in user's accounts the bidding works on (the pages keep it up to date from the shell's settings).
        /// </summary>
        public static List<ISettingItem> Settings = new List<ISettingItem>();

        /// <summary>
        /// 路由带来的账户 ID（关键词调价页打开时选中该账户）
        /// </summary>
        public static string accountID;

        /// <summary>
        /// Runs the due bid rounds of the Sogou keywords.
        /// </summary>
        public static BiddingSogouManager BiddingManager = new BiddingSogouManager();

        public ProjectMain()
        {
            AddPages();
            BiddingManager.Initialize();
        }

        /// <summary>
        /// The module's pages (ProjectMain.Pages.cs, built once the pages compile).
        /// </summary>
        partial void AddPages();

        public override PlatformType GetPlatformType()
        {
            return PlatformType.Sogou;
        }

        public ProjectType GetProjectType()
        {
            return ProjectType.ProSogou;
        }

        public string GetProjectName()
        {
            return "ProBiddingAdSogou";
        }

        public string GetProjectTitle()
        {
            return "搜狗竞价";
        }

        /// <summary>
        /// SogouBiddingDetailByID names the account (its id) that the keyword-bidding page selects
        /// when it is next shown; other requests fail.
        /// </summary>
        public ResultRouted ExecuteRouted(Routed routed)
        {
            if (routed.Operation != OperationType.SogouBiddingDetailByID || routed.Value == null)
                return new ResultRouted { State = ResultRouted.EState.fail };
            accountID = routed.Value.ToString();
            return new ResultRouted { State = ResultRouted.EState.OK };
        }
    }
}
