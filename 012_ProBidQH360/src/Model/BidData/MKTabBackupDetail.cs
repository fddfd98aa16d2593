/*
 * Bindable tab backup entry for a WPF list, whose check, enable, name-visibility, delete-control
 * visibility and color properties raise change notifications. Copy duplicates an entry for
 * editing. Equals matches it against an MTabs by id, name, id type and color. The Convert methods
 * move the name and color between this entry, MTabs and MKTabBackupModel.
 */
using Pro.BidQH360.AccountManager.Backup;
using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    public class MKTabBackupDetail : MKTabBackupDetailBase, INotifyPropertyChanged
    {
        public MKTabBackupDetail()
           
        {
            // The fields are set directly because nothing is bound yet. Entries start enabled with
            // the delete control hidden, and TabNameVisibility keeps the enum default, Visible.
            isEnabled = true;
            delVisiable = System.Windows.Visibility.Hidden;
        }

        private bool isChecked;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                NotifyPropertyChanged("IsChecked");
            }
        }

        private bool isEnabled;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                NotifyPropertyChanged("IsEnabled");
            }
        }

        private System.Windows.Visibility tabNameVisibility;

        public System.Windows.Visibility TabNameVisibility
        {
            get { return tabNameVisibility; }
            set
            {
                tabNameVisibility = value;
                NotifyPropertyChanged("TabNameVisibility");
            }
        }

        /// <summary>
        /// Overridden only to add a change notification on top of the base storage.
        /// </summary>
        public override string TabColor
        {
            get
            {
                return base.TabColor;
            }
            set
            {
                base.TabColor = value;
                NotifyPropertyChanged("TabColor");
            }
        }

        public MKTabBackupDetail Copy()
        {
            // The copy carries the check, enable and name-visibility state, but not DelVisiable,
            // which stays Hidden from the constructor.
            MKTabBackupDetail tab = new MKTabBackupDetail();
            tab.Backupuuid = this.Backupuuid;
            tab.TabID = this.TabID;
            tab.TabName = this.TabName;
            tab.IDType = this.IDType;
            tab.TabColor = this.TabColor;
            tab.IsChecked = IsChecked;
            tab.IsEnabled = IsEnabled;
            tab.TabNameVisibility = TabNameVisibility;
            return tab;
        }


        private System.Windows.Visibility delVisiable;

        public System.Windows.Visibility DelVisiable
        {
            get { return delVisiable; }
            set
            {
                delVisiable = value;
                NotifyPropertyChanged("DelVisiable");
            }
        }

        /// <summary>
        /// Compares only against MTabs, so two distinct MKTabBackupDetail instances are never equal. Ordinal
        /// comparison on id, name, id type and color. GetHashCode is not overridden here.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            MTabs tab = obj as MTabs;
            if (tab == null)
                return false;

            return TabID == tab.TabID && TabName == tab.TabName && IDType == tab.IDType && TabColor == tab.TabColor;
        }

        public MTabs Convert()
        {
            // Only name, color and id type are carried over; TabID and Backupuuid are not set on
            // the new MTabs.
            MTabs tab = new MTabs();
            
            tab.TabName = TabName;
            tab.TabColor = TabColor;
            tab.IDType = IDType;
            return tab;
        }

        public MKTabBackupModel ConvertToMKTab()
        {
            // Only name and color are transferred to the model.
            MKTabBackupModel mktab = new MKTabBackupModel();

            mktab.TabName = this.TabName;
            mktab.TabColor = this.TabColor;

            return mktab;
        }


        /// <summary>
        /// A null model leaves this entry unchanged. Otherwise name and color are overwritten, the
        /// color through the notifying setter.
        /// </summary>
        public void ConvertToMTab(MKTabBackupModel mktab)
        {
            if (mktab == null)
                return;

            this.TabName = mktab.TabName;
            this.TabColor = mktab.TabColor;

            return;
        }
    }
}
