/*
 * Counts and lists ad groups in the database picked by a DBKey, for health checks on an account:
 * all groups, paused, empty, empty for lack of keywords or ideas, invalid, and repeated. Every
 * method takes the same two steps: get a connection for the key from the shared
 * Setting.iBaiduGroup instance, then run one query on that instance with it. When the try block
 * throws, the error is logged under a short label, and the method returns 0 for a count or a new
 * empty list for a list.
 */
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
using Pro.GallaLor.Common;
using System.Data.Common;
using System.Data.SQLite;
using Pro.GallaLor.Log;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Bll
{
    /// <summary>
    /// Holds no state of its own; all methods are static and share only the group data-access
    /// object kept in Setting.
    /// </summary>
    public class BGroup
    {
        /// <summary>
        /// 获取单元数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumGroup(DBKey key)
        {
            try
            {
                // Each call asks for its own connection; no connection is passed between these
                // methods, so showing several counts for one key means several GetDbConnection
                // calls.
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                return Setting.iBaiduGroup.GetSumGroup(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumGroup", ee);
                // Zero stands both for an account with no groups and for a query that threw, so a
                // dashboard showing 0 may be hiding a logged error.
                return 0;
            }
        }
        /// <summary>
        /// 获取暂停单元数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumPauseGroup(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                return Setting.iBaiduGroup.GetSumPauseGroup(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumPauseGroup", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取空单元数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumEmptyGroup(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                // This total and the keyword-based and idea-based empty counts below come from
                // three separate data-layer queries; nothing here combines them or checks them
                // against each other.
                return Setting.iBaiduGroup.GetSumEmptyGroup(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumEmptyGroup", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取没有关键词的空单元数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumEmptyByKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                return Setting.iBaiduGroup.GetSumEmptyByKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumEmptyByKeyword", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取没有推广创意的空单元数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumEmptyByIdea(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                return Setting.iBaiduGroup.GetSumEmptyByIdea(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumEmptyByIdea", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取无效领域数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumLessGroup(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                // The invalid-group count and the two keyword and idea counts after it follow the
                // same split as the empty-group trio above, one query each with 0 on failure.
                return Setting.iBaiduGroup.GetSumLessGroup(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumLessGroup", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取匹配错误的关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumLessByKeyword(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                return Setting.iBaiduGroup.GetSumLessByKeyword(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumLessByKeyword", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取完全不相关的创意数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumLessByIdea(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                return Setting.iBaiduGroup.GetSumLessByIdea(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumLessByIdea", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取广告重复数量
        /// </summary>
        /// <returns></returns>
        public static int GetSumRepeat(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                // The public name GetSumRepeat maps to the data-layer method GetSumRepeatGroup, so
                // look for both names when tracing this count.
                return Setting.iBaiduGroup.GetSumRepeatGroup(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumRepeat", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取重复的广告
        /// </summary>
        /// <returns></returns>
        public static List<MRepeatData> GetListRepeatGroup(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                // The data layer's list is returned as it is; the empty list below only stands in
                // when an exception is caught, so a null coming from the data layer would still
                // reach the caller.
                return Setting.iBaiduGroup.GetListRepeatGroup(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumRepeat", ee);
                return new List<MRepeatData>();
            }
        }
        /// <summary>
        /// 获取暂停的广告
        /// </summary>
        /// <returns></returns>
        public static List<MStatusData> GetListPauseGroup(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                return Setting.iBaiduGroup.GetListPauseGroup(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListPauseGroup", ee);
                // Returning a fresh empty list on failure lets callers bind or loop over the
                // result without a null check, unlike the idea and keyword list methods.
                return new List<MStatusData>();
            }
        }
        /// <summary>
        /// 获取空的广告
        /// </summary>
        /// <returns></returns>
        public static List<MEmptyData> GetListEmptyGroup(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                // Empty groups and invalid groups both come back as MEmptyData rows, so the same
                // row handling serves GetListEmptyGroup and GetListLessGroup.
                return Setting.iBaiduGroup.GetListEmptyGroup(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListPauseGroup", ee);
                return new List<MEmptyData>();
            }
        }
        /// <summary>
        /// 获取无效的广告
        /// </summary>
        /// <returns></returns>
        public static List<MEmptyData> GetListLessGroup(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iBaiduGroup.GetDbConnection(key);
                return Setting.iBaiduGroup.GetListLessGroup(conn);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetListLessGroup", ee);
                // The failure value is a new list each time, so a caller that adds to it changes
                // nothing shared.
                return new List<MEmptyData>();
            }
        }
    }
}
