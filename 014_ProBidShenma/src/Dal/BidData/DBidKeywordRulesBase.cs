using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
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
        /// Builds one multi-row INSERT for the whole list, so all rules are written in a single
        /// statement on the given connection rather than one statement per rule.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MBidKeywordRules> models, EInsertPattern pattern = EInsertPattern.Ordinary)
        {
            // Stays empty: every value is spliced into the SQL text below, so the command carries
            // no bound parameters.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            StringBuilder builder = new StringBuilder();
            // The insert keyword comes from the pattern, so the same column and value layout
            // serves every EInsertPattern value.
            builder.Append($"{MySQLTools.GetInsertPatternStr(pattern)}{Tablename}(");
            // The column order here must match the value order in the row loop one for one;
            // adding, removing or moving a column means making the same change in both places.
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.KeyWordID)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Device)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RegionType)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Region)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.DefaultRegion)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Ways)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Step)},");
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BidStepSize)},");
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
            // The last column has no trailing comma because the closing parenthesis follows
            // directly.
            builder.Append($" {MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MinBidType)}");
            builder.Append($") VALUES");
            // Each model adds one parenthesised row. For two models the text ends as "VALUES(
            // ...),( ...)," before the final comma is trimmed.
            foreach (var item in models)
            {
                // Every value goes through GetSplicingStr, which formats it as SQL literal text;
                // the row is opened here and closed, with a comma after it, on the last value.
                builder.Append($"( {MySQLTools.GetSplicingStr(item.KeyWordID)}");
                // Enum fields are cast to int so they are stored as integers, and the table keeps
                // an enum's numeric value rather than its name.
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.Device)}");
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.RegionType)}");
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
                // OrgPostion and OrgRank are passed as they are, while CurrentPostion is cast to
                // int, so the stored form can differ between the original and current position
                // columns.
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
                builder.Append($",{MySQLTools.GetSplicingStr(item.StartDate)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.EndDate)}");
                builder.Append($",{MySQLTools.GetSplicingStr(item.OptHours)}");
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
                // Each row ends with "),", so the rows join with commas and the trailing comma
                // after the last row is removed after the loop.
                builder.Append($",{MySQLTools.GetSplicingStr((int)item.MinBidType)}),");
            }
            // This removes the comma left by the last row. It assumes the builder ends with that
            // comma, which holds only when at least one model was appended.
            builder.Remove(builder.Length - 1, 1);
            ICommand command = new ICommand();
            command.Connection = connection;
            command.SqlText = builder.ToString();
            // Parameters is set to an empty array, not left null, so callers can enumerate it
            // without a null check.
            command.Parameters = parameters.ToArray();
            return command;
        }
        #endregion
    }
}
