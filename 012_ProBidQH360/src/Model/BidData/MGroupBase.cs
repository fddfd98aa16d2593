using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the Group table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MGroupBase : INotifyPropertyChanged
    {
        protected Int64 _groupid;
        protected Int64 _planid;
        protected String _groupname;
        protected Double _price;
        protected Int32 _pause;
        protected Int32 _onlinestatus;
        protected Int64 _ideacount;
        protected Int64 _keywordcount;
        protected Pro.BidQH360.Enum.QH360Enum.PriceRatioType _priceratiotype;
        protected Double _priceratio;
        protected String _pinyin;
        protected DateTime _updatetime;
        protected DateTime _createtime;
        protected bool _isgroupid;
        protected bool _isplanid;
        protected bool _isgroupname;
        protected bool _isprice;
        protected bool _ispause;
        protected bool _isonlinestatus;
        protected bool _isideacount;
        protected bool _iskeywordcount;
        protected bool _ispriceratiotype;
        protected bool _ispriceratio;
        protected bool _ispinyin;
        protected bool _isupdatetime;
        protected bool _iscreatetime;

        public virtual Int64 GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true; if (value != _groupid) { _groupid = value; NotifyPropertyChanged("GroupID"); } }
        }

        public virtual Int64 PlanID
        {
            get { return _planid; }
            set { _isplanid = true; if (value != _planid) { _planid = value; NotifyPropertyChanged("PlanID"); } }
        }

        public virtual String GroupName
        {
            get { return _groupname; }
            set { _isgroupname = true; if (value != _groupname) { _groupname = value; NotifyPropertyChanged("GroupName"); } }
        }

        public virtual Double Price
        {
            get { return _price; }
            set { _isprice = true; if (value != _price) { _price = value; NotifyPropertyChanged("Price"); } }
        }

        public virtual Int32 Pause
        {
            get { return _pause; }
            set { _ispause = true; if (value != _pause) { _pause = value; NotifyPropertyChanged("Pause"); } }
        }

        public virtual Int32 OnlineStatus
        {
            get { return _onlinestatus; }
            set { _isonlinestatus = true; if (value != _onlinestatus) { _onlinestatus = value; NotifyPropertyChanged("OnlineStatus"); } }
        }

        public virtual Int64 IdeaCount
        {
            get { return _ideacount; }
            set { _isideacount = true; if (value != _ideacount) { _ideacount = value; NotifyPropertyChanged("IdeaCount"); } }
        }

        public virtual Int64 KeywordCount
        {
            get { return _keywordcount; }
            set { _iskeywordcount = true; if (value != _keywordcount) { _keywordcount = value; NotifyPropertyChanged("KeywordCount"); } }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.PriceRatioType PriceRatioType
        {
            get { return _priceratiotype; }
            set { _ispriceratiotype = true; if (value != _priceratiotype) { _priceratiotype = value; NotifyPropertyChanged("PriceRatioType"); } }
        }

        public virtual Double PriceRatio
        {
            get { return _priceratio; }
            set { _ispriceratio = true; if (value != _priceratio) { _priceratio = value; NotifyPropertyChanged("PriceRatio"); } }
        }

        public virtual String Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (value != _pinyin) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (value != _updatetime) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (value != _createtime) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupName { get { return _isgroupname; } set { _isgroupname = value; } }
        public bool IsPrice { get { return _isprice; } set { _isprice = value; } }
        public bool IsPause { get { return _ispause; } set { _ispause = value; } }
        public bool IsOnlineStatus { get { return _isonlinestatus; } set { _isonlinestatus = value; } }
        public bool IsIdeaCount { get { return _isideacount; } set { _isideacount = value; } }
        public bool IsKeywordCount { get { return _iskeywordcount; } set { _iskeywordcount = value; } }
        public bool IsPriceRatioType { get { return _ispriceratiotype; } set { _ispriceratiotype = value; } }
        public bool IsPriceRatio { get { return _ispriceratio; } set { _ispriceratio = value; } }
        public bool IsPinyin { get { return _ispinyin; } set { _ispinyin = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }

        public void SetGroupID(Int64 groupID_) { _groupid = groupID_; }
        public void SetPlanID(Int64 planID_) { _planid = planID_; }
        public void SetGroupName(String groupName_) { _groupname = groupName_; }
        public void SetPrice(Double price_) { _price = price_; }
        public void SetPause(Int32 pause_) { _pause = pause_; }
        public void SetOnlineStatus(Int32 onlineStatus_) { _onlinestatus = onlineStatus_; }
        public void SetIdeaCount(Int64 ideaCount_) { _ideacount = ideaCount_; }
        public void SetKeywordCount(Int64 keywordCount_) { _keywordcount = keywordCount_; }
        public void SetPriceRatioType(Pro.BidQH360.Enum.QH360Enum.PriceRatioType priceRatioType_) { _priceratiotype = priceRatioType_; }
        public void SetPriceRatio(Double priceRatio_) { _priceratio = priceRatio_; }
        public void SetPinyin(String pinyin_) { _pinyin = pinyin_; }
        public void SetUpdateTime(DateTime updateTime_) { _updatetime = updateTime_; }
        public void SetCreateTime(DateTime createTime_) { _createtime = createTime_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.GroupID);
        }

        public static String GetColumnString(ColumnName.EGroup column)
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
                case ColumnName.EGroup.PriceRatioType: return "PriceRatioType";
                case ColumnName.EGroup.PriceRatio: return "PriceRatio";
                case ColumnName.EGroup.Pinyin: return "Pinyin";
                case ColumnName.EGroup.UpdateTime: return "UpdateTime";
                case ColumnName.EGroup.CreateTime: return "CreateTime";
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
