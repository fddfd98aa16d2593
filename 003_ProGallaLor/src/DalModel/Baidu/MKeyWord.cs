/*
 * Carries one keyword row as plain properties over private fields, with no validation or logic. A
 * keyword belongs to a plan and a group, and each parent is referenced twice: by a numeric ID and
 * by a uuid string. Property names double as column names for the reflection-based helpers in
 * DParentInterface. The update builder looks up a property named after each column enum member and
 * silently skips the column when none exists, so renaming a property drops it from updates without
 * any error.
 */
using System;

namespace Pro.GallaLor.DalModel.Baidu
{
    /// <summary>
    /// 关键词表
    /// </summary>
    public class MKeyWord
    {
        /// <summary>
        /// The ID and the uuid of each parent are separate values, and nothing here keeps them
        /// consistent; the full select in DParentInterface joins on the uuid columns, not on the
        /// IDs.
        /// </summary>
        private long _planID;
        private string _planuuid;
        private long _groupID;
        private string _groupuuid;
        /// <summary>
        /// KeywordID and Keyworduuid identify the row itself. When the row-copy builder is told to
        /// use Keyworduuid as its uuid column, the copy gets the new uuid, while KeywordID is
        /// copied unchanged unless it is passed among the parent values.
        /// </summary>
        private long _keywordID;
        private string _keyworduuid;
        private string _keyword;
        private double _price;
        private string _pcDestinationUrl;
        private string _mobileDestinationUrl;
        private int _matchType;
        private int _pause;
        private int _status;
        private int _temp;
        private int _phraseType;
        private long _quality;
        private int _reliable;
        private int _reason;
        private int _mobileQuality;
        private int _mobileReliable;
        private int _mobileReason;
        private int _wMatchPrefer;
        /// <summary>
        /// Unset fields keep their type defaults: 0 for numbers, null for strings and
        /// DateTime.MinValue here. Because the update builder writes every matching property,
        /// updating from a partly filled MKeyWord overwrites the other columns with those defaults.
        /// </summary>
        private DateTime _createDate;

        public long PlanID
        {
            get { return _planID; }
            set { _planID = value; }
        }

        public string Planuuid
        {
            get { return _planuuid; }
            set { _planuuid = value; }
        }

        public long GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        public string Groupuuid
        {
            get { return _groupuuid; }
            set { _groupuuid = value; }
        }

        public long KeywordID
        {
            get { return _keywordID; }
            set { _keywordID = value; }
        }

        public string Keyworduuid
        {
            get { return _keyworduuid; }
            set { _keyworduuid = value; }
        }

        public string Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }

        public double Price
        {
            get { return _price; }
            set { _price = value; }
        }

        public string PcDestinationUrl
        {
            get { return _pcDestinationUrl; }
            set { _pcDestinationUrl = value; }
        }

        public string MobileDestinationUrl
        {
            get { return _mobileDestinationUrl; }
            set { _mobileDestinationUrl = value; }
        }

        public int MatchType
        {
            get { return _matchType; }
            set { _matchType = value; }
        }

        public int Pause
        {
            get { return _pause; }
            set { _pause = value; }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public int Temp
        {
            get { return _temp; }
            set { _temp = value; }
        }

        public int PhraseType
        {
            get { return _phraseType; }
            set { _phraseType = value; }
        }

        public long Quality
        {
            get { return _quality; }
            set { _quality = value; }
        }

        public int Reliable
        {
            get { return _reliable; }
            set { _reliable = value; }
        }

        public int Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        public int MobileQuality
        {
            get { return _mobileQuality; }
            set { _mobileQuality = value; }
        }

        public int MobileReliable
        {
            get { return _mobileReliable; }
            set { _mobileReliable = value; }
        }

        public int MobileReason
        {
            get { return _mobileReason; }
            set { _mobileReason = value; }
        }

        public int WMatchPrefer
        {
            get { return _wMatchPrefer; }
            set { _wMatchPrefer = value; }
        }
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }


    }
}
