/*
 * Holds one account-level report row as plain get/set properties over private fields, with no
 * validation and no computed values. VAccountReport copies every field of it in its constructor to
 * build a bindable view.
 */
using System;

namespace Pro.GallaLor.DalModel.Baidu
{
    public class MAccountReport
    {
        private string _reportuuid;
        private long _accountID;
        private string _accountName;
        /// <summary>
        /// Impression, Click and Conversion are stored as long counts, and Cost, Ctr, Cpc and Cpm
        /// as doubles. None is derived from the others here, so whatever sets them must keep them
        /// consistent.
        /// </summary>
        private long _impression;
        /// <summary>
        /// Device is an int here, whereas the group, idea and keyword rows store it as Int16.
        /// </summary>
        private int _device;
        private long _click;
        private double _cost;
        private double _ctr;
        private double _cpc;
        private double _cpm;
        private long _conversion;

        /// <summary>
        /// Both dates stay at DateTime.MinValue until they are assigned.
        /// </summary>
        private DateTime _reportDate;
        private DateTime _createDate;

        /// <summary>
        /// Accepts any string, null included, with no format check.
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
            set { _impression = value; }
        }

        public long Click
        {
            get { return _click; }
            set { _click = value; }
        }

        public double Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        public double Ctr
        {
            get { return _ctr; }
            set { _ctr = value; }
        }

        public double Cpc
        {
            get { return _cpc; }
            set { _cpc = value; }
        }

        public double Cpm
        {
            get { return _cpm; }
            set { _cpm = value; }
        }

        public long Conversion
        {
            get { return _conversion; }
            set { _conversion = value; }
        }

        public DateTime ReportDate
        {
            get { return _reportDate; }
            set { _reportDate = value; }
        }
    }
}
