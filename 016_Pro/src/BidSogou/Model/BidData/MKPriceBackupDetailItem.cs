/*
 * Holds one keyword's row of a price backup: keyword, plan and group names, PC and mobile prices,
 * and a ratio kept as text. Only the selection flag raises change notification, so bound views
 * follow selection but not later edits to other properties.
 */
using System;

using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    public class MKPriceBackupDetailItem : INotifyPropertyChanged
    {
        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // The field is set before notifying so handlers that read the property see the new
                // value.
                isSelected = value;
                NotifyPropertyChanged("UNREADABLE_PROPERTY_NAME");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String info)
        {
            // The event is null while nothing has subscribed, and this check avoids invoking a
            // null delegate.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public MKPriceBackupDetailItem()
        {

            isSelected = false;
        }

        public virtual string Backupuuid { get; set; }
        public virtual long KeywordID { get; set; }
        public virtual string Keyword { get; set; }
        public virtual double PCPrice { get; set; }
        public virtual double MBPrice { get; set; }
        public virtual string PriceRatio { get; set; }
        public virtual string PlanName { get; set; }
        public virtual string GroupName { get; set; }
    }
}
