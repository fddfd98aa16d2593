using System;
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Jwsem.MainSDK.V2;
using Pro.BidQH360.Common;
using System.Windows;
using System.Windows.Controls;
using Pro.BidQH360.Model;
using Pro.Bidding.Model;
using Jw.Common;
using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Common.DataGrid
{
    /// <summary>
    /// Grid row state for one keyword or backup item. Key and DCache are filled only by
    /// ConvertToDataGridDicData. A null argument leaves earlier values untouched.
    /// </summary>
    public class DataGridDicDataBase<T>
    {
        public DBKey Key;
        /// <summary>
        /// -1 means no position has been given through the constructor.
        /// </summary>
        public int DicPost = -1;
        public DataCache DCache = null;
        public DataGridDicDataBase() { }
        public DataGridDicDataBase(int post)
        {
            DicPost = post;
        }
        public virtual void ConvertToDataGridDicData(DataGridIndexDataBase<T> dataGridIndex)
        {
            if (dataGridIndex == null)
            {
                return;
            }
            // Key is copied before the cache lookup so the row and its cache refer to the same
            // database.
            Key = dataGridIndex.Key;
            DCache = PlanGroupManage.AddORGetCache(dataGridIndex.Key, dataGridIndex.PlanID, dataGridIndex.GroupID);
        }
    }
    /// <summary>
    /// Lightweight index record that is kept per row. GroupID and PlanID stay -1 unless a derived
    /// constructor sets them, and a -1 pair is still passed to the cache lookup.
    /// </summary>
    public class DataGridIndexDataBase<T>
    {
        public DBKey Key;
        public T Uuid;
        public long GroupID = -1;
        public long PlanID = -1;
        public DataGridIndexDataBase(DBKey aKey, T auuid)
        {
            Uuid = auuid;
            Key = aKey;
        }
    }
    public class BidKeywordDataGridDicData : DataGridDicDataBase<long>
    {
        public int Tag = 0;
        public bool IsDefault = true;
        /// <summary>
        /// Every index field uses -1 for "not set". Each one holds a value produced by
        /// DataValueIndex.
        /// </summary>
        public int DeviceIndex = -1;
        public int RegionIndex = -1;
        public int SpeedIndex = -1;
        public int BidModeIndex = -1;
        public int PriorityIndex = -1;
        public int RunWayIndex = -1;
        public int RankTargetIndex = -1;
        public int MaxPriceIndex = -1;
        public int OverMaxPriceIndex = -1;
        public double RestorePrice = 0;
        public int BackupIndex = -1;
        public int BidPauseIndex = -1;
        public int MinPriceIndex = -1;
        public int MaxBidTypeIndex = -1;
        public int MinBidTypeIndex = -1;
        public long TabsIndex = 0;
        public void ConvertToDataGridDicData(BidKeywordDataGridIndexData<long> dataGridIndex)
        {
            // The base call runs first and sets Key and DCache. When the argument is null, it
            // returns and the fields below keep their current values.
            base.ConvertToDataGridDicData(dataGridIndex);
            if (dataGridIndex == null)
            {
                return;
            }
            DCache = PlanGroupManage.AddORGetCache(dataGridIndex.Key, dataGridIndex.PlanID, dataGridIndex.GroupID);
            Tag = dataGridIndex.Tag;
            BidModeIndex = dataGridIndex.BidModeIndex;
            DeviceIndex = dataGridIndex.DeviceIndex;
            PriorityIndex = dataGridIndex.PriorityIndex;
            RankTargetIndex = dataGridIndex.RankTargetIndex;
            RegionIndex = dataGridIndex.RegionIndex;
            RunWayIndex = dataGridIndex.RunWayIndex;
            SpeedIndex = dataGridIndex.SpeedIndex;
            IsDefault = dataGridIndex.IsDefault;
            MaxPriceIndex = dataGridIndex.MaxPriceIndex;
            //超过出价上限的次数
            OverMaxPriceIndex = dataGridIndex.OverMaxPriceIndex;
            //恢复出价
            RestorePrice = dataGridIndex.RestorePrice;
            BidPauseIndex = dataGridIndex.BidPauseIndex;
            MinPriceIndex = dataGridIndex.MinPriceIndex;
            //出价方式设置
            MaxBidTypeIndex = dataGridIndex.MaxBidTypeIndex;
            MinBidTypeIndex = dataGridIndex.MinBidTypeIndex;
            TabsIndex = dataGridIndex.TabsIndex;
        }
        public BidKeywordDataGridDicData() { }
    }
    public class BidKeywordDataGridIndexData<T> : DataGridIndexDataBase<T>
    {
        public string GroupUuid=null;
        public string PlanUuid = null;
        public int Tag = 0;
        public bool IsDefault = true;
        public int DeviceIndex = -1;
        public int RegionIndex = -1;
        public int SpeedIndex = -1;
        public int BidModeIndex = -1;
        public int PriorityIndex = -1;
        public int RunWayIndex = -1;
        public int RankTargetIndex = -1;
        public int MaxPriceIndex = -1;
        public int MinPriceIndex = -1;
        public int OverMaxPriceIndex = -1;
        public double RestorePrice = 0;
        public int BidPauseIndex = -1;
        public int MaxBidTypeIndex = -1;
        public int MinBidTypeIndex = -1;
        public long TabsIndex = 0;
        public BidKeywordDataGridIndexData(DBKey aKey, T auuid, long aplanid, long agroupid)
            : base(aKey, auuid)
        {
            PlanID = aplanid;
            GroupID = agroupid;
        }
        /// <summary>
        /// Copies the settings back from row state into the index. Tag and RestorePrice are not
        /// copied and keep their existing values.
        /// </summary>
        public void CopyIndex(BidKeywordDataGridDicData data)
        {
            if (data == null)
            {
                return;
            }
            IsDefault = data.IsDefault;
            DeviceIndex = data.DeviceIndex;
            RegionIndex = data.RegionIndex;
            SpeedIndex = data.SpeedIndex;
            BidModeIndex = data.BidModeIndex;
            PriorityIndex = data.PriorityIndex;
            RunWayIndex = data.RunWayIndex;
            RankTargetIndex = data.RankTargetIndex;
            MaxPriceIndex = data.MaxPriceIndex;
            MinPriceIndex = data.MinPriceIndex;
            OverMaxPriceIndex = data.OverMaxPriceIndex;
            BidPauseIndex = data.BidPauseIndex;
            MaxBidTypeIndex = data.MaxBidTypeIndex;
            MinBidTypeIndex = data.MinBidTypeIndex;
            TabsIndex = data.TabsIndex;
        }
    }
    public class TabBackupDataGridDicData : DataGridDicDataBase<long>
    {
        public void ConvertToDataGridDicData(TabBackupDataGridIndexData<long> dataGridIndex)
        {
            if (dataGridIndex == null)
            {
                return;
            }
            base.ConvertToDataGridDicData(dataGridIndex);
        }
    }
    public class TabBackupDataGridIndexData<T> : DataGridIndexDataBase<T>
    {
        /// <summary>
        /// parentid and id are not stored, so PlanID and GroupID remain -1.
        /// </summary>
        public TabBackupDataGridIndexData(DBKey aKey, T auuid, long parentid, long id)
            : base(aKey, auuid)
        {
        }
        public void CopyIndex(BidKeywordDataGridDicData data)
        {
            if (data == null)
            {
                return;
            }
        }
    }

    public class RuleBackupDataGridDicData : DataGridDicDataBase<long>
    {
        public void ConvertToDataGridDicData(RuleBackupDataGridIndexData<long> dataGridIndex)
        {
            if (dataGridIndex == null)
            {
                return;
            }
            base.ConvertToDataGridDicData(dataGridIndex);
        }
    }
    public class RuleBackupDataGridIndexData<T> : DataGridIndexDataBase<T>
    {
        public RuleBackupDataGridIndexData(DBKey aKey, T auuid, long parentid, long id)
            : base(aKey, auuid)
        {
        }
        public void CopyIndex(BidKeywordDataGridDicData data)
        {
            if (data == null)
            {
                return;
            }
        }
    }

    public class PriceBackupDataGridDicData : DataGridDicDataBase<long>
    {
        public void ConvertToDataGridDicData(PriceBackupDataGridIndexData<long> dataGridIndex)
        {
            if (dataGridIndex == null)
            {
                return;
            }
            base.ConvertToDataGridDicData(dataGridIndex);
        }
    }
    public class PriceBackupDataGridIndexData<T> : DataGridIndexDataBase<T>
    {
        public PriceBackupDataGridIndexData(DBKey aKey, T auuid, long parentid, long id)
            : base(aKey, auuid)
        {
        }
        public void CopyIndex(BidKeywordDataGridDicData data)
        {
            if (data == null)
            {
                return;
            }
        }
    }
    /// <summary>
    /// Turns bid settings into the int codes stored in the index fields. Most are plain enum casts,
    /// so reordering an enum changes stored codes.
    /// </summary>
    public class DataValueIndex
    {
        public static int GetDeviceIndex(EDeviceType device)
        {
            return (int)device;
        }
        /// <summary>
        /// A type of 0 always yields 0. Otherwise the region number itself is the index.
        /// </summary>
        public static int GetRegionIndex(int type, int region)
        {
            if (type == 0)
            {
                return type;
            }
            return region;
        }
        public static int GetRegionIndex(int region)
        {
            if (region == 0)
            {
                return 0;
            }
            return region;
        }
        public static int GetPriorityIndex(EPriority priority)
        {
            return (int)priority;
        }
        public static int GetSpeedIndex(EEnableEstimate speed)
        {
            return (int)speed;
        }
        public static int GetBidModeIndex(ERankTypeState bidMode)
        {
            return (int)bidMode;
        }
        public static int GetRunWayIndex(EBiddingWays way)
        {
            return (int)way;
        }
        /// <summary>
        /// Joins the decimal digits rather than adding them. For example, type 1, begin 2 and end 5
        /// give "125", which is 125. Different inputs can give the same code: begin 12 with end 5
        /// and begin 1 with end 25 both give 1125.
        /// </summary>
        public static int GetRankTargetIndex(EBiddingRulesType ranktype, int adrankbegin, int adrankend)
        {
            string t = string.Empty;
            t += (int)ranktype;
            t += adrankbegin;
            t += adrankend;
            return t.ToInt();
        }
        /// <summary>
        /// Stores a price as hundredths after two-decimal formatting. For example, 1.23 becomes 123
        /// and 0.5 becomes 50. Convert.ToInt32 rounds any remaining fraction to the nearest
        /// integer, with ties going to the even value.
        /// </summary>
        public static int GetPriceIndex(double maxprice)
        {
            return Convert.ToInt32(((object)maxprice).ToDoubleF2() * 100);
        }
        /// <summary>
        /// The count is stored as is, with no scaling.
        /// </summary>
        public static int GetOverMaxPriceIndex(int overmaxprice)
        {
            return overmaxprice;
        }
        /// <summary>
        /// Restore price stays a double and is not scaled, unlike the other price fields.
        /// </summary>
        public static double GetRestorePrice(double restorePrice)
        {
            return restorePrice;
        }
        public static int GetBiddingPauseIndex(EBiddingPause pause)
        {
            return (int)pause;
        }
        internal static int GetMinBidTypeIndex(EFixedBidType aType)
        {
            return (int)aType;
        }
    }
}
