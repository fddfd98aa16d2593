/*
 * Extends the queryword report model with a selection flag and string forms of its date, click,
 * impression and click-through figures for display. CustomDisplay fills the four display strings
 * from the inherited values, so it must run after those values are set and again whenever they
 * change, because nothing refreshes the strings on its own. Each display setter here raises
 * PropertyChanged on every assignment, whether or not the value changed.
 */
using Pro.Common;

using System.Runtime.CompilerServices;
using dSYlwkhhkC2kGKGtyZ;

namespace Pro.Model.ShenmaReport
{
    public class VReportQueryword : MReportQueryword
    {
        // Private fields.
        private bool _VProSelected;
        private string _VReportDate;
        private string _VRClick;
        private string _VRImpression;
        private string _VRCtr;

        // Properties.
        public bool ProSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _VProSelected; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _VProSelected = value; NotifyPropertyChanged(W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(22830)); }
        }
        public string VReportDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _VReportDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _VReportDate = value; NotifyPropertyChanged(W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(22856)); }
        }

        //设置显示的VReportDate；
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVReportDate()
        {
            // Copies CustomReportDate as is; if it was never set, VReportDate becomes null.
            VReportDate = CustomReportDate;
        }

        public string VRClick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _VRClick; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _VRClick = value; NotifyPropertyChanged(W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(22882)); }
        }
        public string VRCtr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _VRCtr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _VRCtr = value; NotifyPropertyChanged(W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(22900)); }
        }
        public string VRImpression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _VRImpression; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _VRImpression = value; NotifyPropertyChanged(W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(22914)); }
        }
        
        //设置显示的VRClick；
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVRClick()
        {
            VRClick = RClick.ToString();
        }

        //设置显示的VRCtr；
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVRCtr()
        {
            // When either count is zero, a fixed text is used instead of dividing, which also
            // keeps the divisor from ever being zero.
            if (RClick == 0 || RImpression == 0)
            {
                VRCtr = W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(22942);
                return;
            }
            // Percent rate: RClick 3 and RImpression 200 give 3/200*100 = 1.5. The casts keep the
            // division from truncating to 0, as long division would.
            double dbl = ((double)RClick / (double)RImpression) * 100;
            // Rates below 0.01 percent, such as 1 click in 20000 impressions (0.005), get a
            // separate fixed text.
            if (dbl < 0.01)
            {
                VRCtr = W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(22956);
                return;
            }
            // Formatting and then parsing back fixes whatever rounding the format applies before
            // the cap is checked.
            string str = dbl.ToString(W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(22974));
            dbl = MyConvert.ToDouble(str);
            // Clicks above impressions would exceed 100 percent, as 250 in 200 gives 125, so the
            // value is capped at 100.
            if (dbl > 100)
                dbl = 100;
            VRCtr = dbl.ToString() + W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(22982);
        }
        //设置显示的VRImpression；
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVRImpression()
        {
            VRImpression = RImpression.ToString();
        }
         
        /// <summary>
        /// A null argument does nothing. Otherwise the base values are copied first, then the
        /// display strings are copied as they stand rather than recomputed; ProSelected is not
        /// copied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Copy(VReportQueryword vmodel)
        {
            if (vmodel != null)
            {
                base.Copy(vmodel);
                this.CopyReportQueryword(vmodel);
            }
        }

        //自定义列显示
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CustomDisplay()
        {
            SetVReportDate();
            SetVRClick();
            SetVRImpression();
            SetVRCtr();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyReportQueryword(VReportQueryword o)
        {
            VReportDate = o.VReportDate;
            VRClick = o.VRClick;
            VRImpression = o.VRImpression;
            VRCtr = o.VRCtr;
        }
    }
}
