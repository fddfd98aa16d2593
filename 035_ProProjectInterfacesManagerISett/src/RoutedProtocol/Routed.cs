using System.Collections.Generic;

namespace Pro.RoutedProtocol
{
    /// <summary>
    /// A request of one project to another through the shell: where it goes (Navigation), what
    /// is asked (Operation) and its argument (Value).
    /// </summary>
    public class Routed
    {
        public NavigationType Navigation { get; set; }
        public OperationType Operation { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// The answer to a Routed request.
    /// </summary>
    public class ResultRouted
    {
        public enum EState
        {
            fail, Success,
            OK = Success, Successful = Success, Complete = Success
        }

        public EState State { get; set; }
        public object Value { get; set; }
    }

    public delegate ResultRouted Routed_Event(Routed routed);

    /// <summary>
    /// The ad platform an account or a project belongs to. Callers spell the platforms in several
    /// ways; the other spellings are the same values.
    /// </summary>
    public enum PlatformType
    {
        Pro, Baidu, Sogou, QH360, Shenma, GoogleADWords, alimama, SigleClient, ProShenma, ALL,
        BAIDU = Baidu, BaiDu = Baidu, baidu = Baidu, BaiduPC = Baidu, BaiduPPC = Baidu, BaiduSem = Baidu,
        SOGOU = Sogou, SogouWeb = Sogou, SougouSem = Sogou,
        Qihu = QH360, qihu = QH360, Haosou = QH360,
        WinShenma = Shenma, SMP = Shenma,
        YiZhan = Baidu,
        windows = Pro
    }

    /// <summary>
    /// The kind of a project (plug-in) of the shell.
    /// </summary>
    public enum ProjectType
    {
        Pro, GallaLor, ProBaidu, ProSogou, ProIdeaSearch, ShenmaBidding, ShenmaBiddingAdProject, ProBiddingAdBaidu, ProReportCenter,
        ProKeywordSearch, ProPreventMaliciousClick, BidShenma, BidQH360,
        神马 = ShenmaBidding
    }

    public enum NavigationType
    {
        DeskTop, DeskTopVip, Account, AccountManagement, AccountTreeView, AssignNavigation, GoTo, ProIdeaSearch, Shenma, VersionManager,
        账户管理 = AccountManagement
    }

    public enum OperationType
    {
        AccountAdd, AccountAdded, AccountRunDownload, AssignOperateTime, BaiduBiddingByID, BaiduStationByID, CallbackBaiduRouted,
        Change, InitComboboxReportPlan, InitPage, LoadBaiduRouted, LocationTree, QH360BiddingByID, QH360StationByID, Refresh,
        RefreshBonusAccount, ReloadAllSetting, SogouBiddingDetailByID, SogouStationDetailByID, Tab, UpdateAllSetting,
        账户管理_用户按钮_添加账户百度, 账户管理_用户按钮_添加账户搜狗, 账户管理_用户按钮_添加账户360
    }

    /// <summary>
    /// The shell's table of routes: which handler takes the requests for a navigation target.
    /// </summary>
    public static class RoutedManager
    {
        static Dictionary<NavigationType, Routed_Event> routes;

        /// <summary>
        /// Sets up an empty table; a second call keeps the routes already added.
        /// </summary>
        public static void Register()
        {
            if (routes == null)
                routes = new Dictionary<NavigationType, Routed_Event>();
        }

        public static void AddRoute(NavigationType navigation, Routed_Event handler)
        {
            Register();
            routes[navigation] = handler;
        }

        /// <summary>
        /// Hands the request to the handler of its target; with none it fails.
        /// </summary>
        public static ResultRouted Send(Routed routed)
        {
            Routed_Event handler;
            if (routed != null && routes != null && routes.TryGetValue(routed.Navigation, out handler) && handler != null)
                return handler(routed) ?? new ResultRouted { State = ResultRouted.EState.fail };
            return new ResultRouted { State = ResultRouted.EState.fail };
        }
    }
}
