/*
 * Changes a campaign plan's mobile price ratio through the campaign API and then stores it in the
 * local account database. EditPriceRatio creates a progress task command, starts it with the key
 * and an MPriceRatioEditor, and shows a modal progress bar. EditPriceRatioFun is the task body: it
 * builds one campaign update from the plan ID and ratio, sends it with retries and, on success,
 * stores the ratio locally and refreshes the bound data. The static progressComm is shared by all
 * instances and replaced on each call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Common;
using Pro.Common;
using Pro.QH360API.Common;
using Pro.QH360API.Services;
using Pro.QH360API.Model.Request.CampaignRequest;
using Pro.Bidding;
using Pro.Bidding.ExceptionEx;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Client.Common;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    class EditorPriceRatioCommand
    {
        static TaskCommand progressComm = null;

        internal bool EditPriceRatio(DBKey aKey, MPriceRatioEditor mpriceRatio)
        {
            try
            {
                //二级进度条定义
                progressComm = CmdManager.CreateTaskCommand(aKey, "正在修改出价比例", EditPriceRatioFun);
                // A null command means a task could not be created, which the message reports as
                // another task already running.
                if (progressComm == null)
                {
                    MessageDialog.Show("有其他任务正在执行请稍后", "提示", MessageBoxButton.OK);
                    return false;
                }

                EditorProgressBar Pbar = new EditorProgressBar(progressComm, 500, false);
                // The total is zero because a single request is sent, so no per-item progress
                // follows.
                progressComm.Report(0, 0, "正在修改线上出价比例...");
                progressComm.Excute(new object[] { aKey, mpriceRatio });
                // This returns true once the modal progress window closes, whatever the outcome of
                // the update.
                Pbar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDialog.Show("正在修改线上出价比例失败", "提示", MessageBoxButton.OK);
                    }));
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        private void EditPriceRatioFun(TaskCommand comm, params object[] Params)
        {
            bool rBool = false;
            try
            {
                // Cancellation is checked only before the single request.
                if (comm.IsCancel)
                {
                    comm.Complate(null, null, "取消");
                    return;
                }
                DBKey aKey = Params[0] as DBKey;
                // A direct cast is used here, so a wrong argument type throws and ends up in the
                // generic handler below.
                MPriceRatioEditor mpriceRatio = (MPriceRatioEditor)Params[1];

                rBool = upPriceRatios(aKey, mpriceRatio);
                //更新显示树控件
                BBidKeyword.BindingDataUpdate(aKey);
            }
            catch (Exception ex)
            {
                // Failures are logged and shown; rBool stays false, so the finally block completes
                // the task as failed.
                BidQH360ClientLog.BidKeyword.Print.Error("EditPriceRatioFun", ex);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDialog.Show("正在修改线上出价比例失败", "提示", MessageBoxButton.OK);
                    }));
            }
            finally
            {
                if (rBool)
                {
                    comm.Complate(true, null, "成功");
                }
                else
                {
                    comm.Complate(false, null, "失败");
                }
            }
        }

        /// <summary>
        /// 修改线上出价比例
        /// </summary>
        /// <param name="key"></param>
        /// <param name="_mpriceRatioEditor"></param>
        /// <returns></returns>
        private bool upPriceRatios(DBKey key, MPriceRatioEditor _mpriceRatioEditor)
        {
            // Nothing is sent when the model is null or both IDs are zero. GroupID takes part only
            // in this check, and the request below always carries PlanID.
            if (_mpriceRatioEditor == null || (_mpriceRatioEditor.PlanID == 0 && _mpriceRatioEditor.GroupID == 0))
            {
                return false;
            }

            UpdateType updatePlan = new UpdateType();
            updatePlan.id = _mpriceRatioEditor.PlanID;
            // The ratio is sent to the API unscaled, exactly as it was entered.
            updatePlan.mobilePriceRate = _mpriceRatioEditor.PlanRatio;

            return updateApiPlanPriceRatio(_mpriceRatioEditor.AccoutID, updatePlan, _mpriceRatioEditor);
        }

        /// <summary>
        /// 修改线上出价比例
        /// </summary>
        /// <param name="updateMCampaignInfo"></param>
        /// <returns></returns>
        private bool updateApiPlanPriceRatio(long accountid, UpdateType updateMCampaignInfo, MPriceRatioEditor tempCampaign)
        {
            // A non-positive account or a missing update throws, and the exception reaches
            // EditPriceRatioFun's handler.
            if (accountid <= 0 || updateMCampaignInfo == null) { throw new Exception("updatePlanPriceRatio Error:" + accountid); }
            Pro.QH360API.Model.Response.CampaignResponse.UpdateType updateCampaignInfo = null;
            APIResult rval = new APIResult();
            APIAuthHeader m_authHeader = AppGlobal.GetAuthHeader(accountid);
            CampaignService campaignService = new CampaignService(m_authHeader);

            int tryCount = 0;
            // Each pass calls update and counts the attempt. A SUCCESS status with a non-null
            // result ends the loop; otherwise, while a result object comes back, the loop stops
            // after the third attempt.
            while (rval == null || (rval.Status != ResultStatus.SUCCESS || updateCampaignInfo == null) && tryCount < 3)
            {
                rval = campaignService.update(updateMCampaignInfo, out updateCampaignInfo);
                tryCount++;
            }

            // Only the first failure's code and message are put into the exception.
            if (rval.Status != ResultStatus.SUCCESS || updateCampaignInfo == null)
            {
                //更新失败要，
                if (rval.Failures != null && rval.Failures.Count > 0)
                {
                    throw new Exception("计划出价比例更新失败["
                        + rval.Failures[0].code + "]"
                        + rval.Failures[0].message);
                }
                else
                {
                    throw new Exception("计划出价比例更新失败未知错误");
                }
            }

            // The local store gets PlanRatio × 0.01, so an entered 120 is sent to the API as 120
            // but saved as 1.2, together with the chosen ratio type.
            return BBidKeyword.UpdatePlanPriceRatio(new DBKey { Type = DBType.AccountDB, Key = accountid.ToString() }, updateMCampaignInfo.id, tempCampaign.PlanRatio * 0.01, tempCampaign.RatioType);
        }
    }

    /// <summary>
    /// This holds the caller's choices; the update path above reads AccoutID, PlanID, GroupID,
    /// PlanRatio and RatioType.
    /// </summary>
    class MPriceRatioEditor
    {
        internal QH360Enum.PriceRatioType RatioType { set; get; }

        internal bool PlanSelected { get; set; }

        internal long AccoutID { set; get; }

        internal long PlanID { set; get; }

        internal long GroupID { set; get; }

        internal double PlanRatio { set; get; }

        internal double GroupRatio { set; get; }
    }
}
