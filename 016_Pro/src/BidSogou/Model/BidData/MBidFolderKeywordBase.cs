/*
 * Holds one link between a folder UUID and a keyword ID, marking each field as assigned when its
 * public setter runs and raising PropertyChanged, named from ColumnName.EBidFolderKeyword, only
 * when the value changes. Identity is the folder UUID text followed by the keyword ID, and
 * ToString, GetHashCode and Equals all use it.
 */
using System;
using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{

    /// <summary>
    /// 用于自动化，请勿编辑
    /// 单元夹关键词关系表
    /// </summary>
    public class MBidFolderKeywordBase : INotifyPropertyChanged
    {
        /// <summary>
        /// 单元夹ID
        /// </summary>
        protected string _folderuuid;
        /// <summary>
        /// 关键词ID
        /// </summary>
        protected long _keywordid;

        /// <summary>
        /// Each flag turns true when its public setter runs, even with an unchanged value;
        /// SetFolderuuid and SetKeywordID bypass both the flag and the notification.
        /// </summary>
        protected bool _isfolderuuid;
        protected bool _iskeywordid;

        /// <summary>
        /// 单元夹ID
        /// </summary>
        public virtual string Folderuuid
        {
            get { return _folderuuid; }
            set
            {
                _isfolderuuid = true;
                if (value != _folderuuid)
                {
                    _folderuuid = value;
                    NotifyPropertyChanged(ColumnName.EBidFolderKeyword.Folderuuid.ToString());
                }
            }
        }

        /// <summary>
        /// 关键词ID
        /// </summary>
        public virtual long KeywordID
        {
            get { return _keywordid; }
            set
            {
                _iskeywordid = true;
                if (value != _keywordid)
                {
                    _keywordid = value;
                    NotifyPropertyChanged(ColumnName.EBidFolderKeyword.KeywordID.ToString());
                }
            }
        }

        public bool IsFolderuuid 
        { 
        get { return _isfolderuuid; }
        set { _isfolderuuid = value; }
        }

        public bool IsKeywordID 
        { 
        get { return _iskeywordid; }
        set { _iskeywordid = value; }
        }

        public void SetFolderuuid(string folderuuid)
        {
            _folderuuid = folderuuid;
        }

        public void SetKeywordID(long keywordid)
        {
            _keywordid = keywordid;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged( string info)
        {
            if (PropertyChanged != null) 
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info)); 
            } 
        }

        public override string ToString()
        {
            // Concatenates with no separator: UUID "f1" and keyword 23 give "f123"; a null UUID
            // contributes nothing, leaving just the digits, as in "23".
            return Folderuuid + KeywordID.ToString();
        }
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Only objects of exactly the same type can be equal. The comparison is of the identity
        /// text.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;
            // Both fields count through the concatenated text, so two links with the same UUID and
            // keyword ID are equal.
            return ToString() == obj.ToString();
        }

        public static string GetColumnString(ColumnName.EBidFolderKeyword column)
        {
            switch (column)
            {
                case ColumnName.EBidFolderKeyword.Folderuuid: return ColumnName.EBidFolderKeyword.Folderuuid.ToString();
                case ColumnName.EBidFolderKeyword.KeywordID: return ColumnName.EBidFolderKeyword.KeywordID.ToString();
                // Thrown for any value other than the two listed members, such as an integer cast
                // to the enum.
                default: throw new Exception("Unknown column");
            }
        }

        /// <summary>
        /// 深拷贝
        /// </summary>
        public MBidFolderKeywordBase Copy()
        {
            // Rebuilt through the public setters, so both flags on the copy are true, and with no
            // handlers on the new object yet, no notification reaches anyone.
            MBidFolderKeywordBase model = new MBidFolderKeywordBase();
            model.Folderuuid = this.Folderuuid;
            model.KeywordID = this.KeywordID;

            return model;
        }
        public MBidFolderKeywordBase()
        {
            // Starts with both fields unmarked, so a new link reports nothing as assigned.
            _isfolderuuid = false; 
            _iskeywordid = false; 
        }
    }
}
