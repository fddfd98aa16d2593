/*
 * Lets a keyword-day landing-page report row be cloned and lets another row's conversion counters
 * be summed into it. Copy takes the eight identity fields (account, plan, group, keyword, idea,
 * search word, device, date) and all nineteen counters. Add touches only the counters. A caller
 * can therefore clone the first row as a running total and Add the rest into it, and the identity
 * of the first row is kept.
 */
namespace Pro.BidQH360.Model.BidReport
{
    /// <summary>
    /// 继承自：Pro.BidQH360.Model.BidReport.MKeywordDayLandingPageReportBase 类
    /// 作用：可以直接在这个继承类中修改代码，比如增加删除一些属性和方法
    /// </summary>
    public class MKeywordDayLandingPageReport : MKeywordDayLandingPageReportBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 复制一份
        /// </summary>
        /// <returns></returns>
        public MKeywordDayLandingPageReport Copy()
        {
            // Each of the twenty-seven values is assigned separately, so any property added to the
            // base class later is not cloned until a line for it is added here.
            MKeywordDayLandingPageReport nItem = new MKeywordDayLandingPageReport();
            nItem.AccountId = AccountId;
            nItem.PlanId = PlanId;
            nItem.GroupId = GroupId;
            nItem.KeywordId = KeywordId;
            nItem.IdeaId = IdeaId;
            nItem.Searchword = Searchword;
            nItem.Device = Device;
            nItem.ReportDate = ReportDate;
            nItem.ClickWx = ClickWx;
            nItem.ClickBtnWx = ClickBtnWx;
            nItem.CopyWx = CopyWx;
            nItem.OpenWx = OpenWx;
            nItem.ScanWx = ScanWx;
            nItem.Submit = Submit;
            nItem.Phone = Phone;
            nItem.Download = Download;
            nItem.Register = Register;
            nItem.Login = Login;
            nItem.Dialogue = Dialogue;
            nItem.Cart = Cart;
            nItem.Order = Order;
            nItem.Payment = Payment;
            nItem.Signup = Signup;
            nItem.Activity = Activity;
            nItem.TConv1 = TConv1;
            nItem.TConv2 = TConv2;
            nItem.TConv3 = TConv3;
            return nItem;
        }

        /// <summary>
        /// 相加
        /// </summary>
        /// <param name="report"></param>
        public void Add(MKeywordDayLandingPageReport report)
        {
            // A null report is ignored. Each of the nineteen counters, from ClickWx through
            // TConv3, is summed; identity fields such as Searchword, Device and ReportDate keep
            // this row's values even when the added row differs. Example: Phone 2 plus 5 gives 7.
            if (report == null) return;
            this.ClickWx = this.ClickWx + report.ClickWx;
            this.ClickBtnWx = this.ClickBtnWx + report.ClickBtnWx;
            this.CopyWx = this.CopyWx + report.CopyWx;
            this.OpenWx = this.OpenWx + report.OpenWx;
            this.ScanWx = this.ScanWx + report.ScanWx;
            this.Submit = this.Submit + report.Submit;
            this.Phone = this.Phone + report.Phone;
            this.Download = this.Download + report.Download;
            this.Register = this.Register + report.Register;
            this.Login = this.Login + report.Login;
            this.Dialogue = this.Dialogue + report.Dialogue;
            this.Cart = this.Cart + report.Cart;
            this.Order = this.Order + report.Order;
            this.Payment = this.Payment + report.Payment;
            this.Signup = this.Signup + report.Signup;
            this.Activity = this.Activity + report.Activity;
            this.TConv1 = this.TConv1 + report.TConv1;
            this.TConv2 = this.TConv2 + report.TConv2;
            this.TConv3 = this.TConv3 + report.TConv3;
        }

        public MKeywordDayLandingPageReport()
        {
        }
    }
}
