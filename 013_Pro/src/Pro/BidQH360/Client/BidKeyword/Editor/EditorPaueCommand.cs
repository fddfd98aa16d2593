/*
 * Sets the online pause/enable status of a list of keywords, first through the keyword API and
 * then in the local account database. EditKeywordPause creates a progress task command, starts it
 * with the key, the ID list and the target status, and then shows a modal progress bar.
 * EditPauseFun is the task body: it sends the IDs in batches of up to 450, retries each call,
 * writes the new status locally and refreshes the bound data. The static progressComm is set
 * before the task starts and is read by the batch loop to report progress. The ID list passed in
 * is consumed, because each sent ID is removed from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.Bidding;
using Pro.Bidding.Common;
using Pro.Bidding.ExceptionEx;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using Pro.QH360API.Model.Request.KeywordRequest;
using Pro.QH360API.Services;
using Pro.QH360API.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 修改关键词暂停状态（单个控件使用）
    /// </summary>
    class EditorPaueCommand
    {
        /// <summary>
        /// This field is shared by every instance, so each call overwrites the command used for
        /// progress reporting.
        /// </summary>
        static TaskCommand progressComm = null;

        /// <summary>
        /// The target status and its display text are kept on the instance, so messages raised
        /// later in the task body can name the action.
        /// </summary>
        private QH360Enum.PauseStatus keywordPaue = QH360Enum.PauseStatus.OK;
        private string displayName = string.Empty;

        /// <summary>
        /// 修改关键词暂停状态
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="dicKeywodInfo"></param>
        /// <param name="_type"></param>
        /// <returns></returns>
        internal bool EditKeywordPause(DBKey aKey, List<long> dicKeywodInfo, QH360Enum.PauseStatus _type)
        {
            try
            {
                //二级进度条定义
                keywordPaue = _type;
                // This is the display text tied to the enum value, and every progress and error
                // message in this class uses it.
                displayName = _type.GetAttachBinderData();
                progressComm = CmdManager.CreateTaskCommand(aKey, "正在" + displayName + "关键词", EditPauseFun);
                // A null command means a task could not be created, which the message below
                // reports as another task already running.
                if (progressComm == null)
                {
                    MessageDialog.Show("有其他任务正在执行请稍后", "提示", MessageBoxButton.OK);
                    return false;
                }
                // The total is taken here, before the batch loop starts shrinking the list.
                progressComm.Report(0, dicKeywodInfo.Count, "正在修改关键词线上状态为" + displayName + "...");

                EditorProgressBar Pbar = new EditorProgressBar(progressComm, 500, false);
                progressComm.Excute(new object[] { aKey, dicKeywodInfo, keywordPaue });
                Pbar.ShowDialog();
                // ShowDialog blocks until the progress window closes, so true means the dialog was
                // shown, not that the update succeeded.
                return true;
            }
            catch (Exception ex)
            {
                // Errors raised while setting up or showing the progress are reported with the
                // display name and logged.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("修改关键词" + displayName + "状态失败", "提示", MessageBoxButton.OK);
                }));
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        private void EditPauseFun(TaskCommand comm, params object[] Params)
        {
            bool rBool = false;
            try
            {
                // Cancellation is checked only once, before any batch is sent; the batch loop
                // itself never checks it again.
                if (comm.IsCancel)
                {
                    comm.Complate(null, null, "取消");
                    return;
                }
                // The parameter order matches the array passed to Excute: key, ID list, status.
                DBKey aKey = Params[0] as DBKey;
                List<long> dicLongs = Params[1] as List<long>;
                QH360Enum.PauseStatus keypaue = (QH360Enum.PauseStatus)Params[2];

                // rBool becomes true only when the batch loop returns without throwing; the loop
                // returns true in every case that does not throw.
                rBool = upKeywordPauses(aKey, dicLongs, keypaue);
                //更新显示树控件
                BBidKeyword.BindingDataUpdate(aKey);
            }
            catch (BidException bidEx)
            {
                // A BidException shows its own message to the user, while other exceptions show
                // the generic failure text.
                comm.Complate(false, null, "失败");
                BidQH360ClientLog.BidKeyword.Print.Error("ServiceKeyword.EditPauseFun：", bidEx);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(bidEx.Message, "提示", MessageBoxButton.OK);
                }));
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("EditPauseFun Erro:", ex);
                comm.Complate(false, null, "失败");
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("修改关键词" + displayName + "状态失败", "提示", MessageBoxButton.OK);
                }));
            }
            finally
            {
                // The final outcome depends only on rBool, so any exception leaves it false and
                // completes the task as failed.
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
        /// 批量暂停或上线关键词
        /// </summary>
        /// <param name="key"></param>
        /// <param name="_dicKeyword"></param>
        /// <param name="_keywordPaue"></param>
        private bool upKeywordPauses(DBKey key, List<long> _dicKeyword, QH360Enum.PauseStatus _keywordPaue)
        {
            // A null or empty list counts as success and sends nothing.
            if (_dicKeyword == null || _dicKeyword.Count <= 0)
            {
                return true;
            }
            int curCount = 0;
            int sumCount = _dicKeyword.Count;
            // For example, 1000 IDs are sent as batches of 450, 450 and 100, reporting progress as
            // 450/1000, 900/1000 and 1000/1000.
            do
            {
                List<UpdateStatusType> vUpdateStatus = new List<UpdateStatusType>();
                // Each pass takes the first ID and removes it, so the caller's list is empty
                // afterwards.
                for (int j = 0; j < 450; j++)
                {
                    if (_dicKeyword.Count <= 0) { break; }
                    UpdateStatusType vType = new UpdateStatusType();
                    vType.id = _dicKeyword[0];
                    // Any status other than Pause is sent as enable.
                    if (_keywordPaue == QH360Enum.PauseStatus.Pause)
                    {
                        vType.status = "pause";
                    }
                    else
                    {
                        vType.status = "enable";
                    }
                    vUpdateStatus.Add(vType);
                    _dicKeyword.RemoveAt(0);
                }
                // The running count adds the real batch size, so a short last batch is counted
                // correctly; the batch result only decides whether the 200 ms pause happens before
                // the next batch.
                curCount += vUpdateStatus.Count;

                //api更新状态并且更改数据库
                if (upKeywordPause(Pro.Common.ObjectExtensions.ToLong(key.Key), vUpdateStatus))
                    System.Threading.Thread.Sleep(200);
                progressComm.Report(curCount, sumCount, "正在" + displayName + "关键词...");
            } while (_dicKeyword.Count > 0);

            return true;
        }

        /// <summary>
        /// 更改关键词在线暂停状态
        /// </summary>
        /// <param name="accountid"></param>
        /// <param name="updateKeywords"></param>
        /// <returns></returns>
        private bool upKeywordPause(long accountid, List<UpdateStatusType> updateKeywords)
        {
            // The account ID comes from the key's text, and a non-positive value throws into
            // EditPauseFun's generic handler.
            if (accountid <= 0) { throw new Exception("updateapikeyInfos Error:" + accountid); }
            if (updateKeywords == null || updateKeywords.Count <= 0) { return true; }

            Pro.QH360API.Model.Response.KeywordResponse.UpdateType updateKwdtypes = null;
            APIResult rval = new APIResult();

            APIAuthHeader m_authHeader = AppGlobal.GetAuthHeader(accountid);
            KeywordService keywordService = new KeywordService(m_authHeader);

            int tryCount = 0;
            // Each pass calls updateStatus and counts the attempt. A SUCCESS status with a
            // non-null result ends the loop; otherwise, while a result object comes back, the loop
            // stops after the third attempt.
            while (rval == null || (rval.Status != ResultStatus.SUCCESS || updateKwdtypes == null) && tryCount < 3)
            {
                rval = keywordService.updateStatus(updateKeywords, out updateKwdtypes);
                tryCount++;
            }

            // Only the first failure's code and message go into the exception that ends the whole
            // batch run.
            if (rval.Status != ResultStatus.SUCCESS || updateKwdtypes == null)
            {
                //更新失败要，
                if (rval.Failures != null && rval.Failures.Count > 0)
                {
                    throw new Exception("关键词" + displayName + "更新失败["
                        + rval.Failures[0].code + "]"
                        + rval.Failures[0].message);
                }
                else
                {
                    throw new Exception("关键词" + displayName + "更新失败失败未知错误");
                }
            }

            // The local rows are built from the statuses that were sent, not from the API
            // response.
            List<MBidKeyword> updateBidKeywords = new List<MBidKeyword>();
            foreach (UpdateStatusType keywordStatus in updateKeywords)
            {
                MBidKeyword bindinKey = new MBidKeyword();
                bindinKey.SetKeywordID(keywordStatus.id);
                bindinKey.Pause = (keywordStatus.status == "pause" ? QH360Enum.PauseStatus.Pause : QH360Enum.PauseStatus.OK);
                // OnlineStatus follows the pause flag: not paused maps to OK, and paused maps to
                // Pause.
                bindinKey.OnlineStatus = (bindinKey.Pause == QH360Enum.PauseStatus.OK ? QH360Enum.OnlineStatus.OK : QH360Enum.OnlineStatus.Pause);
                updateBidKeywords.Add(bindinKey);
            }

            // The change is written to the account database, addressed by the account ID as a
            // string.
            return BBidKeywordBase.Update(new DBKey { Type = DBType.AccountDB, Key = accountid.ToString() }, updateBidKeywords, null, null);
        }
    }
}
