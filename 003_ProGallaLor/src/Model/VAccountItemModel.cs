/*
 * List entry view model for one account: id, name, domain, platform and its icon, plus the time
 * and score of the last check. Setting PlatformType picks the matching icon and sets
 * PlatformImage, so views bound to the image follow the platform without extra code.
 */
namespace Pro.GallaLor.Model
{
    using Pro.Model.General;
    using Pro.RoutedProtocol;
    using System;
    using System.Windows.Media.Imaging;


    public class VAccountItemModel : GeneralNotifyModel
    {
        private string _AccountId;

        public string AccountId
        {
            get { return _AccountId; }
            set { _AccountId = value; OnPropertyChanged("AccountId"); }
        }
        private PlatformType _PlatformType;

        public PlatformType PlatformType
        {
            get { return _PlatformType; }
            // The field is assigned before SetCustom runs because SetVPlatformImage reads it back
            // through the property; the image's change notification therefore fires before
            // PlatformType's.
            set { _PlatformType = value; SetCustom(); OnPropertyChanged("PlatformType"); }
        }
        private BitmapImage _PlatformImage;

        public BitmapImage PlatformImage
        {
            get { return _PlatformImage; }
            set { _PlatformImage = value; OnPropertyChanged("PlatformImage"); }
        }
        private string _AccountName;

        public string AccountName
        {
            get { return _AccountName; }
            set { _AccountName = value; OnPropertyChanged("AccountName"); }
        }
        private string _AccountDomain;

        public string AccountDomain
        {
            get { return _AccountDomain; }
            set { _AccountDomain = value; OnPropertyChanged("AccountDomain"); }
        }

        private DateTime? _LastPhysicalTime;

        /// <summary>
        /// Nullable, so an account can have no last check time at all.
        /// </summary>
        public DateTime? LastPhysicalTime
        {
            get { return _LastPhysicalTime; }
            set { _LastPhysicalTime = value; OnPropertyChanged("LastPhysicalTime"); }
        }
        private int _LastPhysicalScore;

        public int LastPhysicalScore
        {
            get { return _LastPhysicalScore; }
            set { _LastPhysicalScore = value; OnPropertyChanged("LastPhysicalScore"); }
        }




        public VAccountItemModel()
            : base()
        {

        }

        private void SetCustom()
        {
            this.SetVPlatformImage();
        }
        private void SetVPlatformImage()
        {
            // A platform other than Baidu, Sogou or QH360 matches no case and leaves PlatformImage
            // as it was.
            switch (this.PlatformType)
            {
                case RoutedProtocol.PlatformType.Baidu:
                    // Pack URIs into the Pro.Resources assembly: each icon must be compiled there
                    // as a resource under BaseResources for the image to load.
                    this.PlatformImage = new BitmapImage(new Uri("/Pro.Resources;component/BaseResources/icon_baidu.png", UriKind.RelativeOrAbsolute));
                    break;
                case RoutedProtocol.PlatformType.Sogou:
                    this.PlatformImage = new BitmapImage(new Uri("/Pro.Resources;component/BaseResources/icon_sogou.png", UriKind.RelativeOrAbsolute));
                    break;
                case RoutedProtocol.PlatformType.QH360:
                    this.PlatformImage = new BitmapImage(new Uri("/Pro.Resources;component/BaseResources/icon_qh360.png", UriKind.RelativeOrAbsolute));
                    break;
            }
        }
    }
}
