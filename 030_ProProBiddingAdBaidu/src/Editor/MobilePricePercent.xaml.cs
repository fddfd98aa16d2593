/*
 * Edits the bid price ratio of one campaign or one ad group, using the IDs and starting ratios
 * passed in an InitialInfo. On load the group option is chosen when a group ratio exists,
 * otherwise the plan option. Save validates the ratio, then reads the campaign's BidPreferBackup
 * from the local PromoteAds store to choose between the PC and the mobile ratio fields. It pushes
 * the change through the Baidu V4 campaign or adgroup service and mirrors it into the local plan
 * or group rows. An exception inside the save block is logged and reported and closes the dialog
 * with DialogResult false; a completed save closes with true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Pro.Model.Enum;

using System.Windows.Media.Animation;
using Pro.API.Baidu.Model;
using Pro.API.Baidu.V4API;
using Pro.Model;
using Pro.Bll.Baidu;
using Pro.Model.Baidu;
using Pro.Log;
using Pro.Common;
using Pro.API.Baidu;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using Pro.ProBiddingAd.Baidu.Common;
using MelriRio;
using MelriRio.Component;

namespace Pro.ProBiddingAd.Baidu.Editor
{
    public partial class MobilePricePercent : Pro.ProjectInterfaces.FixedWindow
    {
        private List<string> KeywordIds = new List<string>();
        private DBKey aDBKey;
        private DBKey aDBKeyBid = new DBKey() { Type = Pro.Model.DBType.BiddingBaidu };
        /// <summary>
        /// Source of every ID and starting ratio the dialog uses; read on load and again on save.
        /// </summary>
        private InitialInfo initialInfo;
        /// <summary>
        /// True when the dialog opened in plan mode (GroupRatio was zero); Save uses it to decide
        /// whether a group-level ratio must first be reset through the API.
        /// </summary>
        private bool originalPlanSelected;
        public MobilePricePercent(DBKey dbkey, List<string> keywordids, InitialInfo tempInfo)
        {
            InitializeComponent();
            this.aDBKey = dbkey;
            this.KeywordIds = keywordids;
            this.initialInfo = tempInfo;
            this.Button_Save.Click+=new RoutedEventHandler(Button_Save_Click);
            this.Button_Cancle.Click+=new RoutedEventHandler(Button_Cancle_Click);
            this.Loaded+=new RoutedEventHandler(MobilePricePercent_Loaded);
        }

        void MobilePricePercent_Loaded(object sender, RoutedEventArgs e)
        {
            // A GroupRatio of zero is read as "no group-level ratio", so plan mode is preselected;
            // any other value selects group mode.
            if (this.initialInfo.GroupRatio == 0)
            {
                this.rdbPlan.IsChecked = true;
                this.originalPlanSelected = true;
            }
            else
            {
                this.rdbGroup.IsChecked = true;
                this.originalPlanSelected = false;
            }
            // The group box always shows the starting group ratio, even 0, while the plan box
            // stays empty when the plan ratio is zero.
            this.txtGroupRatio.Text = this.initialInfo.GroupRatio.ToString();
            if (this.initialInfo.PlanRatio != 0)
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
        /// 验证数据
        /// </summary>
        private bool CheckValidate(out double ratia, out bool isplan)
        {
            // Validates the box of the checked option and returns the rounded ratio and whether it
            // targets the plan. The text must parse as a double, is rounded to two decimals with
            // midpoint away from zero, and must then lie in [0.1, 10.0]: "3.456" becomes 3.46 and
            // passes, "0.094" becomes 0.09 and fails, "10.004" becomes 10.0 and passes. On failure
            // it shows a message, focuses that box and returns false.
            bool valid = true;
            isplan = false;

            ratia = 0.0;
            //判断设置对象
            if (this.rdbGroup.IsChecked.Value)
            {
                if (string.IsNullOrEmpty(this.txtGroupRatio.Text.Trim()))
                {
                    MessageDialog.Show("请输入出价比例", "提示信息", MessageBoxButton.OK);
                    this.txtGroupRatio.Focus();
                    return false;
                }
                if (!double.TryParse(this.txtGroupRatio.Text.Trim(), out ratia))
                {
                    MessageDialog.Show("出价比例只能是数字", "提示信息", MessageBoxButton.OK);
                    this.txtGroupRatio.Focus();
                    return false;
                }
                ratia=Math.Round(ratia,2,MidpointRounding.AwayFromZero);
                if (ratia < 0.1 || ratia > 10.0)
                {
                    MessageDialog.Show("出价比例必须0.10~10.00之间", "提示信息", MessageBoxButton.OK);
                    this.txtGroupRatio.Focus();
                    return false;
                }
                isplan = false;
            }
            if (this.rdbPlan.IsChecked.Value)
            {
                if (string.IsNullOrEmpty(this.txtPlanRatio.Text.Trim()))
                {
                    MessageDialog.Show("请输入出价比例", "提示信息", MessageBoxButton.OK);
                    this.txtPlanRatio.Focus();
                    return false;
                }
                if (!double.TryParse(this.txtPlanRatio.Text.Trim(), out ratia))
                {
                    MessageDialog.Show("出价比例只能是数字", "提示信息", MessageBoxButton.OK);
                    this.txtPlanRatio.Focus();
                    return false;
                }
                ratia = Math.Round(ratia, 2, MidpointRounding.AwayFromZero);
                if (ratia < 0.1 || ratia > 10.0)
                {
                    MessageDialog.Show("出价比例必须0.10~10.00之间", "提示信息", MessageBoxButton.OK);
                    this.txtPlanRatio.Focus();
                    return false;
                }
                isplan = true;
            }

            return valid;
        }
        
        /// <summary>
        /// 应用
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            double ratia;
            bool isplan;
            if (!CheckValidate(out ratia, out isplan))
            {
                return;
            }
            // The account ID also keys the local PromoteAds store and the auth header below.
            var actId = this.initialInfo.AccoutID;
            var campaignId = this.initialInfo.PlanID;
            var groupId = this.initialInfo.GroupID;
            DBKey dbk = new DBKey() { Type = DBType.PromoteAds, Key = actId.ToString() };
            // When the campaign row is missing the PC fields are used; otherwise only a
            // BidPreferBackup of 2 selects them. Every API and database write below branches on
            // ispc to choose the pcPriceRatio/PCPriceRatio or the priceRatio/PriceRatio fields.
            var plans = Pro.Bll.Baidu.BPlan.GetPlanRatioById(dbk, new string[] { campaignId.ToString() });
            bool ispc = false;
            if (plans == null || plans.Count<=0)
            {
                ispc = true;
            }
            else
            {
                ispc = plans[0].BidPreferBackup == 2;
            }
            try
            {
                // One auth header for this account serves both API services below.
                BaiduAuthHeader auth = BiddingBaiduInstance.getAuthHeader(actId);
                if (isplan)
                {//修改推广计划出价
                    bool setRatioSucceed = true;
                    // Moving from group mode to plan mode: the group's ratio is first set to -1
                    // through the adgroup service, in the PC or mobile field per ispc, before the
                    // campaign ratio is written.
                    if (!this.originalPlanSelected)
                    {//第一步：如果原始为设置推广组出价 这里需调用更新推广组修改为-1
                        List<MAdgroupInfo> adgroups = new List<MAdgroupInfo>();
                        V4_AdgroupService vapiadg = new V4_AdgroupService(auth);
                        MAdgroupInfo adg = new MAdgroupInfo();
                        adg.adgroupId = groupId;

                        if (ispc)
                        {
                            adg.pcPriceRatio = -1;
                        }
                        else
                        {
                            adg.priceRatio = -1;
                        }
                        adgroups.Add(adg);
                        List<MAdgroupInfo> resAdgroups = null;
                        Result resultAdgroups = vapiadg.updateAdgroup(adgroups, ref resAdgroups);

                        // A non-succeeded status, a null list or an empty list all count as
                        // failure and throw, so nothing later in the save runs.
                        if (resultAdgroups.Status != Pro.API.Baidu.MyEnum.ResultStatus.Succeed || resAdgroups == null || resAdgroups.Count <= 0)
                        {
                            setRatioSucceed = false;
                            throw new Exception("修改推广组API的出价比例失败" + resultAdgroups.Res.failures[0].code + resultAdgroups.Res.failures[0].ToString());
                        }
                    }
                    // Failures above throw instead of returning, so this block runs only after
                    // step one succeeded or was skipped.
                    if (setRatioSucceed)
                    {//第二步 修改推广计划出价
                        bool updatePlanRatioByApi_succeed = true;
                        // The campaign is sent to the API only when the ratio differs at two
                        // decimals; a starting 1.5 and a new 1.50 compare equal and the call is
                        // skipped.
                        if (GetFormatDouble(this.initialInfo.PlanRatio) != GetFormatDouble(ratia))
                        {
                            V4_CampaignService vapiplan = new V4_CampaignService(auth);
                            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
                            MCampaignInfo cam = new MCampaignInfo();
                            cam.campaignId = campaignId;

                            // For PC the campaign's bidPrefer is also set to 2 along with
                            // pcPriceRatio; for mobile only priceRatio is sent.
                            if (ispc)
                            {
                                cam.bidPrefer = 2;
                                cam.pcPriceRatio = ratia;
                            }
                            else
                            {
                                cam.priceRatio = ratia;
                            }
                            campaigns.Add(cam);
                            List<MCampaignInfo> resCampaigns = null;
                            Result resultCampaigns = vapiplan.updateCampaign(campaigns, ref resCampaigns);

                            if (resultCampaigns.Status != Pro.API.Baidu.MyEnum.ResultStatus.Succeed || resCampaigns == null || resCampaigns.Count <= 0)
                            {
                                updatePlanRatioByApi_succeed = false;
                                throw new Exception("修改推广计划API的出价比例失败" + resultCampaigns.Res.failures[0].code.ToString() + resultCampaigns.Res.failures[0].ToString());
                            }
                        }
                        if (updatePlanRatioByApi_succeed)
                        {//第三步 更新数据库
                            // Stays 0 when no group reset is needed, which passes the -1 check
                            // below; only a BGroup.Update result of -1 stops the plan write.
                            int groupUpdNum = 0;
                            // The local group row is cleared when the dialog opened with a group
                            // ratio, matching the -1 sent in step one: value and backup become 0.0
                            // and the tag NoSet, each paired with its Is flag set to true.
                            if (this.initialInfo.GroupRatio != 0)
                            {//原始出价为设置推广组出价 需清零
                                if (ispc)
                                {
                                    DBKey dbk2 = new DBKey { Type = DBType.PromoteAds, Key = actId.ToString() };
                                    MGroup group = new MGroup
                                    {
                                        PCPriceRatio = 0.0,
                                        PCPriceRatioBackup = 0.0,
                                        PCPriceRatioTag = Pro.Model.Enum.BaiduEnum.ColumnState.NoSet,

                                        IsPCPriceRatio = true,
                                        IsPCPriceRatioBackup = true,
                                        IsPCPriceRatioTag = true
                                    };
                                    // The update is filtered on GroupId equal to the dialog's
                                    // group ID, in the account's PromoteAds store.
                                    groupUpdNum = Pro.Bll.Baidu.BGroup.Update(dbk2, group, new List<Pro.Model.SqlWhere> { new Pro.Model.SqlWhere { ColumnName = Pro.Model.Baidu.EGroup.GroupId.ToString(), Search = Pro.Model.SearchSign.Equal, Value = groupId } });
                                }
                                else
                                {
                                    DBKey dbk2 = new DBKey { Type = DBType.PromoteAds, Key = actId.ToString() };
                                    MGroup group = new MGroup
                                    {
                                        PriceRatio = 0.0,
                                        PriceRatioBackup = 0.0,
                                        PriceRatioTag = Pro.Model.Enum.BaiduEnum.ColumnState.NoSet,

                                        IsPriceRatio = true,
                                        IsPriceRatioBackup = true,
                                        IsPriceRatioTag = true
                                    };
                                    groupUpdNum = Pro.Bll.Baidu.BGroup.Update(dbk2, group, new List<Pro.Model.SqlWhere> { new Pro.Model.SqlWhere { ColumnName = Pro.Model.Baidu.EGroup.GroupId.ToString(), Search = Pro.Model.SearchSign.Equal, Value = groupId } });
                                }
                            }
                            if (groupUpdNum != -1)
                            {
                                // Same two-decimal comparison as step two, so the local plan row
                                // is written only when the campaign API call was made.
                                if (GetFormatDouble(this.initialInfo.PlanRatio) != GetFormatDouble(ratia))
                                {
                                    if (ispc)
                                    {
                                        DBKey dbk2 = new DBKey { Type = DBType.PromoteAds, Key = actId.ToString() };
                                        // Value and backup both take the new ratio and the tag is
                                        // reset to NoSet, in the PC columns here and the mobile
                                        // columns in the else branch.
                                        MPlan plan = new MPlan
                                        {
                                            PCPriceRatio = ratia,
                                            PCPriceRatioBackup = ratia,
                                            PCPriceRatioTag = Pro.Model.Enum.BaiduEnum.ColumnState.NoSet,

                                            IsPCPriceRatio = true,
                                            IsPCPriceRatioBackup = true,
                                            IsPCPriceRatioTag = true
                                        };
                                        Pro.Bll.Baidu.BPlan.Update(dbk2, plan, new List<Pro.Model.SqlWhere> { new Pro.Model.SqlWhere { ColumnName = Pro.Model.Baidu.EPlan.CampaignId.ToString(), Search = Pro.Model.SearchSign.Equal, Value = campaignId } });
                                    }
                                    else
                                    {
                                        DBKey dbk2 = new DBKey { Type = DBType.PromoteAds, Key = actId.ToString() };
                                        MPlan plan = new MPlan
                                        {
                                            PriceRatio = ratia,
                                            PriceRatioBackup = ratia,
                                            PriceRatioTag = Pro.Model.Enum.BaiduEnum.ColumnState.NoSet,

                                            IsPriceRatio = true,
                                            IsPriceRatioBackup = true,
                                            IsPriceRatioTag = true
                                        };
                                        Pro.Bll.Baidu.BPlan.Update(dbk2, plan, new List<Pro.Model.SqlWhere> { new Pro.Model.SqlWhere { ColumnName = Pro.Model.Baidu.EPlan.CampaignId.ToString(), Search = Pro.Model.SearchSign.Equal, Value = campaignId } });
                                    }
                                }
                            }
                            else
                            {
                                // Reached when BGroup.Update returned -1 while clearing the group
                                // row; the API changes from steps one and two have already been
                                // sent by then.
                                throw new Exception("更新物料组的出价比例失败");
                            }
                        }
                    }
                }
                else
                {
                    //修改推广组出价
                    bool updateGroupRatioByApi_succeed = true;
                    // Group mode: the adgroup service is called with the new ratio only when it
                    // differs from the starting group ratio at two decimals; an unchanged ratio
                    // skips both the API and the database and still closes with DialogResult true.
                    if (GetFormatDouble(this.initialInfo.GroupRatio) != GetFormatDouble(ratia))
                    {
                        List<MAdgroupInfo> adgroups = new List<MAdgroupInfo>();
                        V4_AdgroupService vapiadg = new V4_AdgroupService(auth);
                        MAdgroupInfo adg = new MAdgroupInfo();
                        adg.adgroupId = groupId;

                        if (ispc)
                        {
                            adg.pcPriceRatio = ratia;
                        }
                        else
                        {
                            adg.priceRatio = ratia;
                        }
                        adgroups.Add(adg);
                        List<MAdgroupInfo> resAdgroups = null;
                        Result resultAdgroups = vapiadg.updateAdgroup(adgroups, ref resAdgroups);

                        if (resultAdgroups.Status != Pro.API.Baidu.MyEnum.ResultStatus.Succeed || resAdgroups == null || resAdgroups.Count <= 0)
                        {
                            updateGroupRatioByApi_succeed = false;
                            throw new Exception("修改推广组API的出价比例失败" + resultAdgroups.Res.failures[0].code + resultAdgroups.Res.failures[0].ToString());
                        }
                    }
                    if (updateGroupRatioByApi_succeed)
                    {//第三步 更新数据库
                        // The local group row gets the new ratio as value and backup with the tag
                        // reset to NoSet, in PC or mobile columns per ispc; the plan's ratio is
                        // not touched in group mode.
                        if (GetFormatDouble(this.initialInfo.GroupRatio) != GetFormatDouble(ratia))
                        {
                            if (ispc)
                            {
                                DBKey dbk2 = new DBKey { Type = DBType.PromoteAds, Key = actId.ToString() };
                                MGroup group = new MGroup
                                {
                                    PCPriceRatio = ratia,
                                    PCPriceRatioBackup = ratia,
                                    PCPriceRatioTag = Pro.Model.Enum.BaiduEnum.ColumnState.NoSet,

                                    IsPCPriceRatio = true,
                                    IsPCPriceRatioBackup = true,
                                    IsPCPriceRatioTag = true
                                };
                                Pro.Bll.Baidu.BGroup.Update(dbk2, group, new List<Pro.Model.SqlWhere> { new Pro.Model.SqlWhere { ColumnName = Pro.Model.Baidu.EGroup.GroupId.ToString(), Search = Pro.Model.SearchSign.Equal, Value = groupId } });
                            }
                            else
                            {
                                DBKey dbk2 = new DBKey { Type = DBType.PromoteAds, Key = actId.ToString() };
                                MGroup group = new MGroup
                                {
                                    PriceRatio = ratia,
                                    PriceRatioBackup = ratia,
                                    PriceRatioTag = Pro.Model.Enum.BaiduEnum.ColumnState.NoSet,

                                    IsPriceRatio = true,
                                    IsPriceRatioBackup = true,
                                    IsPriceRatioTag = true
                                };
                                Pro.Bll.Baidu.BGroup.Update(dbk2, group, new List<Pro.Model.SqlWhere> { new Pro.Model.SqlWhere { ColumnName = Pro.Model.Baidu.EGroup.GroupId.ToString(), Search = Pro.Model.SearchSign.Equal, Value = groupId } });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the try block lands here: the full exception text is logged,
                // the user is told, and the dialog closes with DialogResult false. Changes already
                // sent through the API before the failure stay in effect.
                MyLog.BaiduAPI.Print.Error("修改出价比例出现异常" + ex.ToString());
                MessageDialog.Show("修改出价比例失败", "提示信息", MessageBoxButton.OK);
                this.DialogResult = false;
                this.Close();
                return;
            }
            // Reached after a completed save or when the ratio was unchanged.
            this.DialogResult = true;
            this.Close();
        }
        private double GetFormatDouble(double value)
        {
            // Rounds to two decimals by formatting with "f2" and parsing back, both in the current
            // culture, so comparisons ignore digits past the second decimal: 1.234 and 1.23 both
            // give 1.23.
            return Convert.ToDouble(value.ToString("f2"));
        }

    }
    /// <summary>
    /// 初始化的出价比例类
    /// </summary>
    public class InitialInfo
    {
        /// <summary>
        /// 帐户ID
        /// </summary>
        public long AccoutID
        {
            get;
            set;
        }
        /// <summary>
        /// 计划ID
        /// </summary>
        public long PlanID
        {
            get;
            set;
        }
        /// <summary>
        /// 组ID
        /// </summary>
        public long GroupID
        {
            get;
            set;
        }
        /// <summary>
        /// 计划出价比例
        /// </summary>
        public double PlanRatio
        {
            // Zero leaves the plan ratio box empty on load.
            get;
            set;
        }
        /// <summary>
        /// 物料组出价比例
        /// </summary>
        public double GroupRatio
        {
            // Zero means no group-level ratio: the dialog opens in plan mode and Save does not
            // reset the group.
            get;
            set;
        }
    }
}
