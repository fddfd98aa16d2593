/*
 * Builds and runs SQLite commands against the TabBackupDetail table, whose columns are Backupuuid,
 * TabID, TabName, IDType and TabColor. The insert, update, delete and select methods each return
 * an ICommand that holds the connection, the SQL text and an SQLiteParameter array, and none of
 * them executes anything. GetList and ExecuteScalar build the same kind of SELECT and run it
 * through the inherited DBSqliteManager helpers. Every SELECT is assembled in one order: the
 * column list, FROM, the WHERE clause and its parameters from MySQLTools.GetWhere, then the GROUP,
 * SORT and LIMIT fragments. IDType is written as an int cast of the model's enum.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using Pro.BidSqlite;
using Pro.BidShenma.BidManager.Enum;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;



namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// SQL builder for the TabBackupDetail table, layered on the inherited SQLite access helpers;
    /// the methods are virtual, so a subclass can change the SQL for one statement kind.
    /// </summary>
    public class DKTabBackupDetailBase : DBSqliteManager
    {
        #region Protected/Public Methods

        /// <summary>
        /// 获取列
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="sb"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(Model.BidData.ColumnName.EKTabBackupDetail[] columns, MySqlString sb)
        {
            // A null or empty column array selects every column with " * ", so callers can pass
            // nothing to mean all columns.
            if (columns == null || columns.Length == 0) sb.Append(" * ");
            else
            {
                // Each column is appended as its enum ToString() in brackets followed by a comma,
                // so {TabID, TabName} gives " [TabID], [TabName]," and the RemoveLast(",") call
                // below is there to drop that trailing comma.
                foreach (var v in columns)
                    sb.Append(" [" + v.ToString() + "],");
                sb.RemoveLast(",");
            }
        }

        /// <summary>
        /// 获取插入数据的语句
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, Model.BidData.MKTabBackupDetail model)
        {
            // All five columns are always inserted; the model's Is* flags that GetUpdateCommand
            // checks play no part here.
            string sqlTxt = string.Empty;
            List<SQLiteParameter> para = new List<SQLiteParameter>();
            // Each parameter placeholder is "@" plus the column name from GetColumnString, and the
            // parameters added below use the same name without the "@", so SQL text and parameters
            // stay paired by column.
            sqlTxt = "INSERT INTO TabBackupDetail (" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.Backupuuid) + "," + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabID) + "," + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabName) + "," + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.IDType) + "," + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabColor) + ") VALUES (@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.Backupuuid) + ",@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabID) + ",@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabName) + ",@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.IDType) + ",@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabColor) + ")";
            para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.Backupuuid), Value = model.Backupuuid });
            para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabID), Value = model.TabID });
            para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabName), Value = model.TabName });
            // The enum is stored as its int value, which GetList later casts back to
            // ShenmaEnum.TabType on read.
            para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.IDType), Value = (int)model.IDType });
            para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabColor), Value = model.TabColor });


            // Only the command is returned; the caller decides when and in what transaction it
            // runs.
            return new ICommand { Connection = connection, SqlText = sqlTxt, Parameters = para.ToArray() };
        }

        /// <summary>
        /// 获取更新数据的语句
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, Model.BidData.MKTabBackupDetail model, List<SqlWhere> wheres)
        {
            // The buffer starts with room for 2048 characters, enough for the five SET pairs plus
            // a typical WHERE clause.
            MySqlString sqlTxt = new MySqlString(1024 * 2);
            // Tracks whether any column was marked as changed; without at least one, the statement
            // would be "UPDATE TabBackupDetail SET " with nothing to set.
            bool upflag = false;
            List<SQLiteParameter> para = new List<SQLiteParameter>();
            sqlTxt.Append("UPDATE TabBackupDetail SET ");
            // A column is written only when its Is* flag on the model is set, so an update touches
            // just the fields that were assigned; e.g. only IsTabName set gives "UPDATE
            // TabBackupDetail SET  [TabName]=@TabName" plus the WHERE clause.
            if (model.IsBackupuuid)
            {
                upflag = true;
                sqlTxt.Append(" [" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.Backupuuid) + "]=@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.Backupuuid) + ",");
                para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.Backupuuid), Value = model.Backupuuid });
            }
            if (model.IsTabID)
            {
                upflag = true;
                sqlTxt.Append(" [" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabID) + "]=@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabID) + ",");
                para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabID), Value = model.TabID });
            }
            if (model.IsTabName)
            {
                upflag = true;
                sqlTxt.Append(" [" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabName) + "]=@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabName) + ",");
                para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabName), Value = model.TabName });
            }
            if (model.IsIDType)
            {
                upflag = true;
                sqlTxt.Append(" [" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.IDType) + "]=@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.IDType) + ",");
                para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.IDType), Value = (int) model.IDType });
            }
            if (model.IsTabColor)
            {
                upflag = true;
                sqlTxt.Append(" [" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabColor) + "]=@" + Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabColor) + ",");
                para.Add(new SQLiteParameter() { ParameterName = Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabColor), Value = model.TabColor });
            }

            // Each SET pair ends with a comma, so the RemoveLast(",") call here targets the comma
            // after the last pair before the WHERE text is joined.
            sqlTxt.RemoveLast(",");
            sqlTxt.Append(" ");
            // With no flagged column, the command is the harmless "select 0;" with no parameters
            // instead of an invalid UPDATE, so callers can run it without checking.
            if (!upflag) return new ICommand { Connection = connection, SqlText = "select 0;"};

            // WHERE parameters are appended to the same para list as the SET parameters, so the
            // names must not collide with the SET names.
            if (wheres != null)
                MySQLTools.GetWhere(wheres, ref sqlTxt, ref para);
            else
                MySQLTools.GetWhere(wheres, ref sqlTxt, ref para);

            // The command carries both SET and WHERE parameters in the order they were added.
            return new ICommand { Connection = connection, SqlText = sqlTxt.ToString(), Parameters = para.ToArray() };
        }

        /// <summary>
        /// 获取Delete语句(条件不能为空)
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // The summary requires conditions; the WHERE text comes from whatever GetWhere builds
            // from wheres, so the rows deleted depend wholly on that list.
            MySqlString sqlTxt = new MySqlString();
            List<SQLiteParameter> para = new List<SQLiteParameter>();
            sqlTxt.Append("DELETE FROM TabBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlTxt, ref para);

            return new ICommand { Connection = connection, SqlText = sqlTxt.ToString(), Parameters = para.ToArray() };
        }

        /// <summary>
        /// 获取查询命令
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // Fragment order matters for valid SQL: WHERE must precede GROUP, which precedes ORDER
            // and LIMIT.
            MySqlString sqlTxt = new MySqlString();
            List<SQLiteParameter> para = new List<SQLiteParameter>();
            // The column string goes verbatim between SELECT and FROM, so it can be an expression
            // such as "COUNT(*)" as well as a column list.
            sqlTxt.Append("SELECT " + column + " FROM TabBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlTxt, ref para);
            // The WHERE clause comes first, then the group, sort and limit fragments are appended
            // in this fixed order.
            sqlTxt.Append(MySQLTools.GroupToString(group));
            sqlTxt.Append(MySQLTools.SortToString(sorts));
            sqlTxt.Append(MySQLTools.LimitToString(limit));
            return new ICommand { Connection = connection, SqlText = sqlTxt.ToString(), Parameters = para.ToArray() };
        }

        /// <summary>
        /// 获取查询的命令
        /// </summary>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params Model.BidData.ColumnName.EKTabBackupDetail[] columns)
        {
            // Same as the string overload, but the select list is built from enum values through
            // GetColumnString rather than raw text.
            MySqlString sqlTxt = new MySqlString();
            List<SQLiteParameter> para = new List<SQLiteParameter>();
            sqlTxt.Append("SELECT");
            // No columns means " * ", matching getColumnsStr.
            if (columns == null || columns.Length == 0) sqlTxt.Append(" * ");
            else
            {
                // Each column is wrapped in brackets with a trailing comma; {Backupuuid} yields "
                // [Backupuuid]," before the comma is removed.
                foreach (var v in columns)
                    sqlTxt.Append(" [" + Model.BidData.MKTabBackupDetailBase.GetColumnString(v) + "],");
                sqlTxt.RemoveLast(",");
            }
            sqlTxt.Append(" FROM TabBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlTxt, ref para);
            sqlTxt.Append(MySQLTools.GroupToString(group));
            sqlTxt.Append(MySQLTools.SortToString(sorts));
            sqlTxt.Append(MySQLTools.LimitToString(limit));
            return new ICommand { Connection = connection, SqlText = sqlTxt.ToString(), Parameters = para.ToArray() };
        }


        /// <summary>
        /// 获取数据的列表
        /// </summary>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Model.BidData.MKTabBackupDetail> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params Model.BidData.ColumnName.EKTabBackupDetail[] columns)
        {
            // The resulting list is never null once the reader has run; it is empty when no row
            // matches.
            List<Model.BidData.MKTabBackupDetail> list = null;
            MySqlString sqlTxt = new MySqlString();
            List<SQLiteParameter> para = new List<SQLiteParameter>();
            sqlTxt.Append("SELECT");
            // The select list is built by getColumnsStr, which uses the enum's ToString() for
            // column names, while the reader below looks columns up by GetColumnString.
            getColumnsStr(columns, sqlTxt);
            sqlTxt.Append(" FROM TabBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlTxt, ref para);
            sqlTxt.Append(MySQLTools.GroupToString(group));
            sqlTxt.Append(MySQLTools.SortToString(sorts));
            sqlTxt.Append(MySQLTools.LimitToString(limit));

            //此处根据条件自动判定要读取的列
            Dictionary<Model.BidData.ColumnName.EKTabBackupDetail, bool> DicBools = new Dictionary<Model.BidData.ColumnName.EKTabBackupDetail, bool>();
            // Every column starts as readable only when all columns were selected; otherwise all
            // start false and just the requested ones are switched on below, so the reader is
            // asked only for columns that are in the SELECT list.
            foreach (Model.BidData.ColumnName.EKTabBackupDetail v in System.Enum.GetValues(typeof(Model.BidData.ColumnName.EKTabBackupDetail))) DicBools[v] = (columns == null || columns.Length == 0)?true:false;
            // Duplicate entries in columns just set the same flag twice.
            if(columns != null)
            {
                foreach (var v in columns) DicBools[v] = true;
            }

            // The list is created before the read so the callback passed to GetDataReader can fill
            // it; rows are added inside the callback, not returned from it.
            list = new List<Model.BidData.MKTabBackupDetail>();
            GetDataReader(connection, new ICommand { Connection = connection, SqlText = sqlTxt.ToString(), Parameters = para.ToArray() }, delegate (DbDataReader reader)
              {
                  // One model per row; columns that were not selected or hold NULL are left unset
                  // on the model, so its setters are never called for them.
                  while (reader.Read())
                  {
                      Model.BidData.MKTabBackupDetail model = new Model.BidData.MKTabBackupDetail();
                      object val = null;
                      if (DicBools[Model.BidData.ColumnName.EKTabBackupDetail.Backupuuid]){val = reader[Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.Backupuuid)];if (val != DBNull.Value) model.SetBackupuuid((string)val);}
                      // TabID is unboxed as long, the type the model's setter takes.
                      if (DicBools[Model.BidData.ColumnName.EKTabBackupDetail.TabID]){val = reader[Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabID)];if (val != DBNull.Value) model.SetTabID((long)val);}
                      if (DicBools[Model.BidData.ColumnName.EKTabBackupDetail.TabName]){val = reader[Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabName)];if (val != DBNull.Value) model.SetTabName((string)val);}
                      // The stored integer is cast straight to ShenmaEnum.TabType, mirroring the
                      // int written by the insert and update commands.
                      if (DicBools[Model.BidData.ColumnName.EKTabBackupDetail.IDType]){val = reader[Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.IDType)];if (val != DBNull.Value) model.SetIDType((ShenmaEnum.TabType)val);}
                      if (DicBools[Model.BidData.ColumnName.EKTabBackupDetail.TabColor]){val = reader[Model.BidData.MKTabBackupDetailBase.GetColumnString(Model.BidData.ColumnName.EKTabBackupDetail.TabColor)];if (val != DBNull.Value) model.SetTabColor((string)val);}

                      // Models are added in reader order, so any ORDER BY from sorts is kept.
                      list.Add(model);
                  }
              });

            // The list is filled by the time GetDataReader returns.
            return list;
        }


        /// <summary>
        /// 执行查询返回首行数据
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            // Builds the SELECT in the same order as GetSelectCommand, using sarchvalue as the
            // selected expression, e.g. "COUNT(*)" or "MAX([TabID])".
            MySqlString sqlTxt = new MySqlString();
            List<SQLiteParameter> para = new List<SQLiteParameter>();
            sqlTxt.Append("SELECT ");
            sqlTxt.Append(sarchvalue);
            sqlTxt.Append(" FROM TabBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlTxt, ref para);
            sqlTxt.Append(MySQLTools.GroupToString(group));
            sqlTxt.Append(MySQLTools.SortToString(sorts));
            sqlTxt.Append(MySQLTools.LimitToString(limit));
            // Runs the prepared command through the DBSqliteManager overload and returns its
            // first-row, first-column value as object, leaving any cast to the caller.
            return base.ExecuteScalar(connection, new ICommand { Connection = connection, SqlText = sqlTxt.ToString(), Parameters = para.ToArray() });
        }
        #endregion
    }

}
