/*
 * Keeps one report row as plain properties with no validation or derived values, for whatever code
 * fills and reads it. Only the Reportuuid setter contains any logic, and even that leaves the
 * stored value equal to what was assigned. Every property therefore behaves as a simple field.
 */
using System;

namespace Pro.GallaLor.Model
{
    /// <summary>
    /// Holds one keyword report row with the account, plan and group path, Keyword_KeywordID,
    /// KeywordID and the keyword text, plus metrics and Rposition. It lives in
    /// Pro.GallaLor.Model rather than DalModel.Baidu.
    /// </summary>
    public class MKeywordReport
    {
        /// <summary>
        /// String and string are the same type, so these fields behave exactly like the string
        /// fields of the other report classes.
        /// </summary>
        private String _reportuuid;
        private long _accountID;
        private String _accountName;
        private long _planID;
        private String _planName;
        private long _groupID;
        private String _groupName;
        /// <summary>
        /// Keyword_KeywordID and KeywordID are two independent long fields. Nothing here relates
        /// them or requires them to differ.
        /// </summary>
        private long _keyword_keywordID;
        private long _keywordID;
        private String _keyword;
        /// <summary>
        /// Device is Int16, as in the group and idea rows. Assigning it to the int Device of the
        /// account rows widens it without loss.
        /// </summary>
        private Int16 _device;

        /// <summary>
        /// Counts and ratios start at zero and are stored exactly as assigned. Ctr, Cpc, Cpm and
        /// Rposition are not recomputed when Click, Impression or Cost change.
        /// </summary>
        private long _impression;
        private long _click;
        private double _cost;
        private double _ctr;
        private double _cpc;
        private double _cpm;
        private long _conversion;
        private double _rposition;

        /// <summary>
        /// Unassigned dates stay at DateTime.MinValue and unassigned counts at zero, so an unfilled
        /// row cannot be told apart from one with zero activity.
        /// </summary>
        private DateTime _reportDate;
        private DateTime _createDate;

        public Int16 Device
        {
            get { return _device; }
            set { _device = value; }
        }

        public String Reportuuid
        {
            get { return _reportuuid; }
            set
            {
                // The comparison is by string value, and either branch ends with _reportuuid equal
                // to value. The result is the same as a plain assignment, null included.
                if (value != _reportuuid)
                {
                    _reportuuid = value;
                }
            }
        }

        public long AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        public String AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }

        public long PlanID
        {
            get { return _planID; }
            set { _planID = value; }
        }

        public String PlanName
        {
            get { return _planName; }
            set { _planName = value; }
        }

        public long GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        public String GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        public long Keyword_KeywordID
        {
            get { return _keyword_keywordID; }
            set { _keyword_keywordID = value; }
        }

        public long KeywordID
        {
            get { return _keywordID; }
            set { _keywordID = value; }
        }

        public String Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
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

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
}
