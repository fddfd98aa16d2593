/*
 * Keeps a shared, static ordered index of record keys for the bidding-promotion step and signals
 * the UI through optional Action callbacks. The index can be rebuilt wholesale, grown one key at a
 * time, or have keys put at the front, appended or removed. Most changes end with
 * ProUpdateGridData, either directly or through BindingDataUpdate, and full rebuilds and single
 * appends also fire ProClearMateInfo first. BindingBackDataAdd is the exception and raises no
 * callback. The sort and filter lists sit beside the index, and BindingDataClear resets them with
 * it. Each method logs its exceptions instead of throwing.
 */
using Pro.Bll;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using System;
using System.Collections.Generic;


namespace Pro.ProBiddingAd.Baidu
{
    /// <summary>
    /// 招投标步骤二(竞价推广)数据帮助类
    /// </summary>
    public class BiddingSettingsDataHelper
    {
        /// <summary>
        /// 数据索引
        /// </summary>
        public static DataIndexHelper BindingDataIndex = new DataIndexHelper();

        /// <summary>
        /// Key-to-position map; deleting a key also drops its entry here, while a clear leaves it
        /// as it is.
        /// </summary>
        public static Dictionary<string, int> DicIndexPos = new Dictionary<string, int>();

        /// <summary>
        /// Monitor shared by GetBindingDataIndex and AddBindingDataIndex; the add, delete and clear
        /// methods do not take it.
        /// </summary>
        public static object lockkey = MyTools.NewGuid();

        /// <summary>
        /// 数据源数据库的连接信息
        /// </summary>
        public static DBKey SourceDBKey = new DBKey(); 

        public static Action ProBindingGridData = null;
        
        /// <summary>
        /// Called before the grid update whenever keys are rebuilt, appended singly or cleared; a
        /// null value skips it.
        /// </summary>
        public static Action ProClearMateInfo = null;

        public static Action ProUpdateGridData = null;

        /// <summary>
        /// Default load order is newest first by the bidding StartTime column; it becomes null
        /// after BindingDataClear until reassigned.
        /// </summary>
        private static List<SqlSort> sourceLoadSorts = new List<SqlSort>{ 
            new SqlSort{
                Order =  Pro.Model.Order.Descending,
                ColumnName = Pro.Model.Bidding.EBidding.StartTime.ToString()
            }
        };

        public static List<SqlSort> SourceLoadSorts
        {
            get 
            {
                return sourceLoadSorts;
            }
            set 
            { 
                sourceLoadSorts = value;
            }
        }

        private static List<SqlWhere> sourceWheres = null;

        public static List<SqlWhere> SourceWheres
        {
            get 
            {
                return sourceWheres;
            }
            set 
            {
                sourceWheres = value;
            }
        }
        /// <summary>
        /// 招投标数据源数据
        /// </summary>
        public static void BindingDataClear()
        {
            try
            {
                // Set through the property, so readers get null rather than the default sort
                // afterwards.
                SourceLoadSorts = null;

                sourceWheres = null;

                // Only the index is cleared; DicIndexPos keeps its entries.
                BindingDataIndex.Clear();

                if (ProClearMateInfo != null)
                {
                    ProClearMateInfo();
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataClear", ex);
            }

        }

        public static void GetBindingDataIndex(List<string> indexs)
        {
            try
            {
                // Holding the lock across clear, refill and callbacks keeps a rebuild from mixing
                // with a concurrent rebuild or single append.
                lock (lockkey)
                {
                    BindingDataIndex.Clear();

                    // Each key is appended, so the index keeps the order of the list; a null list
                    // throws after the clear and leaves the index empty.
                    foreach (var index in indexs)
                    {
                        BindingDataIndex.AddLast(index);
                    }


                    if (ProClearMateInfo != null)
                    {
                        ProClearMateInfo();
                    }

                    if (ProUpdateGridData != null)
                    {
                        ProUpdateGridData();
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("Begin GetBindingDataIndex", ex);
            }
        }

        /// <summary>
        /// Appends one key under the same lock and then fires both callbacks, clear first, so the
        /// grid redraws after every single addition.
        /// </summary>
        public static void AddBindingDataIndex(string index)
        {
            try
            {
                lock (lockkey)
                {
                    BindingDataIndex.AddLast(index);

                    if (ProClearMateInfo != null)
                    {
                        ProClearMateInfo();
                    }

                    if (ProUpdateGridData != null)
                    {
                        ProUpdateGridData();
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("Begin GetBindingDataIndex", ex);
            }
        }

        public static void BindingDataAdd(DBKey key, List<string> uuids)
        {
            try
            {
                // Unlike AddBindingDataIndex, this passes the whole list to AddFirst, which puts
                // it ahead of the existing keys, and takes no lock.
                BindingDataIndex.AddFirst(uuids);

                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataAdd", ex);
            }
        }

        /// <summary>
        /// Appends each key at the end with no lock and no callback, so the grid shows these keys
        /// only after a later call fires ProUpdateGridData.
        /// </summary>
        public static void BindingBackDataAdd(List<string> uuids)
        {
            try
            {
                foreach (var item in uuids)
                {
                    BindingDataIndex.AddLast(item);
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataAdd", ex);
            }
        }

        public static void BindingDataAddAndDelete(DBKey key, List<string> adduuids, List<string> deleteuuids)
        {
            try
            {
                // Adding before deleting means a key in both lists is gone afterwards.
                BindingDataIndex.AddFirst(adduuids);

                int index = 0;
                foreach (var uuid in deleteuuids)
                {
                    BindingDataIndex.Remove(uuid);

                    index = 0;
                    // Keys without a stored position are passed over silently.
                    if (DicIndexPos.TryGetValue(uuid, out index))
                    {
                        DicIndexPos.Remove(uuid);
                    }
                }

                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataAddAndDelete", ex);
            }
        }

        public static void BindingDataDelete(DBKey key, List<string> uuids)
        {
            try
            {
                int index = 0;
                // Each key is removed from both the index and DicIndexPos; a single grid update
                // follows the whole loop rather than one per key.
                foreach(var uuid in uuids)
                {
                    BindingDataIndex.Remove(uuid);

                    index = 0;
                    if (DicIndexPos.TryGetValue(uuid, out index))
                    {
                        DicIndexPos.Remove(uuid);
                    }
                }


                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataDelete", ex);
            }
        }

        /// <summary>
        /// Invokes ProUpdateGridData if set; a failure inside it is logged and swallowed.
        /// </summary>
        public static void BindingDataUpdate(DBKey key)
        {
            try
            {
                if (ProUpdateGridData != null)
                {
                    ProUpdateGridData();
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataUpdate", ex);
            }
        }

    }
}
