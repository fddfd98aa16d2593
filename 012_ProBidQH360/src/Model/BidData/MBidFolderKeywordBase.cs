using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the BidFolderKeyword table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MBidFolderKeywordBase : INotifyPropertyChanged
    {
        protected String _folderuuid;
        protected Int64 _keywordid;
        protected bool _isfolderuuid;
        protected bool _iskeywordid;

        public virtual String Folderuuid
        {
            get { return _folderuuid; }
            set { _isfolderuuid = true; if (value != _folderuuid) { _folderuuid = value; NotifyPropertyChanged("Folderuuid"); } }
        }

        public virtual Int64 KeywordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (value != _keywordid) { _keywordid = value; NotifyPropertyChanged("KeywordID"); } }
        }

        public bool IsFolderuuid { get { return _isfolderuuid; } set { _isfolderuuid = value; } }
        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }

        public void SetFolderuuid(String folderuuid_) { _folderuuid = folderuuid_; }
        public void SetKeywordID(Int64 keywordID_) { _keywordid = keywordID_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.KeywordID);
        }

        public static String GetColumnString(ColumnName.EBidFolderKeyword column)
        {
            switch (column)
            {
                case ColumnName.EBidFolderKeyword.Folderuuid: return "Folderuuid";
                case ColumnName.EBidFolderKeyword.KeywordID: return "KeywordID";
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
