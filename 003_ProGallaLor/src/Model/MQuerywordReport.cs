/*
 * Carries one query-word report row: account, plan, group and idea identifiers with their names,
 * the idea's title, two description lines and shown URL, the query word, device, impression and
 * click counts, two further strings, and report and creation dates. All members are plain get/set
 * pairs over private fields, so no value is checked or derived and any combination can be stored.
 * Unlike the plan and region rows, it carries no cost, ratio or conversion figures.
 */
using System;

namespace Pro.GallaLor.Model
{
    public class MQuerywordReport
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
        /// IdeaID ties the row to one idea, while Title, Description1, Description2 and ShowUrl
        /// hold text beside it; nothing here keeps that text in step with the idea itself.
        /// </summary>
        private long _ideaID;

        public long IdeaID
        {
            get { return _ideaID; }
            set { _ideaID = value; }
        }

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
        private string _showUrl;

        public string ShowUrl
        {
            get { return _showUrl; }
            set { _showUrl = value; }
        }
        /// <summary>
        /// QueryWord is an ordinary string with no trimming or length check, so empty and null are
        /// both accepted and kept as distinct values.
        /// </summary>
        private string _queryWord;

        public string QueryWord
        {
            get { return _queryWord; }
            set { _queryWord = value; }
        }

        /// <summary>
        /// Device is a short, matching MRegionReport but not MPlanReport, where it is an int.
        /// </summary>
        private short _device;

        public short Device
        {
            get { return _device; }
            set { _device = value; }
        }
        /// <summary>
        /// Impression and Click are the only counters on this row; both start at zero, which cannot
        /// be told apart from a real zero count.
        /// </summary>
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
        /// SearchEngine and ExactMatchExtend are kept as raw strings; an unset one stays null
        /// rather than empty.
        /// </summary>
        private string _searchEngine;

        public string SearchEngine
        {
            get { return _searchEngine; }
            set { _searchEngine = value; }
        }
        private string _exactMatchExtend;

        public string ExactMatchExtend
        {
            get { return _exactMatchExtend; }
            set { _exactMatchExtend = value; }
        }
        /// <summary>
        /// Both dates are DateTime.MinValue until assigned, because DateTime is a value type with
        /// no null state.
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
