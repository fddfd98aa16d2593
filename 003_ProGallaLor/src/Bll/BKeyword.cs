/*
 * Counts and lists keywords in the database picked by a DBKey: totals, repeats, paused keywords,
 * keywords not promoted, not searched or without impressions, and keywords of low or no quality.
 * Each method gets a connection for the key from the shared Setting.iBaiduKeyword instance and
 * runs one matching query on that instance. Counts come back as int with 0 after a logged
 * exception, while the list methods return null after one. Repeat lists use MRepeatData, status
 * lists use MStatusData and quality lists use MQualityData.
 */
using System;
using Pro.GallaLor.Model;
using System.Collections.Generic;
using Pro.GallaLor.Common;
using System.Data.SQLite;
using Pro.GallaLor.Log;
using System.Data.Common;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Bll
{
    /// <summary>
    /// Stateless; all members are static and depend only on the keyword data-access object in
    /// Setting.
    /// </summary>
    public class BKeyword
    {
        /// <summary>
        /// 获取关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                // The total keyword count comes from its own query and is not derived from the
                // narrower counts below, so those are not guaranteed to be subsets of it by
                // anything here.
                return Setting.iBaiduKeyword.GetSumKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumKeyword", ee);
                // Zero means either no keywords or a logged failure; the count methods give no
                // other error signal.
                return 0;
            }
        }
        /// <summary>
        /// 获取重复关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumRepeatKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                // Repeated keywords are counted by the data layer; the matching rows come from
                // GetListRepeatKeyword, whose rows are MRepeatData rather than status rows.
                return Setting.iBaiduKeyword.GetSumRepeatKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumRepeatKeyword", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取暂停的关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumPauseKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                return Setting.iBaiduKeyword.GetSumPauseKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumPauseKeyword", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取未推广关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumNoPromoteKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                return Setting.iBaiduKeyword.GetSumNoPromoteKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumNoPromoteKeyword", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取未检索关键词数量
        /// </summary>
        public static int GetSumNoSearchKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                // Not-searched keywords and keywords without impressions are two separate queries,
                // GetSumNoSearchKeyword and GetSumLessSearchKeyword, and are reported separately.
                return Setting.iBaiduKeyword.GetSumNoSearchKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumNoPromoteKeyword", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取无展现量的关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumLessSearchKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                return Setting.iBaiduKeyword.GetSumLessSearchKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumNoPromoteKeyword", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取低质量关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumLowQualityKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                // Low-quality and no-quality counts are separate queries; the lists that go with
                // them return MQualityData so callers can read quality values per keyword.
                return Setting.iBaiduKeyword.GetSumLowQualityKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumPauseKeyword", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取无质量关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumNoQualityKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                return Setting.iBaiduKeyword.GetSumNoQualityKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumPauseKeyword", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取重复关键词
        /// </summary>
        /// <returns></returns>
        public static List<MRepeatData> GetListRepeatKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
              // Whatever the data layer returns is passed through unchanged, including an empty
              // list when no repeats exist.
              return  Setting.iBaiduKeyword.GetListRepeatKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListRepeatKeyword", ee);
                // Null marks failure for every keyword list method, so UI code must treat null as
                // an error and an empty list as no matching keywords.
                return null;
            }
        }
        /// <summary>
        /// 获取暂停的关键词
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListPauseKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                // The paused, not-promoted, not-searched and no-impression lists all return
                // MStatusData, so they share one row type with the plan and idea status lists.
                return Setting.iBaiduKeyword.GetListPauseKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListPauseKeyword", ee);
                return null;
            }
        }
        /// <summary>
        /// 获取未推广的关键词
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListNoPromoteKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                return Setting.iBaiduKeyword.GetListNoPromoteKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListNoPromoteKeyword", ee);
                return null;
            }
        }
        /// <summary>
        /// 获取未检索的关键词
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListNoSearchKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                return Setting.iBaiduKeyword.GetListNoSearchKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListNoSearchKeyword", ee);
                return null;
            }
        }
        /// <summary>
        /// 获取无展现量的关键词
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListLessSearchKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
              // Each list call fetches its own connection, so reading a count and then its list
              // makes two connection requests for the same key.
              return Setting.iBaiduKeyword.GetListLessSearchKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListLessSearchKeyword", ee);
                return null;
            }
        }
        /// <summary>
        /// 获取无质量的关键词
        /// </summary>
        /// <returns></returns>
        public static List<MQualityData> GetListNoQualityKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                // The no-quality and low-quality lists return MQualityData rows, unlike the status
                // lists above.
                return Setting.iBaiduKeyword.GetListNoQualityKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListLessSearchKeyword", ee);
                return null;
            }
        }
        /// <summary>
        /// 获取质量小于4的关键词
        /// </summary>
        /// <returns></returns>
        public static List<MQualityData> GetListLessQualityKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduKeyword.GetDbConnection(key);
                return Setting.iBaiduKeyword.GetListLessQualityKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListLessSearchKeyword", ee);
                // As with the other keyword lists, a caught exception leaves the caller with null
                // rather than a partial list.
                return null;
            }
        }
    }
}
