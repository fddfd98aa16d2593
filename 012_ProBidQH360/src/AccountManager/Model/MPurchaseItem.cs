/*
 * Holds the values that one purchase card shows: product, logo, name, date range, image, tags,
 * permission name and target account id. The display setters raise PropertyChanged through
 * NotifyPropertyChanged so that bound views refresh. GoodsTags and AccountId assign without
 * notifying, so a view sees their changes only when it reads them again.
 */
using Jw.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;

namespace Pro.BidQH360.AccountManager.Model
{
    public class MPurchaseItem : INotifyPropertyChanged
    {
        private EProduct product;
        private BitmapImage appLogo;
        private string appName;
        private string dataDate;
        private BitmapImage purchaseImg;
        private string[] tags;
        private string accperName;
        private long accountId;

        /// <summary>
        /// 购买卡片的标签
        /// </summary>
        public string[] GoodsTags
        {
            get
            {
                return tags;
            }
            set
            {
                // Assigning here raises no change notification, so a bound view keeps showing the
                // old tags until it reads the property again.
                tags = value;
            }
        }

        /// <summary>
        /// 权限的名称
        /// </summary>
        public string AccPerName
        {
            get
            {
                return accperName;
            }
            set
            {
                accperName = value;
                // The string passed must match the property name exactly, or bindings listening
                // for that name won't update.
                NotifyPropertyChanged("AccPerName");
            }
        }

        /// <summary>
        /// 所购买的TB账户ID
        /// </summary>
        public long AccountId
        {
            get
            {
                return accountId;
            }
            set
            {
                accountId = value;
            }
        }

        /// <summary>
        /// 应用程序的图标
        /// </summary>
        public BitmapImage AppLogo
        {
            get
            {
                return appLogo;
            }
            set
            {
                appLogo = value;
                NotifyPropertyChanged("AppLogo");
            }
        }

        /// <summary>
        /// 应用程序的名称
        /// </summary>
        public string AppName
        {
            get
            {
                return appName;
            }
            set
            {
                appName = value;
                NotifyPropertyChanged("AppName");
            }
        }

        /// <summary>
        /// 时间段的扩展描述
        /// </summary>
        public string DateRange
        {
            get
            {
                return dataDate;
            }
            set
            {
                // Stored as given, with no date formatting applied here, so the caller supplies
                // the finished text.
                dataDate = value;
                NotifyPropertyChanged("DateRange");
            }
        }

        /// <summary>
        /// 购买卡片的图片
        /// </summary>
        public BitmapImage PurchaseImg
        {
            get
            {
                return purchaseImg;
            }
            set
            {
                purchaseImg = value;
                NotifyPropertyChanged("PurchaseImg");
            }
        }

        /// <summary>
        /// 商品的购买ID，可能是权限ID，也可能是充值ID
        /// </summary>
        public EProduct ProductID
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                NotifyPropertyChanged("ProductID");
            }
        }

        /// <summary>
        /// 属性修改事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// NoInlining keeps this method as its own frame on the call stack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null, and invoking it would throw, so the call is
            // skipped.
            if (PropertyChanged != null)
            {
                // Raised synchronously on the caller's thread, with this item as sender.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
