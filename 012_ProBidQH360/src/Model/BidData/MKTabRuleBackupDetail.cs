using System.Collections.Generic;
using System.ComponentModel;


namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// 备份的规则信息
    /// </summary>
    public class MKTabRuleBackupDetail : MKTabRuleBackupDetailBase, INotifyPropertyChanged
    {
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

        private string planname;
        private string groupname;
        private List<MKTabBackupDetail> mTabs;

        /// <summary>
        /// Only assigning a new list raises "MTabs". Adding to or removing from the existing list
        /// notifies nobody.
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

        /// <summary>
        /// Sets the field without raising PropertyChanged, so bound views keep showing the old plan
        /// name until something else refreshes them. Use the PlanName property when the screen must
        /// update.
        /// </summary>
        public void SetPlanName(string planname)
        {
            this.planname = planname;
        }

        /// <summary>
        /// Like SetPlanName, this skips the change notification. Bindings on GroupName are not
        /// told.
        /// </summary>
        public void SetGroupName(string groupname)
        {
            this.groupname = groupname;
        }


    }
}
