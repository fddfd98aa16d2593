/*
 * View-model classes for rows about plans, groups, keywords and ideas. Each stores its values in
 * private fields, and most of the classes raise PropertyChanged with the property's name from
 * every setter so that a bound view refreshes. Setters raise the event even when the new value
 * equals the old one, and no value is checked or converted. DetailListModel and MOfflineTime raise
 * no change events, so edits made to them after binding are not pushed to a view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pro.GallaLor.Model
{
    /// <summary>
    /// Pairs a word and a column name with a list of named entries.
    /// </summary>
    public class DetailModel : INotifyPropertyChanged
    {
        private String _detailWord;

        public String DetailWord
        {
            get { return _detailWord; }
            // The event fires after the field is stored, so a handler reading DetailWord sees the
            // new value.
            set { _detailWord = value;OnPropertyChanged("DetailWord"); }
        }

        private String _columnName;

        public String ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; OnPropertyChanged("ColumnName"); }
        }

        private List<DetailListModel> _detailList;

        public List<DetailListModel> DetailList
        {
            get { return _detailList; }
            // Only assigning a new list raises the event. Adding to or removing from the current
            // List<T> does not, so a view bound to it will not refresh.
            set { _detailList = value; OnPropertyChanged("DetailList"); }
        }


        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means that a handler removed by another thread between
            // the check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }


        #endregion
    }

    /// <summary>
    /// Plain item for DetailList. It raises no change events, so renaming an item after it is shown
    /// does not update the view.
    /// </summary>
    public class DetailListModel
    {
        public String Name
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 关键词条目信息（计划-单元-关键词）没有选择的显示为0
    /// </summary>
    public class MEmptyData : INotifyPropertyChanged
    {
        /// <summary>
        /// IDs are long and start at 0, the value the class comment gives for a level that was not
        /// chosen.
        /// </summary>
        private long planID;

        public long PlanID
        {
            get { return planID; }
            set { planID = value; OnPropertyChanged("PlanID"); }
        }

        private long groupID;

        public long GroupID
        {
            get { return groupID; }
            set { groupID = value; OnPropertyChanged("GroupID"); }
        }

        private long keywordID;

        public long KeywordID
        {
            get { return keywordID; }
            set { keywordID = value; OnPropertyChanged("KeywordID"); }
        }

        private long ideaID;

        public long IdeaID
        {
            get { return ideaID; }
            set { ideaID = value; OnPropertyChanged("IdeaID"); }
        }

        /// <summary>
        /// Names are stored beside the IDs but are not tied to them; changing an ID does not update
        /// PlanName or GroupName.
        /// </summary>
        private string planName;

        public string PlanName
        {
            get { return planName; }
            set { planName = value; OnPropertyChanged("PlanName"); }
        }

        private string groupName;

        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; OnPropertyChanged("GroupName"); }
        }

        /// <summary>
        /// The three counts are independent fields. Setting one does not recompute the others, and
        /// negative values are accepted.
        /// </summary>
        private int groupCount;

        public int GroupCount
        {
            get { return groupCount; }
            set { groupCount = value; OnPropertyChanged("GroupCount"); }
        }

        private int keywordCount;

        public int KeywordCount
        {
            get { return keywordCount; }
            set { keywordCount = value; OnPropertyChanged("KeywordCount"); }
        }

        private int ideaCount;

        public int IdeaCount
        {
            get { return ideaCount; }
            set { ideaCount = value; OnPropertyChanged("IdeaCount"); }
        }

        /// <summary>
        /// Reads the event field directly. With no subscribers, a setter just stores its value.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

    public class MOfflineTime
    {
        /// <summary>
        /// Flag is stored as given and is not used by ToString.
        /// </summary>
        public int Flag { get; set; }
        public DateTime Time { get; set; }

        public override string ToString()
        {
            // Formats with the current culture, using literal Chinese year, month and day markers
            // and a 24-hour clock, so a time at 2:05:09 in the afternoon ends in 14:05:09.
            return this.Time.ToString("yyyy年MM月dd日 HH:mm:ss");
        }
    }

    public class MOffLineCount : INotifyPropertyChanged
    {
        private long _accountID;
        /// <summary>
        /// 账户编号
        /// </summary>
        public long AccountID
        {
            get { return _accountID; }
            set { _accountID = value; OnPropertyChanged("AccountID"); }
        }
        private string _accountName;
        /// <summary>
        /// 账户名称
        /// </summary>
        public string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; OnPropertyChanged("AccountName"); }
        }
        private long _planID;
        /// <summary>
        /// 计划编号
        /// </summary>
        public long PlanID
        {
            get { return _planID; }
            set { _planID = value; OnPropertyChanged("PlanID"); }
        }
        private string _planName;
        /// <summary>
        /// 计划名称
        /// </summary>
        public string PlanName
        {
            get { return _planName; }
            set { _planName = value; OnPropertyChanged("PlanName"); }
        }

        private string _OfflineTimes;
        /// <summary>
        /// 离线时间：开始-结束-开始-结束
        /// </summary>
        public string OfflineTimes
        {
            // The periods are kept as one string. Count is not derived from it, so the two can
            // disagree if only one of them is updated.
            get { return _OfflineTimes; }
            set { _OfflineTimes = value; OnPropertyChanged("OfflineTimes"); }
        }

        private int _count;
        /// <summary>
        /// 离线的次数
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { _count = value; OnPropertyChanged("Count"); }
        }

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
    /// <summary>
    /// 优质低质，产出消费的中间信息
    /// </summary>
    public class MQualityData : INotifyPropertyChanged
    {
        /// <summary>
        /// Uses the same plan, group and keyword keys as the other models but has no idea level.
        /// </summary>
        private long planID;

        public long PlanID
        {
            get { return planID; }
            set { planID = value; OnPropertyChanged("PlanID"); }
        }

        private long groupID;

        public long GroupID
        {
            get { return groupID; }
            set { groupID = value; OnPropertyChanged("GroupID"); }
        }

        private long keywordID;

        public long KeywordID
        {
            get { return keywordID; }
            set { keywordID = value; OnPropertyChanged("KeywordID"); }
        }

        private string planName;

        public string PlanName
        {
            get { return planName; }
            set { planName = value; OnPropertyChanged("PlanName"); }
        }

        private string groupName;

        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; OnPropertyChanged("GroupName"); }
        }

        private string keywordName;

        public string KeywordName
        {
            get { return keywordName; }
            set { keywordName = value; OnPropertyChanged("KeywordName"); }
        }

        private int quality;

        /// <summary>
        /// Quality is a bare int, and no range is checked here.
        /// </summary>
        public int Quality
        {
            get { return quality; }
            set { quality = value; OnPropertyChanged("Quality"); }
        }

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null )
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }

    /// <summary>
    /// 报表信息
    /// </summary>
    public class MReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Carries IDs and names for all four levels. Any field a row does not set stays at 0 or
        /// null.
        /// </summary>
        private long planID;

        public long PlanID
        {
            get { return planID; }
            set { planID = value; OnPropertyChanged("PlanID"); }
        }

        private long groupID;

        public long GroupID
        {
            get { return groupID; }
            set { groupID = value; OnPropertyChanged("GroupID"); }
        }

        private long keywordID;

        public long KeywordID
        {
            get { return keywordID; }
            set { keywordID = value; OnPropertyChanged("KeywordID"); }
        }

        private long ideaID;

        public long IdeaID
        {
            get { return ideaID; }
            set { ideaID = value; OnPropertyChanged("IdeaID"); }
        }

        private string planName;

        public string PlanName
        {
            get { return planName; }
            set { planName = value; OnPropertyChanged("PlanName"); }
        }

        private string groupName;

        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; OnPropertyChanged("GroupName"); }
        }

        private string keywordName;

        public string KeywordName
        {
            get { return keywordName; }
            set { keywordName = value; OnPropertyChanged("KeywordName"); }
        }

        private string ideaTitle;

        /// <summary>
        /// The title and both description lines are separate strings. None is required, and null is
        /// accepted.
        /// </summary>
        public string IdeaTitle
        {
            get { return ideaTitle; }
            set { ideaTitle = value; OnPropertyChanged("IdeaTitle"); }
        }

        private string description1;

        public string Description1
        {
            get { return description1; }
            set { description1 = value; OnPropertyChanged("Description1"); }
        }

        private string description2;

        public string Description2
        {
            get { return description2; }
            set { description2 = value; OnPropertyChanged("Description2"); }
        }

        private string dateDesc;

        /// <summary>
        /// The date is kept as display text rather than a DateTime, so any date arithmetic needs a
        /// parse first.
        /// </summary>
        public string DateDesc
        {
            get { return dateDesc; }
            set { dateDesc = value; OnPropertyChanged("DateDesc"); }
        }

        private int impression;

        /// <summary>
        /// Impression and Click are plain ints, and no ratio between them is computed here.
        /// </summary>
        public int Impression
        {
            get { return impression; }
            set { impression = value; OnPropertyChanged("Impression"); }
        }

        private int click;

        public int Click
        {
            get { return click; }
            set { click = value; OnPropertyChanged("Click"); }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }

    /// <summary>
    /// 状态信息
    /// </summary>
    public class MStatusData : INotifyPropertyChanged
    {
        /// <summary>
        /// Has the same identifying fields as the report row, but holds a status in place of
        /// counts.
        /// </summary>
        private long planID;

        public long PlanID
        {
            get { return planID; }
            set { planID = value; OnPropertyChanged("PlanID"); }
        }

        private long groupID;

        public long GroupID
        {
            get { return groupID; }
            set { groupID = value; OnPropertyChanged("GroupID"); }
        }

        private long keywordID;

        public long KeywordID
        {
            get { return keywordID; }
            set { keywordID = value; OnPropertyChanged("KeywordID"); }
        }

        private long ideaID;

        public long IdeaID
        {
            get { return ideaID; }
            set { ideaID = value; OnPropertyChanged("IdeaID"); }
        }

        private string planName;

        public string PlanName
        {
            get { return planName; }
            set { planName = value; OnPropertyChanged("PlanName"); }
        }

        private string groupName;

        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; OnPropertyChanged("GroupName"); }
        }

        private string keywordName;

        public string KeywordName
        {
            get { return keywordName; }
            set { keywordName = value; OnPropertyChanged("KeywordName"); }
        }

        private string ideaTitle;

        public string IdeaTitle
        {
            get { return ideaTitle; }
            set { ideaTitle = value; OnPropertyChanged("IdeaTitle"); }
        }

        private string description1;

        public string Description1
        {
            get { return description1; }
            set { description1 = value; OnPropertyChanged("Description1"); }
        }

        private string description2;

        public string Description2
        {
            get { return description2; }
            set { description2 = value; OnPropertyChanged("Description2"); }
        }

        private int status;

        /// <summary>
        /// Status and StatusStr are set separately. Changing Status does not update StatusStr, so
        /// both must be set to keep a row's code and text in step.
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; OnPropertyChanged("Status"); }
        }

        private string statusStr;

        public string StatusStr
        {
            get { return statusStr; }
            set { statusStr = value; OnPropertyChanged("StatusStr"); }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }

    /// <summary>
    /// 重复操作撞车信息
    /// </summary>
    public class MRepeatData : INotifyPropertyChanged
    {
        /// <summary>
        /// Identifies one keyword by its plan, group and keyword IDs and names. It has no field
        /// linking it to the rows it repeats.
        /// </summary>
        private long planID;

        public long PlanID
        {
            get { return planID; }
            set { planID = value; OnPropertyChanged("PlanID"); }
        }

        private long groupID;

        public long GroupID
        {
            get { return groupID; }
            set { groupID = value; OnPropertyChanged("GroupID"); }
        }

        private long keywordID;

        public long KeywordID
        {
            get { return keywordID; }
            set { keywordID = value; OnPropertyChanged("KeywordID"); }
        }

        private string planName;

        public string PlanName
        {
            get { return planName; }
            set { planName = value; OnPropertyChanged("PlanName"); }
        }

        private string groupName;

        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; OnPropertyChanged("GroupName"); }
        }

        private string keywordName;

        public string KeywordName
        {
            get { return keywordName; }
            set { keywordName = value; OnPropertyChanged("KeywordName"); }
        }

        /// <summary>
        /// Same pattern as the other models: a null check on the event, then a new
        /// PropertyChangedEventArgs carrying the property name.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
