/*
 * Reads, creates, updates and deletes tab rows, each known by a TabID and a "#rrggbb" colour
 * string, using the inherited GetList, Insert and Delete helpers and the mDTabs command builders.
 * The creation methods draw random colours until TryGetTabByColor finds no row with that colour,
 * and then either insert the tab or hand it back unsaved. Edit applies a batch of updates inside
 * one transaction and reports progress through the TaskCommand. DelTab first moves tab relations
 * and keyword rules off the tab being removed, then deletes its row, all in one transaction on the
 * key's connection.
 */
using Pro.BidShenma.Common;
using Pro.BidShenma.BidManager.Enum;
using Pro.Model.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TabType = Pro.Model.Enum.ShenmaEnum.TabType;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    public class BTabs : BTabsBase
    {
        #region 方法


        #region 公有方法

        /// <summary>
        /// 获得所有的tab
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MTabs> GetAllTabs(DBKey key)
        {
            // A null condition list asks GetList for rows with no where filter.
            return GetList(key, null);
        }

        /// <summary>
        /// 获得所有的tab
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<MTabs> GetAllTabOCollection(DBKey key)
        {
            // The rows are copied one by one into a fresh ObservableCollection, so changes made to
            // that collection later do not touch the list GetAllTabs returned.
            var models = GetAllTabs(key);
            var oTabs = new ObservableCollection<MTabs>();
            foreach (var model in models)
                oTabs.Add(model);
            return oTabs;
        }

        /// <summary>
        /// 根据颜色获得浏览器tab
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryGetTabByColor(DBKey key, string color, out MTabs oTab)
        {
            // oTab stays null whenever false is returned, so callers can test either the result or
            // the out value.
            oTab = null;
            var swheres = new List<SqlWhere>()
                {
                    new SqlWhere{ColumnName = ColumnName.ETabs.TabColor.ToString(),Search =SearchSign.Equal,Value =color}
                };
            var models = GetList(key, swheres);
            if (models != null && models.Count > 0)
            {
                // If several rows share the colour, only the first row GetList returns is used.
                oTab = models[0];
                return true;
            }
            return false;
        }

        #region 是否有该tab

        /// <summary>
        /// 根据tab的ID判断是否存在tab
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <param name="tabid">tabid</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HaveTab(DBKey key, int tabid)
        {
            var swheres = new List<SqlWhere>()
                {
                    new SqlWhere{ColumnName = ColumnName.ETabs.TabID.ToString(),Search =SearchSign.Equal,Value =tabid}
                };
            // Same TabID equality filter as the colour lookups, but with the extra GetList
            // arguments also used by GetTabByColor; only whether any row came back matters.
            var models = GetList(key, swheres, null, null, null, ColumnName.ETabs.TabID);
            if (models != null && models.Count > 0)
                return true;
            return false;
        }

        #endregion

        #region 获得浏览器标签

        /// <summary>
        /// 根据颜色获得对应的浏览器tab
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <param name="tabcolor">浏览器tabcolor</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MTabs GetTabByColor(DBKey key, string tabcolor)
        {
            var swheres = new List<SqlWhere>()
                {
                    new SqlWhere{ColumnName = ColumnName.ETabs.TabColor.ToString(),Search =SearchSign.Equal,Value =tabcolor}
                };
            // Returns the first matching row, or null when none match or GetList returns null.
            var models = GetList(key, swheres, null, null, null, ColumnName.ETabs.TabID);
            if (models != null && models.Count > 0)
                return models[0];
            return null;
        }

        #endregion

        #region 修改
        /// <summary>
        /// 根据TabID批量修改
        /// </summary>
        /// <param name="comm">TaskCommand</param>
        /// <param name="akey">数据库连接</param>
        /// <param name="updatemodels">modles</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Edit(TaskCommand comm, DBKey akey, List<MTabs> updatemodels)
        {
            var taskResult = true;
            // The transaction is begun, used and ended on the key returned by Copy with its Tag
            // set, not on akey; GetSQLiteConnection and every transaction call below use that same
            // key.
            DBKey key = akey.Copy();
            key.Tag = "非事务中数据库连接";
            try
            {
                // Cancelling before the batch starts returns false before any connection or
                // transaction is touched.
                if (comm.IsCancel)
                {
                    return false;
                }
                // Count is read before the transaction opens, so a null list throws here, is
                // caught by the outer handler and gives false with no transaction begun.
                int totalcount = updatemodels.Count, currentcount = 0;
                var connection = ManagerConnection.GetSQLiteConnection(key);
                ManagerConnection.BeginTransaction(key);
                if (updatemodels.Count > 0)
                {
                    // Every loop body takes the same lock, so only one item runs at a time; this
                    // keeps currentcount, taskResult and the shared connection from being used by
                    // two threads at once.
                    var editLock = new object();
                    Parallel.ForEach(updatemodels, updatemodel =>
                    {
                        lock (editLock)
                        {
                        try
                        {
                            // Once one update has failed, later items return at once, leaving
                            // taskResult false for the rollback below.
                            if (!taskResult)
                            {
                                return;
                            }

                            if (comm.IsCancel)
                            {
                                return;
                            }
                            var swheres = new List<SqlWhere>();
                            // The filter matches on TabID using SearchSign.Be with a one-element
                            // array holding the model's own id, so each command targets one row.
                            var swhere = new SqlWhere
                            {
                                ColumnName = ColumnName.ETabs.TabID.ToString(),
                                Connection = ConnectionSign.And,
                                Search = SearchSign.Be,
                                Value = new long[] { updatemodel.TabID }
                            };
                            swheres.Add(swhere);
                            // The counter is raised before the update runs, so the third item
                            // reports 3 of 10 for a 10-item batch.
                            currentcount++;
                            var command = mDTabs.GetUpdateCommand(connection, updatemodel, swheres);
                            mDTabs.SynchroExec(connection, command);
                            comm.Report(currentcount, totalcount); //传进度
                        }
                        catch (Exception ex)
                        {
                            BidShenmaLog.Bll.Print.Error("批量修改Tab异常：", ex);
                            // A failure is logged and recorded but not rethrown, so the rest of
                            // the batch stops and the transaction is rolled back after the loop.
                            taskResult = false;
                        }
                        }
                    });
                }
                // Any cancellation during the loop or any failed item rolls back every update made
                // so far; an empty list reaches the commit with nothing changed and returns true.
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
                // This handler logs the error and returns false; it does not call
                // RollBackTransaction.
                BidShenmaLog.Bll.Print.Error("批量修改Tab异常：", ex);
                taskResult = false;
                return false;
            }
        }
        #endregion

        #region 新建

        #region CreateNewTabs
        /// <summary>
        /// 根据tab颜色判断是否存在，不存在则重新生成一个
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <param name="tabs">新生成的浏览器Tab</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateNewTabs(DBKey key, out MTabs tabs)
        {
            tabs = null;
            var builder = new System.Text.StringBuilder(4);
            var r = new Random();
            while (true)
            {
                builder.Clear();
                // Random.Next excludes its upper bound, so each channel falls in 0..254.
                var red = r.Next(0, 255);
                var green = r.Next(0, 255);
                var blue = r.Next(0, 255);
                builder.Append("#");
                // Each channel becomes two lowercase hex digits: 10 gives "a", padded to "0a"; 200
                // gives "c8"; so red 10, green 200, blue 254 builds "#0ac8fe".
                builder.Append(red > 15 ? Convert.ToString(red, 16) : "0" + Convert.ToString(red, 16));
                builder.Append(green > 15 ? Convert.ToString(green, 16) : "0" + Convert.ToString(green, 16));
                builder.Append(blue > 15 ? Convert.ToString(blue, 16) : "0" + Convert.ToString(blue, 16));
                MTabs updatetab;
                // The loop ends only when no stored tab already has this colour; there is no retry
                // limit.
                if (!TryGetTabByColor(key, builder.ToString(), out updatetab)) //是flase及没有存在相同的tab
                {
                    //将生成的Tab插至数据库
                    break;
                }
            }
            // The new tab is built with an empty name, the free colour and TabType.Keyword; its
            // TabID is filled in only after the insert reports an id.
            tabs = new MTabs
            {
                TabName = string.Empty,
                TabColor = builder.ToString(),
                IDType = TabType.Keyword
            };
            long tabid = -1;
            // On a failed insert the method returns false, but tabs still holds the unsaved model
            // with its default TabID.
            if (InsertNewTabs(key, tabs, out tabid))
            {
                tabs.TabID = tabid;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 根据tab颜色判断是否存在，不存在则重新生成一个
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <param name="mtab">新生成的浏览器Tab</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateNewTabs(DBKey key, MTabs mtab)
        {
            

            // A colour is generated only when TabColor equals string.Empty; a null or non-empty
            // colour is inserted unchanged and is not checked for duplicates.
            if (mtab.TabColor == string.Empty)
            {
                var builder = new System.Text.StringBuilder(4);
                var r = new Random();
                while (true)
                {
                    builder.Clear();
                    var red = r.Next(0, 255);
                    var green = r.Next(0, 255);
                    var blue = r.Next(0, 255);
                    builder.Append("#");
                    builder.Append(red > 15 ? Convert.ToString(red, 16) : "0" + Convert.ToString(red, 16));
                    builder.Append(green > 15 ? Convert.ToString(green, 16) : "0" + Convert.ToString(green, 16));
                    builder.Append(blue > 15 ? Convert.ToString(blue, 16) : "0" + Convert.ToString(blue, 16));
                    MTabs updatetab;
                    if (!TryGetTabByColor(key, builder.ToString(), out updatetab)) //是flase及没有存在相同的tab
                    {
                        //将生成的Tab插至数据库
                        break;
                    }
                }
                mtab.TabColor = builder.ToString();

            }
            long tabid = -1;
            // On success the model passed in gets the id read back after the insert; on failure
            // its TabID is not changed.
            if (InsertNewTabs(key, mtab, out tabid))
            {
                mtab.TabID = tabid;
                return true;
            }
            return false;
        }
        #endregion

        #region InsertNewTabs

        /// <summary>
        /// 插入新的Tab新T
        /// </summary>
        /// <param name="key"></param>
        /// <param name="mTabs"></param>
        /// <param name="tabid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InsertNewTabs(DBKey key, MTabs mTabs, out long tabid)
        {
            // tabid is -1 whenever the method returns false, including when the insert throws.
            tabid =  -1 ;
            var connection = ManagerConnection.GetSQLiteConnection(key);
            try
            {
                // A null model throws inside the try, so it is logged and gives false instead of
                // reaching the caller.
                if (mTabs == null) throw new Exception("MTab不能为空！");
                var commandInsert = mDTabs.GetInsertNewTabCommand(connection, mTabs);
                var commandSelect = mDTabs.GetLastInsertTabCommand(connection);
                var tabnewid = -1;
                var result = mDTabs.SynchroExec(connection, commandInsert);
                // A second command runs after the insert; the first column of its first row, when
                // present and not DBNull, becomes the new id through Convert.ToInt32.
                mDTabs.GetDataReader(connection, commandSelect, reader =>
                {
                    if (reader.Read())
                    {
                        var rowid = reader[0];
                        if (rowid != DBNull.Value) tabnewid = Convert.ToInt32(rowid);
                    }
                });
                tabid = tabnewid;
                // True needs both a successful insert and an id read back; an insert whose id read
                // finds no row still gives false.
                return result && tabid != -1; 
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("插入新的Tab异常", ex);
                return false;
            }
        }



        #endregion

        #region CreateNewTabs 

        /// <summary>
        /// 根据tab颜色判断是否存在，不存在则重新生成一个(快捷搜索创建用)
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <param name="tabid">tabid</param>
        /// <param name="tabs">新生成的浏览器Tab</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateNewTabs(DBKey key, int tabid, out MTabs tabs)
        {
            tabs = null;
            var builder = new System.Text.StringBuilder(4);
            var r = new Random();
            while (true)
            {
                builder.Clear();
                var red = r.Next(0, 255);
                var green = r.Next(0, 255);
                var blue = r.Next(0, 255);
                builder.Append("#");
                builder.Append(red > 15 ? Convert.ToString(red, 16) : "0" + Convert.ToString(red, 16));
                builder.Append(green > 15 ? Convert.ToString(green, 16) : "0" + Convert.ToString(green, 16));
                builder.Append(blue > 15 ? Convert.ToString(blue, 16) : "0" + Convert.ToString(blue, 16));
                MTabs updatetab;
                if (!TryGetTabByColor(key, builder.ToString(), out updatetab)) //是flase及没有存在相同的tab
                {
                    //将生成的Tab插至数据库
                    break;
                }
            }
            // The caller's tabid is written into the model, so no id is read back from the
            // database.
            tabs = new MTabs
            {
                TabID = tabid,
                TabName = string.Empty,
                TabColor = builder.ToString(),
                IDType = TabType.Keyword
            };
            // The return value of Insert is not checked, so this overload returns true in every
            // case that does not throw.
            Insert(key, tabs);
            return true;
        }


        /// <summary>
        /// 根据tab颜色判断是否存在，不存在则重新生成一个(快捷搜索创建用)
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <param name="tabid">tabid</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateNewTabs(DBKey key, int tabid)
        {
            var builder = new System.Text.StringBuilder(4);
            var r = new Random();
            while (true)
            {
                builder.Clear();
                var red = r.Next(0, 255);
                var green = r.Next(0, 255);
                var blue = r.Next(0, 255);
                builder.Append("#");
                builder.Append(red > 15 ? Convert.ToString(red, 16) : "0" + Convert.ToString(red, 16));
                builder.Append(green > 15 ? Convert.ToString(green, 16) : "0" + Convert.ToString(green, 16));
                builder.Append(blue > 15 ? Convert.ToString(blue, 16) : "0" + Convert.ToString(blue, 16));
                MTabs updatetab;
                if (!TryGetTabByColor(key, builder.ToString(), out updatetab)) //是flase及没有存在相同的tab
                {
                    //将生成的Tab插至数据库
                    break;
                }
            }

            // Same colour search and model as the out overload, but the new tab is not handed
            // back; only true is returned, whatever Insert does.
            var tabs = new MTabs
            {
                TabID = tabid,
                TabName = string.Empty,
                TabColor = builder.ToString(),
                IDType = TabType.Keyword
            };
            Insert(key, tabs);
            return true;
        }
        #endregion

        #region GetNewTabs

        /// <summary>
        /// 获取不相同的tab以及浏览器Tab的颜色(暂时用作三网盟之间不同tab传输时调用)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="existTagColor">传过来的标签颜色是否存在(方法)</param>
        /// <param name="wdelExistTagColor">传过来的五度标签颜色是否存在(方法)</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MTabs GetNewTabs(DBKey key, Func<string, bool> existTagColor, Func<string, bool> wdelExistTagColor)
        {
            var builder = new System.Text.StringBuilder(4);
            var r = new Random();
            while (true)
            {
                    builder.Clear();
                    var red = r.Next(0, 255);
                    var green = r.Next(0, 255);
                    var blue = r.Next(0, 255);
                    builder.Append("#");
                    builder.Append(red > 15
                        ? Convert.ToString(red, 16)
                        : "0" + Convert.ToString(red, 16));
                    builder.Append(green > 15
                        ? Convert.ToString(green, 16)
                        : "0" + Convert.ToString(green, 16));
                    builder.Append(blue > 15
                        ? Convert.ToString(blue, 16)
                        : "0" + Convert.ToString(blue, 16));

                // A colour is rejected and redrawn when wdelExistTagColor is given and returns
                // true; a null callback skips that check.
                if (wdelExistTagColor == null || wdelExistTagColor != null && !wdelExistTagColor(builder.ToString()))
                {
                    MTabs mtab;
                    if (!TryGetTabByColor(key, builder.ToString(), out mtab))
                    {
                        // After the database check, existTagColor has the final say: a null
                        // callback accepts the colour, otherwise it must return false.
                        if (existTagColor == null)
                        {
                            break;
                        }
                        if (!existTagColor(builder.ToString()))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // Jumps straight to the next random colour without querying the database.
                    continue;
                }
            }
            // Nothing is written here; TabID -1 is the same value InsertNewTabs uses when no id
            // was read.
            return new MTabs
            {
                TabID = -1,
                TabName = string.Empty,
                TabColor = builder.ToString(),
                IDType = TabType.Keyword
            };
        }
        #endregion

        #endregion

        #region 删除
        /// <summary>
        /// 根据tabid删除该tab
        /// </summary>
        /// <param name="key">DBKey</param>
        /// <param name="tabid">资源库的tabid</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DelTab(DBKey key, long tabid)
        {
            // The transaction here is begun, rolled back and committed on the connection object
            // through DBSqliteConnection, not through the key as in Edit.
            var connection = ManagerConnection.GetSQLiteConnection(key);
            try
            {
                Pro.BidSqlite.DBSqliteConnection.BeginTransaction(connection);

                //获得包含该tab的tabRelation，然后将含有该tab的组合整合
                var tabrelations = BTabRelation.GetTabRelationHaveTab(key, tabid);
                var tabrelID = new List<long>();
                foreach (var tabrelation in tabrelations)
                    tabrelID.Add(tabrelation.TabRelationID);
                foreach (var tabrelation in tabrelations)
                {
                    // For each relation that contains the tab, its tab-id list is fetched and the
                    // deleted id is taken out.
                    var tabs = BTabRelation.GetTabIdsByTabRelation(key, tabrelation.TabRelationID); //获得组合里的所有tabid
                    tabs.Remove(tabid);
                    if(tabs.Count==0)
                        tabs.Add(0);
                    #region 组合和规则里的数量更新
                    //更新数据
                    //1.文件TabRelation里的组合(有则用，无则删除)
                    //2.规则里的组合

                    //删除该tab时，如果该tab在组合里为一个tab，则界面只会有一个组合empty，但该tabrelation组合在文件和库里存在，该组合下的规则与empty对应
                    //1.文件TabRelation里的组合(有则用，无则删除)
                    var tabrelation1 = BTabRelation.GetTabRelationByTabs(key, tabs);
                    // TabRelationID -1 means no relation matches the remaining tabs, so the old
                    // relation is deleted by relation id and the deleted tab id.
                    if (tabrelation1.TabRelationID == -1)
                    {
                        if (!BTabRelation.Delete(key, tabrelation.TabRelationID, tabid))
                        {
                            Pro.BidSqlite.DBSqliteConnection.RollBackTransaction(connection);
                            return false;
                        }
                            
                    }
                    else
                    {
                        //2.规则里的组合
                        var rules = BBidKeywordRules.GetRuleByRel(key, tabrelation.TabRelationID);
                        // Rules on the old relation are moved to the matching relation. For
                        // example, when tab 7 is deleted from {3, 7} and a relation for {3}
                        // exists, each rule gets that relation's id and TabNum 1.
                        foreach (var rule in rules)
                        {
                            rule.Tabs = tabrelation1.TabRelationID;
                            if (tabs.Count == 1&& tabs[0]==0)
                                rule.TabNum = 0;
                            else
                                rule.TabNum = tabs.Count;
                        }
                        // Update is called only when there are rules to move, and a failed update
                        // rolls back everything done so far.
                        if (rules.Count > 0)
                        {
                            //修改相关字段
                            if (!BBidKeywordRules.Update(key, rules))
                            {
                                Pro.BidSqlite.DBSqliteConnection.RollBackTransaction(connection);
                                return false;
                            }
                        }

                        // The deleted id is put back so the old relation is deleted with its full
                        // tab list, such as {3, 7} in the example above.
                        tabs.Add(tabid);
                        if (!BTabRelation.Delete(key, tabrelation.TabRelationID, tabs))
                        {
                            Pro.BidSqlite.DBSqliteConnection.RollBackTransaction(connection);
                            return false;
                        }
                    }




                    #endregion

                }
                // The tab row is deleted only after every relation has been handled; this call's
                // result is not checked before the commit.
                BTabs.Delete(key, new List<SqlWhere>()
                {
                    new SqlWhere(){ColumnName = ColumnName.ETabs.TabID.ToString(),Search = SearchSign.Equal,Value=tabid}
                });
                // Commit happens only when every relation step succeeded; each failed step above
                // has already rolled back and returned false.
                DBSqliteConnection.CommitTransaction(connection);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception undoes all relation, rule and tab changes made in this call, and
                // only the exception message is logged.
                DBSqliteConnection.RollBackTransaction(connection);
                BidShenmaLog.Bll.Print.Error("删除Tab表异常：" + ex.Message);
                return false;
            }
        }
        #endregion
        #endregion

        #endregion
    }
}
