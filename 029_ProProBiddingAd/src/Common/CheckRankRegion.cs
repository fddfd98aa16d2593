/*
 * Holds one keyword's captured snapshot regions and ad URLs, tied to account and keyword ids. Copy
 * builds a new instance with the same field values, so reassigning a field on either object later
 * leaves the other unchanged.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProBiddingAd.Common
{
    public class CheckRankRegion
    {
        public CheckRankRegion Copy()
        {
            return new CheckRankRegion()
            {
                AccountId=this.AccountId,
                KeyWordId=this.KeyWordId,
                SnapShotRegion=this.SnapShotRegion,
                MobileSnapShotRegion=this.MobileSnapShotRegion,
                LastAdUrl=this.LastAdUrl,
                PreAdUrl=this.PreAdUrl
            };
        }

        public long AccountId;
        public long KeyWordId;
        public string MobileSnapShotRegion = string.Empty;
        public string SnapShotRegion = string.Empty;
        public string PreAdUrl = string.Empty;
        public string LastAdUrl = string.Empty;
    }
}
