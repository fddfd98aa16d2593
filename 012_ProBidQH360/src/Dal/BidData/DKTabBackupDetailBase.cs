/*
 * Builds parameterised SQLite statements for the TabBackupDetail table and wraps each one, with
 * its connection, in an ICommand object. The insert, update, delete and select builders only
 * assemble SQL text and parameters and do not run them. GetList runs its query through the
 * inherited GetDataReader and maps each row to an MKTabBackupDetail, and ExecuteScalar hands its
 * query to the inherited ExecuteScalar. Every query appends the MySQLTools WHERE, GROUP, ORDER and
 * LIMIT fragments in that order, which is the order SQL requires for these clauses. Each parameter
 * is named with the same column string that its "@" placeholder uses in the SQL text.
 */
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// The command builders are virtual so a subclass can replace them. GetList and ExecuteScalar
    /// are not virtual, so subclasses cannot override them.
    /// </summary>
    public class DKTabBackupDetailBase : DBSqliteManager
    {
        #region Private Method
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(EKTabBackupDetail[] columns, MySqlString sb)
        {
            // A null or empty column array selects every column.
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                // Here the column name is the enum member's ToString text in backticks, whereas
                // the second GetSelectCommand overload uses GetColumnString. For { TabID, TabName
                // } the text becomes "`TabID`,`TabName`," before the trailing comma is handled.
                for (int n = 0; n < columns.Length; n++)
                    sb.Append("`" + columns[n].ToString() + "`,");
                // Takes off the comma left after the last column, so the column list can be
                // followed directly by " FROM".
                sb.RemoveLast(",");
            }
        }
        #endregion

        #region Public Method
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MKTabBackupDetail model)
        {
            string strSql = string.Empty;
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            // INSERT OR REPLACE makes SQLite delete any row that conflicts on a unique or primary
            // key and write this one in its place. All five columns are always written, whatever
            // the model's Is flags say.
            strSql = "INSERT OR REPLACE INTO TabBackupDetail(" +
                    MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.Backupuuid) + "," +
                    MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabID) + "," +
                    MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabName) + "," +
                    MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.IDType) + "," +
                    MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabColor) +
                    ") VALUES(@" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.Backupuuid) + ",@" +
                                  MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabID) + ",@" +
                                  MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabName) + ",@" +
                                  MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.IDType) + ",@" +
                                  MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabColor) + ");";

            // Parameters are added in the same order as the placeholders. Each takes its value
            // straight from the model.
            sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.Backupuuid), Value = model.Backupuuid });
            sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabID), Value = model.TabID });
            sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabName), Value = model.TabName });
            // The IDType enum is cast to int so that it is bound and stored as an integer.
            sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.IDType), Value = (int)model.IDType });
            sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabColor), Value = model.TabColor });

            // Nothing runs here; the caller decides when and how to execute the returned command.
            return new ICommand() { Connection = connection, SqlText = strSql, Parameters = sqlParas.ToArray() };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKTabBackupDetail model, List<SqlWhere> wheres)
        {
            // The argument is passed as a starting size for the SQL buffer.
            MySqlString strSql = new MySqlString(2048);
            // Records whether at least one column was added to the SET list.
            bool b = false              ;
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            strSql.Append("UPDATE TabBackupDetail SET ");

            // Only fields whose Is flag is true join the SET list. For example, with just
            // IsTabName and IsTabColor set, the list has two assignments and two parameters, and
            // the other columns keep their stored values.
            if (model.IsBackupuuid)
            {
                b = true;
                strSql.Append("`" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.Backupuuid) + "`=@" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.Backupuuid) + ",");
                sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.Backupuuid), Value = model.Backupuuid });
            }
            if (model.IsTabID)
            {
                b = true;
                strSql.Append("`" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabID) + "`=@" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabID) + ",");
                sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabID), Value = model.TabID });
            }
            if (model.IsTabName)
            {
                b = true;
                strSql.Append("`" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabName) + "`=@" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabName) + ",");
                sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabName), Value = model.TabName });
            }
            if (model.IsIDType)
            {
                b = true;
                strSql.Append("`" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.IDType) + "`=@" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.IDType) + ",");
                sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.IDType), Value = (int)model.IDType });
            }
            if (model.IsTabColor)
            {
                b = true;
                strSql.Append("`" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabColor) + "`=@" + MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabColor) + ",");
                sqlParas.Add(new SQLiteParameter { ParameterName = MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabColor), Value = model.TabColor });
            }
            // Takes off the comma left after the last assignment before the WHERE text is added.
            strSql.RemoveLast(",");

            strSql.Append(" WHERE ");
            // With no flagged field there is nothing to set, so the method returns a SELECT that
            // matches no rows (1 <> 1 is always false) and has no parameters. Running it therefore
            // changes nothing.
            if (!b)
            {
                return new ICommand() { Connection = connection, SqlText = "SELECT * FROM TabBackupDetail WHERE 1 <> 1" };
            }
            else
            {
                // Both branches make the same call, so a null wheres list is passed to GetWhere as
                // it is.
                if (wheres == null)
                {
                    MySQLTools.GetWhere(wheres, ref strSql, ref sqlParas);
                }
                else
                {
                    MySQLTools.GetWhere(wheres, ref strSql, ref sqlParas);
                }
                // The SET parameters come first in the array, followed by any that GetWhere added
                // for the conditions.
                return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = sqlParas.ToArray() };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            strSql.Append("DELETE FROM TabBackupDetail");
            // This method adds no filter of its own, so any row restriction comes only from what
            // GetWhere appends for wheres.
            MySQLTools.GetWhere(wheres, ref strSql, ref sqlParas);
            return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = sqlParas.ToArray() };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            // column is placed into the SQL unchanged, so it can be "*", a column list or an
            // expression such as COUNT(*).
            strSql.Append("SELECT " + column + " FROM TabBackupDetail");
            MySQLTools.GetWhere(wheres, ref strSql, ref sqlParas);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString(sorts));
            strSql.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = sqlParas.ToArray() };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKTabBackupDetail[] columns)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            strSql.Append("SELECT ");
            // Uses the same rule as getColumnsStr (null or empty means *), but takes column names
            // from GetColumnString.
            if (columns == null || columns.Length == 0)
                strSql.Append(" * ");
            else
            {
                foreach (var item in columns)
                    strSql.Append("`" + MKTabBackupDetailBase.GetColumnString(item) + "`,");
                strSql.RemoveLast(",");
            }
            strSql.Append(" FROM TabBackupDetail");
            MySQLTools.GetWhere(wheres, ref strSql, ref sqlParas);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString(sorts));
            strSql.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = sqlParas.ToArray() };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MKTabBackupDetail> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKTabBackupDetail[] columns)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            strSql.Append("SELECT ");
            // The column list is built with getColumnsStr, so the names come from the enum's
            // ToString text.
            getColumnsStr(columns, strSql);
            strSql.Append(" FROM TabBackupDetail");
            MySQLTools.GetWhere(wheres, ref strSql, ref sqlParas);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString(sorts));
            strSql.Append(MySQLTools.LimitToString(limit));

            // Marks which columns are in the result so the row loop reads only those, because
            // reading a column that was not selected would fail.
            Dictionary<EKTabBackupDetail, bool> DicBools = new Dictionary<EKTabBackupDetail, bool>();
            // When no columns are given (SELECT *), every enum value starts true; otherwise every
            // value starts false.
            foreach (EKTabBackupDetail item in System.Enum.GetValues(typeof(EKTabBackupDetail)))
                DicBools[item] = ((columns == null || columns.Length == 0) ? true : false);
            // Marks each requested column as true. For columns = { TabID }, only TabID is read,
            // and the model's other fields stay unset.
            if (columns != null)
            {
                foreach (EKTabBackupDetail item in columns)
                    DicBools[item] = true;
            }

            List<MKTabBackupDetail> list = new List<MKTabBackupDetail>();
            // The rows are read inside the callback passed to GetDataReader, and each one is added
            // to list there.
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = sqlParas.ToArray() }, delegate (DbDataReader reader)
            {
                while (reader.Read())
                {
                    MKTabBackupDetail model = new MKTabBackupDetail();
                    // If a selected column is DBNull, its setter is skipped and that model field
                    // stays unset.
                    object obj = null;
                    if (DicBools[EKTabBackupDetail.Backupuuid])
                    {
                        obj = reader[MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.Backupuuid)];
                        if (obj != System.DBNull.Value)
                            model.SetBackupuuid((string)obj);
                    }
                    if (DicBools[EKTabBackupDetail.TabID])
                    {
                        // The boxed value is unboxed directly to long. In C# an unbox only
                        // succeeds when the boxed value has exactly that type.
                        obj = reader[MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabID)];
                        if (obj != System.DBNull.Value)
                            model.SetTabID((long)obj);
                    }
                    if (DicBools[EKTabBackupDetail.TabName])
                    {
                        obj = reader[MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabName)];
                        if (obj != System.DBNull.Value)
                            model.SetTabName((string)obj);
                    }
                    if (DicBools[EKTabBackupDetail.IDType])
                    {
                        // The value is unboxed directly to the TabType enum. The insert stores
                        // this column as an int.
                        obj = reader[MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.IDType)];
                        if (obj != System.DBNull.Value)
                            model.SetIDType((Pro.BidQH360.Enum.QH360Enum.TabType)obj);
                    }
                    if (DicBools[EKTabBackupDetail.TabColor])
                    {
                        obj = reader[MKTabBackupDetailBase.GetColumnString(EKTabBackupDetail.TabColor)];
                        if (obj != System.DBNull.Value)
                            model.SetTabColor((string)obj);
                    }
                    // A model is added for every row, even if all of its selected values were
                    // DBNull.
                    list.Add(model);
                }
            });
            return list;
        }

        /// <summary>
        /// sarchvalue is SQL text that goes straight after SELECT, for example COUNT(*), and the
        /// query takes the same WHERE, GROUP, ORDER and LIMIT parts as the other selects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> sqlParas = new List<SQLiteParameter>();
            strSql.Append("SELECT ");
            strSql.Append(sarchvalue);
            strSql.Append(" FROM TabBackupDetail");
            MySQLTools.GetWhere(wheres, ref strSql, ref sqlParas);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString(sorts));
            strSql.Append(MySQLTools.LimitToString(limit));
            // The result comes from the inherited ExecuteScalar that takes an ICommand, and it is
            // returned as an object for the caller to convert.
            return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = sqlParas.ToArray() });
        }
        #endregion
    }
}
