/*
 * Loads every row of the keyword-rule table into a list of MBidKeywordRules objects, filling in
 * only the columns the caller asks for. GetAll first settles which columns to read; with no list
 * given, it uses every value of EBidKeywordRules below End. It turns that choice into a per-column
 * flag table, builds the query text with DSql.GenerateSql, and hands a row callback to the
 * inherited OpenReader. For each row, the callback creates one model object and copies in each
 * flagged, non-null column through its setter. The list the callback fills is returned once
 * OpenReader comes back.
 */
using System;
using System.Collections.Generic;
using Pro.BidSqlite;
using System.Data.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.BidManager.Enum;
using System.Data.SQLite;
using BidEnum = Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Dal.BidData
{
    /// <summary>
    /// DBidKeywordRulesBase 的摘要说明
    /// </summary>
    public partial class DBidKeywordRulesBase : DBSqliteManager
    {
        /// <summary>
        /// 获取所有数据
        /// </summary>
        /// <returns></returns>
        public List<MBidKeywordRules> GetAll(List<EBidKeywordRules> columns = null, EBidKeywordRules? orderColumn = null, bool isDesc = false)
        {
            // One counter serves both loops below and is reset to zero by each loop's initializer.
            int index = 0;
            // A null argument means "all columns". An empty but non-null list is kept as it is. In
            // that case every flag below is false, so each returned row is a model object with no
            // setter called on it.
            if (columns == null)
            {
                columns = new List<EBidKeywordRules>();
                // This loop relies on the column enum values running from 0 up to End with no
                // gaps. End itself is one past the last column and is never added. For example, if
                // End were 3, the values 0, 1 and 2 would be added and 3 would not.
                for (index = 0; index < (int)EBidKeywordRules.End; index++)
                {
                    // The integer is cast back to the enum, so the list holds every column value
                    // in ascending order. That order is the order GenerateSql receives them in.
                    columns.Add((EBidKeywordRules)index);
                }
            }

            // The flag table has an entry for every column value below End. The per-row code
            // indexes it directly and never hits a missing key, even for columns the caller left
            // out. Each row then does a dictionary lookup per column instead of searching the
            // caller's list again. Column values the caller passes at or beyond End get no entry
            // and are ignored by the row reader.
            Dictionary<EBidKeywordRules, bool> DicBools = new Dictionary<EBidKeywordRules, bool>();
            for (index = 0; index < (int)EBidKeywordRules.End; index++)
            {
                // The column list is searched once per enum value, and only once per call, not per
                // row. A column listed twice in the caller's list still maps to a single true
                // flag.
                DicBools[(EBidKeywordRules)index] = columns.Contains((EBidKeywordRules)index);
            }
            // The table name, the chosen columns, the optional sort column and the descending flag
            // are forwarded to GenerateSql along with two null arguments. The resulting SQL text
            // is what the reader runs.
            string flag = DSql.GenerateSql(this.TableName, columns, null, null, orderColumn, isDesc);
            // The closure below captures this list and fills it. If the callback never runs, or
            // the query yields no rows, the caller gets an empty list rather than null.
            List<MBidKeywordRules> list = new List<MBidKeywordRules>();
            // The inherited OpenReader runs the generated SQL and passes the open DbDataReader to
            // this anonymous method. All row handling happens inside the callback, before the list
            // is returned.
            base.OpenReader(flag, false, delegate(DbDataReader reader)
            {
                // Each successful Read advances to the next row and produces exactly one model
                // object. The loop ends when Read returns false.
                while (reader.Read())
                {
                    // A fresh model object is made for every row, so values never carry over from
                    // an earlier row. Any column that is skipped or null keeps the object's own
                    // default.
                    MBidKeywordRules MBidKeywordRules = new MBidKeywordRules();
                    // This holder is reused for every column of the row and is overwritten before
                    // each null test.
                    object obj = null;
                    // Every block below follows the same rule. If the column was requested, it is
                    // read by the name GetColumnString gives for it. Database NULL is skipped, so
                    // the model keeps its default. Any other value is unboxed and passed to the
                    // setter. Unboxing needs the exact boxed type, so a mismatch throws
                    // InvalidCastException and stops the whole read.
                    if (DicBools[EBidKeywordRules.KeyWordID])
                    {
                        // Reading by name requires the result set to contain a column whose name
                        // matches GetColumnString's output for this enum value. Otherwise the
                        // reader throws instead of returning DBNull.
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.KeyWordID)];
                        // The key is unboxed as Int64, so the reader must return a long for this
                        // column. A boxed Int32 of the same value would fail the cast.
                        if (obj != DBNull.Value) MBidKeywordRules.SetKeyWordID((Int64)obj);
                    }
                    if (DicBools[EBidKeywordRules.Device])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Device)];
                        // Enum columns are unboxed to Int32 first and then converted. Any stored
                        // integer is accepted, even one that matches no defined member. For
                        // example, a stored 7 becomes EDeviceType value 7 whether or not that
                        // member exists.
                        if (obj != DBNull.Value) MBidKeywordRules.SetDevice((BidEnum.EDeviceType)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.RegionType])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RegionType)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetRegionType((BidEnum.ERegionType)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.Region])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Region)];
                        // Region and DefaultRegion are kept as plain integers, with no enum
                        // conversion.
                        if (obj != DBNull.Value) MBidKeywordRules.SetRegion((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.DefaultRegion])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.DefaultRegion)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetDefaultRegion((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.Ways])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Ways)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetWays((BidEnum.EBiddingWays)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.Step])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Step)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetStep((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.BidStepSize])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BidStepSize)];
                        // Price-like and step-size columns are unboxed as Double. The reader must
                        // hand back a boxed double for them, or the cast throws.
                        if (obj != DBNull.Value) MBidKeywordRules.SetBidStepSize((Double)obj);
                    }
                    if (DicBools[EBidKeywordRules.Type])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Type)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetType((BidEnum.EBiddingRulesType)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.Priority])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Priority)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetPriority((BidEnum.EPriority)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.MinBid])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MinBid)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetMinBid((Double)obj);
                    }
                    if (DicBools[EBidKeywordRules.MaxBid])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBid)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetMaxBid((Double)obj);
                    }
                    if (DicBools[EBidKeywordRules.AdRankBegin])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.AdRankBegin)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetAdRankBegin((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.AdRankEnd])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.AdRankEnd)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetAdRankEnd((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.RankType])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RankType)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetRankType((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.RivalUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RivalUrl)];
                        // String columns use a reference cast. An empty string in the database is
                        // passed through as is, since only DBNull is skipped.
                        if (obj != DBNull.Value) MBidKeywordRules.SetRivalUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.RivalType])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RivalType)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetRivalType((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.ScheduleInterval])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.ScheduleInterval)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetScheduleInterval((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.Strategy])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Strategy)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetStrategy((BidEnum.EBiddingRulesStrategy)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.MaxBidType])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBidType)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetMaxBidType((BidEnum.EFixedBidType)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.MaxBidPCPrice])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBidPCPrice)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetMaxBidPCPrice((Double)obj);
                    }
                    if (DicBools[EBidKeywordRules.RestorePrice])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RestorePrice)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetRestorePrice((Double)obj);
                    }
                    if (DicBools[EBidKeywordRules.KeywordLevel])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.KeywordLevel)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetKeywordLevel((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.VirtualHeight])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.VirtualHeight)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetVirtualHeight((Double)obj);
                    }
                    if (DicBools[EBidKeywordRules.VirtualHeightType])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.VirtualHeightType)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetVirtualHeightType((BidEnum.EVirtualType)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.BiddingPause])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BiddingPause)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetBiddingPause((BidEnum.EBiddingPause)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.CompleteStatus])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CompleteStatus)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetCompleteStatus((BidEnum.ECompleteStatus)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.BiddingStatus])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BiddingStatus)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetBiddingStatus((BidEnum.EBiddingStatus)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.OrgPostion])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OrgPostion)];
                        // The original position is stored as a plain Int32, while the current
                        // position just below goes through EPostionType. The same column concept
                        // is typed differently on the model for the two states.
                        if (obj != DBNull.Value) MBidKeywordRules.SetOrgPostion((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.OrgRank])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OrgRank)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetOrgRank((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.CurrentPostion])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CurrentPostion)];
                        // The current PC position is converted to EPostionType through Int32, like
                        // the mobile position fields further down.
                        if (obj != DBNull.Value) MBidKeywordRules.SetCurrentPostion((BidEnum.EPostionType)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.CurrentRank])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CurrentRank)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetCurrentRank((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.OrgMobilePostion])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OrgMobilePostion)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetOrgMobilePostion((BidEnum.EPostionType)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.MaxBidMBPrice])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBidMBPrice)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetMaxBidMBPrice((Double)obj);
                    }
                    if (DicBools[EBidKeywordRules.OrgMobileRank])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OrgMobileRank)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetOrgMobileRank((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.CurrentMobilePostion])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CurrentMobilePostion)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetCurrentMobilePostion((BidEnum.EPostionType)((Int32)obj));
                    }
                    if (DicBools[EBidKeywordRules.CurrentMobileRank])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CurrentMobileRank)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetCurrentMobileRank((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.PreAdUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.PreAdUrl)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetPreAdUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.LastAdUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.LastAdUrl)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetLastAdUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.BidUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BidUrl)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetBidUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.PostionChange])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.PostionChange)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetPostionChange((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.PCSnapShotPath])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.PCSnapShotPath)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetPCSnapShotPath((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.MBSnapShotPath])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MBSnapShotPath)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetMBSnapShotPath((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.SeoDomains])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.SeoDomains)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetSeoDomains((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.SeoPosition])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.SeoPosition)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetSeoPosition((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.SeoStrategy])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.SeoStrategy)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetSeoStrategy((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.StartDate])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.StartDate)];
                        // Date columns are unboxed directly as DateTime. This depends on the
                        // reader returning a DateTime object for these columns rather than text or
                        // a number.
                        if (obj != DBNull.Value) MBidKeywordRules.SetStartDate((DateTime)obj);
                    }
                    if (DicBools[EBidKeywordRules.EndDate])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.EndDate)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetEndDate((DateTime)obj);
                    }
                    if (DicBools[EBidKeywordRules.OptHours])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OptHours)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetOptHours((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.IsEnableEstimate])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.IsEnableEstimate)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetIsEnableEstimate((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.ReplaceKeyword])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.ReplaceKeyword)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetReplaceKeyword((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.RuleDescript])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RuleDescript)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetRuleDescript((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.RepeatTag])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RepeatTag)];
                        // RepeatTag is read as Int64, like the key and Tabs. These three are the
                        // only long-typed columns in this reader.
                        if (obj != DBNull.Value) MBidKeywordRules.SetRepeatTag((Int64)obj);
                    }
                    if (DicBools[EBidKeywordRules.Folderuuid])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Folderuuid)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetFolderuuid((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.FinishTaskuuid])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FinishTaskuuid)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetFinishTaskuuid((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.FinishDate])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FinishDate)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetFinishDate((DateTime)obj);
                    }
                    if (DicBools[EBidKeywordRules.DBIndex])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.DBIndex)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetDBIndex((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.FirstAdUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FirstAdUrl)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetFirstAdUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.SecAdUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.SecAdUrl)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetSecAdUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.ThdAdUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.ThdAdUrl)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetThdAdUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.FourAdUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FourAdUrl)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetFourAdUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.FifAdUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.FifAdUrl)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetFifAdUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.OtherAdUrl])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OtherAdUrl)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetOtherAdUrl((String)obj);
                    }
                    if (DicBools[EBidKeywordRules.CreateTime])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CreateTime)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetCreateTime((DateTime)obj);
                    }
                    if (DicBools[EBidKeywordRules.UpdateTime])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.UpdateTime)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetUpdateTime((DateTime)obj);
                    }
                    if (DicBools[EBidKeywordRules.Tabs])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Tabs)];
                        // Tabs is unboxed as Int64 and TabNum below as Int32, so the two must be
                        // stored and returned with those distinct widths.
                        if (obj != DBNull.Value) MBidKeywordRules.SetTabs((Int64)obj);
                    }
                    if (DicBools[EBidKeywordRules.TabNum])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.TabNum)];
                        if (obj != DBNull.Value) MBidKeywordRules.SetTabNum((Int32)obj);
                    }
                    if (DicBools[EBidKeywordRules.OutOfTimeInterval])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.OutOfTimeInterval)];
                        // Unlike the enum columns above, this value is unboxed straight to
                        // EOutOfTimeInterval without an Int32 step. The runtime allows this only
                        // when the boxed value's type is the enum's underlying type. The type name
                        // is unqualified and resolves through the using directives.
                        if (obj != DBNull.Value) MBidKeywordRules.SetOutOfTimeInterval((EOutOfTimeInterval)obj);
                    }
                    if (DicBools[EBidKeywordRules.RuleMode])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.RuleMode)];
                        // RuleMode is unboxed straight to ERuleMode in the same way, so the boxed
                        // value must match that enum's underlying type exactly.
                        if (obj != DBNull.Value) MBidKeywordRules.SetRuleMode((ERuleMode)obj);
                    }
                    if (DicBools[EBidKeywordRules.MinBidType])
                    {
                        obj = reader[MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MinBidType)];
                        // MinBidType is unboxed directly to EFixedBidType. MaxBidType, of the same
                        // enum type, goes through Int32 first. Both succeed only when the reader
                        // returns a boxed value of the enum's underlying type.
                        if (obj != DBNull.Value) MBidKeywordRules.SetMinBidType((BidEnum.EFixedBidType)obj);
                    }
                    // The model is appended after all its columns are handled, so the list keeps
                    // the reader's row order. That order is the one set by the sort column passed
                    // to GenerateSql.
                    list.Add(MBidKeywordRules);
                }
            });
            // The list is returned as filled by the callback. An exception thrown inside the
            // callback during a cast propagates, and no partial list is returned.
            return list;
        }
    }
}
