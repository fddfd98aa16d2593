/*
 * Holds one creative row as plain get/set properties. It carries the plan and group keys alongside
 * its own IdeaID and Ideauuid, so the row can be matched to its parents without separate objects.
 * Display and destination URLs are kept as separate PC and mobile pairs, and nothing here checks
 * or fills one pair from the other.
 */
using System;

namespace Pro.GallaLor.DalModel.Baidu
{
    /// <summary>
    /// 创意
    /// </summary>
    public class MIdea
    {
        private long _planID;
         public long PlanID
        {
            get { return _planID; }
            set { _planID = value; }
        }
        private string _planuuid;
        public string Planuuid
        {
            get { return _planuuid; }
            set { _planuuid = value; }
        }
         private long _groupID;
        public long GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }
          private string _groupuuid;
        public string Groupuuid
        {
            get { return _groupuuid; }
            set { _groupuuid = value; }
        }
         private long _ideaID;
        public long IdeaID
        {
            get { return _ideaID; }
            set { _ideaID = value; }
        }
         private string _ideauuid;
        public string Ideauuid
        {
            get { return _ideauuid; }
            set { _ideauuid = value; }
        }
        /// <summary>
        /// Title and the two description lines are stored as given, with no length or content
        /// checks.
        /// </summary>
        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _description1;
        public string Description1
        {
            get { return _description1; }
            set { _description1 = value; }
        }
        private string _description2;
        public string Description2
        {
            get { return _description2; }
            set { _description2 = value; }
        }
        private string _pcDisplayUrl;
        public string PcDisplayUrl
        {
            get { return _pcDisplayUrl; }
            set { _pcDisplayUrl = value; }
        }
        private string _pcDestinationUrl;
        public string PcDestinationUrl
        {
            get { return _pcDestinationUrl; }
            set { _pcDestinationUrl = value; }
        }
        private string _mobileDisplayUrl;
        public string MobileDisplayUrl
        {
            get { return _mobileDisplayUrl; }
            set { _mobileDisplayUrl = value; }
        }
        private string _mobileDestinationUrl;
        public string MobileDestinationUrl
        {
            get { return _mobileDestinationUrl; }
            set { _mobileDestinationUrl = value; }
        }
        /// <summary>
        /// Pause and Status are raw ints stored without interpretation.
        /// </summary>
        private int _pause;
        public int Pause
        {
            get { return _pause; }
            set { _pause = value; }
        }
        private int _status;
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Temp and DevicePreference are plain ints that this class neither limits nor interprets.
        /// </summary>
        private int _temp;
        public int Temp
        {
            get { return _temp; }
            set { _temp = value; }
        }
        private int _devicePreference;
        public int DevicePreference
        {
            get { return _devicePreference; }
            set { _devicePreference = value; }
        }

        /// <summary>
        /// 系统数据创建日期
        /// </summary>
        private DateTime _createDate;
        /// <summary>
        /// Holds the date and time; a new instance has DateTime.MinValue until it is set.
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
}
