using Pro.BidQH360.BidManager;

namespace Pro.BidQH360.Common
{
    public partial class AppGlobal
    {
        /// <summary>是否有关键词正在出价。</summary>
        public static bool CheckAccountTaskRuning()
        {
            return BidQH360Manager.CurrTaskDictionary.Count > 0;
        }
    }
}
