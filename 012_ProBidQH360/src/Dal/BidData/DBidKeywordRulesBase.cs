/*
 * Builds one multi-row SQL INSERT statement for a list of MBidKeywordRules models and wraps it,
 * with the caller's connection, in an ICommand without running it. The column list is written
 * once, then each model adds one parenthesised tuple whose values MySQLTools.GetSplicingStr turns
 * into SQL text placed directly in the statement. Because the values sit in the text itself, the
 * command's parameter array is always empty. The column list and each tuple must stay in the same
 * order, since the database matches values to columns only by position.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System.Collections.Generic;
using System;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using Pro.BidSqlite;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Dal.BidData
{
    public partial class DBidKeywordRulesBase : DBSqliteManager
    {
        /// <summary>
        /// Returns the table name defined on MBidKeywordRulesBase, so subclasses get the same name
        /// without going to the model type. GetInsertBySplicingCommand reads
        /// MBidKeywordRulesBase.TableName directly rather than this property, so changing the
        /// property alone does not change the statement it builds.
        /// </summary>
        protected static string TableName => MBidKeywordRulesBase.TableName;

		/// <summary>
		/// 根据类 MBidKeywordRules 的数据集合 得到  DbConnection 的批量插入命令
		/// </summary>
		/// <param name="connection">MBidKeywordRules 中的 DbConnection</param>
		/// <param name="models"> MBidKeywordRules 的数据集合</param>
		/// <param name="pattern">插入模式</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MBidKeywordRules> models, EInsertPattern pattern = EInsertPattern.Append)
		{
			// This list is never filled, because every value is spliced into the SQL text. It is
			// still passed on so that Parameters becomes an empty array rather than null.
			List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();
			// One StringBuilder holds the whole statement: the header, the column list, and one
			// tuple per model. A large list therefore produces a single, long SQL string.
			StringBuilder stringBuilder = new StringBuilder();
			// GetInsertPatternStr supplies the keywords before INTO, chosen by the pattern
			// argument, which defaults to EInsertPattern.Append. The table and column names are
			// wrapped in backticks, a form of identifier quoting that SQLite accepts.
			stringBuilder.Append($@"{MySQLTools.GetInsertPatternStr(pattern)} INTO `{MBidKeywordRulesBase.TableName}` (" );
			// Each column name comes from GetColumnString for one ColumnName.EBidKeywordRules
			// member. All 70 names follow this pattern, and their order here sets the order every
			// value tuple below must keep.
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Device)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RegionType)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Region)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Ways)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Step)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Type)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Priority)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBid)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBid)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RankType)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RivalType)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Strategy)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidPCPrice)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CompleteStatus)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BiddingStatus)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OrgPostion)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OrgRank)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CurrentPostion)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CurrentRank)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OrgMobilePostion)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidMBPrice)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OrgMobileRank)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobilePostion)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobileRank)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.PreAdUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.LastAdUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BidUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.PostionChange)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.PCSnapShotPath)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MBSnapShotPath)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.StartDate)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.EndDate)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OptHours)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FinishDate)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.DBIndex)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FirstAdUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.SecAdUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ThdAdUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FourAdUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FifAdUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OtherAdUrl)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CreateTime)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Tabs)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.TabNum)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval)}`,");
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RuleMode)}`,");
			// The last column closes the column list without a trailing comma and appends VALUES.
			// No space is added after VALUES, so the first tuple's opening parenthesis follows it
			// directly.
			stringBuilder.Append($@"`{MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBidType)}`) VALUES");
			// Adds one tuple per model, in list order. The method expects at least one model. With
			// an empty list, no tuple is written, and the trim below removes the last character of
			// VALUES instead of a comma.
			foreach(MBidKeywordRules m in models)
			{
				// Opens this model's tuple. The 70 values that follow must line up one-for-one
				// with the 70 columns listed above.
				stringBuilder.Append($@"(");
				// Each value goes through MySQLTools.GetSplicingStr, which turns it into the SQL
				// text placed in this position of the tuple. The overload is chosen by the
				// property's type.
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.KeyWordID)},");
				// The (int) casts, used here and on properties such as Ways, Strategy and
				// BiddingStatus, hand GetSplicingStr an integer. For those columns, the integer
				// form is what goes into the SQL.
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.Device)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.RegionType)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.Region)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.DefaultRegion)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.Ways)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.Step)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.BidStepSize)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.Type)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.Priority)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.MinBid)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.MaxBid)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.AdRankBegin)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.AdRankEnd)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.RankType)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.RivalUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.RivalType)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.ScheduleInterval)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.Strategy)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.MaxBidType)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.MaxBidPCPrice)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.RestorePrice)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.KeywordLevel)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.VirtualHeight)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.VirtualHeightType)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.BiddingPause)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.CompleteStatus)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.BiddingStatus)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.OrgPostion)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.OrgRank)},");
				// CurrentPostion, OrgMobilePostion and CurrentMobilePostion are cast to int.
				// OrgPostion, OrgRank and the rank properties are passed as they are.
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.CurrentPostion)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.CurrentRank)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.OrgMobilePostion)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.MaxBidMBPrice)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.OrgMobileRank)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.CurrentMobilePostion)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.CurrentMobileRank)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.PreAdUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.LastAdUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.BidUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.PostionChange)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.PCSnapShotPath)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.MBSnapShotPath)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.SeoDomains)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.SeoPosition)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.SeoStrategy)},");
				// StartDate, EndDate, FinishDate, CreateTime and UpdateTime are passed without
				// conversion. Their text form in the SQL depends entirely on the GetSplicingStr
				// overload picked for their type.
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.StartDate)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.EndDate)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.OptHours)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.IsEnableEstimate)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.ReplaceKeyword)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.RuleDescript)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.RepeatTag)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.Folderuuid)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.FinishTaskuuid)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.FinishDate)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.DBIndex)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.FirstAdUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.SecAdUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.ThdAdUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.FourAdUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.FifAdUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.OtherAdUrl)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.CreateTime)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.UpdateTime)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.Tabs)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr(m.TabNum)},");
				// OutOfTimeInterval, RuleMode and MinBidType are cast to int like the other
				// integer-coded properties. MinBidType matches the final column, which closed the
				// column list.
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.OutOfTimeInterval)},");
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.RuleMode)},");
				// Each tuple ends with "),", so every row, including the last, is followed by a
				// comma. The trim after the loop removes the final one.
				stringBuilder.Append($@"{MySQLTools.GetSplicingStr((int)m.MinBidType)}),");
			}
			// Drops the comma left by the last tuple. For example, two models give
			// "VALUES(...),(...)," and after this call "VALUES(...),(...)", which is valid
			// multi-row INSERT syntax.
			stringBuilder.Remove(stringBuilder.Length - 1, 1);
			// The command only pairs the finished SQL text with the caller's connection and the
			// empty parameter array. Opening the connection, running the command and handling
			// transactions are left to whatever receives the ICommand.
			ICommand result = new ICommand
			{
				Connection = connection,
				SqlText = stringBuilder.ToString(),
				Parameters = sQLiteParameters.ToArray()
			};
			// Returns the unexecuted command. The method is virtual, so a subclass can build the
			// statement differently. NoInlining keeps the JIT from inlining this method into its
			// callers.
			return result;
		}
	}
}
