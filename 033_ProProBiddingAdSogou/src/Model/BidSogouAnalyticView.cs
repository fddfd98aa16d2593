using System;
using System.ComponentModel;
using Pro.Common;
using Pro.Model.Bidding;

namespace Pro.ProBiddingAd.Sogou.Model
{
    /// <summary>
    /// A keyword's row of the Sogou bid analysis grid: its last round's rank and prices and the texts the grid shows.
    /// </summary>
    public class BidSogouAnalyticView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private int currentPostion, currentRank, taskStatus, postionChange, orgRank, orgPostion, device;
        private double currentPrice, initPrice, mobilePrice, initMobilePrice, priceRatio, pcPriceChange;
        private bool proSelected;
        private DateTime? endTime;

        public long KeywordId { get; set; }
        public string Keyword { get; set; }
        public string AdGroupName { get; set; }
        public string CampaignName { get; set; }
        public string Region { get; set; }
        // The end of the rule's last round; none (a blank cell) until a round has ended.
        public DateTime? EndTime { get { return endTime; } set { endTime = value; Notify("EndTime"); } }

        public int CurrentPostion { get { return currentPostion; } set { currentPostion = value; Notify("ShowCurrentRank"); } }
        public int CurrentRank { get { return currentRank; } set { currentRank = value; Notify("ShowCurrentRank"); } }
        public int TaskStatus { get { return taskStatus; } set { taskStatus = value; Notify("ShowStatus"); } }
        public int PostionChange { get { return postionChange; } set { postionChange = value; } }
        public double CurrentPrice { get { return currentPrice; } set { currentPrice = value; Notify("CurrentPrice"); PriceChanged(); } }
        public double InitPrice { get { return initPrice; } set { initPrice = value; Notify("InitPrice"); PriceChanged(); } }
        public double MobilePrice { get { return mobilePrice; } set { mobilePrice = value; Notify("MobilePrice"); } }
        public double InitMobilePrice { get { return initMobilePrice; } set { initMobilePrice = value; Notify("InitMobilePrice"); } }
        public double PriceRatio { get { return priceRatio; } set { priceRatio = value; } }
        /// <summary>The PC price's change (current minus initial, none without an initial price), kept by the price setters.</summary>
        public double PcPriceChange { get { return pcPriceChange; } set { pcPriceChange = value; Notify("PcPriceChange"); } }
        public bool ProSelected { get { return proSelected; } set { proSelected = value; Notify("ProSelected"); } }

        public string ShowStatus { get { return ((ECompleteStatus)taskStatus).GetAttachBinderData(); } }
        public string ShowDevice { get { return device == 1 ? "移动设备" : "计算机"; } }
        public string ShowRegion { get { return string.IsNullOrEmpty(Region) ? "全部地域" : Pro.API.Sogou.RegionBiddingManager.GetRegionText(Region); } }
        public string ShowOrgRank { get { return RankText(orgPostion, orgRank); } }
        public string ShowCurrentRank { get { return RankText(currentPostion, currentRank); } }

        /// <summary>
        /// The rank with its side of the Sogou result page, e.g. "左:3"; rank 0 or 999 is "无".
        /// </summary>
        public static string RankText(int postion, int rank)
        {
            if (rank <= 0 || rank == 999) return "无";
            return ((EPostionType)postion == EPostionType.右侧 ? "右:" : "左:") + rank;
        }

        /// <summary>Takes the keyword, its rule and last round of a bidding row; a mobile way's device is 1.</summary>
        public void Copy(BidAnalyticView view)
        {
            if (view == null) return;
            KeywordId = view.KeywordId;
            Keyword = view.Keyword;
            CurrentPostion = (int)view.CurrentPostion;
            CurrentRank = view.CurrentRank;
            CurrentPrice = view.CurrentPrice;
            EndTime = view.CreateTime == default(DateTime) ? (DateTime?)null : view.CreateTime;
            AdGroupName = view.AdGroupName; CampaignName = view.CampaignName; Region = view.Region; TaskStatus = (int)view.CompleteStatus;
            device = view.Ways.GetAttachBinderData().Contains("移动") ? 1 : 0; orgPostion = view.OrgPostion; orgRank = view.OrgRank;
            InitPrice = view.InitPrice; MobilePrice = view.MobilePrice; InitMobilePrice = view.InitMobilePrice; PostionChange = view.PostionChange;
        }

        /// <summary>Fills this row from another, as the grid puts a loaded row into a shown one (ProCopyItem).</summary>
        public void Copy(BidSogouAnalyticView source)
        {
            if (source == null) return;
            KeywordId = source.KeywordId; Keyword = source.Keyword; AdGroupName = source.AdGroupName; CampaignName = source.CampaignName;
            Region = source.Region; EndTime = source.EndTime; CurrentPostion = source.currentPostion; CurrentRank = source.currentRank;
            orgPostion = source.orgPostion; orgRank = source.orgRank; TaskStatus = source.taskStatus; PostionChange = source.postionChange;
            device = source.device; CurrentPrice = source.currentPrice; InitPrice = source.initPrice; MobilePrice = source.mobilePrice;
            InitMobilePrice = source.initMobilePrice; PriceRatio = source.priceRatio; PcPriceChange = source.pcPriceChange;
            // The keyword, its names, region, device and first rank have no notice of their own: the grid rereads the whole row.
            Notify(string.Empty);
        }

        private void PriceChanged()
        {
            PcPriceChange = initPrice == 0 ? 0 : currentPrice - initPrice;
        }

        private void Notify(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
