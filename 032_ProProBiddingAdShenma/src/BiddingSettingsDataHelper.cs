/*
 * Keeps static, process-wide state for the bidding-settings grid: an ordered list of record keys,
 * a key-to-column-position map, a default sort and filter, and callbacks the UI can assign. The
 * methods add keys to the front or back of the list, remove keys, or replace the list, and most
 * then raise ProUpdateGridData so the subscriber redraws. Replacing the list or appending a single
 * key runs under lockkey and also raises ProClearMateInfo first. BindingBackDataAdd appends
 * without raising anything, so its keys show only after a later update. Every method logs and
 * swallows its own exceptions.
 */
using System;
using System.Collections.Generic;
using Pro.Model;
using Pro.Common;
using Pro.Bll;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.Log;

namespace Pro.ProBiddingAd.Shenma
{
    /// <summary>
    /// 推广账户数据辅助类
    /// </summary>
    public class BiddingSettingsDataHelper
    {
        #region 1.字段、属性

        /// <summary>
        /// 绑定数据列表
        /// </summary>
        public static DataIndexHelper BindingDataIndex = new DataIndexHelper();
        public static System.Action ProBindingGridData;
        public static System.Action ProClearMateInfo;
        /// <summary>
        /// Each callback may be null; every invoker checks before calling, so an unassigned one is
        /// skipped silently.
        /// </summary>
        public static System.Action ProUpdateGridData;

        //记录数据源对应的列序号标记
        public static Dictionary<string, int> DicIndexPos = new Dictionary<string, int>();

        /// <summary>
        /// Lock object shared by GetBindingDataIndex and AddBindingDataIndex, so a full replace and
        /// a single append never interleave with each other.
        /// </summary>
        public static object lockkey = MyTools.NewGuid();
        public static DBKey SourceDBKey = new DBKey();



        /// <summary>
        /// Default ordering is descending on the column named by EBidding.device, since an enum's
        /// ToString gives the member name.
        /// </summary>
        private static List<SqlSort> sourceLoadSorts = new List<SqlSort>() {
            new SqlSort(){ ColumnName = EBidding.device.ToString(), Order = Order.Desc},
        };
        /// <summary>
        /// BindingDataClear sets this to null, so a null value means the default ordering above has
        /// been dropped.
        /// </summary>
        public static List<SqlSort> SourceLoadSorts
        {
            get { return BiddingSettingsDataHelper.sourceLoadSorts; }
            set { BiddingSettingsDataHelper.sourceLoadSorts = value; }
        }

        private static List<SqlWhere> sourceWheres = null;
        public static List<SqlWhere> SourceWheres
        {
            get { return BiddingSettingsDataHelper.sourceWheres; }
            set { BiddingSettingsDataHelper.sourceWheres = value; }
        }




        #endregion

        #region 3.绑定datagrid、格式等

        /// <summary>
        /// 清空数据源
        /// </summary>
        public static void BindingDataClear()
        {
            try
            {
                // The default sort list is not rebuilt here; it stays null until set again.
                SourceLoadSorts = null;
                SourceWheres = null;
                BindingDataIndex.Clear();
                if (BiddingSettingsDataHelper.ProClearMateInfo != null)
                {
                    BiddingSettingsDataHelper.ProClearMateInfo();
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataClear", ex);
            }
        }

        /// <summary>
        /// 绑定搜索的数据，第一次显示
        /// </summary>
        /// <param name="indexs">数据索引</param>
        public static void GetBindingDataIndex(List<string> indexs)
        {
            try
            {
                lock (lockkey)
                {
                    // Clear, then AddLast in order, so the list equals indexs in the same
                    // sequence; a null indexs throws after the clear and leaves the list empty.
                    BindingDataIndex.Clear();

                    foreach (var ix in indexs)
                    {
                        BindingDataIndex.AddLast(ix);
                    }

                    if (BiddingSettingsDataHelper.ProClearMateInfo != null)
                    {
                        BiddingSettingsDataHelper.ProClearMateInfo();
                    }
                    if (BiddingSettingsDataHelper.ProUpdateGridData != null)
                    {
                        BiddingSettingsDataHelper.ProUpdateGridData();
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("Begin GetBindingDataIndex", ex);
            }
        }
        /// <summary>
        /// Appends one key at the end without clearing, then raises the same two callbacks as
        /// GetBindingDataIndex, in the same order.
        /// </summary>
        public static void AddBindingDataIndex(string index)
        {
            try
            {
                lock (lockkey)
                {
                    BindingDataIndex.AddLast(index);

                    if (BiddingSettingsDataHelper.ProClearMateInfo != null)
                    {
                        BiddingSettingsDataHelper.ProClearMateInfo();
                    }
                    if (BiddingSettingsDataHelper.ProUpdateGridData != null)
                    {
                        BiddingSettingsDataHelper.ProUpdateGridData();
                    }
                }
            }
            catch (Exception ex)
            {
                // This log entry reuses the tag of GetBindingDataIndex, so failures in either
                // method appear under the same name.
                MyLog.Bll.Print.Error("Begin GetBindingDataIndex", ex);
            }
        }

        public static void BindingDataAdd(DBKey key, List<string> uuids)
        {
            try
            {
                // Added keys are placed ahead of existing ones, so new records appear at the top.
                BindingDataIndex.AddFirst(uuids);
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataAdd", ex);
            }
        }

        /// <summary>
        /// Appends keys to the end in input order and raises no callback, so nothing redraws until
        /// another method calls BindingDataUpdate or the update callback.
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
                BindingDataIndex.AddFirst(adduuids);

                foreach (var item in deleteuuids)
                {
                    // The key's entry in DicIndexPos is removed as well, so the position map holds
                    // nothing for removed records.
                    BindingDataIndex.Remove(item);
                    int pos = 0;
                    if (DicIndexPos.TryGetValue(item, out pos))
                    {
                        DicIndexPos.Remove(item);
                    }
                }

                // One refresh covers the whole batch of additions and removals.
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
                foreach (var item in uuids)
                {
                    BindingDataIndex.Remove(item);
                    int pos = 0;
                    if (DicIndexPos.TryGetValue(item, out pos))
                    {
                        DicIndexPos.Remove(item);
                    }
                }
                // The refresh runs even when uuids is empty, so an empty delete still triggers a
                // redraw.
                BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataDelete", ex);
            }
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        public static void BindingDataUpdate(DBKey key)
        {
            try
            {
                // Only raises the callback; the key parameter is not read.
                if (BiddingSettingsDataHelper.ProUpdateGridData != null)
                {
                    BiddingSettingsDataHelper.ProUpdateGridData();
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("BindingDataUpdate", ex);
            }
        }
        #endregion
    }
}
