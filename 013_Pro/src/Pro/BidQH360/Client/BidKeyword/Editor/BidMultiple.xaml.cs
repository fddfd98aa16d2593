/*
 * Modal dialog that reads a decimal multiplier from a text box and checks it against a range. The
 * constructor flag sets the title, the label text and the upper bound. The value is exposed
 * through Multiple once OK is pressed and the check passes.
 */
using System;
using System.Windows;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// BidMultiple.xaml 的交互逻辑
    /// </summary>
    public partial class BidMultiple : PopupWindow
    {
        private decimal multiple;
        public decimal Multiple { get { return multiple; } set { multiple = value; } }
        public BidMultiple(bool ismax)
        {
            InitializeComponent();
            InitWindow(ismax);
        }
        private void InitWindow(bool isMax)
        {
            this.Btn_PlanBudget_Sure.Click += new RoutedEventHandler(this.Btn_PlanBudget_Sure_Click);
            this.Btn_PlanBudget_Cancle.Click += new RoutedEventHandler(this.Btn_PlanBudget_Cancle_Click);
            this.Title = ((!isMax) ? ResourceStrings.StringTable.GetString(56054) : ResourceStrings.StringTable.GetString(56076));
            this.Label_Formula.Content = ((!isMax) ? ResourceStrings.StringTable.GetString(56098) : ResourceStrings.StringTable.GetString(56130));
            // With isMax false the accepted range is 0.01 to 1, and with true it is 0.01 to 100.
            maxMultiple = (isMax ? 100 : 1);
        }
        private void Btn_PlanBudget_Sure_Click(object sender, RoutedEventArgs e)
        {
            // The backing field is passed as the out argument, so multiple is overwritten even
            // when the check fails; for example, input 500 leaves it at 100 while the dialog stays
            // open.
            if (TryGetMultiple(out multiple))
            {
                DialogResult = true;
                Close();
            }
        }
        private void Btn_PlanBudget_Cancle_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private bool TryGetMultiple(out decimal value)
        {
            // On a parse failure decimal.TryParse sets value to 0; surrounding spaces are trimmed
            // first.
            if (!decimal.TryParse(TextBox_Multiple.Text.Trim(), out value))
            {
                Label_Err.Content = ResourceStrings.StringTable.GetString(56162);
                Label_Err.Visibility = Visibility.Visible;
                return false;
            }
            if (value < minMultiple)
            {
                // decimal(1,0,0,false,1) is 0.1 (integer 1, scale 1); for example, input 0.001 is
                // below 0.01, so value becomes 0.1 and false is returned.
                value = new decimal(1, 0, 0, false, 1);
                Label_Err.Content = string.Format(ResourceStrings.StringTable.GetString(56184), minMultiple, maxMultiple);
                Label_Err.Visibility = Visibility.Visible;
                return false;
            }
            if (value > maxMultiple)
            {
                // This always uses 100, whatever the flag; for example, input 5 with isMax false
                // becomes 100.
                value = new decimal(100);
                Label_Err.Content = string.Format(ResourceStrings.StringTable.GetString(56184), minMultiple, maxMultiple);
                Label_Err.Visibility = Visibility.Visible;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Scale 2 makes this 0.01. Field initializers run before the constructor body, so both
        /// bounds exist before InitWindow changes maxMultiple.
        /// </summary>
        private decimal minMultiple = new decimal(1, 0, 0, false, 2);
        private decimal maxMultiple = new decimal(100);
    }
}
