using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 关键词出价规则的命令：把一份规则备份恢复到选中的关键词上。
    /// </summary>
    public static class EditorRuleCommand
    {
        /// <summary>
        /// 备份 backupuuid 中这些关键词的规则写回各关键词（只改本地已有规则的关键词）。全部写入成功为 true。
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
                }
                BBidKeyword.BindingDataUpdate(dbKey);
                return ok;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("恢复规则备份失败", ex);
                return false;
            }
        }
    }

    /// <summary>
    /// 导入出价规则的命令；规则备份窗口持有一个，还没有用到它的操作。
    /// </summary>
    public class EditorImportRuleCommand
    {
    }
}
