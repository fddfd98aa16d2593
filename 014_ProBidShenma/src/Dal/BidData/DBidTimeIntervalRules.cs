/*
 * Data access for the time-interval rule table over SQLite. One method turns a rule model into a
 * parameterised INSERT command without running it. Another builds a SELECT from caller-supplied
 * filter, group, sort, limit and column choices, then maps each row into a runtime rule object. A
 * pair of methods finds which of a given set of keyword ids have a matching rule at a given point.
 * Commands are ICommand values carrying the connection, SQL text and parameter array; the read
 * methods pass them to the base class GetDataReader and fill their result lists inside the reader
 * callback.
 */
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 分时规则表数据访问类
    /// </summary>
    public class DBidTimeIntervalRules : DBidTimeIntervalRulesBase
    {
        /// <summary>
        /// Alias for the model's table name, used by the insert and the list query so both build
        /// their SQL against the same table text.
        /// </summary>
        private const string TALE_EBidTimeIntervalRules = MBidTimeIntervalRules.TableName;

        #region 插入数据
        /// <summary>
        /// Builds, but does not execute, an INSERT for one rule: the SQL names 21 columns with a
        /// matching @-placeholder for each, and one SQLiteParameter is added per column in the same
        /// order. IntervalID is not in the column list, so the stored row's IntervalID is whatever
        /// the table assigns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetAutoInsertCommand(DbConnection connection, MBidTimeIntervalRules model)
        {
            string sql = string.Empty;
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Every column name and placeholder name comes from GetColumnString, which ties the
            // SQL text and the parameter names below to the same enum members. Adding a column
            // means touching three places (the column list, the VALUES list and a parameters.Add);
            // otherwise the statement and its parameters no longer line up.
            sql = $@"INSERT INTO {TALE_EBidTimeIntervalRules}(
               {MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.KeywordID)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Device)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Type)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.AdRankBegin)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.AdRankEnd)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RankType)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MaxBid)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MaxBidType)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IsEnableEstimate)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RegionType)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Region)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MinBid)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Ways)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Priority)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Strategy)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RestorePrice)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IntervalStart)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IntervalEnd)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.CreateTime)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.UpdateTime)}
              ,{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MinBidType)})
            VALUES (
              @{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.KeywordID)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Device)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Type)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.AdRankBegin)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.AdRankEnd)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RankType)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MaxBid)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MaxBidType)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IsEnableEstimate)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RegionType)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Region)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MinBid)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Ways)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Priority)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Strategy)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RestorePrice)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IntervalStart)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IntervalEnd)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.CreateTime)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.UpdateTime)}
              ,@{MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MinBidType)});";

            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.KeywordID), Value = model.KeywordID });
            // Device is stored as its integer value. The same explicit int cast is applied to
            // RegionType, Ways, Priority and Strategy, while every other field is passed as the
            // model holds it.
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Device), Value = (int)model.Device });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Type), Value = model.Type });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.AdRankBegin), Value = model.AdRankBegin });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.AdRankEnd), Value = model.AdRankEnd });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RankType), Value = model.RankType });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MaxBid), Value = model.MaxBid });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MaxBidType), Value = model.MaxBidType });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IsEnableEstimate), Value = model.IsEnableEstimate });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RegionType), Value = (int)model.RegionType });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Region), Value = model.Region });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MinBid), Value = model.MinBid });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Ways), Value = (int)model.Ways });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Priority), Value = (int)model.Priority });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Strategy), Value = (int)model.Strategy });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RestorePrice), Value = model.RestorePrice });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IntervalStart), Value = model.IntervalStart });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IntervalEnd), Value = model.IntervalEnd });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.CreateTime), Value = model.CreateTime });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.UpdateTime), Value = model.UpdateTime });
            parameters.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MinBidType), Value = model.MinBidType });
            // The parameter list is turned into an array for the command. The connection travels
            // with the command, and the caller is responsible for running it.
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = parameters.ToArray() };
        }
        #endregion

        #region 获取时间间隔规则列表


        /// <summary>
        /// 获取时间间隔规则运行期实体列表
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Bidding.Model.MBidRunTimeIntervalRule> GetRunIntervalRuleList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EBidTimeIntervalRules[] columns)
        {
            // DicBools records, for each member of the column enum, whether the row loop should
            // map that column into the model.
            Dictionary<ColumnName.EBidTimeIntervalRules, bool> DicBools = new Dictionary<ColumnName.EBidTimeIntervalRules, bool>();

            // Every enum member gets a key first, so the indexer lookups in the row loop never
            // miss a key. With columns null or empty, each entry becomes true and every mapped
            // column is read.
            foreach (ColumnName.EBidTimeIntervalRules item in Enum.GetValues(typeof(ColumnName.EBidTimeIntervalRules)))
                DicBools[item] = columns == null || columns.Length == 0;
            if (columns != null)
            {
                // With columns {KeywordID, MaxBid}, every entry starts false and this loop turns
                // only those two true, so all other properties keep their defaults. A duplicate in
                // columns simply sets the same entry true again.
                foreach (ColumnName.EBidTimeIntervalRules item in columns)
                    DicBools[item] = true;
            }

            // The statement is built in a fixed order: SELECT, column list, FROM, WHERE, GROUP BY,
            // ORDER BY, LIMIT. The parameters list receives only what GetWhere adds, because the
            // other clauses are appended as plain text.
            MySqlString myString = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            myString.Append(" SELECT ");
            //获取输出字段拼接
            getColumnsStr(columns, myString);
            myString.Append($" FROM {TALE_EBidTimeIntervalRules} ");
            // GetWhere may append condition text and add SQLite parameters. It must run before the
            // group, sort and limit clauses, because SQL expects WHERE to come first in the
            // statement.
            MySQLTools.GetWhere(wheres, ref myString, ref parameters);
            // SQL requires grouping before ordering and ordering before LIMIT, so these three
            // appends must keep this order. Each helper's returned string is appended exactly as
            // returned.
            myString.Append(MySQLTools.GroupToString(group));
            myString.Append(MySQLTools.SortToString(sorts));
            myString.Append(MySQLTools.LimitToString(limit));
            List<Bidding.Model.MBidRunTimeIntervalRule> list = new List<Bidding.Model.MBidRunTimeIntervalRule>();
            // The list is filled by the callback handed to GetDataReader and returned after that
            // call. Rows arrive in the order the query yields them, which follows sorts when any
            // are given.
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = myString.ToString(), Parameters = parameters.ToArray() }, (reader) =>
            {
                while (reader.Read())
                {
                    // Each row gets a new runtime rule. A property is set only when its DicBools
                    // entry is true and the cell is not DBNull, so unselected or null columns
                    // leave the model's default value.
                    Bidding.Model.MBidRunTimeIntervalRule model = new Bidding.Model.MBidRunTimeIntervalRule();
                    // objvalue is reused for every column of the row. Each block overwrites it
                    // before testing, so a value left over from the previous column is never read.
                    object objvalue = null;
                    if (DicBools[ColumnName.EBidTimeIntervalRules.IntervalID])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IntervalID)];
                        // (long) here is an unboxing cast, so it succeeds only when the reader
                        // returns a boxed Int64. The (int) casts below likewise need a boxed
                        // Int32.
                        if (objvalue != DBNull.Value) model.IntervalID = (long)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.KeywordID])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.KeywordID)];
                        if (objvalue != DBNull.Value) model.KeywordID = (long)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.Device])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Device)];
                        // Casting a boxed value straight to an enum type unboxes it as the enum's
                        // underlying integer type, so the stored number becomes the enum member
                        // with that value even if no named member has it.
                        if (objvalue != DBNull.Value) model.Device = (Bidding.Enum.BidEnum.EDeviceType)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.AdRankBegin])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.AdRankBegin)];
                        if (objvalue != DBNull.Value) model.AdRankBegin = (int)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.AdRankEnd])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.AdRankEnd)];
                        if (objvalue != DBNull.Value) model.AdRankEnd = (int)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.RankType])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RankType)];
                        if (objvalue != DBNull.Value) model.RankType = (int)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.MaxBid])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MaxBid)];
                        // Convert.ToDecimal accepts any IConvertible numeric value the reader
                        // returns; for example, a stored 1.5 read as Double becomes 1.5m. The
                        // price fields MaxBid, MinBid and RestorePrice therefore do not depend on
                        // the exact boxed type, unlike the unboxing casts.
                        if (objvalue != DBNull.Value) model.MaxBid = Convert.ToDecimal(objvalue);
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.MaxBidType])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MaxBidType)];
                        if (objvalue != DBNull.Value) model.MaxBidType = (Bidding.Enum.BidEnum.EFixedBidType)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.IsEnableEstimate])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IsEnableEstimate)];
                        if (objvalue != DBNull.Value) model.IsEnableEstimate = (int)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.RegionType])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RegionType)];
                        if (objvalue != DBNull.Value) model.RegionType = (Bidding.Enum.BidEnum.ERegionType)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.Region])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Region)];
                        if (objvalue != DBNull.Value) model.Region = (int)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.MinBid])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.MinBid)];
                        if (objvalue != DBNull.Value) model.MinBid = Convert.ToDecimal(objvalue);
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.Ways])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Ways)];
                        if (objvalue != DBNull.Value) model.Ways = (Bidding.Enum.BidEnum.EBiddingWays)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.Priority])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Priority)];
                        if (objvalue != DBNull.Value) model.Priority = (Bidding.Enum.BidEnum.EPriority)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.Strategy])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.Strategy)];
                        if (objvalue != DBNull.Value) model.Strategy = (Bidding.Enum.BidEnum.EBiddingRulesStrategy)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.RestorePrice])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.RestorePrice)];
                        if (objvalue != DBNull.Value) model.RestorePrice = Convert.ToDecimal(objvalue);
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.IntervalStart])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IntervalStart)];
                        // IntervalStart and IntervalEnd are read as long here. The check query
                        // further down compares the same columns with an int value written into
                        // its SQL.
                        if (objvalue != DBNull.Value) model.IntervalStart = (long)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.IntervalEnd])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.IntervalEnd)];
                        if (objvalue != DBNull.Value) model.IntervalEnd = (long)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.CreateTime])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.CreateTime)];
                        // CreateTime and UpdateTime are unboxed to DateTime, so the reader must
                        // hand back a boxed DateTime for these columns.
                        if (objvalue != DBNull.Value) model.CreateTime = (DateTime)objvalue;
                    }
                    if (DicBools[ColumnName.EBidTimeIntervalRules.UpdateTime])
                    {
                        objvalue = reader[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.UpdateTime)];
                        if (objvalue != DBNull.Value) model.UpdateTime = (DateTime)objvalue;
                    }
                    // Every row read is added, including rows whose selected cells were all null.
                    list.Add(model);
                }
            });
            // An empty result set yields an empty list, never null.
            return list;
        }
        #endregion

        /// <summary>
        /// Builds a query returning the KeywordID of every rule whose KeywordID is in wckwids,
        /// whose Type and Device both equal 1, and whose interval contains currminute. The ids and
        /// the minute are written into the SQL text itself, so the parameter array stays empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetCheckInIntervalKeywords(DbConnection connection, List<long> wckwids, int currminute)
        {
            string sql = string.Empty;
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Both bounds are inclusive. With wckwids [5, 9] and currminute 630, the text reads
            // "KeywordID in (5,9) ... IntervalStart<=630 and IntervalEnd>=630", so a rule from 600
            // to 630 matches and one from 631 to 700 does not. Table and column names are literal
            // here rather than taken from the constants the other methods use, so a schema rename
            // has to be repeated in this text.
            sql = $@"SELECT KeywordID FROM EBidTimeIntervalRules  where KeywordID in ({string.Join(",",wckwids)}) and type ==1 and IntervalStart<={currminute}  and IntervalEnd>={currminute} and Device = 1 ;";
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = parameters.ToArray() };
        }
        /// <summary>
        /// 筛选移动端规则
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wckwids"></param>
        /// <param name="currminute"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<long> CheckInIntervalKeywords(DbConnection connection, List<long> wckwids, int currminute)
        {
            // The result has one entry per matching row, not per keyword. A keyword with two rules
            // covering currminute appears twice, and a keyword with none is absent. Order is
            // whatever the query yields, because no ORDER BY is given.
            List<long> rkwids = new List<long>();

            // The command comes from the virtual GetCheckInIntervalKeywords, so a subclass
            // overriding that method changes the query this method runs. The reading code below
            // still expects a KeywordID column in the result.
            var command = GetCheckInIntervalKeywords(connection, wckwids,currminute);

            GetDataReader(connection,command, (p) =>
            {
                while (p.Read())
                {
                    Bidding.Model.MBidRunTimeIntervalRule model = new Bidding.Model.MBidRunTimeIntervalRule();
                    object objvalue = null;
                    objvalue = p[MBidTimeIntervalRules.GetColumnString(ColumnName.EBidTimeIntervalRules.KeywordID)];
                    // KeywordID is the only column read, looked up by the same GetColumnString
                    // name used elsewhere and unboxed directly to long.
                    rkwids.Add( (long)objvalue);
                }
            });
            // With no matching rows, the returned list is empty rather than null.
            return rkwids;
        }
    }
}
