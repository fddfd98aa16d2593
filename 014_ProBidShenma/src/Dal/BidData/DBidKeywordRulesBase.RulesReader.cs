/*
 * Turns the rows of an open data reader into MBidKeywordRules objects for the keyword-rules table
 * of this SQLite data layer. ParseReader walks the reader forward once and builds one item for
 * each row. For each column whose flag in DicBools is set, it looks the value up by the name
 * GetColumnString gives for that column's enum member, skips database nulls, casts the boxed value
 * to the setter's type and stores it. Finished items are appended to the list field, so DicBools
 * must be filled and list created before ParseReader runs, and the caller reads list afterwards.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    public partial class DBidKeywordRulesBase : DBSqliteManager
    {
        private sealed partial class KeywordRulesReader
        {
            /// <summary>
            /// Drains the reader into this.list. The reader must be positioned before its first
            /// row, as it is right after ExecuteReader, and rows it has already consumed are not
            /// revisited. An empty result set adds nothing and leaves list as it was. The list is
            /// never cleared here, so calling ParseReader twice on one instance appends both
            /// batches. A failing cast or lookup throws out of the loop: items from earlier rows
            /// stay in list and the row in progress is dropped.
            /// </summary>
            internal void ParseReader(DbDataReader reader)
            {
                // Read returns false once the rows run out, which ends the loop, and each true
                // result moves to the next row, so every pass handles exactly one row. Nothing
                // here closes or disposes the reader; that stays with the caller.
                while (reader.Read())
                {
                    // A fresh item for each row keeps one row's values from leaking into the next.
                    // A column that is not selected in DicBools, or is null in this row, is never
                    // set, so the item keeps whatever default MBidKeywordRules gives it.
                    var item = new MBidKeywordRules();
                    // One scratch variable serves every column. Each block assigns it before
                    // testing it, so the value left over from the previous column is never read.
                    object obj = null;
                    // DicBools is keyed by the column enum and decides which columns this reader
                    // fetches. If a flag is set for a column the query did not select, the name
                    // lookup below throws, because the string indexer of DbDataReader fails on
                    // unknown column names. Clearing a flag simply leaves that property untouched.
                    if (this.DicBools[ColumnName.EBidKeywordRules.KeyWordID])
                    { 
                        // The column is found by name rather than by ordinal, so the SELECT list
                        // may order its columns freely. GetColumnString turns the enum member into
                        // that name, and it must match the name the result set reports.
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.KeyWordID)];
                        // SQL NULL arrives as DBNull.Value rather than null, so the check compares
                        // against it. The cast is an unbox: it succeeds only when the boxed value
                        // is exactly Int64, so a value boxed as Int32 here would throw
                        // InvalidCastException instead of widening.
                        if(obj != DBNull.Value) item.SetKeyWordID((Int64)obj);                 
                    }

                    // Each block below repeats the same three steps for one column: test its flag,
                    // fetch the value by name, and set it if it is not null. The blocks do not
                    // depend on each other, so their order only decides which bad column throws
                    // first when several are wrong.
                    if (this.DicBools[ColumnName.EBidKeywordRules.Device])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Device)];
                        // Enum-typed columns are unboxed straight to the enum. The runtime allows
                        // this when the boxed value's type is the enum's underlying type. For
                        // example, a boxed Int32 of 3 becomes the enum value 3 when the underlying
                        // type is Int32, even if no member is declared with that value, because no
                        // range check happens here.
                        if(obj != DBNull.Value) item.SetDevice((Pro.Bidding.Enum.BidEnum.EDeviceType)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.RegionType])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RegionType)];
                        if(obj != DBNull.Value) item.SetRegionType((Pro.Bidding.Enum.BidEnum.ERegionType)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.Region])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Region)];
                        // Plain Int32 columns follow the same unboxing rule: the reader must hand
                        // back a boxed Int32 for this column, because a boxed Int64 holding the
                        // same number would not unbox to Int32.
                        if(obj != DBNull.Value) item.SetRegion((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.DefaultRegion])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.DefaultRegion)];
                        if(obj != DBNull.Value) item.SetDefaultRegion((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.Ways])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Ways)];
                        if(obj != DBNull.Value) item.SetWays((Pro.Bidding.Enum.BidEnum.EBiddingWays)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.Step])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Step)];
                        if(obj != DBNull.Value) item.SetStep((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.BidStepSize])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BidStepSize)];
                        // Floating-point columns are unboxed to Double, so the provider must
                        // return a double for this column. A boxed Single or Decimal would throw
                        // rather than convert.
                        if(obj != DBNull.Value) item.SetBidStepSize((Double)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.Type])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Type)];
                        if(obj != DBNull.Value) item.SetType((Pro.Bidding.Enum.BidEnum.EBiddingRulesType)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.Priority])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Priority)];
                        if(obj != DBNull.Value) item.SetPriority((Pro.Bidding.Enum.BidEnum.EPriority)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.MinBid])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBid)];
                        if(obj != DBNull.Value) item.SetMinBid((Double)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.MaxBid])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBid)];
                        // MinBid and MaxBid are read independently, and nothing here checks that
                        // one is below the other, so the item holds whatever pair the row stores.
                        if(obj != DBNull.Value) item.SetMaxBid((Double)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.AdRankBegin])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankBegin)];
                        if(obj != DBNull.Value) item.SetAdRankBegin((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.AdRankEnd])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.AdRankEnd)];
                        if(obj != DBNull.Value) item.SetAdRankEnd((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.RankType])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RankType)];
                        if(obj != DBNull.Value) item.SetRankType((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.RivalUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RivalUrl)];
                        // String columns use a reference cast, which accepts any string, including
                        // an empty one. Only DBNull is filtered out, so an empty text value is
                        // stored as empty rather than skipped.
                        if(obj != DBNull.Value) item.SetRivalUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.RivalType])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RivalType)];
                        if(obj != DBNull.Value) item.SetRivalType((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.ScheduleInterval])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ScheduleInterval)];
                        if(obj != DBNull.Value) item.SetScheduleInterval((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.Strategy])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Strategy)];
                        if(obj != DBNull.Value) item.SetStrategy((Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.MaxBidType])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidType)];
                        // The maximum-bid type here and MinBidType near the end both unbox into
                        // the same EFixedBidType enum.
                        if(obj != DBNull.Value) item.SetMaxBidType((Pro.Bidding.Enum.BidEnum.EFixedBidType)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.MaxBidPCPrice])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidPCPrice)];
                        if(obj != DBNull.Value) item.SetMaxBidPCPrice((Double)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.RestorePrice])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RestorePrice)];
                        if(obj != DBNull.Value) item.SetRestorePrice((Double)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.KeywordLevel])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.KeywordLevel)];
                        if(obj != DBNull.Value) item.SetKeywordLevel((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.VirtualHeight])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeight)];
                        if(obj != DBNull.Value) item.SetVirtualHeight((Double)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.VirtualHeightType])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.VirtualHeightType)];
                        if(obj != DBNull.Value) item.SetVirtualHeightType((Pro.Bidding.Enum.BidEnum.EVirtualType)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.BiddingPause])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BiddingPause)];
                        if(obj != DBNull.Value) item.SetBiddingPause((Pro.Bidding.Enum.BidEnum.EBiddingPause)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.CompleteStatus])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CompleteStatus)];
                        if(obj != DBNull.Value) item.SetCompleteStatus((Pro.Bidding.Enum.BidEnum.ECompleteStatus)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.BiddingStatus])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BiddingStatus)];
                        if(obj != DBNull.Value) item.SetBiddingStatus((Pro.Bidding.Enum.BidEnum.EBiddingStatus)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.OrgPostion])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OrgPostion)];
                        if(obj != DBNull.Value) item.SetOrgPostion((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.OrgRank])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OrgRank)];
                        if(obj != DBNull.Value) item.SetOrgRank((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.CurrentPostion])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CurrentPostion)];
                        // CurrentPostion, OrgMobilePostion and CurrentMobilePostion unbox into
                        // EPostionType, while OrgPostion above is read as a plain Int32. The two
                        // kinds of position column therefore need different boxed types from the
                        // reader.
                        if(obj != DBNull.Value) item.SetCurrentPostion((Pro.Bidding.Enum.BidEnum.EPostionType)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.CurrentRank])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CurrentRank)];
                        if(obj != DBNull.Value) item.SetCurrentRank((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.OrgMobilePostion])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OrgMobilePostion)];
                        if(obj != DBNull.Value) item.SetOrgMobilePostion((Pro.Bidding.Enum.BidEnum.EPostionType)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.MaxBidMBPrice])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MaxBidMBPrice)];
                        if(obj != DBNull.Value) item.SetMaxBidMBPrice((Double)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.OrgMobileRank])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OrgMobileRank)];
                        if(obj != DBNull.Value) item.SetOrgMobileRank((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.CurrentMobilePostion])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobilePostion)];
                        if(obj != DBNull.Value) item.SetCurrentMobilePostion((Pro.Bidding.Enum.BidEnum.EPostionType)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.CurrentMobileRank])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CurrentMobileRank)];
                        if(obj != DBNull.Value) item.SetCurrentMobileRank((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.PreAdUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.PreAdUrl)];
                        if(obj != DBNull.Value) item.SetPreAdUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.LastAdUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.LastAdUrl)];
                        if(obj != DBNull.Value) item.SetLastAdUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.BidUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.BidUrl)];
                        if(obj != DBNull.Value) item.SetBidUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.PostionChange])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.PostionChange)];
                        if(obj != DBNull.Value) item.SetPostionChange((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.PCSnapShotPath])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.PCSnapShotPath)];
                        if(obj != DBNull.Value) item.SetPCSnapShotPath((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.MBSnapShotPath])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MBSnapShotPath)];
                        if(obj != DBNull.Value) item.SetMBSnapShotPath((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.SeoDomains])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.SeoDomains)];
                        if(obj != DBNull.Value) item.SetSeoDomains((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.SeoPosition])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.SeoPosition)];
                        if(obj != DBNull.Value) item.SetSeoPosition((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.SeoStrategy])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.SeoStrategy)];
                        if(obj != DBNull.Value) item.SetSeoStrategy((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.StartDate])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.StartDate)];
                        // Date columns are unboxed to DateTime, so the reader must return a
                        // DateTime object for them; text that merely looks like a date would fail
                        // this cast. A null date leaves the item's default in place.
                        if(obj != DBNull.Value) item.SetStartDate((DateTime)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.EndDate])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.EndDate)];
                        if(obj != DBNull.Value) item.SetEndDate((DateTime)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.OptHours])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OptHours)];
                        if(obj != DBNull.Value) item.SetOptHours((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.IsEnableEstimate])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.IsEnableEstimate)];
                        // IsEnableEstimate is read as an Int32 rather than a bool, so the stored
                        // number reaches the item unchanged, whatever its value.
                        if(obj != DBNull.Value) item.SetIsEnableEstimate((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.ReplaceKeyword])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ReplaceKeyword)];
                        if(obj != DBNull.Value) item.SetReplaceKeyword((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.RuleDescript])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RuleDescript)];
                        if(obj != DBNull.Value) item.SetRuleDescript((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.RepeatTag])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RepeatTag)];
                        // RepeatTag is one of three 64-bit columns, along with KeyWordID and Tabs.
                        // Every other whole-number column is read as Int32.
                        if(obj != DBNull.Value) item.SetRepeatTag((Int64)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.Folderuuid])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Folderuuid)];
                        if(obj != DBNull.Value) item.SetFolderuuid((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.FinishTaskuuid])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FinishTaskuuid)];
                        if(obj != DBNull.Value) item.SetFinishTaskuuid((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.FinishDate])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FinishDate)];
                        // FinishDate follows the DateTime rule. When the row holds NULL,
                        // FinishDate keeps its default, so on the item a NULL looks the same as a
                        // column that was never selected.
                        if(obj != DBNull.Value) item.SetFinishDate((DateTime)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.DBIndex])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.DBIndex)];
                        if(obj != DBNull.Value) item.SetDBIndex((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.FirstAdUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FirstAdUrl)];
                        if(obj != DBNull.Value) item.SetFirstAdUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.SecAdUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.SecAdUrl)];
                        if(obj != DBNull.Value) item.SetSecAdUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.ThdAdUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.ThdAdUrl)];
                        if(obj != DBNull.Value) item.SetThdAdUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.FourAdUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FourAdUrl)];
                        if(obj != DBNull.Value) item.SetFourAdUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.FifAdUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.FifAdUrl)];
                        if(obj != DBNull.Value) item.SetFifAdUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.OtherAdUrl])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OtherAdUrl)];
                        if(obj != DBNull.Value) item.SetOtherAdUrl((String)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.CreateTime])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.CreateTime)];
                        // CreateTime and UpdateTime are read like the other dates, and nothing
                        // here fills them in when the row holds NULL.
                        if(obj != DBNull.Value) item.SetCreateTime((DateTime)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.UpdateTime])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.UpdateTime)];
                        if(obj != DBNull.Value) item.SetUpdateTime((DateTime)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.Tabs])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.Tabs)];
                        if(obj != DBNull.Value) item.SetTabs((Int64)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.TabNum])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.TabNum)];
                        // TabNum is read as Int32 although Tabs just above is Int64, so these two
                        // neighbouring columns need different storage widths from the reader.
                        if(obj != DBNull.Value) item.SetTabNum((Int32)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.OutOfTimeInterval])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.OutOfTimeInterval)];
                        // OutOfTimeInterval and RuleMode come from the BidManager enum namespace,
                        // while the other enum columns use BidEnum. The unboxing rule is the same
                        // for both.
                        if(obj != DBNull.Value) item.SetOutOfTimeInterval((Pro.BidShenma.BidManager.Enum.EOutOfTimeInterval)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.RuleMode])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.RuleMode)];
                        if(obj != DBNull.Value) item.SetRuleMode((Pro.BidShenma.BidManager.Enum.ERuleMode)obj);                 
                    }

                    if (this.DicBools[ColumnName.EBidKeywordRules.MinBidType])
                    { 
                        obj = reader[MBidKeywordRulesBase.GetColumnString(ColumnName.EBidKeywordRules.MinBidType)];
                        // MinBidType is the last column handled. A new column would need its own
                        // block following the same pattern, with a cast that matches the boxed
                        // type the reader returns for it.
                        if(obj != DBNull.Value) item.SetMinBidType((Pro.Bidding.Enum.BidEnum.EFixedBidType)obj);                 
                    }

                    // The item is appended only after all its columns have been handled, so list
                    // never holds a half-filled item from a row that threw. Items are added in the
                    // order the reader returns rows, which is the query's order.
                    this.list.Add(item);
                }
            }
        }
    }

}
