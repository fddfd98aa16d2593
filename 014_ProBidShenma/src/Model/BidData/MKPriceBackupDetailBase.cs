using System;
using System.ComponentModel;
using Pro.BidShenma.BidManager.Enum;
using Pro.Model.Enum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词出价备份明细. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MKPriceBackupDetailBase : INotifyPropertyChanged
    {
        public const string TableName = "KPriceBackupDetail";

        protected string _backupuuid;
        protected bool _isbackupuuid;
        protected long _keywordid;
        protected bool _iskeywordid;
        protected long _accountid;
        protected bool _isaccountid;
        protected long _planid;
        protected bool _isplanid;
        protected long _groupid;
        protected bool _isgroupid;
        protected string _keyword;
        protected bool _iskeyword;
        protected double _pcprice;
        protected bool _ispcprice;
        protected double _mbprice;
        protected bool _ismbprice;
        protected ShenmaEnum.PriceRatioType _priceratiotype;
        protected bool _ispriceratiotype;
        protected double _priceratio;
        protected bool _ispriceratio;
        protected string _accountname;
        protected bool _isaccountname;
        protected string _planname;
        protected bool _isplanname;
        protected string _groupname;
        protected bool _isgroupname;
        protected string _pinyin;
        protected bool _ispinyin;
        protected DateTime _createtime;
        protected bool _iscreatetime;
        protected DateTime _updatetime;
        protected bool _isupdatetime;

        public virtual string Backupuuid
        {
            get { return _backupuuid; }
            set { _isbackupuuid = true; if (!Equals(value, _backupuuid)) { _backupuuid = value; NotifyPropertyChanged("Backupuuid"); } }
        }
        public virtual long KeywordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (!Equals(value, _keywordid)) { _keywordid = value; NotifyPropertyChanged("KeywordID"); } }
        }
        public virtual long AccountID
        {
            get { return _accountid; }
            set { _isaccountid = true; if (!Equals(value, _accountid)) { _accountid = value; NotifyPropertyChanged("AccountID"); } }
        }
        public virtual long PlanID
        {
            get { return _planid; }
            set { _isplanid = true; if (!Equals(value, _planid)) { _planid = value; NotifyPropertyChanged("PlanID"); } }
        }
        public virtual long GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true; if (!Equals(value, _groupid)) { _groupid = value; NotifyPropertyChanged("GroupID"); } }
        }
        public virtual string Keyword
        {
            get { return _keyword; }
            set { _iskeyword = true; if (!Equals(value, _keyword)) { _keyword = value; NotifyPropertyChanged("Keyword"); } }
        }
        public virtual double PCPrice
        {
            get { return _pcprice; }
            set { _ispcprice = true; if (!Equals(value, _pcprice)) { _pcprice = value; NotifyPropertyChanged("PCPrice"); } }
        }
        public virtual double MBPrice
        {
            get { return _mbprice; }
            set { _ismbprice = true; if (!Equals(value, _mbprice)) { _mbprice = value; NotifyPropertyChanged("MBPrice"); } }
        }
        public virtual ShenmaEnum.PriceRatioType PriceRatioType
        {
            get { return _priceratiotype; }
            set { _ispriceratiotype = true; if (!Equals(value, _priceratiotype)) { _priceratiotype = value; NotifyPropertyChanged("PriceRatioType"); } }
        }
        public virtual double PriceRatio
        {
            get { return _priceratio; }
            set { _ispriceratio = true; if (!Equals(value, _priceratio)) { _priceratio = value; NotifyPropertyChanged("PriceRatio"); } }
        }
        public virtual string AccountName
        {
            get { return _accountname; }
            set { _isaccountname = true; if (!Equals(value, _accountname)) { _accountname = value; NotifyPropertyChanged("AccountName"); } }
        }
        public virtual string PlanName
        {
            get { return _planname; }
            set { _isplanname = true; if (!Equals(value, _planname)) { _planname = value; NotifyPropertyChanged("PlanName"); } }
        }
        public virtual string GroupName
        {
            get { return _groupname; }
            set { _isgroupname = true; if (!Equals(value, _groupname)) { _groupname = value; NotifyPropertyChanged("GroupName"); } }
        }
        public virtual string Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (!Equals(value, _pinyin)) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (!Equals(value, _createtime)) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (!Equals(value, _updatetime)) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }

        public bool IsBackupuuid { get { return _isbackupuuid; } set { _isbackupuuid = value; } }
        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsAccountID { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsKeyword { get { return _iskeyword; } set { _iskeyword = value; } }
        public bool IsPCPrice { get { return _ispcprice; } set { _ispcprice = value; } }
        public bool IsMBPrice { get { return _ismbprice; } set { _ismbprice = value; } }
        public bool IsPriceRatioType { get { return _ispriceratiotype; } set { _ispriceratiotype = value; } }
        public bool IsPriceRatio { get { return _ispriceratio; } set { _ispriceratio = value; } }
        public bool IsAccountName { get { return _isaccountname; } set { _isaccountname = value; } }
        public bool IsPlanName { get { return _isplanname; } set { _isplanname = value; } }
        public bool IsGroupName { get { return _isgroupname; } set { _isgroupname = value; } }
        public bool IsPinyin { get { return _ispinyin; } set { _ispinyin = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public void SetBackupuuid(string backupuuid) { _backupuuid = backupuuid; }
        public void SetKeywordID(long keywordid) { _keywordid = keywordid; }
        public void SetAccountID(long accountid) { _accountid = accountid; }
        public void SetPlanID(long planid) { _planid = planid; }
        public void SetGroupID(long groupid) { _groupid = groupid; }
        public void SetKeyword(string keyword) { _keyword = keyword; }
        public void SetPCPrice(double pcprice) { _pcprice = pcprice; }
        public void SetMBPrice(double mbprice) { _mbprice = mbprice; }
        public void SetPriceRatioType(ShenmaEnum.PriceRatioType priceratiotype) { _priceratiotype = priceratiotype; }
        public void SetPriceRatio(double priceratio) { _priceratio = priceratio; }
        public void SetAccountName(string accountname) { _accountname = accountname; }
        public void SetPlanName(string planname) { _planname = planname; }
        public void SetGroupName(string groupname) { _groupname = groupname; }
        public void SetPinyin(string pinyin) { _pinyin = pinyin; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EKPriceBackupDetail column)
        {
            switch (column)
            {
                case ColumnName.EKPriceBackupDetail.Backupuuid: return "Backupuuid";
                case ColumnName.EKPriceBackupDetail.KeywordID: return "KeywordID";
                case ColumnName.EKPriceBackupDetail.AccountID: return "AccountID";
                case ColumnName.EKPriceBackupDetail.PlanID: return "PlanID";
                case ColumnName.EKPriceBackupDetail.GroupID: return "GroupID";
                case ColumnName.EKPriceBackupDetail.Keyword: return "Keyword";
                case ColumnName.EKPriceBackupDetail.PCPrice: return "PCPrice";
                case ColumnName.EKPriceBackupDetail.MBPrice: return "MBPrice";
                case ColumnName.EKPriceBackupDetail.PriceRatioType: return "PriceRatioType";
                case ColumnName.EKPriceBackupDetail.PriceRatio: return "PriceRatio";
                case ColumnName.EKPriceBackupDetail.AccountName: return "AccountName";
                case ColumnName.EKPriceBackupDetail.PlanName: return "PlanName";
                case ColumnName.EKPriceBackupDetail.GroupName: return "GroupName";
                case ColumnName.EKPriceBackupDetail.Pinyin: return "Pinyin";
                case ColumnName.EKPriceBackupDetail.CreateTime: return "CreateTime";
                case ColumnName.EKPriceBackupDetail.UpdateTime: return "UpdateTime";
                default: throw new Exception("unknow field");
            }
        }
    }
}
