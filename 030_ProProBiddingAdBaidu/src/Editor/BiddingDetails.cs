/*
 * Shows bidding statistics for one account plan, or for all accounts, in a window that refreshes
 * itself. A System.Threading.Timer fires at once and then every 3 seconds into loadDataViewTask,
 * which skips the tick while a load is running and otherwise calls AnsyLoadData. AnsyLoadData
 * queries the counts on a worker thread, waits for it, then posts SetValueForControl to the UI
 * dispatcher. The Today and History radio buttons set isToday and start an extra load from the
 * thread pool, and closing the window disposes the timer, which ends the cycle.
 */
using System;
using Pro.Common;
using Pro.Model;
using Pro.ProjectInterfaces;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Pro.Log;
using System.Windows.Controls;
using System.Windows.Threading;
using Pro.ProBiddingAd.Common;
using Pro.Model.Bidding;
using Pro.Common.Extensions;
using Pro.Bll.Bidding;

namespace Pro.ProBiddingAd.Baidu.Editor
{
    /// <summary>
    /// 消费详情
    /// </summary>
    public partial class BiddingDetails : FixedWindow
    {
        private DBKey DBKey;
        private string AccountName;
        private MBidAnalyticViewDisplayCount displayToday;
        private MBidAnalyticViewDisplayCount displayHistory;
        /// <summary>
        /// AnsyLoadData sets this to true for its whole run, including the wait on the worker
        /// thread. Only the timer callback reads it, so a load started by a radio button can
        /// overlap a timer load.
        /// </summary>
        private bool IsBusy = false;

        private Timer timertaskrefresh;
        private Thread tLoadData;
        /// <summary>
        /// The radio handlers write this on the UI thread, and the worker thread reads it when it
        /// builds the filters. True adds the today-only date filter, and false leaves the date
        /// range open.
        /// </summary>
        private bool isToday = true;

        public BiddingDetails(DBKey dbKey, string accountname)
        {
            InitializeComponent();

            this.DBKey = dbKey;
            this.AccountName = accountname;

            this.Loaded += new RoutedEventHandler(BiddingDetails_Loaded);
            RadioButton_History.Checked+= new RoutedEventHandler(RadioButton_History_Checked);
            RadioButton_Today.Checked += new RoutedEventHandler(RadioButton_Today_Checked);
          
            this.Closed += new EventHandler(BiddingDetails_Closed);
            // Shows the passed name first; the code below overwrites it for any key that is not an
            // AccountPlan.
            this.TextBlock_AccountName.Text = AccountName;

            //启动刷新下级面板视图
            this.timertaskrefresh = new Timer(new TimerCallback(this.loadDataViewTask), null, 0, Timeout.Infinite);

            //处理之前的遗留的界面为客户全部账户问题
            if (DBKey.Type != DBType.AccountPlan)
            {
                // For such keys AnsyLoadData also adds no AccountId filter, so the counts cover
                // every account.
                this.TextBlock_AccountName.Text = "全部账户";
            }
        }

        void BiddingDetails_Closed(object sender, EventArgs e)
        {
            // Stops the refresh cycle. A callback still running then gets ObjectDisposedException
            // when it re-arms, and loadDataViewTask swallows it.
            timertaskrefresh.Dispose();
        }

        /// <summary>
        /// 异步加载数据刷新视图
        /// </summary>
        private void AnsyLoadData()
        {
            try
            {
                // Cleared only in the finally below, after the worker thread has been joined, so a
                // timer tick cannot start a second load during this one.
                this.IsBusy = true;
                this.tLoadData = new Thread(() =>
                    {
                        try
                        {
                            // The filters are joined with And. With isToday false and a key that
                            // is not an AccountPlan, the list stays empty and the query has no
                            // filter.
                            List<SqlWhere> lis = new List<SqlWhere>();
                            if (isToday)
                            {
                                SqlWhere sw = new SqlWhere();
                                sw.Connection = ConnectionSign.And;
                                sw.Search = SearchSign.Between;
                                sw.ColumnName = "FinishDate";
                                // The range runs between today's and tomorrow's date strings in
                                // yyyy-MM-dd form. For example, run on the 5th of a month it
                                // covers the 5th up to the 6th, so only rows finished today are
                                // counted.
                                sw.Value = new object[] { DateTime.Now.ToString("yyyy-MM-dd"), DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") };
                                lis.Add(sw);
                            }
                            if (DBKey.Type == DBType.AccountPlan)
                            {
                                // AccountId is compared as a long, so DBKey.Key must hold a
                                // numeric id. A non-numeric key makes Convert.ToInt64 throw, the
                                // catch below logs it, and displayToday keeps its previous value.
                                lis.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,//这个多余，为了不影响以前代码给上
                                    Search = SearchSign.EqualValue,
                                    ColumnName = "AccountId",
                                    Value = Convert.ToInt64(DBKey.Key)
                                });
                            }
                            // The result goes into displayToday whichever mode is selected, and
                            // the refresh below always reads that field.
                            this.displayToday = BTask.GetBidAnalyticViewDisplayCount(new DBKey()
                            {
                                Type = DBType.Bidding
                            }, lis);
                        }
                        catch (System.Threading.ThreadAbortException)
                        {

                        }
                        catch (Exception ex)
                        {
                            // Query errors are logged and swallowed, and the view is still
                            // refreshed with whatever displayToday holds.
                            MyLog.Bidding.Print.Error("调价详情异常", ex);
                        }
                        return;
                    });
                this.tLoadData.IsBackground = true;
                this.tLoadData.Start();
                // Join blocks the caller until the query ends, so displayToday is set before the
                // refresh below is posted. RadioButton handlers therefore call it from a pool
                // thread.
                this.tLoadData.Join();

                //刷新数据到视图中
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Posted to the dispatcher because only the UI thread may change the WPF
                    // controls, and this method runs on timer or pool threads.
                    this.SetValueForControl(this.displayToday);
                }));
            }
            catch(Exception ex)
            {
                MyLog.Bidding.Print.Error("调价详情外部异常", ex);
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// 拉取数据刷新视图任务
        /// </summary>
        /// <param name="state"></param>
        private void loadDataViewTask(object state)
        {
            // Delay in milliseconds before the next timer run.
            int newtaskstartduration = 3 * 1000;
            try
            {
                if (this.IsBusy)
                {
                    // A tick that finds a load running does nothing except re-arm in the finally.
                    return;
                }
                AnsyLoadData();
            }
            catch (Exception exp)
            {
                MyLog.Bidding.Print.Error("Pro.ProBiddingAd.Baidu.Editor.BiddingDetails.loadDataViewTask() is error", exp);
            }
            finally
            {
                // Re-armed on every path, including skip and exception, for one more run 3000 ms
                // from now, until the window closes and disposes the timer.
                try
                {
                    timertaskrefresh.Change(newtaskstartduration, Timeout.Infinite);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// SEM更新APP时（比如：升级刷新等处理）
        /// </summary>
        /// <param name="e"></param>
        public void BiddingDetails_UpdateBidAnalyticEvent(BidAnalyticEvent e)
        {
        }

     

        /// <summary>
        /// 今日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Today_Checked(object sender, RoutedEventArgs e)
        {
            isToday = true;
            // Starts a load at once in the new mode instead of waiting up to 3 seconds for the
            // timer.
            ThreadPool.QueueUserWorkItem(o => this.AnsyLoadData());
        }

        /// <summary>
        /// 历史
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_History_Checked(object sender, RoutedEventArgs e)
        {
            // Same as the Today handler but without the date filter, so the counts cover all
            // finish dates.
            isToday = false;
            ThreadPool.QueueUserWorkItem(o => this.AnsyLoadData());
        }
        /// <summary>
        /// 窗体加载  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BiddingDetails_Loaded(object sender, RoutedEventArgs e)
        {
        }

     
        /// <summary>
        /// 设置控件内容
        /// </summary>
        /// <param name="analyticViewDisplayModel"></param>
        private void SetValueForControl(MBidAnalyticViewDisplayCount analyticViewDisplayModel)
        {
            // Resets every label to zero first, so a null result shows zeros instead of the
            // previous numbers.
            this.ClearControlContent();
            if (analyticViewDisplayModel != null)
            {
                this.AllWordCount.Content = analyticViewDisplayModel.BiddingCountWord.ToString() + "个";
                this.BiddingTimes.Content = analyticViewDisplayModel.BiddingCountTimes.ToString() + "次";
                // BidLogCount is the only count shown with the 步 suffix.
                this.BiddingCircleTimes.Content = analyticViewDisplayModel.BidLogCount.ToString()+"步";
                this.WordRanking_Up.Content = analyticViewDisplayModel.RankUpCount.ToString() + "个";
                this.WordRanking_Down.Content = analyticViewDisplayModel.RankLowCount.ToString() + "个";
                this.WordRanking_Keep.Content = analyticViewDisplayModel.RankFixedCount.ToString() + "个";
                this.Price_Up.Content = analyticViewDisplayModel.PriceUpCount.ToString() + "个";
                this.Price_Down.Content = analyticViewDisplayModel.PriceLowCount.ToString() + "个";
                this.Price_Keep.Content = analyticViewDisplayModel.PriceFixedCount.ToString() + "个";
            }
        }

        private void ClearControlContent()
        {
            this.AllWordCount.Content = "0个";
            this.BiddingTimes.Content = "0次";
            this.BiddingCircleTimes.Content = "0步";
            this.WordRanking_Up.Content ="0个";
            this.WordRanking_Down.Content ="0个";
            this.WordRanking_Keep.Content = "0个";
            this.Price_Up.Content ="0个";
            this.Price_Down.Content = "0个";
            this.Price_Keep.Content ="0个";
        }
    }
}
