/*
 * Changes a campaign's mobile price rate from a keyword bid record, runs that change as a task
 * command behind a modal progress bar, and reports the result in message dialogs.
 * StartKeywordUpdate creates the command with ExecuteUpdate as its callback and starts it with the
 * database key and bid info. ExecuteUpdate passes them to UpdateKeywordPriceRate, which builds the
 * request for UpdateCampaign. UpdateCampaign calls the remote campaign service and then writes the
 * new ratio locally.
 */
using log4net;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.QH360API.Common;
using Pro.QH360API.Model.Request;
using Pro.QH360API.Model.Response;
using Pro.QH360API.Services;
using System;
using System.Windows;

namespace BidTasks
{


    /// <summary>
    /// 调价
    /// </summary>
    internal class KeywordBidUpdater
    {
        /// <summary>
        /// Static, so all instances share it and it holds the command most recently created by
        /// StartKeywordUpdate.
        /// </summary>
        private static TaskCommand taskCommand = null;

        /// <summary>
        /// 修改计划价格比率
        /// </summary>
        /// <param name="obj">关键字</param>
        internal bool StartKeywordUpdate(DBKey obj, Model.KeywordBidInfo planMsg)
        {
            try
            {
                // A null command means the feature is unavailable, so the user sees a maintenance
                // notice and false is returned.
                taskCommand = CmdManager.CreateTaskCommand(obj, "修改计划价格比率", new TaskCommand.CommandFunEventHandler(ExecuteUpdate));
                if (taskCommand == null)
                {
                    MessageDialog.Show("该功能正在维护中，请稍等！", "提示", MessageBoxButton.OK);
                    return false;
                }
                // The progress bar is bound to the command before reporting starts, so it can show
                // the initial report.
                EditorProgressBar progress = new EditorProgressBar(taskCommand, 500, false);
                taskCommand.Report(0, 0, "开始修改计划价格比率", null);
                // The argument order here must match the indexes ExecuteUpdate reads, key first
                // and bid info second.
                taskCommand.Excute(new object[] { obj, planMsg });

                progress.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // The dialog is shown through the application dispatcher so it runs on the UI
                // thread.
                Application.Current.Dispatcher.Invoke(new System.Action(() =>
                {
                    MessageDialog.Show("修改计划价格比率执行失败！", "提示", MessageBoxButton.OK);
                }), null);
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 执行修改计划价格比率
        /// </summary>
        /// <param name="a"></param>
        /// <param name="Params"></param>
        private void ExecuteUpdate(TaskCommand a, params object[] Params)
        {
            bool isOk = false;
            try
            {
                // A cancelled command does no update.
                if (a.IsCancel)
                {
                    a.Complate(null, null, "主动退出");
                    return;
                }

                DBKey obj = Params[0] as DBKey;
                Model.KeywordBidInfo planMsg = (Model.KeywordBidInfo)Params[1];
                isOk = UpdateKeywordPriceRate(obj, planMsg);

                // Bound data is refreshed whenever no exception occurred, even when the update
                // returned false.
                BBidKeyword.BindingDataUpdate(obj);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("调价失败", ex);
                Application.Current.Dispatcher.Invoke(new System.Action(() =>
                {
                    MessageDialog.Show("调价失败", "提示", MessageBoxButton.OK);
                }), null);
            }
            finally
            {
                // Runs after an exception as well, so the command is completed with the outcome.
                if (isOk)
                    a.Complate(true, null, "修改成功!");
                else
                {
                    a.Complate(false, null, "修改失败!");
                }

            }
        }

        /// <summary>
        /// 更改关键词价格比率
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool UpdateKeywordPriceRate(DBKey key, Model.KeywordBidInfo planMsg)
        {
            // At least one of the plan or group IDs must be nonzero, but only the plan ID is sent.
            if (planMsg == null || (planMsg.GetPlanId() == 0 && planMsg.GetGroupId() == 0))
                return false;

            CampaignRequest.UpdateType model = new CampaignRequest.UpdateType();
            model.id = planMsg.GetPlanId();
            model.mobilePriceRate = planMsg.GetMobilePriceRate();

            return UpdateCampaign(planMsg.GetUserId(), model, planMsg);

        }

        /// <summary>
        /// 推广计划管理--修改推广计划
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="param"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool UpdateCampaign(long userId, CampaignRequest.UpdateType param, Model.KeywordBidInfo model)
        {
            // Exceptions thrown here reach the handler in ExecuteUpdate, which logs them and shows
            // a failure dialog.
            if (userId <= 0 || param == null) throw new Exception("修改推广计划失败,参数异常:" + userId);

            CampaignResponse.UpdateType resultData = null;
            APIResult apiResult = new APIResult();
            APIAuthHeader requestHead = Pro.BidQH360.Common.AppGlobal.GetAuthHeader(userId);
            CampaignService service = new CampaignService(requestHead);
            int num = 0;
            // The update is retried until it returns OK with response data, up to three calls when
            // a result comes back each time.
            while (apiResult == null || (apiResult.Status != ResultStatus.OK || resultData == null) && num < 3)
            {
                apiResult = service.update(param, ref resultData);
                num++;
            }

            if (apiResult.Status != ResultStatus.OK || resultData == null)
            {
                if (apiResult.Failures != null && apiResult.Failures.Count > 0)
                {
                    // Only the first reported failure's code and message go into the exception.
                    throw new Exception("修改推广计划失败,参数异常:" + apiResult.Failures[0].code + "," + apiResult.Failures[0].message);
                }
                throw new Exception("修改推广计划失败");
            }
            // The mobile rate is scaled by 0.01 before it is stored, so a rate of 120 is saved as
            // 1.2 under the user's campaign key.
            return BBidKeyword.UpdatePlanPriceRatio(new DBKey() { Type = DBType.Camps, Key = userId.ToString() }, param.id, model.GetMobilePriceRate() * 0.01, model.GetPriceRateType());
        }
    }
}
