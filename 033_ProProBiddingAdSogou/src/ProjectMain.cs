using System.Collections.Generic;
using Pro.Bidding.Model.Common;
using Pro.BidSogou.Bll.Download;
using Pro.BidSogou.Common;
using Pro.BidSogou.Enum.Download;
using Pro.BidSogou.Model.Config;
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

        static ProjectMain()
        {
            RoutedManager.AddRoute(NavigationType.VersionManager, AccountDownload);
        }

        /// <summary>
        /// 账户下载 of the keyword-bidding page (VersionManager / AccountAdd with the account's setting): the account's
        /// plans, groups, keywords and ideas downloaded from the platform into its Sogou bid database (016
        /// BAllAccountDown), which the page reads. Complete when all was saved; else fail, with the platform's reason.
        /// </summary>
        public static ResultRouted AccountDownload(Routed routed)
        {
            ISettingItem item = routed.Value as ISettingItem;
            long accountId;
            if (routed.Operation != OperationType.AccountAdd || item == null || !long.TryParse(item.AccountID, out accountId))
                return new ResultRouted { State = ResultRouted.EState.fail };
            // The Sogou bid layer signs in with the accounts it holds (AppGlobal.GetAuthHeader).
            MBidAccount account = AppGlobal.CurrentAccounts[accountId];
            if (account == null)
                AppGlobal.CurrentAccounts.Add(account = new MBidAccount { AccountId = accountId, AccountName = item.AccountName, LoginName = item.AccountName });
            account.Password = item.AccountPassword;
            BAllAccountDown down = new BAllAccountDown(new MBAcountAddOfJeson { AccountID = accountId, AccountName = item.AccountName, Password = item.AccountPassword });
            string reason = null;
            down.AsyncDownCallback += (header, e) =>
            {
                if (e.State != EnumState.Failure || reason != null) return;
                reason = header != null && header.failures != null && header.failures.Count > 0 ? header.failures[0].message : e.Data as string;
            };
            down.BeginDownLoadAccount(null, true);
            if (down.IsAllSucessed)
                return new ResultRouted { State = ResultRouted.EState.Complete };
            return new ResultRouted { State = ResultRouted.EState.fail, Value = string.IsNullOrEmpty(reason) ? "账户下载失败" : "账户下载失败：" + reason };
        }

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
