/*
 * Runs a popup that sets one new budget on a list of plans. The constructor stores the account key
 * and plan ids and wires the buttons. Only when exactly one plan is given does it fetch that plan
 * through the CPC plan API, either to prefill the budget box or to tick no-limit. The no-limit
 * click handler keeps the checkbox and the IsNoPlanBudget field in step. The confirm handler
 * validates the typed amount and passes it with the ids to KeywordPriceUpdater.RunBudgetUpdate,
 * and the window closes only if that call reports success.
 */
using BidKeywordPricing;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.MyEnum;
using Pro.BidSogou.AccountManager;
using Pro.BidSogou.AccountManager.AccountToken;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common;
using Pro.Bidding.SQLite;
using Pro.Common;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    /// <summary>
    /// PlanBudgetEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PlanBudgetEdit : PopupWindow
    {
        private DBKey m_DBKey = null;
        private KeywordPriceUpdater m_Service = null;

        private List<long> m_PlanIdsDic = new List<long>();
        /// <summary>
        /// Mirrors the no-limit checkbox. The click handler reads this field, not the checkbox, to
        /// decide which way to switch, so every path that ticks the box must also set this field.
        /// </summary>
        private bool IsNoPlanBudget = false;

        /// <summary>
        /// 构建一个批量修改计划预算的窗口
        /// </summary>
        public PlanBudgetEdit(DBKey dbkey, List<long> planIdsDic)
        {
            InitializeComponent();
            m_DBKey = dbkey;
            m_PlanIdsDic = planIdsDic;
            m_Service = new KeywordPriceUpdater(m_DBKey, null);

            // With a null or empty id list the constructor stops here, before any handler is
            // attached, so neither the buttons nor the checkbox respond.
            if (m_PlanIdsDic == null || m_PlanIdsDic.Count <= 0) return;
            Label_Plan_Num.Content = planIdsDic.Count;
            // Attached before the budget lookup, so the buttons also work when it fails (no-limit
            // then stays unchecked, so confirming needs an entered budget).
            Btn_PlanBudget_Cancle.Click += Btn_PlanBudget_Cancle_Click;
            Btn_PlanBudget_Sure.Click += Btn_PlanBudget_Sure_Click;
            //计划预算选择不限定时锁定计划预算输入框
            PlanBudgetNoLimit.Click += PlanBudgetNoLimit_Click;

            //查看计划个数只有一个时查看计划是否有预算限制
            if (m_PlanIdsDic.Count == 1)
            {
                // The auth header is built from the account key parsed as a long, with the Group
                // token type; the lookup is a synchronous call made while the window is still
                // being constructed.
                var apiHeader = AppGlobal.GetAuthHeader(m_DBKey.Key.ToLong(), ETokenType.Group);
                var planService = new CpcPlanService(apiHeader);
                var getPlanByIdReqBody = new cpcPlanGetCpcPlanByCpcPlanIdReq
                {
                    cpcPlanIds = m_PlanIdsDic,
                };

                var result = planService.getCpcPlanByCpcPlanId(getPlanByIdReqBody);
                // A failed status, a missing body or an empty plan list all end setup here after
                // logging the API's description.
                if (result.status != ResultStatus.Success || result.body == null || result.body.cpcPlanTypes.Count <= 0)
                {
                    BidSogouLog.BidSogou.Print.Error($"获取计划总预算失败,msg={result.desc}");
                    return;
                }
                else
                {
                    //获取到计划预算为0时界面调整为不限定预算,否则将计划预算更新到界面
                    if (result.body.cpcPlanTypes[0].budget == null || result.body.cpcPlanTypes[0].budget == 0)
                    {
                        TBox_NewPlanBudget.IsEnabled = false;
                        PlanBudgetNoLimit.IsChecked = true;
                        IsNoPlanBudget = true;
                        Label_Warning.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        TBox_NewPlanBudget.Text = result.body.cpcPlanTypes[0].budget.ToString();
                        Label_Warning.Content = "批量修改计划预算时只能添加";
                        Label_Warning.Visibility = Visibility.Visible;
                    }
                }
            }
            else
            {
                Label_Warning.Content = "批量修改计划预算时只能添加";
                Label_Warning.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 不限定预算时控制预算输入框状态
        /// </summary>
        private void PlanBudgetNoLimit_Click(object sender, RoutedEventArgs e)
        {
            // The handler sets IsChecked itself from IsNoPlanBudget, overriding whatever toggle
            // the click produced, so the box always ends up opposite to the field's previous
            // value.
            if (IsNoPlanBudget)
            {
                PlanBudgetNoLimit.IsChecked = false;
                TBox_NewPlanBudget.IsEnabled = true;
                IsNoPlanBudget = false;
                Label_Warning.Visibility = Visibility.Visible;
            }
            else
            {
                PlanBudgetNoLimit.IsChecked = true;
                TBox_NewPlanBudget.IsEnabled = false;
                IsNoPlanBudget = true;
                Label_Warning.Content = "批量修改计划预算时只能添加";
                Label_Warning.Visibility = Visibility.Collapsed;
            }


        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        private void Btn_PlanBudget_Sure_Click(object sender, RoutedEventArgs e)
        {
            if (!BidGetAccountInf.ValidAccount(m_DBKey.Key.ToLong())) return;
            // Stays 0 when no-limit is ticked, and that 0 is the budget passed to RunBudgetUpdate;
            // the constructor likewise reads a 0 budget as no limit.
            double newBudget = 0;

            //当不限定预算没被选中时,判断新增预算大于50的情况
            if (PlanBudgetNoLimit.IsChecked == false)
            {
                // The ! applies to the TryParse result before the == true comparison, so this
                // branch runs exactly when parsing fails.
                if (!double.TryParse(TBox_NewPlanBudget.Text.Trim(), out newBudget) == true)
                {
                    Label_Warning.Content = "请填写正确的预算";
                    return;
                }

                // Both bounds are inclusive: 50 and 10000000 pass, while 49.99 fails.
                if (newBudget < 50 || newBudget > 10000000)
                {
                    Label_Warning.Content = "请输入50至1000万范围的预算";
                    return;
                }
                // Rejects amounts with a fractional part: 120.5 gives 12050 % 100 = 50 and is
                // refused, while 120 gives 0 and passes.
                if ((newBudget * 100) % 100 != 0)
                {
                    Label_Warning.Content = "批量修改计划预算时只能添加";
                    return;
                }
            }


            var name = "新增计划预算";

            // The first argument is fixed at 0. When the update reports failure the window stays
            // open, so the user can retry.
            if (m_Service.RunBudgetUpdate(0, m_PlanIdsDic, newBudget, name))
            {
                Close();
            }

        }

        private void Btn_PlanBudget_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
