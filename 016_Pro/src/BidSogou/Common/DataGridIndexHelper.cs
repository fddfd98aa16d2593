/*
 * Keeps an ordered list of grid row identifiers (Little) beside a dictionary of per-row settings
 * (Dic). Each new row gets a position number: appended rows count up from the last node's number,
 * and front rows count down from -1 through MinIndex, so numbers rise along Little. Remove uses
 * the number stored in Dic to binary-search Little through FindNode. Reads go by list position
 * through the int indexers or by identifier through the T indexer. Clear resets both collections,
 * MinIndex and indexKey together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Pro.BidSogou.Model.BidData;

namespace Pro.BidSogou.Common
{
    public class DataGridIndexHelper<T>
    {
        #region 构造函数/构造参数
        /// <summary>
        /// 当前的索引Key
        /// </summary>
        /// 
        public DBKey indexKey;

        /// <summary>
        /// 字典 
        /// </summary>
        /// 
        ConcurrentDictionary<T, DataGridDicData> Dic;

        /// <summary>
        /// 索引表
        /// </summary>
        /// 
        KVList<DataGridIndexNode<T>> Little;

        /// <summary>
        /// 头部插入的计数
        /// </summary>
        /// 
        int MinIndex;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataGridIndexHelper()
        {
            // indexKey follows the Key of the most recently added row whose Key is non-null; rows
            // with a null Key leave it unchanged.
            indexKey = null;
            this.Dic = new ConcurrentDictionary<T, DataGridDicData>();
            this.Little = new KVList<DataGridIndexNode<T>>();
            // MinIndex counts front insertions; starting at 0 gives the first AddFirst row the
            // number -1.
            this.MinIndex = 0;
        }

        #endregion

        #region 方法
        /// <summary>
        /// 索引器
        /// 如果当前数据中包含end，则返回的数据包括end位置的数据
        /// 返回包含，begin和end的数据值
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public List<T> this[int begin, int end]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetRange(begin, end);
            }
        }

        /// <summary>
        /// 索引器 
        /// </summary>
        /// <param name="post"></param>
        /// <returns></returns>
        public T this[int post]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetIndex(post);
            }
        }

        /// <summary>
        /// 索引器
        /// 如果不存在，则返回Null
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public DataGridIndexData<T> this[T uuid]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DataGridDicData value = null;
                // Unknown identifiers and entries without a cache both give null instead of
                // throwing.
                if (!Dic.TryGetValue(uuid, out value)) return null;
                if (value.DCache == null) return null;
                // With a parent, the parent's id becomes PlanID and the cache's own id becomes
                // GroupID; otherwise the cache id is PlanID and GroupID is 0. Each call builds a
                // new object, so edits to it do not reach the stored entry.
                if (value.DCache.parent != null)
                {
                    long pid = value.DCache.id;
                    long pparentid = value.DCache.parent.id;
                    DataGridIndexData<T> indexData = new DataGridIndexData<T>(value.Key,
                     uuid, pparentid, pid);
                    indexData.CopyIndex(value);
                    return indexData;
                }
                else
                {
                    long pid = value.DCache.id;
                    DataGridIndexData<T> indexData = new DataGridIndexData<T>(value.Key,
                     uuid, pid, 0);
                    indexData.CopyIndex(value);
                    return indexData;
                }
            }
        }

        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="datas"></param>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFirst(List<DataGridIndexData<T>> datas)
        {
            if (datas != null && datas.Count > 0)
            {
                // Reversing before inserting each row at the front keeps the caller's order. For
                // [a, b], b gets -1, then a gets -2, giving a, b ahead of the existing rows.
                // Reverse works in place, so the caller's list is left reversed.
                datas.Reverse();
                foreach (DataGridIndexData<T> data in datas)
                {
                    InsertFirst(data);
                }
            }
        }

        /// <summary>
        /// 从后加入数据
        /// </summary>
        /// <param name="data"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLast(DataGridIndexData<T> data)
        {
            DataGridDicData dicData = null;
            // An identifier already in Dic is skipped, and the existing entry and its position
            // number stay as they were.
            if (Dic.TryGetValue(data.Uuid, out dicData))
            {
                //已经存在,不允许覆盖 
                return;
            }
            else
            {
                //新增
                int post = this.Little.Count > 0 ? this.Little.GetNode(this.Little.Count - 1).value.post + 1 : 0;
                // The number is one past the last node's number, or 0 for an empty list. Removals
                // leave gaps: after removing 2 from 0, 1, 2, 3, the next row gets 4.
                DataGridIndexNode<T> node = new DataGridIndexNode<T>(data.Uuid, post);
                this.Little.Add(node);
                //增加索引
                if (data.Key != null)
                {
                    // Comparing by ToString replaces indexKey only when the key text differs.
                    if (indexKey == null || indexKey.ToString() != data.Key.ToString())
                    {
                        indexKey = data.Key;
                    }
                }
                //字典
                dicData = new DataGridDicData(data.Key, post, data.Tag, data.PlanID, data.GroupID);
                // Settings are copied field by field; BackupIndex has no source in
                // DataGridIndexData and stays -1.
                dicData.BidModeIndex = data.BidModeIndex;
                dicData.DeviceIndex = data.DeviceIndex;
                dicData.PriorityIndex = data.PriorityIndex;
                dicData.RankTargetIndex = data.RankTargetIndex;
                dicData.RegionIndex = data.RegionIndex;
                dicData.RunWayIndex = data.RunWayIndex;
                dicData.SpeedIndex = data.SpeedIndex;
                dicData.IsDefault = data.IsDefault;
                dicData.MaxPriceIndex = data.MaxPriceIndex;
                dicData.OverMaxPriceIndex = data.OverMaxPriceIndex;
                dicData.RestorePrice = data.RestorePrice;
                dicData.BidPauseIndex = data.BidPauseIndex;
                dicData.MinPriceIndex = data.MinPriceIndex;
                dicData.MaxBidTypeIndex = data.MaxBidTypeIndex;
                dicData.TabsIndex = data.TabsIndex;
                Dic.TryAdd(data.Uuid, dicData);
            }
        }

        public DataGridDicData GetDicData(T uuid)
        {
           
            // Returns the stored object itself, so edits to it change what later lookups see;
            // unknown identifiers give null.
            if (Dic.ContainsKey(uuid))
                return Dic[uuid];
            return null;
        }
         

        /// <summary>
        /// 清理
        /// </summary>
        public void Clear()
        {
            this.Dic.Clear();
            this.Little.Clear();
            MinIndex = 0;
            indexKey = null;
        }

        /// <summary>
        /// 获取全部
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<T> GetAll()
        {
            // Keys come from the dictionary, so their order need not match the row order in
            // Little. An empty helper gives a new empty list.
            if (this.Dic != null && this.Dic.Count > 0)
                return this.Dic.Keys.ToList();
            return new List<T>();
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<T> GetRange(int begin, int end)
        {
            List<T> list = new List<T>();

            // Either bound may equal Count and still pass, and negative or larger bounds return
            // null, not an empty list. Reversed bounds are swapped, so (5, 2) is read as (2, 5).
            if (this.Little == null || begin < 0 || begin > this.Little.Count || end < 0 || end > this.Little.Count
                )
                return null;

            if (begin > end)
            {
                int tmp = end;
                end = begin;
                begin = tmp;
            }

            List<KVNode<DataGridIndexNode<T>>> result = Little.GetRange(begin, end);

            if (result != null)
            {
                foreach (KVNode<DataGridIndexNode<T>> node in result)
                {
                    // Nodes with a null value are skipped, so the list can be shorter than the
                    // requested span.
                    if (node.value != null)
                        list.Add(node.value.pvalue);
                }
                return list;
            }
            return null;
        }
        /// <summary>
        /// 获取数据量
        /// </summary>
        /// <returns></returns>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCount()
        {
            return Little.Count;
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="uuid"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(T uuid)
        {
            DataGridDicData dicData = null;
            if (Dic.TryGetValue(uuid, out dicData))
            {
                // Searches the whole list for the node carrying the entry's stored number. The
                // dictionary entry is removed even if no node is found, and the remaining rows
                // keep their numbers.
                KVNode<DataGridIndexNode<T>> x1 = FindNode(0, Little.Count - 1, dicData.DicPost);
                if (x1 != null)
                {
                    Little.Remove(x1);
                }
                DataGridDicData RemovedData = null;
                Dic.TryRemove(uuid, out RemovedData);
            }
        }

     

        /// <summary>
        /// 从头部加入数据
        /// </summary>
        /// <param name="a"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertFirst(DataGridIndexData<T> a)
        {
            DataGridDicData dicData = null;
            if (Dic.TryGetValue(a.Uuid, out dicData))
            {
                //已经存在,不允许覆盖
                return;
            }
            else
            {
                //新增
                this.MinIndex++;
                // Front numbers count down: after two front inserts MinIndex is 2, so this row
                // gets -2 and sorts before all earlier rows.
                int post = 0 - MinIndex;
                DataGridIndexNode<T> node = new DataGridIndexNode<T>(a.Uuid, post);
                this.Little.AddFirst(node);
                //增加索引  
                if (a.Key != null)
                {
                    if (indexKey == null || indexKey.ToString() != a.Key.ToString())
                    {
                        indexKey = a.Key;
                    }
                }
                //字典
                dicData = new DataGridDicData(a.Key, post, a.Tag, a.PlanID, a.GroupID);
                dicData.BidModeIndex = a.BidModeIndex;
                dicData.DeviceIndex = a.DeviceIndex;
                dicData.PriorityIndex = a.PriorityIndex;
                dicData.RankTargetIndex = a.RankTargetIndex;
                dicData.RegionIndex = a.RegionIndex;
                dicData.RunWayIndex = a.RunWayIndex;
                dicData.SpeedIndex = a.SpeedIndex;
                dicData.IsDefault = a.IsDefault;
                dicData.MaxPriceIndex = a.MaxPriceIndex;
                dicData.OverMaxPriceIndex = a.OverMaxPriceIndex;
                // RestorePrice is copied here as well, so rows added at the front keep the caller's
                // restore price.
                dicData.RestorePrice = a.RestorePrice;
                dicData.BidPauseIndex = a.BidPauseIndex;
                dicData.MinPriceIndex = a.MinPriceIndex;
                dicData.MaxBidTypeIndex = a.MaxBidTypeIndex;
                dicData.TabsIndex = a.TabsIndex;
                Dic.TryAdd(a.Uuid, dicData);
            }
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private KVNode<DataGridIndexNode<T>> FindNode(int begin, int end, int post)
        {
            if (Little == null)
            {
                return null;
            }

            // This is a binary search over list positions begin to end, relying on numbers rising
            // along Little; both ends are checked first.
            KVNode<DataGridIndexNode<T>> x1 = Little.GetNode(begin);
            KVNode<DataGridIndexNode<T>> x2 = Little.GetNode(end);

            if (x1 == null || x2 == null)
            {
                return null;
            }

            if (x1.value.post == post)
                return x1;

            if (x2.value.post == post)
                return x2;

            int d1 = begin + end;
            int d2 = d1 / 2;

            // When the midpoint does not move past begin, both remaining nodes were already
            // checked, so the number is absent. Seeking 1 in -2, -1, 0, 1, 2: the ends miss and
            // position 2 holds 0, so the search moves to positions 2 to 4, whose midpoint 3 holds
            // 1.
            if (d2 <= begin)
                return null;

            KVNode<DataGridIndexNode<T>> xxx = Little.GetNode(d2);

            if (xxx == null)
                return null;

            if (xxx.value.post == post)
                return xxx;

            if (post > xxx.value.post)
                return FindNode(d2, end, post);
            else
                return FindNode(begin, d2, post);
        }

        /// <summary>
        /// 获取指定元素
        /// </summary>
        /// <param name="post"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private T GetIndex(int post)
        {

            DataGridIndexNode<T> value = null;

            // The argument is a list position, not a stored number, which may be negative.
            // Negative positions give default(T), while a position equal to Count still reaches
            // GetNode.
            if (!(Little != null && post >= 0) || post > Little.Count)
            {
                return default(T);
            }

            KVNode<DataGridIndexNode<T>> node = Little.GetNode(post);

            if (node != null && node.value != null)
            {
                value = node.value;
            }

            if (value == null)
            {
                return default(T);
            }

            return value.pvalue;

        }

        #endregion
    }
}
