/*
 * Keyword daily landing-page conversion row with helpers to duplicate and aggregate rows. Copy
 * rebuilds a new instance from every property, keys and counters alike. Add adds another row's
 * nineteen conversion counters into this one and leaves this instance's account, plan, group,
 * keyword, idea, search word, device and date as they were. A copy of one row can thus serve as
 * the accumulator for later rows with the same key.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidReport
{
    public class MKeywordDayLandingPageReport : MKeywordDayLandingPageReportBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Copies twenty-seven properties: the five identifiers, Searchword, Device, ReportDate and
        /// all nineteen counters. The result therefore matches the source both as a key and as a
        /// total.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordDayLandingPageReport Copy()
        {
            MKeywordDayLandingPageReport ret = new MKeywordDayLandingPageReport();

            ret.AccountId = this.AccountId;
            ret.PlanId = this.PlanId;
            ret.GroupId = this.GroupId;
            ret.KeywordId = this.KeywordId;
            ret.IdeaId = this.IdeaId;
            ret.Searchword = this.Searchword;
            ret.Device = this.Device;
            ret.ReportDate = this.ReportDate;
            ret.ClickWx = this.ClickWx;
            ret.ClickBtnWx = this.ClickBtnWx;
            ret.CopyWx = this.CopyWx;
            ret.OpenWx = this.OpenWx;
            ret.ScanWx = this.ScanWx;
            ret.Submit = this.Submit;
            ret.Phone = this.Phone;
            ret.Download = this.Download;
            ret.Register = this.Register;
            ret.Login = this.Login;
            ret.Dialogue = this.Dialogue;
            ret.Cart = this.Cart;
            ret.Order = this.Order;
            ret.Payment = this.Payment;
            ret.Signup = this.Signup;
            ret.Activity = this.Activity;
            ret.TConv1 = this.TConv1;
            ret.TConv2 = this.TConv2;
            ret.TConv3 = this.TConv3;

            return ret;
        }

        /// <summary>
        /// Adds each counter field by field, and TConv1 to TConv3 are summed like the named
        /// counters. Example: ClickWx 4 on this row and 6 on report gives 10, while Device and
        /// ReportDate stay unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(MKeywordDayLandingPageReport report)
        {
            // A null report is skipped, leaving every total as it was instead of throwing.
            if (report == null)
                return;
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

        #region  构造函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordDayLandingPageReport()
            : base()
        {
        }
        #endregion

    }
}
