using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 推广计划. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MPlanBase : INotifyPropertyChanged
    {
        public const string TableName = "Plan";

        protected long _planid;
        protected bool _isplanid;
        protected long _accountid;
        protected bool _isaccountid;
        protected string _planname;
        protected bool _isplanname;
        protected double _budget;
        protected bool _isbudget;
        protected int _pause;
        protected bool _ispause;
        protected int _onlinestatus;
        protected bool _isonlinestatus;
        protected int _isaccountregions;
        protected bool _isisaccountregions;
        protected string _regions;
        protected bool _isregions;
        protected string _defaultregion;
        protected bool _isdefaultregion;
        protected long _groupcount;
        protected bool _isgroupcount;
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

        public virtual long PlanId
        {
            get { return _planid; }
            set { _isplanid = true; if (!Equals(value, _planid)) { _planid = value; NotifyPropertyChanged("PlanId"); } }
        }
        public virtual long AccountID
        {
            get { return _accountid; }
            set { _isaccountid = true; if (!Equals(value, _accountid)) { _accountid = value; NotifyPropertyChanged("AccountID"); } }
        }
        public virtual string PlanName
        {
            get { return _planname; }
            set { _isplanname = true; if (!Equals(value, _planname)) { _planname = value; NotifyPropertyChanged("PlanName"); } }
        }
        public virtual double Budget
        {
            get { return _budget; }
            set { _isbudget = true; if (!Equals(value, _budget)) { _budget = value; NotifyPropertyChanged("Budget"); } }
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
        public virtual int IsAccountRegions
        {
            get { return _isaccountregions; }
            set { _isisaccountregions = true; if (!Equals(value, _isaccountregions)) { _isaccountregions = value; NotifyPropertyChanged("IsAccountRegions"); } }
        }
        public virtual string Regions
        {
            get { return _regions; }
            set { _isregions = true; if (!Equals(value, _regions)) { _regions = value; NotifyPropertyChanged("Regions"); } }
        }
        public virtual string DefaultRegion
        {
            get { return _defaultregion; }
            set { _isdefaultregion = true; if (!Equals(value, _defaultregion)) { _defaultregion = value; NotifyPropertyChanged("DefaultRegion"); } }
        }
        public virtual long Groupcount
        {
            get { return _groupcount; }
            set { _isgroupcount = true; if (!Equals(value, _groupcount)) { _groupcount = value; NotifyPropertyChanged("Groupcount"); } }
        }
        public virtual long Ideacount
        {
            get { return _ideacount; }
            set { _isideacount = true; if (!Equals(value, _ideacount)) { _ideacount = value; NotifyPropertyChanged("Ideacount"); } }
        }
        public virtual long Keywordcount
        {
            get { return _keywordcount; }
            set { _iskeywordcount = true; if (!Equals(value, _keywordcount)) { _keywordcount = value; NotifyPropertyChanged("Keywordcount"); } }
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
        public bool IsPriceRatio { get { return _ispriceratio; } set { _ispriceratio = value; } }
        public bool IsPinyin { get { return _ispinyin; } set { _ispinyin = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public void SetPlanId(long planid) { _planid = planid; }
        public void SetAccountID(long accountid) { _accountid = accountid; }
        public void SetPlanName(string planname) { _planname = planname; }
        public void SetBudget(double budget) { _budget = budget; }
        public void SetPause(int pause) { _pause = pause; }
        public void SetOnlineStatus(int onlinestatus) { _onlinestatus = onlinestatus; }
        public void SetIsAccountRegions(int isaccountregions) { _isaccountregions = isaccountregions; }
        public void SetRegions(string regions) { _regions = regions; }
        public void SetDefaultRegion(string defaultregion) { _defaultregion = defaultregion; }
        public void SetGroupcount(long groupcount) { _groupcount = groupcount; }
        public void SetIdeacount(long ideacount) { _ideacount = ideacount; }
        public void SetKeywordcount(long keywordcount) { _keywordcount = keywordcount; }
        public void SetPriceRatio(double priceratio) { _priceratio = priceratio; }
        public void SetPinyin(string pinyin) { _pinyin = pinyin; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EPlan column)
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
                case ColumnName.EPlan.PriceRatio: return "PriceRatio";
                case ColumnName.EPlan.Pinyin: return "Pinyin";
                case ColumnName.EPlan.UpdateTime: return "UpdateTime";
                case ColumnName.EPlan.CreateTime: return "CreateTime";
                default: throw new Exception("unknow field");
            }
        }
    }
}
