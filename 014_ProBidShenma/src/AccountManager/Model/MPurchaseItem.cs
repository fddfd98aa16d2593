/*
 * Holds one row of the feature purchase list for WPF data binding. Most setters store the value
 * and then call NotifyPropertyChanged with the property's name, so bound controls refresh.
 * AccountId and GoodsTags raise no notification, so a change to them after binding is not shown
 * until something rereads them. The image properties hold BitmapImage objects that are set
 * directly by callers.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;
using Jw.Common;

namespace Pro.BidShenma.AccountManager.Model
{
    /// <summary>
    /// 功能购买列表项
    /// </summary>
    public class MPurchaseItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the notifying properties below; they are read and written only
        /// through those properties.
        /// </summary>
        private EProduct productID;
        private BitmapImage applogo;
        private string appName;
        private string dateRange;
        private BitmapImage purchaseImg;
        private string accPerName;
        private long accountId;

        /// <summary>
        /// Auto-property without change notification; replacing the array or editing its items does
        /// not update bound views.
        /// </summary>
        public string[] GoodsTags { get; set; }

        /// <summary>  
        /// 权限类型
        /// </summary>  
        public string AccPerName
        {
            get { return accPerName; }
            set
            {
                accPerName = value;
                NotifyPropertyChanged("AccPerName");
            }
        }

        /// <summary>  
        /// 账户
        /// </summary>  
        public long AccountId
        {
            get { return accountId; }
            // Unlike the other setters, this one raises no PropertyChanged event.
            set
            {
                accountId = value;
            }
        }

        /// <summary>  
        /// 应用Logo
        /// </summary>  
        public BitmapImage AppLogo
        {
            get { return applogo; }
            set
            {
                applogo = value;
                NotifyPropertyChanged("AppLogo");
            }
        }

        /// <summary>  
        /// 应用名
        /// </summary>  
        public string AppName
        {
            get { return appName; }
            set
            {
                appName = value;
                NotifyPropertyChanged("AppName");
            }
        }

        /// <summary>  
        /// 日期区间
        /// </summary>  
        public string DateRange
        {
            get { return dateRange; }
            set
            {
                dateRange = value;
                NotifyPropertyChanged("DateRange");
            }
        }

        /// <summary>
        /// 宣传图片
        /// </summary>  
        public BitmapImage PurchaseImg
        {
            get { return purchaseImg; }
            set
            {
                purchaseImg = value;
                NotifyPropertyChanged("PurchaseImg");
            }
        }

        /// <summary>  
        /// 商品ID
        /// </summary>  
        public EProduct ProductID
        {
            get { return productID; }
            set
            {
                productID = value;
                NotifyPropertyChanged("ProductID");
            }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match the property's name exactly, as the literal strings in the
        /// setters do. A misspelt name makes bindings to that property stop refreshing, and no
        /// error is raised.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null, and the check keeps a setter from throwing in
            // that case.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
