/*
 * Builds and runs SQLite statements for the RulesBackupDetail table and maps its rows to and from
 * MKRulesBackupDetail models. The Get*Command methods only assemble an ICommand (connection, SQL
 * text and parameter array) and hand it back unexecuted. GetList and ExecuteScalar build the same
 * kind of SELECT and run it at once through helpers inherited from DBSqliteManager. Column names
 * come from MKRulesBackupDetailBase.GetColumnString, and where, group, sort and limit text comes
 * from MySQLTools. There are two insert paths: a parameterized single-row insert, and a multi-row
 * insert that splices values into the text. Updates write only the fields the model flags, and
 * GetList reads back only the columns that were selected.
 */
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
namespace    Pro.BidShenma.Dal.BidData
{
    using     System;
    using     System.Text;
    using     System.Data.Common;
    using     System.Collections.Generic;
    using     Pro.BidSqlite;
    using     System.Data.SQLite;
    using     Pro.BidShenma.Model.BidData;

    /// <summary>
    /// Per-table data access for RulesBackupDetail. It holds no fields of its own, so every method
    /// works only from its arguments and the inherited base helpers. The command builders are
    /// virtual and can be overridden one by one; GetList, ExecuteScalar, getColumnsStr and the two
    /// group-name accessors are not. Every method except those two accessors carries
    /// MethodImplOptions.NoInlining, which keeps the JIT from folding it into its callers.
    /// </summary>
    public     class DKRulesBackupDetailBase : DBSqliteManager
    {
        /// <summary>
        /// Writes the select list for GetList into the caller's MySqlString. It appends to sb in
        /// place and returns nothing, so the caller must already have written "SELECT " and must
        /// append " FROM ..." afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void getColumnsStr(ColumnName.EKRulesBackupDetail[] columns, MySqlString sb)
        {
            // A null or empty column array means every column. The "* " form also makes GetList
            // mark every column as readable in its DicBools table.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("* ");
            }
            else
            {
                // Here each name is the enum member's own ToString text wrapped in backticks.
                // GetList later looks the same columns up in the reader through GetColumnString,
                // so reading only works where both give the same name.
                foreach (var col in columns)
                    sb.Append("`" + col.ToString() + "`, ");
                // Only the final separator is trimmed. For example, [KeywordID, Keyword] first
                // yields "`KeywordID`, `Keyword`, " and ends as "`KeywordID`, `Keyword`".
                sb.RemoveLast(", ");
            }
        }

        /// <summary>
        /// Builds a one-row INSERT covering all 37 columns of the model. Values travel as
        /// SQLiteParameter objects rather than as SQL text. The command is returned unexecuted, so
        /// the caller chooses when and on which connection or transaction it runs. No field is
        /// skipped or checked, so a model left at its defaults still writes a full row of default
        /// values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MKRulesBackupDetail model)
        {
            String sqlText = string.Empty;
            // Gets one parameter per column, in the same order as the column list; the array built
            // from it becomes the command's Parameters.
            List<SQLiteParameter> lstParam = new List<SQLiteParameter>();

            // SQL pairs the column list and the VALUES list by position. Adding, removing or
            // reordering a column in one list therefore needs the same change in the other, and a
            // matching SQLiteParameter below, or values land in the wrong columns. Each
            // placeholder is "@" followed by the same GetColumnString name used for the column.
            // Unlike the other builders, this one leaves column names unquoted.
            sqlText = " INSERT INTO RulesBackupDetail ("
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval) + ","
                + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType) + ")"
                + " VALUES (" 
                    
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval) + ","
                + "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType) + ");";

            // The parameter names omit the "@" that the placeholders carry, and each name is built
            // by the same GetColumnString call as its placeholder. So a column renamed in one
            // place stays matched to its parameter.
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid), Value = model.Backupuuid } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID), Value = model.KeywordID } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword), Value = model.Keyword } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID), Value = model.AccountID } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName), Value = model.AccountName } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID), Value = model.PlanID } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName), Value = model.PlanName } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID), Value = model.GroupID } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName), Value = model.GroupName } );
            // Enum-typed fields (Device, BiddingPause, MaxBidType, RegionType, Ways, Priority,
            // Strategy, Type, OutOfTimeInterval, MinBidType) are cast to int, so the table stores
            // their numeric values. GetList turns those numbers back into the enum types by
            // casting.
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device), Value = (int)model.Device } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword), Value = model.ReplaceKeyword } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause), Value = (int)model.BiddingPause } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin), Value = model.AdRankBegin } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd), Value = model.AdRankEnd } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType), Value = model.RankType } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid), Value = model.MaxBid } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType), Value = (int)model.MaxBidType } );
            // IsEnableEstimate is bound as the model's value without a cast. GetList reads it back
            // as Int32, not as a bool or an enum.
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate), Value = model.IsEnableEstimate } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType), Value = (int)model.RegionType } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region), Value = model.Region } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion), Value = model.DefaultRegion } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid), Value = model.MinBid } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways), Value = (int)model.Ways } );
            // StartDate, EndDate, CreateTime and UpdateTime are bound as the model's values
            // without conversion. GetList reads them back with a direct DateTime cast.
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate), Value = model.StartDate } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate), Value = model.EndDate } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval), Value = model.ScheduleInterval } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours), Value = model.OptHours } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority), Value = (int)model.Priority } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy), Value = (int)model.Strategy } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice), Value = model.RestorePrice } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight), Value = model.VirtualHeight } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type), Value = (int)model.Type } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime), Value = model.CreateTime } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime), Value = model.UpdateTime } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules), Value = model.TimeIntervalRules } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval), Value = (int)model.OutOfTimeInterval } );
            lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType), Value = (int)model.MinBidType } );

            // The command is only assembled here; nothing touches the database until the caller
            // executes it.
            ICommand pCommand = new ICommand
            {
                Connection = connection,
                SqlText = sqlText,
                Parameters = lstParam.ToArray()
            };
            return pCommand;
        }

        /// <summary>
        /// Builds one multi-row insert for every model in the list. pattern picks the leading
        /// statement word through MySQLTools.GetInsertPatternStr and defaults to
        /// EInsertPattern.Insert. Unlike GetInsertCommand, the values are written into the SQL text
        /// itself through MySQLTools.GetSplicingStr, so the statement carries no parameters at all.
        /// Each row covers the same 37 columns, in the same order as GetInsertCommand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection,List<MKRulesBackupDetail> models, EInsertPattern pattern = EInsertPattern.Insert)
        {
            // This list is never filled: every value is spliced into the text, so the returned
            // command's Parameters is an empty array.
            List<SQLiteParameter> lstParam = new List<SQLiteParameter>();

            StringBuilder sb = new StringBuilder();

            {
                // Produces "<pattern text> INTO RulesBackupDetail (". The column list that follows
                // is written once, however many models there are.
                sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " INTO RulesBackupDetail (");
                // Here column names are wrapped in backticks, unlike in GetInsertCommand. The
                // closing ")" comes after MinBidType rather than a comma.
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval) + "`" + ",");
                sb.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType) + "`" + ")");
                // Each model then adds one parenthesized value tuple. Values follow the column
                // order above, so the two lists must be changed together.
                sb.Append(" VALUES ");
                foreach (MKRulesBackupDetail model in models)
                {
                    // Each value's SQL text comes from MySQLTools.GetSplicingStr. The overload
                    // used depends on the field's static type, so a field's type change can change
                    // how its value is written.
                    sb.Append("(" + MySQLTools.GetSplicingStr(model.Backupuuid) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.KeywordID) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.Keyword) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.AccountID) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.AccountName) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.PlanID) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.PlanName) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.GroupID) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.GroupName) + ",");
                    // Enum fields are cast to int before splicing, as in the parameterized insert,
                    // so both insert paths store the same numbers.
                    sb.Append(MySQLTools.GetSplicingStr((int)model.Device) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.ReplaceKeyword) + ",");
                    sb.Append(MySQLTools.GetSplicingStr((int)model.BiddingPause) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.AdRankBegin) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.AdRankEnd) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.RankType) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.MaxBid) + ",");
                    sb.Append(MySQLTools.GetSplicingStr((int)model.MaxBidType) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.IsEnableEstimate) + ",");
                    sb.Append(MySQLTools.GetSplicingStr((int)model.RegionType) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.Region) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.DefaultRegion) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.MinBid) + ",");
                    sb.Append(MySQLTools.GetSplicingStr((int)model.Ways) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.StartDate) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.EndDate) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.ScheduleInterval) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.OptHours) + ",");
                    sb.Append(MySQLTools.GetSplicingStr((int)model.Priority) + ",");
                    sb.Append(MySQLTools.GetSplicingStr((int)model.Strategy) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.RestorePrice) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.VirtualHeight) + ",");
                    sb.Append(MySQLTools.GetSplicingStr((int)model.Type) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.CreateTime) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.UpdateTime) + ",");
                    sb.Append(MySQLTools.GetSplicingStr(model.TimeIntervalRules) + ",");
                    sb.Append(MySQLTools.GetSplicingStr((int)model.OutOfTimeInterval) + ",");
                    // Each tuple ends with "),", so after the loop the text always ends in a comma
                    // that the next step strips.
                    sb.Append(MySQLTools.GetSplicingStr((int)model.MinBidType) + "),");
                }
            }
            // Removes the final character. With two models the text "... VALUES (row1),(row2),"
            // becomes "... VALUES (row1),(row2)".
            sb.Remove(sb.Length - 1, 1);
            // The command goes back unexecuted, with the same connection the caller passed in.
            return new ICommand { Connection = connection, SqlText = sb.ToString(), Parameters = lstParam.ToArray() };
        }

        /// <summary>
        /// Builds an UPDATE that sets only the fields whose Is* flag is true on the model. Of the
        /// 37 columns, 35 can be set this way; Backupuuid and KeywordID have no flag and appear
        /// only in the default WHERE clause. With no flag set, it returns a constant SELECT instead
        /// of an UPDATE. With wheres null, the target row is picked by the model's Backupuuid and
        /// KeywordID; otherwise the rows come from the caller's conditions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection,MKRulesBackupDetail model, List<SqlWhere> wheres)
        {
            MySqlString sqlText = new MySqlString(2048);
            // Becomes true as soon as any flag adds a SET assignment. It decides later whether the
            // UPDATE text is used at all.
            bool hasUpdate = false;
            List<SQLiteParameter> lstParam = new List<SQLiteParameter>();
            sqlText.Append("UPDATE RulesBackupDetail SET ");
            // Each flagged block adds "`col` = @col, " to the text and a matching parameter to
            // lstParam, so the SET list and the parameter list grow together, in this fixed column
            // order.
            if (model.IsKeyword)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword), Value = model.Keyword } );
            }
            if (model.IsAccountID)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID), Value = model.AccountID } );
            }
            if (model.IsAccountName)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName), Value = model.AccountName } );
            }
            if (model.IsPlanID)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID), Value = model.PlanID } );
            }
            if (model.IsPlanName)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName), Value = model.PlanName } );
            }
            if (model.IsGroupID)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID), Value = model.GroupID } );
            }
            if (model.IsGroupName)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName), Value = model.GroupName } );
            }
            if (model.IsDevice)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device) + ", " );
                // Enum fields are written as their int values here too, keeping updated rows
                // consistent with inserted ones.
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device), Value = (int)model.Device } );
            }
            if (model.IsReplaceKeyword)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword), Value = model.ReplaceKeyword } );
            }
            if (model.IsBiddingPause)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause), Value = (int)model.BiddingPause } );
            }
            if (model.IsAdRankBegin)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin), Value = model.AdRankBegin } );
            }
            if (model.IsAdRankEnd)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd), Value = model.AdRankEnd } );
            }
            if (model.IsRankType)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType), Value = model.RankType } );
            }
            if (model.IsMaxBid)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid), Value = model.MaxBid } );
            }
            if (model.IsMaxBidType)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType), Value = (int)model.MaxBidType } );
            }
            if (model.IsIsEnableEstimate)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate), Value = model.IsEnableEstimate } );
            }
            if (model.IsRegionType)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType), Value = (int)model.RegionType } );
            }
            if (model.IsRegion)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region), Value = model.Region } );
            }
            if (model.IsDefaultRegion)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion), Value = model.DefaultRegion } );
            }
            if (model.IsMinBid)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid), Value = model.MinBid } );
            }
            if (model.IsWays)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways), Value = (int)model.Ways } );
            }
            if (model.IsStartDate)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate), Value = model.StartDate } );
            }
            if (model.IsEndDate)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate), Value = model.EndDate } );
            }
            if (model.IsScheduleInterval)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval) + "`" + " = " +  "@" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval), Value = model.ScheduleInterval } );
            }
            if (model.IsOptHours)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours), Value = model.OptHours } );
            }
            if (model.IsPriority)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority), Value = (int)model.Priority } );
            }
            if (model.IsStrategy)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy), Value = (int)model.Strategy } );
            }
            if (model.IsRestorePrice)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice), Value = model.RestorePrice } );
            }
            if (model.IsVirtualHeight)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight), Value = model.VirtualHeight } );
            }
            if (model.IsType)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type), Value = (int)model.Type } );
            }
            if (model.IsCreateTime)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime), Value = model.CreateTime } );
            }
            if (model.IsUpdateTime)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime), Value = model.UpdateTime } );
            }
            if (model.IsTimeIntervalRules)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules), Value = model.TimeIntervalRules } );
            }
            if (model.IsOutOfTimeInterval)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval), Value = (int)model.OutOfTimeInterval } );
            }
            if (model.IsMinBidType)
            {
                hasUpdate = true;
                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType) + "`" + " = " +  "@" +MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType) + ", " );
                lstParam.Add(new SQLiteParameter { ParameterName = MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType), Value = (int)model.MinBidType } );
            }
            // Drops the separator after the last assignment. With only IsKeyword and IsMaxBid set,
            // the text ends with the MaxBid assignment and lstParam holds two parameters, Keyword
            // first.
            sqlText.RemoveLast(", ");
            // The space keeps the following " WHERE " or GetWhere text apart from the last
            // assignment.
            sqlText.Append(" ");
            // With no flags set, the partly built UPDATE text and any parameters are discarded.
            // The caller gets a command whose text is "select 1", with no parameters, so running
            // it changes no rows.
            if (!hasUpdate) //没有要修改的值
                return new ICommand() { Connection = connection, SqlText = "select 1" };

            // With no caller conditions, the row is matched on Backupuuid AND KeywordID taken from
            // the model. Both must therefore hold the target row's values, even though neither can
            // be changed by this method.
            if (wheres == null)
            {
                sqlText.Append(" WHERE ");

                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid) + "`" + " = " +  "  @" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid) + "");
                // These parameter names come from the enum member's ToString, while the
                // placeholders use GetColumnString. Binding needs both to give the same text.
                lstParam.Add(new SQLiteParameter { ParameterName = ColumnName.EKRulesBackupDetail.Backupuuid.ToString(), Value = model.Backupuuid });

                sqlText.Append(" AND ");

                sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID) + "`" + " = " +  "  @" + MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID) + "");
                lstParam.Add(new SQLiteParameter { ParameterName = ColumnName.EKRulesBackupDetail.KeywordID.ToString(), Value = model.KeywordID });
            }
            else
            {
                // With caller conditions, MySQLTools.GetWhere appends its own clause and
                // parameters to the same builders; Backupuuid and KeywordID from the model are
                // then ignored.
                MySQLTools.GetWhere(wheres, ref sqlText, ref lstParam);
            }

            // The SET parameters come first in the array, followed by those added for the WHERE
            // clause.
            ICommand pCommand = new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = lstParam.ToArray()
            };
            return pCommand;
        }

        /// <summary>
        /// Builds "DELETE FROM RulesBackupDetail" followed by whatever MySQLTools.GetWhere appends
        /// for wheres. The command is returned unexecuted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection,List<SqlWhere> wheres)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> lstParam = new List<SQLiteParameter>();
            sqlText.Append("DELETE FROM RulesBackupDetail");
            // Which rows the statement removes is decided entirely by the text GetWhere writes
            // here. No key from a model is added.
            MySQLTools.GetWhere(wheres, ref sqlText, ref lstParam);
            ICommand pCommand = new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = lstParam.ToArray()
            };
            return pCommand;
        }

        /// <summary>
        /// Builds a SELECT whose select list is the caller's column string, written into the text
        /// unchanged. An expression such as count(*) works as well as a column list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection,List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group,SqlLimit limit,String column)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> lstParam = new List<SQLiteParameter>();
            // Where, group, sort and limit clauses are appended in that order, each by MySQLTools.
            sqlText.Append("SELECT " + column + " FROM RulesBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref lstParam);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            ICommand pCommand = new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = lstParam.ToArray()
            };
            return pCommand;
        }

        /// <summary>
        /// Overload that takes enum columns instead of raw text. It writes each name through
        /// GetColumnString in backticks and falls back to "* " for a null or empty array. Clauses
        /// are appended in the same order as in the string overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection,List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group,SqlLimit limit, params ColumnName.EKRulesBackupDetail[] columns)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> lstParam = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            if (columns == null || columns.Length == 0)
            {
                sqlText.Append("* ");
            }
            else
            {
                // Names here come from GetColumnString, unlike getColumnsStr, which uses the
                // enum's ToString.
                foreach (var col in columns)
                    sqlText.Append("`" + MKRulesBackupDetailBase.GetColumnString(col) + "`" + ", ");
                // Trims the separator after the last name, as getColumnsStr does.
                sqlText.RemoveLast(", ");
            }
            sqlText.Append(" FROM RulesBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref lstParam);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            ICommand pCommand = new ICommand
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = lstParam.ToArray()
            };
            return pCommand;
        }



        /// <summary>
        /// Runs a SELECT and returns one new MKRulesBackupDetail per row, in reader order. The
        /// select list comes from getColumnsStr, and the where, group, sort and limit text comes
        /// from MySQLTools. When no rows match, the result is an empty list, never null. Only
        /// selected columns are read; every other field of each entity is left as a new
        /// MKRulesBackupDetail holds it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<MKRulesBackupDetail> GetList(DbConnection connection,List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group,SqlLimit limit,params ColumnName.EKRulesBackupDetail[] columns)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> lstParam = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            // The select list and the DicBools table below are both driven by columns, so the
            // reader is asked only for columns the SELECT actually returned.
            getColumnsStr(columns,sqlText);
            sqlText.Append(" FROM RulesBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref lstParam);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            // Has one entry for every EKRulesBackupDetail member. All start true when no columns
            // were given (the query used "*") and false otherwise. Because every member gets an
            // entry, the DicBools lookups below never hit a missing key.
            Dictionary<ColumnName.EKRulesBackupDetail,bool> DicBools =  new Dictionary<ColumnName.EKRulesBackupDetail,bool>();
            foreach (var col in Enum.GetValues(typeof(ColumnName.EKRulesBackupDetail)))
                DicBools[(ColumnName.EKRulesBackupDetail)col] = (columns == null || columns.Length == 0) ? true:false;
            // The requested columns are then switched on. For example, [KeywordID, MaxBid] leaves
            // exactly those two true. A duplicate just sets its entry true again, so each column
            // is still read once per row.
            if (columns != null)
                foreach (var col in columns)
                    DicBools[col] = true;
            List<MKRulesBackupDetail> list = new List<MKRulesBackupDetail>();
            // The row loop runs inside the callback handed to the inherited GetDataReader. The
            // list returned afterwards holds only what that callback added before GetDataReader
            // returned.
            base.GetDataReader(connection, new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = lstParam.ToArray() }, reader =>
              {
                  // Rows are read one by one until the reader is exhausted.
                  while (reader.Read())
                  {
                      // Each row gets its own entity, so no values carry over between rows.
                      MKRulesBackupDetail entity = new MKRulesBackupDetail();
                      object value = null;
                      // Each column is guarded by its DicBools entry, so the reader is never
                      // indexed by a column the SELECT left out. Adding a column to the table
                      // means adding an enum member, a guarded read here, and matching entries in
                      // the insert and update builders.
                      if (DicBools[ColumnName.EKRulesBackupDetail.Backupuuid]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid)];
                      // For a database NULL the setter is not called, and the field keeps the
                      // value a new entity starts with.
                      if (value != DBNull.Value) entity.SetBackupuuid((string)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.KeywordID]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID)];
                      // Each cast unboxes the reader's object, so its runtime type must match
                      // exactly. For example, a boxed Int32 cast to Int64 throws
                      // InvalidCastException and ends the whole read.
                      if (value != DBNull.Value) entity.SetKeywordID((Int64)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.Keyword]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword)];
                      if (value != DBNull.Value) entity.SetKeyword((String)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.AccountID]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID)];
                      if (value != DBNull.Value) entity.SetAccountID((Int64)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.AccountName]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName)];
                      if (value != DBNull.Value) entity.SetAccountName((String)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.PlanID]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID)];
                      if (value != DBNull.Value) entity.SetPlanID((Int64)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.PlanName]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName)];
                      if (value != DBNull.Value) entity.SetPlanName((String)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.GroupID]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID)];
                      if (value != DBNull.Value) entity.SetGroupID((Int64)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.GroupName]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName)];
                      if (value != DBNull.Value) entity.SetGroupName((String)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.Device]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device)];
                      // Casting the boxed value to an enum works only when its runtime type is the
                      // enum's underlying type. This brings back the int that the insert and
                      // update builders stored.
                      if (value != DBNull.Value) entity.SetDevice((Pro.Bidding.Enum.BidEnum.EDeviceType)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.ReplaceKeyword]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword)];
                      if (value != DBNull.Value) entity.SetReplaceKeyword((String)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.BiddingPause]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause)];
                      if (value != DBNull.Value) entity.SetBiddingPause((Pro.Bidding.Enum.BidEnum.EBiddingPause)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.AdRankBegin]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin)];
                      if (value != DBNull.Value) entity.SetAdRankBegin((Int32)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.AdRankEnd]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd)];
                      if (value != DBNull.Value) entity.SetAdRankEnd((Int32)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.RankType]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType)];
                      if (value != DBNull.Value) entity.SetRankType((Int32)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.MaxBid]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid)];
                      // MaxBid, MinBid, RestorePrice and VirtualHeight are all unboxed as Double,
                      // the type they are bound with on insert.
                      if (value != DBNull.Value) entity.SetMaxBid((Double)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.MaxBidType]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType)];
                      if (value != DBNull.Value) entity.SetMaxBidType((Pro.Bidding.Enum.BidEnum.EFixedBidType)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.IsEnableEstimate]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate)];
                      if (value != DBNull.Value) entity.SetIsEnableEstimate((Int32)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.RegionType]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType)];
                      if (value != DBNull.Value) entity.SetRegionType((Pro.Bidding.Enum.BidEnum.ERegionType)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.Region]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region)];
                      if (value != DBNull.Value) entity.SetRegion((Int32)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.DefaultRegion]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion)];
                      if (value != DBNull.Value) entity.SetDefaultRegion((Int32)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.MinBid]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid)];
                      if (value != DBNull.Value) entity.SetMinBid((Double)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.Ways]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways)];
                      if (value != DBNull.Value) entity.SetWays((Pro.Bidding.Enum.BidEnum.EBiddingWays)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.StartDate]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate)];
                      // Date columns must come back from the reader as DateTime for this cast to
                      // succeed.
                      if (value != DBNull.Value) entity.SetStartDate((DateTime)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.EndDate]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate)];
                      if (value != DBNull.Value) entity.SetEndDate((DateTime)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.ScheduleInterval]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval)];
                      if (value != DBNull.Value) entity.SetScheduleInterval((Int32)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.OptHours]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours)];
                      if (value != DBNull.Value) entity.SetOptHours((String)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.Priority]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority)];
                      if (value != DBNull.Value) entity.SetPriority((Pro.Bidding.Enum.BidEnum.EPriority)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.Strategy]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy)];
                      if (value != DBNull.Value) entity.SetStrategy((Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.RestorePrice]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice)];
                      if (value != DBNull.Value) entity.SetRestorePrice((Double)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.VirtualHeight]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight)];
                      if (value != DBNull.Value) entity.SetVirtualHeight((Double)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.Type]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type)];
                      if (value != DBNull.Value) entity.SetType((Pro.Bidding.Enum.BidEnum.EBiddingRulesType)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.CreateTime]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime)];
                      if (value != DBNull.Value) entity.SetCreateTime((DateTime)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.UpdateTime]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime)];
                      if (value != DBNull.Value) entity.SetUpdateTime((DateTime)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.TimeIntervalRules]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules)];
                      if (value != DBNull.Value) entity.SetTimeIntervalRules((String)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.OutOfTimeInterval]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval)];
                      // OutOfTimeInterval uses an enum from a different namespace than the other
                      // enum fields.
                      if (value != DBNull.Value) entity.SetOutOfTimeInterval((Pro.BidShenma.BidManager.Enum.EOutOfTimeInterval)value);
                      }
                      if (DicBools[ColumnName.EKRulesBackupDetail.MinBidType]) 
                      {
                      value = reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType)];
                      if (value != DBNull.Value) entity.SetMinBidType((Pro.Bidding.Enum.BidEnum.EFixedBidType)value);
                      }
                      // The entity is added only after all its selected columns have been set.
                      list.Add(entity);
                  }
              });
            // Returns the filled list.
            return list;
        }

        /// <summary>
        /// Runs a SELECT whose select list is sarchvalue, written into the text as given, with the
        /// same where, group, sort and limit handling as GetList. The first column of the first row
        /// comes back from the inherited ExecuteScalar as a plain object, for the caller to cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection,List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group,SqlLimit limit,string sarchvalue)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> lstParam = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            // The select-list text is written into the SQL exactly as passed, with no quoting; an
            // expression such as count(*) fits here.
            sqlText.Append(sarchvalue);
            sqlText.Append(" FROM RulesBackupDetail ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref lstParam);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            // The command is built and executed in one step, on the connection passed in.
            return base.ExecuteScalar(connection, new ICommand { Connection = connection, SqlText = sqlText.ToString(), Parameters = lstParam.ToArray() }); ;
        }


        /// <summary>
        /// The columns of the backed-up rules that a keyword join reads.
        /// </summary>
        public string GetGroupColumn()
        {
            // Appends ".*" to MKRulesBackupBase.GKRulesBackupDetailNmae, producing a qualified
            // select-list entry for every column of that name.
            return MKRulesBackupBase.GKRulesBackupDetailNmae + ".*";
        }

        /// <summary>
        /// The table of the backed-up rules.
        /// </summary>
        public string GetGroupName()
        {
            // Returns MKRulesBackupBase.GKRulesBackupDetailNmae unchanged; the value
            // GetGroupColumn builds on.
            return MKRulesBackupBase.GKRulesBackupDetailNmae;
        }
    }
} 
