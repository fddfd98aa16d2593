using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MBidKeywordRules = Pro.BidSogou.Model.BidData.MBidKeywordRules;
using EBidKeywordRules = Pro.BidSogou.Model.BidData.ColumnName.EBidKeywordRules;

namespace Pro.BidSogou.Dal.BidData
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：m_BidKeywordRules 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public partial class DBidKeywordRulesBase : DBSqliteManager
    {
        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidKeywordRules model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [m_BidKeywordRules]([KeyWordID],[Device],[RegionType],[Region],[DefaultRegion],[Ways],[Step],[BidStepSize],[Type],[Priority],[MinBid],[MaxBid],[AdRankBegin],[AdRankEnd],[RankType],[RivalUrl],[RivalType],[ScheduleInterval],[Strategy],[MaxBidType],[MaxBidPCPrice],[RestorePrice],[KeywordLevel],[VirtualHeight],[VirtualHeightType],[BiddingPause],[CompleteStatus],[BiddingStatus],[OrgPostion],[OrgRank],[CurrentPostion],[CurrentRank],[OrgMobilePostion],[MaxBidMBPrice],[OrgMobileRank],[CurrentMobilePostion],[CurrentMobileRank],[PreAdUrl],[LastAdUrl],[BidUrl],[PostionChange],[PCSnapShotPath],[MBSnapShotPath],[SeoDomains],[SeoPosition],[SeoStrategy],[StartDate],[EndDate],[OptHours],[IsEnableEstimate],[ReplaceKeyword],[RuleDescript],[RepeatTag],[Folderuuid],[FinishTaskuuid],[FinishDate],[DBIndex],[FirstAdUrl],[SecAdUrl],[ThdAdUrl],[FourAdUrl],[FifAdUrl],[OtherAdUrl],[CreateTime],[UpdateTime],[OutOfTimeInterval],[RuleMode],[MinBidType]) values (@KeyWordID,@Device,@RegionType,@Region,@DefaultRegion,@Ways,@Step,@BidStepSize,@Type,@Priority,@MinBid,@MaxBid,@AdRankBegin,@AdRankEnd,@RankType,@RivalUrl,@RivalType,@ScheduleInterval,@Strategy,@MaxBidType,@MaxBidPCPrice,@RestorePrice,@KeywordLevel,@VirtualHeight,@VirtualHeightType,@BiddingPause,@CompleteStatus,@BiddingStatus,@OrgPostion,@OrgRank,@CurrentPostion,@CurrentRank,@OrgMobilePostion,@MaxBidMBPrice,@OrgMobileRank,@CurrentMobilePostion,@CurrentMobileRank,@PreAdUrl,@LastAdUrl,@BidUrl,@PostionChange,@PCSnapShotPath,@MBSnapShotPath,@SeoDomains,@SeoPosition,@SeoStrategy,@StartDate,@EndDate,@OptHours,@IsEnableEstimate,@ReplaceKeyword,@RuleDescript,@RepeatTag,@Folderuuid,@FinishTaskuuid,@FinishDate,@DBIndex,@FirstAdUrl,@SecAdUrl,@ThdAdUrl,@FourAdUrl,@FifAdUrl,@OtherAdUrl,@CreateTime,@UpdateTime,@OutOfTimeInterval,@RuleMode,@MinBidType)";
            paramList.Add(new SQLiteParameter() { ParameterName = "KeyWordID", Value = model.KeyWordID });
            paramList.Add(new SQLiteParameter() { ParameterName = "Device", Value = (int)model.Device });
            paramList.Add(new SQLiteParameter() { ParameterName = "RegionType", Value = (int)model.RegionType });
            paramList.Add(new SQLiteParameter() { ParameterName = "Region", Value = model.Region });
            paramList.Add(new SQLiteParameter() { ParameterName = "DefaultRegion", Value = model.DefaultRegion });
            paramList.Add(new SQLiteParameter() { ParameterName = "Ways", Value = (int)model.Ways });
            paramList.Add(new SQLiteParameter() { ParameterName = "Step", Value = model.Step });
            paramList.Add(new SQLiteParameter() { ParameterName = "BidStepSize", Value = model.BidStepSize });
            paramList.Add(new SQLiteParameter() { ParameterName = "Type", Value = (int)model.Type });
            paramList.Add(new SQLiteParameter() { ParameterName = "Priority", Value = (int)model.Priority });
            paramList.Add(new SQLiteParameter() { ParameterName = "MinBid", Value = model.MinBid });
            paramList.Add(new SQLiteParameter() { ParameterName = "MaxBid", Value = model.MaxBid });
            paramList.Add(new SQLiteParameter() { ParameterName = "AdRankBegin", Value = model.AdRankBegin });
            paramList.Add(new SQLiteParameter() { ParameterName = "AdRankEnd", Value = model.AdRankEnd });
            paramList.Add(new SQLiteParameter() { ParameterName = "RankType", Value = model.RankType });
            paramList.Add(new SQLiteParameter() { ParameterName = "RivalUrl", Value = model.RivalUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "RivalType", Value = model.RivalType });
            paramList.Add(new SQLiteParameter() { ParameterName = "ScheduleInterval", Value = model.ScheduleInterval });
            paramList.Add(new SQLiteParameter() { ParameterName = "Strategy", Value = (int)model.Strategy });
            paramList.Add(new SQLiteParameter() { ParameterName = "MaxBidType", Value = (int)model.MaxBidType });
            paramList.Add(new SQLiteParameter() { ParameterName = "MaxBidPCPrice", Value = model.MaxBidPCPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "RestorePrice", Value = model.RestorePrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordLevel", Value = model.KeywordLevel });
            paramList.Add(new SQLiteParameter() { ParameterName = "VirtualHeight", Value = model.VirtualHeight });
            paramList.Add(new SQLiteParameter() { ParameterName = "VirtualHeightType", Value = (int)model.VirtualHeightType });
            paramList.Add(new SQLiteParameter() { ParameterName = "BiddingPause", Value = (int)model.BiddingPause });
            paramList.Add(new SQLiteParameter() { ParameterName = "CompleteStatus", Value = (int)model.CompleteStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "BiddingStatus", Value = (int)model.BiddingStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "OrgPostion", Value = model.OrgPostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "OrgRank", Value = model.OrgRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentPostion", Value = (int)model.CurrentPostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentRank", Value = model.CurrentRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "OrgMobilePostion", Value = (int)model.OrgMobilePostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "MaxBidMBPrice", Value = model.MaxBidMBPrice });
            paramList.Add(new SQLiteParameter() { ParameterName = "OrgMobileRank", Value = model.OrgMobileRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentMobilePostion", Value = (int)model.CurrentMobilePostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentMobileRank", Value = model.CurrentMobileRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "PreAdUrl", Value = model.PreAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "LastAdUrl", Value = model.LastAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "BidUrl", Value = model.BidUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "PostionChange", Value = model.PostionChange });
            paramList.Add(new SQLiteParameter() { ParameterName = "PCSnapShotPath", Value = model.PCSnapShotPath });
            paramList.Add(new SQLiteParameter() { ParameterName = "MBSnapShotPath", Value = model.MBSnapShotPath });
            paramList.Add(new SQLiteParameter() { ParameterName = "SeoDomains", Value = model.SeoDomains });
            paramList.Add(new SQLiteParameter() { ParameterName = "SeoPosition", Value = model.SeoPosition });
            paramList.Add(new SQLiteParameter() { ParameterName = "SeoStrategy", Value = model.SeoStrategy });
            paramList.Add(new SQLiteParameter() { ParameterName = "StartDate", Value = model.StartDate });
            paramList.Add(new SQLiteParameter() { ParameterName = "EndDate", Value = model.EndDate });
            paramList.Add(new SQLiteParameter() { ParameterName = "OptHours", Value = model.OptHours });
            paramList.Add(new SQLiteParameter() { ParameterName = "IsEnableEstimate", Value = model.IsEnableEstimate });
            paramList.Add(new SQLiteParameter() { ParameterName = "ReplaceKeyword", Value = model.ReplaceKeyword });
            paramList.Add(new SQLiteParameter() { ParameterName = "RuleDescript", Value = model.RuleDescript });
            paramList.Add(new SQLiteParameter() { ParameterName = "RepeatTag", Value = model.RepeatTag });
            paramList.Add(new SQLiteParameter() { ParameterName = "Folderuuid", Value = model.Folderuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "FinishTaskuuid", Value = model.FinishTaskuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "FinishDate", Value = model.FinishDate });
            paramList.Add(new SQLiteParameter() { ParameterName = "DBIndex", Value = model.DBIndex });
            paramList.Add(new SQLiteParameter() { ParameterName = "FirstAdUrl", Value = model.FirstAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "SecAdUrl", Value = model.SecAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "ThdAdUrl", Value = model.ThdAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "FourAdUrl", Value = model.FourAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "FifAdUrl", Value = model.FifAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "OtherAdUrl", Value = model.OtherAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "OutOfTimeInterval", Value = model.OutOfTimeInterval });
            paramList.Add(new SQLiteParameter() { ParameterName = "RuleMode", Value = (int)model.RuleMode });
            paramList.Add(new SQLiteParameter() { ParameterName = "MinBidType", Value = (int)model.MinBidType });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Update 的Command：只写 Is 标记为已赋值的列；wheres 为空时按 KeyWordID 更新本行。
        /// 没有要写的列时返回一条不改动任何行的 select。
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MBidKeywordRules model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString(2048);
            bool hasData = false;
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("update [m_BidKeywordRules] set ");
            if (model.IsDevice)
            {
                hasData = true;
                sqlText.Append(" [Device] =@Device ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Device", Value = (int)model.Device });
            }
            if (model.IsRegionType)
            {
                hasData = true;
                sqlText.Append(" [RegionType] =@RegionType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RegionType", Value = (int)model.RegionType });
            }
            if (model.IsRegion)
            {
                hasData = true;
                sqlText.Append(" [Region] =@Region ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Region", Value = model.Region });
            }
            if (model.IsDefaultRegion)
            {
                hasData = true;
                sqlText.Append(" [DefaultRegion] =@DefaultRegion ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "DefaultRegion", Value = model.DefaultRegion });
            }
            if (model.IsWays)
            {
                hasData = true;
                sqlText.Append(" [Ways] =@Ways ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Ways", Value = (int)model.Ways });
            }
            if (model.IsStep)
            {
                hasData = true;
                sqlText.Append(" [Step] =@Step ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Step", Value = model.Step });
            }
            if (model.IsBidStepSize)
            {
                hasData = true;
                sqlText.Append(" [BidStepSize] =@BidStepSize ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "BidStepSize", Value = model.BidStepSize });
            }
            if (model.IsType)
            {
                hasData = true;
                sqlText.Append(" [Type] =@Type ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Type", Value = (int)model.Type });
            }
            if (model.IsPriority)
            {
                hasData = true;
                sqlText.Append(" [Priority] =@Priority ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Priority", Value = (int)model.Priority });
            }
            if (model.IsMinBid)
            {
                hasData = true;
                sqlText.Append(" [MinBid] =@MinBid ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MinBid", Value = model.MinBid });
            }
            if (model.IsMaxBid)
            {
                hasData = true;
                sqlText.Append(" [MaxBid] =@MaxBid ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MaxBid", Value = model.MaxBid });
            }
            if (model.IsAdRankBegin)
            {
                hasData = true;
                sqlText.Append(" [AdRankBegin] =@AdRankBegin ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "AdRankBegin", Value = model.AdRankBegin });
            }
            if (model.IsAdRankEnd)
            {
                hasData = true;
                sqlText.Append(" [AdRankEnd] =@AdRankEnd ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "AdRankEnd", Value = model.AdRankEnd });
            }
            if (model.IsRankType)
            {
                hasData = true;
                sqlText.Append(" [RankType] =@RankType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RankType", Value = model.RankType });
            }
            if (model.IsRivalUrl)
            {
                hasData = true;
                sqlText.Append(" [RivalUrl] =@RivalUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RivalUrl", Value = model.RivalUrl });
            }
            if (model.IsRivalType)
            {
                hasData = true;
                sqlText.Append(" [RivalType] =@RivalType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RivalType", Value = model.RivalType });
            }
            if (model.IsScheduleInterval)
            {
                hasData = true;
                sqlText.Append(" [ScheduleInterval] =@ScheduleInterval ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ScheduleInterval", Value = model.ScheduleInterval });
            }
            if (model.IsStrategy)
            {
                hasData = true;
                sqlText.Append(" [Strategy] =@Strategy ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Strategy", Value = (int)model.Strategy });
            }
            if (model.IsMaxBidType)
            {
                hasData = true;
                sqlText.Append(" [MaxBidType] =@MaxBidType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MaxBidType", Value = (int)model.MaxBidType });
            }
            if (model.IsMaxBidPCPrice)
            {
                hasData = true;
                sqlText.Append(" [MaxBidPCPrice] =@MaxBidPCPrice ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MaxBidPCPrice", Value = model.MaxBidPCPrice });
            }
            if (model.IsRestorePrice)
            {
                hasData = true;
                sqlText.Append(" [RestorePrice] =@RestorePrice ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RestorePrice", Value = model.RestorePrice });
            }
            if (model.IsKeywordLevel)
            {
                hasData = true;
                sqlText.Append(" [KeywordLevel] =@KeywordLevel ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "KeywordLevel", Value = model.KeywordLevel });
            }
            if (model.IsVirtualHeight)
            {
                hasData = true;
                sqlText.Append(" [VirtualHeight] =@VirtualHeight ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "VirtualHeight", Value = model.VirtualHeight });
            }
            if (model.IsVirtualHeightType)
            {
                hasData = true;
                sqlText.Append(" [VirtualHeightType] =@VirtualHeightType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "VirtualHeightType", Value = (int)model.VirtualHeightType });
            }
            if (model.IsBiddingPause)
            {
                hasData = true;
                sqlText.Append(" [BiddingPause] =@BiddingPause ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "BiddingPause", Value = (int)model.BiddingPause });
            }
            if (model.IsCompleteStatus)
            {
                hasData = true;
                sqlText.Append(" [CompleteStatus] =@CompleteStatus ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CompleteStatus", Value = (int)model.CompleteStatus });
            }
            if (model.IsBiddingStatus)
            {
                hasData = true;
                sqlText.Append(" [BiddingStatus] =@BiddingStatus ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "BiddingStatus", Value = (int)model.BiddingStatus });
            }
            if (model.IsOrgPostion)
            {
                hasData = true;
                sqlText.Append(" [OrgPostion] =@OrgPostion ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OrgPostion", Value = model.OrgPostion });
            }
            if (model.IsOrgRank)
            {
                hasData = true;
                sqlText.Append(" [OrgRank] =@OrgRank ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OrgRank", Value = model.OrgRank });
            }
            if (model.IsCurrentPostion)
            {
                hasData = true;
                sqlText.Append(" [CurrentPostion] =@CurrentPostion ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CurrentPostion", Value = (int)model.CurrentPostion });
            }
            if (model.IsCurrentRank)
            {
                hasData = true;
                sqlText.Append(" [CurrentRank] =@CurrentRank ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CurrentRank", Value = model.CurrentRank });
            }
            if (model.IsOrgMobilePostion)
            {
                hasData = true;
                sqlText.Append(" [OrgMobilePostion] =@OrgMobilePostion ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OrgMobilePostion", Value = (int)model.OrgMobilePostion });
            }
            if (model.IsMaxBidMBPrice)
            {
                hasData = true;
                sqlText.Append(" [MaxBidMBPrice] =@MaxBidMBPrice ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MaxBidMBPrice", Value = model.MaxBidMBPrice });
            }
            if (model.IsOrgMobileRank)
            {
                hasData = true;
                sqlText.Append(" [OrgMobileRank] =@OrgMobileRank ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OrgMobileRank", Value = model.OrgMobileRank });
            }
            if (model.IsCurrentMobilePostion)
            {
                hasData = true;
                sqlText.Append(" [CurrentMobilePostion] =@CurrentMobilePostion ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CurrentMobilePostion", Value = (int)model.CurrentMobilePostion });
            }
            if (model.IsCurrentMobileRank)
            {
                hasData = true;
                sqlText.Append(" [CurrentMobileRank] =@CurrentMobileRank ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CurrentMobileRank", Value = model.CurrentMobileRank });
            }
            if (model.IsPreAdUrl)
            {
                hasData = true;
                sqlText.Append(" [PreAdUrl] =@PreAdUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PreAdUrl", Value = model.PreAdUrl });
            }
            if (model.IsLastAdUrl)
            {
                hasData = true;
                sqlText.Append(" [LastAdUrl] =@LastAdUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "LastAdUrl", Value = model.LastAdUrl });
            }
            if (model.IsBidUrl)
            {
                hasData = true;
                sqlText.Append(" [BidUrl] =@BidUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "BidUrl", Value = model.BidUrl });
            }
            if (model.IsPostionChange)
            {
                hasData = true;
                sqlText.Append(" [PostionChange] =@PostionChange ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PostionChange", Value = model.PostionChange });
            }
            if (model.IsPCSnapShotPath)
            {
                hasData = true;
                sqlText.Append(" [PCSnapShotPath] =@PCSnapShotPath ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "PCSnapShotPath", Value = model.PCSnapShotPath });
            }
            if (model.IsMBSnapShotPath)
            {
                hasData = true;
                sqlText.Append(" [MBSnapShotPath] =@MBSnapShotPath ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MBSnapShotPath", Value = model.MBSnapShotPath });
            }
            if (model.IsSeoDomains)
            {
                hasData = true;
                sqlText.Append(" [SeoDomains] =@SeoDomains ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SeoDomains", Value = model.SeoDomains });
            }
            if (model.IsSeoPosition)
            {
                hasData = true;
                sqlText.Append(" [SeoPosition] =@SeoPosition ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SeoPosition", Value = model.SeoPosition });
            }
            if (model.IsSeoStrategy)
            {
                hasData = true;
                sqlText.Append(" [SeoStrategy] =@SeoStrategy ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SeoStrategy", Value = model.SeoStrategy });
            }
            if (model.IsStartDate)
            {
                hasData = true;
                sqlText.Append(" [StartDate] =@StartDate ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "StartDate", Value = model.StartDate });
            }
            if (model.IsEndDate)
            {
                hasData = true;
                sqlText.Append(" [EndDate] =@EndDate ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "EndDate", Value = model.EndDate });
            }
            if (model.IsOptHours)
            {
                hasData = true;
                sqlText.Append(" [OptHours] =@OptHours ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OptHours", Value = model.OptHours });
            }
            if (model.IsIsEnableEstimate)
            {
                hasData = true;
                sqlText.Append(" [IsEnableEstimate] =@IsEnableEstimate ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "IsEnableEstimate", Value = model.IsEnableEstimate });
            }
            if (model.IsReplaceKeyword)
            {
                hasData = true;
                sqlText.Append(" [ReplaceKeyword] =@ReplaceKeyword ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ReplaceKeyword", Value = model.ReplaceKeyword });
            }
            if (model.IsRuleDescript)
            {
                hasData = true;
                sqlText.Append(" [RuleDescript] =@RuleDescript ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RuleDescript", Value = model.RuleDescript });
            }
            if (model.IsRepeatTag)
            {
                hasData = true;
                sqlText.Append(" [RepeatTag] =@RepeatTag ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RepeatTag", Value = model.RepeatTag });
            }
            if (model.IsFolderuuid)
            {
                hasData = true;
                sqlText.Append(" [Folderuuid] =@Folderuuid ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "Folderuuid", Value = model.Folderuuid });
            }
            if (model.IsFinishTaskuuid)
            {
                hasData = true;
                sqlText.Append(" [FinishTaskuuid] =@FinishTaskuuid ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "FinishTaskuuid", Value = model.FinishTaskuuid });
            }
            if (model.IsFinishDate)
            {
                hasData = true;
                sqlText.Append(" [FinishDate] =@FinishDate ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "FinishDate", Value = model.FinishDate });
            }
            if (model.IsDBIndex)
            {
                hasData = true;
                sqlText.Append(" [DBIndex] =@DBIndex ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "DBIndex", Value = model.DBIndex });
            }
            if (model.IsFirstAdUrl)
            {
                hasData = true;
                sqlText.Append(" [FirstAdUrl] =@FirstAdUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "FirstAdUrl", Value = model.FirstAdUrl });
            }
            if (model.IsSecAdUrl)
            {
                hasData = true;
                sqlText.Append(" [SecAdUrl] =@SecAdUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "SecAdUrl", Value = model.SecAdUrl });
            }
            if (model.IsThdAdUrl)
            {
                hasData = true;
                sqlText.Append(" [ThdAdUrl] =@ThdAdUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "ThdAdUrl", Value = model.ThdAdUrl });
            }
            if (model.IsFourAdUrl)
            {
                hasData = true;
                sqlText.Append(" [FourAdUrl] =@FourAdUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "FourAdUrl", Value = model.FourAdUrl });
            }
            if (model.IsFifAdUrl)
            {
                hasData = true;
                sqlText.Append(" [FifAdUrl] =@FifAdUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "FifAdUrl", Value = model.FifAdUrl });
            }
            if (model.IsOtherAdUrl)
            {
                hasData = true;
                sqlText.Append(" [OtherAdUrl] =@OtherAdUrl ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OtherAdUrl", Value = model.OtherAdUrl });
            }
            if (model.IsCreateTime)
            {
                hasData = true;
                sqlText.Append(" [CreateTime] =@CreateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            }
            if (model.IsUpdateTime)
            {
                hasData = true;
                sqlText.Append(" [UpdateTime] =@UpdateTime ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            }
            if (model.IsOutOfTimeInterval)
            {
                hasData = true;
                sqlText.Append(" [OutOfTimeInterval] =@OutOfTimeInterval ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "OutOfTimeInterval", Value = model.OutOfTimeInterval });
            }
            if (model.IsRuleMode)
            {
                hasData = true;
                sqlText.Append(" [RuleMode] =@RuleMode ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "RuleMode", Value = (int)model.RuleMode });
            }
            if (model.IsMinBidType)
            {
                hasData = true;
                sqlText.Append(" [MinBidType] =@MinBidType ,");
                paramList.Add(new SQLiteParameter() { ParameterName = "MinBidType", Value = (int)model.MinBidType });
            }
            if (!hasData)
                return new ICommand() { Connection = connection, SqlText = "select '0'" };
            sqlText.RemoveLast(" ,");
            if (wheres == null)
            {
                sqlText.Append(" where [KeyWordID] =@key_KeyWordID");
                paramList.Add(new SQLiteParameter() { ParameterName = "key_KeyWordID", Value = model.KeyWordID });
            }
            else
                MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Delete 的Command；wheres 为空时删除全部行。
        /// </summary>
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append("delete from [m_BidKeywordRules] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 获取一个 Select 的Command
        /// </summary>
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidKeywordRules[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [m_BidKeywordRules] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MBidKeywordRules> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidKeywordRules[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [m_BidKeywordRules] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EBidKeywordRules> selected = new HashSet<EBidKeywordRules>();
            foreach (EBidKeywordRules name in (columns == null || columns.Length == 0) ? (EBidKeywordRules[])System.Enum.GetValues(typeof(EBidKeywordRules)) : columns)
                selected.Add(name);
            List<MBidKeywordRules> list = new List<MBidKeywordRules>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MBidKeywordRules model = new MBidKeywordRules();
                    object obj = null;
                    if (selected.Contains(EBidKeywordRules.KeyWordID))
                    {
                        obj = reader["KeyWordID"];
                        if (obj != DBNull.Value) model.SetKeyWordID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.Device))
                    {
                        obj = reader["Device"];
                        if (obj != DBNull.Value) model.SetDevice((BidEnum.EDeviceType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.RegionType))
                    {
                        obj = reader["RegionType"];
                        if (obj != DBNull.Value) model.SetRegionType((BidEnum.ERegionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.Region))
                    {
                        obj = reader["Region"];
                        if (obj != DBNull.Value) model.SetRegion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.DefaultRegion))
                    {
                        obj = reader["DefaultRegion"];
                        if (obj != DBNull.Value) model.SetDefaultRegion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.Ways))
                    {
                        obj = reader["Ways"];
                        if (obj != DBNull.Value) model.SetWays((BidEnum.EBiddingWays)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.Step))
                    {
                        obj = reader["Step"];
                        if (obj != DBNull.Value) model.SetStep(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.BidStepSize))
                    {
                        obj = reader["BidStepSize"];
                        if (obj != DBNull.Value) model.SetBidStepSize(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.Type))
                    {
                        obj = reader["Type"];
                        if (obj != DBNull.Value) model.SetType((BidEnum.EBiddingRulesType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.Priority))
                    {
                        obj = reader["Priority"];
                        if (obj != DBNull.Value) model.SetPriority((BidEnum.EPriority)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.MinBid))
                    {
                        obj = reader["MinBid"];
                        if (obj != DBNull.Value) model.SetMinBid(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.MaxBid))
                    {
                        obj = reader["MaxBid"];
                        if (obj != DBNull.Value) model.SetMaxBid(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.AdRankBegin))
                    {
                        obj = reader["AdRankBegin"];
                        if (obj != DBNull.Value) model.SetAdRankBegin(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.AdRankEnd))
                    {
                        obj = reader["AdRankEnd"];
                        if (obj != DBNull.Value) model.SetAdRankEnd(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.RankType))
                    {
                        obj = reader["RankType"];
                        if (obj != DBNull.Value) model.SetRankType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.RivalUrl))
                    {
                        obj = reader["RivalUrl"];
                        if (obj != DBNull.Value) model.SetRivalUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.RivalType))
                    {
                        obj = reader["RivalType"];
                        if (obj != DBNull.Value) model.SetRivalType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.ScheduleInterval))
                    {
                        obj = reader["ScheduleInterval"];
                        if (obj != DBNull.Value) model.SetScheduleInterval(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.Strategy))
                    {
                        obj = reader["Strategy"];
                        if (obj != DBNull.Value) model.SetStrategy((BidEnum.EBiddingRulesStrategy)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.MaxBidType))
                    {
                        obj = reader["MaxBidType"];
                        if (obj != DBNull.Value) model.SetMaxBidType((BidEnum.EFixedBidType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.MaxBidPCPrice))
                    {
                        obj = reader["MaxBidPCPrice"];
                        if (obj != DBNull.Value) model.SetMaxBidPCPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.RestorePrice))
                    {
                        obj = reader["RestorePrice"];
                        if (obj != DBNull.Value) model.SetRestorePrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.KeywordLevel))
                    {
                        obj = reader["KeywordLevel"];
                        if (obj != DBNull.Value) model.SetKeywordLevel(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.VirtualHeight))
                    {
                        obj = reader["VirtualHeight"];
                        if (obj != DBNull.Value) model.SetVirtualHeight(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.VirtualHeightType))
                    {
                        obj = reader["VirtualHeightType"];
                        if (obj != DBNull.Value) model.SetVirtualHeightType((BidEnum.EVirtualType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.BiddingPause))
                    {
                        obj = reader["BiddingPause"];
                        if (obj != DBNull.Value) model.SetBiddingPause((BidEnum.EBiddingPause)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.CompleteStatus))
                    {
                        obj = reader["CompleteStatus"];
                        if (obj != DBNull.Value) model.SetCompleteStatus((BidEnum.ECompleteStatus)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.BiddingStatus))
                    {
                        obj = reader["BiddingStatus"];
                        if (obj != DBNull.Value) model.SetBiddingStatus((BidEnum.EBiddingStatus)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.OrgPostion))
                    {
                        obj = reader["OrgPostion"];
                        if (obj != DBNull.Value) model.SetOrgPostion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.OrgRank))
                    {
                        obj = reader["OrgRank"];
                        if (obj != DBNull.Value) model.SetOrgRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.CurrentPostion))
                    {
                        obj = reader["CurrentPostion"];
                        if (obj != DBNull.Value) model.SetCurrentPostion((BidEnum.EPostionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.CurrentRank))
                    {
                        obj = reader["CurrentRank"];
                        if (obj != DBNull.Value) model.SetCurrentRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.OrgMobilePostion))
                    {
                        obj = reader["OrgMobilePostion"];
                        if (obj != DBNull.Value) model.SetOrgMobilePostion((BidEnum.EPostionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.MaxBidMBPrice))
                    {
                        obj = reader["MaxBidMBPrice"];
                        if (obj != DBNull.Value) model.SetMaxBidMBPrice(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.OrgMobileRank))
                    {
                        obj = reader["OrgMobileRank"];
                        if (obj != DBNull.Value) model.SetOrgMobileRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.CurrentMobilePostion))
                    {
                        obj = reader["CurrentMobilePostion"];
                        if (obj != DBNull.Value) model.SetCurrentMobilePostion((BidEnum.EPostionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.CurrentMobileRank))
                    {
                        obj = reader["CurrentMobileRank"];
                        if (obj != DBNull.Value) model.SetCurrentMobileRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.PreAdUrl))
                    {
                        obj = reader["PreAdUrl"];
                        if (obj != DBNull.Value) model.SetPreAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.LastAdUrl))
                    {
                        obj = reader["LastAdUrl"];
                        if (obj != DBNull.Value) model.SetLastAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.BidUrl))
                    {
                        obj = reader["BidUrl"];
                        if (obj != DBNull.Value) model.SetBidUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.PostionChange))
                    {
                        obj = reader["PostionChange"];
                        if (obj != DBNull.Value) model.SetPostionChange(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.PCSnapShotPath))
                    {
                        obj = reader["PCSnapShotPath"];
                        if (obj != DBNull.Value) model.SetPCSnapShotPath(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.MBSnapShotPath))
                    {
                        obj = reader["MBSnapShotPath"];
                        if (obj != DBNull.Value) model.SetMBSnapShotPath(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.SeoDomains))
                    {
                        obj = reader["SeoDomains"];
                        if (obj != DBNull.Value) model.SetSeoDomains(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.SeoPosition))
                    {
                        obj = reader["SeoPosition"];
                        if (obj != DBNull.Value) model.SetSeoPosition(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.SeoStrategy))
                    {
                        obj = reader["SeoStrategy"];
                        if (obj != DBNull.Value) model.SetSeoStrategy(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.StartDate))
                    {
                        obj = reader["StartDate"];
                        if (obj != DBNull.Value) model.SetStartDate(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.EndDate))
                    {
                        obj = reader["EndDate"];
                        if (obj != DBNull.Value) model.SetEndDate(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.OptHours))
                    {
                        obj = reader["OptHours"];
                        if (obj != DBNull.Value) model.SetOptHours(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.IsEnableEstimate))
                    {
                        obj = reader["IsEnableEstimate"];
                        if (obj != DBNull.Value) model.SetIsEnableEstimate(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.ReplaceKeyword))
                    {
                        obj = reader["ReplaceKeyword"];
                        if (obj != DBNull.Value) model.SetReplaceKeyword(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.RuleDescript))
                    {
                        obj = reader["RuleDescript"];
                        if (obj != DBNull.Value) model.SetRuleDescript(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.RepeatTag))
                    {
                        obj = reader["RepeatTag"];
                        if (obj != DBNull.Value) model.SetRepeatTag(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.Folderuuid))
                    {
                        obj = reader["Folderuuid"];
                        if (obj != DBNull.Value) model.SetFolderuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.FinishTaskuuid))
                    {
                        obj = reader["FinishTaskuuid"];
                        if (obj != DBNull.Value) model.SetFinishTaskuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.FinishDate))
                    {
                        obj = reader["FinishDate"];
                        if (obj != DBNull.Value) model.SetFinishDate(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.DBIndex))
                    {
                        obj = reader["DBIndex"];
                        if (obj != DBNull.Value) model.SetDBIndex(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.FirstAdUrl))
                    {
                        obj = reader["FirstAdUrl"];
                        if (obj != DBNull.Value) model.SetFirstAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.SecAdUrl))
                    {
                        obj = reader["SecAdUrl"];
                        if (obj != DBNull.Value) model.SetSecAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.ThdAdUrl))
                    {
                        obj = reader["ThdAdUrl"];
                        if (obj != DBNull.Value) model.SetThdAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.FourAdUrl))
                    {
                        obj = reader["FourAdUrl"];
                        if (obj != DBNull.Value) model.SetFourAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.FifAdUrl))
                    {
                        obj = reader["FifAdUrl"];
                        if (obj != DBNull.Value) model.SetFifAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.OtherAdUrl))
                    {
                        obj = reader["OtherAdUrl"];
                        if (obj != DBNull.Value) model.SetOtherAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.OutOfTimeInterval))
                    {
                        obj = reader["OutOfTimeInterval"];
                        if (obj != DBNull.Value) model.SetOutOfTimeInterval(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.RuleMode))
                    {
                        obj = reader["RuleMode"];
                        if (obj != DBNull.Value) model.SetRuleMode((ERuleMode)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidKeywordRules.MinBidType))
                    {
                        obj = reader["MinBidType"];
                        if (obj != DBNull.Value) model.SetMinBidType((BidEnum.EFixedBidType)Convert.ToInt32(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

        /// <summary>
        /// ExecuteScalar调用：searchvalue 是 select 列表里的表达式，如 count(*)。
        /// </summary>
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select " + searchvalue + " from [m_BidKeywordRules] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() });
        }

    }
}
