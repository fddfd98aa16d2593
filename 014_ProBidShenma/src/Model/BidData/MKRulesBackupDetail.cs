/*
 * Wraps a backed-up bidding rule for display and binding. It adds a selection flag, raises change
 * notifications when the selection or the device changes, and builds display text from the rule's
 * device, rule type, rank range, bid limits, bidding way and region. GetDisplayBidRuleDetail
 * builds the full one-line summary from MinBidF, MaxBidF and GetWaysStr, then appends the region
 * text. VRank is a shorter label made of device and rank only. Copy overwrites the rule fields
 * from another instance and assigns Device last.
 */
using Pro.Bidding.Enum;
using Pro.BidShenma.Common;
using System;
using System.ComponentModel;
using System.Globalization;
using Pro.Common;
using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;
using EBiddingRulesType = Pro.Bidding.Enum.BidEnum.EBiddingRulesType;
using ERegionType = Pro.Bidding.Enum.BidEnum.ERegionType;
using EFixedBidType = Pro.Bidding.Enum.BidEnum.EFixedBidType;
using EBiddingWays = Pro.Bidding.Enum.BidEnum.EBiddingWays;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// Selection state belongs to the UI only: Copy does not transfer IsSelected.
    /// </summary>
    public class MKRulesBackupDetail : MKRulesBackupDetailBase, INotifyPropertyChanged
    {
        /// <summary>
        ///  选中状态
        /// </summary>
        private bool _isSelected = false;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Every set raises IsSelected, even when the value is unchanged.
            set { _isSelected = value; NotifyPropertyChanged("IsSelected"); }
        }

        public override EDeviceType Device
        {
            get
            {
                return _device;
            }

            set
            {
                _device = value;
                // ShowDevice is computed from _device, so it is announced together with Device;
                // without the second notification a bound device label would keep its old text.
                NotifyPropertyChanged("Device");
                NotifyPropertyChanged("ShowDevice");
            }
        }

        public string ShowDevice
        {
            get
            {
                // PC maps to 电脑 and Mobile to 移动; any other value, including an unset device,
                // shows "-".
                switch (_device)
                {
                    case EDeviceType.PC:    //0: PC
                        return "电脑";
                    case EDeviceType.Mobile://1: 移动
                        return "移动";
                    default:
                        return "-";
                }
            }
        }

        /// <summary>
        /// 规则描述
        /// </summary>
        public string ShowRuleDescript
        {
            // Rebuilt by GetDisplayBidRuleDetail on every read, so it reflects the field values at
            // the moment it is read.
            get { return GetDisplayBidRuleDetail(); }
        }

        /// <summary>
        /// 规则描述
        /// </summary>
        public string VRank
        {
            get
            {
                // The PC and Mobile branches differ only in their 电脑搜索/移动搜索 prefix. RankRange and
                // RankOfficial show only AdRankBegin, while the range types add "-AdRankEnd".
                // Example: Mobile, RankRangeIntoMinPrice, begin 2, end 5 gives "移动搜索 - 排名位置区间
                // 2-5".
                var tmpRank = this.Type;
                var tmpData = string.Empty;
                if (this.Device == EDeviceType.PC)
                {
                    if (tmpRank == EBiddingRulesType.RankRange)         //1:排名位置区间
                        tmpData = "电脑搜索 - 排名位置区间 " + this.AdRankBegin;
                    else if (tmpRank == EBiddingRulesType.RankRangeIntoMinPrice)    //4:排名位置区间
                        tmpData = "电脑搜索 - 排名位置区间 " + this.AdRankBegin + "-" + this.AdRankEnd;
                    else if (tmpRank == EBiddingRulesType.RankOfficial)   //2:排名竞品及以下
                        tmpData = "电脑搜索 - 竞品排名及以下 " + this.AdRankBegin;
                    else if (tmpRank == EBiddingRulesType.RankOfficialRange)   //5:排名竞品及以下
                        tmpData = "电脑搜索 - 竞品排名及以下 " + this.AdRankBegin + "-" + this.AdRankEnd;
                    else
                    {
                        // Any other rule type falls back to the text GetAttachBinderData yields
                        // for the type, with no device prefix.
                        tmpData = tmpRank.GetAttachBinderData();
                    }
                }
                else if (this.Device == EDeviceType.Mobile)
                {
                    if (tmpRank == EBiddingRulesType.RankRange)         //1:排名位置区间
                        tmpData = "移动搜索 - 排名位置区间 " + this.AdRankBegin;
                    else if (tmpRank == EBiddingRulesType.RankRangeIntoMinPrice)    //4:排名位置区间
                        tmpData = "移动搜索 - 排名位置区间 " + this.AdRankBegin + "-" + this.AdRankEnd;
                    else if (tmpRank == EBiddingRulesType.RankOfficial)   //2:排名竞品及以下
                        tmpData = "移动搜索 - 竞品排名及以下 " + this.AdRankBegin;
                    else if (tmpRank == EBiddingRulesType.RankOfficialRange)   //5:排名竞品及以下
                        tmpData = "移动搜索 - 竞品排名及以下 " + this.AdRankBegin + "-" + this.AdRankEnd;
                    else
                    {
                        tmpData = tmpRank.GetAttachBinderData();
                    }
                }
                else
                {
                    // A device other than PC or Mobile gives an empty label.
                    tmpData = string.Empty;
                }

                return tmpData;
            }
        }
        public string GetDisplayBidRuleDetail()
        {
            // A device whose integer value is -1 yields an empty summary before any other field is
            // read.
            if ((int)Device == -1) return string.Empty;
            var tmpData = string.Empty;
            // Only the first '-'-separated segment of the way's text is taken here.
            string tmpWayName = this.Ways.GetAttachBinderData();
            var _wayNames = tmpWayName.Split('-');
            tmpData += (_wayNames[0] + "： ");
            // The PC and Mobile branches assign a fresh prefix, replacing the text built just
            // above. Each handled rule type then appends its rank part, the bid range "min-max"
            // and the bracketed way label. A rule type not listed leaves only the prefix, and any
            // other device keeps the earlier text.
            if (Device == EDeviceType.PC)
            {
                // Example: PC, RankRange, AdRankBegin 3, fixed MinBid 1.5 and MaxBid 2, Ways
                // KeepRank gives "电脑搜索-排名位置区间 3 1.5-2 【保持排名】".
                tmpData = "电脑搜索-";
                if (Type == EBiddingRulesType.RankAbove)
                { tmpData += "排名位置及以上 出价" + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankRange)
                { tmpData += "排名位置区间 " + this.AdRankBegin + " " + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankRangeIntoMinPrice)
                { tmpData += "排名位置区间 " + this.AdRankBegin + "-" + this.AdRankEnd + " " + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankOfficial)
                { tmpData += "竞品排名及以下 " + this.AdRankBegin + " " + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankOfficialRange)
                { tmpData += "竞品排名及以下 " + this.AdRankBegin + "-" + this.AdRankEnd + " " + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankOfficialRangeRival)
                { tmpData += Type.GetAttachBinderData() + " 出价" + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
            }
            else if (Device == EDeviceType.Mobile)
            {
                tmpData = "移动搜索-";
                if (Type == EBiddingRulesType.RankAbove)
                { tmpData += "排名位置及以上 出价" + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankRange)
                { tmpData += "排名位置区间 " + this.AdRankBegin + " " + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankRangeIntoMinPrice)
                { tmpData += "排名位置区间 " + this.AdRankBegin + "-" + this.AdRankEnd + " " + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankOfficial)
                { tmpData += "竞品排名及以下 " + this.AdRankBegin + " " + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankOfficialRange)
                { tmpData += "竞品排名及以下 " + this.AdRankBegin + "-" + this.AdRankEnd + " " + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
                else if (Type == EBiddingRulesType.RankOfficialRangeRival)
                { tmpData += Type.GetAttachBinderData() + " 出价" + this.MinBidF + "-" + this.MaxBidF + " " + this.GetWaysStr(); }
            }
            // For platform-recommended regions, DefaultRegion takes precedence over Region, and
            // whichever is used gets "(推荐) " appended. For custom regions only Region is used. A
            // zero code counts as unset.
            var showRegion = string.Empty;
            if (RegionType == ERegionType.Platform)//若为平台推荐地域
            {
                // Example: Platform with DefaultRegion 0 and Region 5 shows region 5's text
                // followed by "(推荐) ".
                if (DefaultRegion != 0)
                    showRegion = Pro.BidShenma.Common.RegionManagerSHC.GetRegionText(DefaultRegion) + "(推荐) ";
                else if(this.Region !=0)
                    showRegion = Pro.BidShenma.Common.RegionManagerSHC.GetRegionText(Region) + "(推荐) ";
            }
            else//自定义地域
            {
                if (this.Region != 0)
                {
                    showRegion = Pro.BidShenma.Common.RegionManagerSHC.GetRegionText(this.Region);
                }
            }
             // When no non-zero region code applies, the summary shows 默认.
             if(string.IsNullOrEmpty(showRegion)) showRegion = "默认";

            //地域显示增加推荐标识
            tmpData = tmpData + " " + showRegion + " >>";
            // The summary always ends in " >>" after the region text, e.g. "... 【保持排名】 默认 >>".
            return tmpData;
        }
        public string MaxBidF
        {
            // A percentage bid prints the raw value plus "%". A fixed bid uses the invariant
            // "###.###" pattern, which rounds to three decimals and drops trailing and leading
            // zeros: 2 gives "2", 1.2345 gives "1.235", 0.5 gives ".5" and 0 gives an empty
            // string.
            get { return MaxBidType == EFixedBidType.Percentage ? MaxBid + "%" : MaxBid.ToString("###.###", CultureInfo.InvariantCulture); }
        }
        public string MinBidF
        {
            // Same formatting rules as MaxBidF, applied to MinBid and MinBidType.
            get { return MinBidType == EFixedBidType.Percentage ? MinBid + "%" : MinBid.ToString("###.###", CultureInfo.InvariantCulture); }
        }


        /// <summary>
        /// Maps the five handled bidding ways to bracketed labels. Any other way gives an empty
        /// string, so the summary's bid part then ends with a bare space.
        /// </summary>
        private string GetWaysStr()
        {
            var WaysStr = string.Empty;
            if (Ways == EBiddingWays.KeepTop)
            {
                WaysStr = "【保持首位】";
            }
            else if (Ways == EBiddingWays.KeepRank)
            {
                WaysStr = "【保持排名】";
            }
            else if (Ways == EBiddingWays.MinBidPrice)
            {
                WaysStr = "【找最低价】";
            }
            else if (Ways == EBiddingWays.Relative)
            {
                WaysStr = "【相对位置】";
            }
            else if (Ways == EBiddingWays.Absolute)
            {
                WaysStr = "【固定出价】";
            }
            return WaysStr;
        }

        /// <summary>
        /// Copies the rule field by field from item, which must be non-null. Device is assigned
        /// last through its setter, so the Device and ShowDevice notifications fire only after the
        /// other fields already hold the copied values.
        /// </summary>
        public void Copy(MKRulesBackupDetail item)
        {
            this.Backupuuid = item.Backupuuid;
            this.KeywordID = item.KeywordID;
            this.Keyword = item.Keyword;
            this.AccountID = item.AccountID;
            this.AccountName = item.AccountName;
            this.PlanID = item.PlanID;
            this.PlanName = item.PlanName;
            this.GroupID = item.GroupID;
            this.GroupName = item.GroupName;
            this.ReplaceKeyword = item.ReplaceKeyword;
            this.BiddingPause = item.BiddingPause;
            this.AdRankBegin = item.AdRankBegin;
            this.AdRankEnd = item.AdRankEnd;
            this.RankType = item.RankType;
            this.MaxBid = item.MaxBid;
            this.MaxBidType = item.MaxBidType;
            this.IsEnableEstimate = item.IsEnableEstimate;
            this.RegionType = item.RegionType;
            this.Region = item.Region;
            this.DefaultRegion = item.DefaultRegion;
            this.MinBid = item.MinBid;
            this.MinBidType = item.MinBidType;
            this.Ways = item.Ways;
            this.StartDate = item.StartDate;
            this.EndDate = item.EndDate;
            this.ScheduleInterval = item.ScheduleInterval;
            this.OptHours = item.OptHours;
            this.Priority = item.Priority;
            this.Strategy = item.Strategy;
            this.RestorePrice = item.RestorePrice;
            this.VirtualHeight = item.VirtualHeight;
            this.Type = item.Type;
            this.CreateTime = item.CreateTime;
            this.UpdateTime = item.UpdateTime;
            this.TimeIntervalRules = item.TimeIntervalRules;
            this.OutOfTimeInterval = item.OutOfTimeInterval;
            this.Device = item.Device;
        }
    }
}
