/*
 * Holds one group-level report row: the account, plan and group IDs with their names, the device,
 * counts, cost ratios, and the report and create dates. Every property passes straight through to
 * its field with no checks.
 */
using System;

namespace Pro.GallaLor.DalModel.Baidu
{
    public class MGroupReport
    {
        private string _reportuuid;
        private long _accountID;
        private string _accountName;
        /// <summary>
        /// PlanID and GroupID sit next to AccountID so a row records the account, plan and group it
        /// belongs to. Nothing here checks that the three IDs actually belong together.
        /// </summary>
        private long _planID;
        private string _planName;
        private long _groupID;
        private string _groupName;
        /// <summary>
        /// Device is Int16 here but int in MAccountReport and VAccountReport. Assigning this value
        /// to those properties widens implicitly. The reverse direction needs a cast, which wraps
        /// values outside -32768 to 32767 in an unchecked context.
        /// </summary>
        private Int16 _device;

        private long _impression;
        private long _click;
        private double _cost;
        /// <summary>
        /// Ctr, Cpc and Cpm are stored as given and not recomputed from Click, Impression and Cost,
        /// so changing a count leaves them stale.
        /// </summary>
        private double _ctr;
        private double _cpc;
        private double _cpm;
        private long _conversion;

        private DateTime _reportDate;
        private DateTime _createDate;

        public Int16 Device
        {
            get { return _device; }
            set { _device = value; }
        }

        public string Reportuuid
        {
            get { return _reportuuid; }
            set { _reportuuid = value; }
        }

        public long AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        public string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }

        public long PlanID
        {
            get { return _planID; }
            set { _planID = value; }
        }

        public string PlanName
        {
            get { return _planName; }
            set { _planName = value; }
        }

        public long GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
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

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
}
