/*
 * Reads plan figures for the database picked by a DBKey: per-plan counts for empty checks, total
 * plans, empty, paused and low-budget plans, plans marked offline, and the matching lists. Every
 * method gets a connection from the shared Setting.iBaiduPlan instance and runs one query on that
 * instance with it. On a caught exception it logs and returns a fallback: 0 for counts and an
 * empty list for most lists. GetOfflinePlans is the exception and returns null.
 */
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Log;
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.Bidding.SQLite;


namespace Pro.GallaLor.Bll
{
    /// <summary>
    /// 计划
    /// </summary>
    public class BPlan
    {
        /// <summary>
        /// 获取空计划
        /// </summary>
        /// <returns></returns>
        public static List<DataCount> GetEmptyCountList(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                // The DataCount list is passed through from the data layer; on failure a new empty
                // list takes its place, so callers can loop over the result without a null check.
                return Setting.iBaiduPlan.GetEmptyCountList(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetEmptyCountList", ee);
                return new List<DataCount>();
            }
        }
        /// <summary>
        /// 获取计划数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumPlan(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                // Zero is returned both for an account with no plans and for a failed query.
                return Setting.iBaiduPlan.GetSumPlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumPlan", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取空计划数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumEmptyPlan(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                return Setting.iBaiduPlan.GetSumEmptyPlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetEmptyCountList", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取暂停计划数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumPausePlan(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                return Setting.iBaiduPlan.GetSumPausePlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumPausePlan", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取预算过低计划数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumLessBudgetPlan(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                return Setting.iBaiduPlan.GetSumLessBudgetPlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumLessBudgetPlan", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取非账户的推广计划
        /// </summary>
        /// <returns></returns>
        public static int GetSumOfflinePlan(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                // The offline count is its own query and is not computed from either offline list
                // below.
                return Setting.iBaiduPlan.GetSumOfflinePlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumOfflinePlan", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取非账户的推广计划
        /// </summary>
        /// <returns></returns>
        public static List<MPlan> GetOfflinePlans(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
               // This reads GetOfflinePlan on the data layer, while GetListOfflinePlan below reads
               // GetListOfflinePlan; the two public methods hit different queries even though both
               // return List<MPlan>.
               return  Setting.iBaiduPlan.GetOfflinePlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error(" GetOfflinePlans", ee);
                // Failure gives null here but an empty list in GetListOfflinePlan, so callers
                // choosing between the two must handle different failure values.
                return null;
            }
        }
        /// <summary>
        /// 获取非账户的推广计划
        /// </summary>
        /// <returns></returns>
        public static List<MPlan> GetListOfflinePlan(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                return Setting.iBaiduPlan.GetListOfflinePlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListOfflinePlan", ee);
                // An empty list on failure matches the other plan lists apart from
                // GetOfflinePlans.
                return new List<MPlan>();
            }
        }
        /// <summary>
        /// 获取暂停计划列表
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListPausePlan(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                return Setting.iBaiduPlan.GetListPausePlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListPausePlan", ee);
                return new List<MStatusData>();
            }
        }
        /// <summary>
        /// 获取预算过低的计划列表
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListLessBudgetPlan(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                // Low-budget plans come back as MStatusData rows, the same type as the paused
                // list.
                return Setting.iBaiduPlan.GetListLessBudgetPlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListLessBudgetPlan", ee);
                return new List<MStatusData>();
            }
        }
        /// <summary>
        /// Returns the empty plans as MEmptyData rows through the same connection-then-query steps
        /// as the other lists, with a new empty list after a logged failure.
        /// </summary>
        public static List<MEmptyData> GetListEmptyPlan(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduPlan.GetDbConnection(key);
                return Setting.iBaiduPlan.GetListEmptyPlan(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListEmptyPlan", ee);
                return new List<MEmptyData>();
            }
        }
    }
}
