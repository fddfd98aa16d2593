namespace Pro.Bidding.Model.Algorithm
{
    using BidEnum = Pro.Bidding.Enum.BidEnum;

    /// <summary>
    /// What a bid run has changed of its keyword and rule so far. Setting a value raises its Is...
    /// flag, so the record written at the end takes only the changed values.
    /// </summary>
    public class MBidRuleCurrent
    {
        private double _initPCPrice;

        public double InitPCPrice
        {
            get { return _initPCPrice; }
            set { _initPCPrice = value; IsInitPCPrice = true; }
        }

        public bool IsInitPCPrice { get; set; }

        private double _initMobilePrice;

        public double InitMobilePrice
        {
            get { return _initMobilePrice; }
            set { _initMobilePrice = value; IsInitMobilePrice = true; }
        }

        public bool IsInitMobilePrice { get; set; }

        private double _pCPrice;

        public double PCPrice
        {
            get { return _pCPrice; }
            set { _pCPrice = value; IsPCPrice = true; }
        }

        public bool IsPCPrice { get; set; }

        private double _mobilePrice;

        public double MobilePrice
        {
            get { return _mobilePrice; }
            set { _mobilePrice = value; IsMobilePrice = true; }
        }

        public bool IsMobilePrice { get; set; }

        private int _priceChange;

        public int PriceChange
        {
            get { return _priceChange; }
            set { _priceChange = value; IsPriceChange = true; }
        }

        public bool IsPriceChange { get; set; }

        private int _priceRatioType;

        public int PriceRatioType
        {
            get { return _priceRatioType; }
            set { _priceRatioType = value; IsPriceRatioType = true; }
        }

        public bool IsPriceRatioType { get; set; }

        private double _priceRatio;

        public double PriceRatio
        {
            get { return _priceRatio; }
            set { _priceRatio = value; IsPriceRatio = true; }
        }

        public bool IsPriceRatio { get; set; }

        private BidEnum.EPostionType _currentPostion;

        public BidEnum.EPostionType CurrentPostion
        {
            get { return _currentPostion; }
            set { _currentPostion = value; IsCurrentPostion = true; }
        }

        public bool IsCurrentPostion { get; set; }

        private int _currentRank;

        public int CurrentRank
        {
            get { return _currentRank; }
            set { _currentRank = value; IsCurrentRank = true; }
        }

        public bool IsCurrentRank { get; set; }

        private BidEnum.EPostionType _currentMobilePostion;

        public BidEnum.EPostionType CurrentMobilePostion
        {
            get { return _currentMobilePostion; }
            set { _currentMobilePostion = value; IsCurrentMobilePostion = true; }
        }

        public bool IsCurrentMobilePostion { get; set; }

        private int _currentMobileRank;

        public int CurrentMobileRank
        {
            get { return _currentMobileRank; }
            set { _currentMobileRank = value; IsCurrentMobileRank = true; }
        }

        public bool IsCurrentMobileRank { get; set; }

        private int _postionChange;

        public int PostionChange
        {
            get { return _postionChange; }
            set { _postionChange = value; IsPostionChange = true; }
        }

        public bool IsPostionChange { get; set; }

        public string PCSnapShotPath { get; set; }
        public string MBSnapShotPath { get; set; }
        public string BidUrl { get; set; }
        public string FirstAdUrl { get; set; }
        public string SecAdUrl { get; set; }
        public string ThdAdUrl { get; set; }
        public string FourAdUrl { get; set; }
        public string FifAdUrl { get; set; }
        public string PreAdUrl { get; set; }
        public string LastAdUrl { get; set; }
    }
}
