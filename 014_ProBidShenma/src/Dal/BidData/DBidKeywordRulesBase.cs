/*
 * Builds SQLite command objects for the BidKeywordRules table from MBidKeywordRules models, and
 * runs reads through the inherited DBSqliteManager. There are two insert paths:
 * GetInsertBySplicingCommand writes every value of many models as text into one multi-row
 * statement, while GetInsertCommand binds all 70 columns of a single model as named parameters.
 * GetUpdateCommand writes only the columns whose flag is set on the model, and matches the row by
 * KeyWordID when no conditions are given. Delete and select take their conditions from
 * MySQLTools.GetWhere. GetList and ExecuteScalar both build their SQL with GetSelectCommand and
 * hand it to the base class; GetList also records the chosen columns in a KeywordRulesReader so
 * the row parser knows which fields exist. The insert, update and delete builders return an
 * ICommand holding connection, SQL text and parameters, and the code here does not run those
 * commands.
 */
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Pro.BidShenma.Dal.BidData
{
    public partial class DBidKeywordRulesBase : DBSqliteManager
    {
        #region 拼接插入列表
        /// <summary>
        /// This attribute stops the JIT from inlining this method into its callers, so the method
        /// keeps its own frame. The method is virtual, so a derived class can replace the way the
        /// whole multi-row statement is built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MBidKeywordRules> models, EInsertPattern pattern = EInsertPattern.Ordinary)
        {
            // No parameter is ever added to this list, so the returned command carries an empty
            // parameter array. Every value is written straight into the SQL text by
            // MySQLTools.GetSplicingStr instead.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // One builder holds the whole statement: the head, the column list, then one
            // parenthesised value group per model.
            StringBuilder builder = new StringBuilder();
            // GetInsertPatternStr turns the chosen pattern (Ordinary by default) into the
            // statement head. The Tablename constant then adds " INTO BidKeywordRules(" and its
            // leading space keeps it apart from that head. This path takes the table name from the
            // constant, while the other commands use MBidKeywordRules.TableName, so a table rename
            // has to change both.
            builder.Append($"{MySQLTools.GetInsertPatternStr(pattern)}{Tablename}(");
            // The column list fixes the order of the values. Each value appended in the loop below
            // must sit at the same position as its column here, so adding, removing or reordering
            // a column means the same change at the matching place in the loop. If the two lists
            // drift apart, values land in the wrong columns or the statement gets a column-count
            // mismatch.
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.KeyWordID)},");
            // Device is an enum on the model, yet only its column name appears here. The loop
            // casts the value to int, so the column receives the number.
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Device)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RegionType)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Region)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.DefaultRegion)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Ways)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Step)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BidStepSize)},");
            // Type, Priority, Strategy, MaxBidType, VirtualHeightType, the pause and status
            // fields, the position fields and the last three columns are all enums on the model.
            // Each one is cast to int in the value loop, just as in the parameter insert and the
            // update.
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Type)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Priority)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MinBid)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBid)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.AdRankBegin)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.AdRankEnd)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RankType)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RivalUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RivalType)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.ScheduleInterval)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Strategy)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBidType)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBidPCPrice)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RestorePrice)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.KeywordLevel)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.VirtualHeight)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.VirtualHeightType)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BiddingPause)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CompleteStatus)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BiddingStatus)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OrgPostion)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OrgRank)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CurrentPostion)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CurrentRank)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OrgMobilePostion)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBidMBPrice)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OrgMobileRank)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CurrentMobilePostion)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CurrentMobileRank)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.PreAdUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.LastAdUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BidUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.PostionChange)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.PCSnapShotPath)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MBSnapShotPath)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.SeoDomains)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.SeoPosition)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.SeoStrategy)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.StartDate)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.EndDate)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OptHours)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.IsEnableEstimate)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.ReplaceKeyword)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RuleDescript)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RepeatTag)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Folderuuid)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FinishTaskuuid)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FinishDate)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.DBIndex)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FirstAdUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.SecAdUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.ThdAdUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FourAdUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FifAdUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OtherAdUrl)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CreateTime)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.UpdateTime)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Tabs)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.TabNum)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OutOfTimeInterval)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RuleMode)},");
            // MinBidType is the final column and the one entry with no trailing comma, so the
            // column list closes cleanly with the parenthesis on the next line.
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MinBidType)}");
            // The first value group follows " VALUES" directly, with no separator in between, and
            // later groups are divided by the comma that ends each group.
            builder.Append($") VALUES");
            // Each model becomes one value group, in list order. The list is only read, and its
            // items are not changed.
            foreach (var item in models)
            {
                // The first value opens the group with "( " and has no leading comma. Every later
                // value adds its own leading ",", so the group never starts with a stray
                // separator.
                builder.Append($"( {MySQLTools.GetSplicingStr(item.KeyWordID)}");
                // Enum values are cast to int before formatting, so GetSplicingStr gets the number
                // and not the member name. This matches the (int) casts in GetInsertCommand and
                // GetUpdateCommand, so a row stores the same form whichever path wrote it.
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.Device)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.RegionType)}");
                // Non-enum properties go to GetSplicingStr as they are, and the compile-time type
                // of each property picks the overload. How strings, numbers and dates are quoted
                // or formatted is decided entirely inside MySQLTools.
                builder.Append($",{MySQLTools.GetSplicingStr(item.Region)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.DefaultRegion)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.Ways)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.Step)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.BidStepSize)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.Type)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.Priority)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.MinBid)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.MaxBid)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.AdRankBegin)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.AdRankEnd)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.RankType)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.RivalUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.RivalType)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.ScheduleInterval)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.Strategy)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.MaxBidType)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.MaxBidPCPrice)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.RestorePrice)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.KeywordLevel)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.VirtualHeight)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.VirtualHeightType)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.BiddingPause)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.CompleteStatus)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.BiddingStatus)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.OrgPostion)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.OrgRank)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.CurrentPostion)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.CurrentRank)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.OrgMobilePostion)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.MaxBidMBPrice)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.OrgMobileRank)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.CurrentMobilePostion)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.CurrentMobileRank)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.PreAdUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.LastAdUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.BidUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.PostionChange)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.PCSnapShotPath)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.MBSnapShotPath)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.SeoDomains)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.SeoPosition)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.SeoStrategy)}");
                // StartDate, EndDate, FinishDate, CreateTime and UpdateTime are written as
                // whatever GetSplicingStr produces for their type. The parameter insert binds the
                // same properties as typed parameters instead.
                builder.Append($",{MySQLTools.GetSplicingStr(item.StartDate)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.EndDate)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.OptHours)}");
                // IsEnableEstimate here is the stored value of the column. It is not a write flag;
                // the update flag that guards this column is named IsIsEnableEstimate.
                builder.Append($",{MySQLTools.GetSplicingStr(item.IsEnableEstimate)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.ReplaceKeyword)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.RuleDescript)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.RepeatTag)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.Folderuuid)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.FinishTaskuuid)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.FinishDate)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.DBIndex)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.FirstAdUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.SecAdUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.ThdAdUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.FourAdUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.FifAdUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.OtherAdUrl)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.CreateTime)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.UpdateTime)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.Tabs)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.TabNum)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.OutOfTimeInterval)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.RuleMode)}");
                // The last value closes its group with "),". That comma separates it from the next
                // model's group, so after the loop the text ends with one extra comma.
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.MinBidType)}),");
            }
            // Deleting the final character removes the comma left by the last group. For example,
            // two models give ") VALUES( a,...),( b,...)," and this call turns it into ") VALUES(
            // a,...),( b,...)". The step relies on the loop having written at least one group.
            builder.Remove(builder.Length - 1, 1);
            // The command only bundles connection, SQL text and parameters. Executing it is up to
            // the caller.
            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = builder.ToString();
            // ToArray on the empty list gives a zero-length array, so the command has no
            // parameters to bind.
            command.Parameters = parameters.ToArray();
            return command;
        }
        #endregion
            #region 增删查
        /// <summary>
        /// The start of the insert statements after the insert verb.
        /// </summary>
        protected const string Tablename = " INTO BidKeywordRules";

        private sealed partial class KeywordRulesReader
        {
            /// <summary>The columns the read selected; ParseReader reads only those.</summary>
            internal Dictionary<ColumnName.EBidKeywordRules, bool> DicBools;
            /// <summary>
            /// GetList returns this list after the read has run, so the rows ParseReader adds here
            /// are the result. The reader object is created for one call, so results from different
            /// calls never mix.
            /// </summary>
            internal List<MBidKeywordRules> list = new List<MBidKeywordRules>();
        }

        /// <summary>
        /// Reads rows into models. The columns argument picks which columns are selected, and no
        /// columns (null or empty) means all of them. Conditions, sorting, grouping and limit go to
        /// GetSelectCommand unchanged, so a null or empty argument has whatever meaning that method
        /// and MySQLTools give it.
        /// </summary>
        public List<MBidKeywordRules> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EBidKeywordRules[] columns)
        {
            // names becomes the select list that GetSelectCommand places between "Select" and
            // "from".
            StringBuilder names = new StringBuilder();
            // A null array and a zero-length array mean the same thing: select every column. This
            // also covers a call that passes no column arguments, since params then gives an empty
            // array.
            bool all = columns == null || columns.Length == 0;
            // With all columns the select list is a bare "*", so the table's own column order
            // decides what the reader sees.
            if (all) names.Append("*");
            else { foreach (ColumnName.EBidKeywordRules c in columns) names.Append("[" + MBidKeywordRulesBase.GetColumnString(c) + "],"); names.Length--; }
            // A new dictionary is built for every call, so the column choices of one read never
            // leak into another.
            KeywordRulesReader rulesReader = new KeywordRulesReader() { DicBools = new Dictionary<ColumnName.EBidKeywordRules, bool>() };
            // Every member of the enum gets an entry, set to true for a full read and false
            // otherwise. Looking up any column in DicBools therefore finds a key even when the
            // read did not select it. For example, a request for two columns leaves every other
            // entry false.
            foreach (ColumnName.EBidKeywordRules c in System.Enum.GetValues(typeof(ColumnName.EBidKeywordRules))) rulesReader.DicBools[c] = all;
            // The requested columns are then switched on. A column named twice appears twice in
            // the select list, but here it only sets the same entry true twice.
            if (!all) foreach (ColumnName.EBidKeywordRules c in columns) rulesReader.DicBools[c] = true;
            // GetSelectCommand builds the SQL from the conditions and the select list.
            // GetDataReader, from the base manager, runs it on the connection and gives the reader
            // to ParseReader, which is passed as a method group so it can fill this reader
            // object's list.
            GetDataReader(connection, GetSelectCommand(connection, wheres, sorts, group, limit, names.ToString()), rulesReader.ParseReader);
            // If nothing matches, the returned list is the empty one created with the reader
            // object. It is never null.
            return rulesReader.list;
        }

        /// <summary>
        /// Builds a single-row insert that binds all 70 columns as parameters, whatever the model's
        /// update flags say. KeyWordID is included here, unlike in the update SET list.
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidKeywordRules model)
        {
            // The parameters are added in the same order as the columns, one per column.
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            // names collects the bracketed column names and values collects the matching "@"
            // placeholders. The two are joined only at the end, so both stay in step while columns
            // are added.
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            // Each column takes three appends: its bracketed name, an "@" placeholder made from
            // the same column string, and a parameter named by that string and holding the model
            // value. A new column needs all three pieces, or the placeholder is left without a
            // value or the value without a column.
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID), model.KeyWordID));
            // Enum properties are bound as int, the same as in the splicing insert and the update,
            // so the column stores the number.
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Device) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Device) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Device), (int)model.Device));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RegionType) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RegionType) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RegionType), (int)model.RegionType));
            // String and other non-enum properties are bound as they are. The SQLite provider
            // converts the value from the parameter, with no text formatting done here.
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Region) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Region) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Region), model.Region));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion), model.DefaultRegion));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Ways) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Ways) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Ways), (int)model.Ways));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Step) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Step) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Step), model.Step));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize), model.BidStepSize));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Type) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Type) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Type), (int)model.Type));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Priority) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Priority) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Priority), (int)model.Priority));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBid) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBid) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBid), model.MinBid));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBid) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBid) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBid), model.MaxBid));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin), model.AdRankBegin));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd), model.AdRankEnd));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RankType) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RankType) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RankType), model.RankType));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl), model.RivalUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalType) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalType) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalType), model.RivalType));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval), model.ScheduleInterval));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Strategy) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Strategy) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Strategy), (int)model.Strategy));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType), (int)model.MaxBidType));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidPCPrice) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidPCPrice) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidPCPrice), model.MaxBidPCPrice));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice), model.RestorePrice));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel), model.KeywordLevel));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight), model.VirtualHeight));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType), (int)model.VirtualHeightType));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause), (int)model.BiddingPause));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CompleteStatus) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CompleteStatus) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CompleteStatus), (int)model.CompleteStatus));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingStatus) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingStatus) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingStatus), (int)model.BiddingStatus));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgPostion) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgPostion) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgPostion), model.OrgPostion));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgRank) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgRank) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgRank), model.OrgRank));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentPostion) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentPostion) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentPostion), (int)model.CurrentPostion));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentRank) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentRank) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentRank), model.CurrentRank));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobilePostion) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobilePostion) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobilePostion), (int)model.OrgMobilePostion));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidMBPrice) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidMBPrice) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidMBPrice), model.MaxBidMBPrice));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobileRank) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobileRank) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobileRank), model.OrgMobileRank));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobilePostion) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobilePostion) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobilePostion), (int)model.CurrentMobilePostion));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobileRank) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobileRank) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobileRank), model.CurrentMobileRank));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PreAdUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PreAdUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PreAdUrl), model.PreAdUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.LastAdUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.LastAdUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.LastAdUrl), model.LastAdUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidUrl), model.BidUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PostionChange) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PostionChange) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PostionChange), model.PostionChange));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PCSnapShotPath) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PCSnapShotPath) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PCSnapShotPath), model.PCSnapShotPath));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MBSnapShotPath) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MBSnapShotPath) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MBSnapShotPath), model.MBSnapShotPath));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains), model.SeoDomains));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition), model.SeoPosition));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy), model.SeoStrategy));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.StartDate) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.StartDate) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.StartDate), model.StartDate));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.EndDate) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.EndDate) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.EndDate), model.EndDate));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OptHours) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OptHours) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OptHours), model.OptHours));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate), model.IsEnableEstimate));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword), model.ReplaceKeyword));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript), model.RuleDescript));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag), model.RepeatTag));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid), model.Folderuuid));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid), model.FinishTaskuuid));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishDate) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishDate) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishDate), model.FinishDate));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DBIndex) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DBIndex) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DBIndex), model.DBIndex));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FirstAdUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FirstAdUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FirstAdUrl), model.FirstAdUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SecAdUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SecAdUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SecAdUrl), model.SecAdUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ThdAdUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ThdAdUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ThdAdUrl), model.ThdAdUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FourAdUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FourAdUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FourAdUrl), model.FourAdUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FifAdUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FifAdUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FifAdUrl), model.FifAdUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OtherAdUrl) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OtherAdUrl) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OtherAdUrl), model.OtherAdUrl));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CreateTime) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CreateTime) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CreateTime), model.CreateTime));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime), model.UpdateTime));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Tabs) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Tabs) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Tabs), model.Tabs));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.TabNum) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.TabNum) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.TabNum), model.TabNum));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval), (int)model.OutOfTimeInterval));
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleMode) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleMode) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleMode), (int)model.RuleMode));
            // MinBidType is the last column. It still ends with a comma, which TrimEnd removes on
            // the next line.
            names.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBidType) + "],"); values.Append("@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBidType) + ","); plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBidType), (int)model.MinBidType));
            // TrimEnd(',') removes the trailing comma from both lists. The table name comes from
            // MBidKeywordRules.TableName in square brackets and not from the Tablename constant.
            // For three columns the text reads "Insert Into [T]([a],[b],[c]) Values(@a,@b,@c);".
            string sql = "Insert Into [" + MBidKeywordRules.TableName + "](" + names.ToString().TrimEnd(',') + ") Values(" + values.ToString().TrimEnd(',') + ");";
            // Parameters become an array of 70 entries, one per placeholder.
            return new ICommand() { Connection = connection, SqlText = sql, Parameters = plist.ToArray() };
        }

        /// <summary>
        /// Builds an update that writes only the columns whose flag (IsDevice, IsRegion and so on)
        /// is set on the model. KeyWordID is never written, because it is the default match key.
        /// When no column is flagged, a statement that changes nothing is returned instead.
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MBidKeywordRules model, List<SqlWhere> wheres)
        {
            // MySqlString is given 2048 at construction and is later used through Append,
            // RemoveLast and ToString, and passed by reference to GetWhere.
            MySqlString commandText = new MySqlString(2048);
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            // isok turns true once any SET assignment is added. It decides between a real
            // statement and the no-op text returned further down.
            bool isok = false;
            // The text ends in "set " with a trailing space, so the first assignment can follow
            // directly.
            commandText.Append("Update [" + MBidKeywordRules.TableName + "] set ");
            // Only the columns whose flag is set on the model are written.
            if (model.IsDevice)
            {
                // Every flagged block sets isok, so one flag is enough to make the statement a
                // real update.
                isok = true;
                // Each assignment has the form "[col]=@col," with a trailing comma, which the
                // whole chain of blocks relies on: only the comma after the last assignment is
                // removed later.
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Device) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Device) + ",");
                // The parameter is named by the column string, the same as the placeholder, so one
                // value binds to the assignment just written.
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Device), (int)model.Device));
            }
            if (model.IsRegionType)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RegionType) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RegionType) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RegionType), (int)model.RegionType));
            }
            // Flags are checked one by one and independently. Any mix of columns can be written,
            // and the assignments appear in this fixed order whatever order the flags were set in.
            if (model.IsRegion)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Region) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Region) + ",");
                // Region is bound as its own value with no cast, unlike the enum columns above it.
                // The same holds for every non-enum column further down.
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Region), model.Region));
            }
            if (model.IsDefaultRegion)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion), model.DefaultRegion));
            }
            if (model.IsWays)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Ways) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Ways) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Ways), (int)model.Ways));
            }
            if (model.IsStep)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Step) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Step) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Step), model.Step));
            }
            if (model.IsBidStepSize)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize), model.BidStepSize));
            }
            if (model.IsType)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Type) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Type) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Type), (int)model.Type));
            }
            if (model.IsPriority)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Priority) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Priority) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Priority), (int)model.Priority));
            }
            // MinBid and MaxBid each have their own flag, so one can change while the other keeps
            // its stored value. Nothing here compares the two values.
            if (model.IsMinBid)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBid) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBid) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBid), model.MinBid));
            }
            if (model.IsMaxBid)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBid) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBid) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBid), model.MaxBid));
            }
            if (model.IsAdRankBegin)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin), model.AdRankBegin));
            }
            if (model.IsAdRankEnd)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd), model.AdRankEnd));
            }
            if (model.IsRankType)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RankType) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RankType) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RankType), model.RankType));
            }
            if (model.IsRivalUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl), model.RivalUrl));
            }
            if (model.IsRivalType)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalType) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalType) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RivalType), model.RivalType));
            }
            if (model.IsScheduleInterval)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval), model.ScheduleInterval));
            }
            if (model.IsStrategy)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Strategy) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Strategy) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Strategy), (int)model.Strategy));
            }
            if (model.IsMaxBidType)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType), (int)model.MaxBidType));
            }
            if (model.IsMaxBidPCPrice)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidPCPrice) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidPCPrice) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidPCPrice), model.MaxBidPCPrice));
            }
            if (model.IsRestorePrice)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice), model.RestorePrice));
            }
            if (model.IsKeywordLevel)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel), model.KeywordLevel));
            }
            if (model.IsVirtualHeight)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight), model.VirtualHeight));
            }
            if (model.IsVirtualHeightType)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType), (int)model.VirtualHeightType));
            }
            if (model.IsBiddingPause)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause), (int)model.BiddingPause));
            }
            if (model.IsCompleteStatus)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CompleteStatus) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CompleteStatus) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CompleteStatus), (int)model.CompleteStatus));
            }
            if (model.IsBiddingStatus)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingStatus) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingStatus) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BiddingStatus), (int)model.BiddingStatus));
            }
            if (model.IsOrgPostion)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgPostion) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgPostion) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgPostion), model.OrgPostion));
            }
            if (model.IsOrgRank)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgRank) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgRank) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgRank), model.OrgRank));
            }
            // CurrentPostion is an enum and is bound as int, the same as in both inserts. A change
            // to its type has to be made in all three places.
            if (model.IsCurrentPostion)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentPostion) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentPostion) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentPostion), (int)model.CurrentPostion));
            }
            if (model.IsCurrentRank)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentRank) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentRank) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentRank), model.CurrentRank));
            }
            if (model.IsOrgMobilePostion)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobilePostion) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobilePostion) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobilePostion), (int)model.OrgMobilePostion));
            }
            if (model.IsMaxBidMBPrice)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidMBPrice) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidMBPrice) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MaxBidMBPrice), model.MaxBidMBPrice));
            }
            if (model.IsOrgMobileRank)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobileRank) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobileRank) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OrgMobileRank), model.OrgMobileRank));
            }
            if (model.IsCurrentMobilePostion)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobilePostion) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobilePostion) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobilePostion), (int)model.CurrentMobilePostion));
            }
            if (model.IsCurrentMobileRank)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobileRank) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobileRank) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobileRank), model.CurrentMobileRank));
            }
            if (model.IsPreAdUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PreAdUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PreAdUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PreAdUrl), model.PreAdUrl));
            }
            if (model.IsLastAdUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.LastAdUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.LastAdUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.LastAdUrl), model.LastAdUrl));
            }
            if (model.IsBidUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.BidUrl), model.BidUrl));
            }
            if (model.IsPostionChange)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PostionChange) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PostionChange) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PostionChange), model.PostionChange));
            }
            if (model.IsPCSnapShotPath)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PCSnapShotPath) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PCSnapShotPath) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.PCSnapShotPath), model.PCSnapShotPath));
            }
            if (model.IsMBSnapShotPath)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MBSnapShotPath) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MBSnapShotPath) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MBSnapShotPath), model.MBSnapShotPath));
            }
            if (model.IsSeoDomains)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains), model.SeoDomains));
            }
            if (model.IsSeoPosition)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition), model.SeoPosition));
            }
            if (model.IsSeoStrategy)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy), model.SeoStrategy));
            }
            if (model.IsStartDate)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.StartDate) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.StartDate) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.StartDate), model.StartDate));
            }
            if (model.IsEndDate)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.EndDate) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.EndDate) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.EndDate), model.EndDate));
            }
            if (model.IsOptHours)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OptHours) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OptHours) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OptHours), model.OptHours));
            }
            // The flag for the IsEnableEstimate column is IsIsEnableEstimate. The flag name
            // doubles the prefix because the column name already starts with "Is".
            if (model.IsIsEnableEstimate)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate), model.IsEnableEstimate));
            }
            if (model.IsReplaceKeyword)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword), model.ReplaceKeyword));
            }
            if (model.IsRuleDescript)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript), model.RuleDescript));
            }
            if (model.IsRepeatTag)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag), model.RepeatTag));
            }
            if (model.IsFolderuuid)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid), model.Folderuuid));
            }
            if (model.IsFinishTaskuuid)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid), model.FinishTaskuuid));
            }
            if (model.IsFinishDate)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishDate) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishDate) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FinishDate), model.FinishDate));
            }
            if (model.IsDBIndex)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DBIndex) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DBIndex) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.DBIndex), model.DBIndex));
            }
            if (model.IsFirstAdUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FirstAdUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FirstAdUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FirstAdUrl), model.FirstAdUrl));
            }
            if (model.IsSecAdUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SecAdUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SecAdUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.SecAdUrl), model.SecAdUrl));
            }
            if (model.IsThdAdUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ThdAdUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ThdAdUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.ThdAdUrl), model.ThdAdUrl));
            }
            if (model.IsFourAdUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FourAdUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FourAdUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FourAdUrl), model.FourAdUrl));
            }
            if (model.IsFifAdUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FifAdUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FifAdUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.FifAdUrl), model.FifAdUrl));
            }
            if (model.IsOtherAdUrl)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OtherAdUrl) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OtherAdUrl) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OtherAdUrl), model.OtherAdUrl));
            }
            // CreateTime is written only when its flag is set, the same as any other column, so an
            // update that does not flag it keeps the stored creation time.
            if (model.IsCreateTime)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CreateTime) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CreateTime) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.CreateTime), model.CreateTime));
            }
            if (model.IsUpdateTime)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime), model.UpdateTime));
            }
            if (model.IsTabs)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Tabs) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Tabs) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.Tabs), model.Tabs));
            }
            if (model.IsTabNum)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.TabNum) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.TabNum) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.TabNum), model.TabNum));
            }
            if (model.IsOutOfTimeInterval)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval), (int)model.OutOfTimeInterval));
            }
            if (model.IsRuleMode)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleMode) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleMode) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.RuleMode), (int)model.RuleMode));
            }
            // MinBidType is the last flagged column checked. Another column needs a new block of
            // this shape, or updates will silently skip it.
            if (model.IsMinBidType)
            {
                isok = true;
                commandText.Append("[" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBidType) + "]=@" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBidType) + ",");
                plist.Add(new SQLiteParameter(MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.MinBidType), (int)model.MinBidType));
            }
            // With no flagged column, the statement keeps valid SQL by assigning rowid to itself,
            // and its condition 1>2 is never true, so no row changes. The command has no
            // parameters, and the wheres argument is ignored in this case.
            if (!isok) return new ICommand() { Connection = connection, SqlText = "Update [" + MBidKeywordRules.TableName + "] set rowid=rowid where 1>2;" };
            // The comma after the last assignment has to go before the condition is appended.
            // RemoveLast is given that comma.
            commandText.RemoveLast(",");
            // Only a null wheres falls back to matching the model's own KeyWordID. An empty list
            // is passed on to GetWhere like any other list.
            if (wheres == null)
            {
                // With no condition the row is matched by its own key.
                commandText.Append(" where [" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID) + "]=@key_" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID));
                // The key parameter gets the "key_" prefix, so its name stays apart from the SET
                // parameter names, which are bare column strings. For example, with IsMinBid set
                // and wheres null, the text becomes "Update [T] set [MinBid]=@MinBid where
                // [KeyWordID]=@key_KeyWordID" with two parameters.
                plist.Add(new SQLiteParameter("key_" + MBidKeywordRules.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID), model.KeyWordID));
            }
            else MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            // The parameter list holds the flagged column values in order, followed by the key or
            // condition parameters.
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        /// <summary>
        /// Builds a delete on the table whose rows are chosen entirely by the conditions in wheres.
        /// The whole statement depends on what MySQLTools.GetWhere makes of that list, including a
        /// null or empty one.
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // Here MySqlString is built with no argument, unlike the update.
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            // The table name is bracketed, the same as in the other MBidKeywordRules.TableName
            // statements.
            commandText.Append("Delete From [" + MBidKeywordRules.TableName + "]");
            // commandText and plist go by reference so GetWhere can add the condition text and its
            // parameters to this command.
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            // The parameters are whatever GetWhere put into plist.
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        /// <summary>
        /// Builds a select whose select list is the column string as given. GetList passes "*" or
        /// bracketed column names, and ExecuteScalar passes its searchvalue. The string goes into
        /// the SQL with no checks or quoting.
        /// </summary>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            // Every call starts a new text and parameter list, so the command shares nothing with
            // other commands.
            MySqlString commandText = new MySqlString();
            List<SQLiteParameter> plist = new List<SQLiteParameter>();
            // For a column string of "*", this gives "Select * from [T]" before any clauses are
            // added.
            commandText.Append("Select " + column + " from [" + MBidKeywordRules.TableName + "]");
            // The conditions come first, and their parameters go into plist by reference.
            MySQLTools.GetWhere(wheres, ref commandText, ref plist);
            // Grouping is appended before sorting, and LIMIT comes last, which follows SQLite's
            // clause order. Putting these appends in another order would give invalid SQL.
            commandText.Append(MySQLTools.GroupToString(group)); commandText.Append(MySQLTools.SortToString(sorts));
            // LimitToString turns the SqlLimit into its text. With a null limit, what it gives is
            // decided inside MySQLTools.
            commandText.Append(MySQLTools.LimitToString(limit));
            // Only GetWhere adds parameters, so a select with no conditions carries an empty
            // array.
            return new ICommand() { Connection = connection, SqlText = commandText.ToString(), Parameters = plist.ToArray() };
        }

        /// <summary>
        /// Runs a select built by GetSelectCommand, with searchvalue as the select list, and
        /// returns the base manager's scalar result. For example, a searchvalue of "count(*)" gives
        /// "Select count(*) from [T]" plus the conditions.
        /// </summary>
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            // The base keyword is needed because this method has the same name. It sends the call
            // to DBSqliteManager's ExecuteScalar, which takes a connection and a command, and not
            // back into this overload.
            return base.ExecuteScalar(connection, GetSelectCommand(connection, wheres, sorts, group, limit, searchvalue));
        }
        #endregion
    }
}
