namespace Pro.BidQH360.Model.BidReport
{
    /// <summary>
    /// Column names of the keyword landing-page day report, as the model announces their changes.
    /// </summary>
    public static class MKeywordDayLandingPageReportConstants
    {
        public sealed class Column
        {
            public Column(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
        }

        public static readonly Column AccountId = new Column("AccountId");
        public static readonly Column Activity = new Column("Activity");
        public static readonly Column Cart = new Column("Cart");
        public static readonly Column ClickBtnWx = new Column("ClickBtnWx");
        public static readonly Column ClickWx = new Column("ClickWx");
        public static readonly Column CopyWx = new Column("CopyWx");
        public static readonly Column Device = new Column("Device");
        public static readonly Column Dialogue = new Column("Dialogue");
        public static readonly Column Download = new Column("Download");
        public static readonly Column GroupId = new Column("GroupId");
        public static readonly Column IdeaId = new Column("IdeaId");
        public static readonly Column KeywordId = new Column("KeywordId");
        public static readonly Column Login = new Column("Login");
        public static readonly Column OpenWx = new Column("OpenWx");
        public static readonly Column Order = new Column("Order");
        public static readonly Column Payment = new Column("Payment");
        public static readonly Column Phone = new Column("Phone");
        public static readonly Column PlanId = new Column("PlanId");
        public static readonly Column Register = new Column("Register");
        public static readonly Column ReportDate = new Column("ReportDate");
        public static readonly Column ScanWx = new Column("ScanWx");
        public static readonly Column Searchword = new Column("Searchword");
        public static readonly Column Signup = new Column("Signup");
        public static readonly Column Submit = new Column("Submit");
        public static readonly Column TConv1 = new Column("TConv1");
        public static readonly Column TConv2 = new Column("TConv2");
        public static readonly Column TConv3 = new Column("TConv3");
    }
}
