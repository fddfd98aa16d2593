/*
 * Keeps keyword-folder data for a SQLite store in three parts: a lazily loaded, process-wide cache
 * mapping folder uuid to name; an import buffer keyed by folder name; and direct queries and
 * updates on folder, folder-keyword and keyword-rule rows. Every cache reader goes through
 * GetFolderSnapshot, which takes mFolderLock and loads the cache on first use through
 * GetAllFolder; the remove and reset methods change the cache under the same lock. During an
 * import, GetBidFolderUIDByName is called once per keyword to resolve or create a folder and
 * collect its keyword ids in dicMFolder. SaveFolderImportCache then writes that buffer, and
 * ClearFolderImportCache empties it.
 */
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.Common.Tools;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData;
using Pro.Bidding.Model.Common;
using Pro.BidSqlite;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Pro.Common;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Bll.BidData
{
    public class BBidFolder : BBidFolderBase
    {
        /// <summary>
        /// Null means not yet loaded. There is one cache for all DBKeys: it is filled from the key
        /// of whichever call loads it first, and later calls with another key see the same contents
        /// until ResetMFolderMemory runs.
        /// </summary>
        static ConcurrentDictionary<string, string> mFolder = null;//folderuuid folderName
        static readonly object mFolderLock = new object();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<KeyValue> GetMFolderAllMemory(DBKey key)
        {
            try
            {
                // This is the shared dictionary itself, not a copy; enumerating a
                // ConcurrentDictionary outside the lock does not throw if it changes meanwhile.
                ConcurrentDictionary<string, string> folder = GetFolderSnapshot(key);
                List<KeyValue> keyValues = new List<KeyValue>();
                // List order follows dictionary enumeration, not the name sort used by the
                // database query.
                foreach (var item in folder)
                {
                    keyValues.Add(new KeyValue() { Key = item.Key, Value = item.Value });
                }
                return keyValues;
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("获取搜狗关键词分组列表失败", ex);
                // Callers must handle null, which marks a failure rather than an empty folder
                // list.
                return null;
            }

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetMFolderNameMemoryByUID(DBKey key, string folderuuid)
        {
            ConcurrentDictionary<string, string> folder = GetFolderSnapshot(key);
            string name;
            // An unknown uuid yields an empty string, never null; a null uuid makes TryGetValue
            // throw.
            if (folder.TryGetValue(folderuuid, out name))
                return name;
            else
            {
                return string.Empty;
            }
        }


        #region MPersistenceFiltering
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GetAllFolder(DBKey key)
        {

            // The dictionary is assigned before the query runs, so if the query throws or returns
            // nothing, later calls see a non-null, possibly empty cache and never retry until
            // ResetMFolderMemory. Callers hold mFolderLock.
            if (mFolder == null)
                mFolder = new ConcurrentDictionary<string, string>();
            else
                return;
            List<MBidFolder> mBidFolders = new List<MBidFolder>();
            DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(key);

            SqlSort sqlSort = new SqlSort() { ColumnName = ColumnName.EBidFolder.Name.ToString(), Order = Order.Asc };

            // Reads every folder row sorted by name ascending and asks only for the Name and
            // Folderuuid columns.
            List<MBidFolder> mBidKeywordRules = GetList(key, null, new List<SqlSort>() { sqlSort }, null, null, ColumnName.EBidFolder.Name, ColumnName.EBidFolder.Folderuuid);
            if (mBidKeywordRules == null || !(mBidKeywordRules.Count > 0))
                return;
            foreach (MBidFolder item in mBidKeywordRules)
                mFolder[item.Folderuuid] = item.Name;
        }

        private static ConcurrentDictionary<string, string> GetFolderSnapshot(DBKey key)
        {
            // The lock makes load-then-return atomic, so concurrent first calls run the database
            // load only once.
            lock (mFolderLock)
            {
                GetAllFolder(key);
                return mFolder;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool RemoveMFolderMemoryByUID(string folderuuid, out string foldername)
        {
            foldername = "";
            lock (mFolderLock)
            {
                // With no cache loaded, or the uuid absent, nothing is removed and the result is
                // still true with foldername left as "".
                if (mFolder == null)
                    return true;
                else if (mFolder.ContainsKey(folderuuid))
                    return mFolder.TryRemove(folderuuid, out foldername);
                else
                    return true;
            }
        }
        /// <summary>
        /// 根据分组名获取Uid
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetMFolderuuidMemoryByName(DBKey key, string folderName)
        {
            ConcurrentDictionary<string, string> folder = GetFolderSnapshot(key);
            foreach (var item in folder)
            {
                // The comparison is case-sensitive, and the first matching entry in enumeration
                // order is returned if several folders share a name.
                if (string.Compare(item.Value, folderName, false) == 0)
                    return item.Key;
            }
            return string.Empty;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetMFolderuuidMemoryByName(DBKey key, string folderName, string unFolderuuid)
        {
            ConcurrentDictionary<string, string> folder = GetFolderSnapshot(key);
            foreach (var item in folder)
            {
                // This finds a folder other than unFolderuuid that uses the name. The ids are
                // lowercased on both sides, so "AB12" and "ab12" count as the same folder; a null
                // unFolderuuid throws.
                if (string.Compare(item.Value, folderName, false) == 0 && string.Compare(item.Key.ToLower(), unFolderuuid.ToLower()) != 0)
                    return item.Key;
            }
            return string.Empty;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ResetMFolderMemory(DBKey key)
        {
            // Nulling makes the next GetAllFolder call reload from the database
            // rather than return early.
            lock (mFolderLock)
            {
                if (mFolder != null)
                {
                    mFolder = null;
                }
                // Reloads at once, inside the same lock, so no reader sees the nulled cache.
                GetAllFolder(key);
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool ResetMFolderNameMemory(DBKey key, string folderuuid, string folderName)
        {
            lock (mFolderLock)
            {
                // Loading first matters: if the cache were still null, it would hold only this one
                // entry, and GetAllFolder would then never fill in the rest.
                GetAllFolder(key);
                string fName = "";
                if (mFolder.ContainsKey(folderuuid))
                    mFolder.TryRemove(folderuuid, out fName);

                // Whether or not the uuid was present, it ends up mapped to folderName.
                mFolder[folderuuid] = folderName;
            }

            return true;
        }

        /// <summary>
        /// Import buffer keyed by folder name with the default case-sensitive comparer; each value
        /// carries the folder uuid, the IsAdd flag and the keyword ids collected so far. It
        /// persists across calls until ClearFolderImportCache.
        /// </summary>
        static Dictionary<string, MBidFolder> dicMFolder = new Dictionary<string, MBidFolder>();
        #endregion
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetBidFolderUIDByName(DBKey key, long KeywordID, string forderName)
        {
            // Null, empty or whitespace-only names mean "no folder" and return an empty string
            // without touching the buffer.
            if (string.IsNullOrEmpty(forderName) || string.IsNullOrEmpty(forderName.Trim()))
            {
                return string.Empty;
            }
            else
            {
                // The database is consulted only the first time a name is seen. Example: if "A" is
                // not in the database, the call for keyword 5 creates uuid G with IsAdd true and
                // details [5]; a later call for keyword 7 appends 7; both calls return G.
                if (!dicMFolder.ContainsKey(forderName))
                {
                    MBidFolder mBidFolder = GetForderKeywordIdsByName(key, forderName);
                    if (mBidFolder == null)
                    {
                        // A null result means the lookup threw, so the name is not buffered and
                        // the next call for it queries again.
                        BidSogouLog.Bll.Print.Error("关键词导出分组失败:" + forderName);
                        return string.Empty;
                    }
                    // List.Contains keeps the ids distinct, at a linear cost per call.
                    if (!mBidFolder.FolderDetails.Contains(KeywordID))
                        mBidFolder.FolderDetails.Add(KeywordID);

                    dicMFolder[forderName] = mBidFolder;
                }
                else
                {
                    if (!dicMFolder[forderName].FolderDetails.Contains(KeywordID))
                        dicMFolder[forderName].FolderDetails.Add(KeywordID);
                }
                return dicMFolder[forderName].Folderuuid;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveFolderImportCache(DBKey _dbKey)
        {
            // An empty buffer means nothing was imported, so there are no database calls.
            if (!(dicMFolder.Count > 0))
                return;
            List<MBidFolder> mBidFoldersAdd = new List<MBidFolder>();
            List<MBidFolderKeyword> mBidFolderKeywordsAdd = new List<MBidFolderKeyword>();
            List<MBidFolder> mBidFoldersUpdate = new List<MBidFolder>();
            List<MBidFolderKeyword> mBidFolderKeywordsUpdate = new List<MBidFolderKeyword>();
            List<string> DeleteFolderUids = new List<string>();

            foreach (KeyValuePair<string, MBidFolder> item in dicMFolder)
            {
                string folderName = item.Key;
                MBidFolder tmpMfolder = item.Value;
                // New folders get a fresh row stamped with the current time, plus one link row per
                // collected keyword id.
                if (tmpMfolder.IsAdd)
                {
                    MBidFolder mBidFolder1 = new MBidFolder()
                    {
                        Folderuuid = tmpMfolder.Folderuuid,
                        Name = folderName,
                        CreateTime = DateTime.Now,
                        UpdateTime = DateTime.Now
                    };
                    mBidFoldersAdd.Add(mBidFolder1);
                    if (tmpMfolder.FolderDetails != null && tmpMfolder.FolderDetails.Count > 0)
                    {
                        foreach (long keywordid in tmpMfolder.FolderDetails)
                        {
                            MBidFolderKeyword mBidFolderKeyword = new MBidFolderKeyword()
                            {
                                Folderuuid = mBidFolder1.Folderuuid,
                                KeywordID = keywordid
                            };
                            mBidFolderKeywordsAdd.Add(mBidFolderKeyword);
                        }
                    }
                }
                else
                {
                    // For an existing folder, all of its link rows are deleted and then reinserted
                    // from FolderDetails. GetForderKeywordIdsByName seeded that list with the
                    // stored links, so old links survive and the imported ones are added.
                    DeleteFolderUids.Add(tmpMfolder.Folderuuid);
                    if (tmpMfolder.FolderDetails != null && tmpMfolder.FolderDetails.Count > 0)
                    {
                        foreach (long keywordid in tmpMfolder.FolderDetails)
                        {
                            MBidFolderKeyword mBidFolderKeyword = new MBidFolderKeyword()
                            {
                                Folderuuid = tmpMfolder.Folderuuid,
                                KeywordID = keywordid
                            };
                            mBidFolderKeywordsAdd.Add(mBidFolderKeyword);
                        }
                    }
                }

            }
            // Deletion must come before the inserts below, or it would also remove the link rows
            // just written for existing folders.
            if (DeleteFolderUids.Count > 0)
            {
                SqlWhere sqlWhere = new SqlWhere();
                sqlWhere.ColumnName = ColumnName.EBidFolder.Folderuuid.ToString();
                sqlWhere.Connection = ConnectionSign.And;
                sqlWhere.Search = SearchSign.In;
                sqlWhere.Value = DeleteFolderUids.ToArray();
                BBidFolderKeywordBase.Delete(_dbKey, new List<SqlWhere>() { sqlWhere });
            }

            if (mBidFoldersAdd.Count > 0)
            {
                Insert(_dbKey, mBidFoldersAdd);
                // Reloading the cache makes the new folder names visible to the memory lookups.
                ResetMFolderMemory(_dbKey);
            }
            // Link rows go in after their folder rows. The buffer is not cleared here; that is
            // left to ClearFolderImportCache.
            if (mBidFolderKeywordsAdd.Count > 0)
                BBidFolderKeywordBase.Insert(_dbKey, mBidFolderKeywordsAdd);

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ClearFolderImportCache()
        {
            dicMFolder.Clear();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MBidFolder GetForderKeywordIdsByName(DBKey key, string forderName)
        {
            try
            {
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(key);
                SqlWhere sqlWhere = new SqlWhere();
                sqlWhere.ColumnName = ColumnName.EBidFolder.Name.ToString();
                sqlWhere.Connection = ConnectionSign.And;
                sqlWhere.Search = SearchSign.Equal;
                sqlWhere.Value = forderName;
                // Exact name match; if several rows share the name, only the first row's uuid is
                // used.
                List<MBidFolder> mBidFolders = GetList(key, new List<SqlWhere>() { sqlWhere });
                if (mBidFolders == null)
                    return null;
                if (mBidFolders.Count > 0)
                {
                    MBidFolder mBidFolder = new MBidFolder();
                    mBidFolder.Folderuuid = mBidFolders[0].Folderuuid;
                    mBidFolder.Name = forderName;
                    // Stores the first letters of the name as returned by
                    // PinYinConverter.GetFirst.
                    mBidFolder.Pinyin = PinYinConverter.GetFirst(forderName);
                    mBidFolder.FolderDetails = new List<long>();
                    mBidFolder.IsAdd = false;
                    sqlWhere = new SqlWhere();
                    sqlWhere.ColumnName = ColumnName.EBidFolderKeyword.Folderuuid.ToString();
                    sqlWhere.Connection = ConnectionSign.And;
                    sqlWhere.Search = SearchSign.Equal;
                    sqlWhere.Value = mBidFolders[0].Folderuuid;
                    List<MBidFolderKeyword> mBidFolderKeywords = BBidFolderKeywordBase.GetList(key, new List<SqlWhere>() { sqlWhere });
                    List<long> keywordIdsRes = new List<long>();
                    // Duplicate link rows collapse to one id, keeping first-seen order.
                    foreach (var item in mBidFolderKeywords)
                    {
                        if (!keywordIdsRes.Contains(item.KeywordID))
                            keywordIdsRes.Add(item.KeywordID);
                    }
                    mBidFolder.FolderDetails = new List<long>();
                    mBidFolder.FolderDetails.AddRange(keywordIdsRes);
                    return mBidFolder;
                }
                else
                {
                    // No row has this name, so a new uuid is generated and IsAdd marks it for
                    // insertion by SaveFolderImportCache.
                    MBidFolder mBidFolder = new MBidFolder();
                    mBidFolder.Folderuuid = Pro.Common.MyTools.NewGuid();
                    mBidFolder.Name = forderName;
                    mBidFolder.Pinyin = PinYinConverter.GetFirst(forderName);
                    mBidFolder.FolderDetails = new List<long>();
                    mBidFolder.IsAdd = true;
                    return mBidFolder;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a null link list, ends up here and returns null, which
                // GetBidFolderUIDByName treats as a failed lookup.
                DBSqliteLog.BLL.Print.Error("获取搜狗关键词分组失败", ex);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MBidFolder GetMForder(DBKey key, string folderuuid)
        {
            try
            {
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(key);
                SqlWhere sqlWhere = new SqlWhere();
                sqlWhere.ColumnName = ColumnName.EBidFolder.Folderuuid.ToString();
                sqlWhere.Connection = ConnectionSign.And;
                sqlWhere.Search = SearchSign.Equal;
                sqlWhere.Value = folderuuid;
                List<MBidFolder> mBidFolders = GetList(key, new List<SqlWhere>() { sqlWhere });
                if (mBidFolders == null)
                    return null;
                // Null is returned both when no row matches and when the query fails.
                if (mBidFolders.Count > 0)
                    return mBidFolders[0];
                else
                    return null;
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("获取搜狗关键词分组失败", ex);
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<long> GetForderDetail(DBKey key, string folderuuid)
        {
            try
            {
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(key);
                SqlWhere sqlWhere = new SqlWhere();
                sqlWhere.ColumnName = ColumnName.EBidFolderKeyword.Folderuuid.ToString();
                sqlWhere.Connection = ConnectionSign.And;
                sqlWhere.Search = SearchSign.Equal;
                sqlWhere.Value = folderuuid;
                List<MBidFolderKeyword> mBidFolderKeywords = BBidFolderKeywordBase.GetList(key, new List<SqlWhere>() { sqlWhere });
                List<long> keywordIdsRes = new List<long>();
                // Returns distinct keyword ids in first-seen order: empty when the folder has no
                // links, null on any exception.
                foreach (var item in mBidFolderKeywords)
                {
                    if (!keywordIdsRes.Contains(item.KeywordID))
                        keywordIdsRes.Add(item.KeywordID);
                }
                return keywordIdsRes;
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("获取搜狗关键词分组失败", ex);
                return null;
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool DeleteFolder(DBKey key, string folderuuid, out string foldername)
        {
            foldername = "";
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.ColumnName = ColumnName.EBidFolderKeyword.Folderuuid.ToString();
            sqlWhere.Connection = ConnectionSign.And;
            sqlWhere.Search = SearchSign.Equal;
            sqlWhere.Value = folderuuid;
            // Both calls share one where clause on Folderuuid: the folder row is deleted, then
            // every keyword rule with that uuid has Folderuuid set to empty. Because of &&, the
            // rules are not updated if the delete returns false, and the cache entry is removed
            // only when both succeed.
            if (Delete(key, new List<SqlWhere>() { sqlWhere }) && BBidKeywordRulesBase.Update(key, new MBidKeywordRules() { Folderuuid = "" }, new List<SqlWhere>() { sqlWhere }))
                return RemoveMFolderMemoryByUID(folderuuid, out foldername);
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool UpdateBidFolder(DBKey key, string folderuuid, List<long> keywordIds)
        {
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.ColumnName = ColumnName.EBidFolderKeyword.KeywordID.ToString();
            sqlWhere.Connection = ConnectionSign.And;
            sqlWhere.Search = SearchSign.In;
            sqlWhere.Value = keywordIds.ToArray();
            // Moves every keyword rule whose KeywordID is in keywordIds into the folder; a null
            // list throws at ToArray.
            return BBidKeywordRulesBase.Update(key, new MBidKeywordRules() { Folderuuid = folderuuid }, new List<SqlWhere>() { sqlWhere });


        }
    }
}
