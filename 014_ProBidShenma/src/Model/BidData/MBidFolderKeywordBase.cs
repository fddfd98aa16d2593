using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 竞价文件夹中的关键词. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MBidFolderKeywordBase : INotifyPropertyChanged
    {
        public const string TableName = "BidFolderKeyword";

        protected string _folderuuid;
        protected bool _isfolderuuid;
        protected long _keywordid;
        protected bool _iskeywordid;

        public virtual string Folderuuid
        {
            get { return _folderuuid; }
            set { _isfolderuuid = true; if (!Equals(value, _folderuuid)) { _folderuuid = value; NotifyPropertyChanged("Folderuuid"); } }
        }
        public virtual long KeywordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (!Equals(value, _keywordid)) { _keywordid = value; NotifyPropertyChanged("KeywordID"); } }
        }

        public bool IsFolderuuid { get { return _isfolderuuid; } set { _isfolderuuid = value; } }
        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public void SetFolderuuid(string folderuuid) { _folderuuid = folderuuid; }
        public void SetKeywordID(long keywordid) { _keywordid = keywordid; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EBidFolderKeyword column)
        {
            switch (column)
            {
                case ColumnName.EBidFolderKeyword.Folderuuid: return "Folderuuid";
                case ColumnName.EBidFolderKeyword.KeywordID: return "KeywordID";
                default: throw new Exception("unknow field");
            }
        }
    }
}
