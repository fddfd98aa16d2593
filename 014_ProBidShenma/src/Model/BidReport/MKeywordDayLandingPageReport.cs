/*
 * Extends the landing-page report row so rows can be cloned and summed. Copy builds a new instance
 * from eight identifying properties (account, plan, group, keyword, idea, search word, device and
 * date) and nineteen conversion counters. Add adds another row's nineteen counters into this one
 * and leaves the identifying properties alone. A caller can copy one row and then add further rows
 * to the copy to total them while the source row stays as it was.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidReport
{
    /// <summary>
    /// 对应表[KeywordDayLandingPageReport] 
    /// </summary>
    public class MKeywordDayLandingPageReport : MKeywordDayLandingPageReportBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 复制方法
        /// </summary>
        /// <returns></returns>
        public MKeywordDayLandingPageReport Copy()
        {
            // Only the twenty-seven properties listed here are set on the new instance; any
            // property not named in this initializer keeps the new instance's default value.
            return new MKeywordDayLandingPageReport
            {
                AccountId = AccountId,
                PlanId = PlanId,
                GroupId = GroupId,
                KeywordId = KeywordId,
                IdeaId = IdeaId,
                Searchword = Searchword,
                Device = Device,
                ReportDate = ReportDate,
                ClickWx = ClickWx,
                ClickBtnWx = ClickBtnWx,
                CopyWx = CopyWx,
                OpenWx = OpenWx,
                ScanWx = ScanWx,
                Submit = Submit,
                Phone = Phone,
                Download = Download,
                Register = Register,
                Login = Login,
                Dialogue = Dialogue,
                Cart = Cart,
                Order = Order,
                Payment = Payment,
                Signup = Signup,
                Activity = Activity,
                TConv1 =TConv1,
                TConv2=TConv2,
                TConv3=TConv3

            };
        }

        /// <summary>
        /// Sums counter by counter with the same nineteen counters that Copy carries, for example
        /// Phone 4 plus 1 gives 5 and TConv1 0 plus 2 gives 2; AccountId, PlanId, GroupId,
        /// KeywordId, IdeaId, Searchword, Device and ReportDate stay as they are in this row.
        /// </summary>
        public void Add(MKeywordDayLandingPageReport report)
        {
            // A null row is ignored, so no counter changes.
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


        public MKeywordDayLandingPageReport() { }

    }

}
