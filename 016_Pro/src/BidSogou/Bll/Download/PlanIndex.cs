/*
 * Holds sixteen int slots, one for each plan field named, such as id, name, budget, regions and
 * schedule. Each field is volatile, so its reads and writes are not cached or reordered by the
 * runtime. Copying the struct copies all sixteen values.
 */
namespace Pro.BidSogou.Bll.Download
{
    public struct PlanIndex
    {
        public volatile int IdIndex;
        public volatile int NameIndex;
        public volatile int BudgetIndex;
        public volatile int regionCodeIndex;
        public volatile int regionNameIndex;
        public volatile int excludeIpIndex;
        public volatile int negWordsIndex;
        public volatile int exactNegWordsIndex;
        public volatile int scheduleIndex;
        public volatile int bOTIndex;
        public volatile int showProbIndex;
        public volatile int joinUnionIndex;
        public volatile int untionPriceIndex;
        public volatile int pauseIndex;
        public volatile int statusIndex;
        public volatile int mobilePriceRateIndex;
    }
}
