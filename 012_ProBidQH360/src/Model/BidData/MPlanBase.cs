using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the Plan table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MPlanBase : INotifyPropertyChanged
    {
        protected Int64 _planid;
        protected Int64 _accountid;
        protected String _planname;
        protected Double _budget;
        protected Int32 _pause;
        protected Int32 _onlinestatus;
        protected Int32 _isaccountregions;
        protected String _regions;
        protected Int32 _defaultregion;
        protected Int64 _groupcount;
        protected Int64 _ideacount;
        protected Int64 _keywordcount;
        protected Pro.BidQH360.Enum.QH360Enum.PriceRatioType _priceratiotype;
        protected Double _priceratio;
        protected String _pinyin;
        protected DateTime _updatetime;
        protected DateTime _createtime;
        protected bool _isplanid;
        protected bool _isaccountid;
        protected bool _isplanname;
        protected bool _isbudget;
        protected bool _ispause;
        protected bool _isonlinestatus;
        protected bool _isisaccountregions;
        protected bool _isregions;
        protected bool _isdefaultregion;
        protected bool _isgroupcount;
        protected bool _isideacount;
        protected bool _iskeywordcount;
        protected bool _ispriceratiotype;
        protected bool _ispriceratio;
        protected bool _ispinyin;
        protected bool _isupdatetime;
        protected bool _iscreatetime;

        public virtual Int64 PlanId
        {
            get { return _planid; }
            set { _isplanid = true; if (value != _planid) { _planid = value; NotifyPropertyChanged("PlanId"); } }
        }

        public virtual Int64 AccountID
        {
            get { return _accountid; }
            set { _isaccountid = true; if (value != _accountid) { _accountid = value; NotifyPropertyChanged("AccountID"); } }
        }

        public virtual String PlanName
        {
            get { return _planname; }
            set { _isplanname = true; if (value != _planname) { _planname = value; NotifyPropertyChanged("PlanName"); } }
        }

        public virtual Double Budget
        {
            get { return _budget; }
            set { _isbudget = true; if (value != _budget) { _budget = value; NotifyPropertyChanged("Budget"); } }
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

        public virtual Int32 IsAccountRegions
        {
            get { return _isaccountregions; }
            set { _isisaccountregions = true; if (value != _isaccountregions) { _isaccountregions = value; NotifyPropertyChanged("IsAccountRegions"); } }
        }

        public virtual String Regions
        {
            get { return _regions; }
            set { _isregions = true; if (value != _regions) { _regions = value; NotifyPropertyChanged("Regions"); } }
        }

        public virtual Int32 DefaultRegion
        {
            get { return _defaultregion; }
            set { _isdefaultregion = true; if (value != _defaultregion) { _defaultregion = value; NotifyPropertyChanged("DefaultRegion"); } }
        }

        public virtual Int64 Groupcount
        {
            get { return _groupcount; }
            set { _isgroupcount = true; if (value != _groupcount) { _groupcount = value; NotifyPropertyChanged("Groupcount"); } }
        }

        public virtual Int64 Ideacount
        {
            get { return _ideacount; }
            set { _isideacount = true; if (value != _ideacount) { _ideacount = value; NotifyPropertyChanged("Ideacount"); } }
        }

        public virtual Int64 Keywordcount
        {
            get { return _keywordcount; }
            set { _iskeywordcount = true; if (value != _keywordcount) { _keywordcount = value; NotifyPropertyChanged("Keywordcount"); } }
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

        public bool IsPlanId { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsAccountID { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsPlanName { get { return _isplanname; } set { _isplanname = value; } }
        public bool IsBudget { get { return _isbudget; } set { _isbudget = value; } }
        public bool IsPause { get { return _ispause; } set { _ispause = value; } }
        public bool IsOnlineStatus { get { return _isonlinestatus; } set { _isonlinestatus = value; } }
        public bool IsIsAccountRegions { get { return _isisaccountregions; } set { _isisaccountregions = value; } }
        public bool IsRegions { get { return _isregions; } set { _isregions = value; } }
        public bool IsDefaultRegion { get { return _isdefaultregion; } set { _isdefaultregion = value; } }
        public bool IsGroupcount { get { return _isgroupcount; } set { _isgroupcount = value; } }
        public bool IsIdeacount { get { return _isideacount; } set { _isideacount = value; } }
        public bool IsKeywordcount { get { return _iskeywordcount; } set { _iskeywordcount = value; } }
        public bool IsPriceRatioType { get { return _ispriceratiotype; } set { _ispriceratiotype = value; } }
        public bool IsPriceRatio { get { return _ispriceratio; } set { _ispriceratio = value; } }
        public bool IsPinyin { get { return _ispinyin; } set { _ispinyin = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }

        public void SetPlanId(Int64 planId_) { _planid = planId_; }
        public void SetAccountID(Int64 accountID_) { _accountid = accountID_; }
        public void SetPlanName(String planName_) { _planname = planName_; }
        public void SetBudget(Double budget_) { _budget = budget_; }
        public void SetPause(Int32 pause_) { _pause = pause_; }
        public void SetOnlineStatus(Int32 onlineStatus_) { _onlinestatus = onlineStatus_; }
        public void SetIsAccountRegions(Int32 isAccountRegions_) { _isaccountregions = isAccountRegions_; }
        public void SetRegions(String regions_) { _regions = regions_; }
        public void SetDefaultRegion(Int32 defaultRegion_) { _defaultregion = defaultRegion_; }
        public void SetGroupcount(Int64 groupcount_) { _groupcount = groupcount_; }
        public void SetIdeacount(Int64 ideacount_) { _ideacount = ideacount_; }
        public void SetKeywordcount(Int64 keywordcount_) { _keywordcount = keywordcount_; }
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
            return Convert.ToString(this.PlanId);
        }

        public static String GetColumnString(ColumnName.EPlan column)
        {
            switch (column)
            {
                case ColumnName.EPlan.PlanId: return "PlanId";
                case ColumnName.EPlan.AccountID: return "AccountID";
                case ColumnName.EPlan.PlanName: return "PlanName";
                case ColumnName.EPlan.Budget: return "Budget";
                case ColumnName.EPlan.Pause: return "Pause";
                case ColumnName.EPlan.OnlineStatus: return "OnlineStatus";
                case ColumnName.EPlan.IsAccountRegions: return "IsAccountRegions";
                case ColumnName.EPlan.Regions: return "Regions";
                case ColumnName.EPlan.DefaultRegion: return "DefaultRegion";
                case ColumnName.EPlan.Groupcount: return "Groupcount";
                case ColumnName.EPlan.Ideacount: return "Ideacount";
                case ColumnName.EPlan.Keywordcount: return "Keywordcount";
                case ColumnName.EPlan.PriceRatioType: return "PriceRatioType";
                case ColumnName.EPlan.PriceRatio: return "PriceRatio";
                case ColumnName.EPlan.Pinyin: return "Pinyin";
                case ColumnName.EPlan.UpdateTime: return "UpdateTime";
                case ColumnName.EPlan.CreateTime: return "CreateTime";
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
