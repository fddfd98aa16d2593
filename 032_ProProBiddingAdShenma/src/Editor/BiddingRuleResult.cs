/*
 * A plain mutable holder of two boolean flags, both false until set.
 */
namespace Pro.ProBiddingAd.Shenma.Editor
{
    public class BiddingRuleResult
    {
        /// <summary>
        /// Reads and writes the isComplete field below, which nothing else here touches.
        /// </summary>
        public bool IsComplete { get { return this.isComplete; } set { this.isComplete = value; } }
        public bool IsFolderNew { get; set; }
        bool isComplete;
    }
}
