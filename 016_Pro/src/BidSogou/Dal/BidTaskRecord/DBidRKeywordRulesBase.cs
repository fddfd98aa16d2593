using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using Pro.Bidding.Enum;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager.Enum;
using MBidRKeywordRules = Pro.BidSogou.Model.BidTaskRecord.MBidRKeywordRules;
using EBidRKeywordRules = Pro.BidSogou.Model.BidTaskRecord.ColumnName.EBidRKeywordRules;

namespace Pro.BidSogou.Dal.BidTaskRecord
{
    // 这些代码是机械性输出的 请不要修改
    /// <summary>
    /// 表：BidRKeywordRules 数据访问基类。列名即 ColumnName 枚举的成员名，值一律以参数传入；每个方法先确认本库的搜狗表已建（SogouSchema）。
    /// </summary>
    public class DBidRKeywordRulesBase : DBSqliteManager
    {
        /// <summary>
        /// 获取一个 Insert 的Command（全部列）
        /// </summary>
        public virtual ICommand GetInsertCommand(DbConnection connection, MBidRKeywordRules model)
        {
            SogouSchema.Ensure(connection);
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            string sqlText = "insert into [BidRKeywordRules]([UID],[KeyWordID],[FinishDate],[Device],[Ways],[Step],[BidStepSize],[Type],[Priority],[MinBid],[MaxBid],[AdRankBegin],[AdRankEnd],[RivalUrl],[RivalType],[ScheduleInterval],[Strategy],[Region],[KeywordLevel],[VirtualHeight],[VirtualHeightType],[BiddingPause],[CompleteStatus],[BiddingStatus],[OrgPostion],[OrgRank],[CurrentPostion],[CurrentRank],[OrgMobilePostion],[OrgMobileRank],[CurrentMobilePostion],[CurrentMobileRank],[PostionChange],[PreAdUrl],[LastAdUrl],[FirstAdUrl],[SecAdUrl],[ThdAdUrl],[BidUrl],[PCSnapShotPath],[MBSnapShotPath],[SeoDomains],[SeoPosition],[SeoStrategy],[RegionType],[RankType],[StartDate],[EndDate],[OptHours],[IsEnableEstimate],[RuleDescript],[RepeatTag],[Folderuuid],[FinishTaskuuid],[CreateTime],[UpdateTime],[DefaultRegion]) values (@UID,@KeyWordID,@FinishDate,@Device,@Ways,@Step,@BidStepSize,@Type,@Priority,@MinBid,@MaxBid,@AdRankBegin,@AdRankEnd,@RivalUrl,@RivalType,@ScheduleInterval,@Strategy,@Region,@KeywordLevel,@VirtualHeight,@VirtualHeightType,@BiddingPause,@CompleteStatus,@BiddingStatus,@OrgPostion,@OrgRank,@CurrentPostion,@CurrentRank,@OrgMobilePostion,@OrgMobileRank,@CurrentMobilePostion,@CurrentMobileRank,@PostionChange,@PreAdUrl,@LastAdUrl,@FirstAdUrl,@SecAdUrl,@ThdAdUrl,@BidUrl,@PCSnapShotPath,@MBSnapShotPath,@SeoDomains,@SeoPosition,@SeoStrategy,@RegionType,@RankType,@StartDate,@EndDate,@OptHours,@IsEnableEstimate,@RuleDescript,@RepeatTag,@Folderuuid,@FinishTaskuuid,@CreateTime,@UpdateTime,@DefaultRegion)";
            paramList.Add(new SQLiteParameter() { ParameterName = "UID", Value = model.UID });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeyWordID", Value = model.KeyWordID });
            paramList.Add(new SQLiteParameter() { ParameterName = "FinishDate", Value = model.FinishDate });
            paramList.Add(new SQLiteParameter() { ParameterName = "Device", Value = (int)model.Device });
            paramList.Add(new SQLiteParameter() { ParameterName = "Ways", Value = (int)model.Ways });
            paramList.Add(new SQLiteParameter() { ParameterName = "Step", Value = model.Step });
            paramList.Add(new SQLiteParameter() { ParameterName = "BidStepSize", Value = model.BidStepSize });
            paramList.Add(new SQLiteParameter() { ParameterName = "Type", Value = (int)model.Type });
            paramList.Add(new SQLiteParameter() { ParameterName = "Priority", Value = (int)model.Priority });
            paramList.Add(new SQLiteParameter() { ParameterName = "MinBid", Value = model.MinBid });
            paramList.Add(new SQLiteParameter() { ParameterName = "MaxBid", Value = model.MaxBid });
            paramList.Add(new SQLiteParameter() { ParameterName = "AdRankBegin", Value = model.AdRankBegin });
            paramList.Add(new SQLiteParameter() { ParameterName = "AdRankEnd", Value = model.AdRankEnd });
            paramList.Add(new SQLiteParameter() { ParameterName = "RivalUrl", Value = model.RivalUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "RivalType", Value = model.RivalType });
            paramList.Add(new SQLiteParameter() { ParameterName = "ScheduleInterval", Value = model.ScheduleInterval });
            paramList.Add(new SQLiteParameter() { ParameterName = "Strategy", Value = (int)model.Strategy });
            paramList.Add(new SQLiteParameter() { ParameterName = "Region", Value = model.Region });
            paramList.Add(new SQLiteParameter() { ParameterName = "KeywordLevel", Value = model.KeywordLevel });
            paramList.Add(new SQLiteParameter() { ParameterName = "VirtualHeight", Value = model.VirtualHeight });
            paramList.Add(new SQLiteParameter() { ParameterName = "VirtualHeightType", Value = (int)model.VirtualHeightType });
            paramList.Add(new SQLiteParameter() { ParameterName = "BiddingPause", Value = (int)model.BiddingPause });
            paramList.Add(new SQLiteParameter() { ParameterName = "CompleteStatus", Value = (int)model.CompleteStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "BiddingStatus", Value = (int)model.BiddingStatus });
            paramList.Add(new SQLiteParameter() { ParameterName = "OrgPostion", Value = (int)model.OrgPostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "OrgRank", Value = model.OrgRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentPostion", Value = (int)model.CurrentPostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentRank", Value = model.CurrentRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "OrgMobilePostion", Value = (int)model.OrgMobilePostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "OrgMobileRank", Value = model.OrgMobileRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentMobilePostion", Value = (int)model.CurrentMobilePostion });
            paramList.Add(new SQLiteParameter() { ParameterName = "CurrentMobileRank", Value = model.CurrentMobileRank });
            paramList.Add(new SQLiteParameter() { ParameterName = "PostionChange", Value = model.PostionChange });
            paramList.Add(new SQLiteParameter() { ParameterName = "PreAdUrl", Value = model.PreAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "LastAdUrl", Value = model.LastAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "FirstAdUrl", Value = model.FirstAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "SecAdUrl", Value = model.SecAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "ThdAdUrl", Value = model.ThdAdUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "BidUrl", Value = model.BidUrl });
            paramList.Add(new SQLiteParameter() { ParameterName = "PCSnapShotPath", Value = model.PCSnapShotPath });
            paramList.Add(new SQLiteParameter() { ParameterName = "MBSnapShotPath", Value = model.MBSnapShotPath });
            paramList.Add(new SQLiteParameter() { ParameterName = "SeoDomains", Value = model.SeoDomains });
            paramList.Add(new SQLiteParameter() { ParameterName = "SeoPosition", Value = model.SeoPosition });
            paramList.Add(new SQLiteParameter() { ParameterName = "SeoStrategy", Value = model.SeoStrategy });
            paramList.Add(new SQLiteParameter() { ParameterName = "RegionType", Value = (int)model.RegionType });
            paramList.Add(new SQLiteParameter() { ParameterName = "RankType", Value = model.RankType });
            paramList.Add(new SQLiteParameter() { ParameterName = "StartDate", Value = model.StartDate });
            paramList.Add(new SQLiteParameter() { ParameterName = "EndDate", Value = model.EndDate });
            paramList.Add(new SQLiteParameter() { ParameterName = "OptHours", Value = model.OptHours });
            paramList.Add(new SQLiteParameter() { ParameterName = "IsEnableEstimate", Value = model.IsEnableEstimate });
            paramList.Add(new SQLiteParameter() { ParameterName = "RuleDescript", Value = model.RuleDescript });
            paramList.Add(new SQLiteParameter() { ParameterName = "RepeatTag", Value = model.RepeatTag });
            paramList.Add(new SQLiteParameter() { ParameterName = "Folderuuid", Value = model.Folderuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "FinishTaskuuid", Value = model.FinishTaskuuid });
            paramList.Add(new SQLiteParameter() { ParameterName = "CreateTime", Value = model.CreateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "UpdateTime", Value = model.UpdateTime });
            paramList.Add(new SQLiteParameter() { ParameterName = "DefaultRegion", Value = model.DefaultRegion });
            return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paramList.ToArray() };
        }

    }
}
