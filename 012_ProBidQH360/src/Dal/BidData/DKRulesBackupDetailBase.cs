/*
 * Turns MKRulesBackupDetail records into SQL text and SQLite parameters for the
 * `BidKeywordRulesBakDetail` table, and turns query rows back into records. Each builder starts a
 * MySqlString or StringBuilder, appends the statement head, then appends conditions through
 * MySQLTools.GetWhere, which fills the shared parameter list by ref, and finally appends group,
 * sort and limit text. The builders only return an ICommand holding connection, text and
 * parameters, so nothing runs until a caller passes it to the base manager. GetList and
 * ExecuteScalar build the same shape of SELECT but run it themselves, through the inherited
 * GetDataReader and ExecuteScalar. The column names come from
 * MKRulesBackupDetailBase.GetColumnString, and the table name is written as a fixed literal in
 * every statement.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// Builds the SQL text and SQLite parameters for the rule backup detail table, and reads rows
    /// back into MKRulesBackupDetail records. Every command is written against the table token `BidKeywordRulesBakDetail`
    /// and returned as an ICommand, so callers run it through the base manager.
    /// </summary>
    public class DKRulesBackupDetailBase:DBSqliteManager{
        #region 操作
        #region 获取数据库字符串列
        /// <summary>
        /// 获取数据库字符串列
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(ColumnName.EKRulesBackupDetail[] columns, MySqlString sb)
        {
            // A null array and an empty array are handled the same way: both select every column
            // with "*". GetList depends on this, because it also marks every column as readable in
            // that case, so the reader and the SELECT list stay in step.
            if (columns == null || columns.Length == 0) sb.Append("*");
            else
            {
                // Each name is wrapped in backticks and followed by a comma. The name is the enum
                // member's own ToString() text, not the GetColumnString result used by the typed
                // GetSelectCommand overload.
                foreach (ColumnName.EKRulesBackupDetail rowData in columns) sb.Append("`" + rowData.ToString() + "`,");
                // This drops the comma left after the final name. For example, [KeywordID,
                // Keyword] first builds "`KeywordID`,`Keyword`," and then becomes
                // "`KeywordID`,`Keyword`".
                sb.RemoveLast(",");
            }
        }
        #endregion
        #region 获取insert语句
        /// <summary>
        /// Builds a parameterised single-row INSERT that names all 37 columns and supplies a value
        /// for each one. The Is* change flags are not checked here, so every property of the model
        /// is written, including ones the caller never set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection,MKRulesBackupDetail model)
        {
            //① 获取语句
            string strSql = string.Empty;
            //② 声明参数
            List<SQLiteParameter> lis=new List<SQLiteParameter>();
            //③ 给SQL语句赋值
            strSql = $"INSERT INTO `BidKeywordRulesBakDetail` (`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval)}`,`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType)}`) VALUES (@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval)},@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType)})";
            // The parameter name is the same GetColumnString text that follows the @ in the VALUES
            // list, and that is how SQLite binds each value to its placeholder. If you add a
            // column, you must change three places together: the column list, the VALUES list and
            // one parameter here. A name that does not match its placeholder leaves that
            // placeholder unbound.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid),Value=model.Backupuuid});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID),Value=model.KeywordID});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword),Value=model.Keyword});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID),Value=model.AccountID});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName),Value=model.AccountName});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID),Value=model.PlanID});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName),Value=model.PlanName});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID),Value=model.GroupID});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName),Value=model.GroupName});
            // Enum-typed properties are stored as their int value. The bulk insert and update
            // builders use the same casts, and GetList casts the column back to the enum type, so
            // the stored numbers must stay valid members of that enum.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device),Value=(int)model.Device});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword),Value=model.ReplaceKeyword});
            // This is the same int conversion as Device, applied here to the pause setting. The
            // cast must stay in step with the cast back to EBiddingPause in GetList.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause),Value=(int)model.BiddingPause});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin),Value=model.AdRankBegin});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd),Value=model.AdRankEnd});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType),Value=model.RankType});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid),Value=model.MaxBid});
            // MaxBidType is stored as an int. GetList reads it back as EFixedBidType, which is the
            // same enum type used for MinBidType.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType),Value=(int)model.MaxBidType});
            // IsEnableEstimate is passed as-is, with no enum cast. GetList reads this column back
            // as an int.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate),Value=model.IsEnableEstimate});
            // RegionType is stored through the same int conversion. It pairs with the cast back to
            // ERegionType in GetList.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType),Value=(int)model.RegionType});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region),Value=model.Region});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion),Value=model.DefaultRegion});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid),Value=model.MinBid});
            // Ways, Priority, Strategy, Type, OutOfTimeInterval and MinBidType are stored through
            // the same (int) cast pattern as the other enum fields.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways),Value=(int)model.Ways});
            // StartDate and EndDate are passed to the parameter as the model's values. Any
            // conversion to a stored format is left to the SQLite provider.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate),Value=model.StartDate});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate),Value=model.EndDate});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval),Value=model.ScheduleInterval});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours),Value=model.OptHours});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority),Value=(int)model.Priority});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy),Value=(int)model.Strategy});
            // The double-valued fields, here RestorePrice and below VirtualHeight, go into their
            // parameters unchanged. GetList reads them back with a (double) cast.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice),Value=model.RestorePrice});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight),Value=model.VirtualHeight});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type),Value=(int)model.Type});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime),Value=model.CreateTime});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime),Value=model.UpdateTime});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules),Value=model.TimeIntervalRules});
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval),Value=(int)model.OutOfTimeInterval});
            // This is the last of the 37 parameters, and it matches the last placeholder in the
            // VALUES list. After this line the list is turned into an array and placed in the
            // returned ICommand.
            lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType),Value=(int)model.MinBidType});
            //④获取命令
            return new ICommand() { Connection = connection, SqlText = strSql, Parameters = lis.ToArray() };
        }
        #endregion

        #region 获取批量插入语句
        /// <summary>
        /// 获取批量插入语句
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKRulesBackupDetail> models, EInsertPattern pattern = EInsertPattern.Default)
        {
            // The list stays empty because this builder writes every value straight into the SQL
            // text. It is still returned as an empty Parameters array, so the ICommand has the
            // same shape as the parameterised builders.
            List<SQLiteParameter> lis = new List<SQLiteParameter>();
            // A plain StringBuilder is used here instead of MySqlString. That works because the
            // only tail trimming needed is a single Remove call at the end.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // MySQLTools.GetInsertPatternStr turns the pattern argument into the statement's
            // opening keyword text, with EInsertPattern.Default used when the caller passes
            // nothing. The table name and a trailing space follow it.
            strSql.Append(MySQLTools.GetInsertPatternStr(pattern) + " `BidKeywordRulesBakDetail` ");
            // The column list opens with "(" and its first column. Each later column carries its
            // own leading comma, so no trimming is needed. The order here must match the value
            // order written for each row below.
            strSql.Append($"(`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval)}`");
            strSql.Append($",`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType)}`");
            // The text now reads "... (columns) VALUES ", and each model adds one tuple after it.
            // For example, three models produce three tuples joined by commas.
            strSql.Append(") VALUES ");
            // The models are written in list order, and each becomes one row tuple in a single
            // multi-row statement. All rows therefore go to the database in one command.
            foreach(MKRulesBackupDetail model in models)
            {
                // MySQLTools.GetSplicingStr turns each value into literal SQL text that is placed
                // inline. The tuple opens with "(" here, and the first value follows it.
                strSql.Append($"({MySQLTools.GetSplicingStr(model.Backupuuid)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.KeywordID)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.Keyword)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.AccountID)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.AccountName)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.PlanID)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.PlanName)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.GroupID)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.GroupName)},");
                // Enum fields are cast to int before being turned into literals, matching the
                // single-row insert. The same stored numbers are then read back by GetList.
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.Device)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.ReplaceKeyword)},");
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.BiddingPause)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.AdRankBegin)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.AdRankEnd)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.RankType)},");
                // MaxBid, MinBid, RestorePrice and VirtualHeight pass through GetSplicingStr as
                // doubles. How they are written as text is decided by that helper.
                strSql.Append($"{MySQLTools.GetSplicingStr(model.MaxBid)},");
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.MaxBidType)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.IsEnableEstimate)},");
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.RegionType)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.Region)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.DefaultRegion)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.MinBid)},");
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.Ways)},");
                // The two dates are given to GetSplicingStr as DateTime values. Their text form
                // comes from that helper, not from a provider parameter.
                strSql.Append($"{MySQLTools.GetSplicingStr(model.StartDate)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.EndDate)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.ScheduleInterval)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.OptHours)},");
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.Priority)},");
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.Strategy)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.RestorePrice)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.VirtualHeight)},");
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.Type)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.CreateTime)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.UpdateTime)},");
                strSql.Append($"{MySQLTools.GetSplicingStr(model.TimeIntervalRules)},");
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.OutOfTimeInterval)},");
                // The last value in a tuple has no trailing comma. The next line closes the tuple
                // and adds the comma that separates it from the next row.
                strSql.Append($"{MySQLTools.GetSplicingStr((int)model.MinBidType)}");
                // Every tuple ends with ")," including the last one. The character removed after
                // the loop is that final comma.
                strSql.Append($"),");
            }
            // This removes the single character left at the end. For two models, "(...),(...),"
            // becomes "(...),(...)".
            strSql.Remove(strSql.Length - 1, 1);
            // The SQL text holds all the values, and Parameters is the empty array from the list
            // above.
            return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = lis.ToArray() };
        }
        #endregion

        #region 获取update语句
        /// <summary>
        /// Builds an UPDATE whose SET list holds only the columns whose Is* flag is set on the
        /// model. Backupuuid and KeywordID have no flag branch here, so they never appear in SET.
        /// When wheres is null, those two model values are used to pick the row instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection,MKRulesBackupDetail model,List<SqlWhere> wheres)
        {
            //① 获取语句
            MySqlString strSql = new MySqlString(2048);
            //① 不需要更新标识
            bool isEmpty = false;
            //② 声明参数
            List<SQLiteParameter> lis=new List<SQLiteParameter>();
            //③ 给SQL语句赋值
            strSql.Append("UPDATE `BidKeywordRulesBakDetail` SET ");
            // Each flagged column adds "`col`=@col," to the text and one parameter of the same
            // name to the list. The order of the if-blocks sets the order of the pairs in SET.
            if (model.IsKeyword)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword)},");
                // The parameter name must equal the text after the @ in the line above, or the
                // placeholder stays unbound.
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword),Value=model.Keyword});
            }
            // If only IsAccountID and IsPlanName are set, SET holds exactly those two pairs, in
            // that order, and nothing else is written. Every other column in the row keeps its
            // stored value.
            if (model.IsAccountID)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID),Value=model.AccountID});
            }
            if (model.IsAccountName)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName),Value=model.AccountName});
            }
            if (model.IsPlanID)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID),Value=model.PlanID});
            }
            if (model.IsPlanName)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName),Value=model.PlanName});
            }
            if (model.IsGroupID)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID),Value=model.GroupID});
            }
            if (model.IsGroupName)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName),Value=model.GroupName});
            }
            if (model.IsDevice)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device)},");
                // Enum-valued flags use the same int cast as the insert builders, so an updated
                // value stays readable by GetList.
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device),Value=(int)model.Device});
            }
            if (model.IsReplaceKeyword)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword),Value=model.ReplaceKeyword});
            }
            if (model.IsBiddingPause)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause),Value=(int)model.BiddingPause});
            }
            if (model.IsAdRankBegin)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin),Value=model.AdRankBegin});
            }
            if (model.IsAdRankEnd)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd),Value=model.AdRankEnd});
            }
            if (model.IsRankType)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType),Value=model.RankType});
            }
            if (model.IsMaxBid)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid),Value=model.MaxBid});
            }
            if (model.IsMaxBidType)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType),Value=(int)model.MaxBidType});
            }
            // The flag is named IsIsEnableEstimate because the column itself is named
            // IsEnableEstimate and the flag prefix is Is. It guards that one column like the other
            // blocks.
            if (model.IsIsEnableEstimate)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate),Value=model.IsEnableEstimate});
            }
            if (model.IsRegionType)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType),Value=(int)model.RegionType});
            }
            if (model.IsRegion)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region),Value=model.Region});
            }
            if (model.IsDefaultRegion)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion),Value=model.DefaultRegion});
            }
            if (model.IsMinBid)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid),Value=model.MinBid});
            }
            if (model.IsWays)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways),Value=(int)model.Ways});
            }
            if (model.IsStartDate)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate),Value=model.StartDate});
            }
            if (model.IsEndDate)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate),Value=model.EndDate});
            }
            if (model.IsScheduleInterval)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval),Value=model.ScheduleInterval});
            }
            if (model.IsOptHours)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours),Value=model.OptHours});
            }
            if (model.IsPriority)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority),Value=(int)model.Priority});
            }
            if (model.IsStrategy)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy),Value=(int)model.Strategy});
            }
            if (model.IsRestorePrice)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice),Value=model.RestorePrice});
            }
            if (model.IsVirtualHeight)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight),Value=model.VirtualHeight});
            }
            if (model.IsType)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type),Value=(int)model.Type});
            }
            if (model.IsCreateTime)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime),Value=model.CreateTime});
            }
            // UpdateTime is written only when its flag is set. This builder does not fill it in by
            // itself.
            if (model.IsUpdateTime)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime),Value=model.UpdateTime});
            }
            if (model.IsTimeIntervalRules)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules),Value=model.TimeIntervalRules});
            }
            if (model.IsOutOfTimeInterval)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval),Value=(int)model.OutOfTimeInterval});
            }
            if (model.IsMinBidType)
            {
                isEmpty = true;
                strSql.Append("`"+MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType)+"`"+ $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType)},");
                lis.Add(new SQLiteParameter(){ParameterName=MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType),Value=(int)model.MinBidType});
            }
            // Removes the comma after the last SET pair. When no flag was set, this runs on
            // "UPDATE `BidKeywordRulesBakDetail` SET ", but that text is thrown away by the early return below.
            strSql.RemoveLast(",");
            // WHERE 1=1 matches every row, so the condition clauses added later can each start
            // with AND. It is appended before the empty check, and that text is thrown away when
            // nothing was flagged.
            strSql.Append(" WHERE 1=1");
            //④ 没有需要修改的
            if(!isEmpty)
                return new ICommand(){ Connection=connection,SqlText=""};
            // Only a null list selects this default key; an empty, non-null list goes to GetWhere
            // instead. Here the row is matched on both Backupuuid and KeywordID from the model.
            // For example, with only IsMaxBid set, the text becomes "UPDATE ... SET `MaxBid
            // col`=@MaxBid col WHERE 1=1 AND `Backupuuid col`=@... AND `KeywordID col`=@...".
            if (wheres == null)
            {
                strSql.Append(" AND ");
                strSql.Append($"`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid)}`" + $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid)}");
                // These two key parameters take their names from the enum member's ToString(),
                // while the placeholders in the text use GetColumnString. They are added after all
                // the SET parameters.
                lis.Add(new SQLiteParameter(){ParameterName=ColumnName.EKRulesBackupDetail.Backupuuid.ToString(),Value=model.Backupuuid});
                strSql.Append(" AND ");
                strSql.Append($"`{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID)}`" + $"=@{MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID)}");
                lis.Add(new SQLiteParameter(){ParameterName=ColumnName.EKRulesBackupDetail.KeywordID.ToString(),Value=model.KeywordID});
            }
            else
            {
                // GetWhere appends the caller's conditions to the same text and the same parameter
                // list through ref. The SET parameters and the condition parameters therefore
                // travel together in one array.
                MySQLTools.GetWhere(wheres, ref strSql, ref lis);
            }
            //⑤获取命令
            return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = lis.ToArray() };
        }
        #endregion

        #region 获取delete语句
        /// <summary>
        /// Builds a DELETE whose row selection comes entirely from the caller's conditions. No
        /// model is involved, so the command removes whatever rows those conditions match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection,List<SqlWhere> wheres)
        {
            //① 获取语句
            MySqlString strSql=new MySqlString();
            //② 声明参数
            List<SQLiteParameter> lis=new List<SQLiteParameter>();
            //③ 给SQL语句赋值
            strSql.Append("DELETE  FROM `BidKeywordRulesBakDetail` WHERE 1=1 ");
            // The conditions are appended after WHERE 1=1. If GetWhere appends nothing, 1=1
            // matches every row and the command deletes the whole table.
            MySQLTools.GetWhere(wheres,ref strSql,ref lis);
            //④获取命令
            return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = lis.ToArray() };
        }
        #endregion

        #region 获取select语句
        /// <summary>
        /// In this overload the column argument goes into the SELECT list exactly as given. A
        /// caller can pass "*", a backticked list or an expression, and no quoting is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection,List<SqlWhere> wheres,List<SqlSort> sorts,SqlGroup group,SqlLimit limit,string column)
        {
            //① 获取语句
            MySqlString strSql=new MySqlString();
            //② 声明参数
            List<SQLiteParameter> lis=new List<SQLiteParameter>();
            //③ 给SQL语句赋值
            strSql.Append("SELECT "+column+" FROM `BidKeywordRulesBakDetail` WHERE 1=1 ");
            // Conditions come first, then group, sort and limit, each appended in that fixed order
            // as strings from MySQLTools.
            MySQLTools.GetWhere(wheres,ref strSql,ref lis);
            // GROUP BY text must come before ORDER BY text, and ORDER BY before LIMIT text, in
            // SQL. That is why these three appends must not be reordered.
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString(sorts));
            strSql.Append(MySQLTools.LimitToString(limit));
            //④获取命令
            return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = lis.ToArray() };
        }
        /// <summary>
        /// In this overload the columns are given as enum values. Because of params, a call that
        /// names no columns reaches the "*" branch below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection,List<SqlWhere> wheres,List<SqlSort> sorts,SqlGroup group,SqlLimit limit,params ColumnName.EKRulesBackupDetail[] columns)
        {
            //① 获取语句
            MySqlString strSql=new MySqlString();
            //② 声明参数
            List<SQLiteParameter> lis=new List<SQLiteParameter>();
            //③ 给SQL语句赋值
            strSql.Append("SELECT ");
            // A null array and a zero-length array both select every column.
            if (columns == null || columns.Length == 0) strSql.Append("*");
            else
            {
                // Each column goes through GetColumnString and is backticked, giving for example
                // "`a`,`b`," before the trailing comma is trimmed.
                foreach (ColumnName.EKRulesBackupDetail rowData in columns) strSql.Append($"`{MKRulesBackupDetailBase.GetColumnString(rowData)}`,");
                // This removes the comma after the last column so the FROM clause follows a clean
                // list.
                strSql.RemoveLast(",");
            }
            // The leading space keeps "FROM" apart from the last column name, and the trailing
            // space keeps it apart from whatever GetWhere appends.
            strSql.Append(" FROM `BidKeywordRulesBakDetail` WHERE 1=1 ");
            MySQLTools.GetWhere(wheres,ref strSql,ref lis);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString(sorts));
            strSql.Append(MySQLTools.LimitToString(limit));
            //④获取命令
            return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = lis.ToArray() };
        }
        #endregion

        #region 获取GetList语句
        /// <summary>
        /// Runs a SELECT and turns every result row into an MKRulesBackupDetail. It reads only the
        /// columns that the SELECT asked for, and it tracks those columns in a per-column flag
        /// table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MKRulesBackupDetail> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKRulesBackupDetail[] columns    )
        {
            // The callback given to GetDataReader captures this list and adds rows to it. The list
            // is returned at the end of the method.
            List<MKRulesBackupDetail> list = new List<MKRulesBackupDetail>();
            //① 获取语句
            MySqlString strSql = new MySqlString();
            //② 声明参数
            List<SQLiteParameter> lis = new List<SQLiteParameter>();
            //③ 给SQL语句赋值
            strSql.Append("SELECT ");
            // The SELECT list comes from getColumnsStr, so null or empty columns give "*".
            // Otherwise the list holds exactly the requested columns.
            getColumnsStr(columns,strSql);
            strSql.Append(" FROM `BidKeywordRulesBakDetail` WHERE 1=1 ");
            // Conditions, group, sort and limit are appended in the same order as in
            // GetSelectCommand. The parameter list filled here goes into the command below.
            MySQLTools.GetWhere(wheres, ref strSql, ref lis);
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString(sorts));
            strSql.Append(MySQLTools.LimitToString(limit));
            // This dictionary maps each column to whether it appears in the result set. The
            // reading loop uses it so that no lookup is made for a column the SELECT did not
            // return.
            Dictionary<ColumnName.EKRulesBackupDetail, bool> DicBools = new Dictionary<ColumnName.EKRulesBackupDetail, bool>();
            // Every enum member gets an entry here, so each DicBools[...] lookup in the reader
            // loop finds a key.
            foreach (ColumnName.EKRulesBackupDetail item in System.Enum.GetValues(typeof(ColumnName.EKRulesBackupDetail)))
            {
                // When no columns were requested, every entry starts as true to match "*". When
                // columns were given, every entry starts as false. For example, with columns =
                // [Keyword], all 37 start false and only Keyword is set true below.
                DicBools[item] = columns == null || columns.Length == 0;
            }
            // Each requested column is switched to true. A column listed twice is simply set true
            // twice.
            if (columns != null)
            {
                foreach (ColumnName.EKRulesBackupDetail column in columns)
                {
                    DicBools[column] = true;
                }
            }
            // The command is built from the finished text and parameters and handed to the
            // inherited GetDataReader together with the callback that reads rows.
            GetDataReader(connection,new ICommand(){Connection=connection,SqlText=strSql.ToString(),Parameters=lis.ToArray()},(reader)=>{
                // Each call to Read advances one row, and each row becomes one new item. An empty
                // result leaves the list empty.
                while (reader.Read()){
                    MKRulesBackupDetail item = new MKRulesBackupDetail();
                    // val holds the raw cell for one column at a time and is reused for every
                    // column of the row.
                    object val = null;
                    // The column is read only when DicBools marks it as selected. A DBNull cell
                    // leaves that property at whatever value a new MKRulesBackupDetail holds.
                    if (DicBools[ColumnName.EKRulesBackupDetail.Backupuuid]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Backupuuid)];
                        // The cell is cast to string before SetBackupuuid stores it.
                        if (val != DBNull.Value)item.SetBackupuuid((string)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.KeywordID]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.KeywordID)];
                        // ID columns are cast to Int64 before being passed to their setters.
                        if (val != DBNull.Value)item.SetKeywordID((Int64)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.Keyword]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Keyword)];
                        if (val != DBNull.Value)item.SetKeyword((string)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.AccountID]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountID)];
                        if (val != DBNull.Value)item.SetAccountID((Int64)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.AccountName]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AccountName)];
                        if (val != DBNull.Value)item.SetAccountName((string)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.PlanID]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanID)];
                        if (val != DBNull.Value)item.SetPlanID((Int64)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.PlanName]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.PlanName)];
                        if (val != DBNull.Value)item.SetPlanName((string)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.GroupID]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupID)];
                        if (val != DBNull.Value)item.SetGroupID((Int64)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.GroupName]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.GroupName)];
                        if (val != DBNull.Value)item.SetGroupName((string)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.Device]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Device)];
                        // Enum columns are cast from the boxed cell straight to the enum type.
                        // This is the reverse of the (int) cast used when the value is written.
                        if (val != DBNull.Value)item.SetDevice((Pro.Bidding.Enum.BidEnum.EDeviceType)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.ReplaceKeyword]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ReplaceKeyword)];
                        if (val != DBNull.Value)item.SetReplaceKeyword((string)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.BiddingPause]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.BiddingPause)];
                        if (val != DBNull.Value)item.SetBiddingPause((Pro.Bidding.Enum.BidEnum.EBiddingPause)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.AdRankBegin]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankBegin)];
                        // AdRankBegin, AdRankEnd, RankType, IsEnableEstimate, Region,
                        // DefaultRegion and ScheduleInterval are cast to int.
                        if (val != DBNull.Value)item.SetAdRankBegin((int)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.AdRankEnd]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.AdRankEnd)];
                        if (val != DBNull.Value)item.SetAdRankEnd((int)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.RankType]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RankType)];
                        if (val != DBNull.Value)item.SetRankType((int)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.MaxBid]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBid)];
                        // The price-like columns MaxBid, MinBid, RestorePrice and VirtualHeight
                        // are cast to double.
                        if (val != DBNull.Value)item.SetMaxBid((double)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.MaxBidType]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MaxBidType)];
                        if (val != DBNull.Value)item.SetMaxBidType((Pro.Bidding.Enum.BidEnum.EFixedBidType)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.IsEnableEstimate]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.IsEnableEstimate)];
                        if (val != DBNull.Value)item.SetIsEnableEstimate((int)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.RegionType]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RegionType)];
                        if (val != DBNull.Value)item.SetRegionType((Pro.Bidding.Enum.BidEnum.ERegionType)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.Region]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Region)];
                        if (val != DBNull.Value)item.SetRegion((int)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.DefaultRegion]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.DefaultRegion)];
                        if (val != DBNull.Value)item.SetDefaultRegion((int)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.MinBid]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBid)];
                        if (val != DBNull.Value)item.SetMinBid((double)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.Ways]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Ways)];
                        if (val != DBNull.Value)item.SetWays((Pro.Bidding.Enum.BidEnum.EBiddingWays)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.StartDate]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.StartDate)];
                        // The date and time columns StartDate, EndDate, CreateTime and UpdateTime
                        // are cast to DateTime.
                        if (val != DBNull.Value)item.SetStartDate((DateTime)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.EndDate]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.EndDate)];
                        if (val != DBNull.Value)item.SetEndDate((DateTime)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.ScheduleInterval]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.ScheduleInterval)];
                        if (val != DBNull.Value)item.SetScheduleInterval((int)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.OptHours]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OptHours)];
                        if (val != DBNull.Value)item.SetOptHours((string)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.Priority]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Priority)];
                        if (val != DBNull.Value)item.SetPriority((Pro.Bidding.Enum.BidEnum.EPriority)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.Strategy]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Strategy)];
                        if (val != DBNull.Value)item.SetStrategy((Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.RestorePrice]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.RestorePrice)];
                        if (val != DBNull.Value)item.SetRestorePrice((double)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.VirtualHeight]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.VirtualHeight)];
                        if (val != DBNull.Value)item.SetVirtualHeight((double)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.Type]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.Type)];
                        if (val != DBNull.Value)item.SetType((Pro.Bidding.Enum.BidEnum.EBiddingRulesType)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.CreateTime]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.CreateTime)];
                        if (val != DBNull.Value)item.SetCreateTime((DateTime)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.UpdateTime]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.UpdateTime)];
                        if (val != DBNull.Value)item.SetUpdateTime((DateTime)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.TimeIntervalRules]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.TimeIntervalRules)];
                        if (val != DBNull.Value)item.SetTimeIntervalRules((string)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.OutOfTimeInterval]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.OutOfTimeInterval)];
                        // OutOfTimeInterval is read as BidManager.Enum.EOutOfTimeInterval. That
                        // enum comes from a different namespace than the Pro.Bidding enums used
                        // for the other enum columns.
                        if (val != DBNull.Value)item.SetOutOfTimeInterval((BidManager.Enum.EOutOfTimeInterval)val);
                    }
                    if (DicBools[ColumnName.EKRulesBackupDetail.MinBidType]){
                        val =reader[MKRulesBackupDetailBase.GetColumnString(ColumnName.EKRulesBackupDetail.MinBidType)];
                        if (val != DBNull.Value)item.SetMinBidType((Pro.Bidding.Enum.BidEnum.EFixedBidType)val);
                    }
                    // The item is added even when every selected cell was DBNull. The list
                    // therefore holds exactly one entry per result row.
                    list.Add(item);
                }

            });
            // The list holds the items added by the callback, in the order the reader returned the
            // rows.
            return list;
        }
        #endregion
        #region 执行查询，并返回查询所返回的结果集中第一行的第一列。忽略其他列或行
        /// <summary>
        /// 执行查询，并返回查询所返回的结果集中第一行的第一列。忽略其他列或行
        /// </summary>
        /// <param name="wheres">要执行的条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">限制</param>
        /// <returns>第一行的第一列</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            //① 获取语句
            MySqlString strSql = new MySqlString();
            //② 声明参数
            List<SQLiteParameter> lis = new List<SQLiteParameter>();
            //③ 给SQL语句赋值
            strSql.Append("SELECT ");
            // sarchvalue is placed as the select expression exactly as given, for example
            // "COUNT(*)". Only the first column of the first row matters to the result.
            strSql.Append(sarchvalue);
            strSql.Append(" FROM `BidKeywordRulesBakDetail` WHERE 1=1 ");
            // The same WHERE, group, sort and limit order is used here as in the select builders,
            // so a condition written for one works for the other.
            MySQLTools.GetWhere(wheres, ref strSql, ref lis);
            // Group, sort and limit can shape which row comes first. For example, a sort plus a
            // limit of one selects the row whose value is returned.
            strSql.Append(MySQLTools.GroupToString(group));
            strSql.Append(MySQLTools.SortToString(sorts));
            strSql.Append(MySQLTools.LimitToString(limit));
            // The finished command is passed to the inherited ExecuteScalar, and its result is
            // returned as an object. The caller must cast it to the type that sarchvalue produces.
            return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = lis.ToArray() });
        }
        #endregion
        #endregion
    }
}
