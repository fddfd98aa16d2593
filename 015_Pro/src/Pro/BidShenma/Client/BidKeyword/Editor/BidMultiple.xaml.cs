/*
 * Asks for a budget discount percentage that sets the maximum of a plan or keyword budget progress
 * bar. The constructor flag picks the title, the formula text and the upper limit. The Sure button
 * runs Check, which parses and range-checks the text. Only a value that passes closes the dialog
 * with DialogResult true and leaves that value in Multiple.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Security.AccessControl;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Client.Download;
using Pro.BidShenma.Model;
using Pro.BidShenma.Model.BidData;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// BidMultiple.xaml 的交互逻辑
    /// </summary>
    public partial class BidMultiple : PopupWindow
    {
        private decimal _multiple = 0;
        public decimal Multiple//返回值
        {
            get { return _multiple; }
            set { _multiple = value; }
        }
        /// <summary>
        /// 最小折扣，输入框输入的值不能小于该值，默认为（0.01%）
        /// </summary>
        private decimal minMultiple;
        /// <summary>
        /// 最大扣，输入框输入的值不能大于该值，默认为100（100%）
        /// </summary>
        private decimal MaxMultiple;

        public BidMultiple(bool ismax)
        {
            InitializeComponent();
            minMultiple = 0.01m;
            MaxMultiple = 100;
            InitControl(ismax);
        }
        private void InitControl(bool isMax)
        {
            this.Btn_PlanBudget_Sure.Click += new RoutedEventHandler(Btn_PlanBudget_Sure_Click);
            this.Btn_PlanBudget_Cancle.Click += new RoutedEventHandler(Btn_PlanBudget_Cancle_Click);

            this.Title = isMax ? "设置方案预算进度条最大值" : "设置关键词预算进度条最大值";
            Label_Formula.Content = isMax ? "方案预算=所有关键词基准预算（元）*折扣（%）" : "关键词预算=基准预算（元）*折扣（%）";
            // Replaces the constructor's value of 100: plan mode allows up to 100%, and keyword
            // mode allows only up to 1%.
            MaxMultiple = isMax ? 100 : 1;
        }

        private void Btn_PlanBudget_Sure_Click(object sender, RoutedEventArgs e)
        {
            // _multiple is the out target, so Multiple is overwritten on every click, even when
            // Check fails; callers should read it only when DialogResult is true.
            if (Check(out _multiple))
            {
                this.DialogResult = true;
                this.Close();
            }
        }
        /// <summary>
        /// Leaves DialogResult unset, so ShowDialog does not report a confirmation.
        /// </summary>
        private void Btn_PlanBudget_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns true only for a number between minMultiple and MaxMultiple inclusive. For
        /// example, in keyword mode "0.01" and "1" pass, while "0.005" or "1.5" show the range
        /// message and keep the dialog open.
        /// </summary>
        private bool Check(out decimal multiple)
        {
            multiple = 0;
            // Spaces at either end are trimmed before parsing, and empty or non-numeric text shows
            // the parse error.
            if (!decimal.TryParse(this.TextBox_Multiple.Text.Trim(), out multiple))
            {
                this.Label_Err.Content = "请输入正确的数字";
                this.Label_Err.Visibility = Visibility.Visible;
                return false;
            }
            else if (multiple < minMultiple)
            {
                multiple = 0.1m;
                this.Label_Err.Content = string.Format("预算折扣最小值不能小于{0}%,最大值不能大于{1}%", minMultiple, MaxMultiple);
                this.Label_Err.Visibility = Visibility.Visible;
                return false;
            }
            else if (multiple > MaxMultiple)
            {
                multiple = 100;
                this.Label_Err.Content = string.Format("预算折扣最小值不能小于{0}%,最大值不能大于{1}%", minMultiple, MaxMultiple);
                this.Label_Err.Visibility = Visibility.Visible;
                return false;
            }


            return true;
        }
    }
}
