/*
 * Holds one report row for a single idea. It extends the group-level fields with the idea's ID,
 * title, two description lines and shown URL, plus a Rposition value next to the usual counts and
 * cost ratios. Every property reads and writes its backing field directly, so the object carries
 * whatever the loader puts in, including null strings and zero metrics.
 */
using System;

namespace Pro.GallaLor.DalModel.Baidu
{
    public class MIdeaReport
    {
        private string _reportuuid;
        private long _accountID;
        private string _accountName;
        private long _planID;
        private string _planName;
        private long _groupID;
        private string _groupName;
        private Int16 _device;
        /// <summary>
        /// IdeaID, together with AccountID, PlanID and GroupID, places the row. The class itself
        /// enforces no uniqueness or relation among these IDs.
        /// </summary>
        private long _ideaID;
        /// <summary>
        /// Title, Description1, Description2 and ShowUrl are free text kept exactly as assigned,
        /// with no length limit or trimming.
        /// </summary>
        private string _title;
        private string _description1;
        private string _description2;
        private string _showUrl;

        private long _impression;
        private long _click;
        private double _cost;
        /// <summary>
        /// Ctr, Cpc and Cpm are independent stored values. For example, setting Click to 10 on a
        /// row with Impression 1000 does not change Ctr.
        /// </summary>
        private double _ctr;
        private double _cpc;
        private double _cpm;
        private long _conversion;
        /// <summary>
        /// Rposition is a double, unlike the integer counts, so it can hold fractional values. The
        /// account and group rows have no such field.
        /// </summary>
        private double _rposition;

        /// <summary>
        /// ReportDate and CreateDate are separate fields, and each stays DateTime.MinValue until it
        /// is set.
        /// </summary>
        private DateTime _reportDate;
        private DateTime _createDate;

        /// <summary>
        /// Device is Int16, matching the group and keyword rows but not the int used by the account
        /// rows.
        /// </summary>
        public Int16 Device
        {
            get { return _device; }
            set { _device = value; }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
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

        public long IdeaID
        {
            get { return _ideaID; }
            set { _ideaID = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Description1
        {
            get { return _description1; }
            set { _description1 = value; }
        }

        public string Description2
        {
            get { return _description2; }
            set { _description2 = value; }
        }

        public string ShowUrl
        {
            get { return _showUrl; }
            set { _showUrl = value; }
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

        public double Rposition
        {
            get { return _rposition; }
            set { _rposition = value; }
        }

        public DateTime ReportDate
        {
            get { return _reportDate; }
            set { _reportDate = value; }
        }
    }
}
