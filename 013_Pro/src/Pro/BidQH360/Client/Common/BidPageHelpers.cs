using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.BidEnum;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>客户端的路径。</summary>
    public static class BidQH360Ci
    {
        public static class AppPath
        {
            /// <summary>日志所在的目录（程序目录下的 Log，MyLogParent 写到这里）。</summary>
            public static string LogPath => System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
        }
    }

    /// <summary>账户数据库升级失败时（界面线程）的提示。</summary>
    public static class DataBaseUpdateFailure
    {
        public static class Prompt
        {
            /// <summary>提示账户数据异常（神马客户端在同一处的提示）。</summary>
            public static void ShowAccountDataError()
            {
                Pro.BidQH360.Client.ExControls.Windows.MessageDialog.Show("该账户数据异常，请于右上角“问题反馈”联系技术人员紧急处理!", "提示");
            }
        }
    }

    /// <summary>页面上的提示文字。</summary>
    public static class PromptMessage
    {
        /// <summary>账户数据保存在本机的说明。</summary>
        public const string StoreYmlContext = "账户数据保存在本机，换电脑使用时请先备份文件夹与规则。";

        /// <summary>免费版的说明。</summary>
        public const string FreeVersionStoreContext = "免费版不提供云端备份。";
    }

    /// <summary>
    /// 关键词出价规则编辑的辅助：选中关键词设了的提单中心任务、规则编辑提示、出价暂停状态。
    /// </summary>
    public static class CenterRuleEditHelper
    {
        /// <summary>规则编辑器要显示或隐藏某一类设置的提示时通知编辑器。</summary>
        public static event Action<EDisplayType, bool> RuleEditTipChanged;

        /// <summary>
        /// 选中的关键词各自设了的提单中心任务（types 中的）。客户端没有保存提单中心任务的地方，所以每个关键词都没有任务。
        /// </summary>
        public static Dictionary<long, List<EDisplayType>> GetSelectedDisplayTypes(EDisplayType[] types)
        {
            return BBidKeyword.SelectIndexDic.Keys.ToDictionary(id => id, id => new List<EDisplayType>());
        }

        /// <summary>显示或隐藏规则编辑器上某一类设置的提示。</summary>
        public static void ShowRuleEditTip(EDisplayType type, bool show)
        {
            RuleEditTipChanged?.Invoke(type, show);
        }

        /// <summary>最高价、最低价等基础设置的提示（编辑器中）。</summary>
        public static void BidBaseTipsWindow(EDisplayType type, bool show)
        {
            RuleEditTipChanged?.Invoke(type, show);
        }

        /// <summary>把关键词的出价暂停状态写到它们的竞价规则中。</summary>
        public static void SetPauseState(List<long> keywordIds, EBiddingPause state)
        {
            DBKey key = BidKeywordSet.DbKey;
            if (key == null || string.IsNullOrEmpty(key.Key) || keywordIds == null || keywordIds.Count == 0) return;
            BBidKeywordRulesBase.Update(key, new MBidKeywordRules { BiddingPause = state },
                new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() } });
        }
    }

    /// <summary>
    /// 列表行的出价显示：出完价（有完成时间）与出价状态是否已显示到行上。
    /// </summary>
    public static class PriceShowAction
    {
        /// <summary>行已出完价（有完成时间，状态不是进行中）：刷新它的显示并返回 true。</summary>
        public static bool UpdateAndShowComplete(MBidKeywordView view)
        {
            if (view == null || view.FinishDate == DateTime.MinValue || view.Status == ECompleteStatus.Running) return false;
            view.IsNotPCShowing = view.PCMadpostionCur == null;
            view.IsNotMBShowing = view.MBMadpostionCur == null;
            return true;
        }

        /// <summary>行的出价状态已定（不在出价中）时返回 true。</summary>
        public static bool UpdateBiddingStatus(MBidKeywordView view)
        {
            return view != null && view.BiddingPause != EBiddingPause.Normal;
        }
    }

    /// <summary>
    /// 列表行刷新时报告各关键词是出完价、出价状态已定，还是仍要再刷新。客户端里没有读这份记录的地方，所以不保存。
    /// </summary>
    public static class BidPriceSkipHistory
    {
        public static void CompleteStatus(long keywordId) { }

        public static void BiddingStatus(long keywordId) { }

        public static void Update(long keywordId) { }
    }
}

namespace Pro.BidQH360
{
    /// <summary>360 客户端显示价格与金额的格式。</summary>
    public static class QH360Constant
    {
        /// <summary>出价与系数：两位小数。</summary>
        public const string PriceFormat = "0.00";

        /// <summary>金额：两位小数，千分位。</summary>
        public const string CurrencyFormat = "#,##0.00";
    }

    /// <summary>平台状态值（文字）到 360 状态的转换。</summary>
    public static class CustomConvert
    {
        /// <summary>推广状态：数字文字按 360 的在线状态读出（读不出的为无效）。</summary>
        public static Pro.BidQH360.Enum.QH360Enum.OnlineStatus ToOnLineStatus(Pro.BidQH360.AccountManager.Enum.BaseEnum.ItemType type, string status)
        {
            long value;
            return long.TryParse(status, out value) ? (Pro.BidQH360.Enum.QH360Enum.OnlineStatus)value : Pro.BidQH360.Enum.QH360Enum.OnlineStatus.Fail;
        }

        /// <summary>移动推广状态（与推广状态同一组值）。</summary>
        public static Pro.BidQH360.Enum.QH360Enum.OnlineStatus ToMobileOnlineStatus(Pro.BidQH360.AccountManager.Enum.BaseEnum.ItemType type, string status)
        {
            return ToOnLineStatus(type, status);
        }
    }
}
