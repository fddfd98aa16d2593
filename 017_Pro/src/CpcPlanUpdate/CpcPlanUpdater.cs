/*
 * Sets the mobile price ratio on Sogou CPC plans, for one plan or for a list of plan ids, as a
 * background task command shown with a modal progress bar. EditPriceRatio picks the list handler
 * or the single-plan handler, stores the command in a static field and starts it. The handler
 * unpacks its parameters, pushes the change through UpdateCpcPlan, refreshes local binding data
 * and completes the command. UpdateCpcPlan calls the plan service with retries, then writes each
 * returned plan's ratio to the local store.
 */
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.MyEnum;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.Controls.ProgressBar;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common;
using Pro.Common;
using PlanPriceModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Threading;

namespace CpcPlanUpdate
{
    class CpcPlanUpdater
    {
        /// <summary>
        /// UpdatePlanList reports progress through this field, so it must be assigned before the
        /// command executes.
        /// </summary>
        private static TaskCommand cmdEditRatio;

        internal bool EditPriceRatio(DBKey dbKey, PlanPriceInfo fsDialog, List<long> values)
        {
            try
            {
                // A non-empty list selects the batch handler; a null or empty list falls back to
                // the single plan held in the dialog data.
                if (values != null && values.Count > 0)
                    cmdEditRatio = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "批量操作", "停用不符合计划预算调价规则的出价词", new TaskCommand.CommandFunEventHandler(cmdEditBindingRatioList), true, false);
                else
                    cmdEditRatio = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "批量操作", "停用不符合计划预算调价规则的出价词", new TaskCommand.CommandFunEventHandler(cmdEditBindingRatio), true, false);

                // A null command is treated as another operation already running, so nothing is
                // started.
                if (cmdEditRatio == null)
                {
                    MessageDialog.Show("当前已有进行中的操作,不可重复操作", "警告", MessageBoxButton.OK);
                    return false;
                }

                // The progress bar is bound to the command before Excute so it receives reports;
                // ShowDialog then blocks until the bar closes.
                EditorProgressBar progress = new EditorProgressBar(cmdEditRatio, 500, null);
                cmdEditRatio.Excute(dbKey, fsDialog, values);
                progress.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke((Action)delegate { MessageDialog.Show("设置计划调价系数出现异常", "警告", MessageBoxButton.OK); });
                BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        private void cmdEditBindingRatioList(TaskCommand cmd, params object[] Params)
        {
            bool isSuccess = false;
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作已取消");
                    return;
                }

                DBKey dbKey = Params[0] as DBKey;
                PlanPriceInfo fsDialog = (PlanPriceInfo)Params[1];
                List<long> values = Params[2] as List<long>;
                // Exceptions from UpdateCpcPlan land in the catch below and leave isSuccess false,
                // so the finally completes the command as failed.
                isSuccess = UpdatePlanList(dbKey, fsDialog, values);
                // Local binding data is refreshed whenever the update returns, whether or not it
                // reported success.
                BBidKeyword.BindingDataUpdate(dbKey);
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error("设置出价词计划调价系数出错", ex);
                Application.Current.Dispatcher.Invoke((Action)delegate { MessageDialog.Show("设置计划调价系数出现异常", "警告", MessageBoxButton.OK); });
            }
            finally
            {
                if (isSuccess)
                {
                    cmd.Complate(true, null, "操作成功");
                }
                else
                {
                    cmd.Complate(false, null, "操作失败");
                }
            }
        }

        private void cmdEditBindingRatio(TaskCommand cmd, params object[] Params)
        {
            bool isSuccess = false;
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "操作已取消");
                    return;
                }

                DBKey dbKey = Params[0] as DBKey;
                PlanPriceInfo fsDialog = (PlanPriceInfo)Params[1];
                // The single path uses the user id carried in the dialog data, whereas the list
                // path parses it from dbKey.
                isSuccess = UpdateSinglePlan(dbKey, fsDialog);
                BBidKeyword.BindingDataUpdate(dbKey);
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error("设置出价词计划调价系数出错", ex);
                Application.Current.Dispatcher.Invoke((Action)delegate { MessageDialog.Show("设置计划调价系数出现异常", "警告", MessageBoxButton.OK); });
            }
            finally
            {
                if (isSuccess)
                {
                    cmd.Complate(true, null, "操作成功");
                }
                else
                {
                    cmd.Complate(false, null, "操作失败");
                }
            }
        }

        /// <summary>
        /// Sends the ids in batches of at most 450 and removes each id from values as it is taken,
        /// so the caller's list ends up empty. Example: 1000 ids go out as 450, 450 and 100, with
        /// progress reported as 450/1000, 900/1000 and 1000/1000.
        /// </summary>
        private bool UpdatePlanList(DBKey dbKey, PlanPriceInfo fsDialog, List<long> values)
        {
            if (values == null || values.Count <= 0)
                return true;
            int succeedCount = 0;
            int totalCount = values.Count;
            do
            {
                List<cpcPlanType> planIds = new List<cpcPlanType>();
                for (int i = 0; i < 450; i++)
                {
                    if (!(values.Count > 0))
                    {
                        break;
                    }
                    cpcPlanType t = new cpcPlanType();
                    t.cpcPlanId = values[0];
                    t.mobilePriceRate = fsDialog.MobilePriceRate;
                    planIds.Add(t);
                    values.RemoveAt(0);
                }
                succeedCount += planIds.Count;
                // The batch result only decides the 200 ms pause; a false result neither stops the
                // loop nor changes the returned value.
                if (UpdateCpcPlan(dbKey.Key.ToLong(), planIds, fsDialog))
                    Thread.Sleep(200);
                cmdEditRatio.Report(succeedCount, totalCount, "正在设置出价词计划调价系数", null);
            }
            while (values.Count > 0);
            return true;
        }

        private bool UpdateSinglePlan(DBKey dbKey, PlanPriceInfo fsDialog)
        {
            // Returns false when there is no dialog data or when both PlanId and GroupId are zero;
            // only the mobile rate is set on the plan that is sent.
            if (fsDialog == null || (fsDialog.PlanId == 0 && fsDialog.GroupId == 0))
                return false;
            cpcPlanType t = new cpcPlanType();
            t.cpcPlanId = fsDialog.PlanId;
            t.mobilePriceRate = fsDialog.MobilePriceRate;

            List<cpcPlanType> planIds = new List<cpcPlanType>() { t};
            return UpdateCpcPlan(fsDialog.UserId, planIds, fsDialog);
        }

        private bool UpdateCpcPlan(long uid, List<cpcPlanType> planTypes, PlanPriceInfo fsDialog)
        {
            if (uid <= 0 || planTypes == null)
                throw new Exception("UpdateCpcPlanPriceRatio:计划编辑输入参数异常" + uid.ToString());

            ApiHeader apiHeader = AppGlobal.GetAuthHeader(uid, ETokenType.APIHeader);
            CpcPlanService cpcPlanService = new CpcPlanService(apiHeader);
            var res = cpcPlanService.updateCpcPlan(new Jwsem.sogouapi.Model.cpcPlanUpdateCpcPlanReq() { cpcPlanTypes = planTypes });
            int trycount = 0;
            // One first call plus up to three immediate retries gives at most four requests, with
            // no delay between them.
            while (res.status != ResultStatus.CODE_20000 && trycount < 3)
            {
                res = cpcPlanService.updateCpcPlan(new Jwsem.sogouapi.Model.cpcPlanUpdateCpcPlanReq() { cpcPlanTypes = planTypes });
                trycount++;
            }
            // A response that still failed, or succeeded without a body, becomes an exception for
            // the handler to catch.
            if (res.status != ResultStatus.CODE_20000 || res.body == null)
            {
                throw new Exception("UpdateCpcPlanPriceRatio:计划编辑异常;" + res.desc);
            }
            // Each plan returned by the service gets the dialog's mobile rate and ratio type in
            // the local store; the first local failure returns false, and plans written before it
            // stay changed.
            foreach (var Plan in res.body.cpcPlanTypes)
            {
                if (!BBidKeyword.UpdatePlanPriceRatio(new DBKey() { Type = DBType.User, Key = uid.ToString() }, Plan.cpcPlanId.Value, fsDialog.MobilePriceRate, fsDialog.RatioType))
                    return false;
            }
            return true;
        }
    }
}
