/*
 * Holds one Sogou bid keyword for data binding, keeping raw status codes next to their display
 * text and a generated bid-rule summary. Setting the match type, online status or pause code turns
 * it into a Show* string, and each Show* setter raises a change notification. Setting any
 * bidding-rule field calls SetRuleDescript, which rebuilds ShowRuleDescript from
 * GetDisplayBidRuleDetail. That method reads every rule field together with Device, Region and
 * DefaultRegion. Copy goes through the setters, so the display text and notifications are
 * refreshed as values arrive.
 */
using System;
using System.Globalization;
using Pro.Common;
using Jwsem.sogouapi.Common;
using SogouMatchType = Pro.BidSogou.Enum.SogouEnum.MatchType;
using EKeywordOnlineStatus = Pro.BidSogou.BidManager.Enum.EKeywordOnlineStatus;
using ERegionType = Pro.Bidding.Enum.BidEnum.ERegionType;
using EBiddingRulesType = Pro.Bidding.Enum.BidEnum.EBiddingRulesType;
using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;

namespace Pro.BidSogou.Model.BidData
{
    public class MBidKeywordView : MBidKeywordViewBase
    {
        /// <summary>
        /// Raw match-type code; it is cast to SogouMatchType to get its display text.
        /// </summary>
        private long matchType;
        private int onlineStatus;
        /// <summary>
        /// Starts at -1 from the constructor, which UpdatePause maps to no text; only 0 and 1
        /// produce text.
        /// </summary>
        private int pause;
        private string showMatchType;
        private string showOnlineStatus;
        private string showPause;
        private bool isNotPCShowing;
        private bool isNotMBShowing;
        /// <summary>
        /// Rule parameters from here to adRankEnd; changing any of them through its property
        /// rebuilds ShowRuleDescript.
        /// </summary>
        private ERegionType regionType;
        private EBiddingRulesType type;
        private Bidding.Enum.BidEnum.EBiddingWays ways;
        private decimal minBid;
        private decimal maxBid;
        private int adRankBegin;
        private int adRankEnd;
        /// <summary>
        /// Report figures shown as they are given; nothing else in the class reads them.
        /// </summary>
        private double rCost;
        private double rCpc;
        private string rCtr;
        private long rClick;
        private long rImpression;

        /// <summary>
        ///   匹配方式
        /// </summary>
        public long MatchType
        {
            get { return matchType; }
            set
            {
                // Skips only when the value is unchanged and text already exists. showMatchType
                // starts as "", so on a new instance MatchType = 0 still fills ShowMatchType.
                if (value == matchType && !string.IsNullOrEmpty(showMatchType))
                    return;
                matchType = value;
                UpdateShowMatchType((SogouMatchType)value);
            }
        }

        /// <summary>
        ///   启用关键词
        /// </summary>
        public int Pause
        {
            get { return pause; }
            set
            {
                // Compares the value alone. Because pause starts at -1, the first assignment of 0
                // or 1 always goes through, while assigning -1 to a new instance is skipped and
                // ShowPause stays "".
                if (value == pause)
                    return;
                pause = value;
                UpdatePause(value);
            }
        }

        /// <summary>
        ///   在线状态
        /// </summary>
        public int OnlineStatus
        {
            get { return onlineStatus; }
            set
            {
                // onlineStatus starts at 0; an equal value is skipped only once ShowOnlineStatus
                // has been filled.
                if (value == onlineStatus && !string.IsNullOrEmpty(showOnlineStatus))
                    return;
                onlineStatus = value;
                // ShowOnlineStatus becomes whatever GetAttachBinderData returns for the cast
                // value.
                UpdateOnlineStatus((EKeywordOnlineStatus)value);
            }
        }

        private void UpdateShowMatchType(SogouMatchType matchType)
        {
            ShowMatchType = matchType.GetAttachBinderData();
        }

        public string ShowMatchType
        {
            get { return showMatchType; }
            set
            {
                showMatchType = value;
                NotifyPropertyChanged("ShowMatchType");
            }
        }

        private void UpdatePause(int v)
        {
            // Any value other than 0 or 1 leaves ShowPause untouched. Example: after Pause = 1,
            // setting Pause = 5 keeps the text for 1.
            if (v == 0)
                ShowPause = "是";
            else if (v == 1)
                ShowPause = "否";
        }

        private void UpdateOnlineStatus(EKeywordOnlineStatus v)
        {
            ShowOnlineStatus = v.GetAttachBinderData();
        }

        public string ShowPause
        {
            get { return showPause; }
            set
            {
                showPause = value;
                NotifyPropertyChanged("ShowPause");
            }
        }

        public string ShowOnlineStatus
        {
            get { return showOnlineStatus; }
            set
            {
                showOnlineStatus = value;
                NotifyPropertyChanged("ShowOnlineStatus");
            }
        }

        public void Copy(MBidKeywordView vmodel)
        {
            // Runs first so that base-class values such as Device are in place before the rule
            // setters below call SetRuleDescript. Each of those setters rebuilds the summary, and
            // the last rebuild happens after AdRankEnd, when every rule field has been copied.
            base.Copy(vmodel);
            // Goes through the change-checking setter, so an equal value with existing text raises
            // no notification.
            MatchType = vmodel.MatchType;
            Pause = vmodel.Pause;
            OnlineStatus = vmodel.OnlineStatus;
            RegionType = vmodel.RegionType;
            DefaultRegion = vmodel.DefaultRegion;
            Type = vmodel.Type;
            Ways = vmodel.Ways;
            MinBid = vmodel.MinBid;
            MaxBid = vmodel.MaxBid;
            AdRankBegin = vmodel.AdRankBegin;
            AdRankEnd = vmodel.AdRankEnd;
            IsNotPCShowing = vmodel.IsNotPCShowing;
            IsNotMBShowing = vmodel.IsNotMBShowing;
            RClick = vmodel.RClick;
            RCpc = vmodel.RCpc;
            RCtr = vmodel.RCtr;
            RImpression = vmodel.RImpression;
            RCost = vmodel.RCost;
        }

        public bool IsNotPCShowing
        {
            get { return isNotPCShowing; }
            set
            {
                // No equality check; every assignment raises a notification, even when the value
                // is the same.
                isNotPCShowing = value;
                NotifyPropertyChanged("IsNotPCShowing");
            }
        }

        public bool IsNotMBShowing
        {
            get { return isNotMBShowing; }
            set
            {
                isNotMBShowing = value;
                NotifyPropertyChanged("IsNotMBShowing");
            }
        }

        /// <summary>
        ///   地域竞价方式
        /// </summary>
        public ERegionType RegionType
        {
            get { return regionType; }
            set
            {
                regionType = value;
                // The summary is rebuilt before the property's own notification, so RegionType
                // listeners already see the new ShowRuleDescript.
                SetRuleDescript();
                NotifyPropertyChanged("RegionType");
            }
        }

        /// <summary>
        ///   竞价规则类型
        /// </summary>
        public EBiddingRulesType Type
        {
            get { return type; }
            set
            {
                type = value;
                SetRuleDescript();
                NotifyPropertyChanged("Type");
            }
        }

        /// <summary>
        ///   出价方式
        /// </summary>
        public Bidding.Enum.BidEnum.EBiddingWays Ways
        {
            get { return ways; }
            set
            {
                ways = value;
                SetRuleDescript();
                NotifyPropertyChanged("Ways");
            }
        }

        /// <summary>
        ///   出价范围-最低价
        /// </summary>
        public decimal MinBid
        {
            get { return minBid; }
            set
            {
                minBid = value;
                SetRuleDescript();
                NotifyPropertyChanged("MinBid");
            }
        }

        /// <summary>
        ///   出价范围-最高价
        /// </summary>
        public decimal MaxBid
        {
            get { return maxBid; }
            set
            {
                maxBid = value;
                SetRuleDescript();
                NotifyPropertyChanged("MaxBid");
            }
        }

        /// <summary>
        ///   位置范围-开始位置
        /// </summary>
        public int AdRankBegin
        {
            get { return adRankBegin; }
            set
            {
                adRankBegin = value;
                SetRuleDescript();
                NotifyPropertyChanged("AdRankBegin");
            }
        }

        /// <summary>
        ///   位置范围-结束位置
        /// </summary>
        public int AdRankEnd
        {
            get { return adRankEnd; }
            set
            {
                adRankEnd = value;
                SetRuleDescript();
                NotifyPropertyChanged("AdRankEnd");
            }
        }

        /// <summary>
        /// A fixed culture keeps the "f2" output to a dot separator and two decimals on any machine
        /// locale, e.g. 1.5m becomes "1.50".
        /// </summary>
        private CultureInfo culture = new CultureInfo("en-US");

        /// <summary>
        /// 设置竞价规则描述
        /// </summary>
        public void SetRuleDescript()
        {
            // Recomputes the whole text on every call; nothing is cached.
            ShowRuleDescript = GetDisplayBidRuleDetail();
        }

        private string GetAway()
        {
            var str = string.Empty;
            // An integer value of -1 gives an empty suffix. Any value outside the four branches
            // below also stays empty.
            if ((int)Ways == -1)
                return str;
            if (Ways == Bidding.Enum.BidEnum.EBiddingWays.SmartPrice)
            {
                str = "最低展现价";
            }
            else if (Ways == Bidding.Enum.BidEnum.EBiddingWays.STARTPRICE)
            {
                str = "最低起价";
            }
            else if (Ways == Bidding.Enum.BidEnum.EBiddingWays.NORMAL)
            {
                str = "出价";
            }
            else if (Ways == Bidding.Enum.BidEnum.EBiddingWays.Manual)
            {
                str = "手动";
            }
            return str;
        }

        /// <summary>
        ///   获取显示的竞价规则详细描述
        /// </summary>
        public string GetDisplayBidRuleDetail()
        {
            // A Device with integer value -1 gives no summary at all.
            if ((int)Device == -1)
                return string.Empty;
            var result = string.Empty;
            var txt = Ways.GetAttachBinderData();
            var split = txt.Split('-');
            // Split always returns at least one element, so split[0] is the Ways text up to the
            // first '-'. For a device other than PC or MB, result keeps this prefix; the PC and MB
            // branches replace it with their own lead-in.
            result = result + split[0] + ":";
            //PC
            if (Device == EDeviceType.PC)
            {
                result = "PC 端中，";
                // A Type that matches no case leaves only the lead-in. Example: PC, AppointRank,
                // MinBid 0.5, MaxBid 2, Ways Manual gives "PC 端中，指定排名：0.50元，上限2.00，手动".
                switch (Type)
                {
                    //减价
                    case EBiddingRulesType.DepressPrice:
                        result = result + "降低出价下限：下限" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //预算分配
                    case EBiddingRulesType.BudgetDistri:
                        result = result + "预算分配：第" + AdRankBegin + "，" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //降低排名
                    case EBiddingRulesType.DepressRank:
                        result = result + "预算分配：第" + AdRankBegin + "元，上限" + AdRankEnd + "，" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //提高排名
                    case EBiddingRulesType.AddRank:
                        result = result + "提高排名：第" + AdRankBegin + "，" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //全网最低价
                    case EBiddingRulesType.AllLowPrice:
                        result = result + "提高排名：第" + AdRankBegin + "元，上限" + AdRankEnd + "，" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //指定排名
                    case EBiddingRulesType.AppointRank:
                        result = result + "指定排名：" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                }
            }
            //移动设备
            else if (Device == EDeviceType.MB)
            {
                // The mobile branch builds the same text per Type as the PC branch; only the
                // lead-in differs.
                result = "移动设备端中，";
                switch (Type)
                {
                    //减价
                    case EBiddingRulesType.DepressPrice:
                        result = result + "降低出价下限：下限" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //预算分配
                    case EBiddingRulesType.BudgetDistri:
                        result = result + "预算分配：第" + AdRankBegin + "，" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //降低排名
                    case EBiddingRulesType.DepressRank:
                        result = result + "预算分配：第" + AdRankBegin + "元，上限" + AdRankEnd + "，" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //提高排名
                    case EBiddingRulesType.AddRank:
                        result = result + "提高排名：第" + AdRankBegin + "，" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //全网最低价
                    case EBiddingRulesType.AllLowPrice:
                        result = result + "提高排名：第" + AdRankBegin + "元，上限" + AdRankEnd + "，" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                    //指定排名
                    case EBiddingRulesType.AppointRank:
                        result = result + "指定排名：" + MinBid.ToString("f2", culture) + "元，上限" + MaxBid.ToString("f2", culture) + "，" + GetAway();
                        break;
                }
            }
            // With the Default region type, DefaultRegion wins over Region, and either one gets
            // the manual-region suffix. Other region types use the bare Region text.
            var region = string.Empty;
            if (RegionType == ERegionType.Default)
            {
                if (DefaultRegion != 0)
                {
                    region = RegionBiddingManager.GetRegionText(DefaultRegion) + "区域出价：手动";
                }
                else if (Region != 0)
                {
                    region = RegionBiddingManager.GetRegionText(Region) + "区域出价：手动";
                }
            }
            else
            {
                if (Region != 0)
                {
                    region = RegionBiddingManager.GetRegionText(Region);
                }
            }
            // When no region number is set (both zero), the fallback label is used. For example,
            // Default type with DefaultRegion 0 and Region 0 appends "，其他全部地域出价：手动".
            if (string.IsNullOrEmpty(region))
                region = "其他全部地域";
            // The "，" separator and the manual-bid ending are appended in every case, including
            // when the Type matched no case above.
            result = result + "，" + region + "出价：手动";
            return result;
        }

        /// <summary>
        /// Plain notifying properties through RImpression; no equality check and no derived text.
        /// </summary>
        public double RCost
        {
            get { return rCost; }
            set
            {
                rCost = value;
                NotifyPropertyChanged("RCost");
            }
        }

        public double RCpc
        {
            get { return rCpc; }
            set
            {
                rCpc = value;
                NotifyPropertyChanged("RCpc");
            }
        }

        /// <summary>
        /// The click-through rate is kept as a string exactly as assigned and is never parsed.
        /// </summary>
        public string RCtr
        {
            get { return rCtr; }
            set
            {
                rCtr = value;
                NotifyPropertyChanged("RCtr");
            }
        }

        /// <summary>
        ///   点击次数：展现后用户实际单击推广内容的次数。反映关键词带来的流量情况
        /// </summary>
        public long RClick
        {
            get { return rClick; }
            set
            {
                rClick = value;
                NotifyPropertyChanged("RClick");
            }
        }

        //展现：指数据统计周期内关键词通过搜索触发并展现的次数。便于推广者了解关键词当前的排名、请求的热度及请求量，反映关键词、计划、单元及账户的推广规模。
        public long RImpression
        {
            get { return rImpression; }
            set
            {
                rImpression = value;
                NotifyPropertyChanged("RImpression");
            }
        }

        /// <summary>
        /// Assigns the fields directly, not through the setters, so no notifications are raised and
        /// ShowRuleDescript is not computed until a rule setter runs or SetRuleDescript is called.
        /// The empty Show* strings make the first MatchType and OnlineStatus assignments always
        /// fill their text.
        /// </summary>
        public MBidKeywordView()
        {
            pause = -1;
            showMatchType = "";
            showPause = "";
            showOnlineStatus = "";
            isNotPCShowing = true;
            isNotMBShowing = true;
            regionType = ERegionType.Default;
            type = EBiddingRulesType.DepressPrice;
            ways = Bidding.Enum.BidEnum.EBiddingWays.NotSetValue;
            minBid = 0.01m;
            maxBid = 0m;
            adRankBegin = 1;
            adRankEnd = 1;
            rCost = 0;
            rCpc = 0;
            rCtr = string.Empty;
            rClick = 0;
            rImpression = 0;
        }
    }
}
