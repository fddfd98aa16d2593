using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Pro.Bidding;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.Bidding.BidEnum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// 提单中心的规则显示：关键词设了哪些提单中心任务、暂停的原因、规则编辑器中地域价格的显示。
    /// </summary>
    public static class CenterRuleEditHelper
    {
        /// <summary>规则编辑器要显示或隐藏某一类价格时通知编辑器。</summary>
        public static event Action<EDisplayType, bool> RegionPriceDisplayChanged;

        /// <summary>
        /// 选中的关键词各自设了的提单中心任务（types 中的）。客户端没有保存提单中心任务的地方，所以每个关键词都没有任务。
        /// </summary>
        public static Dictionary<long, List<EDisplayType>> GetKeywordDisplayTypes(EDisplayType[] types)
        {
            return BBidKeyword.SelectIndexDic.Keys.ToDictionary(id => id, id => new List<EDisplayType>());
        }

        /// <summary>打开提单中心的规则编辑器（打开竞价规则的编辑）。</summary>
        public static void OpenRuleEditor(EDisplayType type, bool show)
        {
            OperatorLog.SetDisplayLog("请在竞价规则中设置：" + type);
        }

        /// <summary>记下关键词暂停出价的原因。</summary>
        public static void SetPauseReason(List<long> keywordIds, EBiddingPause reason)
        {
            DBKey key = BidKeywordSet.CurrentDbKey;
            if (key == null || string.IsNullOrEmpty(key.Key) || keywordIds == null || keywordIds.Count == 0) return;
            BBidKeywordRulesBase.Update(key, new MBidKeywordRules { BiddingPause = reason },
                new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() } });
        }

        public static void RegionPriceShowDisplay(EDisplayType type, bool show)
        {
            RegionPriceDisplayChanged?.Invoke(type, show);
        }
    }

    /// <summary>
    /// 比较两次载入列表的条件是否相同（相同时不必重新载入）。
    /// </summary>
    public static class DataGridDisplayHelper
    {
        public static bool CompareDBKey(DBKey a, DBKey b)
        {
            if (a == null || b == null) return a == b;
            return a.Type == b.Type && a.Key == b.Key;
        }

        public static bool CompareSqlGroup(SqlGroup a, SqlGroup b)
        {
            if (a == null || b == null) return a == b;
            return (a.ColumnName ?? new string[0]).SequenceEqual(b.ColumnName ?? new string[0]);
        }

        public static bool CompareSqlSort(List<SqlSort> a, List<SqlSort> b)
        {
            if (a == null || b == null) return (a == null || a.Count == 0) && (b == null || b.Count == 0);
            return a.Count == b.Count && a.Zip(b, (x, y) => x.ColumnName == y.ColumnName && x.Order == y.Order).All(same => same);
        }

        public static bool CompareSqlWhere(List<SqlWhere> a, List<SqlWhere> b)
        {
            if (a == null || b == null) return (a == null || a.Count == 0) && (b == null || b.Count == 0);
            if (a.Count != b.Count) return false;
            for (int i = 0; i < a.Count; i++)
            {
                SqlWhere x = a[i], y = b[i];
                if (x.ColumnName != y.ColumnName || x.Search != y.Search || x.Connection != y.Connection) return false;
                if (!Equals(x.Value, y.Value) && Convert.ToString(x.Value) != Convert.ToString(y.Value)) return false;
                if (!CompareSqlWhere(x.Wheres, y.Wheres)) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 竞价账户是否可用：要在已添加的账户中。
    /// </summary>
    public static class BidGetAccountInf
    {
        public static bool ValidAccount(long accountId)
        {
            MBidAccount account = AppGlobal.CurrentAccounts[accountId];
            if (account != null) return true;
            MessageDialog.Show("当前竞价账户不可用，请重新添加账户", "提示");
            return false;
        }
    }

    /// <summary>
    /// 清理本地数据：删除账户的本地数据库、删除过期的临时文件。
    /// </summary>
    public static class BidDeleteDataOper
    {
        /// <summary>临时文件保留的天数。</summary>
        public static int TempKeepDays = 7;

        /// <summary>在后台删除账户的本地数据（竞价数据与任务）。</summary>
        public static void AsyDeleteAccount(long accountId)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    ManagerConnection.DeletaDataBase(BTask.AccountKey(accountId));
                }
                catch (Exception ex)
                {
                    BidShenmaClientLog.Client.Print.Error("删除账户数据出错：" + accountId, ex);
                }
            });
        }

        /// <summary>在后台删除临时目录中超过 TempKeepDays 天的文件。</summary>
        public static void AsyDeleteCache()
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    string dir = Pro.Bidding.ManagerFile.CurrentUserTempPath;
                    if (!Directory.Exists(dir)) return;
                    foreach (string file in Directory.GetFiles(dir))
                    {
                        if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-TempKeepDays)) File.Delete(file);
                    }
                }
                catch (Exception ex)
                {
                    BidShenmaClientLog.Client.Print.Error("清理临时文件出错", ex);
                }
            });
        }
    }
}
