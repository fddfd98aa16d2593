using System;
using System.Collections.Generic;
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 关键词出价规则的命令：把一份规则备份恢复到选中的关键词上。
    /// </summary>
    public static class EditorRuleCommand
    {
        /// <summary>
        /// 备份 backupuuid 中这些关键词的规则写回各关键词（只改本地已有规则的关键词）；
        /// 分时出价的关键词同时换上备份里的时段。全部写入成功为 true。
        /// </summary>
        public static bool SetBackupRules(DBKey dbKey, string backupuuid, List<long> keywordIds)
        {
            try
            {
                if (dbKey == null || string.IsNullOrEmpty(backupuuid) || keywordIds == null || keywordIds.Count == 0) return false;
                List<MKRulesBackupDetail> details = BKRulesBackupDetail.GetDetaillList(dbKey, backupuuid, keywordIds);
                if (details == null || details.Count == 0) return false;
                bool ok = true;
                foreach (MKRulesBackupDetail detail in details)
                {
                    MBidKeywordRules rule = BBidKeywordRules.ConvertToRules(detail);
                    List<SqlWhere> where = new List<SqlWhere>
                    {
                        new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = detail.KeywordID }
                    };
                    ok &= BBidKeywordRules.UpdateRule(dbKey, rule, where);
                    if (rule.Ways == BidEnum.EBiddingWays.TimeInterval && rule.TimeIntervalRules != null)
                        ok &= BBidTimeIntervalRules.UpdateBidTimeIntervalRules(dbKey, new List<long> { detail.KeywordID }, rule.TimeIntervalRules);
                }
                BBidKeyword.BindingDataUpdate(dbKey);
                return ok;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("恢复规则备份失败", ex);
                return false;
            }
        }
    }

    /// <summary>
    /// 导入出价规则的命令；备份列表窗口各持有一个，还没有用到它的操作。
    /// </summary>
    public class EditorImportRuleCommand
    {
    }

    /// <summary>
    /// 规则备份用到的表名。
    /// </summary>
    public static class DhcConstDataEditorRuleBackup
    {
        /// <summary>规则备份（主表）的表名。</summary>
        public const string DATABASE_TABLE_RULESBACKUP = "KRulesBackup";
    }
}
