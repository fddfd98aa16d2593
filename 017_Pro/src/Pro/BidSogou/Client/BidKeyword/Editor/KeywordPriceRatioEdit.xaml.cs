/*
 * Popup window for editing a plan's price ratio. The constructor fills a PlanPriceInfo with the
 * account, plan and group ids and the ratio mode, and shows the group and plan names. It pre-fills
 * the plan ratio only when the plan is found in local data. Typing in either ratio box or toggling
 * the group option clears the warning label. Save validates the typed ratio, marks the strategy as
 * changed, checks the account and hands the info to CpcPlanUpdater, closing the window only when
 * that update reports success.
 */
using System.Collections.Generic;
using System.Windows;

using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Enum;
using Pro.Bidding.SQLite;
using Pro.Common;using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.AccountManager.AccountToken;
using CpcPlanUpdate;
using PlanPriceModel;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    /// <summary>
    /// KeywordPriceRatioEdit.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordPriceRatioEdit : PopupWindow
    {
        private DBKey _aDBKey = null;
        private Pro.BidSogou.Enum.SogouEnum.PriceRatioType _oldPriceRatioType;

        /// <summary>
        /// Built in the constructor and completed with the ratio in Button_Save_Click before being
        /// passed to _editerPriceRatio.
        /// </summary>
        private PlanPriceInfo _cmdPriceRatio;
        private CpcPlanUpdater _editerPriceRatio = new CpcPlanUpdater();
        public KeywordPriceRatioEdit(DBKey _aDBKey, long accountId, long planid, long groupid, double priceRatio, SogouEnum.PriceRatioType ratioType, string groupName, string planName)
        {
            InitializeComponent();
            this._aDBKey = _aDBKey;

            _cmdPriceRatio = new PlanPriceInfo();
            _cmdPriceRatio.AccountId = accountId;
            _cmdPriceRatio.PlanId = planid;
            _cmdPriceRatio.GroupId = groupid;
            _cmdPriceRatio.PriceRatioType = ratioType;              //溢价模式

            this.Label_GroupName.Content = groupName;
            this.Label_PlanName.Content = planName;

            // The lookup only decides whether to select the plan option and show the passed ratio;
            // for example, 1.5 is displayed as "1.50". If no plan matches, the passed ratio is not
            // shown at all.
            var lstPlans = BPlan.GetListByPlanIds(_aDBKey, new List<string> { planid.ToString() }, EPlan.PriceRatio);
            if (lstPlans != null && lstPlans.Count > 0)
            {
                this.rdbPlan.IsChecked = true;
                this.txtPlanRatio.Text = priceRatio.ToString("###.#0");
            }

            this.rdbGroup.Checked += _ratioChecked;
            this.rdbGroup.Unchecked += _ratioChecked;

            this.txtGroupRatio.TextChanged += _ratio_TextChanged;
            this.txtPlanRatio.TextChanged += _ratio_TextChanged;

            _oldPriceRatioType = ratioType;

            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;

        }
        private void _ratio_TextChanged(object sender, RoutedEventArgs e)
        {
            this.Label_Warning.Content = "";
        }
        private void _ratioChecked(object sender, RoutedEventArgs e)
        {
            this.Label_Warning.Content = "";
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        /// <summary>
        /// Checks only the plan ratio box. It must be non-blank, numeric and between 0.1 and 10
        /// inclusive, so 0.1 and 10 pass while 0.09 or 10.5 fail. On failure it shows the reason,
        /// focuses the box and returns false.
        /// </summary>
        private bool Button_Save_IsInput(out double Ratio)
        {
            bool flag = true;
            Ratio = 0.0;

            if (string.IsNullOrEmpty(this.txtPlanRatio.Text.Trim()))
            {
                this.Label_Warning.Content = ("计划溢价不能为空");
                this.txtPlanRatio.Focus();
                return false;
            }
            else if (!double.TryParse(this.txtPlanRatio.Text.Trim(), out Ratio))
            {
                this.Label_Warning.Content = ("计划溢价不能为非数字型");
                this.txtPlanRatio.Focus();
                return false;
            }
            else if (Ratio < 0.1)
            {
                this.Label_Warning.Content = ("计划溢价不能小于0.1");
                this.txtPlanRatio.Focus();
                return false;
            }
            else if (Ratio > 10)
            {
                this.Label_Warning.Content = ("计划溢价不能大于10");
                this.txtPlanRatio.Focus();
                return false;
            }
            return flag;
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            double Ratio;
            if (!Button_Save_IsInput(out Ratio)) return;
            // This is set before the account check, so it stays set on the info even when that
            // check returns early.
            _cmdPriceRatio.bStrategyChanged = true;
            _cmdPriceRatio.PriceRatio = Ratio;

            //账户失效，则返回
            if (!BidGetAccountInf.ValidAccount(this._aDBKey.Key.ToLong())) return;

            // Reached only for a valid account; when the updater returns false, the window stays
            // open with the entered ratio.
            if (_editerPriceRatio.Show(_aDBKey, _cmdPriceRatio, null))
                this.Close();

        }

    }
}
