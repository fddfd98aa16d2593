/*
 * Wraps a backed-up bidding rule for display in a bindable list, turning its device, rule type,
 * rank range, bid limits, bidding way and region into ready-made text. ShowRuleDescript and VRank
 * rebuild their strings from the base-class values on every read, and MaxBidF, MinBidF and
 * GetWaysText supply pieces of the longer description. Device, IsSelected and ShowDevice raise
 * change notifications through NotifyPropertyChanged. Copy pulls the rule values from another
 * instance and sets Device last.
 */
using Pro.Bidding.Enum;
using System;
using System.ComponentModel;
using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;
using EBiddingRulesType = Pro.Bidding.Enum.BidEnum.EBiddingRulesType;
using EBiddingWays = Pro.Bidding.Enum.BidEnum.EBiddingWays;
using ERegionType = Pro.Bidding.Enum.BidEnum.ERegionType;
using EFixedBidType = Pro.Bidding.Enum.BidEnum.EFixedBidType;

namespace Pro.BidQH360.Model.BidData
{
    public class MKRulesBackupDetail : MKRulesBackupDetailBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Each instance gets its own zh-CN culture, which MaxBidF and MinBidF use only to
        /// currency-format bids that are not fixed.
        /// </summary>
        System.Globalization.CultureInfo cultureInfo;
        public MKRulesBackupDetail()
        {
            cultureInfo = new System.Globalization.CultureInfo("zh-CN");
        }

        /// <summary>
        /// Backing field for the selection flag; Copy does not transfer it, so selection stays with
        /// the instance.
        /// </summary>
        Boolean isSelected;

        public Boolean IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; NotifyPropertyChanged("IsSelected"); }
        }

        public override EDeviceType Device
        {
            get { return _device; }
            // ShowDevice is derived from _device, so this setter also raises a notification for
            // it; without the second call a bound device label would keep showing the old text.
            set { _device = value; NotifyPropertyChanged("Device"); NotifyPropertyChanged("ShowDevice"); }
        }
        /// <summary>
        /// PC maps to "PC" and Mobile to its label; any other value, Unknown included, shows "~".
        /// </summary>
        public string ShowDevice
        {
            get
            {
                switch (_device)
                {
                    case EDeviceType.PC:
                        return "PC";
                    case EDeviceType.Mobile:
                        return "移动";
                }

                return "~";
            }
        }
        public string ShowRuleDescript
        {
            // Recomputed from the current rule on every read; nothing is cached.
            get { return GetDisplayBidRuleDetail(); }
        }
        /// <summary>
        /// Builds the short rank label from the device prefix, the brand or non-brand area, and
        /// AdRankBegin, or a Begin~End range for the two in-range types. For example, PC with
        /// SameInRank, begin 1 and end 3 gives "PC品牌1~3". Other rule types use the text attached to
        /// the enum value, and devices other than PC and Mobile give an empty string.
        /// </summary>
        public string VRank
        {
            get
            {
                EBiddingRulesType type = Type;
                string rankType = string.Empty;
                if (this.Device == EDeviceType.PC)
                {
                    if (type == EBiddingRulesType.SameRank)
                        rankType = "PC品牌" + AdRankBegin.ToString();
                    else if (type == EBiddingRulesType.SameInRank)
                        rankType = "PC品牌" + AdRankBegin.ToString() + "~" + AdRankEnd.ToString();
                    else if (type == EBiddingRulesType.BelowRank)
                        rankType = "PC非品牌" + AdRankBegin.ToString();
                    else if (type == EBiddingRulesType.BelowInRank)
                        rankType = "PC非品牌" + AdRankBegin.ToString() + "~" + AdRankEnd.ToString();
                    else
                    {
                        rankType = Pro.Common.EnumExtensions.GetAttachBinderData(type);
                    }
                }
                else if (this.Device == EDeviceType.Mobile)
                {
                    if (type == EBiddingRulesType.SameRank)
                        rankType = "移动品牌" + AdRankBegin.ToString();
                    else if (type == EBiddingRulesType.SameInRank)
                        rankType = "移动品牌" + AdRankBegin.ToString() + "~" + AdRankEnd.ToString();
                    else if (type == EBiddingRulesType.BelowRank)
                        rankType = "移动非品牌" + AdRankBegin.ToString();
                    else if (type == EBiddingRulesType.BelowInRank)
                        rankType = "移动非品牌" + AdRankBegin.ToString() + "~" + AdRankEnd.ToString();
                    else
                    {
                        rankType = Pro.Common.EnumExtensions.GetAttachBinderData(type);
                    }
                }
                else
                {
                    rankType = string.Empty;
                }
                return rankType;
            }
        }

        /// <summary>
        /// Builds the full sentence in order: device phrase, rule-type phrase with its rank and the
        /// MinBidF~MaxBidF range, the GetWaysText label, then the region clause and the closing
        /// text. An Unknown device returns an empty string before anything else is read.
        /// </summary>
        public string GetDisplayBidRuleDetail()
        {
            if (Device == EDeviceType.Unknown)
            {
                return string.Empty;
            }

            string showText = string.Empty;
            string waysStr = Pro.Common.EnumExtensions.GetAttachBinderData(Ways);
            string[] waysSplitArr = waysStr.Split('-');
            showText += waysSplitArr[0] + "出价，";
            if (this.Device == EDeviceType.PC)//PC
            {
                showText = "在“PC”端的";
                // Rule types outside these six cases append nothing, so the device phrase runs
                // straight into the region clause.
                switch (Type)
                {
                    case EBiddingRulesType.AllRank:
                        showText += "所有排名区出价。出价范围" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.SameRank:
                        showText += "同一指定品牌区排名" + AdRankBegin.ToString() + "，" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.SameInRank:
                        showText += "同一指定品牌区排名" + AdRankBegin.ToString() + "~" + AdRankEnd.ToString() + "，" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.BelowRank:
                        showText += "指定非品牌区排名" + AdRankBegin.ToString() + "，" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.BelowInRank:
                        showText += "指定非品牌区排名" + AdRankBegin.ToString() + "~" + AdRankEnd.ToString() + "，" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.AdSpaceBg:
                        showText += "广告空间到达之前出价。出价范围" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                }
            }
            else if (this.Device == EDeviceType.Mobile)//WAP
            {
                showText = "在“移动”端的";
                switch (Type)
                {
                    case EBiddingRulesType.AllRank:
                        showText += "所有排名区出价。出价范围" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.SameRank:
                        showText += "同一指定品牌区排名" + AdRankBegin.ToString() + "，" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.SameInRank:
                        showText += "同一指定品牌区排名" + AdRankBegin.ToString() + "~" + AdRankEnd.ToString() + "，" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.BelowRank:
                        showText += "指定非品牌区排名" + AdRankBegin.ToString() + "，" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.BelowInRank:
                        showText += "指定非品牌区排名" + AdRankBegin.ToString() + "~" + AdRankEnd.ToString() + "，" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                    case EBiddingRulesType.AdSpaceBg:
                        showText += "广告空间到达之前出价。出价范围" + MinBidF + "~" + MaxBidF + "，" + GetWaysText();
                        break;
                }
            }
            // With the Default region type, a non-zero DefaultRegion is used ahead of Region, and
            // either one gets the batch-default suffix. For example, DefaultRegion 0 with Region 5
            // uses the text for region 5. Other region types use only Region. A zero value leaves
            // the text empty, and the next step replaces it with the unknown-region label.
            string areaStr = string.Empty;
            if (RegionType == ERegionType.Default)
            {
                if (DefaultRegion != 0)
                    areaStr = Jwsem.qh360api.Common.RegionBiddingManager.GetRegionText(DefaultRegion) + "(批量创建的默认地域)";
                else if (Region != 0)
                    areaStr = Jwsem.qh360api.Common.RegionBiddingManager.GetRegionText(Region) + "(批量创建的默认地域)";
            }
            else if (Region != 0)
                areaStr = Jwsem.qh360api.Common.RegionBiddingManager.GetRegionText(Region);

            if (string.IsNullOrEmpty(areaStr))
                areaStr = "未知地域";

            showText += "，" + areaStr + "生效。";

            return showText;
        }

        //固定出价 0：无 1：有
        public string MaxBidF
        {
            // A fixed bid keeps its plain ToString form with the fixed-bid marker. Any other bid
            // is currency-formatted with the zh-CN culture, so 1.5 reads "¥1.50".
            get { return MaxBidType == EFixedBidType.Fixed ? MaxBid.ToString() + "(固定出价)" : MaxBid.ToString("c", cultureInfo); }
        }
        public string MinBidF
        {
            // Same rule as MaxBidF, applied to MinBid and MinBidType.
            get { return MinBidType == EFixedBidType.Fixed ? MinBid.ToString() + "(固定出价)" : MinBid.ToString("c", cultureInfo); }
        }

        /// <summary>
        /// Returns the short label for Ways; Unknown and any value not listed here give an empty
        /// string.
        /// </summary>
        private string GetWaysText()
        {
            string showText = string.Empty;
            if (Ways == EBiddingWays.Unknown) return showText;

            if (Ways == EBiddingWays.Normal)
            {
                showText = "恒时段";
            }
            else if (Ways == EBiddingWays.SameAsWindow)
            {
                showText = "同窗口";
            }
            else if (Ways == EBiddingWays.SameAsWidget)
            {
                showText = "同样式";
            }
            else if (Ways == EBiddingWays.SameAsWebsite)
            {
                showText = "优质";
            }
            else if (Ways == EBiddingWays.CrossRegion)
            {
                showText = "跨点位";
            }

            return showText;
        }

        /// <summary>
        /// Overwrites this instance's rule values with item's, field by field. A null item throws
        /// NullReferenceException at the first read.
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
            // Device goes through the overridden setter, so the copied value raises Device and
            // ShowDevice notifications.
            this.Device = item.Device;
        }
    }
}
