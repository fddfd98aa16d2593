/*
 * Builds SQLite commands for a table of time-interval bid rules and maps its rows into rule
 * models, using TableName, GetColumnString, getColumnsStr and GetDataReader from
 * DBidTimeIntervalRulesBase. GetAutoInsertCommand and GetCheckInIntervalKeywords only assemble an
 * ICommand with its connection, SQL text and parameters; they do not run it.
 * GetRunIntervalRuleList builds a SELECT from a column list and where, group, sort and limit
 * pieces, runs it through GetDataReader and fills one MBidRunTimeIntervalRule per row, reading
 * only the columns it selected. CheckInIntervalKeywords runs the command from
 * GetCheckInIntervalKeywords and collects the KeywordID of every rule row whose minute window
 * contains the given minute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidQH360.Model.BidData;
using System.Data.Common;
using Pro.BidSqlite;
using System.Data.SQLite;
using Pro.BidQH360.Model;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.Bidding.Model;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// Keeps no fields of its own, so each method depends only on its arguments and on the members
    /// of the base class.
    /// </summary>
    public class DBidTimeIntervalRules : DBidTimeIntervalRulesBase
    {
        /// <summary>
        /// 获取“自动”这个分区内的规则的 设置 插入的 指令
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public virtual ICommand GetAutoInsertCommand(DbConnection connection,
            MBidTimeIntervalRules model
            )
        {
            string sqlStr = string.Empty;
            List<SQLiteParameter> pms = new List<SQLiteParameter>();
            // The column list and the placeholder list name the same 22 columns in the same order,
            // and each placeholder is "@" plus the column name, so each value pairs with the
            // parameter of that name added below. IntervalID is not in either list, so this insert
            // gives it no value. Adding a column means adding it in three places: the column list,
            // the placeholder list and the parameter list.
            sqlStr = "INSERT INTO " + TableName
                + "("
                + GetColumnString(EBidTimeIntervalRules.KeywordID)
                + "," + GetColumnString(EBidTimeIntervalRules.Device)
                + "," + GetColumnString(EBidTimeIntervalRules.Type)
                + "," + GetColumnString(EBidTimeIntervalRules.AdRankBegin)
                + "," + GetColumnString(EBidTimeIntervalRules.AdRankEnd)
                + "," + GetColumnString(EBidTimeIntervalRules.RankType)
                + "," + GetColumnString(EBidTimeIntervalRules.MaxBid)
                + "," + GetColumnString(EBidTimeIntervalRules.MaxBidType)
                + "," + GetColumnString(EBidTimeIntervalRules.IsEnableEstimate)
                + "," + GetColumnString(EBidTimeIntervalRules.RegionType)
                + "," + GetColumnString(EBidTimeIntervalRules.Region)
                + "," + GetColumnString(EBidTimeIntervalRules.DefaultRegion)
                + "," + GetColumnString(EBidTimeIntervalRules.MinBid)
                + "," + GetColumnString(EBidTimeIntervalRules.Ways)
                + "," + GetColumnString(EBidTimeIntervalRules.Priority)
                + "," + GetColumnString(EBidTimeIntervalRules.Strategy)
                + "," + GetColumnString(EBidTimeIntervalRules.RestorePrice)
                + "," + GetColumnString(EBidTimeIntervalRules.IntervalStart)
                + "," + GetColumnString(EBidTimeIntervalRules.IntervalEnd)
                + "," + GetColumnString(EBidTimeIntervalRules.CreateTime)
                + "," + GetColumnString(EBidTimeIntervalRules.UpdateTime)
                + "," + GetColumnString(EBidTimeIntervalRules.MinBidType)
                + ")values("
                + "@" + GetColumnString(EBidTimeIntervalRules.KeywordID)
                + ",@" + GetColumnString(EBidTimeIntervalRules.Device)
                + ",@" + GetColumnString(EBidTimeIntervalRules.Type)
                + ",@" + GetColumnString(EBidTimeIntervalRules.AdRankBegin)
                + ",@" + GetColumnString(EBidTimeIntervalRules.AdRankEnd)
                + ",@" + GetColumnString(EBidTimeIntervalRules.RankType)
                + ",@" + GetColumnString(EBidTimeIntervalRules.MaxBid)
                + ",@" + GetColumnString(EBidTimeIntervalRules.MaxBidType)
                + ",@" + GetColumnString(EBidTimeIntervalRules.IsEnableEstimate)
                + ",@" + GetColumnString(EBidTimeIntervalRules.RegionType)
                + ",@" + GetColumnString(EBidTimeIntervalRules.Region)
                + ",@" + GetColumnString(EBidTimeIntervalRules.DefaultRegion)
                + ",@" + GetColumnString(EBidTimeIntervalRules.MinBid)
                + ",@" + GetColumnString(EBidTimeIntervalRules.Ways)
                + ",@" + GetColumnString(EBidTimeIntervalRules.Priority)
                + ",@" + GetColumnString(EBidTimeIntervalRules.Strategy)
                + ",@" + GetColumnString(EBidTimeIntervalRules.RestorePrice)
                + ",@" + GetColumnString(EBidTimeIntervalRules.IntervalStart)
                + ",@" + GetColumnString(EBidTimeIntervalRules.IntervalEnd)
                + ",@" + GetColumnString(EBidTimeIntervalRules.CreateTime)
                + ",@" + GetColumnString(EBidTimeIntervalRules.UpdateTime)
                + ",@" + GetColumnString(EBidTimeIntervalRules.MinBidType)
                + ")";

            // Enum fields (Device, RegionType, Ways, Priority, Strategy) are cast to int so they
            // are bound as integers. The other values are bound as the model holds them. Parameter
            // order does not have to match the column order because each parameter is paired by
            // name.
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.KeywordID), Value = model.KeywordID });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.Device), Value = (int)model.Device });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.Type), Value = model.Type });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.AdRankBegin), Value = model.AdRankBegin });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.AdRankEnd), Value = model.AdRankEnd });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.RankType), Value = model.RankType });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.MaxBid), Value = model.MaxBid });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.MaxBidType), Value = model.MaxBidType });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.IsEnableEstimate), Value = model.IsEnableEstimate });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.RegionType), Value = (int)model.RegionType });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.Region), Value = model.Region });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.DefaultRegion), Value = model.DefaultRegion });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.MinBid), Value = model.MinBid });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.Ways), Value = (int)model.Ways });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.Priority), Value = (int)model.Priority });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.Strategy), Value = (int)model.Strategy });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.RestorePrice), Value = model.RestorePrice });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.IntervalStart), Value = model.IntervalStart });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.IntervalEnd), Value = model.IntervalEnd });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.CreateTime), Value = model.CreateTime });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.UpdateTime), Value = model.UpdateTime });
            pms.Add(new SQLiteParameter() { ParameterName = GetColumnString(EBidTimeIntervalRules.MinBidType), Value = model.MinBidType });


            // The command is returned unexecuted; the caller chooses when to run it on the
            // connection.
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = sqlStr,
                Parameters = pms.ToArray(),

            };
            return command;
        }
        /// <summary>
        /// 获取某个时间段规则
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public List<MBidRunTimeIntervalRule> GetRunIntervalRuleList(DbConnection connection,
          List<SqlWhere> wheres,
          List<SqlSort> sorts,
          SqlGroup group,
          SqlLimit limit,
          params EBidTimeIntervalRules[] columns)
        {
            // The builder collects the whole statement, and its ToString becomes the command text
            // further down.
            MySqlString sqlStr = new MySqlString();
            List<SQLiteParameter> pms = new List<SQLiteParameter>();
            sqlStr.Append("SELECT ");

            // The column list written here has to agree with the dicBools map built below, which
            // decides which columns the reader asks for.
            getColumnsStr(columns, sqlStr);

            sqlStr.Append(" FROM " + TableName);

            // GetWhere appends the WHERE text and adds its values to pms through ref. That is why
            // pms is converted to an array only after this call, when the command is built.
            MySQLTools.GetWhere(wheres, ref sqlStr, ref pms);

            // The clause order is fixed as WHERE, group, sort, limit. Each helper returns only its
            // own fragment, so the order of these appends decides the order in the SQL.
            sqlStr.Append(MySQLTools.GroupToString(group));
            sqlStr.Append(MySQLTools.SortToString(sorts));
            sqlStr.Append(MySQLTools.LimitToString(limit));
            // dicBools records, for every enum member, whether the row mapper may read that
            // column. A null or empty columns array sets every entry to true. Otherwise every
            // entry starts false and only the requested ones are switched on. For example, columns
            // = {KeywordID, IntervalStart} reads just those two, and every other field keeps its
            // default. Asking the reader for a column that is not in the result set would fail, so
            // this map must follow the column list.
            Dictionary<EBidTimeIntervalRules, bool> dicBools = new Dictionary<EBidTimeIntervalRules, bool>();
            foreach (EBidTimeIntervalRules column in System.Enum.GetValues(typeof(EBidTimeIntervalRules)))
            {
                dicBools[column] = (columns == null || columns.Length == 0);
            }

            // With columns null this loop is skipped, and the map is already all true from the
            // loop above.
            if (columns != null)
            {
                foreach (EBidTimeIntervalRules column in columns)
                {
                    // A column listed twice just sets the same entry to true again, so duplicates
                    // do no harm.
                    dicBools[column] = true;
                }
            }

            List<MBidRunTimeIntervalRule> list = new List<MBidRunTimeIntervalRule>();
            GetDataReader(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sqlStr.ToString(),
                Parameters = pms.ToArray()
            }, (reader) =>
            {
                // Each row becomes a new item. A field is set only when its column was selected
                // and its value is not DBNull, so a NULL column leaves that property at the
                // model's default.
                while (reader.Read())
                {
                    MBidRunTimeIntervalRule newitem = new MBidRunTimeIntervalRule();

                    object databaseValue = null;
                    // The (long) and (int) casts unbox the reader value, so they need the boxed
                    // value to be exactly that type. A column whose boxed type differs would throw
                    // InvalidCastException rather than being converted.
                    if (dicBools[EBidTimeIntervalRules.IntervalID])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.IntervalID)];
                        if (databaseValue != DBNull.Value)
                            newitem.IntervalID = (long)databaseValue;
                    }

                    if (dicBools[EBidTimeIntervalRules.KeywordID])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.KeywordID)];
                        if (databaseValue != DBNull.Value)
                            newitem.KeywordID = (long)databaseValue;
                    }

                    // An unboxing cast to an enum works when the boxed value has the enum's
                    // underlying integer type. It maps whatever number is stored, even one with no
                    // named member.
                    if (dicBools[EBidTimeIntervalRules.Device])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.Device)];
                        if (databaseValue != DBNull.Value)
                            newitem.Device = (EDeviceType)databaseValue;
                    }

                    // AdRankBegin and AdRankEnd are read as int, unlike the id columns above,
                    // which are read as long.
                    if (dicBools[EBidTimeIntervalRules.AdRankBegin])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.AdRankBegin)];
                        if (databaseValue != DBNull.Value)
                            newitem.AdRankBegin = (int)databaseValue;
                    }

                    if (dicBools[EBidTimeIntervalRules.AdRankEnd])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.AdRankEnd)];
                        if (databaseValue != DBNull.Value)
                            newitem.AdRankEnd = (int)databaseValue;
                    }
                    // Type and MinBidType are written by the insert command, but this mapper never
                    // copies them into the result item, even when they are selected.
                    if (dicBools[EBidTimeIntervalRules.RankType])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.RankType)];
                        if (databaseValue != DBNull.Value)
                            newitem.RankType = (int)databaseValue;
                    }

                    // Money columns go through Convert.ToDecimal, which accepts any numeric boxed
                    // type, so a value stored as integer or real both map.
                    if (dicBools[EBidTimeIntervalRules.MaxBid])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.MaxBid)];
                        if (databaseValue != DBNull.Value)
                            newitem.MaxBid = Convert.ToDecimal(databaseValue);
                    }

                    // MaxBidType was bound as model.MaxBidType on insert and is read back here by
                    // an unboxing cast to EFixedBidType.
                    if (dicBools[EBidTimeIntervalRules.MaxBidType])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.MaxBidType)];
                        if (databaseValue != DBNull.Value)
                            newitem.MaxBidType = (EFixedBidType)databaseValue;
                    }

                    if (dicBools[EBidTimeIntervalRules.IsEnableEstimate])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.IsEnableEstimate)];
                        if (databaseValue != DBNull.Value)
                            newitem.IsEnableEstimate = (int)databaseValue;
                    }

                    // RegionType was stored as an int on insert and is turned back into
                    // ERegionType here.
                    if (dicBools[EBidTimeIntervalRules.RegionType])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.RegionType)];
                        if (databaseValue != DBNull.Value)
                            newitem.RegionType = (ERegionType)databaseValue;
                    }
                    if (dicBools[EBidTimeIntervalRules.Region])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.Region)];
                        if (databaseValue != DBNull.Value)
                            newitem.Region = (int)databaseValue;
                    }
                    if (dicBools[EBidTimeIntervalRules.DefaultRegion])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.DefaultRegion)];
                        if (databaseValue != DBNull.Value)
                            newitem.DefaultRegion = (int)databaseValue;
                    }

                    // MinBid is converted like MaxBid. MinBidType, which the insert writes next to
                    // it, is not read.
                    if (dicBools[EBidTimeIntervalRules.MinBid])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.MinBid)];
                        if (databaseValue != DBNull.Value)
                            newitem.MinBid = Convert.ToDecimal(databaseValue);
                    }


                    // Ways, Priority and Strategy were each bound as (int) in GetAutoInsertCommand
                    // and come back here as their enum types.
                    if (dicBools[EBidTimeIntervalRules.Ways])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.Ways)];
                        if (databaseValue != DBNull.Value)
                            newitem.Ways = (EBiddingWays)databaseValue;
                    }

                    if (dicBools[EBidTimeIntervalRules.Priority])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.Priority)];
                        if (databaseValue != DBNull.Value)
                            newitem.Priority = (EPriority)databaseValue;
                    }

                    if (dicBools[EBidTimeIntervalRules.Strategy])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.Strategy)];
                        if (databaseValue != DBNull.Value)
                            newitem.Strategy = (EBiddingRulesStrategy)databaseValue;
                    }

                    if (dicBools[EBidTimeIntervalRules.RestorePrice])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.RestorePrice)];
                        if (databaseValue != DBNull.Value)
                            newitem.RestorePrice = Convert.ToDecimal(databaseValue);
                    }

                    // IntervalStart and IntervalEnd are the minute bounds that
                    // GetCheckInIntervalKeywords compares against currminute.
                    if (dicBools[EBidTimeIntervalRules.IntervalStart])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.IntervalStart)];
                        if (databaseValue != DBNull.Value)
                            newitem.IntervalStart = (long)databaseValue;
                    }

                    if (dicBools[EBidTimeIntervalRules.IntervalEnd])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.IntervalEnd)];
                        if (databaseValue != DBNull.Value)
                            newitem.IntervalEnd = (long)databaseValue;
                    }
                    // CreateTime and UpdateTime use a direct DateTime cast, so the reader has to
                    // return them as DateTime values.
                    if (dicBools[EBidTimeIntervalRules.CreateTime])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.CreateTime)];
                        if (databaseValue != DBNull.Value)
                            newitem.CreateTime = (DateTime)databaseValue;
                    }
                    if (dicBools[EBidTimeIntervalRules.UpdateTime])
                    {
                        databaseValue = reader[GetColumnString(EBidTimeIntervalRules.UpdateTime)];
                        if (databaseValue != DBNull.Value)
                            newitem.UpdateTime = (DateTime)databaseValue;
                    }

                    // Rows are added in reader order, which follows the sort clause when one was
                    // given.
                    list.Add(newitem);
                }
            });
            return list;
        }
        /// <summary>
        /// 获取在规则时间内的关键词ID
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wckwids"></param>
        /// <param name="currminute"></param>
        /// <returns></returns>
        public virtual ICommand GetCheckInIntervalKeywords(DbConnection connection,
            List<long> wckwids, int currminute
            )
        {
            string sqlStr = string.Empty;
            List<SQLiteParameter> pms = new List<SQLiteParameter>();
            // A rule matches when its KeywordID is in the list and IntervalStart <= currminute <
            // IntervalEnd. This makes the window half-open: a rule with 480 and 540 matches
            // currminute 480 but not 540. The ids and the minute are joined into the SQL text as
            // numbers, so pms stays empty. An empty wckwids produces "in ()", which SQLite accepts
            // and which matches no row.
            sqlStr = "select * from " + TableName + " where "
                + GetColumnString(EBidTimeIntervalRules.KeywordID) + " in (" + string.Join(",", wckwids) + ")"
                + " and " + GetColumnString(EBidTimeIntervalRules.IntervalStart) + "<= " + currminute.ToString()
                + " and " + currminute.ToString() + " <" + GetColumnString(EBidTimeIntervalRules.IntervalEnd)
                ;
            // The command carries an empty parameter array because every value is already part of
            // the SQL text.
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = sqlStr,
                Parameters = pms.ToArray(),

            };
            return command;
        }

        /// <summary>
        /// 获取在规则时间内的关键词ID
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="wckwids"></param>
        /// <param name="currminute"></param>
        /// <returns></returns>
        public List<long> CheckInIntervalKeywords(DbConnection connection,
            List<long> wckwids, int currminute)
        {
            var rkwids = new List<long>();
            // The query built by GetCheckInIntervalKeywords returns whole rows; only KeywordID is
            // taken from each one.
            var command = GetCheckInIntervalKeywords(connection, wckwids, currminute);
            GetDataReader(connection, command, (reader) =>
            {
                // A keyword with several rules whose windows contain currminute appears once per
                // matching row, so the returned list can repeat ids.
                while (reader.Read())
                {
                    object databaseValue = null;
                    // No DBNull check is needed here: a row with a NULL KeywordID cannot satisfy
                    // the IN filter, so every returned KeywordID has a value.
                    databaseValue = reader[GetColumnString(EBidTimeIntervalRules.KeywordID)];
                    rkwids.Add((long)databaseValue);
                }
            });
            // Ids come back in whatever order SQLite returns the rows, since the query has no
            // ORDER BY. An empty list means no keyword has a rule covering currminute.
            return rkwids;
        }
    }
}
