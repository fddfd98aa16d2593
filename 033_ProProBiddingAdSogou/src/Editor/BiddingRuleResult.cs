/*
 * Carries two independently settable boolean flags, each false until a caller assigns it.
 */
namespace Pro.ProBiddingAd.Sogou.Editor
{
    public class BiddingRuleResult
    {
        public bool IsComplete
        {
            get;
            set;
        }

        public bool IsFolderNew
        {
            get;
            set;
        }
    }
}
