namespace Pro.Model.ShenmaReport
{
    /// <summary>
    /// The row a Shenma report file gives for one day and one element (table MyReportall of the
    /// account database): the account, the element's plan/group and its own id and name (the
    /// ids of the other kinds are 0). RType tells the report kind (ShenmaEnum.ReportItemType).
    /// </summary>
    public partial class MReportDay
    {
        public long Accountid { get; set; }
        public string AccountName { get; set; }
        public string Accountuuid { get; set; }

        /// <summary>The row's key in the report table (a new uuid per parsed row).</summary>
        public string ReportDayuuid { get; set; }

        public string PlanName { get; set; }
        public long GroupID { get; set; }
        public string GroupName { get; set; }
        public long KeywordID { get; set; }
        public string KeywordName { get; set; }
        public long IdeaID { get; set; }
        public string IdeaTitle { get; set; }
        public long SublinkID { get; set; }
        public string Sublink { get; set; }
        public long PhoneID { get; set; }
        public string Phone { get; set; }
        public long APPID { get; set; }
        public long AdvanceAppId { get; set; }
        public long AdvanceCssId { get; set; }
    }
}
