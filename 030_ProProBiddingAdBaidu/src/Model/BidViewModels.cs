using System.ComponentModel;

namespace Pro.ProBiddingAd.Baidu.Model
{
    /// <summary>
    /// 竞价单次统计的显示：进度、调价与排名变化的计数、用时
    /// </summary>
    public class BidProgressViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        private string _AvgBiddingTime;
        public string AvgBiddingTime
        {
            get { return _AvgBiddingTime; }
            set { _AvgBiddingTime = value; OnPropertyChanged("AvgBiddingTime"); }
        }

        private string _BiddingTime;
        public string BiddingTime
        {
            get { return _BiddingTime; }
            set { _BiddingTime = value; OnPropertyChanged("BiddingTime"); }
        }

        private string _EndTime;
        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; OnPropertyChanged("EndTime"); }
        }

        private string _FailKWordNum;
        public string FailKWordNum
        {
            get { return _FailKWordNum; }
            set { _FailKWordNum = value; OnPropertyChanged("FailKWordNum"); }
        }

        private string _NewTotalPrice;
        public string NewTotalPrice
        {
            get { return _NewTotalPrice; }
            set { _NewTotalPrice = value; OnPropertyChanged("NewTotalPrice"); }
        }

        private string _OkKWordNum;
        public string OkKWordNum
        {
            get { return _OkKWordNum; }
            set { _OkKWordNum = value; OnPropertyChanged("OkKWordNum"); }
        }

        private string _OriginalTotalPrice;
        public string OriginalTotalPrice
        {
            get { return _OriginalTotalPrice; }
            set { _OriginalTotalPrice = value; OnPropertyChanged("OriginalTotalPrice"); }
        }

        private string _PauseKWordNum;
        public string PauseKWordNum
        {
            get { return _PauseKWordNum; }
            set { _PauseKWordNum = value; OnPropertyChanged("PauseKWordNum"); }
        }

        private string _PriceDownKWordNum;
        public string PriceDownKWordNum
        {
            get { return _PriceDownKWordNum; }
            set { _PriceDownKWordNum = value; OnPropertyChanged("PriceDownKWordNum"); }
        }

        private string _PriceUpKWordNum;
        public string PriceUpKWordNum
        {
            get { return _PriceUpKWordNum; }
            set { _PriceUpKWordNum = value; OnPropertyChanged("PriceUpKWordNum"); }
        }

        private string _PriceStayKWordNum;
        public string PriceStayKWordNum
        {
            get { return _PriceStayKWordNum; }
            set { _PriceStayKWordNum = value; OnPropertyChanged("PriceStayKWordNum"); }
        }

        private string _TotalPriceChange;
        public string TotalPriceChange
        {
            get { return _TotalPriceChange; }
            set { _TotalPriceChange = value; OnPropertyChanged("TotalPriceChange"); }
        }

        private string _TotalPriceDown;
        public string TotalPriceDown
        {
            get { return _TotalPriceDown; }
            set { _TotalPriceDown = value; OnPropertyChanged("TotalPriceDown"); }
        }

        private string _TotalPriceUp;
        public string TotalPriceUp
        {
            get { return _TotalPriceUp; }
            set { _TotalPriceUp = value; OnPropertyChanged("TotalPriceUp"); }
        }

        private string _RankDownKWordNum;
        public string RankDownKWordNum
        {
            get { return _RankDownKWordNum; }
            set { _RankDownKWordNum = value; OnPropertyChanged("RankDownKWordNum"); }
        }

        private string _RankFitKWordNum;
        public string RankFitKWordNum
        {
            get { return _RankFitKWordNum; }
            set { _RankFitKWordNum = value; OnPropertyChanged("RankFitKWordNum"); }
        }

        private string _RankUpKWordNum;
        public string RankUpKWordNum
        {
            get { return _RankUpKWordNum; }
            set { _RankUpKWordNum = value; OnPropertyChanged("RankUpKWordNum"); }
        }

        private string _RankStayKWordNum;
        public string RankStayKWordNum
        {
            get { return _RankStayKWordNum; }
            set { _RankStayKWordNum = value; OnPropertyChanged("RankStayKWordNum"); }
        }

        private string _StartTime;
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; OnPropertyChanged("StartTime"); }
        }

        private int _ProgressTotalValue;
        public int ProgressTotalValue
        {
            get { return _ProgressTotalValue; }
            set { _ProgressTotalValue = value; OnPropertyChanged("ProgressTotalValue"); }
        }

        private int _ProgressCompletedValue;
        public int ProgressCompletedValue
        {
            get { return _ProgressCompletedValue; }
            set { _ProgressCompletedValue = value; OnPropertyChanged("ProgressCompletedValue"); }
        }

        private int _ProgressValue;
        public int ProgressValue
        {
            get { return _ProgressValue; }
            set { _ProgressValue = value; OnPropertyChanged("ProgressValue"); }
        }
    }

    /// <summary>
    /// 本次竞价统计的显示：日期、开始时间与各类计数
    /// </summary>
    public class BidCircleViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        private string _BiddingDate;
        public string BiddingDate
        {
            get { return _BiddingDate; }
            set { _BiddingDate = value; OnPropertyChanged("BiddingDate"); }
        }

        private string _StartTime;
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; OnPropertyChanged("StartTime"); }
        }

        private string _CompeletdWokdNum;
        public string CompeletdWokdNum
        {
            get { return _CompeletdWokdNum; }
            set { _CompeletdWokdNum = value; OnPropertyChanged("CompeletdWokdNum"); }
        }

        private string _KeywordNum;
        public string KeywordNum
        {
            get { return _KeywordNum; }
            set { _KeywordNum = value; OnPropertyChanged("KeywordNum"); }
        }

        private string _PauseWokdNum;
        public string PauseWokdNum
        {
            get { return _PauseWokdNum; }
            set { _PauseWokdNum = value; OnPropertyChanged("PauseWokdNum"); }
        }

        private string _PriceDownTimes;
        public string PriceDownTimes
        {
            get { return _PriceDownTimes; }
            set { _PriceDownTimes = value; OnPropertyChanged("PriceDownTimes"); }
        }

        private string _PriceStayTimes;
        public string PriceStayTimes
        {
            get { return _PriceStayTimes; }
            set { _PriceStayTimes = value; OnPropertyChanged("PriceStayTimes"); }
        }

        private string _PriceUpTimes;
        public string PriceUpTimes
        {
            get { return _PriceUpTimes; }
            set { _PriceUpTimes = value; OnPropertyChanged("PriceUpTimes"); }
        }

        private string _RankDownTimes;
        public string RankDownTimes
        {
            get { return _RankDownTimes; }
            set { _RankDownTimes = value; OnPropertyChanged("RankDownTimes"); }
        }

        private string _RankFitTimes;
        public string RankFitTimes
        {
            get { return _RankFitTimes; }
            set { _RankFitTimes = value; OnPropertyChanged("RankFitTimes"); }
        }

        private string _RankStayTimes;
        public string RankStayTimes
        {
            get { return _RankStayTimes; }
            set { _RankStayTimes = value; OnPropertyChanged("RankStayTimes"); }
        }

        private string _RankUpTimes;
        public string RankUpTimes
        {
            get { return _RankUpTimes; }
            set { _RankUpTimes = value; OnPropertyChanged("RankUpTimes"); }
        }
    }
}
