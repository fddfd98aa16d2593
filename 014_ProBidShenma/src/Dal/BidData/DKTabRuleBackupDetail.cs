/*
 * Reads tag-rule backup rows and builds a filtered, grouped, sorted and limited select over the
 * rule backup table. GetDetailBackup runs its query at once on the caller's connection and returns
 * models enriched with the plan and group names of each rule's keyword. GetSelectBidKeyCommand
 * only returns a command for the caller to execute.
 */
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 标签规则表
    /// </summary>
    public class DKTabRuleBackupDetail : DKTabRuleBackupDetailBase
    {
        /// <summary>
        /// 查询的SQL语句
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        internal List<MKTabRuleBackupDetail> GetDetailBackup(DbConnection connection, List<SqlWhere> wheres)
        {
            // GetDataReader fills this list through the callback below; it stays empty when no row
            // matches.
            List<MKTabRuleBackupDetail> list = new List<MKTabRuleBackupDetail>();

            MySqlString strSql = new MySqlString();
            strSql.Append("select a.Backupuuid,a.KeywordID,a.Keyword,a.Tabs, b.PlanName,b.GroupName");
            strSql.Append($" from {TabRuleBackupDetail.Table} a ");
            // This is an inner join, so backup rows whose KeywordID has no match in the keyword
            // table are left out of the result; SQLite accepts == as equality.
            strSql.Append($" join {TbKeyword.TableName} b on a.KeywordID == b.KeywordID ");

            List<System.Data.SQLite.SQLiteParameter> parameters = new List<System.Data.SQLite.SQLiteParameter>();
            // No uuid parameter is added here, so every filter, including which backup to read,
            // must come from wheres.
            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);

            GetDataReader(connection, new ICommand
            {
                Connection = connection,  //已经从上层获取了连接，此处必须使用同一个连接对象，否则，会出现数据被部分锁定，无法写入
                SqlText = strSql.ToString(),
                Parameters = parameters.ToArray()
            },
            reader =>
            {
                while (reader.Read())
                {
                    MKTabRuleBackupDetail model = new MKTabRuleBackupDetail();
                    object ojb_Backupuuid = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid)];
                    if (ojb_Backupuuid != DBNull.Value)
                    {
                        model.SetBackupuuid((string)ojb_Backupuuid);
                    }
                    object ojb_KeywordID = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID)];
                    if (ojb_KeywordID != DBNull.Value)
                    {
                        // KeywordID and Tabs are unboxed as 64-bit integers, so the reader must
                        // return long for those columns or the cast throws.
                        model.SetKeywordID((long)ojb_KeywordID);
                    }
                    object ojb_Keyword = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword)];
                    if (ojb_Keyword != DBNull.Value)
                    {
                        model.SetKeyword((string)ojb_Keyword);
                    }
                    object ojb_Tabs = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs)];
                    if (ojb_Tabs != DBNull.Value)
                    {
                        model.SetTabs((Int64)ojb_Tabs);
                    }
                    // PlanName and GroupName come from the joined keyword table and are read by
                    // literal name, since they are not rule backup columns.
                    object ojb_PlanName = reader["PlanName"];
                    if (ojb_PlanName != DBNull.Value)
                    {
                        model.SetPlanName((string)ojb_PlanName);
                    }
                    object ojb_GroupName = reader["GroupName"];
                    if (ojb_GroupName != DBNull.Value)
                    {
                        model.SetGroupName((string)ojb_GroupName);
                    }
                    list.Add(model);
                }
            });
            return list;
        }

        /// <summary>
        /// 查询的SQL语句
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public ICommand GetSelectBidKeyCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit)
        {
            MySqlString strSql = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> parameters = new List<System.Data.SQLite.SQLiteParameter>();
            strSql.Append($"select {TabRuleBackupDetail.Backupuuid},{TabRuleBackupDetail.KeywordID},{TabRuleBackupDetail.Keyword},{TabRuleBackupDetail.Tabs}");
            strSql.Append($" from {TabRuleBackupDetail.Table} ");

            // Clauses are appended in the order SQL requires (where, group, sort, limit);
            // reordering these calls would produce invalid SQL.
            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);

            strSql.Append(MySQLTools.GroupToString(group));

            strSql.Append(MySQLTools.SortToString(sorts));

            strSql.Append(MySQLTools.LimitToString(limit));

            // The command is only built here; the caller runs it.
            ICommand command = new ICommand
            {
                Connection = connection,
                SqlText = strSql.ToString(),
                Parameters = parameters.ToArray()
            };
            return command;
        }
    }
}
