/*
 * Business operations on tags stored in a per-account SQLite table, built on the base class's
 * GetList, Insert and Delete. Reads filter on TabID or TabColor through SqlWhere lists. The
 * creation methods pick a random hex color that no stored tag already uses, checking each
 * candidate with TryGetTabByColor. DelTab removes a tag inside a transaction, after moving the
 * keyword rules of every tag relation that contains it onto the relation for the remaining tags.
 * SyncOnlineTabs replaces all local tags and relations with the list fetched by GetOnlineTabs.
 * Most failures are logged and returned as false rather than thrown.
 */
using DBLog = Pro.BidSqlite.DBLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Pro.BidQH360.Common;
using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 
    /// 以下手动开发：
    /// 
    /// </summary>
    public class BTabs : BTabsBase
    {
        #region 公有方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MTabs> GetAllTabs(DBKey key)
        {
            // Called with only the key, so no filter is passed and every stored tag row is
            // returned.
            return BTabsBase.GetList(key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObservableCollection<MTabs> GetAllTabOCollection(DBKey key )
        {
            List<MTabs> tabs = GetAllTabs(key);

            // Find returns only the first tag whose color is exactly "#000000". FindAll below
            // leaves out every tag with that color, so any further "#000000" tags do not appear in
            // the result.
            MTabs mTab = tabs.Find(c => c.TabColor == "#000000");
            List<MTabs> types = tabs.FindAll(c => c.TabColor != "#000000");
            ObservableCollection<MTabs> tabslist = new ObservableCollection<MTabs>();
            if (mTab != null)
            {
                // The "#000000" tag is marked disabled and put at index 0. The other tags follow
                // in the order GetList returned them.
                mTab.IsEnabled = false;
                tabslist.Add(mTab);
            }
            if (types != null)
            {
                foreach (MTabs tmp in types)
                {
                    tabslist.Add(tmp);
                }
            }
            return tabslist;
        }
        /// <summary>
        /// 根据指定的颜色查询标签对象
        /// </summary>
        /// <param name="key"></param>
        /// <param name="color"></param>
        /// <param name="oTab"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryGetTabByColor(DBKey key, String color, out MTabs oTab)
        {
            oTab = null;
            List<SqlWhere> wheres = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    // The match is an exact equality on the stored color string, so "#0AC805" and
                    // "#0ac805" are different values. The generated colors below always use
                    // lowercase hex.
                    ColumnName = ETabs.TabColor.ToString(),
                    Search = SearchSign.Equal,
                    Value = color,

                }
            };
            List<MTabs> tabs = GetList(key, wheres);
            if (tabs != null && tabs.Count > 0)
            {
                // When several rows share the color, only the first one returned is used. With no
                // match, oTab stays null and the method returns false.
                oTab = tabs[0];
                return true;
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HaveTab(DBKey key, int tabid)
        {
            List<SqlWhere> wheres = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ETabs.TabID.ToString(),
                    Search = SearchSign.Equal,
                    Value = tabid,

                }
            };
            // Only the TabID column is requested, because the result is used just to test whether
            // any row exists.
            ETabs[] retrievecolumn = new ETabs[] { ETabs.TabID };
            List<MTabs> tabs = GetList(key, wheres, null, null, null, retrievecolumn);
            if (tabs != null && tabs.Count > 0)
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MTabs GetTabByColor(DBKey key, string tabcolor)
        {
            List<SqlWhere> wheres = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ETabs.TabColor.ToString(),
                    Search = SearchSign.Equal,
                    Value = tabcolor,

                }
            };
            // Only TabID is requested, so the returned model carries the id of the first tag with
            // this color, or null is returned when none has it.
            ETabs[] retrievecolumn = new ETabs[] { ETabs.TabID };
            List<MTabs> tabs = GetList(key, wheres, null, null, null, retrievecolumn);
            if (tabs != null && tabs.Count > 0)
            {
                return tabs[0];
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Edit(TaskCommand comm, DBKey akey, List<MTabs> updatemodels)
        {
            // The tag is set on a copy, so the caller's key is left unchanged.
            DBKey key = akey.Copy();
            key.Tag = "更新标签";
            bool success = true;
            try
            {

                // A command already cancelled before the start returns false without opening
                // anything.
                if (comm.IsCancel) return false;

                int totalCount = updatemodels.Count;
                int currCount = 0;
                SQLiteConnection cn = ManagerConnection.GetSQLiteConnection(key);
                if (updatemodels.Count > 0)
                {

                    try
                    {
                        foreach (MTabs model in updatemodels)
                        {
                            if (!success)
                            {
                                break;
                            }

                            if (comm.IsCancel)
                            {
                                break;
                            }
                            if (model.TabID > 0)
                            {
                                // Models with TabID <= 0 are skipped, but they still advance the
                                // progress count below. Each update matches rows whose TabID is in
                                // a one-element array holding the model's id.
                                BTabsBase.mDTabs.SynchroExec(cn, BTabsBase.mDTabs.GetUpdateCommand(cn, model, new List<SqlWhere>()
                                {
                                   new SqlWhere()
                                    {
                                        ColumnName = ETabs.TabID.ToString(),
                                        Connection = ConnectionSign.And,
                                        Search = SearchSign.In,
                                        Value = new long[]{model.TabID},
                                    },
                                }));
                            }

                            // Progress is reported after each model as (done, total). For example,
                            // three models report 1/3, 2/3 and 3/3 unless the loop stops early.
                            comm.Report(++currCount, totalCount, "更新标签 ", null);
                        }
                    }
                    catch (Exception ex)
                    {
                        BidQH360Log.Bll.Print.Error("执行【更新标签】出现异常：", ex);
                        success = false;
                    }
                }
                // An exception inside the loop leaves the loop, logs, and clears success. A
                // cancellation seen between models breaks out. Both cases give false even though
                // earlier updates may already have run.
                if (comm.IsCancel || !success)
                {
                    success = false;
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("执行【标签重命名】出现异常：", ex);
                success = false;
                return false;
            }
        }

        /// <summary>
        /// 插入新标签
        /// </summary>
        /// <param name="key"></param>
        /// <returns>返回实体类</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateNewTabs(DBKey key, MTabs mtab)
        {
            // Only an exactly empty color triggers generation. In that case a fresh model is built
            // in place of the one passed in, keeping none of its fields.
            if (mtab.TabColor == string.Empty)
            {

                MTabs oTab;
                StringBuilder sb = new StringBuilder(4);
                Random rand = new Random();
                do
                {
                    sb.Clear();
                    // Each component is drawn from 0 to 254 and written as two lowercase hex
                    // digits, padded with "0" when 15 or less. The order is red, blue, green; for
                    // example red 10, blue 200, green 5 gives "#0ac805".
                    int red = rand.Next(0, 255);
                    int blue = rand.Next(0, 255);
                    int green = rand.Next(0, 255);
                    sb.Append("#");
                    sb.Append(red > 0xf ? Convert.ToString(red, 16) : "0" + Convert.ToString(red, 16));
                    sb.Append(blue > 0xf ? Convert.ToString(blue, 16) : "0" + Convert.ToString(blue, 16));
                    sb.Append(green > 0xf ? Convert.ToString(green, 16) : "0" + Convert.ToString(green, 16));

                } while (TryGetTabByColor(key, sb.ToString(), out oTab));

                // The loop above ended only when no stored tag had this color, so the new tag's
                // color is unique among the stored tags at the time of checking.
                mtab = new MTabs()
                {
                    TabName = string.Empty,
                    TabColor = sb.ToString(),   /*默认值*/
                    IDType = QH360Enum.TabType.Keyword,
                };
            }
            long newTabID = -1;
            // On success the database id read back after the insert is written onto the model, so
            // callers can use mtab.TabID. On failure the method returns false.
            if (InsertNewTabs(key, mtab, out newTabID))
            {
                mtab.TabID = newTabID;
                return true;
            }
            else
            {
                return false;
            }


        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InsertNewTabs(DBKey key, MTabs mTabs, out long tabid)
        {
            tabid = -1;
            DbConnection cn = ManagerConnection.GetSQLiteConnection(key);
            try
            {
                // A null model throws into the catch below, which logs it and returns false.
                if (mTabs == null)
                    throw new Exception("传递过来的参数列表为空！");
                //在插入新标签后获得标签id
                ICommand command = mDTabs.GetInsertNewTabCommand(cn, mTabs);
                // The id is read through a separate query run after the insert command, on the
                // same connection object.
                ICommand comman = mDTabs.GetLastInsertTabCommand(cn);
                long tabnewid = -1;
                bool success = mDTabs.SynchroExec(cn, command);
                // Only the first row is read. A DBNull value leaves tabnewid at -1, and the
                // returned value is cast directly to long.
                mDTabs.GetDataReader(cn, comman, delegate (DbDataReader reader)
                {
                    if (reader.Read())
                    {
                        object o = reader[MTabsBase.GetColumnString(ETabs.TabID)];
                        if (o != DBNull.Value)
                            tabnewid = (long)o;
                    }

                }

                );
                tabid = tabnewid;
                // Both conditions must hold: the insert must report success and an id other than
                // -1 must have been read. For example, a successful insert with no readable id
                // still returns false.
                return success && tabid != -1;
            }
            catch (Exception ex)
            {
                DBLog.DBSqliteLog.BLL.Print.Error("在内部插入新标签出现问题:", ex);
                return false;
            }




        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InsertNewTabs(DBKey key, MTabs mTabs)
        {
            DbConnection cn = ManagerConnection.GetSQLiteConnection(key);

            try
            {
                if (mTabs == null)
                    throw new Exception("传递过来的参数列表为空！");
                // Unlike the overload above, no id is read back, so the model's TabID is not
                // updated.
                ICommand command = mDTabs.GetInsertNewTabCommand(cn, mTabs);
                return mDTabs.SynchroExec(cn, command);

            }
            catch (Exception ex)
            {
                DBLog.DBSqliteLog.BLL.Print.Error("在内部插入新标签出现问题:", ex);
                return false;
            }




        }
        /// <summary>
        /// 以指定的标签id插入一个随机颜色的新标签
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabid"></param>
        /// <param name="tabs"></param>
        /// <returns></returns>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateNewTabs(DBKey key, int tabid, out MTabs tabs)
        {
            tabs = null;


            StringBuilder sb = new StringBuilder(4);
            Random rand = new Random();
            // The out parameter is reused as the lookup target for each candidate color. It is
            // overwritten by the new model once a free color is found.
            do
            {
                sb.Clear();
                int red = rand.Next(0, 255);
                int blue = rand.Next(0, 255);
                int green = rand.Next(0, 255);
                sb.Append("#");
                sb.Append(red > 0xf ? Convert.ToString(red, 16) : "0" + Convert.ToString(red, 16));
                sb.Append(blue > 0xf ? Convert.ToString(blue, 16) : "0" + Convert.ToString(blue, 16));
                sb.Append(green > 0xf ? Convert.ToString(green, 16) : "0" + Convert.ToString(green, 16));

            } while (TryGetTabByColor(key, sb.ToString(), out tabs));

            // The caller supplies TabID explicitly. The name stays empty and the type is always
            // Keyword.
            tabs = new MTabs()
            {
                TabID = tabid,
                TabName = string.Empty,
                TabColor = sb.ToString(),   /*默认值*/
                IDType = QH360Enum.TabType.Keyword,
            };

            // The inserted model is handed back through the out parameter.
            Insert(key, tabs);
            return true;

        }
        /// <summary>
        /// 测试新增一个新标签
        /// </summary>
        /// <param name="key"></param>
        /// <returns>true表示新增成功，false表示新增失败</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateNewTabs(DBKey key, int tabid)
        {


            StringBuilder sb = new StringBuilder(4);
            Random rand = new Random();
            int red, blue, green;
            MTabs oTab;
            do
            {
                sb.Clear();
                red = rand.Next(0, 255);
                blue = rand.Next(0, 255);
                green = rand.Next(0, 255);
                sb.Append("#");
                sb.Append(red > 0xf ? Convert.ToString(red, 16) : "0" + Convert.ToString(red, 16));
                sb.Append(blue > 0xf ? Convert.ToString(blue, 16) : "0" + Convert.ToString(blue, 16));
                sb.Append(green > 0xf ? Convert.ToString(green, 16) : "0" + Convert.ToString(green, 16));

            } while (TryGetTabByColor(key, sb.ToString(), out oTab));

            // Same generation as the overload above, but the model is not returned. The caller
            // knows only the tabid it passed in.
            MTabs mTabs = new MTabs()
            {
                TabID = tabid,
                TabName = string.Empty,
                TabColor = sb.ToString(),   /*默认值*/
                IDType = QH360Enum.TabType.Keyword,
            };
            Insert(key, mTabs);

            return true;



        }



        /// <summary>
        /// 删除指定标签id的所有标签关系与标签
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tabid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DelTab(DBKey key, long tabid)
        {
            DbConnection cn = ManagerConnection.GetSQLiteConnection(key);

            try
            {

                // Every exit path below either rolls back or commits this transaction, including
                // the catch.
                DBSqliteConnection.BeginTransaction(cn);

                //根据标签获得标签关系列表
                List<MTabRelation> tabrels = BTabRelation.GetTabRelationHaveTab(key, tabid);

                //根据标签关系列表封装出标签关系的id列表
                List<long> tabrelsid = new List<long>();
                // The id list built here is not read later. Each relation is handled from tabrels
                // directly in the following loop.
                foreach (MTabRelation model in tabrels)
                    tabrelsid.Add(model.TabRelationID);


                //featrue1：根据标签关系id列表更新对应表BidKeywordRules中指向的标签关系
                foreach (MTabRelation model in tabrels)
                {


                    //根据当前标签关系id,获得标签id列表+先去的当前标签
                    List<long> tabids = BTabRelation.GetTabIdsByTabRelation(key, model.TabRelationID);
                    // The relation's tag set without the tag being deleted. An empty set becomes
                    // {0}, the default group, so GetTabRelationByTabs always receives at least one
                    // id.
                    tabids.Remove(tabid);

                    //空集转换为默认分组的标签组合
                    if (tabids.Count == 0)
                        tabids.Add(0L);


                    //根据去除当前标签的标签组合查询新的名称组合标签,
                    MTabRelation newRel = BTabRelation.GetTabRelationByTabs(key, tabids);


                    //如果查询出来的新标签关系==-1则表示，没有找到对应的标签关系，则执行标签id的删除操作BTabRelation.DeleteRule
                    if (newRel.TabRelationID == -1)
                    {
                        // When no relation exists for the remaining tags (id -1), only this tag's
                        // row of the relation is deleted. Rules keep pointing at the same relation
                        // id.
                        if (!BTabRelation.Delete(key, model.TabRelationID, tabid))
                        {
                            DBSqliteConnection.RollBackTransaction(cn);
                            return false;
                        }

                        continue;
                    }

                    //否则执行删除关联表，再更新对应表BidKeywordRules中的标签关系的操作


                    //根据当前标签关系，查询对应的行结果
                    List<MBidKeywordRules> rules = BBidKeywordRules.GetRuleByRel(key, model.TabRelationID);


                    //更新这些查询出来的行对应的标签关系列，及标签数量字段
                    foreach (MBidKeywordRules rule in rules)
                    {
                        // Rules are moved to the relation for the remaining tags. For example, if
                        // relation 7 holds tags {3,5} and tag 3 is deleted, rules on 7 move to the
                        // relation for {5} with TabNum 1. If relation 7 held only {3}, the set
                        // becomes {0} and TabNum becomes 0.
                        rule.Tabs = newRel.TabRelationID;

                        if (tabids.Count == 1 && tabids[0] == 0)
                            rule.TabNum = 0;
                        else
                            rule.TabNum = tabids.Count;
                    }


                    //在这里执行update操作，提交数据
                    if (rules.Count > 0)
                    {
                        /*如果全部成功则执行后续代码*/
                        if (!BBidKeywordRules.Update(key, rules))
                        {
                            // Any failed rule update rolls back every change made so far for all
                            // relations.
                            DBSqliteConnection.RollBackTransaction(cn);
                            return false;
                        }

                    }


                    //如果已经查到了更新后的标签关系，则把之前移除的标签加回，然后执行标签关系的删除操作
                    tabids.Add(tabid);

                    // The deleted tag is added back so that the rows for every tag of the old
                    // relation are removed. For example, relation 7 loses its rows for {5,3}.
                    if (!BTabRelation.Delete(key, model.TabRelationID, tabids))
                    {
                        DBSqliteConnection.RollBackTransaction(cn);
                        return false;
                    }

                }

                /*最后执行标签表中当前标签的删除操作*/			//feature3:最后删除标签表中的此标签对应记录
                BTabs.Delete(key, new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        // The tag row itself is removed last, after no relation references it. The
                        // result of this delete is not checked before commit.
                        ColumnName = ETabs.TabID.ToString(),
                        Search = SearchSign.Equal,
                        Value = tabid,

                    }

                });


                // Commit happens only after every relation has been handled without a failed
                // delete or update.
                DBSqliteConnection.CommitTransaction(cn);
                return true;
            }
            catch (Exception ex)
            {


                // Rolling back here also covers exceptions thrown by any of the helper calls
                // above.
                DBSqliteConnection.RollBackTransaction(cn);

                BidQH360Log.Bll.Print.Error("删除标签记录失败：" + ex.Message);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SyncOnlineTabs(DBKey key)
        {
            try
            {
                List<MTabs> tabs;
                // If the fetch fails, nothing local is touched and false is returned.
                if (!GetOnlineTabs(key, out tabs))
                    return false;
                // Every local relation and tag is cleared only after the online tags are fetched.
                BTabRelationBase.Delete(key, new List<SqlWhere>());
                // After all relations are cleared, the row with TabRelationID 0 and TabID 0 is put
                // back; 0 is the id DelTab uses for the default group.
                BTabRelationBase.Insert(key, new MTabRelation()
                {
                    TabRelationID = 0,
                    TabID = 0
                });
                // The tag table is emptied and refilled with exactly the fetched list, so local
                // tags without an online counterpart are lost.
                BTabsBase.Delete(key, new List<SqlWhere>());
                BTabsBase.Insert(key, tabs);

                return true;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("[SyncOnlineTabs]" + ex.Message);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetOnlineTabs(DBKey key, out List<MTabs> tabs)
        {
            // The list starts empty, so callers get an empty list rather than null when the
            // request fails.
            tabs = new List<MTabs>();

            /*加载网络标签列表*/
            Jwsem.qh360api.Common.APIAuthHeader authHeader = AppGlobal.GetAuthHeader(key.Key.ToLong());
            // The auth header is looked up from the account key parsed as a long.
            Jwsem.qh360api.Api.TagService comServiceRules = new Jwsem.qh360api.Api.TagService(authHeader);
            Jwsem.qh360api.Common.APIResult<Jwsem.qh360api.Model.MTagInfo.TagsRsp> tgsRet = comServiceRules.getList();
            // False is returned for a null result or any status other than UEC_SUCCESS.
            if (tgsRet != null && tgsRet.status == Jwsem.qh360api.Common.ResultStatus.UEC_SUCCESS)
            {
                foreach (var tag in tgsRet.body.tagList)
                {
                    // Online ids and titles are kept as they are. The importance flag chooses
                    // between the two enum colors, with 1 meaning important.
                    tabs.Add(new MTabs()
                    {
                        TabID = tag.id,
                        TabName = tag.title,
                        TabColor = tag.is_important == 1 ? EnumColor.colorImportant : EnumColor.colorNormal,
                        IDType = QH360Enum.TabType.Keyword,
                    });
                }


                return true;
            }
            else
            {
                return false;
            }


        }

        #endregion
    }
}
