/*
 * Changes the region targeting of a whole account, or of a list of campaigns, through the Shenma
 * API and mirrors the returned targeting into the local plan and account tables. StartRegionUpdate
 * creates a task command, shows a progress dialog for it and starts it with the DB key, names and
 * ids; the command runs Edit_CmdFun, which takes the account path when no campaign ids are given
 * and the campaign path otherwise. Both paths report progress through the static _editCmd, so
 * StartRegionUpdate must have assigned it first. Each API call is tried up to three times, and
 * returned regions are stored as a "|"-joined id string ending in ",". A stored plan gets a new
 * default region when its current one falls outside the new target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Jwsem.shenmaapi.Api;
using Jwsem.shenmaapi.Model;
using log4net;
using Jwsem.shenmaapi;
using Pro.Bidding.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Bll.BidData;
using System.Windows.Threading;
using Pro.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Bll;

namespace BidRegionSync
{
    class BidRegionUpdater
    {
        /// <summary>
        /// Shared by every instance and assigned only in StartRegionUpdate; UpdateA and UpdateP
        /// report progress through this field rather than through the cmd passed to Edit_CmdFun.
        /// </summary>
        private static TaskCommand _editCmd = null;
        /// <summary>
        /// 调度器地域定向修改
        /// </summary>
        /// <param name="names">定向地域名称</param>
        /// <param name="ids">计划ID</param>
        internal bool StartRegionUpdate(DBKey _DBKey, List<string> names, List<long> ids)
        {
            try
            {
                List<string> _names = new List<string>();
                // A list of exactly 34 names is replaced by the single code "100000"; any other
                // count is copied item by item, and null names leave the list empty.
                if (names != null) { if (names.Count == 34) { _names.Add("100000"); } else { foreach (var item in names) { _names.Add(item.ToString()); } } }
                _editCmd = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "ModifyLocation", "开始修改地域定向", Edit_CmdFun, true, false);
                // A null command means another task is already running, so nothing is executed and
                // false is returned.
                if (_editCmd == null) { MessageDialog.Show("已有任务运行，当前任务完成后再执行操作！", "提示", MessageBoxButton.OK); return false; }
                EditorProgressBar progress = new EditorProgressBar(_editCmd, 500, null);
                _editCmd.Report(0, 0, "开始修改地域定向", null);
                // The arguments are passed in the order Edit_CmdFun reads them from Params: key,
                // names, then ids.
                _editCmd.Excute(_DBKey, _names, ids);
                progress.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // The message box is marshalled to the UI thread through the dispatcher.
                Application.Current.Dispatcher.Invoke(() => { MessageDialog.Show("操作失败，请联系客服人员", "提示", MessageBoxButton.OK); });
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 执行
        /// </summary>
        private void Edit_CmdFun(TaskCommand cmd, params object[] Params)
        {
            // Stays false if anything throws, so the finally block completes the command with
            // false.
            bool Result = false;
            try
            {
                // A command cancelled before it starts is completed with a cancel message and does
                // no work.
                if (cmd.IsCancel) { cmd.Complate(null, null, "取消操作"); return; }
                DBKey a = Params[0] as DBKey;
                List<string> names = Params[1] as List<String>;
                List<long> ids = Params[2] as List<long>;
                // Null or empty ids select the account-level update; otherwise every listed
                // campaign is changed, and UpdateP empties the ids list as it goes.
                if (ids == null || ids.Count == 0) { Result = UpdateA(a, names); } else { Result = UpdateP(a, names, ids); }
                // Bound keyword data is refreshed after either path succeeds.
                BBidKeyword.BindingDataUpdate(a);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("执行批量修改定向", ex);
                Application.Current.Dispatcher.Invoke(() => { MessageDialog.Show("操作失败，请联系客服人员", "提示", MessageBoxButton.OK); });
            }
            finally { if (Result) cmd.Complate(true, null, ""); else cmd.Complate(false, null, ""); }
        }


        private bool UpdateA(DBKey _DBKey, List<string> names)
        {
            // A null key counts as success and reports no progress.
            if (_DBKey == null) return true;
            int actionCount = 0;//记录进度条操作次数
            int serviceCount = 1;//完成服务器操作的总数
            AccountInfoType account = new AccountInfoType();
            account.userId = _DBKey.Key.ToLong();
            account.regionTarget = names;
            actionCount++;
            // The pause happens only after a successful update, but progress is reported and true
            // returned whatever Update_Account returns; its exceptions reach Edit_CmdFun.
            if (Update_Account(_DBKey.Key.ToLong(), account))
                Thread.Sleep(200);
            _editCmd.Report(actionCount, serviceCount, "正在修改地域定向", null);
            return true;
        }
        private bool UpdateP(DBKey _DBKey, List<string> names, List<long> ids)
        {
            if (ids == null || ids.Count <= 0) return true;
            int actionCount = 0;//记录进度条操作次数
            // The total is captured before the loop removes ids from the list.
            int serviceCount = ids.Count;//完成服务器操作的总数
            do
            {
                List<CampaignType> campaigns = new List<CampaignType>();
                // Campaigns are sent in batches of at most 450; for 1000 ids the loop sends 450,
                // 450 and 100 and reports 450/1000, 900/1000 and 1000/1000.
                for (int num = 0; num < 450; num++)
                {
                    if (ids.Count <= 0) break;
                    CampaignType camp = new CampaignType();
                    camp.campaignId = ids[0];
                    // Null or empty names send an empty region target; otherwise every campaign in
                    // the batch shares the same names list.
                    if (names == null || names.Count == 0) { camp.regionTarget = new List<string>(); } else { camp.regionTarget = names; }
                    campaigns.Add(camp);
                    // Ids are taken from the front of the caller's list, which is empty when the
                    // loop ends.
                    ids.RemoveAt(0);
                }
                actionCount += campaigns.Count;
                if (Update_Campaign(_DBKey.Key.ToLong(), campaigns))
                    Thread.Sleep(200);
                _editCmd.Report(actionCount, serviceCount, "正在修改地域定向", null);
            } while (ids.Count > 0);
            return true;
        }

        #region  API
        /// <summary>
        /// 账户定向接口
        /// </summary>
        private bool Update_Account(long accountId, AccountInfoType account)
        {
            // A non-positive account id throws before any API call.
            if (accountId <= 0) throw new Exception("accountId不能为空或小于零-accountId：" + accountId.ToString());
            //调用接口
            AccountInfoType pam_accountInfo = new AccountInfoType();
            ApiResult<accountInfo> result_account = new ApiResult<accountInfo>();
            ApiHeader StyleApiHeader = AppGlobal.GetAuthHeader(accountId);
            AccountService service = new AccountService(StyleApiHeader);
            int ia = 0;
            // Calls updateAccount at most three times, stopping after a call whose status is
            // SUCCESS and whose body carries account info.
            while ((result_account == null || result_account.status != ResultStatus.SUCCESS || pam_accountInfo == null) && ia < 3)
            {
                result_account = service.updateAccount(account);
                pam_accountInfo = result_account.body.accountInfoType;
                ia++;
            }
            // After the last attempt a non-SUCCESS status throws BidException carrying the first
            // failure code, or a generic reason when no failures are listed.
            if (result_account.status != ResultStatus.SUCCESS)
            {
                if (result_account.header.Failures != null && result_account.header.Failures.Count > 0)
                { throw new BidException("修改账户地域定向时，接口调用失败，原因：" + result_account.header.Failures[0].code.ToString() + "。"); }
                else throw new BidException("修改账户地域定向时，接口调用失败，原因：无法获取。");
            }
            MAccount _MAccountData = new MAccount();
            _MAccountData.SetAccountID(pam_accountInfo.userId.ToLong());
            string UpCamRegions = "";
            List<int> regionIds = new List<int>();
            RegionManagerSHC.GetAPIRegionPrase(pam_accountInfo.regionTarget, out regionIds);
            // Joins the parsed ids with "|" and ends with ","; for ids 11, 12 and 13 the result is
            // "11|12|13,", and an empty list gives "".
            for (int i = 0; i < regionIds.Count; i++) { if (i == regionIds.Count - 1) UpCamRegions += regionIds[i].ToString() + ","; else UpCamRegions += regionIds[i].ToString() + "|"; }//regiontarget

            _MAccountData.SetRegions(UpCamRegions);//regiontarget
            _MAccountData.IsRegions = true;//regiontarget
            SqlWhere _SqlWhere = new SqlWhere();
            _SqlWhere.Connection = ConnectionSign.AND;
            _SqlWhere.Search = SearchSign.EQUAL;
            _SqlWhere.ColumnName = ColumnName.MAccount.Id;
            _SqlWhere.Value = accountId.ToString();
            List<MPlan> listPlanData = new List<MPlan>();
            // Loads the stored plans from the account's table, filtered by the account Id column
            // equal to accountId.
            var planList = BPlanBase.GetList(new DBKey { Type = DBType.Table, Key = accountId.ToString() }, new List<SqlWhere>() { _SqlWhere }, null, null, null);
            if (planList != null && planList.Count > 0)
            {
                foreach (var item in planList)
                {
                    // Only plans marked as following the account region (IsAccountRegions == 1)
                    // receive the new account target.
                    if (item.IsAccountRegions == 1)
                    {
                        item.Regions = UpCamRegions;
                        item.IsRegions = true;
                        // When the first id is 9999999 the plan's default region is left
                        // unchanged.
                        if (regionIds[0] != 9999999)
                        {
                            bool haved = false;
                            //获取设置城市的省份id
                            int parentCode = RegionManager.GetRegionItemByCode(item.DefaultRegion.ToInt()).parentareacode;
                            // The default region is kept if it, or its parent area code, appears
                            // among the new ids.
                            foreach (int regionCode in regionIds)
                            {
                                if (regionCode == item.DefaultRegion.ToInt() || regionCode == parentCode)
                                    haved = true;
                            }
                            if (!haved)
                            {
                                item.IsDefaultRegion = true;
                                // Otherwise it becomes the first city under the first id when that
                                // region has area level 0 and has cities, else the first id
                                // itself.
                                if (RegionManager.GetRegionItemByCode(regionIds[0]).arealevel == 0)
                                {
                                    var allcity = RegionManager.GetCityRegions(regionIds[0]);
                                    if (allcity != null && allcity.Count > 0)
                                        item.DefaultRegion = allcity[0].areacode.ToString();
                                    else item.DefaultRegion = regionIds[0].ToString();
                                }
                                else item.DefaultRegion = regionIds[0].ToString();

                            }
                        }
                        listPlanData.Add(item);
                    }
                }
                // Plans are written back only when the account has stored plans; ones not
                // following the account region are left out of the update.
                BPlanBase.Update(new DBKey { Type = DBType.Table, Key = accountId.ToString() }, listPlanData);
            }
            // The method's result is the outcome of saving the account's new regions.
            return BAccountBase.Update(new DBKey { Type = DBType.Table, Key = accountId.ToString() }, _MAccountData);
        }
        /// <summary>
        /// 批量修改计划相关信息
        /// </summary>
        private bool Update_Campaign(long accountId, List<CampaignType> campaigns)
        {
            if (accountId <= 0) throw new Exception("accountId不能为空或小于零-accountId：" + accountId.ToString());
            // An empty or null batch is treated as success without calling the API.
            if (campaigns == null || campaigns.Count <= 0) return true;
            //调用接口
            List<CampaignType> pam_campaignInfo = null;
            ApiResult<campaignInfo> result_campaignInfo = new ApiResult<campaignInfo>();
            ApiHeader StyleApiHeader = AppGlobal.GetAuthHeader(accountId);
            CampaignService service = new CampaignService(StyleApiHeader);
            int ib = 0;
            // Same retry rule as the account call: up to three updateCampaign calls, stopping once
            // the status is SUCCESS and campaign types are returned.
            while ((result_campaignInfo == null || result_campaignInfo.status != ResultStatus.SUCCESS || pam_campaignInfo == null) && ib < 3)
            {
                result_campaignInfo = service.updateCampaign(campaigns);
                pam_campaignInfo = result_campaignInfo.body.campaignTypes;
                ib++;
            }
            if (result_campaignInfo.status != ResultStatus.SUCCESS || pam_campaignInfo == null)
            {
                if (result_campaignInfo.header.Failures != null && result_campaignInfo.header.Failures.Count > 0)
                { throw new BidException("修改地域定向时，接口调用失败，原因：" + result_campaignInfo.header.Failures[0].code.ToString() + "。"); }
                else throw new BidException("修改地域定向时，接口调用失败，原因：无法获取。");
            }
            List<MPlan> mplans = new List<MPlan>();
            // Local plans are built from the campaigns the API returned, not from the request
            // list.
            foreach (var campaignInfo in result_campaignInfo.body.campaignTypes)
            {
                MPlan _MPlan = new MPlan();
                _MPlan.SetPlanId(campaignInfo.campaignId.ToLong());
                int[] pamRegions = null;
                string rigons = "";
                // An empty returned target means the campaign follows the account, so it is
                // flagged IsAccountRegions = 1 and takes the account's default regions.
                if (campaignInfo.regionTarget == null || campaignInfo.regionTarget.Count == 0)
                {
                    _MPlan.IsAccountRegions = 1;
                    BAccount.GetDefalutRegion(new DBKey { Type = DBType.Table, Key = accountId.ToString() }, ref pamRegions);
                }
                else
                {
                    List<int> regionIds = new List<int>();
                    RegionManagerSHC.GetAPIRegionPrase(campaignInfo.regionTarget, out regionIds);
                    pamRegions = regionIds.ToArray();
                }
                // Same format as the account path, e.g. 5 and 6 become "5|6,".
                for (int i = 0; i < pamRegions.Length; i++) { if (i == pamRegions.Length - 1) rigons += pamRegions[i].ToString() + ","; else rigons += pamRegions[i].ToString() + "|"; }//regiontarget

                // As in the account path, a first id of 9999999 skips the default-region check.
                if (pamRegions[0] != 9999999)
                {
                    bool haved = false;

                    SqlWhere _SqlWhere = new SqlWhere();
                    _SqlWhere.Connection = ConnectionSign.AND;
                    _SqlWhere.Search = SearchSign.EQUAL;
                    _SqlWhere.ColumnName = ColumnName.MPlan.PlanId;
                    _SqlWhere.Value = _MPlan.PlanId;

                    List<MPlan> listPlanData = new List<MPlan>();
                    // The stored plan is loaded by PlanId so its current default region can be
                    // compared with the new target.
                    listPlanData = BPlanBase.GetList(new DBKey { Type = DBType.Table, Key = accountId.ToString() }, new List<SqlWhere>() { _SqlWhere }, null, null, null);
                    if (listPlanData != null && listPlanData.Count > 0)
                    {
                        //获取设置城市的省份id
                        int parentCode = RegionManager.GetRegionItemByCode(listPlanData[0].DefaultRegion.ToInt()).parentareacode;
                        foreach (int regionCode in pamRegions)
                        {
                            // Only the first matching stored plan is checked; its default or that
                            // default's parent code must appear among the new ids.
                            if (regionCode == listPlanData[0].DefaultRegion.ToInt() || regionCode == parentCode)
                                haved = true;
                        }
                        if (!haved)
                        {
                            // Replacement follows the account path: first city of an area-level-0
                            // region when one exists, otherwise the first id.
                            if (RegionManager.GetRegionItemByCode(pamRegions[0]).arealevel == 0)
                            {
                                var allcity = RegionManager.GetCityRegions(pamRegions[0]);
                                if (allcity != null && allcity.Count > 0)
                                    _MPlan.DefaultRegion = allcity[0].areacode.ToString();
                                else _MPlan.DefaultRegion = pamRegions[0].ToString();
                            }
                            else _MPlan.DefaultRegion = pamRegions[0].ToString();
                            _MPlan.IsDefaultRegion = true;
                        }
                    }
                }
                _MPlan.SetRegions(rigons);//regiontarget
                _MPlan.IsRegions = true;//regiontarget
                _MPlan.IsIsAccountRegions = true;
                mplans.Add(_MPlan);
            }
            // All plans in the batch are written in one update, and its result becomes the
            // method's result.
            return BPlanBase.Update(new DBKey { Type = DBType.Table, Key = accountId.ToString() }, mplans);

        }

        #endregion
    }
}
