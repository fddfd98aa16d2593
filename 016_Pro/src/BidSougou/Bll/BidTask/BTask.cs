/*
 * Manages the queue of keyword bidding tasks kept in a SQLite task database, next to per-account
 * keyword rule databases. StartBidding reads keyword rules, prepares a task row for each keyword
 * that has none, and inserts those rows while resetting the rules under transactions on both
 * connections. GetRecentlyTask picks the next due ready task by priority and begin time.
 * GetMBidRunTask joins that task with its rule and account config, then marks both as running.
 * FinishBidTask, the pause and offline paths and the restart path delete task rows, and the last
 * two do so only after the matching rule update succeeds; every query is built as a SqlWhere list
 * and run through the DTask data object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidSogou.Dal.BidTask;
using Pro.BidSqlite;
using Pro.Bidding.Enum;
using System.Data.Common;
using Pro.BidSogou.Dal.BidData;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Common;
using Pro.BidSogou.Model.BidData;
using Pro.Bidding.SQLite;
using Pro.Common;
using Pro.BidSogou.Model.BidTask;
using Pro.BidSogou.Model.BidTaskRecord;
using ColumnName = Pro.BidSogou.Model.BidTask.ColumnName;
using ECompleteStatus = Pro.Bidding.Enum.BidEnum.ECompleteStatus;
using EBiddingStatus = Pro.Bidding.Enum.BidEnum.EBiddingStatus;
using EBiddingPause = Pro.Bidding.Enum.BidEnum.EBiddingPause;
using EBiddingWays = Pro.Bidding.Enum.BidEnum.EBiddingWays;
using EPriority = Pro.Bidding.Enum.BidEnum.EPriority;
using EPasueType = Pro.Bidding.Enum.BidEnum.EPasueType;

namespace Pro.BidSogou.Bll.BidTask
{
    public partial class BTask : BTaskBase
    {
        #region  日志
        public static object BidTaskLog { get; private set; }
        #endregion

        /*
         1获取taslk  2读取对应的规则  3修改数据状态 4根据范围后续执行具体的任务
         */

        #region 获取最近的任务
        /// <summary>
        /// 获取最近的任务
        /// </summary>
        /// <returns></returns>
        internal static MTask GetRecentlyTask()
        {
            // Any exception while building or running the query is logged and returns null, so the
            // caller sees an error the same way as "no task due".
            try
            {
                // The first condition keeps only tasks whose BeginTime is at or before now, so
                // tasks scheduled for later stay in the table untouched.
                List<SqlWhere> listWhere = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.Connection = ConnectionSign.And;
                where.ColumnName = ColumnName.ETask.BeginTime.ToString();
                where.Search = SearchSign.LessThanEqual;
                where.Value = DateTime.Now;
                listWhere.Add(where);

                where = new SqlWhere();
                where.Connection = ConnectionSign.And;
                where.ColumnName = ColumnName.ETask.Status.ToString();
                where.Search = SearchSign.Equal;
                where.Value = (int)ECompleteStatus.ready;
                // Only tasks still in the ready status qualify. GetMBidRunTask moves a picked task
                // to running, so once that update succeeds the same task is not returned again.
                listWhere.Add(where);

                // Higher stored Priority values come first. For example, a task with priority 2
                // starting at 10:00 beats one with priority 1 starting at 08:00.
                List<SqlSort> listSort = new List<SqlSort>();
                listSort.Add(new SqlSort()
                {
                    ColumnName = ColumnName.ETask.Priority.ToString(),
                    Order = Order.DESC,
                });

                // Among tasks of equal priority, the one with the earliest BeginTime wins.
                listSort.Add(new SqlSort()
                {
                    ColumnName = ColumnName.ETask.BeginTime.ToString(),
                    Order = Order.ASC
                });

                // Uses the BidTask key with the "TASK_DB_TAG" tag, as RestartPasueBidding's delete
                // does; the other task queries in this class pass the BidTask type with no tag.
                DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(
                 new DBKey() { Type = DBType.BidTask, Tag = "TASK_DB_TAG" }
                 );

                // Index 0 and length 1 fetch only the first row of the sorted result, which is the
                // single task this method returns.
                SqlLimit limit = new SqlLimit() { Index = 0, Length = 1 };

                //根据条件获取最最近的的一个任务
                List<MTask> vList = mDTask.GetList(connection, listWhere, listSort, null, limit);

                // A null result and an empty result both mean there is no due task.
                if (vList == null || vList.Count <= 0) return null;

                return vList[0];
            }
            catch (Exception ex)
            {
                BidSogou.Common.BidSogouLog.Bll.Print.Error("获取最近的任务", ex);
                return null;
            }
        }
        #endregion

        #region 根据任务获取任务规则
        /// <summary>
        /// 根据任务获取任务规则
        /// </summary>
        /// <returns></returns>
        internal static MBidRunTask GetMBidRunTask(MTask mTask)
        {
            // Lookups, config reads and status updates are wrapped together; any exception is
            // logged and null is returned, which the caller cannot tell apart from the guard
            // below.
            try
            {
                // A null task or an empty Taskuuid returns null without reading or writing either
                // database.
                if (mTask == null || string.IsNullOrEmpty(mTask.Taskuuid)) return null;


                //读取关键词规则
                DBKey keywordkey = new DBKey() { Type = DBType.BidKeywordRules, Key = mTask.AccountId.ToString() };
                // The rule key is per account (its Key is the account id as text). The task key
                // carries only the type.
                DBKey taskkey = new DBKey() { Type = DBType.BidTask };
                // Fetches the rule for this task's keyword from the account's rule database.
                MBidRunRule mBidRunRule = Bll.BidData.BBidKeywordRules.GetMBidRunRule(keywordkey, mTask.KeywordId);
                // With no rule the task cannot run. It is marked error with end time now and
                // passed to FinishBidTask, which deletes its row and queues a record for the
                // current month index. The task therefore leaves the queue instead of being picked
                // again on every poll.
                if (mBidRunRule == null)
                {
                    BidSogou.Common.BidSogouLog.Bll.Print.Error(keywordkey.Type + "没有获取到对应的关键词规则");

                    mTask.Status = ECompleteStatus.error;
                    mTask.EndTime = DateTime.Now;
                    FinishBidTask(taskkey, mTask, Pro.Bidding.ManagerFile.getDBkeyMonthTimestamp());
                    return null;
                }

                // The rule takes the account id from the task, so the run object carries the
                // task's account.
                mBidRunRule.AccountId = mTask.AccountId;

                // The monthly index set here is also written to the rule row as DBIndex further
                // down.
                mBidRunRule.DBCurrentIndex = Pro.Bidding.ManagerFile.getDBkeyMonthTimestamp();

                // The run object wraps both the task and the rule; the fields set below add
                // account-level config to it.
                MBidRunTask bidRunTask = new MBidRunTask(mTask, mBidRunRule);

                // Company URL config is optional. When the account has none, CmpGroupUrls and
                // CmpGroupBidType keep whatever MBidRunTask sets by default.
                Pro.BidSogou.Model.Config.MCompanyUrl companyUrl = Pro.Bll.ProConfig.BidSougou.BidCompanyUrlConfig.GetCompanyUrl(mTask.AccountId);
                if (companyUrl != null)
                {
                    bidRunTask.CmpGroupUrls = companyUrl.CompanyUrls;
                    bidRunTask.CmpGroupBidType = companyUrl.BidType;
                }

                // The excluded-keyword list is checked by exact Contains on the rule's keyword
                // text. A hit only sets AutoIgnore; the task is still marked running and returned.
                DBFactory.Model.BidConfig.MDisBidKeywords mDisBidKeywords = Bll.BidConfig.BidDisKeywordsConfig.GetDisKeywords(mTask.AccountId);
                if (mDisBidKeywords != null && mDisBidKeywords.DisBidKeywords != null && mDisBidKeywords.DisBidKeywords.Count > 0)
                {
                    if (mDisBidKeywords.DisBidKeywords.Contains(mBidRunRule.Keyword))
                    {
                        bidRunTask.AutoIgnore = true;
                    }
                }

                // EndTime is overwritten with now at this point, so it records when the task moved
                // to running.
                mTask.Status = ECompleteStatus.runing;
                mTask.EndTime = DateTime.Now;
                // The rule is moved to biding/runing only when the task row update succeeds, which
                // keeps a failed task update from leaving the rule marked as running.
                if (Update(taskkey, mTask))
                {
                    //更新 关键词规则的状态
                    MBidKeywordRules mBidKeywordRules = new MBidKeywordRules();
                    mBidKeywordRules.BiddingStatus = EBiddingStatus.biding;
                    mBidKeywordRules.CompleteStatus = ECompleteStatus.runing;
                    mBidKeywordRules.DBIndex = mBidRunRule.DBCurrentIndex;
                    mBidKeywordRules.UpdateTime = DateTime.Now;

                    // Matches the rule row by KeyWordID equal to the task's keyword id, inside the
                    // account's rule database.
                    List<SqlWhere> listWhere = new List<SqlWhere>(){
                      new SqlWhere()
                      {
                          ColumnName = Pro.BidSogou.Model.BidData.ColumnName.EBidKeywordRules.KeyWordID.ToString(),
                          Search = SearchSign.Equal,
                          Value = mTask.KeywordId
                      }
                   };
                    // A failed rule update is only logged; the method still returns the run
                    // object.
                    if (!Bll.BidData.BBidKeywordRulesBase.Update(keywordkey, mBidKeywordRules, listWhere))
                    {
                        BidSogou.Common.BidSogouLog.Bll.Print.Error(keywordkey.Type + "更新关键词规则失败" + mTask.Taskuuid);
                    }
                }
                else
                {
                    BidSogou.Common.BidSogouLog.Bll.Print.Error(keywordkey.Type + "更新关键词任务失败" + mTask.Taskuuid);
                }
                // The run object is returned even when either status update failed, because those
                // failures are only logged.
                return bidRunTask;
            }
            catch (Exception ex)
            {
                BidSogou.Common.BidSogouLog.Bll.Print.Error("根据任务获取任务规则出错" + mTask.Taskuuid, ex);
                return null;
            }
        }
        #endregion

        #region 根根据id获取执行任务
        /// <summary>
        /// 根根据id获取执行任务
        /// </summary>
        /// <param name="accountid"></param>
        /// <returns></returns>
        internal static MTaskRecord GetTaskRecordMTask(long accountid)
        {
            // The no-row case throws and is caught here, so both an empty result and a database
            // error yield null with a log entry.
            try
            {
                // Filters by account id only, with no sort or limit. When an account has several
                // tasks, the row taken below depends on the order the database returns.
                List<SqlWhere> listWhere = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.Connection = ConnectionSign.And;
                where.ColumnName = ColumnName.ETask.AccountId.ToString();
                where.Search = SearchSign.Equal;
                where.Value = accountid;
                listWhere.Add(where);

                DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(
                new DBKey() { Type = DBType.BidTask }
                );

                List<MTask> list = mDTask.GetList(connection, listWhere, null, null, null);
                if (list == null || list.Count <= 0) throw new Exception("获取任务失败 " + accountid);
                // Only the first matching task is converted into the record model.
                return list[0].ConvertToMTaskRecord();

            }
            catch (Exception ex)
            {
                BidSogou.Common.BidSogouLog.Bll.Print.Error("获取正在执行的task任务写到数据库", ex);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// 获取账户的关键词任务
        /// </summary>
        /// <param name="key"></param>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static List<long> GetKeywordIds(DBKey key, long accountId)
        {
            // The list is created before the try. On error a new empty list is returned, so
            // callers cannot tell a failure from an account with no tasks.
            List<long> vlist = new List<long>();
            try
            {
                DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(
                  key
                  );

                List<SqlWhere> listWhere = new List<SqlWhere>() {
                   new SqlWhere(){
                       ColumnName=ColumnName.ETask.AccountId.ToString(),
                       Connection=ConnectionSign.And,
                       Search=SearchSign.Equal,
                       Value=accountId
                   }
               };

                // Selects only the KeywordId column, so the other MTask fields in the result stay
                // at their defaults.
                List<MTask> taskdate = mDTask.GetList(connection, listWhere, null, null, null, ColumnName.ETask.KeywordId);
                if (taskdate != null && taskdate.Count > 0)
                {
                    // One id is added per task row, so a keyword with more than one task row
                    // appears more than once.
                    foreach (MTask mtask in taskdate) vlist.Add(mtask.KeywordId);
                }
                return vlist;
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Bll.AddAccountTask", ex);
                return new List<long>();
            }
        }

        #region 删除不应该有的任务
        /// <summary>
        /// 删除 不应该有的任务
        /// </summary>
        /// <param name="key"></param>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static List<long> DeleteAndPauseExtraKeywordIds(DBKey key, List<long> accountId)
        {
            // Selects task rows whose account is NOT in the given list. For each one it pauses
            // that keyword through PasueBidding, which also deletes the keyword's task rows when
            // the rule update succeeds.
            List<long> vlist = new List<long>();
            try
            {
                DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(
                  key
                  );

                List<SqlWhere> listWhere = new List<SqlWhere>() {
                   new SqlWhere(){
                       ColumnName=ColumnName.ETask.AccountId.ToString(),
                       Connection=ConnectionSign.And,
                       Search=SearchSign.NotIn,
                       Value=accountId.ToArray()
                   }
               };

                // Only KeywordId and AccountId are read, because they are all that is needed to
                // build the per-account rule key and the pause call.
                List<MTask> taskdate = mDTask.GetList(connection, listWhere, null, null, null, ColumnName.ETask.KeywordId, ColumnName.ETask.AccountId);
                if (taskdate != null && taskdate.Count > 0)
                {
                    foreach (MTask mtask in taskdate)
                    {
                        // A one-element list is built for each task, so each task costs one rule
                        // update and one task delete against its own account's rule database.
                        List<long> keywordids = new List<long>();
                        keywordids.Add(mtask.KeywordId);
                        if (keywordids.Count > 0)
                            PasueBidding(new DBKey() { Type = DBType.BidKeywordRules, Key = mtask.AccountId.ToString() },
                                keywordids, EPasueType.pause);

                        // The keyword id is added whatever PasueBidding returned, since its bool
                        // result is not checked.
                        vlist.Add(mtask.KeywordId);
                    }
                }
                // The returned ids are the keywords of tasks that belonged to accounts outside the
                // given list.
                return vlist;
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Bll.AddAccountTask", ex);
                return new List<long>();
            }
        }
        #endregion


        /// <summary>
        /// 重置执行状态为未执行
        /// </summary>
        /// <param name="accountids"></param>
        /// <returns></returns>
        public static bool ResetTask(List<long> accountids)
        {
            // A null or empty account list is logged and returns false without touching the
            // database.
            try
            {
                if (accountids == null || accountids.Count <= 0)
                {
                    BidSogou.Common.BidSogouLog.Bll.Print.Error("accountids is nukll");
                    return false;
                }
                List<SqlWhere> listWhere = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.Connection = ConnectionSign.And;
                where.ColumnName = ColumnName.ETask.AccountId.ToString();
                where.Search = SearchSign.In;
                where.Value = accountids.ToArray();
                // Matches every task row whose AccountId is in the given list.
                listWhere.Add(where);

                where = new SqlWhere();
                where.Connection = ConnectionSign.And; 
                where.ColumnName = ColumnName.ETask.Status.ToString();
                where.Search = SearchSign.Equal;
                where.Value = 1;
                // The second condition limits the reset to rows whose Status column holds the
                // literal value 1.
                listWhere.Add(where);

                // The model passed to the update command has its Status set to ready. One command
                // then applies that status to every matching row.
                MTask mTask = new MTask();
                mTask.Status = ECompleteStatus.ready;//属性默认为未执行
                DBKey taskkey = new DBKey() { Type = DBType.BidTask };
                DbConnection connection = ManagerConnection.GetSQLiteConnection(taskkey);
                ICommand command = mDTask.GetUpdateCommand(connection, mTask, listWhere);
                // The result of the synchronous execution is the method's result; exceptions are
                // logged and return false.
                return mDTask.SynchroExec(connection, command);
            }
            catch (Exception ex)
            {
                Common.BidSogouLog.Bll.Print.Error("ResetTask", ex);
                return false;
            }
        }


        /// <summary>
        /// 获取所有执行过的任务 并修改状态
        /// </summary>
        /// <param name="accountids"></param>
        /// <param name="singlekeyids"></param>
        /// <param name="loopkeyids"></param>
        /// <returns></returns>
        public static Dictionary<long, List<long>> GetAllRunTask(List<long> accountids, out List<long> singlekeyids, out List<long> loopkeyids)
        {
            // The dictionary and both out lists are created before anything can fail, so callers
            // always receive non-null collections, empty on error or bad input.
            Dictionary<long, List<long>> allAccuntList = new Dictionary<long, List<long>>();
            singlekeyids = new List<long>();
            loopkeyids = new List<long>();
            try
            {
                if (accountids == null || accountids.Count <= 0)
                {
                    Common.BidSogouLog.Bll.Print.Error("accountids is nukll");
                    return allAccuntList;
                }

                List<SqlWhere> listWhere = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.Connection = ConnectionSign.And;
                where.ColumnName = ColumnName.ETask.AccountId.ToString();
                where.Search = SearchSign.In;
                where.Value = accountids.ToArray();
                listWhere.Add(where);

                where = new SqlWhere();
                where.Connection = ConnectionSign.And;
                where.ColumnName = ColumnName.ETask.Status.ToString();
                where.Search = SearchSign.LessThanEqual;
                where.Value = 1;
                // Status less than or equal to 1 selects every row at or below that stored value
                // for the listed accounts.
                listWhere.Add(where);

                MTask mTask = new MTask();
                mTask.Status = ECompleteStatus.ready;//属性默认为未执行

                DBKey taskkey = new DBKey() { Type = DBType.BidTask };

                // Only the four columns used below are selected: account, uuid, keyword and Count.
                List<MTask> vlist = GetList(taskkey, listWhere, null, null, null, ColumnName.ETask.AccountId, ColumnName.ETask.Taskuuid,
                    ColumnName.ETask.KeywordId, ColumnName.ETask.Count);

                // A null list from the query returns the empty dictionary.
                if (vlist == null) return allAccuntList;

                foreach (MTask mtask in vlist)
                {
                    // Groups keyword ids by account. For example, rows (A,1), (A,2) and (B,3) give
                    // {A:[1,2], B:[3]}.
                    if (!allAccuntList.ContainsKey(mtask.AccountId)) allAccuntList[mtask.AccountId] = new List<long>();

                    allAccuntList[mtask.AccountId].Add(mtask.KeywordId);
                    // Count 0 is the single-run marker that StartBidding writes. Any other value,
                    // such as the -1 it writes for WaySchedule and WayTime, goes to the loop list.
                    if (mtask.Count == 0) singlekeyids.Add(mtask.KeywordId);
                    else loopkeyids.Add(mtask.KeywordId);
                }
                return allAccuntList;
            }
            catch (Exception ex)
            {
                Common.BidSogouLog.Bll.Print.Error("GetAllRunTask", ex);
                return allAccuntList;
            }
        }

        /// <summary>
        /// 启用 生成任务
        /// </summary>
        /// <param name="key"></param>
        /// <param name="keywordids"></param>
        /// <param name="singList"></param>
        /// <param name="loopList"></param>
        /// <returns></returns>
        public static bool StartBidding(DBKey key, List<long> keywordids,out List<long> singList, out List<long> loopList)
        {
            // The out lists are assigned first and filled only after tasks have been prepared. A
            // C# lambda cannot capture out parameters, so the reader callback fills the local
            // lists declared below instead.
            singList = new List<long>();
            loopList = new List<long>();

            try
            {
                #region 解决 无法继承父级方法的方式 启动赋值
                // Two connections are used: the caller's keyword database, given by key, and the
                // task database. The final writes run under a transaction on each.
                DBKey dbTaskKey = new DBKey() { Type = DBType.BidTask };
                DbConnection connectionList = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(key);
                DbConnection connectionTask = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbTaskKey);
                // Restricts the keyword query to the requested keyword ids, qualified with the
                // t_bid_keyword table.
                List<SqlWhere> listWhere = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.TableName = "t_bid_keyword";
                where.ColumnName = Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.KeywordID.ToString();
                where.Search = SearchSign.In;
                where.Value = keywordids.ToArray();
                listWhere.Add(where);

                // Filled inside the reader callback and copied into the out parameters only when
                // there are tasks to write.
                List<long> _singList = new List<long>();
                List<long> _loopList = new List<long>();

                // Set when at least one insert command has been prepared. A row error clears it,
                // and then the method writes nothing.
                bool addTask = false;
                List<ICommand> mInsertTaskCommads = new List<ICommand>();
                // Collects only the keywords that got a task, so only their rules are reset later.
                List<long> mUpdateBidIdList = new List<long>();
                #endregion

                // This local instance builds and runs the insert commands. HasTask and GetList
                // still query through the class-level mDTask.
                Dal.BidTask.DTask mDTask = new DTask();

                // Extra select columns for the run-bid query: the task id aliased as taskId, plus
                // every column of t_bid_keyword_rules.
                Pro.BidSqlite.MySqlString str = new Pro.BidSqlite.MySqlString();
                str.Append("t_bid_task.t_bid_task_id as taskId,");
                str.Append(" t_bid_keyword_rules.*");


                ICommand command = Pro.BidSogou.Dal.BidData.DBidKeyword.GetSelectRunBidCommand(connectionList, listWhere, str);
                Pro.BidSogou.Dal.BidData.DBidKeyword odKeyword = new Pro.BidSogou.Dal.BidData.DBidKeyword();


                #region
                // GetDataReader runs the command and hands the reader to this callback, which
                // loops over every returned row.
                odKeyword.GetDataReader(connectionList, command, new DBDataReaderCallBack(
                   (reader) =>
                   {
                       while (reader.Read())
                       {
                           try
                           {
                               MBidSimpleRule mBidSimpleRule = new MBidSimpleRule();
                               object val = null;
                               // Each column is read only when it is not DBNull; otherwise the
                               // MBidSimpleRule property keeps its default.
                               val = reader["KeywordId"];
                               if (val != DBNull.Value) mBidSimpleRule.KeywordId = (long)val;

                               val = reader["Keyword"];
                               if (val != DBNull.Value) mBidSimpleRule.Keyword = (string)val;

                               val = reader["AccountId"];
                               if (val != DBNull.Value) mBidSimpleRule.AccountId = (long)val;

                               val = reader["biddingPause"];
                               if (val != DBNull.Value) mBidSimpleRule.BiddingPause = (EBiddingPause)((int)val);

                               // A keyword that already has any task row, in any status, is
                               // skipped. This is what stops repeated StartBidding calls from
                               // creating duplicate tasks for the same keyword.
                               if (HasTask(dbTaskKey, mBidSimpleRule.KeywordId))
                               {
                                   continue;
                               }


                               val = reader["Ways"];
                               if (val != DBNull.Value) mBidSimpleRule.Ways = (EBiddingWays)((int)val);

                               val = reader["startDate"];
                               if (val != DBNull.Value) mBidSimpleRule.StartDate = (DateTime)val;

                               val = reader["endDate"];
                               if (val != DBNull.Value) mBidSimpleRule.EndDate = (DateTime)val;

                               // OptHours holds a JSON two-dimensional int array. When it
                               // deserializes to null, OptHours is set to null.
                               val = reader["OptHours"];
                               if (val != DBNull.Value)
                               {
                                   MScheduleRange mschedule = null;
                                   int[,] hours = Pro.Common.MyJson.Deserialize<int[,]>((string)val);
                                   if (hours != null)
                                       mschedule = new MBidRunWayRange().GetScheduleRange(hours);
                                   mBidSimpleRule.OptHours = mschedule;
                               }

                               val = reader["Priority"];
                               if (val != DBNull.Value)
                               {
                                   EPriority yyy = (EPriority)((int)val);

                                   mBidSimpleRule.Priority = yyy;
                               }

                               //生成task任务
                               MTask mTask = new MTask();


                               #region 获取开始时间
                               // Begin time: WayTime with hours asks the schedule for the next
                               // begin time within StartDate and EndDate. WayTime without hours
                               // and WayChannel both use StartDate. Every other way starts now.
                               DateTime? dt = DateTime.Now;
                               if (mBidSimpleRule.Ways == EBiddingWays.WayTime)
                               {
                                   if (mBidSimpleRule.Ways == EBiddingWays.WayTime && mBidSimpleRule.OptHours != null)
                                       dt = mBidSimpleRule.OptHours.GetBeginTime(mBidSimpleRule.StartDate, mBidSimpleRule.EndDate);
                                   else dt = mBidSimpleRule.StartDate;
                               }
                               else if (mBidSimpleRule.Ways == EBiddingWays.WayChannel)
                               {
                                   dt = mBidSimpleRule.StartDate;
                               }
                               else mTask.BeginTime = dt.Value;
                               #endregion

                               // dt is null only when the schedule returned no begin time. In that
                               // case no task is made and the keyword's rule is not reset.
                               if (dt != null)
                               {
                                   mUpdateBidIdList.Add(mBidSimpleRule.KeywordId);

                                   mTask.Taskuuid = MyTools.NewGuid();
                                   // WaySchedule and WayTime tasks get Count -1 and go to the loop
                                   // list. The rest get Count 0 and go to the single list, which
                                   // matches how GetAllRunTask later sorts them.
                                   if (mBidSimpleRule.Ways == EBiddingWays.WaySchedule || mBidSimpleRule.Ways == EBiddingWays.WayTime)
                                   {
                                       mTask.Count = -1;
                                       _loopList.Add(mBidSimpleRule.KeywordId);


                                   }
                                   else
                                   {
                                       mTask.Count = 0;
                                       _singList.Add(mBidSimpleRule.KeywordId);
                                   }

                                   mTask.Keyword = mBidSimpleRule.Keyword;
                                   mTask.AccountId = mBidSimpleRule.AccountId;
                                   mTask.KeywordId = mBidSimpleRule.KeywordId;
                                   mTask.BeginTime = dt.Value;
                                   // The end time is one day after the begin time, so a task
                                   // beginning at 09:00 ends at 09:00 the next day.
                                   mTask.EndTime = mTask.BeginTime.AddDays(1);
                                   mTask.Priority = mBidSimpleRule.Priority;
                                   mTask.Status = ECompleteStatus.ready;
                                   // Insert commands are only prepared here. They run later inside
                                   // the task-database transaction, together with the rule update.
                                   ICommand insertcommad = mDTask.GetInsertCommand(connectionTask, mTask);
                                   mInsertTaskCommads.Add(insertcommad);
                                   addTask = true;
                               }
                           }
                           catch (Exception ex)
                           {
                               // An exception on any row logs, clears addTask and leaves the
                               // callback. The remaining rows are not read, no task is inserted,
                               // including rows already prepared, and the method then returns
                               // true.
                               Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error("Bll.AddAccountTask", ex);
                               addTask = false;
                               return;
                           }
                       }
                   }));
                #endregion


                // When nothing was prepared the method returns true without writing anything.
                if (!addTask) return true;

                // Rules of the keywords that got a task are reset to no pause, no bidding status
                // and ready.
                MBidKeywordRules mBidKeywordRules = new MBidKeywordRules();
                mBidKeywordRules.BiddingPause = EBiddingPause.Null;
                mBidKeywordRules.BiddingStatus = EBiddingStatus.none;
                mBidKeywordRules.CompleteStatus = ECompleteStatus.ready;
                mBidKeywordRules.UpdateTime = DateTime.Now;

                // The rule update is limited to the keywords recorded in mUpdateBidIdList,
                // qualified with the t_bid_keyword_rules table.
                listWhere = new List<SqlWhere>();
                where = new SqlWhere();
                where.TableName = "t_bid_keyword_rules";
                where.ColumnName = Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.KeywordID.ToString();
                where.Search = SearchSign.In;
                where.Value = mUpdateBidIdList.ToArray();
                listWhere.Add(where);

                if (_singList.Count > 0 || _loopList.Count > 0)
                {
                    singList.AddRange(_singList);
                    loopList.AddRange(_loopList);
                    //更改状态为 未执行
                    //不会影响关键词规则
                    try
                    {
                        // Opens a transaction on the keyword connection first, then on the task
                        // connection. If the second one fails, the first is rolled back and false
                        // is returned.
                        if (Pro.BidSqlite.DBSqliteConnection.BeginTransaction(connectionList))
                        {
                            if (!Pro.BidSqlite.DBSqliteConnection.BeginTransaction(connectionTask))
                            {
                                Pro.BidSqlite.DBSqliteConnection.RollBackTransaction(connectionList);
                                return false;
                            }
                        }
                        else
                            return false;


                        // Both the rule reset and the batch of task inserts must succeed;
                        // otherwise control falls through to the rollback below.
                        if (Pro.BidSogou.Bll.BidData.BBidKeywordRulesBase.Update(key, mBidKeywordRules, listWhere) && mDTask.SynchroExec(connectionTask, mInsertTaskCommads))
                        {
                            // Commits the keyword connection first, then the task connection. If
                            // either commit fails, the exception is caught below and both
                            // connections are asked to roll back.
                            if (Pro.BidSqlite.DBSqliteConnection.CommitTransaction(connectionList) &&
                                Pro.BidSqlite.DBSqliteConnection.CommitTransaction(connectionTask))
                                return true;
                            throw new Exception("提交失败");
                        }

                        // One of the two writes failed, so both transactions are rolled back and
                        // false is returned.
                        Pro.BidSqlite.DBSqliteConnection.RollBackTransaction(connectionList);
                        Pro.BidSqlite.DBSqliteConnection.RollBackTransaction(connectionTask);
                        Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error("AddAccountTask 添加任务失败");
                        return false;
                    }
                    catch (Exception ex)
                    {
                        // Any exception inside the transactional block rolls back both connections
                        // and returns false.
                        Pro.BidSqlite.DBSqliteConnection.RollBackTransaction(connectionList);
                        Pro.BidSqlite.DBSqliteConnection.RollBackTransaction(connectionTask);
                        Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error("AddAccountTask 添加任务失败" + ex);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors outside the transactional block, such as opening connections or reading
                // rows, are logged and return false.
                Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite.Print.Error("Bll.AddAccountTask", ex);
                return false;
            }
        }


        /// <summary>
        /// 获取任务
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="keywordId"></param>
        /// <returns></returns>
        public static List<MTask> GetList(DBKey dbKey, long keywordId, params ColumnName.ETask[] columns)
        {
            // Matches every task row whose KeywordId equals the argument. The optional columns
            // narrow the selected fields.
            List<SqlWhere> listWhere = new List<SqlWhere> { 
                   new SqlWhere(){
                    Search = SearchSign.Equal,
                    ColumnName = ColumnName.ETask.KeywordId.ToString(),
                    Value=keywordId
                    }
            };
            DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
            return mDTask.GetList(connection, listWhere, null, null, null, columns);
        }

        /// <summary>
        /// True when the task database holds at least one row for the keyword, whatever its status
        /// or account.
        /// </summary>
        private static bool HasTask(DBKey key, long keywordId)
        {
            List<MTask> list = GetList(key, keywordId);
            if (list.Count > 0) return true;
            else return false;
        }


        /// <summary>
        /// 重新启动 迂回
        /// </summary>
        /// <param name="allAccuntList"></param>
        public static void RestartPasueBidding(Dictionary<long, List<long>> allAccuntList)
        {
            // A null or empty map is a no-op. Accounts with empty keyword lists are skipped in the
            // loop.
            if (allAccuntList == null || allAccuntList.Count <= 0) return;
            foreach (KeyValuePair<long, List<long>> data in allAccuntList)
            {
                if (data.Value.Count <= 0) continue;
                // Each account's rules live in their own database, keyed by the account id as
                // text.
                DBKey ruleKey = new DBKey();
                ruleKey.Type = DBType.BidKeywordRules;
                ruleKey.Key = data.Key.ToString();

                // The keywords' rules are set to Pause, working and bidingWay.
                MBidKeywordRules mBidKeywordRules = new MBidKeywordRules();
                mBidKeywordRules.BiddingPause = EBiddingPause.Pause;
                mBidKeywordRules.CompleteStatus = ECompleteStatus.working;
                mBidKeywordRules.BiddingStatus = EBiddingStatus.bidingWay;

                List<SqlWhere> listWhere = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.ColumnName = Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.KeywordID.ToString();
                where.Search = SearchSign.In;
                where.Value = data.Value.ToArray();
                listWhere.Add(where);
                // Task rows for these keywords are deleted only after the rule update succeeds.
                // The delete's result is not checked.
                if (Bll.BidData.BBidKeywordRulesBase.Update(ruleKey, mBidKeywordRules, listWhere))
                {
                    Delete(new DBKey() { Type = DBType.BidTask, Tag = "TASK_DB_TAG" }, data.Value);
                }
            }

        }


        /// <summary>
        /// 暂停或者下线
        /// </summary>
        /// <param name="dbBaidukey"></param>
        /// <param name="keywordidList"></param>
        /// <param name="pause"></param>
        /// <returns></returns>
        public static bool PasueBidding(Bidding.SQLite.DBKey dbBaidukey, List<long> keywordidList, EPasueType pause = EPasueType.pause)
        {
            // A null key or an empty keyword list returns false and changes nothing.
            if (dbBaidukey == null || keywordidList.Count <= 0) return false;

            MBidKeywordRules mBidKeywordRules = new MBidKeywordRules();
            List<SqlWhere> listWhere = new List<SqlWhere>();
            SqlWhere where = new SqlWhere();
            where.ColumnName = Pro.BidSogou.Model.BidData.ColumnName.EBidKeywordRules.KeyWordID.ToString();
            where.Search = SearchSign.In;
            where.Value = keywordidList.ToArray();
            listWhere.Add(where);

            // Pause sets Pause, pause and bidingWay, and adds a condition on Device. Only rules
            // whose Device is not -1 are updated, yet the task delete below still covers every
            // listed keyword.
            if (pause == EPasueType.pause)
            {
                mBidKeywordRules.BiddingPause = EBiddingPause.Pause;
                mBidKeywordRules.CompleteStatus = ECompleteStatus.pause;
                mBidKeywordRules.BiddingStatus = EBiddingStatus.bidingWay;
                where = new SqlWhere();
                where.Search = SearchSign.NotEqual;
                where.ColumnName = Pro.BidSogou.Model.BidData.ColumnName.EBidKeywordRules.Device.ToString();
                where.Connection = ConnectionSign.And;
                where.Value = -1;
                listWhere.Add(where);
            }
            else if (pause == EPasueType.offline)
            {
                //把临时执行的时间修改
                mBidKeywordRules.SetDefault();
            }

            // Task rows for all listed keywords are deleted only after the rule update succeeds.
            // The delete result becomes the return value.
            if (Bll.BidData.BBidKeywordRulesBase.Update(dbBaidukey, mBidKeywordRules, listWhere))
            {
                return Delete(new DBKey() { Type = DBType.BidTask }, keywordidList);
            }
            else return false;
        }


        /// <summary>
        /// 完成任务
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mTask"></param>
        /// <param name="dbIndex"></param>
        public static bool FinishBidTask(DBKey dbKey, Pro.BidSogou.Model.BidTask.MTask mTask, string dbIndex)
        {
            // The record is queued only when the task row was deleted. Its database key is the
            // account id followed directly by dbIndex, for example account 42 with index "X" gives
            // "42X".
            if (Delete(dbKey, mTask.Taskuuid))
            {
                Bll.BidTaskRecord.BTaskRecordBase.AsynInsert(new DBKey() { Type = DBType.BidTaskRecord, Key = mTask.AccountId.ToString() + dbIndex },
                     mTask.ConvertToMTaskRecord());
                // True is returned without waiting for the asynchronous record insert to finish.
                return true;
            }
            else return false;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="taskuuid"></param>
        public static bool Delete(DBKey dbKey, string taskuuid)
        {
            // Deletes the task row or rows matching this Taskuuid and returns the result of the
            // synchronous execution.
            List<SqlWhere> listWhere = new List<SqlWhere>();
            SqlWhere where = new SqlWhere();
            where.ColumnName = ColumnName.ETask.Taskuuid.ToString();
            where.Connection = ConnectionSign.And;
            where.Search = SearchSign.Equal;
            where.Value = taskuuid;
            listWhere.Add(where);

            DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(
               dbKey);

            ICommand command = mDTask.GetDeleteCommand(connection, listWhere);
            return mDTask.SynchroExec(connection, command);
        }

        /// <summary>
        /// Deletes every task row whose KeywordId is in the list, whatever its status.
        /// </summary>
        public static bool Delete(DBKey dbKey, List<long> keywordids)
        {
            List<SqlWhere> listWhere = new List<SqlWhere>();
            SqlWhere where = new SqlWhere();
            where.ColumnName = ColumnName.ETask.KeywordId.ToString();
            where.Connection = ConnectionSign.And;
            where.Search = SearchSign.In;
            where.Value = keywordids.ToArray();
            listWhere.Add(where);

            DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(
               dbKey);

            ICommand command = mDTask.GetDeleteCommand(connection, listWhere);
            return mDTask.SynchroExec(connection, command);
        }

        /// <summary>
        /// Same filter as Delete by uuid, but runs through AsynchroExec, so there is no result and
        /// the caller cannot observe failure.
        /// </summary>
        public static void AsynDelete(DBKey dbKey, string taskuuid)
        {
            List<SqlWhere> listWhere = new List<SqlWhere>();
            SqlWhere where = new SqlWhere();
            where.ColumnName = ColumnName.ETask.Taskuuid.ToString();
            where.Connection = ConnectionSign.And;
            where.Search = SearchSign.Equal;
            where.Value = taskuuid;
            listWhere.Add(where);

            DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(
               dbKey);

            ICommand command = mDTask.GetDeleteCommand(connection, listWhere);
            mDTask.AsynchroExec(connection, command);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mTask"></param>
        public static bool Update(DBKey dbKey, MTask mTask)
        {
            DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(
              dbKey);
            // The null where list leaves row selection to GetUpdateCommand and the task model
            // passed in.
            ICommand command = mDTask.GetUpdateCommand(connection, mTask, null);
            return mDTask.SynchroExec(connection, command);
        }


        /// <summary>
        /// Builds one update command per task and runs them all in a single synchronous execution,
        /// whose result is returned.
        /// </summary>
        public static bool Update(DBKey dbKey, List<MTask> mTasks)
        {
            List<ICommand> vlist = new List<ICommand>();
            DbConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(
               dbKey);
            foreach (MTask mTask in mTasks)
            {
                ICommand command = mDTask.GetUpdateCommand(connection, mTask, null);
                vlist.Add(command);
            }
            return mDTask.SynchroExec(connection, vlist);
        }

    }
}
