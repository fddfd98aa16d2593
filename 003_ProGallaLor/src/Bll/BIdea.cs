/*
 * Counts and lists ideas in the database picked by a DBKey: all ideas, paused ones, ideas not
 * promoted and ideas not searched. Each method gets a connection for the key from the shared
 * Setting.iBaiduIdea instance and runs one query on that instance with it. Exceptions raised
 * inside the try are logged. The method then returns 0 for a count but null for a list, which
 * differs from the group lists that fall back to an empty list, so callers here must null-check
 * list results.
 */
using System;
using Pro.GallaLor.Model;
using System.Collections.Generic;
using Pro.GallaLor.Common;
using Pro.GallaLor.Log;
using System.Data.Common;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Bll
{
    /// <summary>
    /// Stateless; every member is static and works only through the idea data-access object held in
    /// Setting.
    /// </summary>
    public class BIdea
    {
        /// <summary>
        /// 获取创意数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumIdea(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduIdea.GetDbConnection(key);
                return Setting.iBaiduIdea.GetSumIdea(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumIdea", ee);
                // Zero covers both an empty idea table and a failed query.
                return 0;
            }
        }
        /// <summary>
        /// 获取暂停创意数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumPauseIdea(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduIdea.GetDbConnection(key);
                return Setting.iBaiduIdea.GetSumPauseIdea(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumPauseIdea", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取未推广创意数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumNoPromoteIdea(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduIdea.GetDbConnection(key);
                // The not-promoted and not-searched counts each run their own query. They pair
                // with GetListNoPromoteIdea and GetListNoSearchIdea below, but nothing checks that
                // a count matches the length of its list.
                return Setting.iBaiduIdea.GetSumNoPromoteIdea(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumNoPromoteIdea", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取未检索创意数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumNoSearchIdea(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduIdea.GetDbConnection(key);
                return Setting.iBaiduIdea.GetSumNoSearchIdea(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumNoSearchIdea", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取未检索的创意列表
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListNoSearchIdea(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduIdea.GetDbConnection(key);
                // A fresh connection is fetched for the list even when the matching count was just
                // read, because no connection is kept between calls.
                return Setting.iBaiduIdea.GetListNoSearchIdea(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListNoSearchIdea", ee);
                // Failure is signalled with null rather than an empty list, so enumerating the
                // result without a check throws NullReferenceException.
                return null;
            }
        }
        /// <summary>
        /// 获取未推广创意列表
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListNoPromoteIdea(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduIdea.GetDbConnection(key);
                return Setting.iBaiduIdea.GetListNoPromoteIdea(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListNoPromoteIdea", ee);
                return null;
            }
        }
        /// <summary>
        /// 获取暂停创意列表
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListPauseIdea(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduIdea.GetDbConnection(key);
                // The paused list uses the same MStatusData rows as the not-searched and
                // not-promoted lists, so one display routine can serve all three.
                return Setting.iBaiduIdea.GetListPauseIdea(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListPauseIdea", ee);
                // The null here matches the other idea lists; callers cannot tell a failure from a
                // data layer that itself returned null.
                return null;
            }
        }
    }
}
