/*
 * Fills three WPF labels with bidding counts worked out on a background thread. The first is the
 * number of bidding rules; the other two count the tasks that belong to those rules, split by
 * state. AsyncSetBidLabCount bundles the labels and starts the thread. SetBidLabCount runs the
 * queries once per call and writes each label through its Dispatcher, because the labels belong to
 * the UI thread.
 */
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using Pro.Bll.Bidding;

namespace Pro.ProBiddingAd.Shenma.Common
{
    /// <summary>
    /// 设置Label值
    /// </summary>
    public class SetTaskRunDisplayCount
    {
        /// <summary>
        /// 设置Label值
        /// </summary>
        /// <param name="myLabelAllCount"></param>
        /// <param name="myLabelRunCount"></param>
        public static void AsyncSetBidLabCount(Label AllCount, Label RunCount, Label FinishCount)
        {
            var myList = new List<Label>();
            myList.Add(AllCount);
            myList.Add(RunCount);
            myList.Add(FinishCount);
            // The database queries run off the UI thread, and because the thread is a background
            // thread it does not keep the process alive at exit.
            new Thread(new ParameterizedThreadStart(SetBidLabCount)) { IsBackground = true }.Start(myList);
        }
        /// <summary>
        /// 监控线程
        /// </summary>
        /// <param name="ListLab"></param>
        private static DBKey mBiddingKey = new DBKey { Type = DBType.Bidding, Key = string.Empty };
        private static void SetBidLabCount(object ListLab)
        {
            try
            {
                var myLableList = ListLab as List<Label>;
                // The worker expects exactly three labels, in the order all, running, finished.
                // Any other input ends it silently.
                if (myLableList == null || myLableList.Count != 3)
                {
                    return;
                }
                ////先获取竞价规则
                BBidding _bll = new BBidding();
                // These are the UUIDs of the bidding rules. Their count goes to the first label,
                // and the list itself scopes both task counts below.
                var _BiddingRule = _bll.GetListbiddinguuid(mBiddingKey);
                int _BiddingRuleCount = _BiddingRule.Count;
                BTask _bllt = new BTask();
                SqlWhere whered = new SqlWhere();
                whered.Connection = ConnectionSign.AND;
                whered.ColumnName = ETask.State.ToString();
                // First count: tasks whose State is tested with SearchSign.NoCategory over "0" and
                // "1" and whose BiddingUUID is one of the rule UUIDs. This number goes to the
                // third label.
                whered.Search = SearchSign.NoCategory;
                whered.Value = new string[] { "0", "1" };
                SqlWhere whereUUID = new SqlWhere();
                whereUUID.Connection = ConnectionSign.AND;
                whereUUID.ColumnName = ETask.BiddingUUID.ToString();
                whereUUID.Search = SearchSign.Category;
                whereUUID.Value = _BiddingRule.ToArray();
                int _BTaskCount = _bllt.GetCount(mBiddingKey, new List<SqlWhere>() { whered, whereUUID });

                // Second count: the same UUID filter, but the state values are tested with
                // SearchSign.Category. This number goes to the second label.
                SqlWhere whered1 = new SqlWhere();                
                whered1.ColumnName = ETask.State.ToString();
                whered1.Search = SearchSign.Category;
                whered1.Value = new string[] { "0", "1" };
                SqlWhere whereUUID1 = new SqlWhere();
                whereUUID1.Connection = ConnectionSign.AND;
                whereUUID1.ColumnName = ETask.BiddingUUID.ToString();
                whereUUID1.Search = SearchSign.Category;
                whereUUID1.Value = _BiddingRule.ToArray();

                int _BTaskRunCount = _bllt.GetCount(mBiddingKey, new List<SqlWhere>() { whered1, whereUUID1 });
                if (myLableList[0] != null)
                {
                    // Dispatcher.Invoke runs the assignment on the label's own UI thread and waits
                    // for it to finish; setting Content directly from this worker thread would
                    // throw. A null label is skipped.
                    myLableList[0].Dispatcher.Invoke(new Action(() => { myLableList[0].Content = _BiddingRuleCount.ToString(); }), new object[0]);
                }
                if (myLableList[1] != null)
                {
                    myLableList[1].Dispatcher.Invoke(new Action(() => { myLableList[1].Content = _BTaskRunCount.ToString(); }), new object[0]);
                }
                if (myLableList[2] != null)
                {
                    myLableList[2].Dispatcher.Invoke(new Action(() => { myLableList[2].Content = _BTaskCount.ToString(); }), new object[0]);
                }
            }
            catch(Exception ex)
            {
                // If any query or dispatch fails, the error is logged and the labels keep their
                // previous text.
                MyLog.BiddingBaidu.Print.Error("设置竞价运行任务统计时出错：", ex);
            }

        }
    }
}
