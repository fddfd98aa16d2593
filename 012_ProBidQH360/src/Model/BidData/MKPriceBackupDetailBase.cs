using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the KPriceBackupDetail table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MKPriceBackupDetailBase : INotifyPropertyChanged
    {
        protected String _backupuuid;
        protected Int64 _keywordid;
        protected Int64 _accountid;
        protected Int64 _planid;
        protected Int64 _groupid;
        protected String _keyword;
        protected Double _pcprice;
        protected Double _mbprice;
        protected Pro.BidQH360.Enum.QH360Enum.PriceRatioType _priceratiotype;
        protected Double _priceratio;
        protected String _accountname;
        protected String _planname;
        protected String _groupname;
        protected String _pinyin;
        protected DateTime _createtime;
        protected DateTime _updatetime;
        protected bool _isbackupuuid;
        protected bool _iskeywordid;
        protected bool _isaccountid;
        protected bool _isplanid;
        protected bool _isgroupid;
        protected bool _iskeyword;
        protected bool _ispcprice;
        protected bool _ismbprice;
        protected bool _ispriceratiotype;
        protected bool _ispriceratio;
        protected bool _isaccountname;
        protected bool _isplanname;
        protected bool _isgroupname;
        protected bool _ispinyin;
        protected bool _iscreatetime;
        protected bool _isupdatetime;

        public virtual String Backupuuid
        {
            get { return _backupuuid; }
            set { _isbackupuuid = true; if (value != _backupuuid) { _backupuuid = value; NotifyPropertyChanged("Backupuuid"); } }
        }

        public virtual Int64 KeywordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (value != _keywordid) { _keywordid = value; NotifyPropertyChanged("KeywordID"); } }
        }

        public virtual Int64 AccountID
        {
            get { return _accountid; }
            set { _isaccountid = true; if (value != _accountid) { _accountid = value; NotifyPropertyChanged("AccountID"); } }
        }

        public virtual Int64 PlanID
        {
            get { return _planid; }
            set { _isplanid = true; if (value != _planid) { _planid = value; NotifyPropertyChanged("PlanID"); } }
        }

        public virtual Int64 GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true; if (value != _groupid) { _groupid = value; NotifyPropertyChanged("GroupID"); } }
        }

        public virtual String Keyword
        {
            get { return _keyword; }
            set { _iskeyword = true; if (value != _keyword) { _keyword = value; NotifyPropertyChanged("Keyword"); } }
        }

        public virtual Double PCPrice
        {
            get { return _pcprice; }
            set { _ispcprice = true; if (value != _pcprice) { _pcprice = value; NotifyPropertyChanged("PCPrice"); } }
        }

        public virtual Double MBPrice
        {
            get { return _mbprice; }
            set { _ismbprice = true; if (value != _mbprice) { _mbprice = value; NotifyPropertyChanged("MBPrice"); } }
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

        public virtual String AccountName
        {
            get { return _accountname; }
            set { _isaccountname = true; if (value != _accountname) { _accountname = value; NotifyPropertyChanged("AccountName"); } }
        }

        public virtual String PlanName
        {
            get { return _planname; }
            set { _isplanname = true; if (value != _planname) { _planname = value; NotifyPropertyChanged("PlanName"); } }
        }

        public virtual String GroupName
        {
            get { return _groupname; }
            set { _isgroupname = true; if (value != _groupname) { _groupname = value; NotifyPropertyChanged("GroupName"); } }
        }

        public virtual String Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (value != _pinyin) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (value != _createtime) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (value != _updatetime) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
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

        public void SetBackupuuid(String backupuuid_) { _backupuuid = backupuuid_; }
        public void SetKeywordID(Int64 keywordID_) { _keywordid = keywordID_; }
        public void SetAccountID(Int64 accountID_) { _accountid = accountID_; }
        public void SetPlanID(Int64 planID_) { _planid = planID_; }
        public void SetGroupID(Int64 groupID_) { _groupid = groupID_; }
        public void SetKeyword(String keyword_) { _keyword = keyword_; }
        public void SetPCPrice(Double pCPrice_) { _pcprice = pCPrice_; }
        public void SetMBPrice(Double mBPrice_) { _mbprice = mBPrice_; }
        public void SetPriceRatioType(Pro.BidQH360.Enum.QH360Enum.PriceRatioType priceRatioType_) { _priceratiotype = priceRatioType_; }
        public void SetPriceRatio(Double priceRatio_) { _priceratio = priceRatio_; }
        public void SetAccountName(String accountName_) { _accountname = accountName_; }
        public void SetPlanName(String planName_) { _planname = planName_; }
        public void SetGroupName(String groupName_) { _groupname = groupName_; }
        public void SetPinyin(String pinyin_) { _pinyin = pinyin_; }
        public void SetCreateTime(DateTime createTime_) { _createtime = createTime_; }
        public void SetUpdateTime(DateTime updateTime_) { _updatetime = updateTime_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.KeywordID);
        }

        public static String GetColumnString(ColumnName.EKPriceBackupDetail column)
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
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
