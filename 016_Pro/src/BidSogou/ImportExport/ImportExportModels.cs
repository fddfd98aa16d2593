using System;
using Pro.Bidding.Enum;
using Pro.BidSogou.Model.BidData;
using Pro.Common;

namespace Pro.Bidding.ImportExport
{
    /// <summary>
    /// 导入时找到（或建出）的计划：所在账户、计划 ID 与名称。
    /// </summary>
    public class PlanParent
    {
        public long AccountId { get; set; }
        public long PlanId { get; set; }
        public string PlanName { get; set; }
    }

    /// <summary>
    /// 导入时找到（或建出）的单元：所在计划、单元 ID 与名称。
    /// </summary>
    public class GroupParent
    {
        public long AccountId { get; set; }
        public long PlanId { get; set; }
        public long GroupId { get; set; }
        public string GroupName { get; set; }
    }

    /// <summary>
    /// 导出文件的一行：关键词的竞价规则（MBidKeywordRules 的各列），加上关键词、账户、计划、单元与文件夹的名字，
    /// 以及写进文件的文字（V 开头的属性）。
    /// </summary>
    public class MBidExport : MBidKeywordRules
    {
        public string keyword { get; set; }
        public string keywordReplace { get; set; }
        public string VAccountName { get; set; }
        public string VPlanName { get; set; }
        public string VGroupName { get; set; }
        public string FolderName { get; set; }

        /// <summary>
        /// 竞价地域的名字；由导出按地域码填写。
        /// </summary>
        public string VRegion { get; set; }

        public string VDevice { get { return Device.GetAttachBinderData(); } }
        public string VWays { get { return Ways.GetAttachBinderData(); } }
        public string VBiddingPause { get { return BiddingPause.GetAttachBinderData(); } }
        public string VRank { get { return AdRankBegin == AdRankEnd ? AdRankBegin.ToString() : AdRankBegin + "-" + AdRankEnd; } }
        public string VVirtualHeight { get { return VirtualHeight.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
        public string VStrategy { get { return Strategy.GetAttachBinderData(); } }
        public string VPriority { get { return Priority.GetAttachBinderData(); } }
        public string VIsEnableEstimate { get { return IsEnableEstimate == 1 ? "是" : "否"; } }
        public string VScheduleInterval { get { return ScheduleInterval.ToString(); } }
        public string VStartDate { get { return StartDate == DateTime.MinValue ? string.Empty : StartDate.ToString("yyyy-MM-dd"); } }
        public string VEndDate { get { return EndDate == DateTime.MinValue ? string.Empty : EndDate.ToString("yyyy-MM-dd"); } }
    }
}
