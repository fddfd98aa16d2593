/*
 * Account summary view model that extends VDomainInfoModel, so it also carries all the domain
 * fields. EAccountBaidu.GetAccountInfo fills it with the account name, balance, counts, up to
 * three domains and their ICP lookups. Every setter stores the value and raises PropertyChanged
 * with the property's name.
 */
using Pro.Model.General;
using Pro.RoutedProtocol;
using System.Windows.Media.Imaging;

namespace Pro.GallaLor.Model
{
    public class VAccountInfoModel 
        : VDomainInfoModel
    {
        private string _AccountId;
        public string AccountId
        {
            get { return _AccountId; }
            set { _AccountId = value; OnPropertyChanged("AccountId"); }
        }
        private string _AccountName;
        public string AccountName
        {
            get { return _AccountName; }
            set { _AccountName = value; OnPropertyChanged("AccountName"); }
        }
        private PlatformType _PlatformType;
        public PlatformType PlatformType
        {
            get { return _PlatformType; }
            // Unlike in VAccountItemModel, setting PlatformType here does not load PlatformImage,
            // so the two must be set separately.
            set { _PlatformType = value; OnPropertyChanged("PlatformType"); }
        }
        private BitmapImage _PlatformImage;
        public BitmapImage PlatformImage
        {
            get { return _PlatformImage; }
            set { _PlatformImage = value; OnPropertyChanged("PlatformImage"); }
        }
        private double _Balance;
        /// <summary>
        /// Copied from the account record's balance in EAccountBaidu.
        /// </summary>
        public double Balance
        {
            get { return _Balance; }
            set { _Balance = value; OnPropertyChanged("Balance"); }
        }
      
         private  long _Plans;
        /// <summary>
        /// Plans, Groups, Ideas and KeyWords receive the business layer's plan, group, idea and
        /// keyword counts in EAccountBaidu.
        /// </summary>
        public  long Plans
        {
            get { return _Plans; }
            set { _Plans = value; OnPropertyChanged("Plans"); }
        }
        private long _Groups;
        public long Groups
        {
            get { return _Groups; }
            set { _Groups = value; OnPropertyChanged("Groups"); }
        }
        private long _Ideas;
        public long Ideas
        {
            get { return _Ideas; }
            set { _Ideas = value; OnPropertyChanged("Ideas"); }
        }
        private long _KeyWords;
        public long KeyWords
        {
            get { return _KeyWords; }
            set { _KeyWords = value; OnPropertyChanged("KeyWords"); }
        }
        private long _Sublinks;
        public long Sublinks
        {
            get { return _Sublinks; }
            set { _Sublinks = value; OnPropertyChanged("Sublinks"); }
        }
        /// <summary>
        /// ICP1 to ICP3 hold the filing text found for Domain1 to Domain3, or the string "NULL"
        /// when the domain was null or the lookup page had no matching link.
        /// </summary>
        private string _Icp1;
        /// <summary>
        /// icp1
        /// </summary>
        public string ICP1
        {
            get { return _Icp1; }
            set { _Icp1 = value; OnPropertyChanged("ICP1"); }
        }
        private string _Icp2;
        public string ICP2
        {
            get { return _Icp2; }
            set { _Icp2 = value; OnPropertyChanged("ICP2"); }
        }
        private string _Icp3;
        public string ICP3
        {
            get { return _Icp3; }
            set { _Icp3 = value; OnPropertyChanged("ICP3"); }
        }
        /// <summary>
        /// Domain1 to Domain3 hold the account's first three domains in order; any slot past the
        /// number of domains stays null.
        /// </summary>
        private string _Domain1;
        public string Domain1
        {
            get { return _Domain1; }
            set { _Domain1 = value; OnPropertyChanged("Domain1"); }
        }
        private string _Domain2;
        public string Domain2
        {
            get { return _Domain2; }
            set { _Domain2 = value; OnPropertyChanged("Domain2"); }
        }
        private string _Domain3;
        public string Domain3
        {
            get { return _Domain3; }
            set { _Domain3 = value; OnPropertyChanged("Domain3"); }
        }
    }
}
