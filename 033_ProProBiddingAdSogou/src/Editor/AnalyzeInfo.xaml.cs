/*
 * Shows a read-only summary of one bidding entry: keyword, account, rules and status in text
 * blocks, a price line for the bidding's start day, and a list of that day's task logs. The
 * constructor stores the bidding id and the account settings. On load, SetBidingInf fills the text
 * and sets _dt to the start date; only then are the task logs gathered and both views filtered to
 * the window from _dt up to one day later. Every data call passes the same DBKey, so all lookups
 * go to the same bidding store.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;
using MelriRio.Chart;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.ProjectInterfaces;
using Pro.Model.Bidding;
using Pro.Bll.Bidding;
using Pro.Model;

namespace Pro.ProBiddingAd.Sogou.Editor
{
    /// <summary>
    /// AnalyzeInfo.xaml 的交互逻辑
    /// </summary>
    public partial class AnalyzeInfo : FixedWindow
    {
        #region 私有成员
        /// <summary>
        /// 搜索引擎类型
        /// </summary>
        private DBKey mBiddingDbKey = new DBKey() { Type = Pro.Model.DBType.BiddingSogou, Key = string.Empty };

        #endregion
        /// <summary>
        /// The bidding id used for the bidding, rules and task lookups.
        /// </summary>
        private string _uuid;
        /// <summary>
        /// Searched by account id to find the account's display name.
        /// </summary>
        private List<ISettingItem> _settings;
        private MelriRio.Chart.ChartLine poly;// 多边形
        /// <summary>
        /// Midnight of the bidding's start date; the chart and list filters depend on it, so
        /// SetBidingInf must set it before they run.
        /// </summary>
        private DateTime _dt;
        /// <summary>
        /// 构造函数
        /// </summary>
        public AnalyzeInfo(string uuid, List<ISettingItem> settings)
        {
            InitializeComponent();
            _settings = settings;
            _uuid = uuid;

            PriceDailyChart.Reset();

            // 无关联线段绘制
            poly = PriceDailyChart.CreateLineSegments();
            poly.IsDashed = false;
            poly.IsHitTest = true;
            poly.LineThickness = 1.5;
            poly.ShowPoints = true;
        }

        private void FixedWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Must run first because it sets _dt, which both filters below use; a missing bidding
            // throws from here and stops the load.
            SetBidingInf();

            List<MTask> mTasks = BTask.GetTaskuuidByBiddinguuid(mBiddingDbKey, _uuid);
            List<MTaskLog> mtTaskLogMax = new List<MTaskLog>();
            List<MTaskLog> mTaskLogs_Daily = new List<MTaskLog>();
            foreach (var mtask in mTasks)
            {
                List<MTaskLog> logList = BTaskLog.GetTaskLogListByTaskuuid(mBiddingDbKey, mtask.Taskuuid);
                if (logList == null || logList.Count <= 0)
                {
                    continue;
                }
                // Only each task's last log feeds the chart, giving one point per task, while the
                // list gets all of them.
                mtTaskLogMax.Add(logList[logList.Count - 1]);
                mTaskLogs_Daily.AddRange(logList);
            }
            SetAxisPoints(mtTaskLogMax);
            // This list holds every log of the tasks, so the price list view shows each change.
            SetTaskLogList(mTaskLogs_Daily);
        }

        /// <summary>
        /// 设置正常调价信息
        /// </summary>
        private void SetBidingInf()
        {
            var myBidInf = BBidding.GetMBidding(mBiddingDbKey, _uuid);
            if (myBidInf == null)
            {
                throw new Exception("查看调价信息失败！");
            }
            // Compares the setting's AccountID string with the bidding's numeric id as text, for
            // example 12345 and "12345"; the lines below need a match.
            var accountInf = _settings.Find(si => si.AccountID.Equals(myBidInf.AccountId.ToString()));
            TitleBlock.Inlines.Add(new Run(" " + myBidInf.Keyword + accountInf.AccountName) { FontSize = 15, FontWeight = FontWeights.Bold });
            TitleBlock.Inlines.Add(new Run(" (" + myBidInf.StartDate.ToString("yyyy.MM.dd HH:mm:ss") + "——" + myBidInf.EndDate.ToString("yyyy.MM.dd HH:mm:ss") + ")"));
            _dt = myBidInf.StartDate.Date;
            MatchType.Inlines.Add(new Run(" " + MatchTypeToString(myBidInf.MatchType)));
            Quality.Inlines.Add(new Run(" " + myBidInf.QualityScope.ToString() + "颗星"));
            CurrentPrice.Inlines.Add(new Run(" " + myBidInf.CurrentPrice.ToString("0.##") + "元"));

            string postionstr = RankToString(myBidInf.CurrentPostion);
            // A rank of 0 or 999 is shown as "无"; otherwise the position word comes before the
            // number, so Left with rank 3 gives "左3".
            if (myBidInf.CurrentRank == 0 || myBidInf.CurrentRank == 999)
            {
                postionstr = "无";
            }
            else
            {
                postionstr += myBidInf.CurrentRank.ToString();
            }
            CurrentRank.Inlines.Add(new Run(" " + postionstr));
            Account.Inlines.Add(new Run(" " + accountInf.AccountName));
            Plan.Inlines.Add(new Run(" " + myBidInf.Campaign));
            Group.Inlines.Add(new Run(" " + myBidInf.AdGroupName));
            Idea.Inlines.Add(new Run(" "));
            var myBidingRules = myBidInf.Rule;
            if (myBidingRules == null)
            {
                // When the bidding record carries no rules, a separate rules lookup is tried;
                // without rules, the target, price and mode fields stay empty.
                myBidingRules = BBiddingRules.GetMBiddingRules(this.mBiddingDbKey, _uuid);
            }
            if (myBidingRules != null)
            {
                string _targetRank = myBidingRules.Type.GetAttachBinderData();
                _targetRank += " ";
                if (!string.IsNullOrEmpty(myBidingRules.RivalUrl))
                {
                    _targetRank += myBidingRules.RivalUrl;
                }
                // Example: begin 2 and end 5 give ",第2~5名"; end 3 with begin 3 or higher gives
                // ",第3名"; end 0 adds nothing.
                if (myBidingRules.AdRankEnd != 0 && myBidingRules.AdRankEnd > myBidingRules.AdRankBegin)
                {
                    _targetRank += ",第" + myBidingRules.AdRankBegin.ToString() + "~" + myBidingRules.AdRankEnd.ToString() + "名";
                }
                else if (myBidingRules.AdRankEnd != 0)
                {
                    _targetRank += ",第" + myBidingRules.AdRankEnd.ToString() + "名";
                }

                //地域
                int nAreaID = 0;
                string _region = string.Empty;
                // The region text is filled only when the stored region parses as an integer;
                // otherwise it stays blank.
                if (int.TryParse(myBidingRules.Region, out nAreaID))
                {
                    _region = API.Sogou.RegionBiddingManager.GetRegionText(nAreaID.ToString());
                }

                //虚高价格
                string _fakePrice = "未设置";
                // Fixed amounts are rounded to two decimals, so 1.256 shows as "1.26元"; ratios are
                // stored as fractions, so 0.5 shows as "50%".
                if ((long)EVirtualType.固定虚高 == myBidingRules.VirtualHeightType)
                {
                    _fakePrice = "固定虚高 " + Math.Round(myBidingRules.VirtualHeight, 2) + "元";
                }
                else if ((long)EVirtualType.比例虚高 == myBidingRules.VirtualHeightType)
                {
                    _fakePrice = "比例虚高 " + myBidingRules.VirtualHeight * 100 + "%";
                }

                //调价模式
                string _mode = string.Empty;
                string _interval = string.Empty;

                // Only regular and super modes show an interval; any other type leaves both mode
                // and interval blank.
                switch (myBidInf.Ways)
                {
                    case BidingType.RegularBiding:
                        _mode = "精准调价";
                        _interval = myBidingRules.ScheduleInterval + "分钟";
                        break;
                    case BidingType.Once:
                        _mode = "单次调价";
                        break;
                    case BidingType.Fast:
                        _mode = "极速调价";
                        break;
                    case BidingType.Super:
                        _mode = "超级调价";
                        _interval = myBidingRules.ScheduleInterval + "分钟";
                        break;
                }
                TargetRank.Inlines.Add(new Run(" " + _targetRank));
                HighestPrice.Inlines.Add(new Run(" " + myBidingRules.MaxBid.ToString("0.##") + "元"));
                RegionSetting.Inlines.Add(new Run(" " + _region));
                FakePrice.Inlines.Add(new Run(" " + _fakePrice));
                ChangeMode.Inlines.Add(new Run(" " + _mode));
                Interval.Inlines.Add(new Run(" " + _interval));
                Exceptions.Inlines.Add(new Run(" " + myBidInf.BiddingStatus.GetAttachBinderData()));
                NotReached.Inlines.Add(new Run(" " + myBidingRules.Strategy.GetAttachBinderData()));
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="lastLogs"> </param>
        private void SetAxisPoints(List<MTaskLog> lastLogs)
        {
            // Clears the chart, then builds a fresh line for this day's points.
            PriceDailyChart.Reset();
            // 无关联线段绘制
            var poly = PriceDailyChart.CreateLineSegments();
            poly.IsDashed = false;
            poly.IsHitTest = true;
            poly.LineThickness = 1.5;
            poly.ShowPoints = true;
            // Uses the same day window as the list, from _dt up to one day later.
            List<MTaskLog> mTaskLogs_Daily = lastLogs.FindAll(mtl => mtl.CreateTime >= _dt && mtl.CreateTime < _dt.AddDays(1));
            // N logs give N-1 segments, joined in list order, which is the order of the task
            // lookup; fewer than two logs draw nothing.
            for (int i = 0; i < mTaskLogs_Daily.Count - 1; i++)
            {
                var first = new System.Windows.Point(TimeToDouble(mTaskLogs_Daily[i].CreateTime), mTaskLogs_Daily[i].CurrentPrice);
                var second = new System.Windows.Point(TimeToDouble(mTaskLogs_Daily[i + 1].CreateTime), mTaskLogs_Daily[i + 1].CurrentPrice);
                // ARGB 255,255,255,0 is opaque yellow.
                poly.AddSegment(first, second, System.Windows.Media.Color.FromArgb(255, 255, 255, 0));
            }
            PriceDailyChart.AddPrimitive(poly);
            PriceDailyChart.Title = "测试图表控件";
            PriceDailyChart.XAxisTitle = "时间";
            PriceDailyChart.YAxisTitle = "出价";
            PriceDailyChart.RedrawPlotLines();
        }

        /// <summary>
        /// 转化匹配方式
        /// </summary>
        private string MatchTypeToString(int matchtype)
        {
            string _matchtypeStr = string.Empty;
            switch (matchtype)
            {
                // 0 maps to exact match and 1 to broad match; any other value yields an empty
                // string.
                case 0:
                    _matchtypeStr = "精确匹配";
                    break;
                case 1:
                    _matchtypeStr = "广泛匹配";
                    break;
            }
            return _matchtypeStr;
        }
        /// <summary>
        /// 排名转为中文
        /// </summary>
        private string RankToString(EPostionType pType)
        {
            // Any position other than left or right keeps the default "无".
            string rateStr = "无";
            switch (pType)
            {
                case EPostionType.Left:
                    rateStr = "左";
                    break;
                case EPostionType.Right:
                    rateStr = "右";
                    break;
            }
            return rateStr;
        }

        private double TimeToDouble(DateTime time)
        {
            // Example: 14:45 maps to 14.75; seconds and the date are dropped, which is why only
            // one day is plotted.
            return time.Hour + Convert.ToDouble(time.Minute) / 60;

        }

        /// <summary>
        /// 设置列表信息
        /// </summary>
        private void SetTaskLogList(List<MTaskLog> dailyLogs)
        {
            // Unlike the chart, this list shows every log of each task in the day window, not just
            // the last one.
            MyListView.DataContext = dailyLogs.FindAll(mtl => mtl.CreateTime >= _dt && mtl.CreateTime < _dt.AddDays(1));
        }
    }
}
