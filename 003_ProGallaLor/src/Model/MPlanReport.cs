/*
 * Holds one row of plan-level report figures as a mutable property bag: account and plan
 * identifiers with names, counters, cost-related ratios and two dates. Every property simply reads
 * or writes its private backing field, with no validation, conversion or link between values, so
 * callers can fill and read it in any order.
 */
using System;

namespace Pro.GallaLor.Model
{
    public class MPlanReport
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
        private long _impression;

        public long Impression
        {
            get { return _impression; }
            set { _impression = value; }
        }

        /// <summary>
        /// Device is an int here but a short in MQuerywordReport and MRegionReport, so copying it
        /// between those types needs an explicit cast.
        /// </summary>
        private int _device;

        public int Device
        {
            get { return _device; }
            set { _device = value; }
        }
        private long _click;

        public long Click
        {
            get { return _click; }
            set { _click = value; }
        }
        /// <summary>
        /// Cost, Ctr, Cpc and Cpm are stored as given and never recomputed from Click or
        /// Impression, so a caller that changes one must update the others itself.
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
        /// ReportDate and CreateDate stay DateTime.MinValue and the string properties stay null
        /// until assigned, since nothing here initialises them.
        /// </summary>
        private DateTime _reportDate;

        public DateTime ReportDate
        {
            get { return _reportDate; }
            set { _reportDate = value; }
        }
        private DateTime _createDate;

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

    }
}
