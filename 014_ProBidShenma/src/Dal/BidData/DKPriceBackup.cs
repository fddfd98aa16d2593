/*
 * Builds parameterized SQLite commands for the MKPriceBackup table, and reads keywords' current
 * prices from BidKeyword into backup detail objects. Each builder starts the SQL text and adds
 * three named parameters for Backupuuid, UpdateTime and CreateTime. It then lets
 * MySQLTools.GetWhere append the caller's conditions and their parameters, and wraps both into an
 * ICommand that the caller runs. GetTempDetail builds its select through GetTempPriceCommon, runs
 * it through the base GetDataReader with a callback, and turns each row into an
 * MKPriceBackupDetail. Columns that come back as DBNull are skipped, so their setters are not
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Builds the SQLite commands that save a keyword price backup and maps the keywords' current
    /// prices into MKPriceBackupDetail objects of a backup.
    /// </summary>
    public class DKPriceBackup : DKPriceBackupBase
    {

        /// <summary>
        /// 获取更新备份的命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <param name="wheres">如果有指明更新数据的行</param>
        /// <returns></returns>
        public virtual ICommand GetInsertCommandDetails(DbConnection connection, MKPriceBackup model, List<SqlWhere> wheres)
        {
            // The text is built up in this object and passed by ref to GetWhere, which appends the
            // conditions to it.
            MySqlString strSql = new MySqlString();
            // A non-empty wheres list picks the update form and a null or empty list picks the
            // insert. For example, one condition gives "update MKPriceBackup set ..." with the
            // where clause after it, while null gives a one-row insert.
            if (wheres != null && wheres.Count > 0)
            {
                // The update also sets CreateTime, so matching rows take the model's creation time
                // as well as its update time.
                strSql.Append("update MKPriceBackup set Backupuuid=@Backupuuid,UpdateTime=@UpdateTime,CreateTime=@CreateTime");
            }
            else
            {
                // The column list and the values list must stay in the same order, because the
                // values are matched to the columns by position.
                strSql.Append("insert into MKPriceBackup");
                strSql.Append("(Backupuuid,UpdateTime,CreateTime)");
                strSql.Append(" values ");
                strSql.Append("(@Backupuuid,@UpdateTime,@CreateTime)");
            }

            // Both branches use the same three placeholders, so one parameter list serves either
            // form. The values bind by name, so the order they are added in does not affect the
            // SQL.
            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            parameterList.Add(new SQLiteParameter { ParameterName = MKPriceBackupBase.GetColumnString(ColumnName.EKPriceBackup.Backupuuid), Value = model.Backupuuid });
            parameterList.Add(new SQLiteParameter { ParameterName = MKPriceBackupBase.GetColumnString(ColumnName.EKPriceBackup.UpdateTime), Value = model.UpdateTime });
            parameterList.Add(new SQLiteParameter { ParameterName = MKPriceBackupBase.GetColumnString(ColumnName.EKPriceBackup.CreateTime), Value = model.CreateTime });
            // The where clauses are appended after the statement text and their parameters are added
            // to the same list, so this must run after the three base parameters are added and
            // before the list is copied into the command.
            MySQLTools.GetWhere(wheres, ref strSql, ref parameterList);
            // The command is only built here. It runs only when the caller executes it on this
            // connection.
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = strSql.ToString()
            };
            // The array is taken after GetWhere, so it holds both the column values and any where
            // values.
            command.Parameters = parameterList.ToArray();
            return command;
        }


        /// <summary>
        /// 获取备份感知价格的命令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <param name="wheres"></param>
        public virtual ICommand GetBackupPriceCommon(DbConnection connection, MKPriceBackup model, List<SqlWhere> wheres)
        {
            // With no where conditions this builds the same SQL text and parameters as GetInsertCommandDetails.
            MySqlString strSql = new MySqlString();
            // This method always writes an insert, whatever the wheres hold. Any conditions still
            // go through GetWhere, which appends them after the values list.
            strSql.Append("insert into MKPriceBackup ");
            strSql.Append("(Backupuuid,UpdateTime,CreateTime)");
            strSql.Append(" values ");
            strSql.Append("(@Backupuuid,@UpdateTime,@CreateTime)");

            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            parameterList.Add(new SQLiteParameter { ParameterName = MKPriceBackupBase.GetColumnString(ColumnName.EKPriceBackup.Backupuuid), Value = model.Backupuuid });
            parameterList.Add(new SQLiteParameter { ParameterName = MKPriceBackupBase.GetColumnString(ColumnName.EKPriceBackup.UpdateTime), Value = model.UpdateTime });
            parameterList.Add(new SQLiteParameter { ParameterName = MKPriceBackupBase.GetColumnString(ColumnName.EKPriceBackup.CreateTime), Value = model.CreateTime });
            MySQLTools.GetWhere(wheres, ref strSql, ref parameterList);
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = strSql.ToString()
            };
            // The array is taken after GetWhere, so it also carries the condition values.
            command.Parameters = parameterList.ToArray();
            return command;
        }


        /// <summary>
        /// Selects the keywords' current prices (the where conditions name BidKeyword columns) as
        /// rows of this backup, with its id and times; GetTempDetail reads them.
        /// </summary>
        public virtual ICommand GetTempPriceCommon(DbConnection connection, MKPriceBackup model, List<SqlWhere> wheres)
        {
            // The result is a select over BidKeyword, not a write. It returns one row per keyword
            // that the conditions match.
            MySqlString strSql = new MySqlString();
            // @Backupuuid is selected as a constant column, so every row carries this backup's id
            // under the alias "Backupuuid". GetTempDetail reads the id back by that alias.
            strSql.Append("select @Backupuuid as Backupuuid,KeywordID,AccountID,PlanID,GroupID,Keyword,PCPrice,MobilePrice,");
            strSql.Append("PriceRatioType,PriceRatio,AccountName,PlanName,GroupName,Pinyin,");
            // The times are aliased, so the reader finds them as "CreateTime" and "UpdateTime"
            // even though BidKeyword supplies no such values here.
            strSql.Append("@CreateTime as CreateTime,@UpdateTime as UpdateTime");
            // The trailing space keeps the table name apart from any text appended after it.
            strSql.Append(" from BidKeyword ");
            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            parameterList.Add(new SQLiteParameter { ParameterName = MKPriceBackupBase.GetColumnString(ColumnName.EKPriceBackup.Backupuuid), Value = model.Backupuuid });
            parameterList.Add(new SQLiteParameter { ParameterName = MKPriceBackupBase.GetColumnString(ColumnName.EKPriceBackup.UpdateTime), Value = model.UpdateTime });
            parameterList.Add(new SQLiteParameter { ParameterName = MKPriceBackupBase.GetColumnString(ColumnName.EKPriceBackup.CreateTime), Value = model.CreateTime });
            // The conditions decide which keywords are copied into the backup. Their parameters
            // join the three select parameters in one list.
            MySQLTools.GetWhere(wheres, ref strSql, ref parameterList);
            return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = parameterList.ToArray() };
        }

        /// <summary>
        /// 读取备份感知价格的明细（MKPriceBackupDetail）
        /// </summary>
        /// <returns></returns>
        public List<MKPriceBackupDetail> GetTempDetail(DbConnection connection, MKPriceBackup model, List<SqlWhere> wheres)
        {
            // The command is built and then read on the same connection. The model supplies only
            // the id and the times that are stamped on each row.
            var command = GetTempPriceCommon(connection, model, wheres);
            // If no keyword matches, the returned list is empty and not null.
            var list = new List<MKPriceBackupDetail>();
            // The callback fills the list through the closure, and the list is returned once
            // GetDataReader has come back.
            base.GetDataReader(connection, command, reader =>
            {
                while (reader.Read())
                {
                    // A new detail object is made for each row, so a field whose column is NULL
                    // keeps the object's default value.
                    var d = new MKPriceBackupDetail();
                    object obj = null;
                    // This column is read by the literal alias set in the select, not through
                    // GetColumnString.
                    obj = reader["Backupuuid"];//类型text
                    if (obj != DBNull.Value)
                    {
                        d.SetBackupuuid((String)obj);
                    }
                    // These names come from the BidKeyword column enum, so they must match the
                    // column names in GetTempPriceCommon's select list.
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.KeywordID)];//类型long
                    if (obj != DBNull.Value)
                    {
                        // A direct unboxing cast only works when the boxed value is exactly Int64,
                        // which is how SQLite INTEGER columns are read.
                        d.SetKeywordID((Int64)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountID)];//类型long
                    if (obj != DBNull.Value)
                    {
                        d.SetAccountID((Int64)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanID)];//类型long
                    if (obj != DBNull.Value)
                    {
                        d.SetPlanID((Int64)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupID)];//类型long
                    if (obj != DBNull.Value)
                    {
                        d.SetGroupID((Int64)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Keyword)];//类型text
                    if (obj != DBNull.Value)
                    {
                        d.SetKeyword((String)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PCPrice)];//类型double
                    if (obj != DBNull.Value)
                    {
                        // This cast likewise needs the value to be stored as a REAL, so that it
                        // reads back as Double.
                        d.SetPCPrice((Double)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.MobilePrice)];//类型double
                    if (obj != DBNull.Value)
                    {
                        // The BidKeyword column MobilePrice is stored through SetMBPrice.
                        d.SetMBPrice((Double)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatioType)];//类型int32
                    if (obj != DBNull.Value)
                    {
                        d.SetPriceRatioType((ShenmaEnum.PriceRatioType)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PriceRatio)];//类型double
                    if (obj != DBNull.Value)
                    {
                        d.SetPriceRatio((Double)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.AccountName)];//类型text
                    if (obj != DBNull.Value)
                    {
                        d.SetAccountName((String)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.PlanName)];//类型text
                    if (obj != DBNull.Value)
                    {
                        d.SetPlanName((String)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.GroupName)];//类型text
                    if (obj != DBNull.Value)
                    {
                        d.SetGroupName((String)obj);
                    }
                    obj = reader[MBidKeywordBase.GetColumnString(ColumnName.EBidKeyword.Pinyin)];//类型text
                    if (obj != DBNull.Value)
                    {
                        d.SetPinyin((String)obj);
                    }
                    obj = reader["CreateTime"];//类型datetime
                    if (obj != DBNull.Value)
                    {
                        // Convert.ToDateTime accepts either a DateTime or a parseable string,
                        // unlike the direct casts above.
                        d.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    obj = reader["UpdateTime"];//类型datetime
                    if (obj != DBNull.Value)
                    {
                        d.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    // Every row is added, even one whose columns are all NULL.
                    list.Add(d);
                }
            });
            return list;
        }
    }
}
