/*
 * Keeps an ordered index of grid rows by uuid. A concurrent dictionary maps each uuid to its
 * stored settings and Post, and a doubly linked list holds uuid/Post pairs in display order.
 * AddFirst and AddLast write to both structures and skip uuids already present. Remove locates the
 * list node by bisecting on Post, then drops both entries. The indexers read one uuid by list
 * position, a run of uuids by position range, or a packet rebuilt from the stored row. The counter
 * firstCount is the state that numbers front inserts downward; Clear resets it together with both
 * structures and the key.
 */
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Pro.BidSogou.Collections;
using Pro.BidSogou.Collections.Items;
using Pro.BidSogou.Collections.Nodes;

namespace Pro.BidSogou.Common
{
    /// <summary>
    /// Pairs a dictionary from uuid to row data with a linked list kept in ascending Post order.
    /// AddFirst hands out -1, -2, and so on, and AddLast hands out one past the last Post, so lookups by
    /// Post can bisect the list.
    /// </summary>
    public class DataGridIndexHelper<T>
    {
        /// <summary>
        /// 表的标识符
        /// </summary>
        public DBKey indexKey;

        /// <summary>
        /// 创建并发字典
        /// </summary>
        private ConcurrentDictionary<T, DataGridDicData> dicDatas = null;

        /// <summary>
        /// 创建双链表
        /// </summary>
        private DoubleLinkList<LinkIndex<T>> linkList = null;

        /// <summary>
        /// 决定是否向前插入用的
        /// </summary>
        private int firstCount = 0;

        /// <summary>
        /// 读取连续的数据
        /// </summary>
        public List<T> this[int begin, int end]
        {
            // Returns null (not an empty list) when either bound is outside 0..Count; swapped
            // bounds are accepted and reordered.
            get
            {
                return GetRange(begin, end);
            }
        }

        /// <summary>
        /// 读取某个索引所在的记录数据
        /// </summary>
        public T this[int post]
        {
            get
            {
                // The argument is a list position passed to GetNode, not a stored Post. For
                // example, after two front inserts, position 0 holds Post -2.
                return GetByPost(post);
            }
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public DataGridIndexData<T> this[T uuid]
        {
            get
            {
                // Yields null for an unknown uuid or for a row whose cache is missing; otherwise
                // it yields a new packet, so changing the packet does not change the stored row.
                DataGridDicData data = null;
                if (!this.dicDatas.TryGetValue(uuid, out data))
                    return null;

                if (data.DCache == null)
                    return null;

                if (null != data.DCache.parent)
                {
                    //如果父级是单元则组ID是自己的ID
                    long id = data.DCache.id;
                    // A cache with a parent is treated as a group: the parent's id becomes PlanID
                    // and the cache's own id becomes GroupID. For example, cache id 42 with parent
                    // 7 gives PlanID 7 and GroupID 42.
                    long groupid = data.DCache.parent.id;

                    DataGridIndexData<T> index = new DataGridIndexData<T>(data.Key, uuid, /*planid*/ groupid, /*groupid*/ id);
                    index.CopyIndex(data);
                    return index;
                }
                else
                {
                    //如果父级是空的话自己是计划
                    long id = data.DCache.id;
                    // No parent means the cache is a plan itself, so its id is the PlanID and
                    // GroupID is 0.
                    DataGridIndexData<T> index = new DataGridIndexData<T>(data.Key, uuid, id, 0);
                    index.CopyIndex(data);
                    return index;
                }

            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DataGridIndexHelper()
        {
            this.indexKey = null;

            //创建一个并发字典
            dicDatas = new ConcurrentDictionary<T, DataGridDicData>();

            //创建一个双向链表
            linkList = new DoubleLinkList<LinkIndex<T>>();
            // Starting at 0 makes the first front insert get Post -1.
            firstCount = 0;
        }

        /// <summary>
        /// 插入一组数据到最前面
        /// </summary>
        public void AddFirst(List<DataGridIndexData<T>> datas)
        {
            if (null != datas && datas.Count > 0)
            {
                // Reverses the caller's list in place, which leaves it reversed afterwards, so
                // that inserting each item at the front restores the original order. For example,
                // [A,B,C] is inserted as C(-1), B(-2), A(-3), and the list then reads A,B,C with
                // Posts -3,-2,-1, still ascending.
                datas.Reverse();

                foreach (var data in datas)
                {
                    this.InsertFirst(data);
                }
            }
        }

        /// <summary>
        /// 插入到链表最后面
        /// </summary>
        public void AddLast(DataGridIndexData<T> data)
        {
            //首先在并发字典里判断是否有此数据
            DataGridDicData dic = null;
            // A uuid that is already indexed is ignored: its stored settings and position are left
            // unchanged.
            if (this.dicDatas.TryGetValue(data.Uuid, out dic))
            {
            }
            else
            {
                //链表的索引
                int count = this.linkList.Count();
                // The new Post is one past the tail's Post, or 0 for an empty list. For example,
                // Posts -2..3 give 4. A list holding only front inserts ends at -1, so the next
                // Post is 0.
                int post = count > 0 ? this.linkList.GetNode(count - 1).GetData().Post + 1 : 0;

                //声明一个链表数据
                LinkIndex<T> dicindex = new LinkIndex<T>(data.Uuid, post);

                //放入双链表中
                this.linkList.AddLast(dicindex);

                //设置关键字
                if (null != data.Key)
                {
                    // indexKey follows the latest non-null key whose text differs from the current
                    // one; a null key leaves it unchanged.
                    if (null == this.indexKey || this.indexKey.ToString() != data.Key.ToString())
                    {
                        this.indexKey = data.Key;
                    }


                }

                //存储到并发字典中
                dic = new DataGridDicData(data.Key, post, data.Tag, data.PlanID, data.GroupID);

                // The constructor above has already stored the Post, Tag and cache; here the
                // packet's settings are copied, including RestorePrice, which CopyIndex does not
                // carry back out.
                dic.BidModeIndex = data.BidModeIndex;
                dic.DeviceIndex = data.DeviceIndex;
                dic.PriorityIndex = data.PriorityIndex;
                dic.RankTargetIndex = data.RankTargetIndex;
                dic.RegionIndex = data.RegionIndex;
                dic.RunWayIndex = data.RunWayIndex;
                dic.SpeedIndex = data.SpeedIndex;
                dic.IsDefault = data.IsDefault;
                dic.MaxPriceIndex = data.MaxPriceIndex;
                dic.OverMaxPriceIndex = data.OverMaxPriceIndex;
                dic.RestorePrice = data.RestorePrice;
                dic.BidPauseIndex = data.BidPauseIndex;
                dic.MinPriceIndex = data.MinPriceIndex;

                // The Post stored here is what Remove and GetUuid later search the list for, so it
                // must match the node just added.
                this.dicDatas.TryAdd(data.Uuid, dic);
            }
        }

        /// <summary>
        /// 读取数据字典
        /// </summary>
        public DataGridDicData GetDicData(T uuid)
        {
            // Returns the live stored object rather than a copy, so a caller that edits it changes
            // what the uuid indexer reports.
            if (!this.dicDatas.ContainsKey(uuid))
                return null;

            DataGridDicData cm = this.dicDatas[uuid];
            return cm;
        }


        /// <summary>
        /// 清除所有数据
        /// </summary>
        public void Clear()
        {
            // Resetting firstCount means the next AddFirst numbers from -1 again.
            this.dicDatas.Clear();
            this.linkList.Clear();
            this.firstCount = 0;
            this.indexKey = null;
        }

        /// <summary>
        /// 获取全部索引上的记录
        /// </summary>
        public List<T> GetAll()
        {
            // Takes the keys from the dictionary, so the order is not the list order; an empty
            // list is returned instead of null.
            if (null != this.dicDatas && this.dicDatas.Count > 0)
            {
                return this.dicDatas.Keys.ToList();
            }

            return new List<T>();
        }

        /// <summary>
        /// 获取记录数
        /// </summary>
        public int GetCount()
        {
            // Counts list nodes, which matches the dictionary size as long as both are only
            // changed through the methods here.
            return this.linkList.Count();
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public void Remove(T uuid)
        {
            //从字典中获取数据
            DataGridDicData dicData = null;
            if(this.dicDatas.TryGetValue(uuid, out dicData))
            {
                //数据
                LinkNode<LinkIndex<T>> t = this.FindNode(0, this.linkList.Count() - 1, dicData.DicPost);
                if(null!=t)
                {
                    this.linkList.Remove(t);
                }

                //从字典中删除
                DataGridDicData _del = null;
                this.dicDatas.TryRemove(uuid, out _del);
            }
        }

        /// <summary>
        /// 插入向前面
        /// </summary>
        private void InsertFirst(DataGridIndexData<T> data)
        {
            //首先在并发字典里判断是否有此数据
            DataGridDicData dic = null;
            if (this.dicDatas.TryGetValue(data.Uuid, out dic))
            {
            }
            else
            {
                //链表的索引
                this.firstCount++;
                // Front inserts take -1, -2, -3 and so on; a skipped duplicate does not use up a
                // number.
                int post = 0 - this.firstCount;

                //声明一个链表数据
                LinkIndex<T> dicindex = new LinkIndex<T>(data.Uuid, post);

                //放入双链表中
                this.linkList.AddFirst(dicindex);

                //设置关键字
                if (null != data.Key)
                {
                    if (null == this.indexKey || this.indexKey.ToString() != data.Key.ToString())
                    {
                        this.indexKey = data.Key;
                    }


                }

                //存储到并发字典中
                dic = new DataGridDicData(data.Key, post, data.Tag, data.PlanID, data.GroupID);

                dic.BidModeIndex = data.BidModeIndex;
                dic.DeviceIndex = data.DeviceIndex;
                dic.PriorityIndex = data.PriorityIndex;
                dic.RankTargetIndex = data.RankTargetIndex;
                dic.RegionIndex = data.RegionIndex;
                dic.RunWayIndex = data.RunWayIndex;
                dic.SpeedIndex = data.SpeedIndex;
                dic.IsDefault = data.IsDefault;
                dic.MaxPriceIndex = data.MaxPriceIndex;
                dic.OverMaxPriceIndex = data.OverMaxPriceIndex;
                dic.RestorePrice = data.RestorePrice;
                dic.BidPauseIndex = data.BidPauseIndex;
                dic.MinPriceIndex = data.MinPriceIndex;

                this.dicDatas.TryAdd(data.Uuid, dic);
            }
        }

        /// <summary>
        /// 按照给定的链表序号切片读出数据
        /// </summary>
        /// <param name="post">指示当就是需要读取的切片</param>
        private LinkNode<LinkIndex<T>> FindNode(int begin, int end, int post)
        {
            // Bisects list positions begin..end, comparing Posts, which only works because Posts
            // ascend along the list. Both ends are checked first, then the midpoint. For example,
            // to find Post 1 among Posts -2,-1,0,1,2: the ends do not match, position 2 holds 0,
            // so the search recurses on 2..4, where position 3 holds 1.
            if (null == this.linkList)
                return null;

            LinkNode<LinkIndex<T>> left = this.linkList.GetNode(begin);
            LinkNode<LinkIndex<T>> right = this.linkList.GetNode(end);

            if (null == left || null == right)
                return null;

            if (left.GetData().Post == post)
                return left;

            if (right.GetData().Post == post)
                return right;

            // Sums the bounds here and halves them on the next line, so the midpoint rounds down.
            int mid = begin + end;
            int mixmid = mid / 2;

            //如果相等状态下为一个直接无法获取到指定的数据
            if (!(mixmid > begin))
                return null;

            //取中间位置的节点
            LinkNode<LinkIndex<T>> center = this.linkList.GetNode(mixmid);

            if (null == center)
                return null;

            if (center.GetData().Post == post)
                return center;

            if (post > center.GetData().Post)
            {
                return FindNode(mixmid, end, post);
            }
            else
            {
                return FindNode(begin, mixmid, post);
            }
        }

        /// <summary>
        /// 获取数据所在的索引
        /// </summary>
        private T GetUuid(T uuid)
        {
            // Maps a uuid to the uuid stored on its list node, found through the row's Post;
            // yields default(T) when the uuid is unknown or its node is not found.
            DataGridDicData dic = null;
            LinkNode<LinkIndex<T>> t = null;
            if (this.dicDatas.TryGetValue(uuid, out dic))
            {
                t = this.FindNode(0, this.linkList.Count() - 1, dic.DicPost);
                if (null != t)
                {
                    return t.GetData().Uuid;
                }
                else
                    return default(T);
            }
            else
                return default(T);
        }

        /// <summary>
        /// 读取指定序列号在链表中的数据
        /// </summary>
        private T GetByPost(int post)
        {
            LinkIndex<T> _d = null;

            // Accepts positions 0..Count inclusive; whatever GetNode returns at Count is handled
            // by the null checks below.
            if (null == this.linkList || post < 0 || post > this.linkList.Count())
                return default(T);

            LinkNode<LinkIndex<T>> data = this.linkList.GetNode(post);

            if (null != data && null != data.GetData())
            {
                _d = data.GetData();
            }

            if (null == _d)
                return default(T);

            return _d.Uuid;
        }

        /// <summary>
        /// 读取指定序列号范围内的数据
        /// </summary>
        private List<T> GetRange(int begin, int end)
        {
            List<T> tem = new List<T>();

            // Both bounds are checked against 0..Count before any swap, so either order passes or
            // fails the same way.
            if (null == this.linkList || begin < 0 || begin > this.linkList.Count() || end < 0 || end > this.linkList.Count())
                return null;

            if (begin > end)
            {
                int _tem = end;
                end = begin;
                begin = _tem;
            }

            List<LinkNode<LinkIndex<T>>> data = this.linkList.GetNodes(begin, end);

            if (null != data)
            {
                foreach (var d in data)
                {
                    // Nodes without data are skipped, so the result can be shorter than the
                    // requested range.
                    if (null != d.GetData())
                        tem.Add(d.GetData().Uuid);
                }

                return tem;
            }
            else
            {
                return null;
            }
        }
    }





}
