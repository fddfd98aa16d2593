/*
 * Represents one region-level report row: account, plan and group identifiers and names, a region
 * ID and name, device, counters, money and ratio figures, a position value, and report and
 * creation dates. Each property is a direct get/set over its own private field with no checks, so
 * a row can hold values that disagree with each other; any consistency has to come from whoever
 * fills it.
 */
using System;

namespace Pro.GallaLor.Model
{
    public class MRegionReport
    {
        private string _reportuuid;

        public string Reportuuid
        {
            get { return _reportuuid; }
            set { _reportuuid = value; }
        }
        private long _accountID;

        public long AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }
        private string _accountName;

        public string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }
        private long _planID;

        public long PlanID
        {
            get { return _planID; }
            set { _planID = value; }
        }
        private string _planName;

        public string PlanName
        {
            get { return _planName; }
            set { _planName = value; }
        }
        private long _groupID;

        public long GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
        private string _groupName;

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        /// <summary>
        /// RegionID and Region are independent fields; setting one neither looks up nor changes the
        /// other.
        /// </summary>
        private long _regionID;

        public long RegionID
        {
            get { return _regionID; }
            set { _regionID = value; }
        }

        private string _region;

        public string Region
        {
            get { return _region; }
            set { _region = value; }
        }
        /// <summary>
        /// Device is a short, as in MQuerywordReport, while MPlanReport uses an int for the same
        /// name.
        /// </summary>
        private short _device;

        public short Device
        {
            get { return _device; }
            set { _device = value; }
        }
        private long _impression;

        public long Impression
        {
            get { return _impression; }
            set { _impression = value; }
        }
        private long _click;

        public long Click
        {
            get { return _click; }
            set { _click = value; }
        }
        /// <summary>
        /// Cost, Ctr, Cpc and Cpm are stored figures, not computed from Click and Impression, so a
        /// zero Impression never causes a division here.
        /// </summary>
        private double _cost;

        public double Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }
        private double _ctr;

        public double Ctr
        {
            get { return _ctr; }
            set { _ctr = value; }
        }
        private double _cpc;

        public double Cpc
        {
            get { return _cpc; }
            set { _cpc = value; }
        }
        private double _cpm;

        public double Cpm
        {
            get { return _cpm; }
            set { _cpm = value; }
        }
        private long _conversion;

        public long Conversion
        {
            get { return _conversion; }
            set { _conversion = value; }
        }
        /// <summary>
        /// Rposition is a double and, like the other numeric fields, starts at zero when unset.
        /// </summary>
        private double _rposition;

        public double Rposition
        {
            get { return _rposition; }
            set { _rposition = value; }
        }
        private DateTime _reportDate;

        public DateTime ReportDate
        {
            get { return _reportDate; }
            set { _reportDate = value; }
        }
        /// <summary>
        /// Both dates default to DateTime.MinValue when a row is created without them.
        /// </summary>
        private DateTime _createDate;

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
}
