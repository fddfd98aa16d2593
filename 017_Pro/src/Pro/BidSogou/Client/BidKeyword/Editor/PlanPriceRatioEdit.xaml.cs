/*
 * Runs a popup that applies one price ratio to a list of plans. The constructor stores the account
 * key and ids and wires both buttons. Confirming validates the typed ratio, stores it on a
 * PlanPriceInfo with ratio use switched on, and checks the account. It then passes the key,
 * settings and ids to CpcPlanUpdater.ModifyPlanOffsetWithRatio and closes only when that returns
 * true.
 */
using CpcPlanUpdate;
using PlanPriceModel;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pro.BidSogou.AccountManager.AccountToken;
using Pro.Common;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    /// <summary>
    /// PlanPriceRatioEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PlanPriceRatioEdit : PopupWindow
    {
        private DBKey m_DBKey = null;
        private List<long> m_PlanIdsDic = new List<long>();
        private PlanPriceInfo m_bidService = new PlanPriceInfo();
        private CpcPlanUpdater m_OptimizationService = new CpcPlanUpdater();




        //对批量修改计划出价浮动的构建
        public PlanPriceRatioEdit(DBKey dbkey, List<long> planIdsDic)
        {
            InitializeComponent();
            m_DBKey = dbkey;
            m_PlanIdsDic = planIdsDic;

            // The handlers below are attached even when the list is null or empty; only the count
            // label is skipped.
            if (m_PlanIdsDic != null && m_PlanIdsDic.Count != 0)
            {
                Label_SelectPlan_Num.Content = planIdsDic.Count;
            }
            Btn_PlanPriceRatio_Sure.Click += Btn_PlanPriceRatio_Sure_Click;
            Btn_PlanPriceRatio_Cancle.Click += Btn_PlanPriceRatio_Cancle_Click;
        }



        /// <summary>
        /// 批量修改计划出价浮动时,输入信息验证
        /// </summary>
        private bool CheckEditWithRatio(out double ratio)
        {
            var result = true;
            ratio = 0;

            if (string.IsNullOrEmpty(txtPlanRatio.Text.Trim()) == true)
            {
                Label_Warning.Content = "请输入浮动比例";
                txtPlanRatio.Focus();
                return false;
            }

            if (double.TryParse(txtPlanRatio.Text.Trim(), out ratio) == false)
            {
                Label_Warning.Content = "浮动比例格式不正确";
                txtPlanRatio.Focus();
                return false;
            }

            if (ratio < 0.1)
            {
                Label_Warning.Content = "浮动比例不能低于0.1";
                txtPlanRatio.Focus();
                return false;
            }

            if (ratio > 10)
            {
                Label_Warning.Content = "浮动比例不能高于10";
                txtPlanRatio.Focus();
                return false;
            }
            return result;
        }


        /// <summary>
        /// 确定批量修改计划出价浮动
        /// </summary>
        private void Btn_PlanPriceRatio_Sure_Click(object sender, RoutedEventArgs e)
        {
            if (CheckEditWithRatio(out var ratio) == false) return;

            // These setters change the window's single PlanPriceInfo, so a repeated confirm
            // overwrites the previous ratio on the same object.
            m_bidService.SetUseRatio(true);
            m_bidService.SetPriceRatio(ratio);

            // The ratio is stored before this account check, so an invalid account still leaves it
            // set on m_bidService.
            if (!BidGetAccountInf.ValidAccount(m_DBKey.Key.ToLong())) return;
            if (m_OptimizationService.ModifyPlanOffsetWithRatio(m_DBKey, m_bidService, m_PlanIdsDic) == true)
            {
                Close();
            }
        }

        //取消修改计划出价浮动
        private void Btn_PlanPriceRatio_Cancle_Click(object sender, RoutedEventArgs e)
        {
            // Cancel sets DialogResult to false; the success path closes without setting it.
            this.DialogResult = false;
            Close();
        }

    }
}
