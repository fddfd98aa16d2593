/*
 * Builds SQLite commands for the KeyWord table, and runs the read queries that turn its rows into
 * models, counts and report lists. Methods that return ICommand only fill in the connection, SQL
 * text and parameters, and leave running them to the caller. Methods that return lists or numbers
 * run their query through the inherited GetSQLiteDataReader and collect rows inside its callback.
 * Selects built from caller filters add the where, group, sort and limit parts through MySQLTools
 * in that fixed order. The counting and report methods pair up on the same Status or Quality
 * values, and they catch exceptions, log them and return 0 or whatever list had been collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Windows;

using Pro.Common;
using Pro.GallaLor.Interface;
using Pro.GallaLor.Common;
using Pro.GallaLor.MyEnum;
using Pro.GallaLor.Model;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.GallaLor.Log;
using Pro.BidSqlite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Implements IKeyWord on top of DParentInterface. The generic update, delete, full-select and
    /// copy commands at the end delegate to the parent with the table name KeyWord, and every
    /// method that reads rows goes through the parent's GetSQLiteDataReader.
    /// </summary>
    public class DKeyWord : DParentInterface, IKeyWord
    {
        /// <summary>
        /// 根据给的字段值取得字符串
        /// </summary>
        /// <param name="columns">字段类型</param>
        /// <param name="sb">stringbuilder引用</param>
        private void getColumnsStr(EKeyWord[] columns, MySqlString sb)
        {
            // Fills in the select list for GetList only. A null or empty array gives "*", so every
            // table column comes back, and GetList's column flags are set up to match that case.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("*");
            }
            else//循环添加选取的列
            {
                foreach (EKeyWord item in columns)
                {
                    // Each name is written with a trailing comma, and RemoveLast drops the final
                    // one, so {KeywordID, Keyword} becomes "KeywordID,Keyword". The enum's
                    // ToString text is used directly as the column name.
                    sb.Append(item.ToString() + ",");
                }
                sb.RemoveLast(",");
            }
        }


        /// <summary>
        /// Assembles an INSERT of one MKeyWord into [KeyWord] without running it. The column list
        /// and the VALUES list name the same 23 EKeyWord members in the same order, each
        /// placeholder is "@" plus the enum name, and each parameter carries that enum name. Adding
        /// a column therefore means extending all three lists together. Table columns outside these
        /// 23 take SQLite's default for the column, or NULL.
        /// </summary>
        public ICommand GetInsertCommand(DbConnection connection, MKeyWord model)
        {
            string strSql = string.Empty;
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Column names come from EKeyWord.ToString(), so renaming an enum member renames the
            // column in the SQL. The first list and the VALUES list must stay in step position by
            // position, because SQLite pairs them that way.
            strSql = "INSERT INTO [KeyWord] ("
                + EKeyWord.Keyworduuid.ToString() + ","
                + EKeyWord.Planuuid.ToString() + ","
                + EKeyWord.Groupuuid.ToString() + ","
                + EKeyWord.PlanID.ToString() + "," 
                + EKeyWord.GroupID.ToString() + "," 
                + EKeyWord.KeywordID.ToString() + "," 
                + EKeyWord.Keyword.ToString() + ","
                + EKeyWord.Price.ToString() + ","
                + EKeyWord.PcDestinationUrl.ToString() + "," 
                + EKeyWord.MobileDestinationUrl.ToString() + "," 
                + EKeyWord.MatchType.ToString() + "," 
                + EKeyWord.Pause.ToString() + ","
                + EKeyWord.Status.ToString() + "," 
                + EKeyWord.Temp.ToString() + "," 
                + EKeyWord.PhraseType.ToString() + ","
                + EKeyWord.Quality.ToString() + "," 
                + EKeyWord.Reliable.ToString() + "," 
                + EKeyWord.Reason.ToString() + ","
                + EKeyWord.MobileQuality.ToString() + "," 
                + EKeyWord.MobileReliable.ToString() + "," 
                + EKeyWord.MobileReason.ToString() + "," 
                + EKeyWord.WMatchPrefer.ToString() + "," 
                + EKeyWord.CreateDate.ToString() + ") VALUES ("
                + "@" +EKeyWord.Keyworduuid.ToString() + ",@"
                + EKeyWord.Planuuid.ToString() + ",@"
                + EKeyWord.Groupuuid.ToString() + ",@" 
                + EKeyWord.PlanID.ToString() + ",@" 
                + EKeyWord.GroupID.ToString() + ",@" 
                + EKeyWord.KeywordID.ToString() + ",@" 
                + EKeyWord.Keyword.ToString() + ",@"
                + EKeyWord.Price.ToString() + ",@"
                + EKeyWord.PcDestinationUrl.ToString() + ",@" 
                + EKeyWord.MobileDestinationUrl.ToString() + ",@"
                + EKeyWord.MatchType.ToString() + ",@" 
                + EKeyWord.Pause.ToString() + ",@"
                + EKeyWord.Status.ToString() + ",@" 
                + EKeyWord.Temp.ToString() + ",@" 
                + EKeyWord.PhraseType.ToString() + ",@"
                + EKeyWord.Quality.ToString() + ",@" 
                + EKeyWord.Reliable.ToString() + ",@" 
                + EKeyWord.Reason.ToString() + ",@"
                + EKeyWord.MobileQuality.ToString() + ",@" 
                + EKeyWord.MobileReliable.ToString() + ",@" 
                + EKeyWord.MobileReason.ToString() + ",@" 
                + EKeyWord.WMatchPrefer.ToString() + ",@" 
                + EKeyWord.CreateDate.ToString() + ")";

            // Named parameters bind by name rather than by position, so the order of these Add
            // calls does not matter. Each name must match a placeholder in the VALUES list,
            // though, and every model value is passed exactly as the model holds it.
            parameters.Add(new SQLiteParameter() 
            {ParameterName = EKeyWord.Keyworduuid.ToString(),Value = model.Keyworduuid});
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Planuuid.ToString(), Value = model.Planuuid });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Groupuuid.ToString(), Value = model.Groupuuid });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.PlanID.ToString(), Value = model.PlanID });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.GroupID.ToString(), Value = model.GroupID });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.KeywordID.ToString(), Value = model.KeywordID });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Keyword.ToString(), Value = model.Keyword });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Price.ToString(), Value = model.Price });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.PcDestinationUrl.ToString(), Value = model.PcDestinationUrl });
            parameters.Add(new SQLiteParameter()
            {ParameterName = EKeyWord.MobileDestinationUrl.ToString(),Value = model.MobileDestinationUrl });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.MatchType.ToString(), Value = model.MatchType });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Pause.ToString(), Value = model.Pause });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Status.ToString(), Value = model.Status });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Temp.ToString(), Value = model.Temp });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.PhraseType.ToString(), Value = model.PhraseType });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Quality.ToString(), Value = model.Quality });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Reliable.ToString(), Value = model.Reliable });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.Reason.ToString(), Value = model.Reason });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.MobileQuality.ToString(), Value = model.MobileQuality });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.MobileReliable.ToString(), Value = model.MobileReliable });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.MobileReason.ToString(),Value = model.MobileReason });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.WMatchPrefer.ToString(),Value = model.WMatchPrefer });
            parameters.Add(new SQLiteParameter()
            { ParameterName = EKeyWord.CreateDate.ToString(), Value = model.CreateDate });

            // The finished command holds only the connection, text and parameters; nothing has
            // been run yet.
            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = strSql;
            command.Parameters = parameters.ToArray();
            return command;
        }

        #region 查询

        /// <summary>
        /// The column text is inserted into the SQL exactly as given. The where, group, sort and
        /// limit clauses are appended in that fixed order.
        /// </summary>
        public ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();

            // The column text can be any select expression list, such as "count(*)" or
            // "KeywordID,Keyword", and it comes back as the result columns.
            strSql.Append("SELECT " + column + " FROM [KeyWord] ");
            // GetWhere adds its text to strSql and its values to the shared parameter list, which
            // becomes the command's parameters. The group, sort and limit helpers only return
            // text, so they cannot add parameters.
            MySQLTools.GetWhere("KeyWord", wheres, ref strSql, ref parameters);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString("KeyWord", sorts));
            strSql.Append(MySQLTools.LimitToString(limit));

            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = strSql.ToString();
            command.Parameters = parameters.ToArray();
            return command;
        }

        /// <summary>
        /// Selects keywords from a derived table that adds effective price values taken from the
        /// keyword, its group and its plan. The derived table is aliased KeyWord, so the select
        /// list, filters and sorts that name KeyWord resolve against it, computed columns included.
        /// </summary>
        public ICommand GetSelectCommandBiding(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeyWord[] columns)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();

            strSql.Append("SELECT ");

            if (columns == null || columns.Length == 0)
            {
                // With no columns requested, [KeyWord].* returns every column of the derived
                // table. That covers the stored keyword columns and also the computed kratio,
                // kprice, kpriceback, kmprice and inimobileprice.
                strSql.Append("[KeyWord].*");
            }
            else//循环添加选取的列
            {
                foreach (EKeyWord item in columns)
                {
                    strSql.Append("[KeyWord]." + item.ToString() + ",");
                }
                strSql.RemoveLast(",");
            }
            //add the extra columns
            if (sorts != null)
            {
                // The two change-value columns are computed only when a sort asks for them,
                // because the sort clause refers to them by name. Both columns are added once for
                // each matching sort entry.
                foreach (SqlSort item in sorts)
                {
                    // The comparison is exact and case-sensitive, so a sort whose ColumnName is
                    // "PriceChangeValue" does not add the computed columns.
                    if (item.ColumnName == "pricechangevalue"
                        || item.ColumnName == "mobilepricechangevalue")
                    {
                        strSql.Append(",(kmprice-inimobileprice) as MobilePriceChangeValue,(kpriceback-kprice) as PriceChangeValue");
                    }
                }
            }
            strSql.Append(" FROM ");
            // The inner query joins each keyword to its group by GroupID and the group to its plan
            // by PlanID with inner joins, so keywords that lack either parent are left out. A zero
            // keyword price or backup price falls back to the group's value, and a zero group
            // ratio falls back to the plan's ratio. Example: keyword Price 0, group Price 1.5,
            // keyword PriceBackup 2.0, group PriceRatio 0 and plan PriceRatio 1.2 give kprice 1.5,
            // kpriceback 2.0, kratio 1.2, kmprice 1.8 and inimobileprice 2.4. PriceChangeValue is
            // then 0.5 and MobilePriceChangeValue -0.6.
            strSql.Append("(select *,kratio*kprice as kmprice,kpriceback*kratio as inimobileprice from(select [KeyWord].*,case when [Group].[PriceRatio]=0 then [Plan].[PriceRatio] else [Group].[PriceRatio] end as kratio,case when [KeyWord].[Price]=0 then [Group].[Price] else [KeyWord].[Price] end as kprice,case when [KeyWord].[PriceBackup]=0 then [Group].[PriceBackup] else [KeyWord].[PriceBackup] end as kpriceback from [KeyWord] inner join [Group] on [KeyWord].[GroupID]=[Group].[GroupID]inner join [Plan] on [Group].PlanID=[Plan].PlanID ))as KeyWord");
            // The where, group, sort and limit clauses come after the derived table, so they apply
            // to its rows, whose columns include the computed ones next to the stored keyword
            // columns.
            MySQLTools.GetWhere("KeyWord", wheres, ref strSql, ref parameters);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString("KeyWord", sorts));
            strSql.Append(MySQLTools.LimitToString(limit));

            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = strSql.ToString();
            command.Parameters = parameters.ToArray();
            return command;
        }

        /// <summary>
        /// Same clause order as the overload that takes column text. Here the select list is built
        /// from enum members, each prefixed with [KeyWord]., and [KeyWord].* is used when none are
        /// given.
        /// </summary>
        public ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeyWord[] columns)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();

            strSql.Append("SELECT ");
            if (columns == null || columns.Length == 0)
            {
                strSql.Append("[KeyWord].*");
            }
            else//循环添加选取的列
            {
                foreach (EKeyWord item in columns)
                {
                    strSql.Append("[KeyWord]." + item.ToString() + ",");
                }
                strSql.RemoveLast(",");
            }
            // Clause order is fixed: where, group, sort, limit. The helpers are expected to return
            // an empty string when there is nothing to add.
            strSql.Append(" FROM [KeyWord] ");
            MySQLTools.GetWhere("KeyWord", wheres, ref strSql, ref parameters);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString("KeyWord", sorts));
            strSql.Append(MySQLTools.LimitToString(limit));

            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = strSql.ToString();
            command.Parameters = parameters.ToArray();

            return command;
        }

        /// <summary>
        /// Runs a select and maps each row into an MKeyWord, reading only the requested columns.
        /// Unlike the command builders, it uses the unprefixed list from getColumnsStr and the
        /// GetWhere overload without a table name.
        /// </summary>
        public List<MKeyWord> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeyWord[] columns)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();

            strSql.Append("SELECT ");
            getColumnsStr(columns, strSql);
            strSql.Append(" FROM [KeyWord] ");
            // No table name is passed here, unlike the other select builders, which give "KeyWord"
            // to GetWhere.
            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString("KeyWord", sorts));
            strSql.Append(MySQLTools.LimitToString(limit));

            //定义要返回的列bool数组
            Dictionary<EKeyWord, bool> DicBools = new Dictionary<EKeyWord, bool>();
            // DicBools maps every enum member to whether its column is in the result, so the
            // mapping below never asks the reader for a column the SELECT did not return. With no
            // columns, every flag starts true, matching "*". Otherwise every flag starts false and
            // the loop that follows sets the requested ones; for example, {KeywordID, Keyword}
            // leaves only those two flags true.
            foreach (var item in Enum.GetValues(typeof(EKeyWord)))
            {
                DicBools[(EKeyWord)item] = ((columns == null) || (columns.Length == 0));
            }
            // A null array skips this loop. An empty array passes through it without effect, and
            // in both cases every flag is already true. Repeated members just set the same flag
            // again.
            if (columns != null)
            {
                foreach (var item in columns)
                {
                    DicBools[item] = true;
                }
            }

            List<MKeyWord> list = new List<MKeyWord>();
            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = strSql.ToString();
            command.Parameters = parameters.ToArray();

            // Rows are mapped inside the callback and appended to list, which the method returns
            // once GetSQLiteDataReader has come back.
            GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
            {
                while (reader.Read())
                {
                    MKeyWord model = new MKeyWord();
                    object o = null;

                    #region 循环取得需要返回的列

                    // Every block below follows one pattern: skip the column unless its flag is
                    // set, keep the model's default when the value is DBNull, and otherwise unbox.
                    // These casts are unboxing conversions, so the reader must return exactly the
                    // written type for that column, or an InvalidCastException ends the read.
                    if (DicBools[EKeyWord.Keyworduuid])
                    {
                        o = reader[EKeyWord.Keyworduuid.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Keyworduuid = (string)o;
                        }
                    }
                    if (DicBools[EKeyWord.Planuuid])
                    {
                        o = reader[EKeyWord.Planuuid.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Planuuid = (string)o;
                        }
                    }
                    if (DicBools[EKeyWord.Groupuuid])
                    {
                        o = reader[EKeyWord.Groupuuid.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Groupuuid = (string)o;
                        }
                    }
                    if (DicBools[EKeyWord.PlanID])
                    {
                        o = reader[EKeyWord.PlanID.ToString()];
                        if (o != DBNull.Value)
                        {
                            // The IDs are unboxed as long, so the reader must produce 64-bit
                            // integers for PlanID, GroupID and KeywordID.
                            model.PlanID = (long)o;
                        }
                    }
                    if (DicBools[EKeyWord.GroupID])
                    {
                        o = reader[EKeyWord.GroupID.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.GroupID = (long)o;
                        }
                    }
                    if (DicBools[EKeyWord.KeywordID])
                    {
                        o = reader[EKeyWord.KeywordID.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.KeywordID = (long)o;
                        }
                    }
                    if (DicBools[EKeyWord.Keyword])
                    {
                        o = reader[EKeyWord.Keyword.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Keyword = (string)o;
                        }
                    }
                    if (DicBools[EKeyWord.Price])
                    {
                        o = reader[EKeyWord.Price.ToString()];
                        if (o != DBNull.Value)
                        {
                            // Price is unboxed as double, so an integer value returned for this
                            // column does not convert here.
                            model.Price = (double)o;
                        }
                    }
                    if (DicBools[EKeyWord.PcDestinationUrl])
                    {
                        o = reader[EKeyWord.PcDestinationUrl.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.PcDestinationUrl = (string)o;
                        }
                    }
                    if (DicBools[EKeyWord.MobileDestinationUrl])
                    {
                        o = reader[EKeyWord.MobileDestinationUrl.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.MobileDestinationUrl = (string)o;
                        }
                    }
                    if (DicBools[EKeyWord.MatchType])
                    {
                        o = reader[EKeyWord.MatchType.ToString()];
                        if (o != DBNull.Value)
                        {
                            // MatchType, Temp, PhraseType, Reliable, Reason and the mobile quality
                            // fields are unboxed as int, while Pause and Status use short and
                            // Quality uses long. Each must match the type the reader yields for
                            // that column's declared type.
                            model.MatchType = (int)o;
                        }
                    }
                    if (DicBools[EKeyWord.Pause])
                    {
                        o = reader[EKeyWord.Pause.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Pause = (short)o;
                        }
                    }
                    if (DicBools[EKeyWord.Status])
                    {
                        o = reader[EKeyWord.Status.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Status = (short)o;
                        }
                    }
                    if (DicBools[EKeyWord.Temp])
                    {
                        o = reader[EKeyWord.Temp.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Temp = (int)o;
                        }
                    }
                    if (DicBools[EKeyWord.PhraseType])
                    {
                        o = reader[EKeyWord.PhraseType.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.PhraseType = (int)o;
                        }
                    }
                    if (DicBools[EKeyWord.Quality])
                    {
                        o = reader[EKeyWord.Quality.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Quality = (long)o;
                        }
                    }
                    if (DicBools[EKeyWord.Reliable])
                    {
                        o = reader[EKeyWord.Reliable.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Reliable = (int)o;
                        }
                    }
                    if (DicBools[EKeyWord.Reason])
                    {
                        o = reader[EKeyWord.Reason.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.Reason = (int)o;
                        }
                    }
                    if (DicBools[EKeyWord.MobileQuality])
                    {
                        o = reader[EKeyWord.MobileQuality.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.MobileQuality = (int)o;
                        }
                    }
                    if (DicBools[EKeyWord.MobileReliable])
                    {
                        o = reader[EKeyWord.MobileReliable.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.MobileReliable = (int)o;
                        }
                    }
                    if (DicBools[EKeyWord.MobileReason])
                    {
                        o = reader[EKeyWord.MobileReason.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.MobileReason = (int)o;
                        }
                    }
                    if (DicBools[EKeyWord.WMatchPrefer])
                    {
                        o = reader[EKeyWord.WMatchPrefer.ToString()];
                        if (o != DBNull.Value)
                        {
                            model.WMatchPrefer = (int)o;
                        }
                    }
                    if (DicBools[EKeyWord.CreateDate])
                    {
                        o = reader[EKeyWord.CreateDate.ToString()];
                        if (o != DBNull.Value)
                        {
                            // CreateDate is unboxed as DateTime, so the reader must return a
                            // DateTime for it rather than text or a number.
                            model.CreateDate = (DateTime)o;
                        }
                    }
                    #endregion
                    list.Add(model);
                }

            }));
            return list;
        }

        /// <summary>
        /// Builds one command that recomputes the local duplicate flags for each given group. Each
        /// group gets its own parameter, groupuuid0, groupuuid1 and so on from the running index,
        /// so the statements for several groups can share one SQL text without their values
        /// clashing. An empty list leaves the text empty and the parameter array empty.
        /// </summary>
        public ICommand GetRepeatValidationCommand(DbConnection connection, List<string> groupuuids)
        {
            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = "";
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            int index = 0;
            foreach (var item in groupuuids)
            {
                string parameterName = "groupuuid" + index++;
                // The first statement returns every row of the group marked 本地重复 to 正常, so rows
                // that are no longer duplicates lose the mark. The second statement then marks the
                // 正常 rows again. Running them in the other order would clear the marks just set.
                strSql.AppendLine("update [keyword] set localstate=" + (int)ELocalState.正常 + "  where localstate =" + (int)ELocalState.本地重复 + " and groupuuid = @" + parameterName + ";");
                // The subquery counts every row of the group whatever its localstate, but only
                // rows currently 正常 are marked. Example: repeattags a, a, b with b marked
                // beforehand. The first statement clears b, this statement marks both a rows, and
                // b stays 正常. The named parameter appears twice here and is bound once.
                strSql.AppendLine("update [keyword] set localstate=" + (int)ELocalState.本地重复 + "  where localstate is " + (int)ELocalState.正常 + " and groupuuid = @" + parameterName + " and repeattag in (select repeattag from(select repeattag,count(1) as num from keyword  where groupuuid = @" + parameterName + " group by repeattag) as t where t.num>1);" );
                parameters.Add(new SQLiteParameter() { ParameterName = parameterName, Value = item });
            }
            command.SqlText = strSql.ToString();
            command.Parameters = parameters.ToArray();
            return command;
        }

        /// <summary>
        /// Runs the same two statements in the same order as GetRepeatValidationCommand, but puts
        /// each group in its own command bound to the single name groupuuid. The list follows the
        /// order of groupuuids, and an empty input gives an empty list.
        /// </summary>
        public List<ICommand> GetRepeatValidationCommands(DbConnection connection,List<string> groupuuids)
        {   List<ICommand> commands = new List<ICommand>();
            foreach (var item in groupuuids)
            {
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = "";
                MySqlString strSql = new MySqlString();
                strSql.AppendLine("update [keyword] set localstate=" + (int)ELocalState.正常 + "  where localstate =" + (int)ELocalState.本地重复 + " and groupuuid = @groupuuid;");
                strSql.AppendLine("update [keyword] set localstate=" + (int)ELocalState.本地重复 + "  where localstate is " + (int)ELocalState.正常 + " and groupuuid = @groupuuid and repeattag in (select repeattag from(select repeattag,count(1) as num from keyword  where groupuuid = @groupuuid group by repeattag) as t where t.num>1);");
                command.SqlText = strSql.ToString();
                command.Parameters = new SQLiteParameter[] { new SQLiteParameter() { ParameterName = "groupuuid", Value = item } };
                commands.Add(command);
            }
            return commands;
        }
        #endregion

        /// <summary>
        /// Selects caller-given column text from keywords left-joined to their plan by Planuuid and
        /// to their group by Groupuuid. The left joins keep a keyword that has no matching plan or
        /// group and give NULL for that side's columns. GetSelectCommandBiding and the report lists
        /// instead use inner joins on the numeric IDs.
        /// </summary>
        public ICommand GetBiddingSelectFullCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
             MySqlString strSql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            
            strSql.Append("SELECT " + column + " FROM ");
            strSql.Append("Keyword Left Join [Plan] on Keyword.Planuuid=[Plan].[Planuuid] left join [Group] on Keyword.[Groupuuid]=[Group].[Groupuuid] ");
            // The where and sort helpers are called here through their overloads that take no
            // table name, with three tables in the FROM clause.
            MySQLTools.GetWhere(wheres, ref strSql, ref parameters);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString(sorts));
            strSql.Append(MySQLTools.LimitToString(limit));


            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = strSql.ToString();
            command.Parameters = parameters.ToArray();

            return command;

            
        }

        #region 参数设置
        /// <summary>
        /// Lists each distinct keyword text with its number of rows, largest count first, and
        /// keywords that occur once are included. count(Keyword) skips NULLs, so rows with a NULL
        /// keyword form a group with count 0.
        /// </summary>
        public ICommand GetRepeatCountCommand(DbConnection connection)
        {
            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            strSql.Append("SELECT ");
            strSql.Append(" [KeyWord].Keyword,");
            strSql.Append(" count([KeyWord].Keyword) as count ");
            strSql.Append(" FROM [KeyWord] ");
            // GetRepeatCountList reads the result by position, so the keyword must stay the first
            // column and the count the second.
            strSql.Append(" group by  [KeyWord].[Keyword] ORDER BY count DESC");

          
            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = strSql.ToString();
            command.Parameters = parameters.ToArray();
      
            return command;
        }


        /// <summary>
        /// Runs a command shaped like GetRepeatCountCommand's and reads each row by ordinal, column
        /// 0 as the keyword string and column 1 as the count. The returned list keeps the command's
        /// row order.
        /// </summary>
        public List<RepeatCount> GetRepeatCountList(ICommand command)
        {
            List<RepeatCount> list = new List<RepeatCount>();
            GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
            {
               

                while (reader.Read())
                {
                    RepeatCount model = new RepeatCount();
                    string Keyword = reader.GetString(0);
                    // An empty keyword, or a count of zero or less, leaves that model field at its
                    // default, but the row is still added, and Type is set to Keyword on every
                    // entry.
                    if (!string.IsNullOrEmpty(Keyword))
                    {
                        model.KeywordName = Keyword;
                    }

                    int count = reader.GetInt32(1);
                    if (count > 0)
                    {
                        model.Count = count;
                    }

                    model.Type = DataType.Keyword;

                    list.Add(model);
                }
                
            }));
            return list;
        }

        #endregion

        #region 关键词优化

        /// <summary>
        /// Counts rows whose KeywordID is not NULL, since counting a column skips NULLs. Any
        /// exception is logged and 0 is returned, so a failure and an empty table look the same to
        /// the caller.
        /// </summary>
        public int GetSumKeyword(DbConnection connection)
        {
            int sum = 0;
            try
            {
                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append("  count(KeywordID) as count ");
                strSql.Append(" FROM [Keyword]");
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = strSql.ToString();
                command.Parameters = parameters.ToArray();

                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    // An aggregate without GROUP BY returns exactly one row, so this loop body
                    // runs once.
                    while (reader.Read())
                    {
                        string count = reader["count"].ToString();
                        // The count goes through ToString and TryParse, and a failed parse sets
                        // sum to 0.
                        Int32.TryParse(count, out sum);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetSumKeyword", ex);
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Same pattern as GetSumKeyword, counting rows with Status 42. GetListPauseKeyword lists
        /// rows with the same value, but its inner joins by PlanID and GroupID can return fewer
        /// rows than this count when a parent row is missing.
        /// </summary>
        public int GetSumPauseKeyword(DbConnection connection)
        {
            int sum = 0;
            try
            {


            MySqlString strSql = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            strSql.Append("SELECT ");
            strSql.Append("  count(KeywordID) as count");
            strSql.Append(" FROM [Keyword] where Status =42 ");
            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = strSql.ToString();
            command.Parameters = parameters.ToArray();

            GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
            {
                while (reader.Read())
                {

                    string count = reader["count"].ToString();
                    Int32.TryParse(count, out sum);
                }

            }));

            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetSumPauseKeyword", ex);
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        /// Counts rows with Quality 1 or 2. For whole-number Quality values this is the same set
        /// that GetListLessQualityKeyword selects with Quality greater than 0 and at most 2.
        /// </summary>
        public int GetSumLowQualityKeyword(DbConnection connection)
        {
            int sum = 0;
            try
            {


                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append("  count(KeywordID) as count");
                strSql.Append(" FROM [Keyword] where Quality =1 or Quality =2");
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = strSql.ToString();
                command.Parameters = parameters.ToArray();

                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {

                        string count = reader["count"].ToString();
                        Int32.TryParse(count, out sum);
                    }

                }));

            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetSumPauseKeyword", ex);
                sum = 0;
            }
            return sum;
        }
            

        /// <summary>
        /// Counts rows whose Quality is 0, the same value GetListNoQualityKeyword lists; rows with
        /// a NULL Quality are not counted.
        /// </summary>
        public int GetSumNoQualityKeyword(DbConnection connection)
        {
            int sum = 0;
            try
            {


                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append("  count(KeywordID) as count");
                strSql.Append(" FROM [Keyword] where Quality =0");
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = strSql.ToString();
                command.Parameters = parameters.ToArray();

                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {

                        string count = reader["count"].ToString();
                        Int32.TryParse(count, out sum);
                    }

                }));

            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetSumPauseKeyword", ex);
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        /// Counts the distinct keyword texts that occur more than once, not the rows that carry
        /// them. Example: keywords a, a, a, b, b, c give 2. The inner "count" is the per-keyword
        /// total; the outer alias of the same name is the one read back.
        /// </summary>
        public int GetSumRepeatKeyword(DbConnection connection)
        {
            int sum = 0;
            try
            {


                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                strSql.Append(" SELECT count(1) as count from ( ");
                 strSql.Append("SELECT ");
            strSql.Append(" [KeyWord].Keyword,");
            strSql.Append(" count([KeyWord].Keyword) as count ");
            strSql.Append(" FROM [KeyWord] ");
            strSql.Append(" group by  [KeyWord].[Keyword] ) as t");
            strSql.Append(" WHERE t.count>1 ");
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = strSql.ToString();
                command.Parameters = parameters.ToArray();

                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {

                        string count = reader["count"].ToString();
                        Int32.TryParse(count, out sum);
                    }

                }));

            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetSumPauseKeyword", ex);
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Counts rows with Status 43, the value GetListNoPromoteKeyword lists.
        /// </summary>
        public int GetSumNoPromoteKeyword(DbConnection connection)
        {
            int sum = 0;
            try
            {


                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append("  count(KeywordID) as count");
                strSql.Append(" FROM [Keyword] where Status= 43 ");
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = strSql.ToString();
                command.Parameters = parameters.ToArray();

                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {

                        string count = reader["count"].ToString();
                        Int32.TryParse(count, out sum);
                    }

                }));

            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetSumNoPromoteKeyword", ex);
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Counts rows whose Status is 44, 49 or 50, the three values GetListNoSearchKeyword lists
        /// and labels one by one.
        /// </summary>
        public int GetSumNoSearchKeyword(DbConnection connection)
        {
            int sum = 0;
            try
            {


                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append("  count(KeywordID) as count");
                strSql.Append(" FROM [Keyword] where Status in (44,49,50) ");
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = strSql.ToString();
                command.Parameters = parameters.ToArray();

                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {

                        string count = reader["count"].ToString();
                        Int32.TryParse(count, out sum);
                    }

                }));

            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetSumNoSearchKeyword", ex);
                sum = 0;
            }
            return sum;
        }
        /// <summary>
        /// Counts rows with Status 47, the value GetListLessSearchKeyword lists.
        /// </summary>
        public int GetSumLessSearchKeyword(DbConnection connection)
        {
            int sum = 0;
            try
            {


                MySqlString strSql = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                strSql.Append("SELECT ");
                strSql.Append("  count(KeywordID) as count");
                strSql.Append(" FROM [Keyword] where Status = 47 ");
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = strSql.ToString();
                command.Parameters = parameters.ToArray();

                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {

                        string count = reader["count"].ToString();
                        Int32.TryParse(count, out sum);
                    }

                }));

            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetSumLessSearchKeyword", ex);
                sum = 0;
            }
            return sum;
        }



        /// <summary>
        /// Returns one entry per keyword row, not per distinct text, for every text that appears
        /// more than once in the table, together with its plan and group names. Example: a text
        /// used in three groups gives three entries. The duplicate check counts the whole table, so
        /// a text whose other copy lacks a plan or group still appears here once. Errors are
        /// logged, and the entries read before the failure are returned.
        /// </summary>
        public List<MRepeatData> GetListRepeatKeyword(DbConnection connection)
        {
            List<MRepeatData> keywordList = new List<MRepeatData>();

            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                // Plan and group are joined by PlanID and GroupID in the WHERE clause, so a
                // keyword without both parents is left out of the result.
                string sqlRepeatGroup = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,KeyWord.KeywordID,KeyWord.Keyword from [KeyWord],[Group] ,[Plan] where [Plan].PlanID = [KeyWord].PlanID  and [Group].GroupID = [KeyWord].GroupID   AND ([KeyWord].Keyword)  in  (select Keyword from [KeyWord] group by Keyword  having count(*) > 1)";
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = sqlRepeatGroup;
                command.Parameters = parameters.ToArray();
                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {
                        MRepeatData mrg = new MRepeatData();
                          // Each value is read by its unqualified column name and turned into text
                          // first, so a DBNull becomes an empty string before ToLong sees it.
                          mrg.GroupName = reader[EGroup.GroupName.ToString()].ToString();
                          mrg.GroupID = reader[EGroup.GroupID.ToString()].ToString().ToLong();
                          mrg.PlanID = reader[EPlan.PlanID.ToString()].ToString().ToLong();
                          mrg.PlanName = reader[EPlan.PlanName.ToString()].ToString();
                          mrg.KeywordID = reader[EKeyWord.KeywordID.ToString()].ToString().ToLong();
                          mrg.KeywordName = reader[EKeyWord.Keyword.ToString()].ToString();
                                     
                         keywordList.Add(mrg);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetListRepeatGroup", ex);
            }

            return keywordList;
        }
        /// <summary>
        /// Lists rows with Status 43 along with their plan and group, joined by ID. Each entry gets
        /// the same fixed label. Errors are logged, and the entries gathered so far are returned.
        /// </summary>
        public List<MStatusData> GetListNoPromoteKeyword(DbConnection connection)
        {
            List<MStatusData> keywordList = new List<MStatusData>();

            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                string sqlRepeatGroup = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,KeyWord.KeywordID,KeyWord.Keyword,[KeyWord].Status from [KeyWord],[Group] ,[Plan] where [Plan].PlanID = [KeyWord].PlanID  and [Group].GroupID = [KeyWord].GroupID   AND [KeyWord].Status= 43";
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = sqlRepeatGroup;
                command.Parameters = parameters.ToArray();
                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {
                        MStatusData mrg = new MStatusData();
                        mrg.GroupName = reader[EGroup.GroupName.ToString()].ToString();
                        mrg.GroupID = reader[EGroup.GroupID.ToString()].ToString().ToLong();
                        mrg.PlanID = reader[EPlan.PlanID.ToString()].ToString().ToLong();
                        mrg.PlanName = reader[EPlan.PlanName.ToString()].ToString();
                        mrg.KeywordID = reader[EKeyWord.KeywordID.ToString()].ToString().ToLong();
                        mrg.KeywordName = reader[EKeyWord.Keyword.ToString()].ToString();
                        mrg.Status = reader[EKeyWord.Status.ToString()].ToString().ToInt();
                         // The label is fixed because the query returns only one Status value.
                         mrg.StatusStr ="不宜推广";

                        keywordList.Add(mrg);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetListRepeatGroup", ex);
            }

            return keywordList;
        }

        /// <summary>
        /// Lists rows with Status 42 in the same way and with the same handling as
        /// GetListNoPromoteKeyword, using its own fixed label.
        /// </summary>
        public List<MStatusData> GetListPauseKeyword(DbConnection connection)
        {
            List<MStatusData> keywordList = new List<MStatusData>();

            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                string sqlRepeatGroup = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,KeyWord.KeywordID,KeyWord.Keyword,[KeyWord].Status from [KeyWord],[Group] ,[Plan] where [Plan].PlanID = [KeyWord].PlanID  and [Group].GroupID = [KeyWord].GroupID   AND [KeyWord].Status= 42";
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = sqlRepeatGroup;
                command.Parameters = parameters.ToArray();
                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {
                        MStatusData mrg = new MStatusData();
                        mrg.GroupName = reader[EGroup.GroupName.ToString()].ToString();
                        mrg.GroupID = reader[EGroup.GroupID.ToString()].ToString().ToLong();
                        mrg.PlanID = reader[EPlan.PlanID.ToString()].ToString().ToLong();
                        mrg.PlanName = reader[EPlan.PlanName.ToString()].ToString();
                        mrg.KeywordID = reader[EKeyWord.KeywordID.ToString()].ToString().ToLong();
                        mrg.KeywordName = reader[EKeyWord.Keyword.ToString()].ToString();
                        mrg.Status = reader[EKeyWord.Status.ToString()].ToString().ToInt();
                        mrg.StatusStr = "暂停推广";

                        keywordList.Add(mrg);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetListRepeatGroup", ex);
            }

            return keywordList;
        }
        /// <summary>
        /// Lists rows whose Status is 44, 49 or 50 with their plan and group, and picks a label for
        /// each row from its Status.
        /// </summary>
        public List<MStatusData> GetListNoSearchKeyword(DbConnection connection)
        {
            List<MStatusData> keywordList = new List<MStatusData>();

            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                string sqlRepeatGroup = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,KeyWord.KeywordID,KeyWord.Keyword,[KeyWord].Status from [KeyWord],[Group] ,[Plan] where [Plan].PlanID = [KeyWord].PlanID  and [Group].GroupID = [KeyWord].GroupID   AND [KeyWord].Status in (44,49,50)";
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = sqlRepeatGroup;
                command.Parameters = parameters.ToArray();
                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    
                    while (reader.Read())
                    {
                        MStatusData mrg = new MStatusData();
                        mrg.GroupName = reader[EGroup.GroupName.ToString()].ToString();
                        mrg.GroupID = reader[EGroup.GroupID.ToString()].ToString().ToLong();
                        mrg.PlanID = reader[EPlan.PlanID.ToString()].ToString().ToLong();
                        mrg.PlanName = reader[EPlan.PlanName.ToString()].ToString();
                        mrg.KeywordID = reader[EKeyWord.KeywordID.ToString()].ToString().ToLong();
                        mrg.KeywordName = reader[EKeyWord.Keyword.ToString()].ToString();
                        mrg.Status =reader[EKeyWord.Status.ToString()].ToString().ToInt();
                        // The query limits Status to these three values, so each row gets one of
                        // the labels. If ToInt gives any other value, StatusStr keeps its default.
                        if (mrg.Status == 44)
                        {
                            mrg.StatusStr = "搜索无效";
                        }
                        else if (mrg.Status == 49)
                        {
                            mrg.StatusStr = "计算机搜索无效";
                        }
                        else if (mrg.Status == 50)
                        {
                            mrg.StatusStr = "移动搜索无效";
                        }
                       
                        keywordList.Add(mrg);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetListRepeatGroup", ex);
            }

            return keywordList;
        }
        /// <summary>
        /// Lists rows with Status 47 with their plan and group, under a fixed label, with the same
        /// error handling as the other status lists.
        /// </summary>
        public List<MStatusData> GetListLessSearchKeyword(DbConnection connection)
        {
            List<MStatusData> keywordList = new List<MStatusData>();

            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                string sqlRepeatGroup = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,KeyWord.KeywordID,KeyWord.Keyword,[KeyWord].Status from [KeyWord],[Group] ,[Plan] where [Plan].PlanID = [KeyWord].PlanID  and [Group].GroupID = [KeyWord].GroupID   AND [KeyWord].Status=47";
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = sqlRepeatGroup;
                command.Parameters = parameters.ToArray();
                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {
                        MStatusData mrg = new MStatusData();
                        mrg.GroupName = reader[EGroup.GroupName.ToString()].ToString();
                        mrg.GroupID = reader[EGroup.GroupID.ToString()].ToString().ToLong();
                        mrg.PlanID = reader[EPlan.PlanID.ToString()].ToString().ToLong();
                        mrg.PlanName = reader[EPlan.PlanName.ToString()].ToString();
                        mrg.KeywordID = reader[EKeyWord.KeywordID.ToString()].ToString().ToLong();
                        mrg.KeywordName = reader[EKeyWord.Keyword.ToString()].ToString();
                        mrg.Status = reader[EKeyWord.Status.ToString()].ToString().ToInt();
                        mrg.StatusStr = "搜索量过低";
                        keywordList.Add(mrg);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetListLessSearchKeyword", ex);
            }

            return keywordList;
        }
        /// <summary>
        /// Lists rows with Quality 0 with their plan and group. The Quality value is copied into
        /// each entry and no label is set.
        /// </summary>
        public List<MQualityData> GetListNoQualityKeyword(DbConnection connection)
        {
            List<MQualityData> keywordList = new List<MQualityData>();

            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                string sqlRepeatGroup = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,KeyWord.KeywordID,KeyWord.Keyword,[KeyWord].Quality from [KeyWord],[Group] ,[Plan] where [Plan].PlanID = [KeyWord].PlanID  and [Group].GroupID = [KeyWord].GroupID   AND [KeyWord].Quality=0";
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = sqlRepeatGroup;
                command.Parameters = parameters.ToArray();
                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {
                        MQualityData mrg = new MQualityData();
                        mrg.GroupName = reader[EGroup.GroupName.ToString()].ToString();
                        mrg.GroupID = reader[EGroup.GroupID.ToString()].ToString().ToLong();
                        mrg.PlanID = reader[EPlan.PlanID.ToString()].ToString().ToLong();
                        mrg.PlanName = reader[EPlan.PlanName.ToString()].ToString();
                        mrg.KeywordID = reader[EKeyWord.KeywordID.ToString()].ToString().ToLong();
                        mrg.KeywordName = reader[EKeyWord.Keyword.ToString()].ToString();
                        mrg.Quality = reader[EKeyWord.Quality.ToString()].ToString().ToInt();
                             
                        keywordList.Add(mrg);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetListLessSearchKeyword", ex);
            }

            return keywordList;
        }
        /// <summary>
        /// Lists rows with Quality above 0 and at most 2 with their plan and group. The descending
        /// sort puts Quality 2 before Quality 1.
        /// </summary>
        public List<MQualityData> GetListLessQualityKeyword(DbConnection connection)
        {
            List<MQualityData> keywordList = new List<MQualityData>();

            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                string sqlRepeatGroup = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,KeyWord.KeywordID,KeyWord.Keyword,[KeyWord].Quality from [KeyWord],[Group] ,[Plan] where [Plan].PlanID = [KeyWord].PlanID  and [Group].GroupID = [KeyWord].GroupID   AND [KeyWord].Quality<=2  AND [KeyWord].Quality >0 ORDER BY [KeyWord].Quality DESC";
                ICommand command = new ICommand();
                command.Connection = connection;
                command.SqlText = sqlRepeatGroup;
                command.Parameters = parameters.ToArray();
                GetSQLiteDataReader(command, new IDbDataReaderCallBack(reader =>
                {
                    while (reader.Read())
                    {
                        MQualityData mrg = new MQualityData();
                        mrg.GroupName = reader[EGroup.GroupName.ToString()].ToString();
                        mrg.GroupID = reader[EGroup.GroupID.ToString()].ToString().ToLong();
                        mrg.PlanID = reader[EPlan.PlanID.ToString()].ToString().ToLong();
                        mrg.PlanName = reader[EPlan.PlanName.ToString()].ToString();
                        mrg.KeywordID = reader[EKeyWord.KeywordID.ToString()].ToString().ToLong();
                        mrg.KeywordName = reader[EKeyWord.Keyword.ToString()].ToString();
                        mrg.Quality = reader[EKeyWord.Quality.ToString()].ToString().ToInt();

                        keywordList.Add(mrg);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetListLessQualityKeyword", ex);
            }

            return keywordList;
        }
        #endregion

        /// <summary>
        /// Updates the [KeyWord] rows the wheres match with every column of the model.
        /// </summary>
        public ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, MKeyWord mbidding, List<SqlWhere> wheres)
        {
            // Passes EKeyWord as the type argument and "KeyWord" as the table name to the parent's
            // generic helper, with the model and wheres unchanged.
            return GetUpdateCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.EKeyWord>(connection, "KeyWord", mbidding, wheres);
        }

        public ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            // Delegates to the parent with the table name; the wheres alone decide which rows the
            // DELETE reaches.
            return GetDeleteCommand(connection, "KeyWord", wheres);
        }

        public ICommand GetSelectFullCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params Pro.GallaLor.DalModel.Baidu.ColumnName.EKeyWord[] columns)
        {
            // Delegates to the parent's full select for the KeyWord table, passing the clauses and
            // requested columns through unchanged.
            return GetSelectFullCommand(connection, "KeyWord", wheres, sorts, group, limit, columns);
        }

        /// <summary>
        /// Copies the [KeyWord] row suuid as row tuuid under the given parents.
        /// </summary>
        public ICommand GetInsertIntoSelectCommand(System.Data.Common.DbConnection connection, string planuuid, long planid, string groupuuid, long groupid, string suuid, string tuuid)
        {
            // "Keyworduuid" names the column that identifies the source row by suuid and the copy
            // by tuuid. The dictionary pairs Planuuid, PlanID, Groupuuid and GroupID with the
            // values for the copy.
            return GetInsertIntoSelectCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.EKeyWord>(connection, "KeyWord", "Keyworduuid", suuid, tuuid, new Dictionary<string, object>() { { "Planuuid", planuuid }, { "PlanID", planid }, { "Groupuuid", groupuuid }, { "GroupID", groupid } });
        }
    }
}
