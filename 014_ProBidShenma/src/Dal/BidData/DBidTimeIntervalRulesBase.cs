/*
 * Builds SQL commands for the table named by MBidTimeIntervalRules.TableName: insert, update,
 * delete and select. GetList and ExecuteScalar also run their query through the DBSqliteManager
 * base class. Column names come from MBidTimeIntervalRules.GetColumnString for each
 * EBidTimeIntervalRules member. Enum-typed properties are written as ints and cast back to their
 * enum types when read. Where, group, sort and limit fragments come from MySQLTools and are
 * appended in that fixed order after the table name. The class has no fields, so each call starts
 * from its own fresh text buffer and parameter list and no state carries over between calls.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;

using static Pro.Bidding.Enum.BidEnum;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 竞价，时间间隔规则基本数据操作类
    /// </summary>
    public class DBidTimeIntervalRulesBase:DBSqliteManager
    {
        /// <summary>
        /// Writes the select-list part of GetList's query into sb. Each name comes from the enum
        /// member's ToString(), while the other builders use MBidTimeIntervalRules.GetColumnString.
        /// For example, { KeywordID, MaxBid } gives KeywordID and MaxBid separated by one comma.
        /// </summary>
        protected void getColumnsStr(EBidTimeIntervalRules[] columns,Pro.BidSqlite.MySqlString sb)
        {
            // GetList uses the same null-or-empty test on columns to build its read flags, which
            // keeps the select list and the row mapping in step. In that case the text is "*"
            // followed by a space.
            if(columns == null || columns.Length == 0)
                sb.Append("* ");
            else
            {
                foreach(var x in columns)
                    sb.Append(x.ToString() + ",");
                // RemoveLast(",") is applied to the separator left after the final column name. It
                // runs only in the non-empty branch, so the "* " text is never touched.
                sb.RemoveLast(",");
            }
        }
        /// <summary>
        /// 获取插入指令
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidTimeIntervalRules model)
        {
            // The command text names all 22 columns in a fixed order, then gives an @-placeholder
            // for each column in the same order. Adding or removing a column means changing the
            // column list, the placeholder list and the ps entries together.
            string cmdText = string.Empty;
            List<System.Data.SQLite.SQLiteParameter> ps = new List<System.Data.SQLite.SQLiteParameter>();
            cmdText = "insert into " + MBidTimeIntervalRules.TableName + "("
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalID) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.KeywordID) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Device) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankBegin) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankEnd) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Type) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RankType) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBid) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBidType) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RegionType) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Region) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBid) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Ways) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Priority) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Strategy) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RestorePrice) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalStart) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalEnd) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.CreateTime) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.UpdateTime) + ","
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBidType) + ")"
                + " values(" + "@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalID) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.KeywordID) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Device) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankBegin) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankEnd) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Type) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RankType) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBid) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBidType) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RegionType) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Region) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBid) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Ways) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Priority) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Strategy) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RestorePrice) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalStart) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalEnd) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.CreateTime) + ",@"
                + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.UpdateTime) + ",@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBidType) + ")";
            // Each parameter is named by the bare column string, while the text uses "@" plus that
            // same string, so each value pairs with its placeholder by name. The Add order follows
            // the column order only for readability.
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalID), Value = model.IntervalID });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.KeywordID), Value = model.KeywordID });
            // The enum-typed properties are bound as their int value: Device, Type, MaxBidType,
            // RegionType, Ways, Priority, Strategy and MinBidType. The table therefore stores
            // numbers, and GetList unboxes them back to the enum types.
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Device), Value = (int)model.Device });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankBegin), Value = model.AdRankBegin });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankEnd), Value = model.AdRankEnd });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Type), Value = (int)model.Type });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RankType), Value = model.RankType });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBid), Value = model.MaxBid });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBidType), Value = (int)model.MaxBidType });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate), Value = model.IsEnableEstimate });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RegionType), Value = (int)model.RegionType });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Region), Value = model.Region });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBid), Value = model.MinBid });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Ways), Value = (int)model.Ways });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Priority), Value = (int)model.Priority });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Strategy), Value = (int)model.Strategy });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RestorePrice), Value = model.RestorePrice });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalStart), Value = model.IntervalStart });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalEnd), Value = model.IntervalEnd });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.CreateTime), Value = model.CreateTime });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.UpdateTime), Value = model.UpdateTime });
            ps.Add(new  System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBidType), Value = (int)model.MinBidType });
            // Nothing runs here. The returned ICommand carries the caller's connection, the
            // finished text and the 22 parameters.
            return new ICommand { Connection = connection, SqlText = cmdText, Parameters = ps.ToArray() };
        }
        /// <summary>
        /// 获取列表插入指令
        /// </summary>
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection,List<MBidTimeIntervalRules> models,EInsertPattern pattern = EInsertPattern.single)
        {
            // ps stays empty in this method. MySQLTools.GetSplicingStr writes every value straight
            // into the SQL text as a literal, so the command ends up with an empty parameter
            // array.
            List<System.Data.SQLite.SQLiteParameter> ps = new List<System.Data.SQLite.SQLiteParameter>();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The text opens with the verb chosen by MySQLTools.GetInsertPatternStr for pattern
            // (EInsertPattern.single by default), followed by the table name and the opening
            // bracket of the column list.
            sb.Append(Pro.BidSqlite.MySQLTools.GetInsertPatternStr(pattern)  + " " + MBidTimeIntervalRules.TableName + "(");
            // Columns are listed in the same order as in GetInsertCommand. Each value tuple below
            // must follow exactly this order, because spliced literals have no names to match by.
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalID) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.KeywordID) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Device) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankBegin) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankEnd) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Type) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RankType) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBid) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBidType) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RegionType) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Region) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBid) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Ways) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Priority) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Strategy) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RestorePrice) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalStart) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalEnd) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.CreateTime) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.UpdateTime) + ",");
            sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBidType) + ")");
            // "values" is followed directly by one bracketed tuple per model. Each tuple carries
            // its own trailing comma as the separator.
            sb.Append(" values");
            // Models are written in list order. With two models the text ends as values(...),(...)
            // once the trailing comma is removed after the loop.
            foreach(var x in models)
            {
                // Each tuple follows the column order above, one GetSplicingStr literal per
                // column, with IntervalID first.
                sb.Append("(" + MySQLTools.GetSplicingStr(x.IntervalID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.KeywordID) + ",");
                // Enum fields are spliced as their int value, the same form that GetInsertCommand
                // binds.
                sb.Append(MySQLTools.GetSplicingStr((int)x.Device) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.AdRankBegin) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.AdRankEnd) + ",");
                sb.Append(MySQLTools.GetSplicingStr((int)x.Type) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.RankType) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.MaxBid) + ",");
                sb.Append(MySQLTools.GetSplicingStr((int)x.MaxBidType) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.IsEnableEstimate) + ",");
                sb.Append(MySQLTools.GetSplicingStr((int)x.RegionType) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.Region) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.MinBid) + ",");
                sb.Append(MySQLTools.GetSplicingStr((int)x.Ways) + ",");
                sb.Append(MySQLTools.GetSplicingStr((int)x.Priority) + ",");
                sb.Append(MySQLTools.GetSplicingStr((int)x.Strategy) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.RestorePrice) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.IntervalStart) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.IntervalEnd) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.CreateTime) + ",");
                sb.Append(MySQLTools.GetSplicingStr(x.UpdateTime) + ",");
                // Every tuple ends with "),", so after the loop the text always has one comma more
                // than it needs at its end.
                sb.Append(MySQLTools.GetSplicingStr((int)x.MinBidType) + "),");
            }
            // Drops the final character. After at least one tuple, that character is the comma
            // that followed the last tuple.
            sb.Remove(sb.Length - 1,1);
            // The text is final here, and the Parameters array is the empty one from ps.
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = ps.ToArray() };
        }
        /// <summary>
        /// 获取更新指令
        /// <para>关键词ID是否有替换</para>
        /// <para>设备类型是否有替换</para>
        /// <para>平均排名开始名次是否有替换</para>
        /// <para>平均排名结束名次是否有替换</para>
        /// <para>竞价规则类型是否有替换</para>
        /// <para>排名类型（0:自由排名 1:今日点击率排名 2:昨日展现量排名 3:昨日消耗排名）是否有替换</para>
        /// <para>竞价规则按照价格计算的最大竞价价格是否有替换（0：分  1：元）是否有替换</para>
        /// <para>最高限价移动到第几位是否有替换</para>
        /// <para>如果估价大于出价， 则应该如何重新计算是否有替换（0：不处理 1：估价×up_percent + down_price 2：估价×1.5 + 0.05）是否有替换</para>
        /// <para>区域范围类型是否有替换（1-省份 2-城市）是否有替换</para>
        /// <para>区域范围是否有替换</para>
        /// <para>竞价规则按照价格计算的最小竞价价格是否有替换（0：分  1：元）是否有替换</para>
        /// <para>计价方式（0：cpc竞价 1：cpm竞价）是否有替换</para>
        /// <para>展现优先级（0：标准 1：优先 2：加速）是否有替换</para>
        /// <para>出价策略（0：七天 1：昨天 2：今天）是否有替换</para>
        /// <para>等位出价,下限价-无展现词等位出价,移动到第几位是否有替换</para>
        /// <para>竞价规则的时间区域起   例: 0700 是否有替换</para>
        /// <para>竞价规则的时间区域止   例: 1600 是否有替换</para>
        /// <para>竞价规则的创建时间是否有替换</para>
        /// <para>竞价规则的更新时间是否有替换</para>
        /// <para>最低限价移动到第几位是否有替换</para>
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection,MBidTimeIntervalRules model,List<SqlWhere> wheres)
        {
            // Only the columns whose Is* flag is set on model go into the set list. Each flagged
            // column adds "column=@column," to the text and a parameter with the bare column name
            // to ps.
            MySqlString sb = new MySqlString(2048);
            // isupdate records whether any flag was set. It decides between a real update and the
            // no-op command returned further down.
            bool isupdate = false;
            List<System.Data.SQLite.SQLiteParameter> ps = new List<System.Data.SQLite.SQLiteParameter>();
            // IntervalID has no flag block, so this command never changes it. It appears only in
            // the default where clause, as the key of the row to update.
            sb.Append("update " + MBidTimeIntervalRules.TableName + " set ");
            // Every block follows the same pattern: set isupdate, append the assignment, then add
            // the parameter. Assignments appear in the order of these blocks, not in the order the
            // flags were set on the model.
            if(model.IsKeywordID)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.KeywordID) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.KeywordID) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.KeywordID), Value = model.KeywordID });
            }
            if(model.IsDevice)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Device) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Device) + ",");
                // As in the insert builders, enum properties are bound as their int value.
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Device), Value = (int)model.Device });
            }
            if(model.IsAdRankBegin)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankBegin) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankBegin) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankBegin), Value = model.AdRankBegin });
            }
            if(model.IsAdRankEnd)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankEnd) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankEnd) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankEnd), Value = model.AdRankEnd });
            }
            if(model.IsType)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Type) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Type) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Type), Value = (int)model.Type });
            }
            if(model.IsRankType)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RankType) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RankType) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RankType), Value = model.RankType });
            }
            if(model.IsMaxBid)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBid) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBid) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBid), Value = model.MaxBid });
            }
            if(model.IsMaxBidType)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBidType) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBidType) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBidType), Value = (int)model.MaxBidType });
            }
            // The flag for the IsEnableEstimate column is the property IsIsEnableEstimate, the
            // column name with the Is prefix added. The value is bound as is, without an int cast.
            if(model.IsIsEnableEstimate)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate), Value = model.IsEnableEstimate });
            }
            if(model.IsRegionType)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RegionType) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RegionType) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RegionType), Value = (int)model.RegionType });
            }
            if(model.IsRegion)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Region) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Region) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Region), Value = model.Region });
            }
            if(model.IsMinBid)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBid) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBid) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBid), Value = model.MinBid });
            }
            if(model.IsWays)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Ways) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Ways) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Ways), Value = (int)model.Ways });
            }
            if(model.IsPriority)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Priority) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Priority) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Priority), Value = (int)model.Priority });
            }
            if(model.IsStrategy)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Strategy) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Strategy) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Strategy), Value = (int)model.Strategy });
            }
            if(model.IsRestorePrice)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RestorePrice) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RestorePrice) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RestorePrice), Value = model.RestorePrice });
            }
            if(model.IsIntervalStart)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalStart) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalStart) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalStart), Value = model.IntervalStart });
            }
            if(model.IsIntervalEnd)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalEnd) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalEnd) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalEnd), Value = model.IntervalEnd });
            }
            // CreateTime is written only when IsCreateTime is set. An update that flags only other
            // columns leaves the stored creation time as it was.
            if(model.IsCreateTime)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.CreateTime) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.CreateTime) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.CreateTime), Value = model.CreateTime });
            }
            if(model.IsUpdateTime)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.UpdateTime) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.UpdateTime) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.UpdateTime), Value = model.UpdateTime });
            }
            if(model.IsMinBidType)
            {
                isupdate = true;
                sb.Append( MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBidType) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBidType) + ",");
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBidType), Value = (int)model.MinBidType });
            }
            // Removes the comma after the last assignment. For example, with only IsMaxBid and
            // IsUpdateTime set, the text becomes "update T set M=@M,U=@U", where T is the table
            // name and M and U are the two column strings, and ps holds two parameters.
            sb.RemoveLast(",");
            // " where " is appended before the flag check. When nothing is flagged, this text is
            // thrown away because a different command is returned.
            sb.Append( " where ");
            // With no flag set, the method returns "select 1" with no parameters. Running it
            // changes no rows, and wheres is never looked at.
            if(!isupdate)
            {
                return new ICommand { Connection = connection, SqlText = "select 1" };
            }
            // A null wheres means update by key: the condition is IntervalID equal to
            // model.IntervalID. Any non-null list goes to MySQLTools.GetWhere instead, and
            // model.IntervalID is then not used at all.
            if(wheres == null)
            {
                sb.Append(MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalID) + "=@" + MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalID));
                // The parameter name here is EBidTimeIntervalRules.IntervalID.ToString(), while
                // the placeholder text uses GetColumnString(IntervalID). The two strings must be
                // equal for the key value to pair with its placeholder.
                ps.Add(new System.Data.SQLite.SQLiteParameter { ParameterName = EBidTimeIntervalRules.IntervalID.ToString(), Value = model.IntervalID });
            }
            else
            {
                // GetWhere receives sb and ps by ref, so it can extend the text after " where "
                // and add its own parameters after the set-list ones.
                MySQLTools.GetWhere(wheres, ref sb, ref ps);
            }
            // The parameter array holds the set-list values in block order, followed by the
            // parameters for the where clause.
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = ps.ToArray() };
        }
        /// <summary>
        /// 获取删除指令
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection,List<SqlWhere> wheres)
        {
            // Unlike the update builder, this method appends no " where " text itself. Whatever
            // condition the delete carries, and its parameters, come from MySQLTools.GetWhere.
            MySqlString sb = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> ps = new List<System.Data.SQLite.SQLiteParameter>();
            sb.Append("delete from " + MBidTimeIntervalRules.TableName);
            // sb and ps go in by ref, so the condition text and its parameters land directly in
            // the buffers used for the returned command.
            MySQLTools.GetWhere(wheres, ref sb, ref ps);
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = ps.ToArray() };
        }
        /// <summary>
        /// 获取查询指令
        /// </summary>
        public virtual ICommand GetSelectCommand(DbConnection connection,List<SqlWhere> wheres,List<SqlSort> sorts,SqlGroup group,SqlLimit limit,string column)
        {
            // This overload takes the select list as raw text. The enum overload below takes
            // column members instead.
            MySqlString sb = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> ps = new List<System.Data.SQLite.SQLiteParameter>();
            // column is placed verbatim between select and from, with no GetColumnString mapping.
            // It can therefore be "*", a comma-separated list or an expression such as count(*).
            sb.Append("select " + column + " from " + MBidTimeIntervalRules.TableName);
            // The condition text and its parameters come from MySQLTools.GetWhere through the
            // by-ref sb and ps. Group, sort and limit text then follows.
            MySQLTools.GetWhere(wheres, ref sb, ref ps);
            // Group, sort and limit fragments are appended in that order, directly after the where
            // clause, each as returned by MySQLTools.
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // The command is returned without being run. Its parameters are only those GetWhere
            // added.
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = ps.ToArray() };
        }
        /// <summary>
        /// 获取查询指定列数据的SQL指令
        /// </summary>
        public virtual ICommand GetSelectCommand(DbConnection connection,List<SqlWhere> wheres,List<SqlSort> sorts,SqlGroup group,SqlLimit limit,params EBidTimeIntervalRules[] columns)
        {
            // Builds the select list from enum members through
            // MBidTimeIntervalRules.GetColumnString. After that it appends the same where, group,
            // sort and limit fragments, in the same order, as the string overload.
            MySqlString sb = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> ps = new List<System.Data.SQLite.SQLiteParameter>();
            sb.Append("select ");
            // Calling this overload with no column arguments gives an empty params array, and null
            // is also accepted. Both cases select "*" with no trailing space.
            if(columns == null || columns.Length == 0)
                sb.Append("*");
            else
            {
                foreach(var x in columns)
                    sb.Append(MBidTimeIntervalRules.GetColumnString(x) + ",");
                // Drops the comma after the last column. For example, { Device, MinBid } yields
                // the two column strings joined by a single comma.
                sb.RemoveLast(",");
            }
            // The from clause follows the select list directly, and every later fragment follows
            // it.
            sb.Append(" from " + MBidTimeIntervalRules.TableName);
            MySQLTools.GetWhere(wheres, ref sb, ref ps);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = ps.ToArray() };
        }
        /// <summary>
        /// 查询返回对象集合
        /// </summary>
        public List<MBidTimeIntervalRules> GetList(DbConnection connection,List<SqlWhere> wheres,List<SqlSort> sorts,SqlGroup group,SqlLimit limit,params EBidTimeIntervalRules[] columns)
        {
            // Builds the same query shape as the enum-column GetSelectCommand, but writes the
            // select list through getColumnsStr. It then runs the query and maps each row into a
            // model.
            MySqlString sb = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> ps = new List<System.Data.SQLite.SQLiteParameter>();
            sb.Append("select ");
            // getColumnsStr writes "* " for null or empty columns, otherwise the requested member
            // names separated by commas.
            getColumnsStr(columns, sb);
            sb.Append(" from " + MBidTimeIntervalRules.TableName);
            MySQLTools.GetWhere(wheres, ref sb, ref ps);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // dicBools holds one flag per EBidTimeIntervalRules member, saying whether that column
            // is read from each row. The mapping below tests these flags, not the result set, so
            // the flags must agree with the select list.
            Dictionary<EBidTimeIntervalRules, bool> dicBools = new Dictionary<EBidTimeIntervalRules, bool>();
            // Every flag starts true when columns is null or empty, because "*" then returns all
            // columns. Otherwise every flag starts false.
            foreach(EBidTimeIntervalRules X in Enum.GetValues(typeof(EBidTimeIntervalRules)))
                dicBools[X] = (columns == null || columns.Length == 0);
            // Each requested member is then switched on. With columns { KeywordID, MaxBid }, only
            // those two flags are true, so each row is asked only for those two columns. A
            // duplicate member simply sets the same flag twice.
            if(columns != null)
            {
                foreach(var x in columns)
                    dicBools[x] = true;
            }
            List<MBidTimeIntervalRules> list = new List<MBidTimeIntervalRules>();
            // base.GetDataReader is given the connection, a fresh ICommand built from sb and ps,
            // and a callback. The callback fills list, which this method returns once
            // GetDataReader comes back.
            base.GetDataReader(connection, new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = ps.ToArray() }, (System.Data.Common.DbDataReader reader) =>
            {
                // Reads until Read returns false, producing one model per row in reader order. An
                // empty result leaves list empty rather than null.
                while(reader.Read())
                {
                    // A new model is built for every row, so no values carry over from one row to
                    // the next.
                    MBidTimeIntervalRules model = new MBidTimeIntervalRules();
                    // o holds each column's raw value. A DBNull leaves that property unset, so a
                    // NULL column and an unselected column both keep the model's default value.
                    object o = null;
                    if(dicBools[EBidTimeIntervalRules.IntervalID])
                    {
                        // Each cast below unboxes o, so the value's runtime type must match the
                        // cast. That means Int64 for IntervalID, KeywordID, IntervalStart and
                        // IntervalEnd, Int32 for AdRankBegin, AdRankEnd, RankType,
                        // IsEnableEstimate and Region, Double for MaxBid, MinBid and RestorePrice,
                        // and DateTime for the two times. A mismatch throws InvalidCastException.
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalID)];
                        if(o != DBNull.Value)
                            model.SetIntervalID((Int64)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.KeywordID])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.KeywordID)];
                        if(o != DBNull.Value)
                            model.SetKeywordID((Int64)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.Device])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Device)];
                        if(o != DBNull.Value)
                            model.SetDevice((EDeviceType)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.AdRankBegin])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankBegin)];
                        if(o != DBNull.Value)
                            model.SetAdRankBegin((Int32)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.AdRankEnd])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.AdRankEnd)];
                        if(o != DBNull.Value)
                            model.SetAdRankEnd((Int32)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.Type])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Type)];
                        if(o != DBNull.Value)
                            model.SetType((EBiddingRulesType)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.RankType])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RankType)];
                        if(o != DBNull.Value)
                            model.SetRankType((Int32)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.MaxBid])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBid)];
                        if(o != DBNull.Value)
                            model.SetMaxBid((Double)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.MaxBidType])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MaxBidType)];
                        if(o != DBNull.Value)
                            model.SetMaxBidType((EFixedBidType)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.IsEnableEstimate])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate)];
                        if(o != DBNull.Value)
                            model.SetIsEnableEstimate((Int32)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.RegionType])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RegionType)];
                        if(o != DBNull.Value)
                            model.SetRegionType((ERegionType)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.Region])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Region)];
                        if(o != DBNull.Value)
                            model.SetRegion((Int32)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.MinBid])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBid)];
                        if(o != DBNull.Value)
                            model.SetMinBid((Double)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.Ways])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Ways)];
                        if(o != DBNull.Value)
                            model.SetWays((EBiddingWays)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.Priority])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Priority)];
                        if(o != DBNull.Value)
                            model.SetPriority((EPriority)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.Strategy])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.Strategy)];
                        if(o != DBNull.Value)
                            model.SetStrategy((EBiddingRulesStrategy)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.RestorePrice])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.RestorePrice)];
                        if(o != DBNull.Value)
                            model.SetRestorePrice((Double)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.IntervalStart])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalStart)];
                        if(o != DBNull.Value)
                            model.SetIntervalStart((Int64)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.IntervalEnd])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.IntervalEnd)];
                        if(o != DBNull.Value)
                            model.SetIntervalEnd((Int64)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.CreateTime])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.CreateTime)];
                        if(o != DBNull.Value)
                            model.SetCreateTime((DateTime)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.UpdateTime])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.UpdateTime)];
                        if(o != DBNull.Value)
                            model.SetUpdateTime((DateTime)o);
                    }
                    if(dicBools[EBidTimeIntervalRules.MinBidType])
                    {
                        o = reader[MBidTimeIntervalRules.GetColumnString(EBidTimeIntervalRules.MinBidType)];
                        if(o != DBNull.Value)
                            model.SetMinBidType((EFixedBidType)o);
                    }
                    // The model is added even when every selected column was NULL, so list always
                    // has exactly one entry per row read.
                    list.Add(model);
                }
            });
            // Each returned model has values only in the selected, non-NULL columns. All other
            // fields keep their defaults.
            return list;
        }
        /// <summary>
        /// 查询返回第一行第一列
        /// </summary>
        public object ExecuteScalar(DbConnection connection,List<SqlWhere> wheres,List<SqlSort> sorts,SqlGroup group,SqlLimit limit,string sarchvalue)
        {
            // Builds the same where, group, sort and limit sequence as the select builders. It
            // then runs the query at once through the base class and returns what
            // base.ExecuteScalar gives back.
            MySqlString sb = new MySqlString();
            List<System.Data.SQLite.SQLiteParameter> ps = new List<System.Data.SQLite.SQLiteParameter>();
            sb.Append("select ");
            // sarchvalue is placed verbatim after select, for example count(*) or a single column
            // string. It is not mapped through GetColumnString.
            sb.Append(sarchvalue);
            sb.Append(" from " + MBidTimeIntervalRules.TableName);
            // The condition text and its parameters come from MySQLTools.GetWhere through the
            // by-ref buffers, as in the other query builders.
            MySQLTools.GetWhere(wheres, ref sb, ref ps);
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
           // The object from base.ExecuteScalar is returned unchanged. Converting it to a concrete
           // type is left to the caller.
           return base.ExecuteScalar(connection, new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = ps.ToArray() });
        }
    }
}
