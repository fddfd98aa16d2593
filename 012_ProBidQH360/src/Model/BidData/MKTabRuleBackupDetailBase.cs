using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the KTabRuleBackupDetail table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MKTabRuleBackupDetailBase : INotifyPropertyChanged
    {
        public static string GetTableName()
        {
            return "mskeywordruletabsbackup";
        }

        protected String _backupuuid;
        protected Int64 _keywordid;
        protected String _keyword;
        protected Int64 _tabs;
        protected bool _isbackupuuid;
        protected bool _iskeywordid;
        protected bool _iskeyword;
        protected bool _istabs;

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

        public virtual String Keyword
        {
            get { return _keyword; }
            set { _iskeyword = true; if (value != _keyword) { _keyword = value; NotifyPropertyChanged("Keyword"); } }
        }

        public virtual Int64 Tabs
        {
            get { return _tabs; }
            set { _istabs = true; if (value != _tabs) { _tabs = value; NotifyPropertyChanged("Tabs"); } }
        }

        public bool IsBackupuuid { get { return _isbackupuuid; } set { _isbackupuuid = value; } }
        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsKeyword { get { return _iskeyword; } set { _iskeyword = value; } }
        public bool IsTabs { get { return _istabs; } set { _istabs = value; } }

        public void SetBackupuuid(String backupuuid_) { _backupuuid = backupuuid_; }
        public void SetKeywordID(Int64 keywordID_) { _keywordid = keywordID_; }
        public void SetKeyword(String keyword_) { _keyword = keyword_; }
        public void SetTabs(Int64 tabs_) { _tabs = tabs_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.KeywordID);
        }

        public static String GetColumnString(ColumnName.EKTabRuleBackupDetail column)
        {
            switch (column)
            {
                case ColumnName.EKTabRuleBackupDetail.Backupuuid: return "Backupuuid";
                case ColumnName.EKTabRuleBackupDetail.KeywordID: return "KeywordID";
                case ColumnName.EKTabRuleBackupDetail.Keyword: return "Keyword";
                case ColumnName.EKTabRuleBackupDetail.Tabs: return "Tabs";
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
