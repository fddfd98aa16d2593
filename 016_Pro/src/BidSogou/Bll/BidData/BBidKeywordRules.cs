/*
 * Reads and writes keyword bidding-rule rows in the SQLite table m_BidKeywordRules, some of them
 * joined with keyword columns. Each method gets a connection for a DBKey from ManagerConnection
 * and builds a list of SqlWhere filters. It then asks the mDBidKeywordRules data-access object for
 * a command and either executes it or reads the rows in a reader callback. The two Edit overloads
 * run their work in parallel inside one transaction opened on a tagged copy of the key, and roll
 * it back when a batch fails or the task is cancelled. Most read methods log their exceptions and
 * return null, an empty collection or a fallback value instead of throwing.
 */
using System.Collections.Generic;
using Pro.BidSogou.Common;
using Pro.BidSqlite;
using Pro.Common;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSogou.Model.BidData;
using System;
using System.Threading.Tasks;
using Pro.BidSogou.AccountManager.Backup;
using Pro.Bidding.Model;
using Pro.BidSogou.BidManager.Enum;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using System.Data.Common;
using System.Collections.ObjectModel;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.BidEnum;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Common.DataGrid;
using Pro.Bidding.Model.Common;
using Pro.BidSqlite.DBLog;
using System.Data.SQLite;
using BidKeywordDataGridDicData = Pro.BidSogou.Common.DataGridDicData;

namespace Pro.BidSogou.Bll.BidData
{
    public partial class BBidKeywordRules : BBidKeywordRulesBase
    {
        /// <summary>
        /// Serializes the scalar query in GetBiddingPause across threads. No other method in this
        /// class locks on it, so it does not guard the other reads or writes on the same
        /// connection.
        /// </summary>
        private static object lockGetBiddingPause = new object();

        #region 获取关键词替换Dictionary

        /// <summary>
        /// Maps each requested keyword id to its replacement keyword. A row is added only when both
        /// the id and the replacement are non-null. A later row with the same id overwrites the
        /// earlier one instead of throwing. The method returns null, not an empty dictionary, when
        /// building or running the query throws, so callers must check for null.
        /// </summary>
        public static Dictionary<long, string> GetKeywordReplaceDic(DBKey dbkey, List<long> keywordids)
        {
            try
            {
                Dictionary<long, string> rData = new Dictionary<long, string>();
                // Passed as the last argument of GetBidRuleSelectCommand, in the same way as in
                // GetRunRule and GetKeywordReplace. Inside this method the name refers to this
                // local string, not to the ConnectionSign enum used by other methods.
                var ConnectionSign = "m_BidKeywordRules.KeyWordID";
                // Matches KeyWordID against the whole id array with SearchSign.BT. The filter is
                // qualified by table name because the select returns both keyword columns and rule
                // columns.
                List<SqlWhere> Wheres = new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.BT, Value = keywordids.ToArray(), TableName = "m_BidKeywordRules" } };
                var connection = ManagerConnection.GetSQLiteConnection(dbkey);
                var command = mDBidKeywordRules.GetBidRuleSelectCommand(connection, Wheres, null, null, null, ConnectionSign);
                mDBidKeywordRules.GetDataReader(connection, command,
                    (reader) =>
                    {
                        while (reader.Read())
                        {
                            try
                            {
                                // The id is read through the keyword column name
                                // (EBidKeyword.KeywordID), not the rule column KeyWordID used in
                                // the filter. Both lookups must resolve to columns the joined
                                // select actually returns.
                                object objKeyWordID = reader[ColumnName.EBidKeyword.KeywordID.ToString()];
                                object objReplaceKeyword = reader[ColumnName.EBidKeywordRules.ReplaceKeyword.ToString()];
                                if (objKeyWordID != DBNull.Value && objReplaceKeyword != DBNull.Value)
                                {
                                    // The unboxing casts need the provider to return Int64 and
                                    // String. Any other stored type throws, and the catch below
                                    // handles it.
                                    rData[(long)objKeyWordID] = (string)objReplaceKeyword;
                                }
                            }
                            catch (Exception)
                            {
                                BidSogouLog.Bll.Print.Error("execution_utform,d_[:BidKeywordRules:GetKeywordReplaceDic:WHILE");
                                // This return leaves only the reader callback and ends the row
                                // loop. The method still returns the dictionary with the rows read
                                // before the failure.
                                return;
                            }
                        }
                    });
                return rData;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("selectprior_utform_[+vunctim ex::BidKeywordRules:GetKeywordReplaceDic:Exceptiopack:Exceptiofinism", ex);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Returns the stored BiddingPause value for one keyword. It falls back to
        /// EBiddingPause.OpenBidding when no row exists or anything throws. A NULL column yields
        /// DBNull.Value, which Convert.ToInt32 rejects with InvalidCastException, so that case also
        /// ends in the catch and returns OpenBidding. Convert.ToInt32 accepts a boxed Int32 or
        /// Int64 alike before the enum cast.
        /// </summary>
        internal static EBiddingPause GetBiddingPause(DBKey dbKey, long keywordid)
        {
            try
            {
                List<SqlWhere> Wheres = new List<SqlWhere>();
                SqlWhere keywordWhere = new SqlWhere();
                keywordWhere.Connection = ConnectionSign.AND;
                keywordWhere.ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString();
                keywordWhere.Search = SearchSign.Equal;
                keywordWhere.Value = keywordid;
                Wheres.Add(keywordWhere);

                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Selects only the BiddingPause column, so ExecuteScalar returns that column from
                // the first matching row.
                var command = mDBidKeywordRules.GetSelectCommand(connection, Wheres, null, null, null, new ColumnName.EBidKeywordRules[] { ColumnName.EBidKeywordRules.BiddingPause });
                // Only the execution is locked. Getting the connection and building the command
                // happen outside the lock, so parallel callers can do both at the same time.
                lock (lockGetBiddingPause)
                {
                    object returnData = mDBidKeywordRules.ExecuteScalar(connection, command);
                    if (returnData != null)
                        return (EBiddingPause)Convert.ToInt32(returnData);
                    else
                        return EBiddingPause.OpenBidding;
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("selectcustoguprior_utform_:BidKeywordRules:GetBiddingPause", ex);
                return EBiddingPause.OpenBidding;
            }
        }

        /// <summary>
        /// 修改关键词规则
        /// </summary>
        /// <param name="comm">任务命令</param>
        /// <param name="akey">数据库</param>
        /// <param name="updateids">需要更新规则的关键词id</param>
        /// <param name="updatemodel">更新使用的关键词规则模型</param>
        /// <param name="insertids">需要插入规则的关键词id</param>
        /// <param name="insertmodels">需要插入的关键词规则</param>
        /// <param name="columns">修改的字段</param>
        /// <returns></returns>
        public static bool Edit(TaskCommand comm, DBKey akey, List<long> updateids, MBidKeywordRules updatemodel, List<long> insertids, List<MBidKeywordRules> insertmodels, EDisplayType[] columns)
        {
            // The transaction begin, commit and rollback below all receive this same tagged
            // object. The Tag is set on the value returned by Copy, not on the caller's akey.
            DBKey key = akey.Copy();
            key.Tag = "edit_data_key";
            // Shared by every parallel batch and by the finally block. Any batch exception sets it
            // to false, which makes the remaining batches skip their work, forces a rollback, and
            // makes finally call RevertColumnsState.
            bool taskResult = true;
            try
            {
                // A cancel before any work returns false while taskResult is still true, so the
                // finally block does not revert any grid state.
                if (comm.IsCancel)
                {
                    return false;
                }
                List<EDisplayType> Columns = new List<EDisplayType>();
                // With no columns there is nothing to edit. The method returns false before a
                // connection is taken or a transaction is begun, and no revert runs because
                // taskResult is still true.
                if (columns == null || columns.Length == 0)
                {
                    return false;
                }
                Columns.AddRange(columns);
                // The progress denominator counts insertids, while the insert batches below
                // iterate insertmodels. Progress reaches 100% only when the two lists have the
                // same length. Both id lists must be non-null because Count is read on each.
                int totalcount = updateids.Count + insertids.Count;
                int currentcount = 0;
                var connection = ManagerConnection.GetSQLiteConnection(key);
                // The transaction is begun before any batch runs. Every update and insert below
                // goes through the same connection, so all of them are committed or rolled back
                // together at the end.
                ManagerConnection.BeginTransaction(key);
                if (updateids.Count > 0)
                {
                    // Splits the ids with 1000 as the per-list size, so one UPDATE filters at most
                    // that many ids. For example, 2500 ids give three batches, and progress is
                    // reported after each one until currentcount reaches 2500.
                    List<List<long>> lists = TaskSplitHelper<long>.SplitCollectionsByPer(updateids, 1000);
                    Parallel.ForEach(lists, (taskUuid) =>
                    {
                        try
                        {
                            // Once another batch has failed, later batches do nothing, because the
                            // whole transaction will be rolled back anyway.
                            if (!taskResult)
                            {
                                return;
                            }
                            if (comm.IsCancel)
                            {
                                return;
                            }
                            List<SqlWhere> Wheres = new List<SqlWhere>();
                            SqlWhere keyWhere = new SqlWhere();
                            keyWhere.ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString();
                            keyWhere.Connection = ConnectionSign.AND;
                            keyWhere.Search = SearchSign.BT;
                            keyWhere.Value = taskUuid.ToArray();
                            Wheres.Add(keyWhere);
                            // Adds this batch's size to the count shared by all batches. The total
                            // is passed to Report as the progress numerator.
                            currentcount += taskUuid.Count;
                            ICommand Edit_cmd = mDBidKeywordRules.GetUpdateCommand(connection, updatemodel, Wheres);
                            // The time-interval rows are rewritten for this batch when the new
                            // rule uses TimeInterval ways, or when the only edited column is
                            // TimeInterval. This happens before the rule row itself is updated,
                            // and it uses the same tagged key as the transaction.
                            if (updatemodel.Ways == EBiddingWays.TimeInterval || (columns != null && columns.Length == 1 && columns[0] == EDisplayType.TimeInterval))
                            {
                                BBidTimeIntervalRules.UpdateBidTimeIntervalRules(key, taskUuid, updatemodel.TimeIntervalRules);
                            }
                            // The batch counts as failed only when an exception is thrown. The
                            // boolean that SynchroExec returns does not change taskResult in this
                            // overload.
                            mDBidKeywordRules.SynchroExec(connection, Edit_cmd);
                            comm.Report(currentcount, totalcount);
                        }
                        catch (Exception ex)
                        {
                            BidSogouLog.Bll.Print.Error("dhfhghgvmgctlzer_utform_[, ex::BidKeywordRules:Edit", ex);
                            taskResult = false;
                        }
                    });
                }
                // Inserts are batched with the same 1000 per-list size and the same early exit on
                // failure or cancel. They run only after the whole update loop has finished,
                // because Parallel.ForEach blocks until every batch is done.
                if (insertmodels.Count > 0)
                {
                    List<List<MBidKeywordRules>> lists = TaskSplitHelper<MBidKeywordRules>.SplitCollectionsByPer(insertmodels, 1000);
                    Parallel.ForEach(lists, (taskmodules) =>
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
                            currentcount += taskmodules.Count;
                            List<ICommand> insertcmds = new List<ICommand>();
                            foreach (MBidKeywordRules MRule in taskmodules)
                            {
                                // Builds one insert command per rule, then executes the whole
                                // batch's commands in a single SynchroExec call on the shared
                                // connection.
                                var insert_cmd = mDBidKeywordRules.GetInsertCommand(connection, MRule);
                                insertcmds.Add(insert_cmd);
                            }
                            mDBidKeywordRules.SynchroExec(connection, insertcmds);
                            comm.Report(currentcount, totalcount);
                        }
                        catch (Exception ex)
                        {
                            BidSogouLog.Bll.Print.Error("[,. _utform_[, ex::BidKeywordRules:Edit", ex);
                            taskResult = false;
                        }
                    });
                }
                // A cancel that arrives while the batches are running still rolls back work that
                // had already finished. The transaction is committed only when every batch ran
                // without an exception and no cancel was requested.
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
                // An exception outside the batches, for example from getting the connection or
                // beginning the transaction, ends here. The method returns false, and the finally
                // block then reverts the grid state.
                BidSogouLog.Bll.Print.Error("] _utform_++ _utform_ ++--- _utform_XXXQuick-Edit---++ _utform_++ ---- _utform_auto-disconnect-----0000 _utform_<-- _utform_00000000 _utform_0 _utform_-------]qwertyuiopasdfghj-++line:221 _utform_字段：", ex);
                taskResult = false;
                return false;
            }
            finally
            {
                // Runs on every exit path, but acts only when taskResult is false. Only the first
                // edited column is passed on, and RevertColumnsState acts only for Device and
                // Region.
                if (!taskResult)
                {
                    if (columns != null && columns.Length > 0)
                    {
                        RevertColumnsState(updateids, insertids, columns[0]);
                    }
                }
            }
        }
        /// <summary>
        /// 导入备份
        /// </summary>
        /// <param name="comm"></param>
        /// <param name="akey"></param>
        /// <param name="updatemodels"></param>
        /// <param name="maccount"></param>
        /// <param name="IsContainReplaceKeyword"></param>
        /// <param name="IsContainLoopTime"></param>
        /// <param name="IsContainOnceTime"></param>
        /// <param name="successCount"></param>
        /// <returns></returns>
        public static bool Edit(TaskCommand comm, DBKey akey, List<MKRulesBackupDetail> updatemodels, MAccount maccount, bool IsContainOnceTime, bool IsContainLoopTime, bool IsContainReplaceKeyword,bool IsContainTimeInterval, out int successCount)
        {
            // Imports rule rows from a backup file. Each row is updated only if its bidding type
            // is allowed by the flags, its account matches maccount, and its plan, group, keyword
            // and existing rule can all be found. successCount is set first so that every early
            // return reports 0.
            successCount = 0;
            DBKey key = akey.Copy();
            key.Tag = "edit_data_key";
            bool taskResult = true;
            try
            {
                if (comm.IsCancel)
                {
                    return false;
                }
                int totalcount = updatemodels.Count;
                int currentcount = 0;
                // These counters are shared by all parallel items. successcount counts rows whose
                // update returned true, errorcount counts rows that were skipped or whose update
                // returned false, and only successcount is passed back to the caller.
                int successcount = 0;
                int errorcount = 0;
                var connection = ManagerConnection.GetSQLiteConnection(key);
                ManagerConnection.BeginTransaction(key);
                if (updatemodels.Count > 0)
                {
                    // Each backup row is handled as its own parallel item, without batching. Every
                    // item runs its own lookups and its own single-row update on the shared
                    // transaction connection.
                    Parallel.ForEach(updatemodels, (updatemodel) =>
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
                            //设置能执行的规则
                            bool IsCanExecute = true;
                            // The type flags act as an allow-list. For example, a LoopTime row
                            // imported with IsContainLoopTime false is counted as an error and
                            // left unchanged.
                            if ((updatemodel.Ways == EBiddingWays.OnceTime && !IsContainOnceTime))
                                IsCanExecute = false;
                            if ((updatemodel.Ways == EBiddingWays.LoopTime && !IsContainLoopTime))
                                IsCanExecute = false;
                            if ((updatemodel.Ways == EBiddingWays.TimeInterval && !IsContainTimeInterval))
                                IsCanExecute = false;
                            // A row with a non-empty replacement keyword is skipped when
                            // IsContainReplaceKeyword is false, even if its bidding type is
                            // allowed.
                            if (!string.IsNullOrEmpty(updatemodel.ReplaceKeyword) && !IsContainReplaceKeyword)
                                IsCanExecute = false;
                            string tempAccName = updatemodel.AccountName;
                            long AccountID = -1;
                            // Account names are compared after ToLower and Trim, so case and
                            // surrounding spaces are ignored. A null maccount leaves AccountID at
                            // -1 and blocks the row. A null AccountName in the row throws inside
                            // ToLower, and the catch then fails the whole import.
                            if (maccount != null && string.Compare(tempAccName.ToLower().Trim(), maccount.AccountName.ToLower().Trim()) == 0)
                                AccountID = maccount.AccountID;
                            if (AccountID == -1)
                                IsCanExecute = false;
                            //判断是否有计划存在
                            MPlan plan = BPlan.GetListByPlanId(akey, (int)updatemodel.PlanID);
                            // Plan, group, keyword and rule lookups use the caller's akey, not the
                            // tagged transaction key. They still run after an earlier check has
                            // already blocked the row.
                            if (plan == null)
                            {
                                //计划为空不执行更新
                                IsCanExecute = false;
                            }
                            //判断是否有组存在
                            MGroup group = BGroup.GetMGroupByID(akey, updatemodel.GroupID);
                            // The group found here is also passed to the keyword lookup below, so
                            // the keyword is searched within that group.
                            if (group == null)
                            {
                                //组为空,不执行更新
                                IsCanExecute = false;
                            }
                            //判断是否有关键词存在
                            string keyword = updatemodel.Keyword;
                            // An empty keyword text blocks the row, but the lookup below still
                            // runs with that text.
                            if (string.IsNullOrEmpty(keyword))
                            {
                                //关键词为空不执行更新
                                IsCanExecute = false;
                            }
                            // Looks up the keyword model by group and keyword text. When this
                            // returns null, the rule lookup that follows is skipped and treated as
                            // missing.
                            MBidKeyword mkeyword = BBidKeyword.GetKeywordModel(akey, group, keyword);
                            if (mkeyword == null)
                            {
                                //关键词为空不执行更新
                                IsCanExecute = false;
                            }
                            //判断有无对应的关键词规则
                            MBidKeywordRules rule = mkeyword == null ? null : BBidKeywordRules.GetMRule(akey, mkeyword.KeywordID);
                            //没有
                            if (rule == null)
                            {
                                //没有规则不执行更新
                                IsCanExecute = false;
                            }

                            // The update below filters on the KeywordID stored in the backup row.
                            // The lookups above only decide whether the update runs.
                            MBidKeywordRules newRule = BBidKeywordRules.ConvertToRules(updatemodel);
                            if (IsCanExecute)
                            {
                                //进入执行
                                List<SqlWhere> Wheres = new List<SqlWhere>();
                                SqlWhere keyWhere = new SqlWhere();
                                keyWhere.ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString();
                                keyWhere.Connection = ConnectionSign.AND;
                                keyWhere.Search = SearchSign.BT;
                                // A one-element array is used with SearchSign.BT, which keeps the
                                // same filter shape as the batched updates in the first Edit
                                // overload.
                                keyWhere.Value = new[] { newRule.KeyWordID };
                                Wheres.Add(keyWhere);
                                ICommand Edit_cmd = mDBidKeywordRules.GetUpdateCommand(connection, newRule, Wheres);
                                //更新关键词规则的时间分段
                                if (updatemodel.Ways == EBiddingWays.TimeInterval)
                                {
                                    // For TimeInterval rows, the interval rows are rewritten
                                    // before the rule row and use the tagged transaction key, like
                                    // the first Edit overload.
                                    BBidTimeIntervalRules.UpdateBidTimeIntervalRules(key, new List<long>() { newRule.KeyWordID }, newRule.TimeIntervalRules);
                                }
                                // Unlike the first Edit overload, this one uses the boolean result
                                // to decide whether the row counts as a success or an error.
                                bool result = mDBidKeywordRules.SynchroExec(connection, Edit_cmd);
                                if (result)
                                {
                                    successcount++;
                                }
                                else
                                {
                                    errorcount++;
                                }
                            }
                            else
                            {
                                //否则记录未成功导入的条目
                                errorcount++;
                            }
                            // Progress counts one step per backup row, whether the row succeeded
                            // or not. The message passes the running success, error and current
                            // counts into its format placeholders.
                            currentcount++;
                            comm.Report((double)currentcount, (double)totalcount, string.Format("(_utform_成功_utform」{0};$_utform」{1};_utform_当前_utform」{2}", successcount, errorcount, currentcount));
                        }
                        catch (Exception ex)
                        {
                            BidSogouLog.Bll.Print.Error("[,. _utform_[, ex::BidKeywordRules:Edit", ex);
                            taskResult = false;
                        }
                    });
                }
                // The count is handed back even when the transaction is rolled back just below.
                // After a cancel or failure it counts updates that returned true but were not
                // committed.
                successCount = successcount;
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
                BidSogouLog.Bll.Print.Error("] _utform_++ _utform_ ++--- _utform_XXXQuick-Edit---++ _utform_++ ---- _utform_auto-disconnect-----0000 _utform_<-- _utform_00000000 _utform_0 _utform_-------]qwertyuiopasdfghj-++line:221 _utform_字段：", ex);
                taskResult = false;
                return false;
            }
        }
        /// <summary>
        /// 将导入文件的一行转换成出价规则
        /// </summary>
        /// <param name="detail"></param>
        /// <returns></returns>
        public static MBidKeywordRules ConvertToRules(MKRulesBackupDetail detail)
        {
            // Returns a SetDefault instance for a null detail. Otherwise the initializer replaces
            // that instance, so fields not copied from detail keep the MBidKeywordRules
            // constructor values, not the SetDefault ones. If the initializer itself throws, rules
            // is never reassigned and the catch returns the SetDefault instance.
            MBidKeywordRules rules = new MBidKeywordRules();
            rules.SetDefault();
            if (detail == null)
                return rules;
            try
            {
                rules = new MBidKeywordRules()
                {
                    KeyWordID = detail.KeywordID,
                    Device = detail.Device,
                    ReplaceKeyword = detail.ReplaceKeyword,
                    BiddingPause = detail.BiddingPause,
                    AdRankBegin = detail.AdRankBegin,
                    AdRankEnd = detail.AdRankEnd,
                    RankType = detail.RankType,
                    MaxBid = detail.MaxBid,
                    MaxBidType = detail.MaxBidType,
                    IsEnableEstimate = detail.IsEnableEstimate,
                    RegionType = detail.RegionType,
                    Region = detail.Region,
                    DefaultRegion = detail.DefaultRegion,
                    MinBid = detail.MinBid,
                    Ways = detail.Ways,
                    StartDate = detail.StartDate,
                    EndDate = detail.EndDate,
                    ScheduleInterval = detail.ScheduleInterval,
                    OptHours = detail.OptHours,
                    Priority = detail.Priority,
                    Strategy = detail.Strategy,
                    RestorePrice = detail.RestorePrice,
                    VirtualHeight = detail.VirtualHeight,
                    Type=detail.Type,
                    OutOfTimeInterval=detail.OutOfTimeInterval,
                    MinBidType=detail.MinBidType
                };
                // Time-interval rules are parsed only for TimeInterval rows that have a non-empty
                // JSON string, which holds a list of BidTimeIntervalUploadItem. If deserialization
                // or a conversion throws, the catch returns the rule built so far, without a
                // complete interval list.
                if (rules.Ways == EBiddingWays.TimeInterval && detail.TimeIntervalRules != null && detail.TimeIntervalRules != string.Empty)
                {
                    List<BidTimeIntervalUploadItem> UploadList = MyJson.Deserialize<List<BidTimeIntervalUploadItem>>(detail.TimeIntervalRules);
                    rules.TimeIntervalRules = new List<MBidTimeIntervalRules>();
                    foreach (BidTimeIntervalUploadItem item in UploadList)
                    {
                        rules.TimeIntervalRules.Add(item.ConvertToIntervalRules());
                    }
                }
                // MaxBidPCPrice and MaxBidMBPrice are not among the fields copied from the backup
                // row. When MaxBidType is UseDefaultRule, both are forced to 0.
                if (rules.MaxBidType==EFixedBidType.UseDefaultRule)
                {
                    rules.MaxBidMBPrice = rules.MaxBidPCPrice = 0;
                }
                return rules;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("ert2...:BidKeywordRules:ConvertToRules", ex);
                return rules;
            }
        }

        #region 恢复备份列的状态

        /// <summary>
        /// 恢复备份列的状态
        /// </summary>
        /// <param name="updateids"></param>
        /// <param name="insertids"></param>
        /// <param name="column"></param>
        private static void RevertColumnsState(List<long> updateids, List<long> insertids, EDisplayType column)
        {
            // Undoes the grid index changes for keywords whose edit failed, by copying BackupIndex
            // back into the Device or Region index. Any other column is left alone. Both lists
            // must be non-null, because Count is read before the switch.
            if (updateids.Count <= 0 && insertids.Count <= 0)
                return;

            switch (column)
            {
                case EDisplayType.Device:
                    foreach (long keywordid in updateids)
                    {
                        // The binding index may have no entry for an id, and such ids are skipped.
                        BidKeywordDataGridDicData dic = BBidKeyword.BindingDataIndex.GetDicData(keywordid);
                        if (dic != null)
                            dic.DeviceIndex = dic.BackupIndex;
                    }
                    foreach (long keywordid in insertids)
                    {
                        BidKeywordDataGridDicData dic = BBidKeyword.BindingDataIndex.GetDicData(keywordid);
                        if (dic != null)
                        {
                            // Inserted ids also get IsDefault set back to true, in addition to
                            // having the index restored. Updated ids only have the index restored.
                            dic.DeviceIndex = dic.BackupIndex;
                            dic.IsDefault = true;
                        }
                    }
                    break;
                case EDisplayType.Region:
                    foreach (long keywordid in updateids)
                    {
                        BidKeywordDataGridDicData dic = BBidKeyword.BindingDataIndex.GetDicData(keywordid);
                        if (dic != null)
                            dic.RegionIndex = dic.BackupIndex;
                    }
                    foreach (long keywordid in insertids)
                    {
                        BidKeywordDataGridDicData dic = BBidKeyword.BindingDataIndex.GetDicData(keywordid);
                        if (dic != null)
                        {
                            dic.RegionIndex = dic.BackupIndex;
                            dic.IsDefault = true;
                        }
                    }
                    break;
            }
        }
        #endregion

        #region 更新一个关键词的出价规则
        /// <summary>
        /// Updates one keyword's rule row, filtered by the keywordid argument, and returns the
        /// result of SynchroExec. After each call it writes the model's id, its pause value and the
        /// SQL text to the error log, whatever the result. The filter uses keywordid, while the log
        /// uses MRule.KeyWordID.
        /// </summary>
        public static bool UpdateBid(DBKey dbKey, MBidKeywordRules MRule, long keywordid, params ColumnName.EBidKeywordRules[] columns)
        {
            List<SqlWhere> Wheres = new List<SqlWhere>();
            SqlWhere keywordWhere = new SqlWhere();
            keywordWhere.Search = SearchSign.Equal;
            keywordWhere.ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString();
            keywordWhere.Value = keywordid;
            Wheres.Add(keywordWhere);
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            var command = mDBidKeywordRules.GetUpdateCommand(connection, MRule, Wheres);
            bool res = mDBidKeywordRules.SynchroExec(connection, command);
            BidSogouLog.BidSogou.Print.Error((MRule.KeyWordID.ToString() + ":" + MRule.BiddingPause.ToString() + ":" + command.SqlText));
            return res;
        }
        #endregion

        #region 插入出价规则
        /// <summary>
        /// Builds one insert command per rule and executes them together in a single SynchroExec
        /// call, so the returned value reflects the whole list.
        /// </summary>
        public static bool Insert(DBKey dbKey, List<MBidKeywordRules> MRules)
        {
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            List<ICommand> cmds = new List<ICommand>();
            foreach (MBidKeywordRules MRule in MRules)
            {
                var command = mDBidKeywordRules.GetInsertCommand(connection, MRule);
                cmds.Add(command);
            }
            return mDBidKeywordRules.SynchroExec(connection, cmds);
        }
        /// <summary>
        /// Runs an insert command built elsewhere on the connection for dbKey. It adds no logic of
        /// its own.
        /// </summary>
        public static bool Insert(DBKey dbKey, ICommand insertCommad)
        {
            var con = ManagerConnection.GetSQLiteConnection(dbKey);
            return mDBidKeywordRules.SynchroExec(con, insertCommad);
        }
        /// <summary>
        /// Runs a delete command built elsewhere through the same SynchroExec path as the inserts.
        /// </summary>
        public static bool Delete(DBKey dbKey, ICommand deleteCommad)
        {
            var con = ManagerConnection.GetSQLiteConnection(dbKey);
            return mDBidKeywordRules.SynchroExec(con, deleteCommad);
        }
        public static bool Insert(DBKey dbKey, List<ICommand> insertCommads)
        {
            // A null or empty list counts as success and does not take a connection.
            if (insertCommads == null || insertCommads.Count <= 0)
                return true;
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            return mDBidKeywordRules.SynchroExec(connection, insertCommads);
        }
        /// <summary>
        /// 异步插入关键词规则
        /// </summary>
        public static void AsynInsert(DBKey dbKey, List<MBidKeywordRules> MBidKeywordRuless)
        {
            List<ICommand> cmds = new List<ICommand>();
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            foreach (MBidKeywordRules Mrule in MBidKeywordRuless)
            {

                var command = mDBidKeywordRules.GetInsertCommand(connection, Mrule);
                cmds.Add(command);
            }
            mDBidKeywordRules.AsynchroExec(connection, cmds);
        }
        #endregion

        #region 获得运行参数
        /// <summary>
        /// Builds the runtime bidding parameters for one keyword from the joined keyword and rule
        /// row. The select is limited to one row. The method returns null when no row matches, when
        /// any column fails to convert, or when the query throws.
        /// </summary>
        internal static MBidRunRule GetRunRule(DBKey dbKey, long keywordid)
        {
            try
            {
                MBidRunRule mRunRule = null;
                var ConnectionSign = "m_BidKeywordRules.KeyWordID";
                List<SqlWhere> Wheres = new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.Equal, Value = keywordid, TableName = "m_BidKeywordRules" } };
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // The limit of one row, starting at index 0, means the loop below fills mRunRule
                // at most once.
                var command = mDBidKeywordRules.GetBidRuleSelectCommand(connection, Wheres, null, null, new SqlLimit() { Index = 0, Length = 1 }, ConnectionSign);
                mDBidKeywordRules.GetDataReader(connection, command,
                    (reader) =>
                    {
                        while (reader.Read())
                        {
                            try
                            {
                                mRunRule = new MBidRunRule();
                                object value = null;
                                // Direct unboxing casts such as (long) or (int) need the provider
                                // to return exactly that type. A mismatch throws
                                // InvalidCastException, and the catch turns it into a null result.
                                // The Convert calls accept any numeric type.
                                value = reader[ColumnName.EBidKeyword.AccountID.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.AccountId = (long)value;
                                value = reader[ColumnName.EBidKeyword.GroupID.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.GroupId = (long)value;
                                value = reader[ColumnName.EBidKeyword.PlanID.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.PlanId = (long)value;
                                value = reader[ColumnName.EBidKeyword.KeywordID.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.KeywordId = (long)value;
                                value = reader[ColumnName.EBidKeyword.Keyword.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.Keyword = (string)value;
                                value = reader[ColumnName.EBidKeyword.InitPCPrice.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.InitPcPrice = Convert.ToDecimal(value);
                                value = reader[ColumnName.EBidKeyword.InitMobilePrice.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.InitMobilePrice = Convert.ToDecimal(value);
                                value = reader[ColumnName.EBidKeyword.PCPrice.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.PcPrice = Convert.ToDecimal(value);
                                value = reader[ColumnName.EBidKeyword.MobilePrice.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.MbPrice = Convert.ToDecimal(value);
                                value = reader[ColumnName.EBidKeyword.PriceRatio.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.MobileRatio = Convert.ToDecimal(value);
                                value = reader[ColumnName.EBidKeyword.PriceRatioType.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.PriceRatioType = (EPriceRatioType)value;
                                // The Ways column is read twice, here into BiddingWays and again
                                // later into Ways, so both properties hold the same stored value.
                                value = reader[ColumnName.EBidKeywordRules.Ways.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.BiddingWays = (EBiddingWays)(int)value;
                                value = reader[ColumnName.EBidKeywordRules.OutOfTimeInterval.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.OutOfTimeInterval = (int)value;
                                value = reader[ColumnName.EBidKeywordRules.Device.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.Device = (EDeviceType)(int)value;
                                value = reader[ColumnName.EBidKeywordRules.Type.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.Type = (EBiddingRulesType)(int)value;
                                value = reader[ColumnName.EBidKeywordRules.MinBid.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.MinBid = Convert.ToDecimal(value);
                                value = reader[ColumnName.EBidKeywordRules.MaxBid.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.MaxBid = Convert.ToDecimal(value);
                                value = reader[ColumnName.EBidKeywordRules.MaxBidType.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.MaxBidType = (EFixedBidType)(int)value;

                                value = reader[ColumnName.EBidKeywordRules.MaxBidPCPrice.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.MaxBidPCPrice = Convert.ToDecimal(value).ToDecimailF2();
                                value = reader[ColumnName.EBidKeywordRules.MaxBidMBPrice.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.MaxBidMBPrice = Convert.ToDecimal(value).ToDecimailF2();

                                value = reader[ColumnName.EBidKeywordRules.MinBidType.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.MinBidType = (EFixedBidType)(int)value;
                                value = reader[ColumnName.EBidKeywordRules.RegionType.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.RegionType = (ERegionType)value;
                                value = reader[ColumnName.EBidKeywordRules.Region.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.Region = (int)value;
                                value = reader[ColumnName.EBidKeywordRules.DefaultRegion.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.DefaultRegion = (int)value;
                                value = reader[ColumnName.EBidKeywordRules.AdRankBegin.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.AdRankBegin = (int)value;
                                value = reader[ColumnName.EBidKeywordRules.AdRankEnd.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.AdRankEnd = (int)value;
                                // Keeps AdRankBegin no larger than AdRankEnd. For example, stored
                                // values 5 and 2 become 2 and 5.
                                if (mRunRule.AdRankEnd < mRunRule.AdRankBegin)
                                {
                                    int tmp = mRunRule.AdRankBegin;
                                    mRunRule.AdRankBegin = mRunRule.AdRankEnd;
                                    mRunRule.AdRankEnd = tmp;
                                }
                                // Converted with Convert.ToInt32, so the stored numeric type does
                                // not matter, unlike the (int) casts used for the other enums.
                                value = reader[ColumnName.EBidKeywordRules.VirtualHeightType.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.VirtualHeightType = (EVirtualType)Convert.ToInt32(value);
                                value = reader[ColumnName.EBidKeywordRules.VirtualHeight.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.VirtualHeight = Convert.ToDecimal(value);
                                value = reader[ColumnName.EBidKeywordRules.Strategy.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.Strategy = (EBiddingRulesStrategy)(int)value;
                                value = reader[ColumnName.EBidKeywordRules.Ways.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.Ways = (EBiddingWays)(int)value;
                                value = reader[ColumnName.EBidKeywordRules.IsEnableEstimate.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.BidEstimateMode = (EEnableEstimate)(int)value;
                                value = reader[ColumnName.EBidKeywordRules.RankType.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.RankType = (ERankTypeState)(int)value;

                                value = reader[ColumnName.EBidKeywordRules.ScheduleInterval.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.ScheduleInterval = (int)value;
                                // OptHours holds a JSON two-dimensional int array, which
                                // MBidRunWayRange turns into a schedule range. A parse failure is
                                // logged and leaves OptHours unset, but the rest of the rule is
                                // still returned.
                                value = reader[ColumnName.EBidKeywordRules.OptHours.ToString()];
                                if (value != DBNull.Value)
                                {
                                    string optHours = (string)value;
                                    if (!string.IsNullOrEmpty(optHours))
                                    {
                                        try
                                        {
                                            Bidding.Model.Common.MScheduleRange MScheduleRange = null;
                                            int[,] OptHours = MyJson.Deserialize<int[,]>(optHours);
                                            if (OptHours != null)
                                                MScheduleRange = new MBidRunWayRange().GetScheduleRange(OptHours);
                                            mRunRule.OptHours = MScheduleRange;
                                        }
                                        catch (Exception ex)
                                        {
                                            BidSogouLog.Bll.Print.Error("torDefau_utform_（_utform_:_utform_:_utform_" + keywordid, ex);
                                        }
                                    }
                                }


                                // The DateTime cast requires the provider to return DateTime for
                                // these columns. Any other stored type ends in the catch and
                                // yields a null rule.
                                value = reader[ColumnName.EBidKeywordRules.EndDate.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.EndDate = (DateTime)value;
                                value = reader[ColumnName.EBidKeywordRules.StartDate.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.StartDate = (DateTime)value;
                                value = reader[ColumnName.EBidKeywordRules.Priority.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.Priority = (EPriority)value;
                                value = reader[ColumnName.EBidKeywordRules.RepeatTag.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.RepeatTag = (long)value;
                                value = reader[ColumnName.EBidKeywordRules.ReplaceKeyword.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.ReplaceKeyword = (string)value;
                                value = reader[ColumnName.EBidKeywordRules.CurrentPostion.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.RCurrentPostion = (EPostionType)value;
                                value = reader[ColumnName.EBidKeywordRules.CurrentRank.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.RCurrentRank = (int)value;
                                value = reader[ColumnName.EBidKeywordRules.CurrentMobilePostion.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.RCurrentMobilePostion = (EPostionType)value;
                                value = reader[ColumnName.EBidKeywordRules.CurrentMobileRank.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.RCurrentMobileRank = (int)value;
                                value = reader[ColumnName.EBidKeywordRules.DBIndex.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.DBIndex = (string)value;
                                value = reader[ColumnName.EBidKeywordRules.RestorePrice.ToString()];
                                if (value != DBNull.Value)
                                    mRunRule.RestorePrice = Convert.ToDecimal(value);
                            }
                            catch (Exception ex)
                            {
                                // A failure on any column discards the whole rule, so callers
                                // never receive a partly filled MBidRunRule.
                                BidSogouLog.Bll.Print.Error("get_RunRule:keywordid:" + keywordid, ex);
                                mRunRule = null;
                            }
                        }
                    });
                return mRunRule;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("get_RunRule:_utform_<:", ex);
                return null;
            }
        }
        #endregion

        #region 获得替换关键词集合
        /// <summary>
        /// 获得替换关键词集合
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="keywordids"></param>
        /// <returns></returns>
        public static ObservableCollection<KeywordReplaceItem> GetKeywordReplace(DBKey dbkey, List<long> keywordids)
        {
            try
            {
                ObservableCollection<KeywordReplaceItem> mlistItems = new ObservableCollection<KeywordReplaceItem>();
                var ConnectionSign = "m_BidKeywordRules.KeyWordID";
                List<SqlWhere> Wheres = new List<SqlWhere>() { new SqlWhere() { ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.BT, Value = keywordids.ToArray(), TableName = "m_BidKeywordRules" } };
                var connection = ManagerConnection.GetSQLiteConnection(dbkey);
                var command = mDBidKeywordRules.GetBidRuleSelectCommand(connection, Wheres, null, null, null, ConnectionSign);
                mDBidKeywordRules.GetDataReader(connection, command,
                    (reader) =>
                    {
                        int index = 0;
                        while (reader.Read())
                        {
                            try
                            {
                                // The index is incremented before each item is built, so the first
                                // row gets Index 1.
                                index++;
                                KeywordReplaceItem item = new KeywordReplaceItem();
                                item.Index = index;
                                object objKeyWordID = reader[ColumnName.EBidKeyword.KeywordID.ToString()];
                                if (objKeyWordID != DBNull.Value)
                                {
                                    item.KeywordId = (long)objKeyWordID;
                                }
                                object objKeyword = reader[ColumnName.EBidKeyword.Keyword.ToString()];
                                if (objKeyword != DBNull.Value)
                                {
                                    item.Keyword = (string)objKeyword;
                                }
                                object objReplaceKeyword = reader[ColumnName.EBidKeywordRules.ReplaceKeyword.ToString()];
                                if (objReplaceKeyword != DBNull.Value)
                                {
                                    item.ReplaceKeyword = (string)objReplaceKeyword;
                                }
                                // The loaded replacement is copied into ReplaceKeywordBackup, so
                                // the item carries both its current value and the value read from
                                // the database.
                                item.ReplaceKeywordBackup = item.ReplaceKeyword;
                                mlistItems.Add(item);
                            }
                            catch (Exception)
                            {
                                BidSogouLog.Bll.Print.Error("selectprior_utform_[+vunctim ex::BidKeywordRules:GetKeywordReplace:WHILE");
                                return;
                            }
                        }
                    });
                return mlistItems;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("selectprior_utform_[+vunctim ex::BidKeywordRules:GetKeywordReplace:Exceptiopack:Exceptiofinism", ex);
                return null;
            }
        }
        #endregion

        #region 清空未托管的效果数据
        /// <summary>
        /// 清空未托管的效果数据
        /// </summary>
        internal static void DeleteNotBidRule(DBKey dbKey)
        {
            // The delete command is built by the keyword data-access class DBidKeyword, but it
            // runs on this connection through the rule object's AsynchroExec. No result is
            // returned.
            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            //清除未托管的关键词数据
            DBidKeyword dBidKeyword = new DBidKeyword();
            var deleResult = dBidKeyword.GetDeleteNotBidRuleCommand(connection);
            mDBidKeywordRules.AsynchroExec(connection, deleResult);
        }
        #endregion

        #region 根据KeywordID获取MRule
        /// <summary>
        /// 根据KeywordID获取MRule
        /// </summary>
        /// <param name="aKey">数据表</param>
        /// <param name="keywordid">关键词编号KeywordID</param>
        /// <returns>返回MBidKeywordRules模型</returns>
        public static MBidKeywordRules GetMRule(DBKey aKey, long keywordid)
        {
            // Filters on KeyWordID with Equal and returns the first row that GetList produces, or
            // null when the list is null or empty.
            List<SqlWhere> Wheres = new List<SqlWhere>();
            SqlWhere keywordWhere = new SqlWhere();
            keywordWhere.ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString();
            keywordWhere.Search = SearchSign.Equal;
            keywordWhere.Value = keywordid;
            Wheres.Add(keywordWhere);
            List<MBidKeywordRules> list = GetList(aKey, Wheres, null, null, null);
            if (list == null || list.Count <= 0)
                return null;
            return list[0];
        }
        #endregion

        #region 获取最大预警价
        /// <summary>
        /// Uses -1 as the "not found" value. The method returns false when dbKey is null, when the
        /// table has no AlarmPrice values (MAX gives NULL), or when the maximum is exactly -1. For
        /// example, a maximum of 12.5 returns true with alarmPrice 12.5.
        /// </summary>
        public static bool GetMaxAlarmPrice(DBKey dBKey, out decimal alarmPrice)
        {
            var tmpPrice = decimal.MinusOne;
            if (dBKey != null)
            {
                var connection = ManagerConnection.GetSQLiteConnection(dBKey);
                var defaultSql = new MySqlString();
                defaultSql.Append("SELECT Max(AlarmPrice) AS maxAlarm FROM m_BidKeywordRules;");
                var command = new ICommand
                {
                    Connection = connection,
                    SqlText = defaultSql.ToString()
                };
                DBidKeywordRules dRules = new DBidKeywordRules();
                dRules.GetDataReader(connection, command,
                    (reader) =>
                    {
                        while (reader.Read())
                        {
                            try
                            {
                                object value = null;

                                value = reader["maxAlarm"];
                                if (value != DBNull.Value)
                                {
                                    tmpPrice = Convert.ToDecimal(value);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Conversion errors are rethrown rather than logged here, unlike
                                // the other reader callbacks in this class.
                                throw ex;
                            }
                        }
                    });
            }
            alarmPrice = tmpPrice;
            if (tmpPrice == decimal.MinusOne)
                return false;
            return true;
        }
        #endregion

        #region 获取文件夹下规则
        /// <summary>
        /// 获取文件夹下规则
        /// </summary>
        /// <param name="dbKey">当前数据库</param>
        /// <param name="folderuuid">文件夹编号</param>
        /// <returns></returns>
        public static List<MBidKeywordRules> GetKeywordRulesByFolder(DBKey dbKey, string folderuuid)
        {
            // Only a null key or an exactly empty folder id returns an empty list. A null
            // folderuuid still reaches the query. The list returned holds only the Folderuuid,
            // KeyWordID and RuleMode columns.
            if (dbKey == null || folderuuid == "")
                return new List<MBidKeywordRules>();
            List<SqlWhere> Wheres = new List<SqlWhere>();
            Wheres.Add(new SqlWhere()
            {
                Connection = ConnectionSign.AND,
                ColumnName = ColumnName.EBidKeywordRules.Folderuuid.ToString(),
                Search = SearchSign.Equal,
                Value = folderuuid
            });
            return BBidKeywordRulesBase.GetList(dbKey, Wheres, null, null, null, ColumnName.EBidKeywordRules.Folderuuid, ColumnName.EBidKeywordRules.KeyWordID, ColumnName.EBidKeywordRules.RuleMode);
        }
        #endregion

        #region 获取文件夹下关键词编号
        /// <summary>
        /// 获取文件夹下关键词编号
        /// </summary>
        /// <param name="dbKey">当前数据库</param>
        /// <param name="folderuuid">文件夹编号</param>
        /// <returns></returns>
        public static List<long> GetKeywordIdByFolder(DBKey dbKey, string folderuuid)
        {
            // A single Equal filter on Folderuuid, which is passed straight to GetKeywordId.
            return GetKeywordId(dbKey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidKeywordRules.Folderuuid.ToString(),
                    Search = SearchSign.Equal,
                    Value = folderuuid
                }
            });
        }
        #endregion

        #region 获取文件夹下关键词编号但使用组规则
        /// <summary>
        /// 获取文件夹下关键词编号但使用组规则
        /// </summary>
        /// <param name="dbKey">当前数据库</param>
        /// <param name="folderuuid">文件夹编号</param>
        /// <returns></returns>
        public static List<long> GetKeywordIdByFolderAndUseFolderRule(DBKey dbKey, string folderuuid)
        {
            // Both filters are joined with AND, so only keywords in the folder whose RuleMode
            // equals ERuleMode.UseFolderRule are returned.
            return GetKeywordId(dbKey, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidKeywordRules.Folderuuid.ToString(),
                    Search = SearchSign.Equal,
                    Value = folderuuid,
                    Connection = ConnectionSign.AND
                },
                new SqlWhere()
                {
                    ColumnName = ColumnName.EBidKeywordRules.RuleMode.ToString(),
                    Search = SearchSign.Equal,
                    Value = (int)ERuleMode.UseFolderRule,
                    Connection = ConnectionSign.AND
                }
            });
        }
        #endregion

        #region 获取关键词编号(内部方法)
        /// <summary>
        /// 获取关键词编号(内部方法)
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public static List<long> GetKeywordId(DBKey dbKey, List<SqlWhere> wheres)
        {
            // Reads KeyWordID from every row of the given filters and never returns null. A read
            // failure keeps the ids collected so far, and an outer failure returns an empty list.
            try
            {
                List<long> keywordids = new List<long>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDBidKeywordRules.GetKeywordIdCommand(connection, wheres);
                mDBidKeywordRules.GetDataReader(connection, command,
                    (reader) =>
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                var tmp = reader[ColumnName.EBidKeywordRules.KeyWordID.ToString()];
                                if (tmp != DBNull.Value)
                                    keywordids.Add((long)tmp);
                            }
                        }
                        catch (Exception ex)
                        {
                            BidSogouLog.Bll.Print.Error("KeywoegyoryGroup_utform_m:_utform_:_utform_:_utform_:_utform_)_utform_.:BidKeywordRules:GetKeywordId", ex);
                        }
                    });
                return keywordids;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("tryoegyoryGroup_utform_m:_utform_:_utform_:_utform_:_utform_)_utform_.:BidKeywordRules:GetKeywordId", ex);
                return new List<long>();
            }
        }
        #endregion

        #region 根据关键词编号获取规则和对应文件夹编号
        /// <summary>
        /// 根据关键词编号获取规则和对应文件夹编号
        /// </summary>
        /// <param name="dbKey">当前数据库</param>
        /// <param name="keywordids">关键词编号</param>
        /// <returns></returns>
        public static List<MBidKeywordRules> GetKeywordRulesWithFolder(DBKey dbKey, List<long> keywordids)
        {
            // A null key or a null id list returns an empty list without a query. Only Folderuuid
            // and KeyWordID are loaded for each matching rule.
            if (dbKey == null || keywordids == null)
                return new List<MBidKeywordRules>();
            List<SqlWhere> Wheres = new List<SqlWhere>();
            Wheres.Add(new SqlWhere()
            {
                Connection = ConnectionSign.AND,
                ColumnName = ColumnName.EBidKeywordRules.KeyWordID.ToString(),
                Search = SearchSign.BT,
                Value = keywordids.ToArray()
            });
            return BBidKeywordRulesBase.GetList(dbKey, Wheres, null, null, null, ColumnName.EBidKeywordRules.Folderuuid, ColumnName.EBidKeywordRules.KeyWordID);
        }
        #endregion

        #region 检测是否有规则
        /// <summary>
        /// Counts the given keywords' rule rows whose BiddingPause differs from -1. The filters use
        /// literal column names instead of the enum names. keywordids must be non-null, because
        /// ToArray runs outside any try block.
        /// </summary>
        public static long HaveRuleCount(DBKey dbKey, List<long> keywordids)
        {
            long count = 0;

            List<SqlWhere> Wheres = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName="KeyWordID",
                    Connection= ConnectionSign.AND,
                    Search=SearchSign.BT,
                    Value= keywordids.ToArray()
                },
                new SqlWhere()
                {
                    ColumnName="BiddingPause",
                    Connection= ConnectionSign.AND,
                    Search=SearchSign.NotEqual,
                    Value=-1
                }
            };

            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            var command = mDBidKeywordRules.GetHaveRuleCount(connection, Wheres);

            count = 0;
            mDBidKeywordRules.GetDataReader(connection, command,
                (reader) =>
                {
                    try
                    {
                        // Reads the first column of the first row as an Int64. A failure is logged
                        // and leaves the count at 0.
                        if (reader.Read())
                            count = (long)reader[0];
                    }
                    catch (Exception ex)
                    {
                        BidSogouLog.Bll.Print.Error("Daattyrhtrte_utform_ta_utform_si tttghgh:_utform_:_utform_:_utform_", ex);
                    }
                });
            return count;
        }

        /// <summary>
        /// Applies the same two filters as HaveRuleCount but returns the matching keyword ids. A
        /// read failure keeps the ids read before it.
        /// </summary>
        public static List<long> HaveRule(DBKey dbKey, List<long> keywordids)
        {
            List<SqlWhere> Wheres = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName="KeyWordID",
                    Connection= ConnectionSign.AND,
                    Search=SearchSign.BT,
                    Value= keywordids.ToArray()
                },
                new SqlWhere()
                {
                    ColumnName="BiddingPause",
                    Connection= ConnectionSign.AND,
                    Search=SearchSign.NotEqual,
                    Value=-1
                }
            };

            var connection = ManagerConnection.GetSQLiteConnection(dbKey);
            var command = mDBidKeywordRules.GetHaveRule(connection, Wheres);
            List<long> haveruleids = new List<long>();
            mDBidKeywordRules.GetDataReader(connection, command,
                (reader) =>
                {
                    try
                    {
                        while (reader.Read())
                            haveruleids.Add((long)reader[ColumnName.EBidKeywordRules.KeyWordID.ToString()]);
                    }
                    catch (Exception ex)
                    {
                        BidSogouLog.Bll.Print.Error("Daattyrhtrte_utform_ta_utform_si tttghgh:_utform_:_utform_:_utform_", ex);
                    }
                });
            return haveruleids;
        }
        #endregion

        #region 更新规则
        /// <summary>
        /// A null model throws, and the throw is caught and returned as false. After a successful
        /// row update, the interval rows for the model's own KeyWordID are rewritten when it uses
        /// TimeInterval ways or the folder rule and has an interval list. The result then reflects
        /// that second update, so the wheres should select that same keyword.
        /// </summary>
        public static bool UpdateRule(DBKey dbKey, MBidKeywordRules mBidKeywordRules, List<SqlWhere> wheres)
        {
            try
            {
                if (mBidKeywordRules == null)
                    throw new Exception("focu_utform_ther udateion _utform_关键词规则_utform_不能为空");
                var result = BBidKeywordRulesBase.Update(dbKey, mBidKeywordRules, wheres);
                if (result && (mBidKeywordRules.Ways == EBiddingWays.TimeInterval || mBidKeywordRules.RuleMode == ERuleMode.UseFolderRule) && mBidKeywordRules.TimeIntervalRules != null)
                    result = BBidTimeIntervalRules.UpdateBidTimeIntervalRules(dbKey, new List<long> { mBidKeywordRules.KeyWordID }, mBidKeywordRules.TimeIntervalRules);
                return result;
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("focu_utform_ther function with depecish につけ通过关键词规则批量更新关键词规则发生异常。", ex);
                return false;
            }
        }
        #endregion

        #region 设置关键词出价方式(内部方法)
        /// <summary>
        /// 设置关键词出价方式
        /// </summary>
        /// <param name="dbkey">数据库</param>
        /// <param name="dicBidItem">关键词编号-出价静态类 小字典</param>
        /// <returns></returns>
        public static bool SetWaysRules(DBKey dbkey, Dictionary<long, BidStaticItem> dicBidItem)
        {
            // Uses the dictionary keys as the id filter, then copies each returned row's Ways and
            // OutOfTimeInterval into the matching BidStaticItem. Rows whose id is not a key are
            // ignored. The method returns true whatever the reader does.
            List<long> keywordids = new List<long>();
            foreach (var item in dicBidItem)
                keywordids.Add(item.Key);
            var connection = ManagerConnection.GetSQLiteConnection(dbkey);
            var command = mDBidKeywordRules.GetWaysRuleCommand(connection, new List<SqlWhere>()
            {
                new SqlWhere()
                {
                    ColumnName="KeyWordID",
                    Search=SearchSign.BT,
                    Value=keywordids.ToArray()
                }
            });

            mDBidKeywordRules.GetDataReader(connection, command,
                (reader) =>
                {
                    // These are declared once, before the loop. A row with a NULL Ways or
                    // OutOfTimeInterval keeps the previous row's value, or NoEnable and
                    // UseDefaultRule for the first row.
                    EBiddingWays ways = EBiddingWays.NoEnable;
                    EOutOfTimeInterval outOfTimeInterval = EOutOfTimeInterval.UseDefaultRule;
                    while (reader.Read())
                    {
                        try
                        {
                            object obj = reader[ColumnName.EBidKeywordRules.Ways.ToString()];
                            // Unboxing straight to the enum requires the stored value to be boxed
                            // as the enum's underlying type. Any other type throws, and the catch
                            // below stops the loop.
                            if (obj != DBNull.Value)
                                ways = (EBiddingWays)obj;
                            obj = reader[ColumnName.EBidKeywordRules.OutOfTimeInterval.ToString()];
                            if (obj != DBNull.Value)
                                outOfTimeInterval = (EOutOfTimeInterval)obj;
                            obj = reader[ColumnName.EBidKeywordRules.KeyWordID.ToString()];
                            if (obj != DBNull.Value)
                            {
                                BidStaticItem mSortItem;
                                if (dicBidItem.TryGetValue((long)obj, out mSortItem))
                                {
                                    mSortItem.RealBidWay = ways;
                                    mSortItem.OutOfTimeIntervalWay = outOfTimeInterval;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            BidSogouLog.Bll.Print.Error("KeywordRules_utform_std_:_utform_:_utform_:_utform_");
                            // Leaves the reader callback, so rows after a failed row are not
                            // applied, but the method still returns true.
                            return;
                        }
                    }
                });
            return true;
        }
        #endregion
    }
}
