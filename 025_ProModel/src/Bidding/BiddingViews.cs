using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pro.Model.Bidding.Enum;

namespace Pro.Model.Bidding
{
    /// <summary>
    /// A bid task as the task grid shows it.
    /// </summary>
    public class MBidTaskView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        private string _taskuuid;
        public string Taskuuid { get { return _taskuuid; } set { _taskuuid = value; OnPropertyChanged("Taskuuid"); } }
        private string _keyWord;
        public string KeyWord { get { return _keyWord; } set { _keyWord = value; OnPropertyChanged("KeyWord"); } }
        private EPostionType _postionType;
        public EPostionType PostionType { get { return _postionType; } set { _postionType = value; OnPropertyChanged("PostionType"); } }
        private int _currentRank;
        public int CurrentRank { get { return _currentRank; } set { _currentRank = value; OnPropertyChanged("CurrentRank"); } }
        private double _price;
        public double Price { get { return _price; } set { _price = value; OnPropertyChanged("Price"); } }
        private int _priority;
        public int Priority { get { return _priority; } set { _priority = value; OnPropertyChanged("Priority"); } }
        private DateTime _beginTime;
        public DateTime BeginTime { get { return _beginTime; } set { _beginTime = value; OnPropertyChanged("BeginTime"); } }
        private DateTime _endtime;
        public DateTime Endtime { get { return _endtime; } set { _endtime = value; OnPropertyChanged("Endtime"); } }
        private ECompleteStatus _status;
        public ECompleteStatus Status { get { return _status; } set { _status = value; OnPropertyChanged("Status"); } }
    }

    /// <summary>
    /// One line of the bid log: its time (T) and text (N).
    /// </summary>
    public class MBiddingInfo
    {
        /// <summary>What was done.</summary>
        public Pro.Model.Analytics.EType T { get; set; }

        /// <summary>How many keywords it touched.</summary>
        public long N { get; set; }
    }

    /// <summary>
    /// A keyword's bid history, as the analysis grid shows it.
    /// </summary>
    public class BidAnalyticView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        private long _keywordId;
        public long KeywordId { get { return _keywordId; } set { _keywordId = value; OnPropertyChanged("KeywordId"); } }
        private string _keyword;
        public string Keyword { get { return _keyword; } set { _keyword = value; OnPropertyChanged("Keyword"); } }
        private EPostionType _currentPostion;
        public EPostionType CurrentPostion { get { return _currentPostion; } set { _currentPostion = value; OnPropertyChanged("CurrentPostion"); } }
        private int _currentRank;
        public int CurrentRank { get { return _currentRank; } set { _currentRank = value; OnPropertyChanged("CurrentRank"); } }
        private double _currentPrice;
        public double CurrentPrice { get { return _currentPrice; } set { _currentPrice = value; OnPropertyChanged("CurrentPrice"); } }
        private DateTime _createTime;
        public DateTime CreateTime { get { return _createTime; } set { _createTime = value; OnPropertyChanged("CreateTime"); } }

        // The rest of the keyword's rule row that the analysis grids and their exports show.
        public string AdGroupName { get; set; }
        public string CampaignName { get; set; }
        public string Region { get; set; }
        public EBiddingWays Ways { get; set; }
        public int OrgPostion { get; set; }
        public int OrgRank { get; set; }
        public int PostionChange { get; set; }
        public double InitPrice { get; set; }
        public double MobilePrice { get; set; }
        public double InitMobilePrice { get; set; }
        public ECompleteStatus CompleteStatus { get; set; }
    }

    /// <summary>
    /// The remembered outcome of a bid rule: the price that reached a rank.
    /// </summary>
    public partial class MBidRankMemory
    {
        public string RankId { get; set; }
        public long KeywordId { get; set; }
        public int Device { get; set; }
        public int Region { get; set; }
        public string RuleFlag { get; set; }
        public double Price { get; set; }
        public int Postion { get; set; }
        public int Rank { get; set; }
        public int RankState { get; set; }
        public string FinishTaskuuid { get; set; }
        public DateTime UpdateDate { get; set; }
    }

    /// <summary>
    /// The totals of a bidder's log: keywords and rounds bid, log lines, and how often the rank
    /// and the price went up, down or stayed.
    /// </summary>
    public class MBidAnalyticViewDisplayCount
    {
        public int BiddingCountWord { get; set; }
        public int BiddingCountTimes { get; set; }
        public int BidLogCount { get; set; }
        public int RankUpCount { get; set; }
        public int RankLowCount { get; set; }
        public int RankFixedCount { get; set; }
        public int PriceUpCount { get; set; }
        public int PriceLowCount { get; set; }
        public int PriceFixedCount { get; set; }
    }
}
