/*
 * Observable view model for one domain: name, title, three long counters named per search
 * platform, an age, creation and end dates, an id and a picture. VAccountInfoModel derives from
 * it, so every account summary carries these fields too. Each setter stores the value and raises
 * PropertyChanged with the property name.
 */
using System;
using Pro.Model.General;
using System.Windows.Media.Imaging;
namespace Pro.GallaLor.Model
{
   public class VDomainInfoModel:GeneralNotifyModel
    {
        private string _Domain;
        /// <summary>
        /// 域名
        /// </summary>
        public string Domain
        {
            get { return _Domain; }
            set { _Domain = value; OnPropertyChanged("Domain"); }
        }
        private string _DomainTitle;
        public string DomainTitle
        {
            get { return _DomainTitle; }
            set { _DomainTitle = value;OnPropertyChanged("DomainTitle"); }
        }
        private long _BaiduCollect;
        public long BaiduCollect
        {
            get { return _BaiduCollect; }
            set { _BaiduCollect = value; OnPropertyChanged("BaiduCollect"); }
        }
        private long _GoogleCollect;
        public long GoogleCollect
        {
            get { return _GoogleCollect; }
            set { _GoogleCollect = value; OnPropertyChanged("GoogleCollect"); }
        }
        private long  _QH360Collect;
        public long  QH360Collect
        {
            get { return _QH360Collect; }
            set { _QH360Collect = value; OnPropertyChanged("QH360Collect"); }
        }
        /// <summary>
        /// DomainAge is a DateTimeOffset, while the two dates below are plain DateTime values
        /// without an offset.
        /// </summary>
        private DateTimeOffset  _DomainAge;
        public DateTimeOffset DomainAge
        {
            get { return _DomainAge; }
            set { _DomainAge = value; OnPropertyChanged("DomainAge"); }
        }
        /// <summary>
        /// DateTime is a struct, so an unset date reads as DateTime.MinValue rather than null, and
        /// views cannot detect a missing date by checking for null.
        /// </summary>
        private DateTime _DomainCreateDate;
        public DateTime DomainCreateDate
        {
            get { return _DomainCreateDate; }
            set { _DomainCreateDate = value; OnPropertyChanged("DomainCreateDate"); }
        }
        private DateTime _DomageEndDate;
        public DateTime DomageEndDate
        {
            get { return _DomageEndDate; }
            set { _DomageEndDate = value; OnPropertyChanged("DomageEndDate"); }
        }
        private string _DomainID;
        public string DomainID
        {
            get { return _DomainID; }
            set { _DomainID = value; OnPropertyChanged("DomainID"); }
        }
        private BitmapImage _DomainPhoto;
        public BitmapImage DomainPhoto
        {
            get { return _DomainPhoto; }
            set { _DomainPhoto = value; OnPropertyChanged("DomainPhoto"); }
        }
    }
}
