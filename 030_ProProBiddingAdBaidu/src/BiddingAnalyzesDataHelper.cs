/*
 * Keeps a shared, static ordered index of record keys for the bidding-analysis step and tells the
 * UI about changes through optional Action callbacks. GetBindingDataIndex replaces the whole
 * index. The add, delete and add-and-delete methods change it and then call BindingDataUpdate,
 * which fires ProUpdateGridData. SourceLoadSorts and SourceWheres hold the sort and filter lists,
 * and BindingDataClear resets both along with the index. Every public method catches and logs its
 * own exceptions, so callers never see a failure.
 */
using Pro.Bll;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using System;
using System.Collections.Generic;


namespace Pro.ProBiddingAd.Baidu
{
    /// <summary>
    /// 招投标步骤五(竞价分析)数据帮助类
    /// </summary>
    public class BiddingAnalyzesDataHelper
    {
        /// <summary>
        /// 数据索引
        /// </summary>
        public static DataIndexHelper BindingDataIndex = new DataIndexHelper();

        /// <summary>
        /// Maps a key to an int position; the delete methods drop the entry of each deleted key so
        /// no position stays behind for a removed record.
        /// </summary>
        public static Dictionary<string, int> DicIndexPos = new Dictionary<string, int>();

        /// <summary>
        /// Monitor object for GetBindingDataIndex only; the other methods here change the index
        /// without taking it.
        /// </summary>
        public static object lockkey = MyTools.NewGuid();
        /// <summary>
        /// 数据源数据库的连接信息
        /// </summary>
        public static DBKey SourceDBKey = new DBKey(); 

        public static Action ProBindingGridData = null;
        
        /// <summary>
        /// Runs before ProUpdateGridData whenever the index is rebuilt or cleared; while it is
        /// null, that step is skipped.
        /// </summary>
        public static Action ProClearMateInfo = null;

        public static Action ProUpdateGridData = null;

        /// <summary>
        /// Default load order is newest first by the task StartTime column; BindingDataClear sets
        /// it to null, and it stays null until a caller assigns a new list.
        /// </summary>
        private static List<SqlSort> sourceLoadSorts = new List<SqlSort>{ 
            new SqlSort{
                Order =  Pro.Model.Order.Descending,
                ColumnName = Pro.Model.Bidding.ETask.StartTime.ToString()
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
                // Set through the property, so after a clear SourceLoadSorts returns null instead
                // of the default descending StartTime sort.
                SourceLoadSorts = null;

                sourceWheres = null;

                // DicIndexPos is not emptied here, so its entries outlive a clear.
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
                // Clear and refill run under the lock so two concurrent rebuilds cannot interleave
                // their keys.
                lock (lockkey)
                {
                    BindingDataIndex.Clear();

                    // Appending each key at the end keeps the caller's order; a null list throws
                    // here after the clear, leaving the index empty, and the error is logged.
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

        public static void BindingDataAdd(DBKey key, List<string> uuids)
        {
            try
            {
                // The whole list goes to AddFirst, ahead of the existing entries, without taking
                // the lock.
                BindingDataIndex.AddFirst(uuids);

                BindingDataUpdate(key);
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
                BindingDataIndex.AddFirst(adduuids);

                // Adds run before deletes, so a key in both lists ends up removed: adding A and
                // deleting A leaves no A.
                int index = 0;
                foreach (var uuid in deleteuuids)
                {
                    BindingDataIndex.Remove(uuid);

                    index = 0;
                    // A key with no position entry is skipped without error.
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
                foreach (var uuid in uuids)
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
        /// Fires ProUpdateGridData when it is set; an exception thrown by that callback is logged
        /// here and not passed back.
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
