/*
 * A WPF dialog that edits the mobile price ratio of one Sogou promotion plan. On load it fills the
 * ratio box from the InitialSogouInfo passed in by the caller. Save validates the box, and if the
 * ratio differs from the stored one at two decimals, it sends the new rate to the Sogou plan
 * service and then writes it into the local plan table. Cancel closes with DialogResult false.
 */
using Pro.API.Sogou;
using Pro.API.Sogou.Common;
using Pro.API.Sogou.CpcPlanService;
using Pro.API.Sogou.Services;
using Pro.Bll.Sogou;
using MelriRio;
using Pro.Log;
using Pro.Model;
using static Pro.BidSogou.Enum.SogouEnum;
using Pro.Model.Sogou;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Pro.ProBiddingAd.Sogou.Editor
{
    /// <summary>
    /// MobilePricePercent.xaml 的交互逻辑
    /// </summary>
    public partial class MobilePricePercent : FixedWindow
    {
        private DBKey aDBKey;
        private List<string> KeywordIds = new List<string>();
        /// <summary>
        /// Supplies the account id, plan id and baseline ratio that both the load handler and Save
        /// read.
        /// </summary>
        InitialSogouInfo initialInfo;
        private DBKey aDBKeyBid = new DBKey() { Type = DBType.Keyword };
        bool originalPlanSelected;
        public MobilePricePercent(DBKey dbkey, List<string> keywordids, InitialSogouInfo tempInfo)
        {
            InitializeComponent();
            aDBKey = dbkey;
            KeywordIds = keywordids;
            this.initialInfo = tempInfo;

            this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
            this.Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);
            this.Loaded += new RoutedEventHandler(MobilePricePercent_Loaded);
        }

        void MobilePricePercent_Loaded(object sender, RoutedEventArgs e)
        {
            // A ratio of exactly 0 is treated as unset, so the text box keeps its XAML default.
            if (this.initialInfo.PlanRatio != 0.0)
            {
                this.txtPlanRatio.Text = this.initialInfo.PlanRatio.ToString();
            }
        }

        void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// 检查
        /// </summary>
        /// <returns></returns>
        private bool CheckValidate(out double ratia)
        {
            // When the plan option is not checked, nothing is validated and ratia stays 0 with a
            // true result.
            bool bolret = true;
            ratia = 0.0;
            if (rdbPlan.IsChecked == true)
            {
                if (string.IsNullOrEmpty(txtPlanRatio.Text.Trim()))
                {
                    MessageDialog.Show("请输入移动比例", "提示信息", MessageBoxButton.OK);
                    this.txtPlanRatio.Focus();
                    return false;
                }
                if (!double.TryParse(txtPlanRatio.Text.Trim(), out ratia))
                {
                    MessageDialog.Show("移动比例只能是数字", "提示信息", MessageBoxButton.OK);
                    this.txtPlanRatio.Focus();
                    return false;
                }
                // Input is rounded before the range check, so 5.125 becomes 5.13 and 100.004
                // becomes 100, which passes.
                ratia = Math.Round(ratia, 2, MidpointRounding.AwayFromZero);
                if (ratia < 0.1 || ratia > 100)
                {
                    MessageDialog.Show("移动比例必须0.10~100.00之间", "提示信息", MessageBoxButton.OK);
                    this.txtPlanRatio.Focus();
                    return false;
                }
            }

            return bolret;
        }

        /// <summary>
        /// Validation failures return early with the dialog still open, since CheckValidate has
        /// already shown its message.
        /// </summary>
        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            ///检查输入
            double dRatio = 0.0;
            if (!CheckValidate(out dRatio))
            {
                return;
            }

            long accountId = this.initialInfo.AccoutID;
            long iplanid = this.initialInfo.PlanID;

            try
            {
                // The header is fetched inside the try, so a failure here is logged and reported
                // like an API error.
                SogouAuthHeader authHeader = BiddingSogouInstance.getAuthHeader(accountId);

                // Both sides are compared at two decimals, so a stored 1.5 and an entered 1.50
                // send nothing. An unchanged ratio, or an unchecked plan option, still falls
                // through and closes the dialog with true.
                if (rdbPlan.IsChecked == true && this.GetFormatDouble(this.initialInfo.PlanRatio) != this.GetFormatDouble(dRatio))
                {
                    ServiceCpcPlan service = new ServiceCpcPlan(authHeader);
                    // A single-element request; the Specified flags mark the plan id and rate as
                    // set in the request.
                    CpcPlanType[] types = new CpcPlanType[]
                        { 
                            new CpcPlanType
                            {
                                cpcPlanId=iplanid,
                                cpcPlanIdSpecified= true,
                                mobilePriceRate=dRatio,
                                mobilePriceRateSpecified= true,
                            }
                        };

                    // types is passed by ref, so after the call it holds whatever array the
                    // service call leaves in it.
                    MyResHeader resHeader = service.UpdatePlan(ref types);
                    if (resHeader.IsFail)
                    {
                        // Throwing sends control to the catch, so the local table is left
                        // untouched when the API rejects the change.
                        throw new Exception("修改推广计划API的移动比例失败" + resHeader.failures[0].code + resHeader.failures[0].ToString());
                    }
                    else
                    {
                        if (types != null && types.Length > 0)
                        {
                            // The table is chosen by account id, and the row by the plan id
                            // condition below.
                            DBKey tKey =new DBKey(){Type=DBType.Plan,Key = accountId.ToString()};
                            // The Is* flags select which columns the update writes: the rate, its
                            // backup copy and a Normal state tag.
                            MPlan tMPlan = new MPlan()
                            {
                                PriceRate = dRatio,
                                PriceRatioBackup =dRatio ,
                                PriceRatioTag = ColumnState.Normal,
                                IsPriceRate = true,
                                IsPriceRatioBackup = true,
                                IsPriceRatioTag = true,
                            };
                            List<SqlWhere> lSqlWhere = new List<SqlWhere>()
                                {
                                    new SqlWhere()
                                    {
                                        ColumnName = EPlan.PlanId.ToString(),
                                        Search = SearchSign.Equal,
                                        Value = iplanid,
                                    }
                                };
                            BPlan.Update(tKey, tMPlan, lSqlWhere);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.SogouAPI.Print.Error("修改移动比例出现异常" + ex.ToString());
                MessageDialog.Show("修改移动比例失败", "提示信息", MessageBoxButton.OK);
                return;
            }
            // Exceptions are logged and shown and the dialog stays open; only a successful save
            // closes it with DialogResult true.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Round-trips through a two-decimal string, e.g. 2.499 becomes "2.50" and then 2.5. The
        /// same culture is used to format and to parse.
        /// </summary>
        private double GetFormatDouble(double value)
        {
            return Convert.ToDouble(value.ToString("f2"));
        }
    }

    /// <summary>
    /// Carries the caller's current account, plan and mobile ratio into the dialog.
    /// </summary>
    public class InitialSogouInfo
    {
        public long AccoutID
        {
            get;
            set;
        }
        public long PlanID
        {
            get;
            set;
        }
        public double PlanRatio
        {
            get;
            set;
        }
    }
}
