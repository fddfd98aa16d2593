using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 推广单元. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MGroupBase : INotifyPropertyChanged
    {
        public const string TableName = "Group";

        protected long _groupid;
        protected bool _isgroupid;
        protected long _planid;
        protected bool _isplanid;
        protected string _groupname;
        protected bool _isgroupname;
        protected double _price;
        protected bool _isprice;
        protected int _pause;
        protected bool _ispause;
        protected int _onlinestatus;
        protected bool _isonlinestatus;
        protected long _ideacount;
        protected bool _isideacount;
        protected long _keywordcount;
        protected bool _iskeywordcount;
        protected double _priceratio;
        protected bool _ispriceratio;
        protected string _pinyin;
        protected bool _ispinyin;
        protected DateTime _updatetime;
        protected bool _isupdatetime;
        protected DateTime _createtime;
        protected bool _iscreatetime;

        public virtual long GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true; if (!Equals(value, _groupid)) { _groupid = value; NotifyPropertyChanged("GroupID"); } }
        }
        public virtual long PlanID
        {
            get { return _planid; }
            set { _isplanid = true; if (!Equals(value, _planid)) { _planid = value; NotifyPropertyChanged("PlanID"); } }
        }
        public virtual string GroupName
        {
            get { return _groupname; }
            set { _isgroupname = true; if (!Equals(value, _groupname)) { _groupname = value; NotifyPropertyChanged("GroupName"); } }
        }
        public virtual double Price
        {
            get { return _price; }
            set { _isprice = true; if (!Equals(value, _price)) { _price = value; NotifyPropertyChanged("Price"); } }
        }
        public virtual int Pause
        {
            get { return _pause; }
            set { _ispause = true; if (!Equals(value, _pause)) { _pause = value; NotifyPropertyChanged("Pause"); } }
        }
        public virtual int OnlineStatus
        {
            get { return _onlinestatus; }
            set { _isonlinestatus = true; if (!Equals(value, _onlinestatus)) { _onlinestatus = value; NotifyPropertyChanged("OnlineStatus"); } }
        }
        public virtual long IdeaCount
        {
            get { return _ideacount; }
            set { _isideacount = true; if (!Equals(value, _ideacount)) { _ideacount = value; NotifyPropertyChanged("IdeaCount"); } }
        }
        public virtual long KeywordCount
        {
            get { return _keywordcount; }
            set { _iskeywordcount = true; if (!Equals(value, _keywordcount)) { _keywordcount = value; NotifyPropertyChanged("KeywordCount"); } }
        }
        public virtual double PriceRatio
        {
            get { return _priceratio; }
            set { _ispriceratio = true; if (!Equals(value, _priceratio)) { _priceratio = value; NotifyPropertyChanged("PriceRatio"); } }
        }
        public virtual string Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (!Equals(value, _pinyin)) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (!Equals(value, _updatetime)) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (!Equals(value, _createtime)) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupName { get { return _isgroupname; } set { _isgroupname = value; } }
        public bool IsPrice { get { return _isprice; } set { _isprice = value; } }
        public bool IsPause { get { return _ispause; } set { _ispause = value; } }
        public bool IsOnlineStatus { get { return _isonlinestatus; } set { _isonlinestatus = value; } }
        public bool IsIdeaCount { get { return _isideacount; } set { _isideacount = value; } }
        public bool IsKeywordCount { get { return _iskeywordcount; } set { _iskeywordcount = value; } }
        public bool IsPriceRatio { get { return _ispriceratio; } set { _ispriceratio = value; } }
        public bool IsPinyin { get { return _ispinyin; } set { _ispinyin = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public void SetGroupID(long groupid) { _groupid = groupid; }
        public void SetPlanID(long planid) { _planid = planid; }
        public void SetGroupName(string groupname) { _groupname = groupname; }
        public void SetPrice(double price) { _price = price; }
        public void SetPause(int pause) { _pause = pause; }
        public void SetOnlineStatus(int onlinestatus) { _onlinestatus = onlinestatus; }
        public void SetIdeaCount(long ideacount) { _ideacount = ideacount; }
        public void SetKeywordCount(long keywordcount) { _keywordcount = keywordcount; }
        public void SetPriceRatio(double priceratio) { _priceratio = priceratio; }
        public void SetPinyin(string pinyin) { _pinyin = pinyin; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EGroup column)
        {
            switch (column)
            {
                case ColumnName.EGroup.GroupID: return "GroupID";
                case ColumnName.EGroup.PlanID: return "PlanID";
                case ColumnName.EGroup.GroupName: return "GroupName";
                case ColumnName.EGroup.Price: return "Price";
                case ColumnName.EGroup.Pause: return "Pause";
                case ColumnName.EGroup.OnlineStatus: return "OnlineStatus";
                case ColumnName.EGroup.IdeaCount: return "IdeaCount";
                case ColumnName.EGroup.KeywordCount: return "KeywordCount";
                case ColumnName.EGroup.PriceRatio: return "PriceRatio";
                case ColumnName.EGroup.Pinyin: return "Pinyin";
                case ColumnName.EGroup.UpdateTime: return "UpdateTime";
                case ColumnName.EGroup.CreateTime: return "CreateTime";
                default: throw new Exception("unknow field");
            }
        }
    }
}
