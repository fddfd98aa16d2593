/*
 * Carries one grid row's identifier, its plan and group ids and its display setting indexes as a
 * standalone object. Callers fill it and pass it to DataGridIndexHelper.AddLast or AddFirst, which
 * copy its fields into a DataGridDicData. The helper's identifier indexer goes the other way: it
 * builds a new instance and fills it with CopyIndex.
 */
using Pro.Bidding.SQLite;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 数据表格的索引表数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DataGridIndexData<T>
    {


        public long GroupID;
        /// <summary>
        /// Neither the constructor nor CopyIndex sets GroupUuid or PlanUuid, so they stay null
        /// until a caller assigns them.
        /// </summary>
        public string GroupUuid;

        /// <summary>
        /// 存储的Key
        /// </summary>
        public DBKey Key;
        /// <summary>
        /// 拥有者ID
        /// </summary>
        /// 
        public long PlanID;
        //拥有者UUID 
        public string PlanUuid;

        /// <summary>
        /// 备注索引位置
        /// </summary>
        public int Tag;

        /// <summary>
        /// 标识
        /// </summary>
        /// 
        public T Uuid;


        /// <summary>
        /// IsDefault starts true and changes only when a caller assigns it or CopyIndex copies it.
        /// </summary>
        public bool IsDefault;

        /// <summary>
        /// 设备选项卡
        /// </summary>
        public int DeviceIndex;

        /// <summary>
        /// 地域选项卡
        /// </summary>
        public int RegionIndex;

        /// <summary>
        /// 速度
        /// </summary>
        public int SpeedIndex;

        /// <summary>
        /// 出价模式
        /// </summary>
        public int BidModeIndex;

        /// <summary>
        /// 竞价优先级
        /// </summary>
        public int PriorityIndex;

        /// <summary>
        /// 投放方式
        /// </summary>
        public int RunWayIndex;


        /// <summary>
        ///  排名目标
        /// </summary>
        public int RankTargetIndex;

        /// <summary>
        /// 最大出价
        /// </summary>
        public int MaxPriceIndex;

        /// <summary>
        /// 最小出价
        /// </summary>
        public int MinPriceIndex;

        /// <summary>
        ///  超限参考出价
        /// </summary>
        public int OverMaxPriceIndex;

        /// <summary>
        /// 还原价格
        /// </summary>
        public double RestorePrice;

        /// <summary>
        /// 智能开启降价提价，间隔几小时
        /// </summary>
        public int BidPauseIndex;

        /// <summary>
        /// 关键词出价方式
        /// </summary>
        public int MaxBidTypeIndex;
        /// <summary>
        /// 选项卡
        /// </summary>
        public long TabsIndex;

        #region 构造函数/构造参数
        /// <summary>
        /// Every setting index starts at -1, and RestorePrice and TabsIndex start at 0. Only the
        /// identifier, plan id, group id and key come from the arguments, while Tag keeps 0 unless
        /// the caller sets it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataGridIndexData(DBKey aKey, T auuid, long aplanid, long agroupid)
        {
            GroupID = -1;
            GroupUuid = null;
            Key = null;
            PlanID = -1;
            PlanUuid = null;
            Tag = 0;
            Uuid = default(T);
            IsDefault = true;
            DeviceIndex = -1;
            RegionIndex = -1;
            SpeedIndex = -1;
            BidModeIndex = -1;
            PriorityIndex = -1;
            RunWayIndex = -1;
            RankTargetIndex = -1;
            MaxPriceIndex = -1;
            MinPriceIndex = -1;
            OverMaxPriceIndex = -1;
            RestorePrice = 0;
            BidPauseIndex = -1;
            MaxBidTypeIndex = -1;
            TabsIndex = 0;

            this.Uuid = auuid;
            this.PlanID = aplanid;
            this.GroupID = agroupid;
            this.Key = aKey;
        }



        /// <summary>
        /// Copies only the setting fields from a stored dictionary entry, leaving Key, Uuid,
        /// PlanID, GroupID and Tag untouched. DataGridDicData's BackupIndex has no field here to
        /// receive it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyIndex(DataGridDicData data)
        {
            // A null source leaves every field as the constructor set it.
            if (data == null) return;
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
            this.RestorePrice = data.RestorePrice;
            this.BidPauseIndex = data.BidPauseIndex;
            this.MaxBidTypeIndex = data.MaxBidTypeIndex;
            this.TabsIndex = data.TabsIndex;
        }
        #endregion
    }
}
