/*
 * Wraps an account report row for data binding by implementing INotifyPropertyChanged. It can be
 * built empty or copied field by field from an MAccountReport. After copying, the two objects are
 * independent, so later edits to the model do not reach the view. Only the metric properties and
 * ReportDate raise PropertyChanged; the identifying fields and CreateDate change silently.
 */
using System;
using System.ComponentModel;

namespace Pro.GallaLor.DalModel.Baidu
{
    public class VAccountReport : INotifyPropertyChanged
    {
        private string _reportuuid;
        private long _accountID;
        private string _accountName;
        private long _impression;
        private int _device;
        private long _click;
        private double _cost;
        private double _ctr;
        private double _cpc;
        private double _cpm;
        private long _conversion;

        private DateTime _reportDate;
        private DateTime _createDate;

        public VAccountReport()
        {
        }

        /// <summary>
        /// Reads every property of the model once, and a null model throws NullReferenceException
        /// on the first access. The fields are assigned directly, so no PropertyChanged event fires
        /// during construction.
        /// </summary>
        public VAccountReport(MAccountReport model)
        {
            _reportDate = model.ReportDate;
            _reportuuid = model.Reportuuid;
            _accountID = model.AccountID;
            _accountName = model.AccountName;
            _impression = model.Impression;
            // MAccountReport.Device is also an int, so this copies without any conversion.
            _device = model.Device;
            _click = model.Click;
            _cost = model.Cost;
            _ctr = model.Ctr;
            _cpc = model.Cpc;
            _cpm = model.Cpm;
            _conversion = model.Conversion;
            _createDate = model.CreateDate;
        }

        /// <summary>
        /// Setting Reportuuid, CreateDate, AccountID, Device or AccountName raises no event. A
        /// bound control therefore keeps showing the old value until something else refreshes it.
        /// </summary>
        public string Reportuuid
        {
            get { return _reportuuid; }
            set { _reportuuid = value; }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        public long AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        public int Device
        {
            get { return _device; }
            set { _device = value; }
        }

        public string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }

        public long Impression
        {
            get { return _impression; }
            set
            {
                _impression = value;
                // The event name is a literal that must match the property name exactly. Renaming
                // the property without updating the string stops bound controls from refreshing.
                OnPropertyChanged("Impression");
            }
        }

        public long Click
        {
            get { return _click; }
            set
            {
                _click = value;
                // The event fires on every assignment, even when the new value equals the old one.
                OnPropertyChanged("Click");
            }
        }

        public double Cost
        {
            get { return _cost; }
            set
            {
                _cost = value;
                OnPropertyChanged("Cost");
            }
        }

        public double Ctr
        {
            get { return _ctr; }
            set
            {
                _ctr = value;
                OnPropertyChanged("Ctr");
            }
        }

        public double Cpc
        {
            get { return _cpc; }
            set
            {
                _cpc = value;
                OnPropertyChanged("Cpc");
            }
        }

        public double Cpm
        {
            get { return _cpm; }
            set
            {
                _cpm = value;
                OnPropertyChanged("Cpm");
            }
        }

        public long Conversion
        {
            get { return _conversion; }
            set
            {
                _conversion = value;
                OnPropertyChanged("Conversion");
            }
        }

        public DateTime ReportDate
        {
            get { return _reportDate; }
            set
            {
                _reportDate = value;
                OnPropertyChanged("ReportDate");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given property name and does nothing when no handler is
        /// attached.
        /// </summary>
        private void OnPropertyChanged(string value)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(value));
            }
        }
    }
}
