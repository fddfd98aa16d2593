/*
 * Shows bidding statistics for one account or for all accounts, either for today or over all
 * history. The counts cover words, bids and steps, plus how many ranks and prices rose, fell or
 * held. A one-shot System.Threading.Timer fires at once, and loadDataViewTask re-arms it 3 seconds
 * after each run. The radio buttons switch isToday and queue an extra load on the thread pool.
 * AnsyLoadData builds the filter list, runs the query on a worker thread it waits for, and posts
 * the result to the UI thread for SetValueForControl. isToday, IsBusy and displayToday are read
 * and written from these different threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Pro.Bll;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.PromotePlatformQH360;
using Pro.ProjectInterfaces;
using Pro.ProBiddingAd.QH360.Common;
using Pro.ProBiddingAd.Common;
using Pro.Model.Bidding;
using Pro.Bll.Bidding;
using Pro.Analytics;
using System.Threading;

namespace Pro.ProBiddingAd.QH360.Editor
{
    public partial class BiddingDetails : FixedWindow
    {
        #region 全局变量
        /// <summary>
        /// When true, the query is limited to rows whose FinishDate falls on the current day. When
        /// false, no date filter is added.
        /// </summary>
        private bool isToday = true;
        /// <summary>
        /// A Type of Accounts means Key holds a numeric account id that scopes the query. Any other
        /// type shows all accounts.
        /// </summary>
        private DBKey DBKey;
        private string AccountName;
        /// <summary>
        /// 今日统计数据
        /// </summary>
        private MBidAnalyticViewDisplayCount displayToday;
        /// <summary>
        /// 历史统计数据
        /// </summary>
        private MBidAnalyticViewDisplayCount displayHistory;  
        /// <summary>
        /// 判断界面是否正在忙
        /// </summary>
        private bool IsBusy;
        /// <summary>
        /// 3s定时刷新
        /// </summary>
        private System.Threading.Timer timertaskrefresh;
        /// <summary>
        /// 后台线程加载界面数据
        /// </summary>
        private Thread tLoadData;
        #endregion

        public BiddingDetails(DBKey dbKey, string accountname)
        {
            #region 初始化界面
            this.InitializeComponent();
            #endregion
            #region 传入参数
            this.DBKey = dbKey;
            this.AccountName = accountname;
            #endregion

            #region 界面控件事件
            this.Loaded += new RoutedEventHandler(BiddingDetails_Loaded);
            this.RadioButton_History.Checked += new RoutedEventHandler(RadioButton_History_Checked);
            this.RadioButton_Today.Checked += new RoutedEventHandler(RadioButton_Today_Checked);
            this.Closed += new EventHandler(BiddingDetails_Closed);
            #endregion

            #region 将可以处理的事情放后
            TextBlock_AccountName.Text = AccountName;
            // The due time is 0 and the period is Infinite, so the callback runs once right away
            // on a pool thread. Every later run is scheduled by loadDataViewTask itself.
            timertaskrefresh = new System.Threading.Timer(loadDataViewTask, null, 0, Timeout.Infinite);
            // Without an account key the label reads all accounts, and AnsyLoadData adds no
            // AccountId filter.
            if (DBKey.Type != DBType.Accounts)
            {
                TextBlock_AccountName.Text = "全部账户";
            }
            #endregion
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BiddingDetails_Closed(object sender, EventArgs e)
        {
            if (timertaskrefresh != null)
            {
                // Clearing the field makes loadDataViewTask skip its Change call, so the timer is
                // not re-armed after its current run.
                timertaskrefresh = null;
            }
        }

        /// <summary>
        /// Runs the query on a worker thread but joins it, so the caller blocks until the query
        /// ends; radio button clicks therefore call it from a pool thread.
        /// </summary>
        private void AnsyLoadData()
        {
            try
            {
                IsBusy = true;

                tLoadData = new Thread(() =>
                    {
                        try
                        {
                            List<SqlWhere> plist = new List<SqlWhere>();
                            if (isToday)
                            {

                                // The range runs from today's date to tomorrow's, both formatted
                                // yyyy-MM-dd. For example, a run on day D gives the pair (D, D+1).
                                plist.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.AND,
                                    Search = SearchSign.Between,
                                    ColumnName = "FinishDate",
                                    Value = new object[] { System.DateTime.Now.ToString("yyyy-MM-dd"), System.DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") }
                                });
                            }

                            if (DBKey.Type == DBType.Accounts)
                            {
                                // If Key is not numeric, Convert.ToInt64 throws, the inner catch
                                // logs the error and displayToday keeps its previous value.
                                plist.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.AND,
                                    Search = SearchSign.Equal,
                                    ColumnName = "AccountId",
                                    Value = Convert.ToInt64(DBKey.Key)
                                });
                            }

                            // The query always targets DBType.DB. Account scope comes only from
                            // the filter list, so in history mode for all accounts the list is
                            // empty and nothing is filtered. If this call throws, displayToday
                            // keeps its last result and the labels redraw the old counts; only
                            // before any success is it null.
                            displayToday = Pro.Bll.Bidding.BTask.GetBidAnalyticViewDisplayCount(new DBKey()
                                                                                            {
                                                                                                Type = DBType.DB
                                                                                            }, plist);
                        }
                        catch (System.Threading.ThreadAbortException)
                        {
                        }
                        catch (Exception ex)
                        {
                            ((Pro.Log.MyLogParent)Pro.Log.MyLog.Bidding).Print.Error("调价详情异常", ex);
                        }
                    });
                // A background thread does not keep the process alive on exit.
                tLoadData.IsBackground = true;
                tLoadData.Start();
                // Join blocks until the query ends, so displayToday is set before the UI update is
                // posted.
                tLoadData.Join();
                // Labels are updated on the UI thread; a null result, from a logged
                // error, resets every label to zero.
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    SetValueForControl(displayToday);
                }));
            }
            catch (Exception ex)
            {
                ((Pro.Log.MyLogParent)Pro.Log.MyLog.Bidding).Print.Error("调价详情外部异常", ex);
            }
            finally
            {
                // IsBusy is cleared here even if starting the worker thread or posting the update
                // throws.
                IsBusy = false;
            }
        }

        private void loadDataViewTask(object state)
        {
            // The next run is scheduled 3000 ms after this one ends. Timer runs therefore never
            // overlap, and a slow query stretches the gap between loads.
            int interval = 3000;
            try
            {
                // If a radio button load is still running, this tick is skipped, but the timer is
                // still re-armed.
                if (!IsBusy)
                    AnsyLoadData();
            }
            catch (Exception ex)
            {
                ((Pro.Log.MyLogParent)Pro.Log.MyLog.Bidding).Print.Error("Pro.ProBiddingAd.QH360.Editor.BiddingDetails.loadDataViewTask() is error", ex);
            }
            finally
            {
                if (timertaskrefresh != null)
                {
                    timertaskrefresh.Change(interval, Timeout.Infinite);
                }
            }
        }

        public void BiddingDetails_UpdateBidAnalyticEvent(Pro.ProBiddingAd.Common.BidAnalyticEvent e)
        {

        }

        #region 单选框事件重新设定显示条件
        //今日
        private void RadioButton_Today_Checked(object sender, RoutedEventArgs e)
        {
            // isToday is set before the load is queued, so the worker's filter reads the new mode.
            isToday = true;
            ThreadPool.QueueUserWorkItem(o => AnsyLoadData());

        }
        //历史
        private void RadioButton_History_Checked(object sender, RoutedEventArgs e)
        {
            isToday = false;
            ThreadPool.QueueUserWorkItem(o => AnsyLoadData());
        }
        #endregion

        private void BiddingDetails_Loaded(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// 设置界面内容
        /// </summary>
        /// <param name="analyticViewDisplayModel"></param>
        private void SetValueForControl(MBidAnalyticViewDisplayCount analyticViewDisplayModel)
        {
                // Clearing first means a null model leaves every label at zero.
                ClearControlContent();
            if (analyticViewDisplayModel!=null)
            {
                // Each label shows its count followed by a unit suffix; for example, a
                // BiddingCountWord of 12 shows as "12个".
                AllWordCount.Content = analyticViewDisplayModel.BiddingCountWord + "个";
                BiddingTimes.Content = analyticViewDisplayModel.BiddingCountTimes + "次";
                BiddingCircleTimes.Content = analyticViewDisplayModel.BidLogCount + "步";
                WordRanking_Up.Content = analyticViewDisplayModel.RankUpCount + "个";
                WordRanking_Down.Content = analyticViewDisplayModel.RankLowCount + "个";
                WordRanking_Keep.Content = analyticViewDisplayModel.RankFixedCount + "个";
                Price_Up.Content = analyticViewDisplayModel.PriceUpCount + "个";
                Price_Down.Content = analyticViewDisplayModel.PriceLowCount + "个";
                Price_Keep.Content = analyticViewDisplayModel.PriceFixedCount + "个";
            }
        }

        /// <summary>
        /// Each zero text uses the same unit suffix that SetValueForControl uses for its label.
        /// </summary>
        private void ClearControlContent()
        {
            AllWordCount.Content = "0个";
            BiddingTimes.Content = "0次";
            BiddingCircleTimes.Content = "0步";
            WordRanking_Up.Content = "0个";
            WordRanking_Down.Content = "0个";
            WordRanking_Keep.Content = "0个";
            Price_Up.Content = "0个";
            Price_Down.Content = "0个";
            Price_Keep.Content = "0个" ;
        }
    }
}
