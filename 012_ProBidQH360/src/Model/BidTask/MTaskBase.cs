using System;
using System.ComponentModel;
using Pro.Bidding.Enum;

namespace Pro.BidQH360.Model.BidTask
{
    /// <summary>
    /// 竞价任务. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns.
    /// </summary>
    public class MTaskBase : INotifyPropertyChanged
    {
        public const string TableName = "BidTask";

        protected string _taskuuid;
        protected bool _istaskuuid;
        protected long _keywordid;
        protected bool _iskeywordid;
        protected string _keyword;
        protected bool _iskeyword;
        protected long _accountid;
        protected bool _isaccountid;
        protected BidEnum.EPriority _priority;
        protected bool _ispriority;
        protected DateTime _begintime;
        protected bool _isbegintime;
        protected DateTime _endtime;
        protected bool _isendtime;
        protected BidEnum.ECompleteStatus _status;
        protected bool _isstatus;
        protected int _count;
        protected bool _iscount;

        public virtual string Taskuuid
        {
            get { return _taskuuid; }
            set { _istaskuuid = true; if (!Equals(value, _taskuuid)) { _taskuuid = value; NotifyPropertyChanged("Taskuuid"); } }
        }
        public virtual long KeywordId
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (!Equals(value, _keywordid)) { _keywordid = value; NotifyPropertyChanged("KeywordId"); } }
        }
        public virtual string Keyword
        {
            get { return _keyword; }
            set { _iskeyword = true; if (!Equals(value, _keyword)) { _keyword = value; NotifyPropertyChanged("Keyword"); } }
        }
        public virtual long AccountId
        {
            get { return _accountid; }
            set { _isaccountid = true; if (!Equals(value, _accountid)) { _accountid = value; NotifyPropertyChanged("AccountId"); } }
        }
        public virtual BidEnum.EPriority Priority
        {
            get { return _priority; }
            set { _ispriority = true; if (!Equals(value, _priority)) { _priority = value; NotifyPropertyChanged("Priority"); } }
        }
        public virtual DateTime BeginTime
        {
            get { return _begintime; }
            set { _isbegintime = true; if (!Equals(value, _begintime)) { _begintime = value; NotifyPropertyChanged("BeginTime"); } }
        }
        public virtual DateTime EndTime
        {
            get { return _endtime; }
            set { _isendtime = true; if (!Equals(value, _endtime)) { _endtime = value; NotifyPropertyChanged("EndTime"); } }
        }
        public virtual BidEnum.ECompleteStatus Status
        {
            get { return _status; }
            set { _isstatus = true; if (!Equals(value, _status)) { _status = value; NotifyPropertyChanged("Status"); } }
        }
        public virtual int Count
        {
            get { return _count; }
            set { _iscount = true; if (!Equals(value, _count)) { _count = value; NotifyPropertyChanged("Count"); } }
        }

        public bool IsTaskuuid { get { return _istaskuuid; } set { _istaskuuid = value; } }
        public bool IsKeywordId { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsKeyword { get { return _iskeyword; } set { _iskeyword = value; } }
        public bool IsAccountId { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsPriority { get { return _ispriority; } set { _ispriority = value; } }
        public bool IsBeginTime { get { return _isbegintime; } set { _isbegintime = value; } }
        public bool IsEndTime { get { return _isendtime; } set { _isendtime = value; } }
        public bool IsStatus { get { return _isstatus; } set { _isstatus = value; } }
        public bool IsCount { get { return _iscount; } set { _iscount = value; } }
        public void SetTaskuuid(string taskuuid) { _taskuuid = taskuuid; }
        public void SetKeywordId(long keywordid) { _keywordid = keywordid; }
        public void SetKeyword(string keyword) { _keyword = keyword; }
        public void SetAccountId(long accountid) { _accountid = accountid; }
        public void SetPriority(BidEnum.EPriority priority) { _priority = priority; }
        public void SetBeginTime(DateTime begintime) { _begintime = begintime; }
        public void SetEndTime(DateTime endtime) { _endtime = endtime; }
        public void SetStatus(BidEnum.ECompleteStatus status) { _status = status; }
        public void SetCount(int count) { _count = count; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.ETask column)
        {
            switch (column)
            {
                case ColumnName.ETask.Taskuuid: return "Taskuuid";
                case ColumnName.ETask.KeywordId: return "KeywordId";
                case ColumnName.ETask.Keyword: return "Keyword";
                case ColumnName.ETask.AccountId: return "AccountId";
                case ColumnName.ETask.Priority: return "Priority";
                case ColumnName.ETask.BeginTime: return "BeginTime";
                case ColumnName.ETask.EndTime: return "EndTime";
                case ColumnName.ETask.Status: return "Status";
                case ColumnName.ETask.Count: return "Count";
                default: throw new Exception("unknow field");
            }
        }
    }
}
