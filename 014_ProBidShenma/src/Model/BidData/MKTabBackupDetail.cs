/*
 * Bindable view of a backed-up tab that adds check, enable, name-visibility and delete-button
 * state to the base tab fields, raising a change notification on each set. It compares equal to
 * another MKTabBackupDetail or an MTabs with matching tab fields. It converts to and from MTabs
 * and MKTabBackupModel, and each conversion carries only a subset of the fields.
 */
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Common;
using System;
using System.ComponentModel;
using System.Windows;

namespace Pro.BidShenma.Model.BidData
{
    public class MKTabBackupDetail : MKTabBackupDetailBase, INotifyPropertyChanged
    {
        private bool _isChecked = false;
        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; NotifyPropertyChanged("IsChecked"); }
        }
        private bool _isEnabled = true;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; NotifyPropertyChanged("IsEnabled"); }
        }

        private Visibility _tabNameVisibility = Visibility.Visible;
        public Visibility TabNameVisibility
        {
            get { return _tabNameVisibility; }
            set { _tabNameVisibility = value; NotifyPropertyChanged("TabNameVisibility"); }
        }

        public override String TabColor
        {
            get
            {
                return base.TabColor;
            }

            set
            {
                base.TabColor = value;
                // Setting TabColor raises a change for BorderColor, not for TabColor.
                NotifyPropertyChanged("BorderColor");
            }
        }

        public MKTabBackupDetail Copy()
        {
            // The copy carries the backup id, tab id, name, type, color and the check, enable and
            // name-visibility flags. DelVisiable stays at its Hidden default. Assigning TabColor
            // also raises BorderColor on the new object.
            MKTabBackupDetail tabInfo = new MKTabBackupDetail();
            tabInfo.Backupuuid = this.Backupuuid;
            tabInfo.TabID = this.TabID;
            tabInfo.TabName = this.TabName;
            tabInfo.IDType = this.IDType;
            tabInfo.TabColor = this.TabColor;
            tabInfo.IsChecked = this.IsChecked;
            tabInfo.IsEnabled = this.IsEnabled;
            tabInfo.TabNameVisibility = this.TabNameVisibility;
            return tabInfo;
        }
        private Visibility _delVisiable = Visibility.Hidden;
        public Visibility DelVisiable
        {
            get { return _delVisiable; }
            set { _delVisiable = value; NotifyPropertyChanged("DelVisiable"); }
        }

        /// <summary>
        /// Only an MTabs or MKTabBackupDetail instance can compare equal. TabID, TabName, IDType and TabColor must all
        /// match.
        /// </summary>
        public override bool Equals(object obj)
        {            
            MKTabBackupDetail detail = obj as MKTabBackupDetail;
            // A detail argument is checked first; anything that is neither type, including null,
            // is unequal.
            if (detail != null) return (this.TabID == detail.TabID) && (this.TabName == detail.TabName) && (this.IDType == detail.IDType) && (this.TabColor == detail.TabColor);
            MTabs item = obj as MTabs;
            if (item == null) return false;
            return (this.TabID == item.TabID) && (this.TabName == item.TabName) && (this.IDType == item.IDType) && (this.TabColor == item.TabColor);
        }

        /// <summary>
        /// 转换MTabs
        /// </summary>
        /// <returns></returns>
        public MTabs Convert()
        {
            // Only name, color and ID type are carried over; TabID stays at its default on the new
            // MTabs.
            MTabs mtab = new MTabs();
            mtab.TabName = this.TabName;
            mtab.TabColor = this.TabColor;
            mtab.IDType = this.IDType;
            return mtab;
        }

        /// <summary>
        /// 转换MKTab
        /// </summary>
        /// <returns></returns>
        public MKTabBackupModel ConvertToMKTab()
        {
            // Only name and color are carried into the backup model.
            return new MKTabBackupModel()
            {
                TabName = this.TabName,
                TabColor = this.TabColor
            };
        }

        /// <summary>
        /// 转换Mtab
        /// </summary>
        /// <param name="mktab"></param>
        public void ConvertToMTab(MKTabBackupModel mktab)
        {
            // A null model leaves this instance unchanged. Otherwise only name and color are
            // overwritten, and the color setter raises BorderColor.
            if (mktab == null) return;
            this.TabName = mktab.TabName;
            this.TabColor = mktab.TabColor;
        }
    }
}
