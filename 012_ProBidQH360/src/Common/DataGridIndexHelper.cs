using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Pro.BidQH360.Common.DataGrid;
using Pro.Bidding.SQLite;

namespace Pro.BidQH360.Common
{
    public class DataGridIndexHelper<T, T1,T2>
    {
        public object AdditionalConditions { get; set; }

        /// <summary>
        /// 记录显示的最上层key
        /// </summary>
        public DBKey indexKey = null;

        /// <summary>
        /// 保存key和对应的帖子
        /// </summary>
        private ConcurrentDictionary<T, T1> dicIndex = null;

        /// <summary>
        /// 二叉树，顺序结构
        /// </summary>
        private OrderTree<DataGridDicData<T>> orderTreeIndex = null;

        private int negativeIndex = 0;

        private int positiveIndex = 0;

        private Func<T2, T1> convertToDataDic = null;
        private Func<DBKey,T, long, long, T2> convertToDataIndex = null;

        /// <summary>
        /// Both converters may be null; without convertToDataDic rows still enter the order tree
        /// but are never put in the dictionary, so id lookups and Remove will not find them.
        /// </summary>
        public DataGridIndexHelper(Func<T2, T1> convertToDataDic, Func<DBKey,T, long, long, T2> convertToDataIndex) {
            indexKey = null;
            dicIndex = new ConcurrentDictionary<T, T1>();
            orderTreeIndex = new OrderTree<DataGridDicData<T>>();
            negativeIndex = 0;
            this.convertToDataDic = convertToDataDic;
            this.convertToDataIndex = convertToDataIndex;
        }

        /// <summary>
        /// 获取begin到end的数据库
        /// </summary>
        /// <param name="begin">在排序树的位置</param>
        /// <param name="end"></param>
        /// <returns></returns>
        public List<T> this[int begin, int end]
        {
            get
            {
                return GetTreeData(begin, end);
            }
        }

        /// <summary>
        /// 获取指定序号的数据库
        /// </summary>
        /// <param name="post"></param>
        /// <returns></returns>
        public T this[int post]
        {
            get
            {
                return  GetTreeData(post);
            }
        }

        /// <summary>
        /// Returns default(T2) when the id is unknown or its cached entry is missing; a cache with
        /// a parent passes parent id then own id, otherwise own id and zero.
        /// </summary>
        public T2 this[T uuid]
        {
            get {
                T1 dicData = default(T1);
                
                if (!dicIndex.TryGetValue(uuid, out dicData))
                    return default(T2);

                var dic = dicData as DataGridDicDataBase<T>;

                if (dic.DCache == null)
                    return default(T2);

                if (dic.DCache.parent != null)
                {
                    long index = dic.DCache.id;
                    long parentIndex = dic.DCache.parent.id;

                    if (convertToDataIndex == null)
                        return default(T2);

                    return convertToDataIndex(dic.Key, uuid, parentIndex, index);
                }
                else
                {
                    long index = dic.DCache.id;
                    if (convertToDataIndex == null)
                        return default(T2);
                    return convertToDataIndex(dic.Key, uuid, index, 0);
                }
            }
        }

       

        /// <summary>
        /// 插入数据最前面
        /// </summary>
        /// <param name="datas"></param>
        public void AddFirst(List<T2> datas)
        {
            if (datas!=null && datas.Count > 0)
            {
                // Reverses the caller's list in place so that, with each row pushed to the front,
                // the rows end up in their original order above the existing ones. Note the
                // caller's list stays reversed afterwards.
                datas.Reverse();

                foreach (var t2data in datas)
                {
                    InitT2data(t2data);
                }
            }
        }

        /// <summary>
        /// Duplicate ids are ignored, so adding the same row twice changes neither the tree nor the
        /// dictionary.
        /// </summary>
        void InitT2data(T2 t2data)
        {
            T1 dicData = default(T1);

            var indexData = t2data as DataGridIndexDataBase<T>;

            if (indexData == null)
                return;

            if (dicIndex.TryGetValue(indexData.Uuid, out dicData))
                return;

            // Each top insert takes the next lower sort value: the first gets -1, the next -2,
            // keeping top rows sorted below any bottom row's value of zero or more.
            negativeIndex = negativeIndex + 1;
            int order = 0 - negativeIndex;
            DataGridDicData<T> myData = new DataGridDicData<T>(indexData.Uuid, order);
            orderTreeIndex.AddDataFirst(myData);

            // indexKey follows the key of the most recently added row whenever its text differs.
            if (indexData.Key != null
                    && (indexKey == null || indexKey.ToString() != indexData.Key.ToString()))
                indexKey = indexData.Key;

            if (convertToDataDic == null)
                return;

            dicData = convertToDataDic(t2data);
            dicIndex.TryAdd(indexData.Uuid, dicData);
        }
        /// <summary>
        /// 插入数据最后面
        /// </summary>
        /// <param name="t2data"></param>
        public void AddLast(T2 t2data)
        {
                T1 dicData = default(T1);
                 
                var indexData = t2data as DataGridIndexDataBase<T>;

                if (indexData == null)
                {
                    return;
                }

                if (dicIndex.TryGetValue(indexData.Uuid, out dicData))
                {
                    return;
                }

                // Each bottom insert takes the next sort value: the first gets 0, the next 1, so
                // values never repeat after removals.
                int order = positiveIndex;
                positiveIndex = positiveIndex + 1;
                DataGridDicData<T> myData = new DataGridDicData<T>(indexData.Uuid, order);
                orderTreeIndex.AddDataLast(myData);

                if (indexData.Key != null
                    && (indexKey == null || indexKey.ToString() != indexData.Key.ToString()))
                    indexKey = indexData.Key;

                if (convertToDataDic == null)
                    return;

                dicData = convertToDataDic(t2data);
                dicIndex.TryAdd(indexData.Uuid, dicData);
        }

        public T1 GetDicData(T uuid)
        {
            // Check-then-index on a concurrent dictionary; a removal between the two calls would
            // throw.
            if (dicIndex.ContainsKey(uuid))
                return dicIndex[uuid];
            return default(T1);
        }

        public ConcurrentDictionary<T, T1> GetDic()
        {
            return dicIndex;
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void Clear()
        {
            dicIndex.Clear();
            orderTreeIndex.ClearAll();
            // Resetting negativeIndex restarts top-insert values at -1 after a clear.
            negativeIndex = 0;
            positiveIndex = 0;
            indexKey = null;
        }

        /// <summary>
        /// 获取所有的数据库
        /// </summary>
        /// <returns></returns>
        public List<T> GetAll()
        {
            // Returns dictionary keys, whose order is not the grid's display order; rows added
            // without convertToDataDic are left out.
            if (dicIndex != null && dicIndex.Count > 0)
            {
                return dicIndex.Keys.ToList();
            }
            else
            {
                return new List<T>();
            }
        }

        public int GetCount() {
            return orderTreeIndex.GetCount();
        }

        /// <summary>
        /// Locates the tree node by binary search on the stored sort value, then drops the
        /// dictionary entry even if no node was found.
        /// </summary>
        public void Remove(T uuid)
        {
            T1 dicData = default(T1);
            if (dicIndex.TryGetValue(uuid, out dicData))
            {
                var dicDataV2 = dicData as DataGridDicDataBase<T>;

                OrderTreeNode<DataGridDicData<T>> t = GetOrderTreeNode(0,
                    orderTreeIndex.GetCount() - 1, dicDataV2.DicPost);

                if (t != null)
                    orderTreeIndex.DeleteData(t);

                T1 t1;
                dicIndex.TryRemove(uuid, out t1);
            }
        }

        /// <summary>
        /// Binary search over tree positions bIndex..eIndex, relying on Post rising with position;
        /// returns null when the range is empty, the ends cannot be fetched, or the window narrows
        /// to adjacent positions without a match.
        /// </summary>
        private OrderTreeNode<DataGridDicData<T>> GetOrderTreeNode(int bIndex, int eIndex, int nowIndex)
        {
            if (orderTreeIndex == null)
                return null;

            OrderTreeNode<DataGridDicData<T>> beginTreeNode = orderTreeIndex.GetDataByOrder(bIndex);
            OrderTreeNode<DataGridDicData<T>> endTreeNode = orderTreeIndex.GetDataByOrder(eIndex);

            if (beginTreeNode == null || endTreeNode == null)
                return null;

            if (beginTreeNode.GetData().Post == nowIndex)
            {
                return beginTreeNode;
            }
            else if (endTreeNode.GetData().Post == nowIndex)
            {
                return endTreeNode;
            }
            else
            {
                int flag = bIndex + eIndex;
                int middle = flag / 2;

                // Stops once the window holds two adjacent positions whose ends were already
                // checked, ending recursion; e.g. 4 and 5 give middle 4.
                if (middle <= bIndex)
                    return null;

                OrderTreeNode<DataGridDicData<T>> middleTreeNode = orderTreeIndex.GetDataByOrder(middle);
                
                if (middleTreeNode == null)
                    return null;
                else if (middleTreeNode.GetData().Post == nowIndex)
                    return middleTreeNode;
                else
                {
                    // Recurse with middle as a bound, not middle plus or minus one; the check
                    // above guarantees progress.
                    if (nowIndex > middleTreeNode.GetData().Post)
                    {
                        return GetOrderTreeNode(middle, eIndex, nowIndex);
                    }
                    else
                    {
                        return GetOrderTreeNode(bIndex, middle, nowIndex);
                    }
                }
            } 
        }

        /// <summary>
        /// 获取给定id在排序树中对应的数据
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        private T GetTreeIndex(T uuid)
        {
            T1 dicData = default(T1);
            OrderTreeNode<DataGridDicData<T>> t = null;

            if (dicIndex.TryGetValue(uuid, out dicData))
            {
                var dicV2 = dicData as DataGridDicDataBase<T>;

                if (dicV2 == null)
                    return default(T);

                t = GetOrderTreeNode(0, orderTreeIndex.GetCount() - 1, dicV2.DicPost);

                if (t != null)
                    return t.GetData().Uuid;
                else
                    return default(T);
            }
            else
                return default(T);
        }

        /// <summary>
        /// 获取指定索引的数据
        /// </summary>
        /// <param name="post"></param>
        /// <returns></returns>
        private T GetTreeData(int post)
        {
            DataGridDicData<T> resultData = null;

            // A post equal to the count passes this check, so the tree lookup must cope with one
            // past the end; a null node gives default(T).
            if (orderTreeIndex == null || post < 0 || post > orderTreeIndex.GetCount())
            {
                return default(T);
            }

            OrderTreeNode<DataGridDicData<T>> t =
                orderTreeIndex.GetDataByOrder(post);

            if (t != null && t.GetData() != null)
            {
                resultData = t.GetData();
            }

            if (resultData == null)
                return default(T);

            return resultData.Uuid;
        }

        /// <summary>
        /// 获取在begin和end之间的数据集
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private List<T> GetTreeData(int begin, int end)
        {
            List<T> result = new List<T>();
            // Returns null, not an empty list, for an out-of-range bound, so callers must check
            // for null.
            if (orderTreeIndex == null
                || begin < 0 || begin > orderTreeIndex.GetCount() || end < 0 || end > orderTreeIndex.GetCount())
            {
                return null;
            }

            //必须包证 begin <= end
            if (begin > end)
            {
                int temp = end;
                end = begin;
                begin = temp;
            }

            List<OrderTreeNode<DataGridDicData<T>>> ts=
                orderTreeIndex.GetFromBeginToEndData(begin, end);
            if (ts != null)
            {
                foreach (var item in ts)
                {
                    if (item.GetData() != null)
                    {
                        result.Add(item.GetData().Uuid);
                    }
                }
                return result;
            }
            else
            {
                return null;
            }
        }

        
    }

}
