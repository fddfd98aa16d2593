/*
 * Changes the match type of a batch of keywords on a remote search-ad account and copies the
 * result into local data. EditKeywordMatchType creates a task whose worker, _Task_Match_Excute,
 * unpacks the key, id list and type. _Task_WebSubmitPrice then splits the ids into groups of up to
 * 500 and passes each group to _Web_Keyword_Update. That method calls the CpcService update,
 * retries on a bad status and writes the returned match types locally. The static _task field is
 * shared state: the batching loop reports progress through it, so it has to be assigned before the
 * task starts.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Pro.Bidding.Common;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.Controls.ProgressBar;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Model.BidData;
using Pro.Bidding.SQLite;
using Pro.Common;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    public class EditorMathTypeCommand
    {
        /// <summary>
        /// Assigned by EditKeywordMatchType before Excute; the batching loop reports progress
        /// through this field, not through the worker's parameter.
        /// </summary>
        private static Pro.Bidding.Common.TaskCommand _task = null;
        /// <summary>
        /// Returns true once the progress dialog closes, whatever the submission outcome, and false
        /// only when the task can't be created or starting it throws. The id list passed in is
        /// emptied by the batching loop.
        /// </summary>
        public static bool EditKeywordMatchType(DBKey aKey, List<long> dicKeywodInfo, SogouEnum.MatchType type)
        {
            try
            {
                _task = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "提交搜索匹配方式修改数据", "数据提交", _Task_Match_Excute, true, false);
                if (_task == null)
                {
                    MessageDialog.Show("启动服务失败", "提示", MessageBoxButton.OK);
                    return false;
                }

                // The progress bar is built on the task before the task starts, and ShowDialog
                // blocks this call until the dialog closes.
                EditorProgressBar _ProgressBar = new EditorProgressBar(_task, 500, null);

                _task.Excute(aKey, dicKeywodInfo, type);
                _ProgressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        private static void _Task_Match_Excute(TaskCommand _Task, params object[] Params)
        {
            // flag stays false when cancellation or an exception cuts the run short, so the
            // finally block completes the task with false.
            bool flag = false;
            try
            {
                if (_Task.IsCancel)
                {
                    _Task.Complate();
                    return;
                }
                // Params must follow the Excute order: key, id list, match type. A missing or
                // mistyped third item throws in the unboxing cast and lands in the catch.
                DBKey aKey = Params[0] as DBKey;
                List<Int64> dicKeywodInfo = Params[1] as List<Int64>;
                SogouEnum.MatchType type = (SogouEnum.MatchType)Params[2];

                flag = _Task_WebSubmitPrice(aKey, dicKeywodInfo, type);
                // Refreshes the bound data for the account after every submission that does not
                // throw.
                BBidKeyword.BindingDataUpdate(aKey);

            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error("提交搜索匹配方式修改数据异常", ex);
                Application.Current.Dispatcher.Invoke(() =>
               MessageDialog.Show("服务未启动，请启动服务后重试", "提示", MessageBoxButton.OK));
            }
            finally
            {
                if (flag == true)
                {
                    _Task.Complate(true);
                }
                else
                {
                    _Task.Complate(false);
                }
            }

        }
        private static bool _Task_WebSubmitPrice(DBKey aKey, List<Int64> lstKeywordId, SogouEnum.MatchType type)
        { 
            // A null or empty list counts as success and sends nothing.
            if (lstKeywordId == null || (!(lstKeywordId.Count > 0))) return true;

            int Count = 0;
            int SumCount = lstKeywordId.Count;
            // Each pass removes up to 500 ids from the front of the list. For example, 1,200 ids
            // go out as 500, 500 and 200, and progress is reported as 500, 1000 and 1200 of 1200.
            do
            {
                List<Jwsem.sogouapi.Model.cpcType> lstCpcTypes = new List<Jwsem.sogouapi.Model.cpcType>();
                for (int i = 0; i < 500; i++)
                {
                    if (!(lstKeywordId.Count > 0)) break;

                    Jwsem.sogouapi.Model.cpcType cpcType = new Jwsem.sogouapi.Model.cpcType();
                    cpcType.cpcId = lstKeywordId[0];
                    cpcType.matchType = (int)type;
                    lstCpcTypes.Add(cpcType);
                    lstKeywordId.RemoveAt(0);
                }

                Count += lstCpcTypes.Count;
                // The 200 ms pause follows only a batch whose local update succeeded; a failed
                // remote update throws out of this loop.
                if (_Web_Keyword_Update(aKey.Key.ToLong(), lstCpcTypes))
                    System.Threading.Thread.Sleep(200);
                _task.Report(Count, SumCount, "数据提交", null);

            } while (lstKeywordId.Count > 0);
            return true;
        }
        private static bool _Web_Keyword_Update(long accId, List<Jwsem.sogouapi.Model.cpcType> cpcTypes)
        {
            if (accId <= 0) throw new Exception("accId不正确" + accId);
            if (cpcTypes == null || (!(cpcTypes.Count > 0))) return true;

            Jwsem.sogouapi.ApiHeader header = AppGlobal.GetAuthHeader(accId);
            Jwsem.sogouapi.Api.CpcService api = new Jwsem.sogouapi.Api.CpcService(header);

            Jwsem.sogouapi.Model.cpcUpdateCpcReq req = new Jwsem.sogouapi.Model.cpcUpdateCpcReq() { cpcTypes = cpcTypes };
            var rstcat = api.updateCpc(req);
            int x = 0;
            // Repeats the call up to three more times while the status is not OK; a null first
            // result also enters the loop.
            while (rstcat == null || (!(rstcat.status == Jwsem.sogouapi.MyEnum.ResultStatus.OK)) && x < 3)
            {
                rstcat = api.updateCpc(req);
                if (rstcat.status == Jwsem.sogouapi.MyEnum.ResultStatus.OK)
                {
                    break;
                }
                x++;
            }

            // After the retries, a non-OK status or an empty body becomes an exception, which ends
            // the whole submission at this batch.
            if (rstcat.status != Jwsem.sogouapi.MyEnum.ResultStatus.OK || rstcat.body == null) throw new Exception("更新cat失败：" + rstcat.desc);

            // Only the ids and match types echoed back by the service are stored, under a
            // RemoteServer DBKey built from the account id.
            List<MBidKeyword> mBidKeywords = new List<MBidKeyword>();
            foreach (var cpctype in rstcat.body.cpcTypes)
            {
                MBidKeyword _BidKeyword = new MBidKeyword();
                _BidKeyword.SetKeywordID(cpctype.cpcId);
                _BidKeyword.MatchType = (SogouEnum.MatchType)cpctype.matchType;
                mBidKeywords.Add(_BidKeyword);
            }

            return BBidKeyword.Update(new DBKey() { Type = DBType.RemoteServer, Key = accId.ToString() }, mBidKeywords);
        }
    }
}
