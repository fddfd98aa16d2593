/*
 * Hosts the Shenma keyword-bidding module. The static constructor registers an account-download
 * route once. Each instance widens the thread pool, wires three navigation buttons to its own
 * views and initializes the shared bidding manager. The download handler signs in, runs a full
 * account download and turns the download callbacks into a complete or failed result.
 * ExecuteRouted lets the parent push setting updates into the keyword-bidding view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.ProBiddingAd.Shenma.CenterGrid;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformShenma.MyClass;
using Pro.RoutedProtocol;
using System.Windows.Media.Imaging;
using System.Threading;

namespace Pro.ProBiddingAd.Shenma
{
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        /// <summary>
        /// Static, so every instance and the static route handler share one manager; each
        /// constructor call runs Initialize on it again.
        /// </summary>
        public static BiddingShenmaManager BiddingManager = new BiddingShenmaManager();
        public static List<ISettingItem> Settings = new List<ISettingItem>();
        /// <summary>
        /// Per-instance views, each handed to one button in the constructor; biddingSettings also
        /// receives reloaded settings from ExecuteRouted.
        /// </summary>
        BiddingSettings biddingSettings = new BiddingSettings();
        BiddingAnalyzes biddingAnalyzes = new BiddingAnalyzes();
        BiddingSystemSet NewBiddingSetting = new BiddingSystemSet();
        BiddingControl biddingControl = new BiddingControl();

        /// <summary>
        /// Runs once, on the type's first use, so the Account route is registered a single time
        /// however many instances are built.
        /// </summary>
        static ProjectMain()
        {
            RoutedManager.AddRoute(NavigationType.Account, AccountDownload);
        }

        /// <summary>
        /// 账户下载 of the keyword-bidding page (Account / AccountRunDownload with the account's setting): the account
        /// signs in to the platform and is downloaded whole into its Shenma database (018 BAccountDown, as 044's
        /// download), which the page reads. Complete when the download finished; else fail, with the platform's reason.
        /// </summary>
        public static ResultRouted AccountDownload(Routed routed)
        {
            // Only the AccountRunDownload operation with an ISettingItem value is handled;
            // anything else fails with no message.
            ISettingItem item = routed.Value as ISettingItem;
            if (routed.Operation != OperationType.AccountRunDownload || item == null)
                return new ResultRouted { State = ResultRouted.EState.fail };
            // Signs in with LoginName, falling back to AccountName when LoginName is null or
            // empty.
            LogonResult logon = new LogonHelper().Logon(string.IsNullOrEmpty(item.LoginName) ? item.AccountName : item.LoginName, item.AccountPassword);
            if (logon.Status != LogonStatus.Success)
                return new ResultRouted { State = ResultRouted.EState.fail, Value = "账户下载失败：" + logon.ErrorMessage };
            BAccountDown down = new BAccountDown(item) { IsDownAll = true };
            string reason = null;
            bool finished = false;
            down.AsyncDownCallback += (header, e) =>
            {
                // Keeps only the first failure's reason; a failure whose header carries no
                // failures stores an empty string, which later yields the bare failure text.
                if (e.State == EnumState.Failed && reason == null)
                    reason = header != null && header.Res != null && header.Res.failures != null && header.Res.failures.Length > 0 ? header.Res.failures[0].message : string.Empty;
                // OR-assigned so finished stays true once a completed DataLoading event is seen,
                // whatever later events report.
                finished |= e.ProgressType == EnumProgressType.DataLoading && e.State == EnumState.Completed;
            };
            down.BeginDownLoadAccount(null, true, false);
            // finished is read right after BeginDownLoadAccount returns, so only callbacks raised
            // before that point decide the result.
            if (finished)
                return new ResultRouted { State = ResultRouted.EState.Complete };
            // A null or empty reason gives the bare failure text; otherwise the first platform
            // message is appended after the colon.
            return new ResultRouted { State = ResultRouted.EState.fail, Value = string.IsNullOrEmpty(reason) ? "账户下载失败" : "账户下载失败：" + reason };
        }

        public ProjectMain()
        {
            // Raises both pool minimums by 100, e.g. a minimum of 8 worker threads becomes 108.
            int minworkerthreads = 0;
            int minthreads = 0;
            ThreadPool.GetMinThreads(out minworkerthreads, out minthreads);
            ThreadPool.SetMinThreads(minworkerthreads + 100, minthreads + 100);
            // GetMaxThreads returns worker threads first, so maxthreads holds the worker limit
            // (raised by 250) and maxworkerthreads the completion-port limit (raised by 500).
            int maxthreads = 0;
            int maxworkerthreads = 0;
            ThreadPool.GetMaxThreads(out maxthreads, out maxworkerthreads);
            ThreadPool.SetMaxThreads(maxthreads + 250, maxworkerthreads + 500);

            // Only the keyword-bidding button passes true; the analysis and settings buttons pass
            // false.
            setButton("But_Project", "关键词调价", true, biddingSettings, new BitmapImage(new Uri("/Pro.Resources;component/BiddingResources/NewResources/png_bidding_default.png", UriKind.RelativeOrAbsolute)),
                new BitmapImage(new Uri("/Pro.Resources;component/BiddingResources/NewResources/png_bidding_focus.png", UriKind.RelativeOrAbsolute)));
            setButton("But_Analyze", "调价分析", false, biddingAnalyzes, new BitmapImage(new Uri("/Pro.Resources;component/BiddingResources/NewResources/png_bidding_analyze.png", UriKind.RelativeOrAbsolute)),
                new BitmapImage(new Uri("/Pro.Resources;component/BiddingResources/NewResources/png_bidding_analyze_focus.png", UriKind.RelativeOrAbsolute)));
            setButton("But_Setting", "调价设置", false, NewBiddingSetting, new BitmapImage(new Uri("/Pro.Resources;component/BiddingResources/NewResources/png_bidding_option.png", UriKind.RelativeOrAbsolute)),
                new BitmapImage(new Uri("/Pro.Resources;component/BiddingResources/NewResources/png_bidding_option_focus.png", UriKind.RelativeOrAbsolute)));
            BiddingManager.Initialize();
        }

        public string GetProjectName()
        {
            return "ProBiddingAD_Shenma";
        }

        public string GetProjectTitle()
        {
            return "神马调价";
        }

        #region -- 实例化 --
        public override PlatformType GetPlatformType()
        {
            return PlatformType.ProShenma;
        }
        public ProjectType GetProjectType()
        {
            return ProjectType.ShenmaBiddingAdProject;
        }
        #endregion

        #region -- 与父级交互 --
        public ResultRouted ExecuteRouted(Routed routed)
        {
            switch (routed.Operation)
            {
                // Both update and reload refresh the keyword-bidding view with the routed setting;
                // a value that is not an ISettingItem is ignored.
                case OperationType.UpdateAllSetting:
                case OperationType.ReloadAllSetting:
                    var onesetting = routed.Value as ISettingItem;
                    if (onesetting != null)
                    {
                        biddingSettings.ReLoadDataView(onesetting);
                    }
                    break;
            }
            // Every operation, handled or not, returns OK.
            return new ResultRouted { State = ResultRouted.EState.OK };
        }
        #endregion

    }
}
