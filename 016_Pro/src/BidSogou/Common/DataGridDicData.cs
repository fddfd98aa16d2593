/*
 * Holds the per-row grid settings that DataGridIndexHelper stores in its dictionary, keyed by row
 * identifier. DicPost records the row's position number in the helper's ordered list, which Remove
 * uses to find the list node. DCache links the row to a cache entry for its plan and group.
 */
using Pro.Bidding.SQLite;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Common
{
    public class DataGridDicData
    {
        public DataCache DCache;
        public int DicPost;
        public DBKey Key;
        public int Tag;
        public bool IsDefault;
        public int DeviceIndex;
        public int RegionIndex;
        public int SpeedIndex;
        public int BidModeIndex;
        public int PriorityIndex;
        public int RunWayIndex;
        public int RankTargetIndex;
        public int MaxPriceIndex;
        public int OverMaxPriceIndex;
        public double RestorePrice;
        public int BackupIndex;
        public int BidPauseIndex;
        public int MinPriceIndex;

        public int MaxBidTypeIndex;

        public long TabsIndex;




        #region 构造函数/构造参数
        /// <summary>
        /// Setting indexes start at -1, and RestorePrice and TabsIndex start at 0; AddLast and
        /// InsertFirst overwrite them right after construction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataGridDicData(DBKey aKey, int apost, int atag, long aplanid, long agroupid)
        {
            DCache = null;
            DicPost = -1;
            Tag = 0;
            IsDefault = true;
            DeviceIndex = -1;
            RegionIndex = -1;
            SpeedIndex = -1;
            BidModeIndex = -1;
            PriorityIndex = -1;
            RunWayIndex = -1;
            RankTargetIndex = -1;
            MaxPriceIndex = -1;
            OverMaxPriceIndex = -1;
            RestorePrice = 0;
            BackupIndex = -1;
            BidPauseIndex = -1;
            MinPriceIndex = -1;
            MaxBidTypeIndex = -1;

            TabsIndex = 0;

            this.DicPost = apost;
            this.Tag = atag;
            this.Key = aKey; 
            // The cache comes from PlanGroupManage.AddORGetCache for the key, plan id and group
            // id; the helper's identifier indexer reads back its id and its parent's id.
            this.DCache = PlanGroupManage.AddORGetCache(aKey, aplanid, agroupid);
        }
        #endregion
    }
}
