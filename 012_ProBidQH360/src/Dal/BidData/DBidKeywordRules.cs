/*
 * Builds SQLite commands for the keyword-rules table named by TableName. Most methods write SQL
 * text into a MySqlString, let MySQLTools.GetWhere add the filter text and its SQLiteParameter
 * values, and return an ICommand holding connection, text and parameters without running it, so
 * the caller executes it. FindRuleIsExist is different: it reads the whole table at once to find a
 * stored MinBid. SyncUpdateRules is also different: it opens a connection for a DBKey and runs an
 * update itself. GenerateSql makes a default rule for one keyword and inserts it only when that
 * keyword has no rule row yet. No state is kept between calls; each method works on its own locals
 * and the inherited TableName.
 */
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// Data access for keyword bid rules, layered on DBidKeywordRulesBase, which supplies
    /// TableName, GetDataReader, GetUpdateCommand and SynchroExec as used below.
    /// </summary>
    public class DBidKeywordRules : DBidKeywordRulesBase
    {
        /// <summary>
        /// Selects an arbitrary column expression: column is pasted into the SQL text as given, so
        /// it can be a list such as "KeyWordID, Ways" or an aggregate such as "COUNT(*)". Any null
        /// or empty list, group or limit is passed straight to the MySQLTools helpers, which decide
        /// what text, if any, they add.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetSelectFullCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString Sql = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> Param = new List<System.Data.SQLite.SQLiteParameter>();
            // The two spaces before FROM are harmless to SQLite and are kept as they are.
            Sql.Append("SELECT " + column + "  FROM " + TableName);
            // Clauses are added in this fixed order: where, group, sort, limit. Each helper
            // returns the text for its clause, and GetWhere also fills Param with the values its
            // placeholders need.
            MySQLTools.GetWhere(wheres, ref Sql, ref Param);
            Sql.Append(MySQLTools.GroupToString(group));
            Sql.Append(MySQLTools.SortToString(sorts));
            Sql.Append(MySQLTools.LimitToString(limit));
            // Nothing is executed here; Parameters carries whatever GetWhere added, in the same
            // call, for the placeholders it wrote.
            return new ICommand
            {
                Connection = connection,
                SqlText = Sql.ToString(),
                Parameters = Param.ToArray()
            };
        }

        /// <summary>
        /// Same clause order as the string overload, but columns come from the EBidKeywordRules
        /// enum, whose member names are used as the column names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetSelectFullCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit,
            params EBidKeywordRules[] columns)
        {
            MySqlString Sql = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> Param = new List<System.Data.SQLite.SQLiteParameter>();

            Sql.Append("SELECT ");
            // With no columns (null array or an empty params call) the query returns every column
            // via "*".
            if (columns == null || columns.Length == 0)
                Sql.Append("* ");
            else
            {
                // Each name is wrapped in square brackets, which SQLite accepts as identifier
                // quoting; for KeyWordID and Ways the loop yields "[KeyWordID], [Ways], ".
                foreach (var item in columns)
                    Sql.Append("[" + item.ToString() + "], ");
                // Strips the trailing ", " left by the loop, so the example becomes "SELECT
                // [KeyWordID], [Ways]" before FROM is added.
                Sql.RemoveLast(", ");
            }

            Sql.Append(" FROM " + TableName);
            MySQLTools.GetWhere(wheres, ref Sql, ref Param);
            Sql.Append(MySQLTools.GroupToString(group));
            Sql.Append(MySQLTools.SortToString(sorts));
            Sql.Append(MySQLTools.LimitToString(limit));

            return new ICommand
            {
                Connection = connection,
                SqlText = Sql.ToString(),
                Parameters = Param.ToArray()
            };
        }
        /// <summary>
        /// Same as the string overload of GetSelectFullCommand except that it writes " WHERE "
        /// itself right after the table name, so whatever GetWhere appends follows that keyword
        /// directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetBidRuleSelectCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString Sql = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> Param = new List<System.Data.SQLite.SQLiteParameter>();
            Sql.Append("SELECT " + column + "  FROM " + TableName);
            Sql.Append(" WHERE ");
            MySQLTools.GetWhere(wheres, ref Sql, ref Param);
            Sql.Append(MySQLTools.GroupToString(group));
            Sql.Append(MySQLTools.SortToString(sorts));
            Sql.Append(MySQLTools.LimitToString(limit));
            return new ICommand
            {
                Connection = connection,
                SqlText = Sql.ToString(),
                Parameters = Param.ToArray()
            };
        }

        /// <summary>
        /// Creates the default rule for keywordId, with newDefaultRegion as its DefaultRegion,
        /// using INSERT ... SELECT ... WHERE NOT EXISTS. The row is only inserted when the table
        /// has no rule with that KeyWordID, so running the command twice for the same keyword
        /// leaves one row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ICommand GenerateSql(System.Data.Common.DbConnection connection, long keywordId, int newDefaultRegion)
        {
            MySqlString Sql = new MySqlString();
            //因为现在针对不同地域有了一些差别，所以这里要给关键字规则赋予默认的信
            MBidKeywordRules rule = new MBidKeywordRules();
            // SetDefault fills every field first; only CreateTime, KeyWordID and DefaultRegion are
            // then overridden, and all other inserted values, UpdateTime included, are whatever
            // SetDefault left.
            rule.SetDefault();
            rule.CreateTime = DateTime.Now;

            rule.KeyWordID = keywordId;
            rule.DefaultRegion = newDefaultRegion;

            List<System.Data.SQLite.SQLiteParameter> Param = new List<System.Data.SQLite.SQLiteParameter>();

            // The column list here, the @ placeholder list after SELECT and the Param list further
            // down each name the same 36 columns; adding or removing a column means changing all
            // three lists, or the statement and its parameters no longer match.
            Sql.Append("INSERT INTO " + TableName + "( ");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.KeyWordID) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.Device) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.Ways) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.Step) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.BidStepSize) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.Type) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.Priority) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.MinBid) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.MaxBid) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.AdRankBegin) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.AdRankEnd) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.RivalUrl) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.RivalType) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.ScheduleInterval) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.Strategy) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.Region) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.KeywordLevel) + ", ");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.VirtualHeight) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.VirtualHeightType) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.SeoDomains) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.SeoPosition) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.SeoStrategy) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.RegionType) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.RankType) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.StartDate) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.EndDate) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.OptHours) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.IsEnableEstimate) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.RuleDescript) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.RepeatTag) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.Folderuuid) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.FinishTaskuuid) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.FinishDate) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.DefaultRegion) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.CreateTime) + ",");
            Sql.Append(MBidKeywordRules.GetColumnString(EBidKeywordRules.UpdateTime) + ")");
            // Selecting the parameter values instead of using VALUES is what lets the WHERE NOT
            // EXISTS filter below decide whether a row is produced at all.
            Sql.Append("SELECT ");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.KeyWordID) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.Device) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.Ways) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.Step) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.BidStepSize) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.Type) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.Priority) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.MinBid) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.MaxBid) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.AdRankBegin) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.AdRankEnd) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.RivalUrl) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.RivalType) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.ScheduleInterval) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.Strategy) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.Region) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.KeywordLevel) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.VirtualHeight) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.VirtualHeightType) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.SeoDomains) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.SeoPosition) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.SeoStrategy) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.RegionType) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.RankType) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.StartDate) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.EndDate) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.OptHours) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.IsEnableEstimate) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.RuleDescript) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.RepeatTag) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.Folderuuid) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.FinishTaskuuid) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.FinishDate) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.DefaultRegion) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.CreateTime) + ",");
            Sql.Append("@" + MBidKeywordRules.GetColumnString(EBidKeywordRules.UpdateTime));
            // keywordId is written here as literal text while the inserted KeyWordID comes from
            // its parameter; both come from the same argument, so the existence check and the new
            // row always refer to the same keyword.
            Sql.Append(" WHERE NOT EXISTS (SELECT 1 FROM " + TableName + " WHERE " + MBidKeywordRules.GetColumnString(EBidKeywordRules.KeyWordID) + " = " + keywordId.ToString() + ")");
            // Parameters are named by bare column name, matching the @-prefixed placeholders above
            // by name.
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.KeyWordID), rule.KeyWordID));
            // Enum-typed fields such as Device, Ways, Type, Priority, Strategy, VirtualHeightType
            // and RegionType are cast to int so they are stored as integers; the other fields are
            // passed as they are.
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.Device), (int)rule.Device));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.Ways), (int)rule.Ways));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.Step), rule.Step));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.BidStepSize), rule.BidStepSize));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.Type), (int)rule.Type));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.Priority), (int)rule.Priority));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.MinBid), rule.MinBid));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.MaxBid), rule.MaxBid));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.AdRankBegin), rule.AdRankBegin));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.AdRankEnd), rule.AdRankEnd));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.RivalUrl), rule.RivalUrl));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.RivalType), rule.RivalType));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.ScheduleInterval), rule.ScheduleInterval));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.Strategy), (int)rule.Strategy));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.Region), rule.Region));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.KeywordLevel), rule.KeywordLevel));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.VirtualHeight), rule.VirtualHeight));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.VirtualHeightType), (int)rule.VirtualHeightType));

            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.SeoDomains), rule.SeoDomains));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.SeoPosition), rule.SeoPosition));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.SeoStrategy), rule.SeoStrategy));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.RegionType), (int)rule.RegionType));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.RankType), rule.RankType));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.StartDate), rule.StartDate));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.EndDate), rule.EndDate));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.OptHours), rule.OptHours));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.IsEnableEstimate), rule.IsEnableEstimate));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.RuleDescript), rule.RuleDescript));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.RepeatTag), rule.RepeatTag));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.Folderuuid), rule.Folderuuid));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.FinishTaskuuid), rule.FinishTaskuuid));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.FinishDate), rule.FinishDate));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.DefaultRegion), rule.DefaultRegion));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.CreateTime), rule.CreateTime));
            Param.Add(new System.Data.SQLite.SQLiteParameter(MBidKeywordRules.GetColumnString(EBidKeywordRules.UpdateTime), rule.UpdateTime));
            return new ICommand
            {
                Connection = connection,
                SqlText = Sql.ToString(),
                Parameters = Param.ToArray()
            };
        }

        /// <summary>
        /// Reads every row of the table, with no filter, and returns through tmpPrice the MinBid of
        /// the last row whose MinBid is not NULL. For rows with MinBid 1.5, NULL and 2.0, tmpPrice
        /// is 2.0 and the result is true; for an empty table, or only NULL MinBids, tmpPrice is -1
        /// and the result is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool FindRuleIsExist(System.Data.Common.DbConnection connection, out decimal tmpPrice)
        {
            // -1 marks "no price found"; a row whose stored MinBid is exactly -1 is therefore also
            // reported as false.
            decimal price = -1m;
            MySqlString Sql = new MySqlString();
            Sql.Append("SELECT * FROM " + TableName);
            ICommand cmd = new ICommand()
            {
                Connection = connection,
                SqlText = Sql.ToString(),
            };
            // A separate instance of this class is used only to reach GetDataReader; it shares
            // nothing with the current one except the connection passed in.
            DBidKeywordRules rule = new DBidKeywordRules();
            rule.GetDataReader(connection, cmd,
                delegate (System.Data.Common.DbDataReader reader)
                {
                    // Every row overwrites price, so the order in which the reader returns rows
                    // decides which MinBid wins when several are present.
                    while (reader.Read())
                    {
                        try
                        {
                            object obj = null;
                            obj = reader[EBidKeywordRules.MinBid.ToString()];
                            // NULL MinBid values are skipped, so they never replace a price
                            // already found; a value Convert.ToDecimal cannot convert throws out
                            // of the delegate.
                            if (obj != DBNull.Value)
                            {
                                price = Convert.ToDecimal(obj);
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                });
            // price is read after GetDataReader returns, so tmpPrice reflects the rows only if the
            // delegate has run during that call.
            tmpPrice = price;

            if (tmpPrice == -1m)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Counts the rows matching wheres; unlike the select builders, it adds no group, sort or
        /// limit clause.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetHaveRuleCount(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString Sql = new MySqlString();
            Sql.Append("SELECT COUNT(*)  FROM " + TableName);
            List<System.Data.SQLite.SQLiteParameter> Param = new List<System.Data.SQLite.SQLiteParameter>();
            MySQLTools.GetWhere(wheres, ref Sql, ref Param);

            return new ICommand
            {
                Connection = connection,
                SqlText = Sql.ToString(),
                Parameters = Param.ToArray()
            };
        }

        /// <summary>
        /// Returns all columns of the rows matching wheres, with no grouping, ordering or limit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetHaveRule(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString Sql = new MySqlString();
            Sql.Append("SELECT * FROM " + TableName);
            List<System.Data.SQLite.SQLiteParameter> Param = new List<System.Data.SQLite.SQLiteParameter>();
            MySQLTools.GetWhere(wheres, ref Sql, ref Param);

            return new ICommand
            {
                Connection = connection,
                SqlText = Sql.ToString(),
                Parameters = Param.ToArray()
            };
        }

        /// <summary>
        /// Fetches only KeyWordID, Ways and OutOfTimeInterval for the rows matching wheres.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetWaysRuleCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString Sql = new MySqlString();
            Sql.Append("SELECT ");
            // Column names come from the enum member names and, unlike the params overload of
            // GetSelectFullCommand, are not bracketed.
            Sql.Append(EBidKeywordRules.KeyWordID.ToString());
            Sql.Append(","+EBidKeywordRules.Ways.ToString());
            Sql.Append("," + EBidKeywordRules.OutOfTimeInterval.ToString());
            Sql.Append(" FROM " + TableName);
            List<System.Data.SQLite.SQLiteParameter> Param = new List<System.Data.SQLite.SQLiteParameter>();
            MySQLTools.GetWhere(wheres, ref Sql, ref Param);

            return new ICommand
            {
                Connection = connection,
                SqlText = Sql.ToString(),
                Parameters = Param.ToArray()
            };
        }

        /// <summary>
        /// Lists the keywords that have at least one rule matching wheres.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ICommand GetKeywordIdCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString Sql = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> Param = new List<System.Data.SQLite.SQLiteParameter>();
            // DISTINCT makes a keyword with several matching rule rows appear only once.
            Sql.Append("SELECT DISTINCT " + EBidKeywordRules.KeyWordID.ToString() + " FROM " + TableName);
            MySQLTools.GetWhere(wheres, ref Sql, ref Param);

            return new ICommand
            {
                Connection = connection,
                SqlText = Sql.ToString(),
                Parameters = Param.ToArray()
            };
        }

        /// <summary>
        /// Unlike the other builders, this method runs the update itself: it opens the SQLite
        /// connection registered for dbKey, builds the update from rules and wheres with
        /// GetUpdateCommand, and returns the bool that SynchroExec reports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SyncUpdateRules(DBKey dbKey, MBidKeywordRules rules, List<SqlWhere> wheres)
        {
            System.Data.Common.DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

            var cmd = GetUpdateCommand(connection, rules, wheres);

            // The same connection object is handed to both GetUpdateCommand and SynchroExec, so
            // the command runs on the connection it was built for; null is passed as the third
            // SynchroExec argument.
            return SynchroExec(connection, cmd, null);
        }
    }
}
