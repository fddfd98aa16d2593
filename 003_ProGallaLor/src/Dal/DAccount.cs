/*
 * Builds SQLite commands for the [Account] table and reads its rows into MAccount objects, using
 * the EAccount enum as the source of column names. Every column name is EAccount.ToString(), and
 * each parameter name is that same string, so the @-placeholders in the SQL text line up with the
 * SQLiteParameter entries. The insert, select, update and delete methods only return an ICommand
 * that holds the connection, the SQL text and the parameters, and the caller runs it. GetList,
 * GetMAccount and GetOfflineTime run their query through GetSQLiteDataReader and fill their result
 * inside a reader callback. Query text is built on a MySqlString in a fixed order: columns, FROM,
 * then the where, group, sort and limit pieces produced by MySQLTools.
 */
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.GallaLor.Interface;
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Pro.BidSqlite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Implements IAccount on top of DParentInterface. The class declares no fields of its own, so
    /// each method works only from its arguments and the connection passed in. Adding a column
    /// means editing the insert list, the update list and both row readers, because every column is
    /// spelled out by hand in each of them.
    /// </summary>
    public class DAccount : DParentInterface, IAccount
    {
        /// <summary>
        /// Writes the select list for GetList and GetMAccount onto sb. Names are written without a
        /// table prefix, unlike the enum overloads of GetSelectCommand, which write [Account].Name.
        /// </summary>
        void getColumnsStr(EAccount[] columns, MySqlString sb)
        {
            // A null or empty array selects every column with "*". The row readers then treat
            // every EAccount value as present.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("*");
                return;
            }
            foreach (EAccount item in columns)
            {
                // For columns {AccountID, Cost} this writes "AccountID,Cost,". A duplicated entry
                // is written twice, because nothing removes repeats.
                sb.Append(item.ToString() + ",");
            }
            // Takes off the comma after the last name, giving "AccountID,Cost". Without this the
            // SQL would end in ", FROM" and fail to parse.
            sb.RemoveLast(",");
        }

        /// <summary>
        /// 获取插入Account表的命令
        /// </summary>
        ///<param name="connection">SQLite连接</param>
        /// <param name="model">model实体</param>
        /// <returns>ICommand命令</returns>
        public ICommand GetInsertCommand(System.Data.Common.DbConnection connection, MAccount model)
        {
            // The empty start value is replaced in full on the next line; only the concatenated
            // statement is used.
            string comSql = string.Empty; //执行语句
            List<SQLiteParameter> parms = new List<SQLiteParameter>(); //参数
            // Lists all 21 columns and then 21 @-placeholders in the same order. If a column is
            // added to one list, it must also be added to the other list and to the parameter list
            // below; otherwise the statement and its parameters no longer match.
            comSql = "INSERT INTO [Account] (" + EAccount.AccountUuid.ToString() + "," + EAccount.AccountID.ToString() + "," + EAccount.AccountSID.ToString() + "," + EAccount.AccountName.ToString() + "," + EAccount.Balance.ToString() + "," + EAccount.Cost.ToString() + "," + EAccount.Payment.ToString() + "," + EAccount.BudgetType.ToString() + "," + EAccount.Budget.ToString() + "," + EAccount.RegionTarget.ToString() + "," + EAccount.ExcludeIp.ToString() + "," + EAccount.OpenDomains.ToString() + "," + EAccount.RegDomains.ToString() + "," + EAccount.BudgetOfflineTime.ToString() + "," + EAccount.WeeklyBudget.ToString() + "," + EAccount.IsDynamicCreative.ToString() + "," + EAccount.DynamicCreativeParam.ToString() + "," + EAccount.IsDynamicTagSublink.ToString() + "," + EAccount.IsDynamicTitle.ToString() + "," + EAccount.IsDynamicHotRedirect.ToString() + "," + EAccount.CreateDate.ToString() + ") VALUES (@" + EAccount.AccountUuid.ToString() + ",@" + EAccount.AccountID.ToString() + ",@" + EAccount.AccountSID.ToString() + ",@" + EAccount.AccountName.ToString() + ",@" + EAccount.Balance.ToString() + ",@" + EAccount.Cost.ToString() + ",@" + EAccount.Payment.ToString() + ",@" + EAccount.BudgetType.ToString() + ",@" + EAccount.Budget.ToString() + ",@" + EAccount.RegionTarget.ToString() + ",@" + EAccount.ExcludeIp.ToString() + ",@" + EAccount.OpenDomains.ToString() + ",@" + EAccount.RegDomains.ToString() + ",@" + EAccount.BudgetOfflineTime.ToString() + ",@" + EAccount.WeeklyBudget.ToString() + ",@" + EAccount.IsDynamicCreative.ToString() + ",@" + EAccount.DynamicCreativeParam.ToString() + ",@" + EAccount.IsDynamicTagSublink.ToString() + ",@" + EAccount.IsDynamicTitle.ToString() + ",@" + EAccount.IsDynamicHotRedirect.ToString() + ",@" + EAccount.CreateDate.ToString() + ")";
            // Parameter names are the bare enum names, and the SQL text refers to them as @Name.
            // Each model property is bound as its value, so data is never pasted into the
            // statement text.
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.AccountUuid.ToString(), Value = model.AccountUuid });
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.AccountID.ToString(), Value = model.AccountID});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.AccountSID.ToString(), Value = model.AccountSID});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.AccountName.ToString(), Value = model.AccountName});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.Balance.ToString(), Value = model.Balance});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.Cost.ToString(), Value = model.Cost});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.Payment.ToString(), Value = model.Payment});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.BudgetType.ToString(), Value = model.BudgetType});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.Budget.ToString(), Value = model.Budget});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.RegionTarget.ToString(), Value = model.RegionTarget});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.ExcludeIp.ToString(), Value = model.ExcludeIp});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.OpenDomains.ToString(), Value = model.OpenDomains});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.RegDomains.ToString(), Value = model.RegDomains});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.BudgetOfflineTime.ToString(), Value = model.BudgetOfflineTime});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.WeeklyBudget.ToString(), Value = model.WeeklyBudget});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.IsDynamicCreative.ToString(), Value = model.IsDynamicCreative});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.DynamicCreativeParam.ToString(), Value = model.DynamicCreativeParam});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.IsDynamicTagSublink.ToString(), Value = model.IsDynamicTagSublink});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.IsDynamicTitle.ToString(), Value = model.IsDynamicTitle});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.IsDynamicHotRedirect.ToString(), Value = model.IsDynamicHotRedirect});
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.CreateDate.ToString(), Value = model.CreateDate});
            // The command is returned without being executed, so the caller can run it on this
            // connection. It can also be grouped with other commands.
            return new ICommand() { Connection = connection, SqlText = comSql, Parameters = parms.ToArray() };
        }

        /// <summary>
        /// 获取 Account 查询指令
        /// </summary>
        /// <param name="connection">SQLiteConnection</param>
        /// <param name="wheres">条件集合</param>
        /// <param name="sorts">排序字段</param>
        /// <param name="group">分组字段</param>
        /// <param name="limit">限定查询数量</param>
        /// <param name="column">查询字段集合</param>
        /// <returns>SQLiteCommand 查询命令</returns>
        public ICommand GetSelectCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // In this overload, column is placed into the statement exactly as given. It can be
            // "*", a comma-separated list such as "AccountID,Cost", or an expression such as
            // "COUNT(*)". The caller is responsible for it being valid SQL.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("SELECT " + column + " FROM [Account] ");
            // Conditions are added as parameters, so any values in them are bound rather than
            // written into the SQL text. WHERE must come before the group, sort and limit clauses.
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
            sb.Append(MySQLTools.GroupToString(group));
            // The table name is passed so that SortToString can build its ORDER BY text for
            // [Account].
            sb.Append(MySQLTools.SortToString("Account", sorts));
            // The limit comes last because it has to follow any ordering to take effect on the
            // sorted rows.
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            };
        }

        /// <summary>
        /// 获取 Account 查询指令
        /// </summary>
        /// <param name="connection">SQLiteConnection</param>
        /// <param name="wheres">条件集合</param>
        /// <param name="sorts">排序字段</param>
        /// <param name="group">分组字段</param>
        /// <param name="limit">限定查询数量</param>
        /// <param name="columns">查询字段集合</param>
        /// <returns>SQLiteCommand 查询命令</returns>
        public ICommand GetSelectCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EAccount[] columns)
        {
            // Same query shape as the string overload, but the select list is built from enum
            // values, so only real column names can appear.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            // With no columns given, [Account].* is used, which returns every column of the table.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("[Account].*");
            }
            else
            {
                foreach (EAccount item in columns)
                {
                    // Each name is qualified with [Account]., so {Balance, Budget} gives
                    // "[Account].Balance,[Account].Budget," before the trailing comma is removed.
                    sb.Append("[Account]." + item.ToString() + ",");
                }
                // Removes the comma after the last qualified name so that " FROM" follows a
                // complete column list.
                sb.RemoveLast(",");
            }
            sb.Append(" FROM [Account] ");
            // The where parameters are collected into parms and end up in the returned command
            // next to the text that refers to them.
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString("Account", sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            };
        }

        /// <summary>
        /// 获取 Account 查询指令(完整数据)
        /// </summary>
        /// <param name="connection">SQLiteConnection</param>
        /// <param name="wheres">条件集合</param>
        /// <param name="sorts">排序字段</param>
        /// <param name="group">分组字段</param>
        /// <param name="limit">限定查询数量</param>
        /// <param name="column">查询字段集合</param>
        /// <returns>SQLiteCommand 查询命令</returns>
        public ICommand GetSelectFullCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // Produces the same SQL text and parameters as GetSelectCommand with a string column
            // list; the column text is used exactly as passed.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("SELECT " + column + " FROM [Account] ");
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString("Account", sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            };
        }

        /// <summary>
        /// 获取 Account 查询指令(完整数据)
        /// </summary>
        /// <param name="connection">SQLiteConnection</param>
        /// <param name="wheres">条件集合</param>
        /// <param name="sorts">排序字段</param>
        /// <param name="group">分组字段</param>
        /// <param name="limit">限定查询数量</param>
        /// <param name="columns">查询字段集合</param>
        /// <returns>SQLiteCommand 查询命令</returns>
        public ICommand GetSelectFullCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EAccount[] columns)
        {
            // Produces the same SQL text as the enum overload of GetSelectCommand, including the
            // [Account]. prefix on each selected column.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            if (columns == null || columns.Length == 0)
            {
                sb.Append("[Account].*");
            }
            else
            {
                foreach (EAccount item in columns)
                {
                    sb.Append("[Account]." + item.ToString() + ",");
                }
                sb.RemoveLast(",");
            }
            sb.Append(" FROM [Account] ");
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString("Account", sorts));
            // The limit is appended last, after grouping and sorting, the same as in the other
            // select builders.
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            };
        }

        /// <summary>
        /// 获取 Account 表查询
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="wheres">条件集合</param>
        /// <param name="sorts">排序字段</param>
        /// <param name="group">分组字段</param>
        /// <param name="limit">限定查询数量</param>
        /// <param name="columns">查询字段集合,为null值则查询EntityName全部字段</param>
        /// <returns>MAccount列表</returns>
        public List<MAccount> GetList(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EAccount[] columns)
        {
            // Builds the query, runs it and turns every returned row into an MAccount. Only the
            // requested columns are read; properties whose columns were not selected keep the
            // default values of a new MAccount.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("SELECT ");
            // Uses unqualified names, or "*" when columns is null or empty, so the reader below
            // can find each column by its bare name.
            getColumnsStr(columns, sb);
            sb.Append(" FROM [Account] ");
            // The clauses are appended in a fixed order: WHERE, then group, then sort, then limit.
            // Each helper adds its own keywords, and they add nothing when their argument is
            // empty.
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString("Account", sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            //获取指定的列，若columns不为null，指定的列为true
            Dictionary<EAccount, bool> DicBools = new Dictionary<EAccount, bool>();
            // Marks each EAccount value as wanted or not. With no columns, every value is true.
            // Otherwise every value starts as false, and the loop below sets the requested ones
            // back to true. For {AccountID, Balance}, only those two entries end up true.
            foreach (EAccount columnEnum in Enum.GetValues(typeof(EAccount)))
            {
                if (columns == null || columns.Length == 0)
                {
                    DicBools[columnEnum] = true;
                }
                else
                {
                    DicBools[columnEnum] = false;
                }
            }
            // The null check is needed because params can still receive an explicit null. A
            // repeated column simply sets the same entry to true again.
            if (columns != null)
            {
                foreach (EAccount column in columns)
                {
                    DicBools[column] = true;
                }
            }
            List<MAccount> result = new List<MAccount>();
            // The callback fills result while the reader is open; result is returned after
            // GetSQLiteDataReader comes back.
            GetSQLiteDataReader(
             new ICommand()
                {
                    Connection = connection,
                    SqlText = sb.ToString(),
                    Parameters = parms.ToArray()
                }
                , new IDbDataReaderCallBack((reader) =>
                {
                    // Each row gets a fresh MAccount, so values from one row never carry over into
                    // the next.
                    while (reader.Read())
                    {
                        MAccount model = new MAccount();
                        object obj = null;
                        // The dictionary check is needed because looking up by name a column that
                        // is not in the result set would throw. Skipping it leaves that property
                        // at its default.
                        if (DicBools[EAccount.AccountUuid])
                        {
                            obj = reader[EAccount.AccountUuid.ToString()];
                            // A NULL in the database is skipped rather than assigned, so the
                            // property keeps the default of a new MAccount.
                            if (obj != DBNull.Value)
                                model.AccountUuid = (string)(obj);
                        }
                        if (DicBools[EAccount.AccountID])
                        {
                            obj = reader[EAccount.AccountID.ToString()];
                            if (obj != DBNull.Value)
                                model.AccountID = (long)(obj);
                        }
                        if (DicBools[EAccount.AccountSID])
                        {
                            obj = reader[EAccount.AccountSID.ToString()];
                            if (obj != DBNull.Value)
                                model.AccountSID = (string)(obj);
                        }
                        if (DicBools[EAccount.AccountName])
                        {
                            obj = reader[EAccount.AccountName.ToString()];
                            if (obj != DBNull.Value)
                                model.AccountName = (string)(obj);
                        }
                        if (DicBools[EAccount.Balance])
                        {
                            obj = reader[EAccount.Balance.ToString()];
                            // Requires a boxed double. A value that comes back as any other
                            // numeric type makes this cast throw instead of converting.
                            if (obj != DBNull.Value)
                                model.Balance = (double)(obj);
                        }
                        if (DicBools[EAccount.Cost])
                        {
                            obj = reader[EAccount.Cost.ToString()];
                            if (obj != DBNull.Value)
                                model.Cost = (double)(obj);
                        }
                        if (DicBools[EAccount.Payment])
                        {
                            obj = reader[EAccount.Payment.ToString()];
                            if (obj != DBNull.Value)
                                model.Payment = (double)(obj);
                        }
                        if (DicBools[EAccount.BudgetType])
                        {
                            obj = reader[EAccount.BudgetType.ToString()];
                            // BudgetType is converted through its text rather than cast, so any
                            // boxed integer works. A long 3 becomes "3" and then 3. Text that is
                            // not a whole number throws FormatException, and a value outside the
                            // int range throws OverflowException.
                            if (obj != DBNull.Value)
                                model.BudgetType = int.Parse(obj.ToString());
                        }
                        if (DicBools[EAccount.Budget])
                        {
                            obj = reader[EAccount.Budget.ToString()];
                            if (obj != DBNull.Value)
                                model.Budget = (double)(obj);
                        }
                        if (DicBools[EAccount.RegionTarget])
                        {
                            obj = reader[EAccount.RegionTarget.ToString()];
                            if (obj != DBNull.Value)
                                model.RegionTarget = (string)(obj);
                        }
                        if (DicBools[EAccount.ExcludeIp])
                        {
                            obj = reader[EAccount.ExcludeIp.ToString()];
                            if (obj != DBNull.Value)
                                model.ExcludeIp = (string)(obj);
                        }
                        if (DicBools[EAccount.OpenDomains])
                        {
                            obj = reader[EAccount.OpenDomains.ToString()];
                            if (obj != DBNull.Value)
                                model.OpenDomains = (string)(obj);
                        }
                        if (DicBools[EAccount.RegDomains])
                        {
                            obj = reader[EAccount.RegDomains.ToString()];
                            if (obj != DBNull.Value)
                                model.RegDomains = (string)(obj);
                        }
                        if (DicBools[EAccount.BudgetOfflineTime])
                        {
                            obj = reader[EAccount.BudgetOfflineTime.ToString()];
                            if (obj != DBNull.Value)
                                model.BudgetOfflineTime = (string)(obj);
                        }
                        if (DicBools[EAccount.WeeklyBudget])
                        {
                            obj = reader[EAccount.WeeklyBudget.ToString()];
                            if (obj != DBNull.Value)
                                model.WeeklyBudget = (string)(obj);
                        }
                        if (DicBools[EAccount.IsDynamicCreative])
                        {
                            obj = reader[EAccount.IsDynamicCreative.ToString()];
                            // The bool flags use a direct cast as well, so the reader has to
                            // return a boxed bool for this column.
                            if (obj != DBNull.Value)
                                model.IsDynamicCreative = (bool)(obj);
                        }
                        if (DicBools[EAccount.DynamicCreativeParam])
                        {
                            obj = reader[EAccount.DynamicCreativeParam.ToString()];
                            if (obj != DBNull.Value)
                                model.DynamicCreativeParam = (string)(obj);
                        }
                        if (DicBools[EAccount.IsDynamicTagSublink])
                        {
                            obj = reader[EAccount.IsDynamicTagSublink.ToString()];
                            if (obj != DBNull.Value)
                                model.IsDynamicTagSublink = (bool)(obj);
                        }
                        if (DicBools[EAccount.IsDynamicTitle])
                        {
                            obj = reader[EAccount.IsDynamicTitle.ToString()];
                            if (obj != DBNull.Value)
                                model.IsDynamicTitle = (bool)(obj);
                        }
                        if (DicBools[EAccount.IsDynamicHotRedirect])
                        {
                            obj = reader[EAccount.IsDynamicHotRedirect.ToString()];
                            if (obj != DBNull.Value)
                                model.IsDynamicHotRedirect = (bool)(obj);
                        }
                        if (DicBools[EAccount.CreateDate])
                        {
                            obj = reader[EAccount.CreateDate.ToString()];
                            // CreateDate has to come back from the reader as a DateTime; if it is
                            // returned as any other type, the cast throws.
                            if (obj != DBNull.Value)
                                model.CreateDate = (DateTime)(obj);
                        }
                        // Rows are added in the order the reader returns them, which follows the
                        // sort appended above.
                        result.Add(model);
                    }
                })
                );
            // When no row matches, the list comes back empty rather than null.
            return result;
        }

        /// <summary>
        /// 获取修改Account表的命令
        /// </summary>
        ///<param name="connection">SQLite连接</param>
        /// <param name="model">model实体</param>
        /// <param name="wheres">Where条件</param>
        /// <returns>ICommand命令</returns>
        public ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, MAccount model, List<SqlWhere> wheres)
        {
            // The 2048 initial capacity is enough for the long SET list of 21 assignments.
            MySqlString sb = new MySqlString(2048);
            bool hadUpdateFieled = false;
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // Every column is assigned, so the whole stored row is replaced by the values in
            // model. Properties the caller never set overwrite the stored data with their
            // defaults.
            sb.Append("UPDATE [Account] SET ");
            // Each assignment has the form Name=@Name followed by a comma, and a parameter with
            // the same bare name is added next to it.
            sb.Append(EAccount.AccountID.ToString() + "=@" + EAccount.AccountID.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.AccountID.ToString(), Value = model.AccountID });
            sb.Append(EAccount.AccountSID.ToString() + "=@" + EAccount.AccountSID.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.AccountSID.ToString(), Value = model.AccountSID });
            sb.Append(EAccount.AccountName.ToString() + "=@" + EAccount.AccountName.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.AccountName.ToString(), Value = model.AccountName });
            // AccountUuid is also written in the SET list, so a matched row takes the model's
            // AccountUuid.
            sb.Append(EAccount.AccountUuid.ToString() + "=@" + EAccount.AccountUuid.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.AccountUuid.ToString(), Value = model.AccountUuid });
            sb.Append(EAccount.Balance.ToString() + "=@" + EAccount.Balance.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.Balance.ToString(), Value = model.Balance });
            sb.Append(EAccount.Cost.ToString() + "=@" + EAccount.Cost.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.Cost.ToString(), Value = model.Cost });
            sb.Append(EAccount.Payment.ToString() + "=@" + EAccount.Payment.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.Payment.ToString(), Value = model.Payment });
            sb.Append(EAccount.BudgetType.ToString() + "=@" + EAccount.BudgetType.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.BudgetType.ToString(), Value = model.BudgetType });
            sb.Append(EAccount.Budget.ToString() + "=@" + EAccount.Budget.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.Budget.ToString(), Value = model.Budget });
            sb.Append(EAccount.RegionTarget.ToString() + "=@" + EAccount.RegionTarget.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.RegionTarget.ToString(), Value = model.RegionTarget });
            sb.Append(EAccount.ExcludeIp.ToString() + "=@" + EAccount.ExcludeIp.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.ExcludeIp.ToString(), Value = model.ExcludeIp });
            sb.Append(EAccount.OpenDomains.ToString() + "=@" + EAccount.OpenDomains.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.OpenDomains.ToString(), Value = model.OpenDomains });
            sb.Append(EAccount.RegDomains.ToString() + "=@" + EAccount.RegDomains.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.RegDomains.ToString(), Value = model.RegDomains });
            sb.Append(EAccount.BudgetOfflineTime.ToString() + "=@" + EAccount.BudgetOfflineTime.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.BudgetOfflineTime.ToString(), Value = model.BudgetOfflineTime });
            sb.Append(EAccount.WeeklyBudget.ToString() + "=@" + EAccount.WeeklyBudget.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.WeeklyBudget.ToString(), Value = model.WeeklyBudget });
            sb.Append(EAccount.IsDynamicCreative.ToString() + "=@" + EAccount.IsDynamicCreative.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.IsDynamicCreative.ToString(), Value = model.IsDynamicCreative });
            sb.Append(EAccount.DynamicCreativeParam.ToString() + "=@" + EAccount.DynamicCreativeParam.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.DynamicCreativeParam.ToString(), Value = model.DynamicCreativeParam });
            sb.Append(EAccount.IsDynamicTagSublink.ToString() + "=@" + EAccount.IsDynamicTagSublink.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.IsDynamicTagSublink.ToString(), Value = model.IsDynamicTagSublink });
            sb.Append(EAccount.IsDynamicTitle.ToString() + "=@" + EAccount.IsDynamicTitle.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.IsDynamicTitle.ToString(), Value = model.IsDynamicTitle });
            sb.Append(EAccount.IsDynamicHotRedirect.ToString() + "=@" + EAccount.IsDynamicHotRedirect.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.IsDynamicHotRedirect.ToString(), Value = model.IsDynamicHotRedirect });
            sb.Append(EAccount.CreateDate.ToString() + "=@" + EAccount.CreateDate.ToString() + ",");
            parms.Add(new SQLiteParameter() { ParameterName = EAccount.CreateDate.ToString(), Value = model.CreateDate });
            hadUpdateFieled = true;
            // Removes the comma after the CreateDate assignment so that the SET list is complete
            // before the WHERE text.
            sb.RemoveLast(",");
            // The space separates the last assignment from the WHERE text that follows.
            sb.Append(" ");
            if (!hadUpdateFieled)
            {
                return new ICommand() { Connection = connection, SqlText = ";" };
            }
            // With no conditions, the statement targets the row whose AccountUuid equals
            // model.AccountUuid. For model.AccountUuid "a1", only that account's row is changed.
            if (wheres == null)
            {
                sb.Append(" WHERE " + EAccount.AccountUuid.ToString() + "=@" + EAccount.AccountUuid.ToString());
                parms.Add(new SQLiteParameter() { ParameterName = EAccount.AccountUuid.ToString(), Value = model.AccountUuid });
            }
            else
            {
                // When conditions are given, they decide which rows change instead of the
                // AccountUuid match. Every matched row receives the same values from model.
                MySQLTools.GetWhere(wheres, ref sb, ref parms);
            }
            // Returned without being executed, like the other command builders.
            return new ICommand() { Connection = connection, SqlText = sb.ToString(), Parameters = parms.ToArray() };
        }

        /// <summary>
        /// 获取Account表删除命令
        /// </summary>
        /// <param name="connection">SQLiteConnection</param>
        /// <param name="wheres">where条件</param>
        /// <returns>删除命令</returns>
        public ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            // Deletes the rows selected by the conditions that GetWhere writes after the table
            // name.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("DELETE FROM [Account] ");
            // The condition values become parameters in parms, so they travel with the command
            // rather than inside the SQL text.
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            };
        }

        /// <summary>
        /// 获取 [Account] 表记录(完整数据)
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <param name="columns">查询字段集合</param>
        /// <returns>MAccount实体</returns>
        public MAccount GetMAccount(System.Data.Common.DbConnection connection, params EAccount[] columns)
        {
            // Reads the [Account] table with no where, group, sort or limit, so every row is read.
            // result is a single object and each row writes into it, so the last row read sets the
            // fields. If that last row has a NULL, the value from an earlier row stays in place.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // The extra space in "SELECT  " has no effect on the statement.
            sb.Append("SELECT  ");
            // Same column rules as GetList: the listed names without a prefix, or "*" when none
            // are given.
            getColumnsStr(columns, sb);
            sb.Append(" FROM [Account] ");
            //获取指定的列，若columns不为null，指定的列为true
            Dictionary<EAccount, bool> DicBools = new Dictionary<EAccount, bool>();
            // Same wanted-column map as in GetList, so columns that were not selected are never
            // looked up on the reader.
            foreach (EAccount columnEnum in Enum.GetValues(typeof(EAccount)))
            {
                if (columns == null || columns.Length == 0)
                {
                    DicBools[columnEnum] = true;
                }
                else
                {
                    DicBools[columnEnum] = false;
                }
            }
            if (columns != null)
            {
                foreach (EAccount column in columns)
                {
                    DicBools[column] = true;
                }
            }
            // Created before the query runs, so an empty table still returns a non-null MAccount
            // with default values.
            MAccount result = new MAccount();
            GetSQLiteDataReader(
             new ICommand()
                {
                    Connection = connection,
                    SqlText = sb.ToString(),
                    Parameters = parms.ToArray()
                }
                , new IDbDataReaderCallBack((reader) =>
                {
                    // There is no new object per row, unlike GetList; every row writes into the
                    // same result.
                    while (reader.Read())
                    {
                        object obj = null;
                        if (DicBools[EAccount.AccountUuid])
                        {
                            obj = reader[EAccount.AccountUuid.ToString()];
                            // A NULL is skipped, so the value already held from a previous row, or
                            // the default, remains.
                            if (obj != DBNull.Value)
                                result.AccountUuid = (string)(obj);
                        }
                        if (DicBools[EAccount.AccountID])
                        {
                            obj = reader[EAccount.AccountID.ToString()];
                            if (obj != DBNull.Value)
                                result.AccountID = (long)(obj);
                        }
                        if (DicBools[EAccount.AccountSID])
                        {
                            obj = reader[EAccount.AccountSID.ToString()];
                            if (obj != DBNull.Value)
                                result.AccountSID = (string)(obj);
                        }
                        if (DicBools[EAccount.AccountName])
                        {
                            obj = reader[EAccount.AccountName.ToString()];
                            if (obj != DBNull.Value)
                                result.AccountName = (string)(obj);
                        }
                        if (DicBools[EAccount.Balance])
                        {
                            obj = reader[EAccount.Balance.ToString()];
                            if (obj != DBNull.Value)
                                result.Balance = (double)(obj);
                        }
                        if (DicBools[EAccount.Cost])
                        {
                            obj = reader[EAccount.Cost.ToString()];
                            if (obj != DBNull.Value)
                                result.Cost = (double)(obj);
                        }
                        if (DicBools[EAccount.Payment])
                        {
                            obj = reader[EAccount.Payment.ToString()];
                            if (obj != DBNull.Value)
                                result.Payment = (double)(obj);
                        }
                        if (DicBools[EAccount.BudgetType])
                        {
                            obj = reader[EAccount.BudgetType.ToString()];
                            // Converted through text as in GetList: a boxed long 2 gives "2" and
                            // then 2, and non-integer text throws FormatException.
                            if (obj != DBNull.Value)
                                result.BudgetType = int.Parse(obj.ToString());
                        }
                        if (DicBools[EAccount.Budget])
                        {
                            obj = reader[EAccount.Budget.ToString()];
                            if (obj != DBNull.Value)
                                result.Budget = (double)(obj);
                        }
                        if (DicBools[EAccount.RegionTarget])
                        {
                            obj = reader[EAccount.RegionTarget.ToString()];
                            if (obj != DBNull.Value)
                                result.RegionTarget = (string)(obj);
                        }
                        if (DicBools[EAccount.ExcludeIp])
                        {
                            obj = reader[EAccount.ExcludeIp.ToString()];
                            if (obj != DBNull.Value)
                                result.ExcludeIp = (string)(obj);
                        }
                        if (DicBools[EAccount.OpenDomains])
                        {
                            obj = reader[EAccount.OpenDomains.ToString()];
                            if (obj != DBNull.Value)
                                result.OpenDomains = (string)(obj);
                        }
                        if (DicBools[EAccount.RegDomains])
                        {
                            obj = reader[EAccount.RegDomains.ToString()];
                            if (obj != DBNull.Value)
                                result.RegDomains = (string)(obj);
                        }
                        if (DicBools[EAccount.BudgetOfflineTime])
                        {
                            obj = reader[EAccount.BudgetOfflineTime.ToString()];
                            if (obj != DBNull.Value)
                                result.BudgetOfflineTime = (string)(obj);
                        }
                        if (DicBools[EAccount.WeeklyBudget])
                        {
                            obj = reader[EAccount.WeeklyBudget.ToString()];
                            if (obj != DBNull.Value)
                                result.WeeklyBudget = (string)(obj);
                        }
                        if (DicBools[EAccount.IsDynamicCreative])
                        {
                            obj = reader[EAccount.IsDynamicCreative.ToString()];
                            if (obj != DBNull.Value)
                                result.IsDynamicCreative = (bool)(obj);
                        }
                        if (DicBools[EAccount.DynamicCreativeParam])
                        {
                            obj = reader[EAccount.DynamicCreativeParam.ToString()];
                            if (obj != DBNull.Value)
                                result.DynamicCreativeParam = (string)(obj);
                        }
                        if (DicBools[EAccount.IsDynamicTagSublink])
                        {
                            obj = reader[EAccount.IsDynamicTagSublink.ToString()];
                            if (obj != DBNull.Value)
                                result.IsDynamicTagSublink = (bool)(obj);
                        }
                        if (DicBools[EAccount.IsDynamicTitle])
                        {
                            obj = reader[EAccount.IsDynamicTitle.ToString()];
                            if (obj != DBNull.Value)
                                result.IsDynamicTitle = (bool)(obj);
                        }
                        if (DicBools[EAccount.IsDynamicHotRedirect])
                        {
                            obj = reader[EAccount.IsDynamicHotRedirect.ToString()];
                            if (obj != DBNull.Value)
                                result.IsDynamicHotRedirect = (bool)(obj);
                        }
                        if (DicBools[EAccount.CreateDate])
                        {
                            obj = reader[EAccount.CreateDate.ToString()];
                            if (obj != DBNull.Value)
                                result.CreateDate = (DateTime)(obj);
                        }
                    }
                })
                );
            // Holds the fields from the last row read, or defaults when the table has no rows.
            return result;
        }

        /// <summary>
        /// 获取离线时间段json集合
        /// </summary>
        /// <param name="connection">数据库连接</param>
        /// <returns>离线时间段列表</returns>
        public List<MOfflineTime> GetOfflineTime(System.Data.Common.DbConnection connection)
        {
            // Starts empty so that a table with no rows returns an empty list rather than null.
            List<MOfflineTime> result = new List<MOfflineTime>();
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // Only BudgetOfflineTime is selected, so the callback can read it by its position, 0.
            sb.Append("SELECT "); // Select 语句
            sb.Append("  BudgetOfflineTime ");
            sb.Append(" FROM [Account] ");
            // No conditions are added, so every row of [Account] is read.
            GetSQLiteDataReader(
             new ICommand()
             {
                 Connection = connection,
                 SqlText = sb.ToString(),
                 Parameters = parms.ToArray()
             }
                , new IDbDataReaderCallBack((reader) =>
                {
                    // result is replaced on each row, not added to, so with several rows the list
                    // from the last row read is returned.
                    while (reader.Read())
                    {
                        // Reads column 0, the only column selected above. A NULL value in this
                        // column gives an empty list for that row.
                        if (reader.IsDBNull(0))
                        {
                            result = new List<MOfflineTime>();
                            continue;
                        }
                        // The column is read as text and holds a JSON array of offline periods.
                        string str = reader.GetString(0);
                        // Parses that JSON into a list of MOfflineTime. A malformed string makes
                        // Deserialize fail, and the exception leaves the callback.
                        result = Pro.Common.MyJson.Deserialize<List<MOfflineTime>>(str);
                    }
                })
                );
            // This is the list from the last row read, or an empty list if there were no rows or
            // the last row was NULL.
            return result;
        }
    }
}
