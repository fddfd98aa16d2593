using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidShenma.BidManager.Enum;
using Pro.Model.Enum;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Builds the SQL commands of the KPriceBackupDetail table (关键词出价备份明细) and reads its rows; running them is left to the caller.
    /// </summary>
    public class DKPriceBackupDetailBase : DBSqliteManager
    {
        public virtual ICommand GetInsertCommand(DbConnection connection, MKPriceBackupDetail model)
        {
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Backupuuid) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Backupuuid) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Backupuuid), model.Backupuuid));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.KeywordID) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.KeywordID) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.KeywordID), model.KeywordID));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountID) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountID) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountID), model.AccountID));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanID) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanID) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanID), model.PlanID));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupID) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupID) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupID), model.GroupID));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Keyword) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Keyword) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Keyword), model.Keyword));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PCPrice) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PCPrice) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PCPrice), model.PCPrice));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.MBPrice) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.MBPrice) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.MBPrice), model.MBPrice));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatioType) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatioType) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatioType), (int)model.PriceRatioType));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatio) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatio) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatio), model.PriceRatio));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountName) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountName) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountName), model.AccountName));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanName) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanName) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanName), model.PlanName));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupName) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupName) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupName), model.GroupName));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Pinyin) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Pinyin) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Pinyin), model.Pinyin));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.CreateTime) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.CreateTime) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.CreateTime), model.CreateTime));
            names.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.UpdateTime) + "],"); values.Append("@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.UpdateTime) + ","); plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.UpdateTime), model.UpdateTime));
            string sql = "Insert Into [" + MKPriceBackupDetail.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKPriceBackupDetail> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // One statement carries the whole batch; the rows' values go in as one parameter (see JsonRows).
            List<object[]> rows = new List<object[]>();
            StringBuilder sb = new StringBuilder();
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO [" + MKPriceBackupDetail.TableName + "] (");
            sb.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Backupuuid) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.KeywordID) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountID) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanID) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupID) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Keyword) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PCPrice) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.MBPrice) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatioType) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatio) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountName) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanName) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupName) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Pinyin) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.CreateTime) + "]" + "," + "[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.UpdateTime) + "]");
            sb.Append(")" + JsonRows.Select(16));
            foreach (MKPriceBackupDetail model in models)
            {
                rows.Add(new object[] { model.Backupuuid, model.KeywordID, model.AccountID, model.PlanID, model.GroupID, model.Keyword, model.PCPrice, model.MBPrice, model.PriceRatioType, model.PriceRatio, model.AccountName, model.PlanName, model.GroupName, model.Pinyin, model.CreateTime, model.UpdateTime });
            }
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = new SQLiteParameter[] { JsonRows.Parameter(rows) } };
        }

        public virtual ICommand GetUpdateCommand(DbConnection connection, MKPriceBackupDetail model, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString(2048);
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            bool isok = false;
            commandText.Append("Update [" + MKPriceBackupDetail.TableName + "] set ");
            // Only the columns whose flag is set on the model are written.
            if (model.IsBackupuuid)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Backupuuid) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Backupuuid) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Backupuuid), model.Backupuuid));
            }
            if (model.IsAccountID)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountID) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountID) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountID), model.AccountID));
            }
            if (model.IsPlanID)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanID) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanID) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanID), model.PlanID));
            }
            if (model.IsGroupID)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupID) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupID) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupID), model.GroupID));
            }
            if (model.IsKeyword)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Keyword) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Keyword) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Keyword), model.Keyword));
            }
            if (model.IsPCPrice)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PCPrice) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PCPrice) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PCPrice), model.PCPrice));
            }
            if (model.IsMBPrice)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.MBPrice) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.MBPrice) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.MBPrice), model.MBPrice));
            }
            if (model.IsPriceRatioType)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatioType) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatioType) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatioType), (int)model.PriceRatioType));
            }
            if (model.IsPriceRatio)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatio) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatio) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatio), model.PriceRatio));
            }
            if (model.IsAccountName)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountName) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountName) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountName), model.AccountName));
            }
            if (model.IsPlanName)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanName) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanName) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanName), model.PlanName));
            }
            if (model.IsGroupName)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupName) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupName) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupName), model.GroupName));
            }
            if (model.IsPinyin)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Pinyin) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Pinyin) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Pinyin), model.Pinyin));
            }
            if (model.IsCreateTime)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.CreateTime) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.CreateTime) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.CreateTime), model.CreateTime));
            }
            if (model.IsUpdateTime)
            {
                isok = true;
                commandText.Append("[" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.UpdateTime) + "]=@" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.UpdateTime) + ",");
                plist.Add(new SQLiteParameter(MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.UpdateTime), model.UpdateTime));
            }
            if (!isok) return new ICommand() { Connection = connection, SqlText = "Update [" + MKPriceBackupDetail.TableName + "] set rowid=rowid where 1>2;" };
            commandText.RemoveLast(",");
            if (wheres == null)
            {
                // With no condition the row is matched by its own key.
                commandText.Append(" where [" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.KeywordID) + "]=@key_" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.KeywordID));
                plist.Add(new SQLiteParameter("key_" + MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.KeywordID), model.KeywordID));
            }
            else MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Delete From [" + MKPriceBackupDetail.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            commandText.Append("Select " + column + " from [" + MKPriceBackupDetail.TableName + "]");
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            commandText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        public List<MKPriceBackupDetail> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKPriceBackupDetail[] columns)
        {
            StringBuilder names = new StringBuilder();
            // No column list selects every column.
            bool all = columns == null || columns.Length == 0;
            if (all) names.Append("*");
            else { foreach (EKPriceBackupDetail c in columns) names.Append("[" + MKPriceBackupDetail.GetColumnString(c) + "],"); names.Length--; }
            HashSet<EKPriceBackupDetail> read = new HashSet<EKPriceBackupDetail>(all ? (EKPriceBackupDetail[])System.Enum.GetValues(typeof(EKPriceBackupDetail)) : columns);
            List<MKPriceBackupDetail> list = new List<MKPriceBackupDetail>();
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MKPriceBackupDetail model = new MKPriceBackupDetail();
                    object o;
                    if (read.Contains(EKPriceBackupDetail.Backupuuid) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Backupuuid)]) != DBNull.Value) model.SetBackupuuid(Convert.ToString(o));
                    if (read.Contains(EKPriceBackupDetail.KeywordID) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.KeywordID)]) != DBNull.Value) model.SetKeywordID(Convert.ToInt64(o));
                    if (read.Contains(EKPriceBackupDetail.AccountID) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountID)]) != DBNull.Value) model.SetAccountID(Convert.ToInt64(o));
                    if (read.Contains(EKPriceBackupDetail.PlanID) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanID)]) != DBNull.Value) model.SetPlanID(Convert.ToInt64(o));
                    if (read.Contains(EKPriceBackupDetail.GroupID) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupID)]) != DBNull.Value) model.SetGroupID(Convert.ToInt64(o));
                    if (read.Contains(EKPriceBackupDetail.Keyword) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Keyword)]) != DBNull.Value) model.SetKeyword(Convert.ToString(o));
                    if (read.Contains(EKPriceBackupDetail.PCPrice) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PCPrice)]) != DBNull.Value) model.SetPCPrice(Convert.ToDouble(o));
                    if (read.Contains(EKPriceBackupDetail.MBPrice) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.MBPrice)]) != DBNull.Value) model.SetMBPrice(Convert.ToDouble(o));
                    if (read.Contains(EKPriceBackupDetail.PriceRatioType) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatioType)]) != DBNull.Value) model.SetPriceRatioType((ShenmaEnum.PriceRatioType)Convert.ToInt32(o));
                    if (read.Contains(EKPriceBackupDetail.PriceRatio) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PriceRatio)]) != DBNull.Value) model.SetPriceRatio(Convert.ToDouble(o));
                    if (read.Contains(EKPriceBackupDetail.AccountName) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.AccountName)]) != DBNull.Value) model.SetAccountName(Convert.ToString(o));
                    if (read.Contains(EKPriceBackupDetail.PlanName) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.PlanName)]) != DBNull.Value) model.SetPlanName(Convert.ToString(o));
                    if (read.Contains(EKPriceBackupDetail.GroupName) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.GroupName)]) != DBNull.Value) model.SetGroupName(Convert.ToString(o));
                    if (read.Contains(EKPriceBackupDetail.Pinyin) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.Pinyin)]) != DBNull.Value) model.SetPinyin(Convert.ToString(o));
                    if (read.Contains(EKPriceBackupDetail.CreateTime) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.CreateTime)]) != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(o));
                    if (read.Contains(EKPriceBackupDetail.UpdateTime) && (o = reader[MKPriceBackupDetail.GetColumnString(EKPriceBackupDetail.UpdateTime)]) != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(o));
                    list.Add(model);
                }
            });
            return list;
        }

        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            return base.ExecuteScalar(connection, GetSelectCommand(connection, wheres, sorts, group, limit, searchvalue));
        }
    }
}
