using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidTask;
using Pro.BidQH360.Model.BidTask.ColumnName;

namespace Pro.BidQH360.DBFactory.UpdateDB.BidQH360
{
    /// <summary>
    /// Schema version 1.0.817.2169 of an account's 360 bid database: its tables, each column typed
    /// after the model property its data-access class reads it into.
    /// </summary>
    internal static class BidQH360Update20170817
    {
        /// <summary>
        /// CREATE TABLE IF NOT EXISTS for one table: the enum's members that the model has as
        /// properties become its columns.
        /// </summary>
        internal static string Table<TModel, TColumn>(string table, string primaryKey, params TColumn[] keys) where TColumn : struct, System.Enum
        {
            List<string> columns = new List<string>();
            foreach (TColumn column in (TColumn[])System.Enum.GetValues(typeof(TColumn)))
            {
                System.Reflection.PropertyInfo property = typeof(TModel).GetProperty(column.ToString());
                if (property == null) continue;
                Type type = property.PropertyType;
                if (type.IsEnum) type = System.Enum.GetUnderlyingType(type);
                string sqlType = type == typeof(long) ? "INTEGER" : type == typeof(int) ? "INT" : type == typeof(double) ? "DOUBLE"
                               : type == typeof(DateTime) ? "DATETIME" : type == typeof(bool) ? "BOOLEAN" : "TEXT";
                columns.Add("`" + column + "` " + sqlType + (column.ToString() == primaryKey ? " PRIMARY KEY" : string.Empty));
            }
            if (keys.Length > 0) columns.Add("PRIMARY KEY (" + string.Join(",", keys.Select(k => "`" + k + "`")) + ")");
            return "CREATE TABLE IF NOT EXISTS `" + table + "` (" + string.Join(", ", columns) + ")";
        }

        internal static List<string> GetUpdateList(DBKey key, string version)
        {
            return new List<string>
            {
                Table<MAccount, EAccount>("Account", null, EAccount.AccountID),
                Table<MPlan, EPlan>("Plan", null, EPlan.PlanId),
                Table<MGroup, EGroup>("Group", null, EGroup.GroupID),
                Table<MIdea, EIdea>("Idea", null, EIdea.IdeaID),
                Table<MBidKeyword, EBidKeyword>("BidKeyword", null, EBidKeyword.KeywordID),
                Table<MBidKeywordRules, EBidKeywordRules>(MBidKeywordRulesBase.TableName, null, EBidKeywordRules.KeyWordID),
                Table<MBidTimeIntervalRules, EBidTimeIntervalRules>(MBidTimeIntervalRulesBase.TableName, nameof(EBidTimeIntervalRules.IntervalID)),
                Table<MBidFolder, EBidFolder>("BidFolder", null, EBidFolder.Folderuuid),
                Table<MBidFolderKeyword, EBidFolderKeyword>("BidFolderKeyword", null, EBidFolderKeyword.Folderuuid, EBidFolderKeyword.KeywordID),
                Table<MTask, ETask>(MTaskBase.TableName, null, ETask.Taskuuid),
                Table<MTabsBase, ETabs>("Tabs", null, ETabs.TabID),
                Table<MTabRelation, ETabRelation>("TabRelation", null, ETabRelation.TabRelationID, ETabRelation.TabID),
                Table<MNotBidKeywordPrice, ENotBidKeywordPrice>("KeyWordPrice", null, ENotBidKeywordPrice.KeyWordID, ENotBidKeywordPrice.Device),
                Table<MKPriceBackup, EKPriceBackup>("KPriceBackup", null, EKPriceBackup.Backupuuid),
                Table<MKPriceBackupDetail, EKPriceBackupDetail>("KPriceBackupDetail", null, EKPriceBackupDetail.Backupuuid, EKPriceBackupDetail.KeywordID),
                Table<MKRulesBackup, EKRulesBackup>("DKRulesBackup", null, EKRulesBackup.Backupuuid),
                Table<MKRulesBackupDetail, EKRulesBackupDetail>("BidKeywordRulesBakDetail", null, EKRulesBackupDetail.Backupuuid, EKRulesBackupDetail.KeywordID),
                Table<MKTabBackup, EKTabBackup>("MKTabBackup", null, EKTabBackup.Backupuuid),
                Table<MKTabBackupDetailBase, EKTabBackupDetail>("TabBackupDetail", null),
                Table<MKTabRelationBackupDetail, EKTabRelationBackupDetail>("TabRelationBackupDetail", null),
                Table<MKTabRuleBackupDetail, EKTabRuleBackupDetail>(MKTabRuleBackupDetailBase.GetTableName(), null, EKTabRuleBackupDetail.Backupuuid, EKTabRuleBackupDetail.KeywordID),
                Table<MKeywordDayReportDownloadedDate, EKeywordDayReportDownloadedDate>("t_keyword_day_report_downloaded_date", null, EKeywordDayReportDownloadedDate.ReportDate),
            };
        }
    }
}
