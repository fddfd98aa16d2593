/*
 * Reads keyword rule backup rows from mskeywordruletabsbackup. Loadmodule runs a filtered SELECT *
 * at once and maps each row, including PlanName and GroupName, to an MKTabRuleBackupDetail.
 * GetSelectBidKeyCommand only builds an equivalent query with optional grouping, sorting and a
 * limit, and returns it for a caller to run.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidSqlite;
using Pro.BidQH360.Model.BidData;
using System.Data.Common;
using System.Data.SQLite;
using Pro.Bidding.SQLite;
using System.Windows;

namespace Pro.BidQH360.Dal.BidData
{
    public class DKTabRuleBackupDetail : DKTabRuleBackupDetailBase
    {
        /// <summary>
        /// Runs the query on the given connection and returns the mapped rows. The list is filled
        /// inside the reader callback, so it is complete only after GetDataReader returns.
        /// </summary>
        internal List<MKTabRuleBackupDetail> Loadmodule(DbConnection connection, List<SqlWhere> wherelist)
        {
            MySqlString sbSql = new MySqlString();
            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            sbSql.Append(@"SELECT * FROM  mskeywordruletabsbackup WHERE 1=1 ");
            MySQLTools.GetWhere(wherelist, ref sbSql, ref parameterList);

            List<MKTabRuleBackupDetail> list = new List<MKTabRuleBackupDetail>();
            GetDataReader(connection, new ICommand()
             {
                 Connection = connection,
                 SqlText = sbSql.ToString(),
                 Parameters = parameterList.ToArray()
             }, delegate(DbDataReader reader)
             {
                 while (reader.Read())
                 {
                     MKTabRuleBackupDetail model = new MKTabRuleBackupDetail();
                     object obj = null;
                     obj = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Backupuuid)];
                     if (obj != DBNull.Value) model.SetBackupuuid((string)obj);
                     obj = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.KeywordID)];
                     if (obj != DBNull.Value) model.SetKeywordID((long)obj);
                     obj = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Keyword)];
                     if (obj != DBNull.Value) model.SetKeyword((string)obj);
                     obj = reader[MKTabRuleBackupDetailBase.GetColumnString(ColumnName.EKTabRuleBackupDetail.Tabs)];
                     if (obj != DBNull.Value) model.SetTabs((long)obj);
                     // PlanName and GroupName are read by name from SELECT *, so the table must
                     // have these columns; DbDataReader throws when a named column is absent.
                     obj = reader["PlanName"];
                     if (obj != DBNull.Value) model.SetPlanName((string)obj);
                     obj = reader["GroupName"];
                     if (obj != DBNull.Value) model.SetGroupName((string)obj);
                     list.Add(model);
                 }
             });
            return list;
        }


        /// <summary>
        /// 获取查询选择关键词的相关命令列【内部调用，通用】
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public ICommand GetSelectBidKeyCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit = null)
        {
            MySqlString sbSql = new MySqlString();
            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();

            sbSql.Append(@"SELECT * FROM  mskeywordruletabsbackup WHERE 1=1 ");
            MySQLTools.GetWhere(wheres, ref sbSql, ref parameterList);

            // Group, sort and limit are appended after the conditions, in that order, which is the
            // order SQL expects for GROUP BY, ORDER BY and LIMIT. limit defaults to null when the
            // caller omits it.
            sbSql.Append(MySQLTools.GroupToString(group));
            sbSql.Append(MySQLTools.SortToString(sorts));
            sbSql.Append(MySQLTools.LimitToString(limit));
            ICommand cmd = new ICommand()
            {
                Connection = connection,
                SqlText = sbSql.ToString(),
                Parameters = parameterList.ToArray()
            };
            return cmd;
        }

    }
}
