using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidTaskRecord
{
    /// <summary>
    /// 竞价任务日志: one price/rank change of a keyword during a bid task.
    /// </summary>
    public class MTaskRecordLog : INotifyPropertyChanged
    {
        public const string TableName = "TaskRecordLog";

        protected string _loguuid;
        protected bool _isloguuid;
        protected string _taskuuid;
        protected bool _istaskuuid;
        protected string _biddinguuid;
        protected bool _isbiddinguuid;
        protected long _accountid;
        protected bool _isaccountid;
        protected long _keywordid;
        protected bool _iskeywordid;
        protected double _currentprice;
        protected bool _iscurrentprice;
        protected int _currentpostion;
        protected bool _iscurrentpostion;
        protected int _currentrank;
        protected bool _iscurrentrank;
        protected double _historyprice;
        protected bool _ishistoryprice;
        protected int _historypostion;
        protected bool _ishistorypostion;
        protected int _historyrank;
        protected bool _ishistoryrank;
        protected double _dvalue;
        protected bool _isdvalue;
        protected int _statuskeyword;
        protected bool _isstatuskeyword;
        protected string _servicetaskid;
        protected bool _isservicetaskid;
        protected DateTime _createtime;
        protected bool _iscreatetime;

        public virtual string Loguuid
        {
            get { return _loguuid; }
            set { _isloguuid = true; if (!Equals(value, _loguuid)) { _loguuid = value; NotifyPropertyChanged("Loguuid"); } }
        }
        public virtual string Taskuuid
        {
            get { return _taskuuid; }
            set { _istaskuuid = true; if (!Equals(value, _taskuuid)) { _taskuuid = value; NotifyPropertyChanged("Taskuuid"); } }
        }
        public virtual string Biddinguuid
        {
            get { return _biddinguuid; }
            set { _isbiddinguuid = true; if (!Equals(value, _biddinguuid)) { _biddinguuid = value; NotifyPropertyChanged("Biddinguuid"); } }
        }
        public virtual long AccountId
        {
            get { return _accountid; }
            set { _isaccountid = true; if (!Equals(value, _accountid)) { _accountid = value; NotifyPropertyChanged("AccountId"); } }
        }
        public virtual long KeywordId
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (!Equals(value, _keywordid)) { _keywordid = value; NotifyPropertyChanged("KeywordId"); } }
        }
        public virtual double CurrentPrice
        {
            get { return _currentprice; }
            set { _iscurrentprice = true; if (!Equals(value, _currentprice)) { _currentprice = value; NotifyPropertyChanged("CurrentPrice"); } }
        }
        public virtual int CurrentPostion
        {
            get { return _currentpostion; }
            set { _iscurrentpostion = true; if (!Equals(value, _currentpostion)) { _currentpostion = value; NotifyPropertyChanged("CurrentPostion"); } }
        }
        public virtual int CurrentRank
        {
            get { return _currentrank; }
            set { _iscurrentrank = true; if (!Equals(value, _currentrank)) { _currentrank = value; NotifyPropertyChanged("CurrentRank"); } }
        }
        public virtual double HistoryPrice
        {
            get { return _historyprice; }
            set { _ishistoryprice = true; if (!Equals(value, _historyprice)) { _historyprice = value; NotifyPropertyChanged("HistoryPrice"); } }
        }
        public virtual int HistoryPostion
        {
            get { return _historypostion; }
            set { _ishistorypostion = true; if (!Equals(value, _historypostion)) { _historypostion = value; NotifyPropertyChanged("HistoryPostion"); } }
        }
        public virtual int HistoryRank
        {
            get { return _historyrank; }
            set { _ishistoryrank = true; if (!Equals(value, _historyrank)) { _historyrank = value; NotifyPropertyChanged("HistoryRank"); } }
        }
        public virtual double DValue
        {
            get { return _dvalue; }
            set { _isdvalue = true; if (!Equals(value, _dvalue)) { _dvalue = value; NotifyPropertyChanged("DValue"); } }
        }
        public virtual int StatusKeyword
        {
            get { return _statuskeyword; }
            set { _isstatuskeyword = true; if (!Equals(value, _statuskeyword)) { _statuskeyword = value; NotifyPropertyChanged("StatusKeyword"); } }
        }
        public virtual string ServiceTaskId
        {
            get { return _servicetaskid; }
            set { _isservicetaskid = true; if (!Equals(value, _servicetaskid)) { _servicetaskid = value; NotifyPropertyChanged("ServiceTaskId"); } }
        }
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (!Equals(value, _createtime)) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public bool IsTaskuuid { get { return _istaskuuid; } set { _istaskuuid = value; } }
        public bool IsAccountId { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsKeywordId { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsCurrentPrice { get { return _iscurrentprice; } set { _iscurrentprice = value; } }
        public bool IsCurrentPostion { get { return _iscurrentpostion; } set { _iscurrentpostion = value; } }
        public bool IsCurrentRank { get { return _iscurrentrank; } set { _iscurrentrank = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public void SetLoguuid(string loguuid) { _loguuid = loguuid; }
        public void SetTaskuuid(string taskuuid) { _taskuuid = taskuuid; }
        public void SetBiddinguuid(string biddinguuid) { _biddinguuid = biddinguuid; }
        public void SetAccountId(long accountid) { _accountid = accountid; }
        public void SetKeywordId(long keywordid) { _keywordid = keywordid; }
        public void SetCurrentPrice(double currentprice) { _currentprice = currentprice; }
        public void SetCurrentPostion(int currentpostion) { _currentpostion = currentpostion; }
        public void SetCurrentRank(int currentrank) { _currentrank = currentrank; }
        public void SetHistoryPrice(double historyprice) { _historyprice = historyprice; }
        public void SetHistoryPostion(int historypostion) { _historypostion = historypostion; }
        public void SetHistoryRank(int historyrank) { _historyrank = historyrank; }
        public void SetDValue(double dvalue) { _dvalue = dvalue; }
        public void SetStatusKeyword(int statuskeyword) { _statuskeyword = statuskeyword; }
        public void SetServiceTaskId(string servicetaskid) { _servicetaskid = servicetaskid; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.ETaskRecordLog column)
        {
            switch (column)
            {
                case ColumnName.ETaskRecordLog.Loguuid: return "Loguuid";
                case ColumnName.ETaskRecordLog.Taskuuid: return "Taskuuid";
                case ColumnName.ETaskRecordLog.Biddinguuid: return "Biddinguuid";
                case ColumnName.ETaskRecordLog.AccountId: return "AccountId";
                case ColumnName.ETaskRecordLog.KeywordId: return "KeywordId";
                case ColumnName.ETaskRecordLog.CurrentPrice: return "CurrentPrice";
                case ColumnName.ETaskRecordLog.CurrentPostion: return "CurrentPostion";
                case ColumnName.ETaskRecordLog.CurrentRank: return "CurrentRank";
                case ColumnName.ETaskRecordLog.HistoryPrice: return "HistoryPrice";
                case ColumnName.ETaskRecordLog.HistoryPostion: return "HistoryPostion";
                case ColumnName.ETaskRecordLog.HistoryRank: return "HistoryRank";
                case ColumnName.ETaskRecordLog.DValue: return "DValue";
                case ColumnName.ETaskRecordLog.StatusKeyword: return "StatusKeyword";
                case ColumnName.ETaskRecordLog.ServiceTaskId: return "ServiceTaskId";
                case ColumnName.ETaskRecordLog.CreateTime: return "CreateTime";
                default: throw new Exception("unknow field");
            }
        }
    }
}
