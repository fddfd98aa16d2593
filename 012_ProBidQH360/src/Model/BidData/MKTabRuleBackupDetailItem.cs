using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// 备份的规则info
    /// </summary>
    public class MKTabRuleBackupDetailItem : INotifyPropertyChanged
    {
        public bool IsSelected
        {
            get
            {
                return ischecked;
            }
            set
            {
                this.ischecked = value;
                NotifyPropertyChanged("IsSelected");
            }
        }
        private bool ischecked = false;

        protected string _backupuuid;

        /// <summary>
        /// Raises only when the value actually changes. Setting the same id again is silent.
        /// </summary>
        public virtual string Backupuuid
        {
            get
            {
                return _backupuuid;
            }
            set
            {
                if (value != this._backupuuid)
                {
                    this._backupuuid = value;
                    NotifyPropertyChanged("Backupuuid");
                }
            }
        }

        protected Int64 _keywordid;

        public virtual Int64 KeywordID
        {
            get
            {
                return _keywordid;
            }
            set
            {
                if (value != this._keywordid)
                {
                    this._keywordid = value;
                    NotifyPropertyChanged("KeywordID");
                }
            }
        }

        protected string _keyword;

        public virtual string Keyword
        {
            get { return _keyword; }
            set
            {
                if (value != this._keyword)
                {
                    this._keyword = value;
                    NotifyPropertyChanged("Keyword");
                }
            }
        }

        protected Int64 _tabs;

        public virtual Int64 Tabs
        {
            get { return _tabs; }
            set
            {
                if (value != this._tabs)
                {
                    this._tabs = value;
                    NotifyPropertyChanged("Tabs");
                }
            }
        }

        private string planname;
        private string groupname;
        private List<MKTabBackupDetail> mTabs;

        /// <summary>
        /// Only replacing the list notifies. Changes made inside the list do not.
        /// </summary>
        public virtual List<MKTabBackupDetail> MTabs
        {

            get
            {

                return mTabs;
            }
            set
            {
                mTabs = value;
                NotifyPropertyChanged("MTabs");
            }
        }

        /// <summary>
        /// Unlike the Int64 properties above, this setter raises even when the value is unchanged.
        /// </summary>
        public int TabNum
        {
            get
            {
                return this.tabnum;
            }
            set
            {
                this.tabnum = value;
                NotifyPropertyChanged("TabNum");
            }
        }
        private int tabnum;

        public string PlanName
        {
            get
            {
                return planname;
            }
            set
            {
                this.planname = value;
                NotifyPropertyChanged("PlanName");
            }
        }

        public string GroupName
        {
            get
            {

                return groupname;
            }
            set
            {
                groupname = value;
                NotifyPropertyChanged("GroupName");
            }
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks for subscribers first because the event is null when nobody has subscribed.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }

        }

        /// <summary>
        /// 拷贝属性
        /// </summary>
        /// <param name="item"></param>
        public void Copy(MKTabRuleBackupDetailItem item)
        {
            KeywordID = item.KeywordID;
            Keyword = item.Keyword;
            // After this line both items hold the same List instance.
            MTabs = item.MTabs;
            TabNum = item.TabNum;
            Tabs = item.Tabs;
            PlanName = item.PlanName;
            GroupName = item.GroupName;
        }
        #endregion

    }
}
