/*
 * Plain holder that groups a bidding rank, a DBKey, a region string, a nullable mobile flag and a
 * list of index strings. Each property reads and writes its backing field directly with no checks,
 * so any value, null included, is kept as given.
 */
using System.Collections.Generic;
using Pro.Model;

namespace Pro.ProBiddingAd.BaseSetManager
{
    public class TempKeywordModule
    {
        private IBiddingRank biddingRank;
        private DBKey key;
        private string region;
        private bool? isMobile;
        private List<string> indexs;

        public IBiddingRank BiddingRank
        {
            set { biddingRank = value; }
            get { return biddingRank; }
        }
        public DBKey Key
        {
            set { key = value; }
            get { return key; }
        }
        public string Region
        {
            set { region = value; }
            get { return region; }
        }
        public bool? IsMobile
        {
            set { isMobile = value; }
            get { return isMobile; }
        }

        public List<string> Indexs
        {
            set { indexs = value; }
            get { return indexs; }
        }



    }
}
