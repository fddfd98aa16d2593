/*
 * Holds one group row as plain get/set properties with no validation. The row links to its plan by
 * PlanID and Planuuid and is identified by GroupID and Groupuuid. Nothing here checks that each
 * numeric ID and its string counterpart agree.
 */
using System;

namespace Pro.GallaLor.DalModel.Baidu
{
    /// <summary>
    /// 推广组
    /// </summary>
    public class MGroup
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
        private string _groupName;
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        /// <summary>
        /// MaxPrice and the price factors are doubles, so they hold binary floating-point values
        /// rather than exact decimals.
        /// </summary>
        private double _maxPrice;
        public double MaxPrice
        {
            get { return _maxPrice; }
            set { _maxPrice = value; }
        }
         /// <summary>
         /// NegativeWords and ExactNegativeWords are each one string. Any separator format inside
         /// them is decided by the code that fills them.
         /// </summary>
         private string _negativeWords;
        public string NegativeWords
        {
            get { return _negativeWords; }
            set { _negativeWords = value; }
        }
        private string _exactNegativeWords;
        public string ExactNegativeWords
        {
            get { return _exactNegativeWords; }
            set { _exactNegativeWords = value; }
        }
        /// <summary>
        /// Pause and Status are raw ints that this class stores without interpreting.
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
        private double _accuPriceFactor;
        public double AccuPriceFactor
        {
            get { return _accuPriceFactor; }
            set { _accuPriceFactor = value; }
        }
        private double _wordPriceFactor;
        public double WordPriceFactor
        {
            get { return _wordPriceFactor; }
            set { _wordPriceFactor = value; }
        }
        private double _widePriceFactor;
        public double WidePriceFactor
        {
            get { return _widePriceFactor; }
            set { _widePriceFactor = value; }
        }
         /// <summary>
         /// Typed as a long, unlike the double price factors next to it.
         /// </summary>
         private long _matchPriceFactorStatus;
        public long MatchPriceFactorStatus
        {
            get { return _matchPriceFactorStatus; }
            set { _matchPriceFactorStatus = value; }
        }
         private double _priceRatio;
        public double PriceRatio
        {
            get { return _priceRatio; }
            set { _priceRatio = value; }
        }

        /// <summary>
        /// 系统数据创建日期
        /// </summary>
        private DateTime _createDate;
        /// <summary>
        /// Holds the date and time; a never-set value is DateTime.MinValue.
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
}
