/*
 * Holds one purchase entry for WPF data binding. Most setters store the value and then raise
 * PropertyChanged with the property's own name, so bound views refresh. GoodsTags and AccountId
 * are plain properties that raise no notification, so a view bound to them does not see later
 * changes.
 */
#region Using Directives

using System.ComponentModel;
using System.Windows.Media.Imaging;
using Jw.Common;

#endregion

namespace Pro.BidSogou.AccountManager.Model
{
    public class MPurchaseItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Replacing the array or changing its elements raises no PropertyChanged event.
        /// </summary>
        private string[] _goodsTags;

        public string[] GoodsTags
        {
            get
            {
                return this._goodsTags;
            }
            set
            {
                this._goodsTags = value;
            }
        }

        private string _accPerName;
        public string AccPerName
        {
            get { return _accPerName; }
            set
            {
                _accPerName = value;
                // The name passed must match the property name exactly; otherwise bindings will
                // not match the notification to the property.
                NotifyPropertyChanged("AccPerName");
            }
        }
        private long _accountId;
        public long AccountId
        {
            get { return _accountId; }
            set { _accountId = value; }
        }
        private BitmapImage _appLogo;
        public BitmapImage AppLogo
        {
            get { return _appLogo; }
            set
            { _appLogo = value; NotifyPropertyChanged("AppLogo"); }
        }
        private string _appName;
        public string AppName
        {
            get { return _appName; }
            set { _appName = value; NotifyPropertyChanged("AppName"); }
        }
        private string _dateRange;
        public string DateRange
        {
            get { return _dateRange; }
            set { _dateRange = value; NotifyPropertyChanged("DateRange"); }
        }
        private BitmapImage _purchaseImg;
        public BitmapImage PurchaseImg
        {
            get { return _purchaseImg; }
            set { _purchaseImg = value; NotifyPropertyChanged("PurchaseImg"); }
        }
        /// <summary>
        /// The product identifier uses the EProduct enum from Jw.Common and notifies as
        /// "ProductID", matching the property's name rather than the field's.
        /// </summary>
        private EProduct _productId;
        public EProduct ProductID
        {
            get { return _productId; }
            set
            {
                _productId = value;
                NotifyPropertyChanged("ProductID");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sends the given name to every subscriber. With no subscribers the null check makes the
        /// call do nothing, so setters can call it before any view is bound.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }

}
