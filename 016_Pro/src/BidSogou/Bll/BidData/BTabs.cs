/*
 * Keeps tab records (MTabs) in a static dictionary keyed by UUID, reads them from the SQLite store
 * and keeps them in step with the tab list returned by the online API. Read lookups go through
 * GetDicMemTabs, which loads the dictionary once and then reuses it unless ReloadMemTabs is true.
 * The colour, existence and insert helpers go to the database directly instead. SyncOnlineTabs
 * fetches the online tabs, compares them by TabID with the reloaded local list, then inserts new
 * ones, updates changed ones and deletes missing ones through DelTab. DelTab needs a default
 * Keyword tab with TabID 0, which DelTab and SetKeywordTabs use as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pro.BidSqlite;
using Pro.BidSogou.Common;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Model.BidData;
using System.Text;
using Pro.BidSogou.Enum;
using Pro.Bidding.Common;
using Pro.Common;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;
using DBLog = Pro.BidSqlite.DBLog;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// BTabs
    /// </summary>
    public class BTabs : BTabsBase
    {
        /// <summary>
        /// 内存中的表情
        /// </summary>
        private static Dictionary<long, MTabs> mDicTabs;

        /// <summary>
        /// 确保内存的表情内容及时刷新
        /// </summary>
        public static bool ReloadMemTabs { get; set; }

        /// <summary>
        /// 根据用户获取有用的标签
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Dictionary<long, MTabs> GetDicMemTabs(DBKey key)
        {
            // The dictionary is rebuilt from the database when it has never been loaded or while
            // ReloadMemTabs is true. Otherwise the same instance is returned, so every caller
            // shares the same MTabs objects.
            if (mDicTabs == null || ReloadMemTabs)
            {
                // A new dictionary replaces the old one instead of clearing it, so a dictionary
                // handed out before a reload keeps its old contents.
                mDicTabs = new Dictionary<long, MTabs>();
                // Passes null for the where clause and the next three arguments, and an empty
                // column array, to read the tab rows.
                List<MTabs> models = GetList(key, null, null, null, null, new ColumnName.ETabs[] { });
                foreach (MTabs item in models)
                {
                    // When rows share a UUID only the first one read is kept; later ones are
                    // skipped so Add does not throw.
                    if (!mDicTabs.ContainsKey(item.UUID))
                        mDicTabs.Add(item.UUID, item);
                }
            }
            return mDicTabs;
        }

        /// <summary>
        /// 获取所有的tabs列表
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static List<MTabs> GetAllTabs(DBKey key)
        {
            // The list is new, but its items are the cached objects themselves, so changing an
            // item also changes what every later lookup returns.
            Dictionary<long, MTabs> dicTabs = GetDicMemTabs(key);
            List<MTabs> tabList = new List<MTabs>();
            foreach (var item in dicTabs.Values)
            {
                tabList.Add(item);
            }
            return tabList;
        }

        /// <summary>
        /// 延续GetAllTabs接口
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static ObservableCollection<MTabs> GetAllTabOCollection(DBKey key)
        {
            // Same contents and order as GetAllTabs, wrapped in an ObservableCollection so
            // additions and removals raise change notifications.
            List<MTabs> tabList= GetAllTabs(key);
            ObservableCollection<MTabs> oCollTabs = new ObservableCollection<MTabs>();
            foreach (MTabs item in tabList)
            {
                oCollTabs.Add(item);
            }
            return oCollTabs;
        }

        /// <summary>
        /// 获取未导入的表情
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static ObservableCollection<MTabs> GetNotIncludedNotSet(DBKey key)
        {
            List<MTabs> tabList = GetAllTabs(key);
            ObservableCollection<MTabs> oCollTabs = new ObservableCollection<MTabs>();
            foreach (MTabs Tab in tabList)
            {
                // Skips TabID 0, which DelTab and SetKeywordTabs use as the default Keyword tab.
                if (Tab.TabID == 0)
                {
                    continue;
                }
                // IsChecked is cleared on the cached instances, so the reset also shows in every
                // other collection holding them.
                Tab.IsChecked = false;
                oCollTabs.Add(Tab);
            }
            return oCollTabs;
        }

        /// <summary>
        /// 根据tabid,type的标识获取唯一的tab
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static MTabs GetTabsByTabIDAndType(DBKey key, long tabid, SogouEnum.TabType type)
        {
            List<MTabs> tabList = GetAllTabs(key);
            // Linear search over the cached tabs that returns the first match or null. Both fields
            // must match; for example tabid 3 with type Keyword does not match a tab whose TabID
            // is 3 but has another type.
            return tabList.Find(tab => tab.TabID == tabid && tab.IDType == type);
        }

        /// <summary>
        /// 根据uuid直接获取tab
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uuid"></param>
        /// <returns></returns>
        public static MTabs GetTabsByUuid(DBKey key, long uuid)
        {
            Dictionary<long, MTabs> dicTabs = GetDicMemTabs(key);
            // Direct lookup by UUID in the cache. An unknown UUID gives null instead of an
            // exception.
            if (dicTabs.ContainsKey(uuid))
                return dicTabs[uuid];
            return null;
        }

        /// <summary>
        /// 根据颜色获取表情
        /// </summary>
        /// <param name="key"></param>
        /// <param name="color"></param>
        /// <param name="oTab"></param>
        /// <returns></returns>
        public static bool TryGetTabByColor(DBKey key, string color, out MTabs oTab)
        {
            // Queries the database rather than the cache, so it also sees rows inserted since the
            // last reload. oTab stays null and false is returned when no row has this exact colour
            // string.
            oTab = null;
            List<SqlWhere> wheres = new List<SqlWhere> { 
                new SqlWhere{ColumnName = ColumnName.ETabs.TabColor.ToString(), Search= SearchSign.Equal, Value = color } 
            };
            List<MTabs> models = GetList(key, wheres, null, null, null, new ColumnName.ETabs[] { });
            // When several rows share the colour, the first row returned is used.
            if (models != null && models.Count > 0)
            {
                oTab = models[0];
                return true;
            }
            return false;
        }


        /// <summary>
        /// Checks the database for a row with this TabID of any type, asking only for the TabID
        /// column.
        /// </summary>
        public static bool HaveTab(DBKey key, int tabid) {
            List<SqlWhere> wheres = new List<SqlWhere> {
                new SqlWhere{ColumnName = ColumnName.ETabs.TabID.ToString(), Search= SearchSign.Equal, Value = tabid  }
            };
            List<MTabs> models = GetList(key, wheres, null, null, null, new ColumnName.ETabs[] { ColumnName.ETabs.TabID});
            if (models != null && models.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据颜色获取表情
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabcolor"></param>
        /// <returns></returns>
        public static MTabs GetTabByColor(DBKey key, string tabcolor) {
            // Same colour query as TryGetTabByColor, but it asks only for the TabID column and
            // returns null instead of a flag.
            List<SqlWhere> wheres = new List<SqlWhere> {
                new SqlWhere{ColumnName = ColumnName.ETabs.TabColor.ToString(), Search= SearchSign.Equal, Value = tabcolor }
            };
            List<MTabs> models = GetList(key, wheres, null, null, null, new ColumnName.ETabs[] { ColumnName.ETabs.TabID});
            if (models != null && models.Count > 0)
            {
                return models[0];
            }
            return null;
        }

        /// <summary>
        /// 修改Tab
        /// </summary>
        /// <param name="comm"></param>
        /// <param name="akey"></param>
        /// <param name="updatemodels"></param>
        public static bool Edit(TaskCommand comm, DBKey akey, List<MTabs> updatemodels)
        {
            // taskResult is shared by all parallel workers. One failed update sets it to false,
            // and workers that start later return at once.
            bool taskResult = true;
            // Works on a copy of the key so that setting Tag leaves the caller's key as it was.
            DBKey key = akey.Copy();
            key.Tag = BaseEvents.TagBidKeywordOpString;
            try
            {
                // A cancel before any work returns false without opening a transaction.
                if (comm.IsCancel)
                {
                    return false;
                }
                int totalcount = updatemodels.Count;
                int currentcount = 0;
                // All updates run on this one connection inside the transaction begun on the next
                // line, which is committed or rolled back below.
                System.Data.SQLite.SQLiteConnection connection = ManagerConnection.GetSQLiteConnection(key);
                ManagerConnection.BeginTransaction(key);
                if (updatemodels.Count > 0)
                {
                    // Each update runs as a separate work item in parallel on the shared
                    // connection.
                    System.Threading.Tasks.Parallel.ForEach(updatemodels, updatemodel =>
                     {
                         try
                         {
                             if (!taskResult)
                             {
                                 return;
                             }
                             if (comm.IsCancel)
                             {
                                 return;
                             }

                             #region 执行更新操作
                             // The row is matched by TabID through an In clause whose array holds
                             // one value.
                             List<SqlWhere> wheres = new List<SqlWhere>();
                             SqlWhere IdWhere = new SqlWhere();
                             IdWhere.ColumnName = ColumnName.ETabs.TabID.ToString();
                             IdWhere.Connection = ConnectionSign.And;
                             IdWhere.Search = SearchSign.In;
                             IdWhere.Value = new long[] { updatemodel.TabID };
                             wheres.Add(IdWhere);
                             // Progress counter sent to comm.Report, for example 3 of 10 after the
                             // third update.
                             currentcount++;
                             var cmd = mDTabs.GetUpdateCommand(connection, updatemodel, wheres);
                             mDTabs.SynchroExec(connection, cmd, null, null);
                             comm.Report(currentcount, totalcount, "");
                             #endregion
                         }
                         catch (Exception ex)
                         {
                             BidSogouLog.Bll.Print.Error(BidEvents.Log2817, ex);
                             taskResult = false;
                         }
                     });
                }
                // A cancel or any failed update rolls back the whole batch, so the updates are
                // committed all together or not at all.
                if (comm.IsCancel || !taskResult)
                {
                    taskResult = false;
                    ManagerConnection.RollBackTransaction(key);
                    return false;
                }
                ManagerConnection.CommitTransaction(key);
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions outside the per-item handler, such as one from getting the
                // connection, are logged and returned as false.
                BidSogouLog.Bll.Print.Error(BidEvents.EditTabError, ex);
                taskResult = false;
                return false;
            }
        }


        /// <summary>
        /// 创建一个新的Tab
        /// </summary>
        /// <returns></returns>
        public static bool CreateNewTabs(DBKey key, out MTabs tabs) {
            // tabs stays null if the loop never ends. After a failed insert it holds the new
            // object without a TabID.
            tabs = null;
            StringBuilder stringBuilder = new StringBuilder(4);
            Random rnd = new Random();
            while (true)
            {
                stringBuilder.Clear();
                // rnd.Next(0, 255) gives 0 to 254 for each channel.
                int uint8_red = rnd.Next(0, 255);
                int uint8_green = rnd.Next(0, 255);
                int uint8_blue = rnd.Next(0, 255);
                stringBuilder.Append("#");
                // Each channel becomes two lower-case hex digits, with a leading zero for values
                // up to 15. For example red 10, green 200 and blue 5 give "#0ac805".
                stringBuilder.Append(uint8_red > 15 ? Convert.ToString(uint8_red, 16) : "0" + Convert.ToString(uint8_red, 16));
                stringBuilder.Append(uint8_green > 15 ? Convert.ToString(uint8_green, 16) : "0" + Convert.ToString(uint8_green, 16));
                stringBuilder.Append(uint8_blue > 15 ? Convert.ToString(uint8_blue, 16) : "0" + Convert.ToString(uint8_blue, 16));
                // The loop repeats until no stored tab has the colour, then leaves that colour in
                // the builder.
                if (!TryGetTabByColor(key,stringBuilder.ToString(), out MTabs oTab))
                {
                    break;
                }
            }

            // The new tab is a Keyword tab with an empty name. Its TabID is filled in only after
            // the insert reads it back.
            tabs = new MTabs()
            {
                TabName = string.Empty,
                TabColor = stringBuilder.ToString(),
                IDType = SogouEnum.TabType.Keyword
            };
            long id = -1;
            // On success, TabID is the value read back from the database after the insert.
            if (InsertNewTabs(key, tabs, out id))
            {
                tabs.TabID = id;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 创建一个新的Tab
        /// </summary>
        /// <returns></returns>
        public static bool CreateNewTabs(DBKey key, MTabs mtab)
        {
            // A colour is generated only when TabColor is exactly the empty string. A null colour
            // is not equal to string.Empty, so it is inserted as it is.
            if (mtab.TabColor == string.Empty)
            {
                StringBuilder stringBuilder = new StringBuilder(4);
                Random rnd = new Random();
                while (true)
                {
                    stringBuilder.Clear();
                    int uint8_red = rnd.Next(0, 255);
                    int uint8_green = rnd.Next(0, 255);
                    int uint8_blue = rnd.Next(0, 255);
                    stringBuilder.Append("#");
                    stringBuilder.Append(uint8_red > 15 ? Convert.ToString(uint8_red, 16) : "0" + Convert.ToString(uint8_red, 16));
                    stringBuilder.Append(uint8_green > 15 ? Convert.ToString(uint8_green, 16) : "0" + Convert.ToString(uint8_green, 16));
                    stringBuilder.Append(uint8_blue > 15 ? Convert.ToString(uint8_blue, 16) : "0" + Convert.ToString(uint8_blue, 16));
                    if (!TryGetTabByColor(key, stringBuilder.ToString(), out MTabs oTab))
                    {
                        break;
                    }
                }

                // When a colour is generated, it is set on the caller's tab.
                mtab.TabColor = stringBuilder.ToString();
            }
            // Uses the same insert and read-back as the other overload, so mtab gets its TabID
            // only when true is returned.
            long id = -1;
            if (InsertNewTabs(key, mtab, out id))
            {
                mtab.TabID = id;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 处理单个item的插入到数据库
        /// </summary>
        /// <param name="mTabs"></param>
        /// <param name="tabid">插入成功后，返回给主调函数的插入新行数据库的TabID值（当插入失败时，返回-1）</param>
        /// <returns></returns>
        public static bool InsertNewTabs(DBKey key, MTabs mTabs, out long tabid)
        {
            // tabid stays -1 unless the read-back below finds a TabID.
            tabid = -1;
            var connection = ManagerConnection.GetSQLiteConnection(key);
            try
            {
                // A null tab throws, is logged by the catch below and ends as false.
                if (mTabs == null)
                    throw new Exception(BidEvents.Bll2836);
                var cmd = mDTabs.GetInsertNewTabCommand(connection, mTabs);
                // The second command reads back the tab row inserted last, which supplies the new
                // TabID.
                var cmdCheck = mDTabs.GetLastInsertTabCommand(connection);
                // The transaction is begun directly on the connection, not through
                // ManagerConnection with the key.
                DBSqliteConnection.BeginTransaction(connection);
                long tabnewid = -1;
                bool result = mDTabs.SynchroExec(connection, cmd);
                mDTabs.GetDataReader(connection, cmdCheck, (reader) =>
                {
                    // The commit happens inside the reader callback, before the read-back row is
                    // read.
                    DBSqliteConnection.CommitTransaction(connection);
                    if (reader.Read())
                    {
                        var obj = reader[MTabsBase.GetColumnString(ColumnName.ETabs.TabID)];
                        // A DBNull TabID leaves tabnewid at -1, which makes the method return
                        // false.
                        if (obj != DBNull.Value) tabnewid = (long)obj;
                    }
                });
                tabid = tabnewid;
                // Both steps must succeed. For example, if the insert succeeds but no row is read
                // back, the result is false and tabid is -1.
                return result && tabid != -1;
            }
            catch (Exception ex)
            {
                DBLog.DBSqliteLog.BLL.Print.Error(BidEvents.Bll2840, ex);
                // Any exception in the steps above rolls back the transaction begun on this
                // connection.
                DBSqliteConnection.RollBackTransaction(connection);
                return false;
            }
        }

        /// <summary>
        /// 删除单个Tab
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabid"></param>
        /// <returns></returns>
        public static bool DelTab(DBKey key, long tabid)
        {
            // Works only on Keyword tabs. A tab that is not found counts as already deleted and
            // gives true. A missing default tab gives false with nothing changed.
            MTabs delTabs = GetTabsByTabIDAndType(key, tabid, SogouEnum.TabType.Keyword);
            MTabs defaultTab = GetTabsByTabIDAndType(key, 0, SogouEnum.TabType.Keyword);
            if (delTabs == null)
                return true;
            if (defaultTab == null)
                return false;
            // The result of BBidKeyword.Update is not checked; DelTab returns the result of the
            // row delete.
            BBidKeyword.Update(key, delTabs.UUID, defaultTab.UUID);
            return Delete(key, tabid, SogouEnum.TabType.Keyword);
        }

        /// <summary>
        ///  同步线上表情
        /// </summary>
        /// <param name="key"></param>
        public static void SyncOnlineTabs(DBKey key)
        {
            try
            {
                // Forces GetAllTabs to reload from the database, so the comparison uses the
                // current rows and not a stale cache.
                ReloadMemTabs = true;
                List<MTabs> oCollTabOld = GetAllTabs(key);
                List<MTabs> newTabs = new List<MTabs>();
                List<MTabs> updateTabs = new List<MTabs>();
                List<long> delTabID = new List<long>();
                List<MTabs> onlineTabs = null;
                // Only Keyword tags are requested. If the API call fails, no local tab is
                // inserted, updated or deleted.
                if (GetOnlineTabs(key, out onlineTabs, SogouEnum.TabType.Keyword))
                {
                    foreach (var item in onlineTabs)
                    {
                        // Copies the existing UUID onto the online tab. The update then targets
                        // the stored row, and keywords, which store the UUID in Tabs, stay linked
                        // to it.
                        Action<MTabs, MTabs> updateCall = (mOnlineTab, mOldTab) =>
                        {
                            mOnlineTab.UUID = mOldTab.UUID;
                            updateTabs.Add(mOnlineTab);
                        };
                        // Online and local tabs are paired by TabID only. An online TabID with no
                        // local match is queued for insert.
                        MTabs oldTab = oCollTabOld.Find(oltab => oltab.TabID == item.TabID);
                        if (oldTab == null)
                        {
                            newTabs.Add(item);
                        }
                        else
                        {
                            // Tabs that compare equal through MTabs.Equals need no update and are
                            // skipped.
                            if (item.Equals(oldTab))
                            {
                                continue;
                            }
                            else
                            {
                                updateCall(item, oldTab);
                            }
                        }

                    }
                    // Any local tab other than the default tab whose TabID does not appear online
                    // is deleted. DelTab moves its keywords to the default tab first.
                    foreach (var item in oCollTabOld)
                    {
                        var tabOnline = onlineTabs.Find(el1 => el1.TabID == item.TabID);
                        if (tabOnline == null && item.TabID != 0)
                            delTabID.Add(item.TabID);
                    }
                    // Inserts run first, then updates, then deletions; none of their results are
                    // checked. ReloadMemTabs is still true from the start of this method, so the
                    // next cache read reloads these changes.
                    Insert(key, newTabs);
                    Update(key, updateTabs);
                    foreach (var item in delTabID)
                    {
                        int delid = (int)item;
                        DelTab(key, delid);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, joined to the event text.
                BidSogouLog.Bll.Print.Error(BidEvents.BidLog100003 + e.Message);
            }
        }

        /// <summary>
        /// 获取线上相应的表情
        /// </summary>
        /// <param name="tabs"></param>
        /// <param name="types"></param>
        public static bool GetOnlineTabs(DBKey key, out List<MTabs> tabs, params SogouEnum.TabType[] types)
        {
            // The key's Key value is converted to long to identify the account for the API call.
            Jwsem.sogouapi.Common.ApiResult<List<Jwsem.sogouapi.Model.ColorTagType>> result = APIServiceV2.GetOnlineTabs(key.Key.ToLong());
            tabs = new List<MTabs>();
            // A null result or a non-zero status returns false with tabs set to an empty list, not
            // null.
            if (result == null || result.status != 0)
                return false;
            List<Jwsem.sogouapi.Model.ColorTagType> tags = result.body;
            foreach (Jwsem.sogouapi.Model.ColorTagType item in tags)
            {
                // Tags whose type is not in types are dropped. An empty types array keeps every
                // tag.
                if (!HaveType((int)item.tagType, types))
                {
                    continue;
                }
                // tagValue becomes the TabID and tagValueDesc the name. The colour comes from
                // GetTabColor based on that TabID, not from the API.
                tabs.Add(new MTabs()
                {
                    TabID = item.tagValue,
                    TabName = item.tagValueDesc,
                    TabColor = GetTabColor(item.tagValue),
                    IDType = (SogouEnum.TabType)item.tagType
                });
            }
            return true;
        }

        /// <summary>
        /// A null or empty types array means no filter. For example HaveType(2) is true, while
        /// HaveType(2, Keyword) is true only if (int)Keyword equals 2.
        /// </summary>
        public static bool HaveType(int type, params SogouEnum.TabType[] types) {
            if (types == null || types.Length == 0)
                return true;
            foreach (var item in types)
            {
                if ((int)item == type)
                    return true;
            }
            return false;
        }



        /// <summary>
        /// 获取线上表情的颜色
        /// </summary>
        /// <param name="tabid"></param>
        /// <returns></returns>
        public static string GetTabColor(long tabid)
        {
            // TabIDs 1 to 5 map to fixed colour strings. Any other id, including the default 0,
            // gets an empty string.
            switch (tabid)
            {
                case 1:
                    return "#FF5959";
                case 2:
                    return "#FF9559";
                case 3:
                    return "#EFBA36";
                case 4:
                    return "#A9DE5F";
                case 5:
                    return "#59CDFF";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 为bidkeyword设置Tabs值
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="tabs"></param>
        public static void SetKeywordTabs(DBKey key, MBidKeyword keyword, long tabs)
        {
            // keyword.Tabs receives the tab's UUID, not its TabID. A tabid with no Keyword tab
            // falls back to the default tab with TabID 0.
            MTabs findTabs = GetTabsByTabIDAndType(key, tabs, SogouEnum.TabType.Keyword);
            if (findTabs == null)
            {
                MTabs defaultTab = GetTabsByTabIDAndType(key, 0, SogouEnum.TabType.Keyword);
                keyword.Tabs = defaultTab.UUID;
            }
            else
            {
                keyword.Tabs = findTabs.UUID;
            }
        }

        /// <summary>
        /// 将表情导入数据库
        /// </summary>
        /// <param name="mTabs"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static bool Insert(DBKey key, List<MTabs> mTabs)
        {
            try
            {
                // A null or empty list returns true without opening a connection.
                if (mTabs == null || mTabs.Count <= 0)//没有需要插入的数据
                    return true;
                List<ICommand> lstCmd = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(key);
                //遍历插入数据到链表中
                foreach (var item in mTabs)
                {
                    // A command is built for every tab first, and then all of them run in one
                    // SynchroExec call. New TabIDs are not read back into the items.
                    var cmd = mDTabs.GetInsertNewTabCommand(connection, item);
                    lstCmd.Add(cmd);
                }
                return mDTabs.SynchroExec(connection, lstCmd);
            }
            catch (Exception ex)
            {
                DBLog.DBSqliteLog.BLL.Print.Error(BidEvents.Bll2942, ex);
                return false;
            }
        }

        /// <summary>
        /// 根据tabid 和 type确认一个tab记录
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabid"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool Delete(DBKey key, long tabid, SogouEnum.TabType type)
        {
            // Both conditions are joined with And. For example, tabid 4 with type Keyword deletes
            // only the Keyword row with TabID 4, not a row of another type with the same TabID.
            return Delete(key, new List<SqlWhere>
            {
                new SqlWhere
                {
                    ColumnName = ColumnName.ETabs.TabID.ToString(),
                    Search = SearchSign.Equal,
                    Value = tabid,
                    Connection = ConnectionSign.And
                },
                new SqlWhere
                {
                    ColumnName = ColumnName.ETabs.IDType.ToString(),
                    Search = SearchSign.Equal,
                    Value = (int)type,
                }
            });
        }
    }
}
