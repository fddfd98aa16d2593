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
        /// 查询列：columns 为空时取全部列。
        /// </summary>
        protected void getColumnsStr(EBidRKeywordRules[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                foreach (EBidRKeywordRules column in columns)
                    sb.Append(" [" + column + "] ,");
                sb.RemoveLast(" ,");
            }
        }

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

        /// <summary>
        /// 查询并返回List；只读取所选的列，DBNull 的列保持新对象的初值。
        /// </summary>
        public List<MBidRKeywordRules> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidRKeywordRules[] columns)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>();
            sqlText.Append(" select ");
            getColumnsStr(columns, sqlText);
            sqlText.Append(" from [BidRKeywordRules] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString(sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            HashSet<EBidRKeywordRules> selected = new HashSet<EBidRKeywordRules>();
            foreach (EBidRKeywordRules name in (columns == null || columns.Length == 0) ? (EBidRKeywordRules[])System.Enum.GetValues(typeof(EBidRKeywordRules)) : columns)
                selected.Add(name);
            List<MBidRKeywordRules> list = new List<MBidRKeywordRules>();
            GetDataReader(connection, new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() }, reader =>
            {
                while (reader.Read())
                {
                    MBidRKeywordRules model = new MBidRKeywordRules();
                    object obj = null;
                    if (selected.Contains(EBidRKeywordRules.UID))
                    {
                        obj = reader["UID"];
                        if (obj != DBNull.Value) model.SetUID(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.KeyWordID))
                    {
                        obj = reader["KeyWordID"];
                        if (obj != DBNull.Value) model.SetKeyWordID(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.FinishDate))
                    {
                        obj = reader["FinishDate"];
                        if (obj != DBNull.Value) model.SetFinishDate(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.Device))
                    {
                        obj = reader["Device"];
                        if (obj != DBNull.Value) model.SetDevice((BidEnum.EDeviceType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.Ways))
                    {
                        obj = reader["Ways"];
                        if (obj != DBNull.Value) model.SetWays((BidEnum.EBiddingWays)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.Step))
                    {
                        obj = reader["Step"];
                        if (obj != DBNull.Value) model.SetStep(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.BidStepSize))
                    {
                        obj = reader["BidStepSize"];
                        if (obj != DBNull.Value) model.SetBidStepSize(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.Type))
                    {
                        obj = reader["Type"];
                        if (obj != DBNull.Value) model.SetType((BidEnum.EBiddingRulesType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.Priority))
                    {
                        obj = reader["Priority"];
                        if (obj != DBNull.Value) model.SetPriority((BidEnum.EPriority)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.MinBid))
                    {
                        obj = reader["MinBid"];
                        if (obj != DBNull.Value) model.SetMinBid(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.MaxBid))
                    {
                        obj = reader["MaxBid"];
                        if (obj != DBNull.Value) model.SetMaxBid(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.AdRankBegin))
                    {
                        obj = reader["AdRankBegin"];
                        if (obj != DBNull.Value) model.SetAdRankBegin(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.AdRankEnd))
                    {
                        obj = reader["AdRankEnd"];
                        if (obj != DBNull.Value) model.SetAdRankEnd(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.RivalUrl))
                    {
                        obj = reader["RivalUrl"];
                        if (obj != DBNull.Value) model.SetRivalUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.RivalType))
                    {
                        obj = reader["RivalType"];
                        if (obj != DBNull.Value) model.SetRivalType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.ScheduleInterval))
                    {
                        obj = reader["ScheduleInterval"];
                        if (obj != DBNull.Value) model.SetScheduleInterval(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.Strategy))
                    {
                        obj = reader["Strategy"];
                        if (obj != DBNull.Value) model.SetStrategy((BidEnum.EBiddingRulesStrategy)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.Region))
                    {
                        obj = reader["Region"];
                        if (obj != DBNull.Value) model.SetRegion(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.KeywordLevel))
                    {
                        obj = reader["KeywordLevel"];
                        if (obj != DBNull.Value) model.SetKeywordLevel(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.VirtualHeight))
                    {
                        obj = reader["VirtualHeight"];
                        if (obj != DBNull.Value) model.SetVirtualHeight(Convert.ToDouble(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.VirtualHeightType))
                    {
                        obj = reader["VirtualHeightType"];
                        if (obj != DBNull.Value) model.SetVirtualHeightType((BidEnum.EVirtualType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.BiddingPause))
                    {
                        obj = reader["BiddingPause"];
                        if (obj != DBNull.Value) model.SetBiddingPause((BidEnum.EBiddingPause)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.CompleteStatus))
                    {
                        obj = reader["CompleteStatus"];
                        if (obj != DBNull.Value) model.SetCompleteStatus((BidEnum.ECompleteStatus)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.BiddingStatus))
                    {
                        obj = reader["BiddingStatus"];
                        if (obj != DBNull.Value) model.SetBiddingStatus((BidEnum.EBiddingStatus)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.OrgPostion))
                    {
                        obj = reader["OrgPostion"];
                        if (obj != DBNull.Value) model.SetOrgPostion((BidEnum.EPostionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.OrgRank))
                    {
                        obj = reader["OrgRank"];
                        if (obj != DBNull.Value) model.SetOrgRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.CurrentPostion))
                    {
                        obj = reader["CurrentPostion"];
                        if (obj != DBNull.Value) model.SetCurrentPostion((BidEnum.EPostionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.CurrentRank))
                    {
                        obj = reader["CurrentRank"];
                        if (obj != DBNull.Value) model.SetCurrentRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.OrgMobilePostion))
                    {
                        obj = reader["OrgMobilePostion"];
                        if (obj != DBNull.Value) model.SetOrgMobilePostion((BidEnum.EPostionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.OrgMobileRank))
                    {
                        obj = reader["OrgMobileRank"];
                        if (obj != DBNull.Value) model.SetOrgMobileRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.CurrentMobilePostion))
                    {
                        obj = reader["CurrentMobilePostion"];
                        if (obj != DBNull.Value) model.SetCurrentMobilePostion((BidEnum.EPostionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.CurrentMobileRank))
                    {
                        obj = reader["CurrentMobileRank"];
                        if (obj != DBNull.Value) model.SetCurrentMobileRank(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.PostionChange))
                    {
                        obj = reader["PostionChange"];
                        if (obj != DBNull.Value) model.SetPostionChange(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.PreAdUrl))
                    {
                        obj = reader["PreAdUrl"];
                        if (obj != DBNull.Value) model.SetPreAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.LastAdUrl))
                    {
                        obj = reader["LastAdUrl"];
                        if (obj != DBNull.Value) model.SetLastAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.FirstAdUrl))
                    {
                        obj = reader["FirstAdUrl"];
                        if (obj != DBNull.Value) model.SetFirstAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.SecAdUrl))
                    {
                        obj = reader["SecAdUrl"];
                        if (obj != DBNull.Value) model.SetSecAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.ThdAdUrl))
                    {
                        obj = reader["ThdAdUrl"];
                        if (obj != DBNull.Value) model.SetThdAdUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.BidUrl))
                    {
                        obj = reader["BidUrl"];
                        if (obj != DBNull.Value) model.SetBidUrl(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.PCSnapShotPath))
                    {
                        obj = reader["PCSnapShotPath"];
                        if (obj != DBNull.Value) model.SetPCSnapShotPath(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.MBSnapShotPath))
                    {
                        obj = reader["MBSnapShotPath"];
                        if (obj != DBNull.Value) model.SetMBSnapShotPath(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.SeoDomains))
                    {
                        obj = reader["SeoDomains"];
                        if (obj != DBNull.Value) model.SetSeoDomains(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.SeoPosition))
                    {
                        obj = reader["SeoPosition"];
                        if (obj != DBNull.Value) model.SetSeoPosition(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.SeoStrategy))
                    {
                        obj = reader["SeoStrategy"];
                        if (obj != DBNull.Value) model.SetSeoStrategy(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.RegionType))
                    {
                        obj = reader["RegionType"];
                        if (obj != DBNull.Value) model.SetRegionType((BidEnum.ERegionType)Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.RankType))
                    {
                        obj = reader["RankType"];
                        if (obj != DBNull.Value) model.SetRankType(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.StartDate))
                    {
                        obj = reader["StartDate"];
                        if (obj != DBNull.Value) model.SetStartDate(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.EndDate))
                    {
                        obj = reader["EndDate"];
                        if (obj != DBNull.Value) model.SetEndDate(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.OptHours))
                    {
                        obj = reader["OptHours"];
                        if (obj != DBNull.Value) model.SetOptHours(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.IsEnableEstimate))
                    {
                        obj = reader["IsEnableEstimate"];
                        if (obj != DBNull.Value) model.SetIsEnableEstimate(Convert.ToInt32(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.RuleDescript))
                    {
                        obj = reader["RuleDescript"];
                        if (obj != DBNull.Value) model.SetRuleDescript(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.RepeatTag))
                    {
                        obj = reader["RepeatTag"];
                        if (obj != DBNull.Value) model.SetRepeatTag(Convert.ToInt64(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.Folderuuid))
                    {
                        obj = reader["Folderuuid"];
                        if (obj != DBNull.Value) model.SetFolderuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.FinishTaskuuid))
                    {
                        obj = reader["FinishTaskuuid"];
                        if (obj != DBNull.Value) model.SetFinishTaskuuid(Convert.ToString(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.CreateTime))
                    {
                        obj = reader["CreateTime"];
                        if (obj != DBNull.Value) model.SetCreateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.UpdateTime))
                    {
                        obj = reader["UpdateTime"];
                        if (obj != DBNull.Value) model.SetUpdateTime(Convert.ToDateTime(obj));
                    }
                    if (selected.Contains(EBidRKeywordRules.DefaultRegion))
                    {
                        obj = reader["DefaultRegion"];
                        if (obj != DBNull.Value) model.SetDefaultRegion(Convert.ToInt32(obj));
                    }
                    list.Add(model);
                }
            });
            return list;
        }

    }
}
