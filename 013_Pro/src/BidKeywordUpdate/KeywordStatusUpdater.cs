/*
 * Pauses or brings online a list of keyword ids for an account by running a task command behind a
 * modal progress bar. UpdateKeywordStatus stores the requested status in instance fields and in
 * the static cmd, then starts the command with the key, id list and status as parameters. CmdFun
 * unpacks those parameters and calls SetKeyword. SetKeyword drains the id list in batches of up to
 * 450 and sends each batch through UpdateStatus to the remote keyword service. UpdateStatus then
 * writes the new status to the local store. Because cmd is static, SetKeyword reports progress
 * through whichever command was created last by any instance.
 */
using System.Threading;
using Pro.Bidding.Common;
using Pro.Bidding.ExceptionEx;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using Pro.QH360API;
using Pro.QH360API.Common;
using Pro.QH360API.Model;
using Pro.QH360API.Model.Request.KeywordRequest;
using Pro.QH360API.Model.Response.KeywordResponse;
using Pro.QH360API.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BidKeywordUpdate
{
    internal class KeywordStatusUpdater
    {
        /// <summary>
        /// Set by UpdateKeywordStatus and read by SetKeyword to report batch progress.
        /// </summary>
        private static TaskCommand cmd = null;
        private QH360Enum.PauseStatus Pause = QH360Enum.PauseStatus.Pause;
        /// <summary>
        /// Display text derived from Pause, spliced into every progress and error message.
        /// </summary>
        private string PauseString = string.Empty;
        #region 暂停/启用

        /// <summary>
        /// 暂停/启用关键词
        /// </summary>
        internal bool UpdateKeywordStatus(DBKey key, List<long> dicKeywodInfo, QH360Enum.PauseStatus Pause)
        {
            try
            {
                this.Pause = Pause;
                PauseString = Pause.GetAttachBinderData();
                cmd = CmdManager.CreateTaskCommand(key, Language.DefText(51614) + PauseString + Language.DefText(51622), CmdFun);
                // A null command means no task could be created; the user is told and the method
                // returns false without touching the list.
                if (cmd == null)
                {
                    MessageDialog.Show(Language.DefText(51632), Language.DefText(51660), System.Windows.MessageBoxButton.OK);
                    return false;
                }
                // The progress bar is built on the command before Excute is called, and ShowDialog
                // blocks this method until the dialog closes.
                EditorProgressBar progressbar = new EditorProgressBar(cmd, 500, false);
                cmd.Report(0, dicKeywodInfo.Count, Language.DefText(51668) + PauseString + Language.DefText(51696));
                // The parameter order here must match the indices CmdFun reads: key at 0, id list
                // at 1, status at 2.
                cmd.Excute(key, dicKeywodInfo, this.Pause);
                progressbar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // Dispatcher.Invoke puts the message box on the UI thread.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Language.DefText(52016) + PauseString + Language.DefText(52030), Language.DefText(52042), System.Windows.MessageBoxButton.OK);
                }));
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        private void CmdFun(TaskCommand _cmd, params object[] Params)
        {
            bool flag = false;
            try
            {
                if (_cmd.IsCancel)
                {
                    // Cancellation before any work returns early, but the finally block still runs
                    // and completes the command again with false, since flag is still false.
                    _cmd.Complate(null, null, Language.DefText(51706));
                    return;
                }

                DBKey _AccountId = Params[0] as DBKey;
                List<long> dicKeyword = Params[1] as List<long>;
                // A value that is not a PauseStatus throws InvalidCastException here, which the
                // general handler catches.
                QH360Enum.PauseStatus Flag = (QH360Enum.PauseStatus)Params[2];

                flag = SetKeyword(_AccountId, dicKeyword, Flag);
                // Local binding data is refreshed only after SetKeyword returns without throwing.
                BBidKeyword.BindingDataUpdate(_AccountId);
            }
            catch (BidException EX)
            {
                BidException bidEx = EX;
                // On a BidException the command completes with false here, and again in finally.
                _cmd.Complate(false, null, Language.DefText(51714));
                BidQH360ClientLog.BidKeyword.Print.Error(Language.DefText(51722), bidEx);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(bidEx.Message, Language.DefText(58634), System.Windows.MessageBoxButton.OK);
                }));

            }
            catch (Exception Ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(Language.DefText(51782), Ex);
                _cmd.Complate(false, null, Language.DefText(51822));
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Language.DefText(52050) + PauseString + Language.DefText(52064), Language.DefText(52076), System.Windows.MessageBoxButton.OK);
                }));
            }
            finally
            {
                // flag is true only when SetKeyword and BindingDataUpdate both finished without
                // throwing.
                if (flag)
                {
                    _cmd.Complate(true, null, Language.DefText(51830));
                }
                else
                {
                    _cmd.Complate(false, null, Language.DefText(51838));
                }
            }
        }

        /// <summary>
        /// Consumes the caller's list in place. For example, 1000 ids go out as batches of 450, 450
        /// and 100, reporting 450/1000, 900/1000 and 1000/1000. A null or empty list returns true
        /// with no service call.
        /// </summary>
        private bool SetKeyword(DBKey _key, List<long> _dicKeyword, QH360Enum.PauseStatus _pause)
        {

            //断点续传，已经修改的状态会从集合里删除
            if (_dicKeyword?.Count > 0)
            {
                int score = 0;
                int pagesize = _dicKeyword.Count;
                do
                {

                    //批量修改数据集合
                    List<UpdateStatusType> updateKeywords = new List<UpdateStatusType>();
                    // Always runs 450 iterations, adding an entry only while ids remain.
                    for (int i = 0; i < 450; i++)
                    {
                        if (_dicKeyword.Count > 0)
                        {
                            UpdateStatusType update = new UpdateStatusType();
                            update.id = _dicKeyword[0];
                            if (_pause == QH360Enum.PauseStatus.Online)
                                update.status = "online";
                            else
                                update.status = "pause";
                            updateKeywords.Add(update);
                            _dicKeyword.RemoveAt(0);
                        }
                    }

                    score = score + updateKeywords.Count;
                    // Any exception from UpdateStatus propagates to CmdFun. The 200 ms pause
                    // happens only after a true result.
                    if (this.UpdateStatus(_key.Key.ToLong(), updateKeywords))
                        Thread.Sleep(200);
                    cmd.Report(score, pagesize, Language.DefText(51876) + PauseString + Language.DefText(51884));

                } while (_dicKeyword.Count > 0);
            }
            return true;
        }

        private bool UpdateStatus(long accountid, List<UpdateStatusType> updateKeywords)
        {
            // Rejects non-positive account ids before any authentication header or service is
            // created.
            if (accountid <= 0)
            {
                throw new Exception(Language.DefText(51900) + accountid);

            }

            if (updateKeywords == null || updateKeywords.Count <= 0)
            {
                return true;
            }

            UpdateType type = null;
            APIResult result = new APIResult();

            APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountid);
            KeywordService kws = new KeywordService(authHeader);
            int failureTime = 0;
            // type starts null, so the loop always makes at least one call. It stops on a success
            // with a non-null type, or after the third call. For example, success on the second
            // call stops there, and three failures leave the last result in place.
            while (result == null || result.Status != ResultStatus.Success || type == null)
            {
                result = kws.updateStatus(updateKeywords, ref type);

                if (++failureTime >= 3)
                {
                    break;
                }
            }
            // On final failure, the first reported failure code and message are included when the
            // service returned any.
            if (result.Status != ResultStatus.Success || type == null)
            {
                if (result.Failures != null && result.Failures.Count > 0)
                {
                    throw new Exception(Language.DefText(51952) + PauseString + Language.DefText(51962) + result.Failures[0].code + Language.DefText(51976) + result.Failures[0].message);
                }
                throw new Exception(Language.DefText(51982) + PauseString + Language.DefText(51992));
            }

            List<MBidKeyword> updateBidKeywords = new List<MBidKeyword>();
            foreach (var up in updateKeywords)
            {
                MBidKeyword mBidKeyword = new MBidKeyword();
                mBidKeyword.SetKeywordID(up.id);
                mBidKeyword.Pause = this.Pause;
                // Online maps to OnlineStatus.Fail, and every other status maps to Paused.
                mBidKeyword.OnlineStatus = mBidKeyword.Pause == QH360Enum.PauseStatus.Online ? QH360Enum.OnlineStatus.Fail : QH360Enum.OnlineStatus.Paused;
                updateBidKeywords.Add(mBidKeyword);
            }
            // Writes to the local store under a user-id key built from accountid, and returns that
            // update's result.
            return BBidKeywordBase.Update(new DBKey() { Type = DBType.UserId, Key = accountid.ToString() }, updateBidKeywords);
        }

        #endregion
    }
}
