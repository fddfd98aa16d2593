/*
 * Holds the per-row bid settings for a data grid. DataGridDicData is the stored form: it keeps a
 * row's list position, state tag and key. Its constructor also links the row to a data cache
 * obtained from PlanGroupManage by key, plan id and group id. DataGridIndexData<T> is the packet
 * form passed in and out of the index helper: it carries the row's uuid, plan id and group id.
 * CopyIndex moves the settings from a stored row into a packet. Both types start every index at -1
 * and IsDefault at true until a caller fills them in.
 */
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;


namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 数据字典结构
    /// </summary>
    public class DataGridDicData
    {
        /// <summary>
        /// 数据
        /// </summary>
        public DataCache DCache;

        /// <summary>
        /// 序列号
        /// </summary>
        public int DicPost;

        /// <summary>
        /// 数据关键字
        /// </summary>
        public DBKey Key;

        /// <summary>
        /// 默认空判断
        /// </summary>
        public bool IsDefault;

        /// <summary>
        /// 设备索引
        /// </summary>
        public int DeviceIndex;

        /// <summary>
        /// 省市
        /// </summary>
        public int RegionIndex;

        /// <summary>
        /// 极速推广索引
        /// </summary>
        public int SpeedIndex;

        /// <summary>
        /// 竞价方式索引
        /// </summary>
        public int BidModeIndex;

        /// <summary>
        /// 优先级
        /// </summary>
        public int PriorityIndex;

        /// <summary>
        /// 投放渠道
        /// </summary>
        public int RunWayIndex;

        /// <summary>
        /// 排名目标索引
        /// </summary>
        public int RankTargetIndex;

        /// <summary>
        /// 最高出价
        /// </summary>
        public int MaxPriceIndex;

        /// <summary>
        /// 超高出价索引
        /// </summary>
        public int OverMaxPriceIndex;

        /// <summary>
        /// 恢复出价值
        /// </summary>
        public double RestorePrice;

        /// <summary>
        /// Starts at -1 in the constructor; none of the copy steps in this document (CopyIndex,
        /// AddLast, InsertFirst) read or write it.
        /// </summary>
        public int BackupIndex;

        /// <summary>
        /// 状态
        /// </summary>
        public int Tag;

        /// <summary>
        /// Pause setting index, -1 until set; AddLast and InsertFirst copy it from the incoming
        /// packet, and CopyIndex copies it back out.
        /// </summary>
        public int BidPauseIndex;

        /// <summary>
        /// Every field is reset first, then the position, tag and key are stored, and the cache
        /// lookup runs last, using the key and the plan and group ids.
        /// </summary>
        public DataGridDicData(DBKey aKey,int apost, int atag, long aplanid, long agroupid)
        {
            this.DCache = null;
            this.DicPost = -1;
            this.Tag = 0;
            this.IsDefault = true;
            this.DeviceIndex = -1;
            this.RegionIndex = -1;
            this.SpeedIndex = -1;
            this.BidModeIndex = -1;
            this.PriorityIndex = -1;
            this.RunWayIndex = -1;
            this.RankTargetIndex = -1;
            this.MaxPriceIndex = -1;
            this.OverMaxPriceIndex = -1;
            this.RestorePrice = 0.00;

            this.BackupIndex = -1;

            this.BidPauseIndex = -1;

            this.MinPriceIndex = -1;

            // Overwrites the -1 set above, so DicPost ends up as the Post handed out by the
            // helper: 0, 1, 2 for appended rows and -1, -2 for rows inserted at the front.
            this.DicPost = apost;
            this.Tag = atag;
            this.Key = aKey;
           


            // The cache's id and parent are what the helper's uuid indexer later reads to decide
            // whether the row is a plan or a group, so a null cache makes that indexer return
            // null.
            this.DCache = PlanGroupManage.AddORGetCache(aKey, aplanid, agroupid);
        }
    

        /// <summary>
        /// Declared after the constructor but still reset to -1 there, like the other index fields.
        /// </summary>
        public int MinPriceIndex;

    }

    /// <summary>
    /// 数据封包结构
    /// </summary>
    public class DataGridIndexData<T>
    {
        /// <summary>
        /// -1 until the constructor copies agroupid in.
        /// </summary>
        public long GroupID;

        /// <summary>
        /// 单元唯一标识
        /// </summary>
        public string GroupUuid;

        /// <summary>
        /// 数据关键字
        /// </summary>
        public DBKey Key;

        /// <summary>
        /// -1 until the constructor copies aplanid in.
        /// </summary>
        public long PlanID;

        /// <summary>
        /// 计划唯一标识
        /// </summary>
        public string PlanUuid;

        /// <summary>
        /// 状态
        /// </summary>
        public int Tag;

        /// <summary>
        /// 唯一ID
        /// </summary>
        public T Uuid;
        /// <summary>
        /// 默认空判断
        /// </summary>
        public bool IsDefault;

        /// <summary>
        /// 设备索引
        /// </summary>
        public int DeviceIndex;

        /// <summary>
        /// 省市
        /// </summary>
        public int RegionIndex;

        /// <summary>
        /// 极速推广索引
        /// </summary>
        public int SpeedIndex;

        /// <summary>
        /// 竞价方式索引
        /// </summary>
        public int BidModeIndex;

        /// <summary>
        /// 优先级
        /// </summary>
        public int PriorityIndex;

        /// <summary>
        /// 投放渠道
        /// </summary>
        public int RunWayIndex;

        /// <summary>
        /// 排名目标索引
        /// </summary>
        public int RankTargetIndex;

        /// <summary>
        /// 最高出价
        /// </summary>
        public int MaxPriceIndex;

        /// <summary>
        /// Minimum price index, -1 until set, copied by CopyIndex alongside MaxPriceIndex.
        /// </summary>
        public int MinPriceIndex;

        /// <summary>
        /// 超高出价索引
        /// </summary>
        public int OverMaxPriceIndex;

        /// <summary>
        /// 恢复出价值
        /// </summary>
        public double RestorePrice;

        /// <summary>
        /// 出价暂停
        /// </summary>
        public int BidPauseIndex;

        /// <summary>
        /// Stores the uuid, plan id, group id and key over the defaults. GroupUuid and PlanUuid
        /// stay null, and Tag stays 0 unless a caller sets them afterwards.
        /// </summary>
        public DataGridIndexData(DBKey aKey,T auuid, long aplanid, long agroupid)
        {
            this.GroupID = -1;
            this.GroupUuid = null;
            this.Key = null;
            this.PlanID = -1;
            this.PlanUuid = null;
            this.Tag = 0;
            this.Uuid = default(T);
            this.IsDefault = true;
            this.DeviceIndex = -1;
            this.RegionIndex = -1;
            this.SpeedIndex = -1;
            this.BidModeIndex = -1;
            this.PriorityIndex = -1;
            this.RunWayIndex = -1;
            this.RankTargetIndex = -1;
            this.MaxPriceIndex = -1;
            this.MinPriceIndex = -1;
            this.OverMaxPriceIndex = -1;
            this.RestorePrice = 0.00;
            this.BidPauseIndex = -1;

            this.Uuid = auuid;
            this.PlanID = aplanid;
            this.GroupID = agroupid;
            this.Key = aKey;
        }

        /// <summary>
        /// Copies the index settings from a stored row into this packet; a null row leaves the
        /// constructor defaults in place. RestorePrice is not among the copied fields, so it stays
        /// 0.00 on a packet built by the helper's uuid indexer.
        /// </summary>
        public void CopyIndex(DataGridDicData data)
        {
            if (null == data)
                return;

            this.IsDefault = data.IsDefault;
            this.DeviceIndex = data.DeviceIndex;
            this.RegionIndex = data.RegionIndex;
            this.SpeedIndex = data.SpeedIndex;
            this.BidModeIndex = data.BidModeIndex;
            this.PriorityIndex = data.PriorityIndex;
            this.RunWayIndex = data.RunWayIndex;
            this.RankTargetIndex = data.RankTargetIndex;
            this.MaxPriceIndex = data.MaxPriceIndex;
            this.MinPriceIndex = data.MinPriceIndex;

            this.OverMaxPriceIndex = data.OverMaxPriceIndex;

            this.BidPauseIndex = data.BidPauseIndex;
        }
    }
}
