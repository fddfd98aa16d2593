/*
 * Checks and saves batches of keyword rows, one text line each, against the plans, groups and
 * keywords stored under a DBKey, and reports every row through an AsyncCallback.
 * KeyWordBatchContain resolves each row's plan and group by name, reusing stored rows or making
 * new uuids kept in per-call maps, while KeyWordBatchSelect matches rows only inside a plan and
 * group given by the caller; neither writes to the database. Both clear the shared DicBatchRepeat
 * first and call their check method for each row, which records every accepted plan, group and
 * keyword combination so that later copies in the same batch are rejected. KeyWordBatchContainSave
 * takes caller-supplied BatchHelper lists for plans, groups, keyword inserts and keyword updates
 * and writes each list in its own transaction.
 */
using System.Collections.Generic;
using System.Data.Common;
using System;
using Pro.Common;
using Pro.DalSqlite.Common;
using Pro.Model;

namespace Pro.Bll.Shenma
{
    public partial class BKeyWord
    {
        /// <summary>
        /// 执行批量关键词包含测试（只执行检测过程，并不插入数据库）
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void KeyWordBatchContain(DBKey key, List<string> documentList, bool needreplace, System.AsyncCallback UpdateAsyncCallbackEvnet)
        {
            // DicBatchRepeat is static and is filled by KeyWordBatchContainCheck, so it must be
            // cleared before the loop; otherwise rows accepted in an earlier batch would be
            // rejected here as duplicates.
            DicBatchRepeat.Clear();
            // One result object is reused for every report: each callback gets a new MyAsyncResult
            // around this same instance, and its Tag and CurrentNumber are overwritten for the
            // next row, so a consumer has to read them during the callback.
            UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
            result.State = UpdateAsyncCallbackEvnetResult.StateType.Run;
            // Totality counts every line, empty ones included, so CurrentNumber reaches it only
            // when every row has been reported.
            result.Totality = documentList.Count;
            // These maps hold plans and groups first met in this batch and not found in the
            // database, keyed by repeat tag. Later rows that name the same new plan or group reuse
            // the uuid made for the first one instead of making another. They live only for this
            // call.
            Dictionary<long, string> TempPlanTagToPlanid = new Dictionary<long, string>();
            Dictionary<long, string> TempGroupTagToGroupid = new Dictionary<long, string>();
            try
            {
                // k is the zero-based line index, reported as LineNum in every row report.
                for (int k = 0; k < documentList.Count; k++)
                {
                    // An empty or null line is reported as KeyWordEmptyRow and is never parsed or
                    // checked.
                    if (string.IsNullOrEmpty(documentList[k]))
                    {
                        if (UpdateAsyncCallbackEvnet != null)
                        {
                            result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordEmptyRow, LineNum = k, ErrorStr = "" };
                            // CurrentNumber only advances when a callback exists, so progress
                            // counting depends on the callback being set.
                            result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                        }
                    }
                    else
                    {
                        Model.Shenma.VKeyWord model = new Model.Shenma.VKeyWord();
                        Model.Common.BatchHelper helper = new Model.Common.BatchHelper();
                        // KeyWordBatchTran fills model from the line; the false flag here differs
                        // from the true passed by KeyWordBatchSelect. The check must run after
                        // this call because it reads the names and RepeatTag set here.
                        BKeyWord.KeyWordBatchTran(false, helper, documentList[k], ref model);
                        // A non-empty string is the error text. When the row passes, the check
                        // also records it in DicBatchRepeat, so the first copy of a combination is
                        // accepted and each later copy fails.
                        string CheckError = BKeyWord.KeyWordBatchContainCheck(model);
                        if (!string.IsNullOrEmpty(CheckError))
                        {
                            if (UpdateAsyncCallbackEvnet != null)
                            {
                                result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordCheckError, LineNum = k, ErrorStr = CheckError };
                                result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                            }
                        }
                        else
                        {
                            //计划过滤
                            string planname = model.VPlanName;
                            // Plans are identified by a long tag computed from the plan name
                            // alone, not by the name text.
                            long PlanRepeatTag = MyTools.GetRepeatTag(planname);

                            // Each SqlWhere is one condition made of a column, a comparison and a
                            // value; here there is a single Equal condition on the plan RepeatTag
                            // column.
                            Model.SqlWhere PlanSqlModel = new Model.SqlWhere(); PlanSqlModel.ColumnName = Model.Shenma.EPlan.RepeatTag.ToString(); PlanSqlModel.Connection = Model.ConnectionSign.and; PlanSqlModel.Search = Model.SearchSign.Equal; PlanSqlModel.Value = PlanRepeatTag;
                            List<Model.SqlWhere> searchPlanList = new List<Model.SqlWhere>(); searchPlanList.Add(PlanSqlModel);
                            // ExecuteScalar reads the named column, Planuuid here, for rows that
                            // match the conditions; a null or empty result is treated as no stored
                            // plan with this tag.
                            object PlanTestselectRepeat1 = BPlan.ExecuteScalar(key, Model.Shenma.EPlan.Planuuid.ToString(), searchPlanList);
                            // Plan not stored: the row is resolved only from the in-batch maps and
                            // uuids from MyTools.NewGuid, and Planid and Groupid are reported as 0
                            // because nothing was read from the database.
                            if (PlanTestselectRepeat1 == null || string.IsNullOrEmpty(PlanTestselectRepeat1.ToString()))
                            {
                                string planuuid = "";
                                // Example: rows 0 and 1 both name new plan P and group G, with
                                // different keywords. Row 0 misses here, gets plan uuid A and
                                // group uuid B, and is reported as KeyWordFilterPlan. Row 1 finds
                                // A under P's tag, then finds B under the tag of A and G, and is
                                // reported as KeyWordSuccessAddSuccess with the same uuids.
                                if (TempPlanTagToPlanid.TryGetValue(PlanRepeatTag, out planuuid))
                                {
                                    //检查组
                                    string groupname = model.VGroupName;
                                    // The in-batch group key combines the plan uuid with the group
                                    // name, so a group name reused under another new plan is
                                    // looked up under that plan's uuid rather than shared.
                                    long GroupRepeatTag = MyTools.GetRepeatTag(planuuid, groupname);
                                    string groupGuid = "";
                                    if (TempGroupTagToGroupid.TryGetValue(GroupRepeatTag, out groupGuid))
                                    {
                                        if (UpdateAsyncCallbackEvnet != null)
                                        {
                                            result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordSuccessAddSuccess, LineNum = k, ErrorStr = "", Planuuid = planuuid, Planid = 0, Groupuuid = groupGuid, Groupid = 0, Tag = 0.3 };
                                            result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                                        }
                                    }
                                    else
                                    {
                                        // First row for this group under a plan already met in
                                        // this batch: a group uuid is created and stored so later
                                        // rows join it, and the row is reported as
                                        // KeyWordSuccessAdd.
                                        groupGuid = MyTools.NewGuid();
                                        TempGroupTagToGroupid.Add(GroupRepeatTag, groupGuid);
                                        if (UpdateAsyncCallbackEvnet != null)
                                        {
                                            result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordSuccessAdd, LineNum = k, ErrorStr = "", Planuuid = planuuid, Planid = 0, Groupuuid = groupGuid, Groupid = 0, Tag = 0.3 };
                                            result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                                        }
                                    }
                                }
                                else
                                {
                                    // First row for this plan: both a plan uuid and a group uuid
                                    // are created and recorded, and the row is reported as
                                    // KeyWordFilterPlan. The plan tag is known to be absent from
                                    // the map because TryGetValue just missed.
                                    planuuid = MyTools.NewGuid();
                                    TempPlanTagToPlanid.Add(PlanRepeatTag, planuuid);
                                    string groupname = model.VGroupName;
                                    long GroupRepeatTag = MyTools.GetRepeatTag(planuuid, groupname);
                                    string groupGuid = MyTools.NewGuid();
                                    TempGroupTagToGroupid.Add(GroupRepeatTag, groupGuid);
                                    if (UpdateAsyncCallbackEvnet != null)
                                    {
                                        result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordFilterPlan, LineNum = k, ErrorStr = "", Planuuid = planuuid, Planid = 0, Groupuuid = groupGuid, Groupid = 0, Tag = 0.3 };
                                        result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                                    }
                                }
                            }
                            else
                            {
                                // Plan stored: its PlanID is read with a second query keyed by the
                                // Planuuid just found, and it is reported in every branch below.
                                Model.SqlWhere PlanSqlModel1 = new Model.SqlWhere(); PlanSqlModel1.ColumnName = Model.Shenma.EPlan.Planuuid.ToString(); PlanSqlModel1.Connection = Model.ConnectionSign.and; PlanSqlModel1.Search = Model.SearchSign.Equal; PlanSqlModel1.Value = PlanTestselectRepeat1.ToString();
                                List<Model.SqlWhere> searchPlanList1 = new List<Model.SqlWhere>(); searchPlanList1.Add(PlanSqlModel1);
                                object Planid = BPlan.ExecuteScalar(key, Model.Shenma.EPlan.PlanID.ToString(), searchPlanList1);
                                string groupname = model.VGroupName;
                                // In the database the group is matched by the tag of its name
                                // alone plus a PlanUuid condition. The in-batch map further down
                                // uses the tag of plan uuid and name, so the two keys are computed
                                // differently.
                                long GroupRepeatTag1 = MyTools.GetRepeatTag(groupname);

                                Model.SqlWhere GroupSqlModel = new Model.SqlWhere(); GroupSqlModel.ColumnName = Model.Shenma.EGroup.RepeatTag.ToString(); GroupSqlModel.Connection = Model.ConnectionSign.and; GroupSqlModel.Search = Model.SearchSign.Equal; GroupSqlModel.Value = GroupRepeatTag1;
                                Model.SqlWhere GroupSqlModel1 = new Model.SqlWhere(); GroupSqlModel1.ColumnName = Model.Shenma.EGroup.PlanUuid.ToString(); GroupSqlModel1.Connection = Model.ConnectionSign.and; GroupSqlModel1.Search = Model.SearchSign.Equal; GroupSqlModel1.Value = PlanTestselectRepeat1.ToString();
                                // Both conditions use the and connection, so only a group of this
                                // plan with this name tag matches.
                                List<Model.SqlWhere> searchPlanList2 = new List<Model.SqlWhere>(); searchPlanList2.Add(GroupSqlModel); searchPlanList2.Add(GroupSqlModel1);
                                object GroupTestselectRepeat2 = BGroup.ExecuteScalar(key, Model.Shenma.EGroup.Groupuuid.ToString(), searchPlanList2);
                                if (GroupTestselectRepeat2 == null || string.IsNullOrEmpty(GroupTestselectRepeat2.ToString()))
                                {
                                    string groupGuid = "";
                                    // Group not stored under this plan: the tag is recomputed from
                                    // the stored plan uuid and the group name to match how
                                    // TempGroupTagToGroupid is keyed. The same reuse-or-create
                                    // logic as for new plans then applies, with the real Planid
                                    // and a Groupid of 0.
                                    GroupRepeatTag1 = MyTools.GetRepeatTag(PlanTestselectRepeat1.ToString(), groupname);
                                    if (TempGroupTagToGroupid.TryGetValue(GroupRepeatTag1, out groupGuid))
                                    {
                                        if (UpdateAsyncCallbackEvnet != null)
                                        {
                                            result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordSuccessAddSuccess, LineNum = k, ErrorStr = "", Planuuid = PlanTestselectRepeat1.ToString(), Planid = MyConvert.ToLong(Planid), Groupuuid = groupGuid, Groupid = 0, Tag = 0.3 };
                                            result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                                        }
                                    }
                                    else
                                    {
                                        groupGuid = MyTools.NewGuid();
                                        TempGroupTagToGroupid.Add(GroupRepeatTag1, groupGuid);
                                        if (UpdateAsyncCallbackEvnet != null)
                                        {
                                            result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordSuccessAdd, LineNum = k, ErrorStr = "", Planuuid = PlanTestselectRepeat1.ToString(), Planid = MyConvert.ToLong(Planid), Groupuuid = groupGuid, Groupid = 0, Tag = 0.3 };
                                            result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                                        }
                                    }
                                }
                                else
                                {
                                    Model.SqlWhere GroupSqlModel2 = new Model.SqlWhere(); GroupSqlModel2.ColumnName = Model.Shenma.EGroup.Groupuuid.ToString(); GroupSqlModel2.Connection = Model.ConnectionSign.and; GroupSqlModel2.Search = Model.SearchSign.Equal; GroupSqlModel2.Value = GroupTestselectRepeat2.ToString();
                                    List<Model.SqlWhere> searchPlanList3 = new List<Model.SqlWhere>(); searchPlanList3.Add(GroupSqlModel2);
                                    // Group stored: its GroupID and GroupCustomWords are read by
                                    // Groupuuid, and the custom words become the Tag of this row's
                                    // report.
                                    object GroupIDtestselectRepeat2 = BGroup.ExecuteScalar(key, Model.Shenma.EGroup.GroupID.ToString(), searchPlanList3);
                                    object GroupGroupCustomWordstestselectRepeat2 = BGroup.ExecuteScalar(key, Model.Shenma.EGroup.GroupCustomWords.ToString(), searchPlanList3);

                                    //关键词过滤
                                    long KeyWordRepeatTag = model.GetRepeatTag();

                                    // The keyword is matched by the model's own repeat tag within
                                    // this group's uuid only; the same keyword in another group
                                    // does not count.
                                    Model.SqlWhere KeyWordSqlModel = new Model.SqlWhere(); KeyWordSqlModel.ColumnName = Model.Shenma.EKeyWord.RepeatTag.ToString(); KeyWordSqlModel.Connection = Model.ConnectionSign.and; KeyWordSqlModel.Search = Model.SearchSign.Equal; KeyWordSqlModel.Value = KeyWordRepeatTag;
                                    Model.SqlWhere KeyWordSqlModel2 = new Model.SqlWhere(); KeyWordSqlModel2.ColumnName = Model.Shenma.EKeyWord.GroupUuid.ToString(); KeyWordSqlModel2.Connection = Model.ConnectionSign.and; KeyWordSqlModel2.Search = Model.SearchSign.Equal; KeyWordSqlModel2.Value = GroupTestselectRepeat2;
                                    List<Model.SqlWhere> searchKeyWordList = new List<Model.SqlWhere>(); searchKeyWordList.Add(KeyWordSqlModel); searchKeyWordList.Add(KeyWordSqlModel2);
                                    object KeyWordTestselectRepeat3 = BKeyWord.ExecuteScalar(key, Model.Shenma.EKeyWord.KeyWordUuid.ToString(), searchKeyWordList);
                                    // With needreplace true the row is reported as
                                    // KeyWordSuccessAddSuccess even when the keyword exists, and
                                    // no existing KeyWordUuid or KeyWordID is reported for it.
                                    if (KeyWordTestselectRepeat3 == null || string.IsNullOrEmpty(KeyWordTestselectRepeat3.ToString()) || needreplace)
                                    {
                                        if (UpdateAsyncCallbackEvnet != null)
                                        {
                                            result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordSuccessAddSuccess, LineNum = k, ErrorStr = "", Planuuid = PlanTestselectRepeat1.ToString(), Planid = MyConvert.ToLong(Planid), Groupuuid = GroupTestselectRepeat2.ToString(), Groupid = MyConvert.ToLong(GroupIDtestselectRepeat2), Tag = GroupGroupCustomWordstestselectRepeat2 };
                                            result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                                        }
                                    }
                                    else
                                    {
                                        #region 检查到重复
                                        Model.SqlWhere KeyWordSqlModel3 = new Model.SqlWhere(); KeyWordSqlModel3.ColumnName = Model.Shenma.EKeyWord.KeyWordUuid.ToString(); KeyWordSqlModel3.Connection = Model.ConnectionSign.and; KeyWordSqlModel3.Search = Model.SearchSign.Equal; KeyWordSqlModel3.Value = KeyWordTestselectRepeat3.ToString();
                                        List<Model.SqlWhere> searchKeyWordList3 = new List<Model.SqlWhere>(); searchKeyWordList3.Add(KeyWordSqlModel3);
                                        // Existing keyword kept: its KeyWordID is read so that the
                                        // KeyWordFilterKeyWord report carries both the Itemuuid
                                        // and the Itemid of the stored row.
                                        object KeyWordIDtestselectRepeat3 = BKeyWord.ExecuteScalar(key, Model.Shenma.EKeyWord.KeyWordID.ToString(), searchKeyWordList3);
                                        if (UpdateAsyncCallbackEvnet != null)
                                        {
                                            result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordFilterKeyWord, LineNum = k, ErrorStr = "", Planuuid = PlanTestselectRepeat1.ToString(), Planid = MyConvert.ToLong(Planid), Groupuuid = GroupTestselectRepeat2.ToString(), Groupid = MyConvert.ToLong(GroupIDtestselectRepeat2), Itemuuid = KeyWordTestselectRepeat3.ToString(), Itemid = MyConvert.ToLong(KeyWordIDtestselectRepeat3), Tag = GroupGroupCustomWordstestselectRepeat2 };
                                            result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached only when every row was handled; CurrentNumber is set to Totality for
                // the final Success report.
                result.State = UpdateAsyncCallbackEvnetResult.StateType.Success;
                result.CurrentNumber = result.Totality;
                if (UpdateAsyncCallbackEvnet != null) { UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result)); }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a database query or from a map Add, stops the
                // loop at the current row. Later rows are never reported, and the Fail report
                // keeps CurrentNumber at the count of rows already reported.
                Log.MyLog.Bll.Print.Error(BLanguage.getString_179756, ex);
                result.State = UpdateAsyncCallbackEvnetResult.StateType.Fail;
                if (UpdateAsyncCallbackEvnet != null) { UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result)); }
            }
        }

        /// <summary>
        /// 执行批量关键词包含测试检测
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string KeyWordBatchContainCheck(Model.Shenma.VKeyWord model)
        {
            // The required fields are checked in the order plan name, group name, keyword, and
            // only the first missing one is reported; a failing row is not recorded in
            // DicBatchRepeat.
            if (string.IsNullOrEmpty(model.VPlanName)) { return BLanguage.getString_179816; }
            if (string.IsNullOrEmpty(model.VGroupName)) { return BLanguage.getString_179838; }
            if (string.IsNullOrEmpty(model.KeyWord)) { return BLanguage.getString_179858; }
            // Example: plan name A, group name B and RepeatTag 12 give the key AB12. The first row
            // with this key is added and passes; any later row in the batch with the same key gets
            // the duplicate message.
            string key = model.VPlanName + model.VGroupName + model.RepeatTag.ToString();//计划名+组名+关键词
            if (DicBatchRepeat.ContainsKey(key)) { return BLanguage.getString_179882; }
            // The Add runs only after the ContainsKey test missed, so it never throws on a
            // duplicate key.
            DicBatchRepeat.Add(key, model.RepeatTag);
            // The empty string signals a pass; callers test the result with IsNullOrEmpty.
            return "";
        }
        /// <summary>
        /// 执行批量关键词包含
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void KeyWordBatchContainSave(DBKey key, List<string> documentList, bool needreplace, List<Model.Common.BatchHelper> PlanInsertLines, List<Model.Common.BatchHelper> GroupInsertLines, List<Model.Common.BatchHelper> KeyWordInsertLines, List<Model.Common.BatchHelper> KeyWordUpdateLines, System.AsyncCallback UpdateAsyncCallbackEvnet)
        {
            // The connection comes from the keyword DAL for this key and is handed by ref to
            // AcquireWrite, which runs the delegate below; all four sections run inside that
            // delegate.
            DbConnection conn = DataAccessLayer.DalRegistry.ShenmaKeyWord.GetDbConnection(key);
            UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
            result.State = UpdateAsyncCallbackEvnetResult.StateType.Run;
            // Totality counts the lines of all four lists, so progress covers plans, groups,
            // inserts and updates together.
            result.Totality = PlanInsertLines.Count + GroupInsertLines.Count + KeyWordInsertLines.Count + KeyWordUpdateLines.Count;
            Pro.DalSqlite.Common.ManagerConnection.AcquireWrite(ref conn, () =>
            {
                // dbtran is shared by the four sections: each ExecuteTransaction call hands back
                // its own transaction through the out parameter, and each section's finally block
                // disposes it.
                DbTransaction dbtran = null;
                // Holds the first non-fatal SQLiteException from any section; later ones are
                // dropped. If it is set, the final report is Error.
                System.Data.SQLite.SQLiteException sqlException = null;
                #region 添加计划
                // Sections run in the order plans, groups, keyword inserts, keyword updates, each
                // in its own transaction. A rollback in one section leaves earlier committed
                // sections in place, and after a non-fatal SQLite error the later sections still
                // run.
                if (PlanInsertLines.Count > 0)
                {
                    try
                    {
                        // ExecuteTransaction applies the whole list and returns the transaction
                        // open through dbtran; nothing is final until the Commit below.
                        DataAccessLayer.DalRegistry.ShenmaPlan.ExecuteTransaction(key, PlanInsertLines, out dbtran);
                        // Every line is reported before Commit, so a consumer has already seen
                        // these lines if a failed Commit rolls the section back.
                        foreach (Model.Common.BatchHelper line in PlanInsertLines)
                        {
                            if (UpdateAsyncCallbackEvnet != null)
                            {
                                result.Tag = line;
                                result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                            }
                        }
                        dbtran.Commit();
                    }
                    catch (System.Data.SQLite.SQLiteException ex)
                    {
                        dbtran.Rollback();
                        // The four listed error codes end the whole save: the transaction and the
                        // connection are disposed and the exception is rethrown out of the
                        // delegate, so later sections and the final callback do not run.
                        switch (((System.Data.SQLite.SQLiteException)ex).ErrorCode)
                        {
                            case 5:
                            case 6:
                            case 9:
                            case 10:
                                {
                                    if (dbtran != null) dbtran.Dispose();
                                    if (conn != null) conn.Dispose();
                                    throw ex;
                                }
                        }
                        // Any other SQLite error is rolled back and remembered, and the save moves
                        // on to the next section.
                        if (sqlException == null) { sqlException = ex; }
                    }
                    catch (Exception ex)
                    {
                        // A non-SQLite exception also ends the save, after rolling back, disposing
                        // the transaction and the connection, and rethrowing.
                        if (dbtran.Connection != null) dbtran.Rollback();
                        if (dbtran != null) dbtran.Dispose();
                        if (conn != null) conn.Dispose();
                        throw ex;
                    }
                    finally
                    {
                        if (dbtran != null) dbtran.Dispose();
                    }
                    // The caller's list is emptied after the section whether it committed or was
                    // rolled back.
                    PlanInsertLines.Clear();
                }
                #endregion
                #region 添加关组
                // Same steps as the plan section, applied to group lines through the group DAL.
                if (GroupInsertLines.Count > 0)
                {
                    try
                    {
                        DataAccessLayer.DalRegistry.ShenmaGroup.ExecuteTransaction(key, GroupInsertLines, out dbtran);
                        foreach (Model.Common.BatchHelper line in GroupInsertLines)
                        {
                            if (UpdateAsyncCallbackEvnet != null)
                            {
                                result.Tag = line;
                                result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                            }
                        }
                        dbtran.Commit();
                    }
                    catch (System.Data.SQLite.SQLiteException ex)
                    {
                        dbtran.Rollback();
                        switch (((System.Data.SQLite.SQLiteException)ex).ErrorCode)
                        {
                            case 5:
                            case 6:
                            case 9:
                            case 10:
                                {
                                    if (dbtran != null) dbtran.Dispose();
                                    if (conn != null) conn.Dispose();
                                    throw ex;
                                }
                        }
                        if (sqlException == null) { sqlException = ex; }
                    }
                    catch (Exception ex)
                    {
                        if (dbtran.Connection != null) dbtran.Rollback();
                        if (dbtran != null) dbtran.Dispose();
                        if (conn != null) conn.Dispose();
                        throw ex;
                    }
                    finally
                    {
                        if (dbtran != null) dbtran.Dispose();
                    }
                    GroupInsertLines.Clear();
                }
                #endregion
                #region 关键词添加改
                // Keyword inserts go through the keyword DAL; reports and errors are handled as in
                // the plan section.
                if (KeyWordInsertLines.Count > 0)
                {
                    try
                    {
                        DataAccessLayer.DalRegistry.ShenmaKeyWord.ExecuteTransaction(key, KeyWordInsertLines, out dbtran);
                        foreach (Model.Common.BatchHelper line in KeyWordInsertLines)
                        {
                            if (UpdateAsyncCallbackEvnet != null)
                            {
                                result.Tag = line;
                                result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                            }
                        }
                        dbtran.Commit();
                    }
                    catch (System.Data.SQLite.SQLiteException ex)
                    {
                        dbtran.Rollback();
                        switch (((System.Data.SQLite.SQLiteException)ex).ErrorCode)
                        {
                            case 5:
                            case 6:
                            case 9:
                            case 10:
                                {
                                    if (dbtran != null) dbtran.Dispose();
                                    if (conn != null) conn.Dispose();
                                    throw ex;
                                }
                        }
                        if (sqlException == null) { sqlException = ex; }
                    }
                    catch (Exception ex)
                    {
                        if (dbtran.Connection != null) dbtran.Rollback();
                        if (dbtran != null) dbtran.Dispose();
                        if (conn != null) conn.Dispose();
                        throw ex;
                    }
                    finally
                    {
                        if (dbtran != null) dbtran.Dispose();
                    }
                    KeyWordInsertLines.Clear();
                }
                #endregion
                #region 关键词修改
                if (KeyWordUpdateLines.Count > 0)
                {
                    try
                    {
                        // Updates go through the same keyword DAL ExecuteTransaction as the
                        // inserts, in a separate transaction that runs after them.
                        DataAccessLayer.DalRegistry.ShenmaKeyWord.ExecuteTransaction(key, KeyWordUpdateLines, out dbtran);
                        foreach (Model.Common.BatchHelper line in KeyWordUpdateLines)
                        {
                            if (UpdateAsyncCallbackEvnet != null)
                            { result.Tag = line; result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result)); }
                        }
                        dbtran.Commit();
                    }
                    catch (System.Data.SQLite.SQLiteException ex)
                    {
                        dbtran.Rollback();
                        switch (((System.Data.SQLite.SQLiteException)ex).ErrorCode)
                        {
                            case 5:
                            case 6:
                            case 9:
                            case 10:
                                {
                                    if (dbtran != null) dbtran.Dispose();
                                    if (conn != null) conn.Dispose();
                                    throw ex;
                                }
                        }
                        if (sqlException == null) { sqlException = ex; }
                    }
                    catch (Exception ex)
                    {
                        if (dbtran.Connection != null) dbtran.Rollback();
                        if (dbtran != null) dbtran.Dispose();
                        if (conn != null) conn.Dispose();
                        throw ex;
                    }
                    finally
                    {
                        if (dbtran != null) dbtran.Dispose();
                    }
                    // Cleared like the other lists, even after a rollback.
                    KeyWordUpdateLines.Clear();
                }
                #endregion
                // The save ends with Completed, or with Error and the SQLite error of a section
                // that was rolled back.
                if (UpdateAsyncCallbackEvnet != null)
                {
                    // Tag is reset so the last reported line is not carried into the final report;
                    // CurrentNumber stays at the count of lines reported.
                    result.Tag = null;
                    result.Exception = sqlException;
                    // Completed and Error are the outcomes of this save, distinct from the Success
                    // and Fail states used by the two checking methods.
                    result.State = sqlException == null ? UpdateAsyncCallbackEvnetResult.StateType.Completed : UpdateAsyncCallbackEvnetResult.StateType.Error;
                    UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                }
            });
        }

        /// <summary>
        /// 执行关键词批量查找（只执行检测过程，并不插入数据库）
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void KeyWordBatchSelect(DBKey key, List<string> documentList, string planuuid, long planid, string groupuuid, long groupid, bool needreplace, System.AsyncCallback UpdateAsyncCallbackEvnet)
        {
            // Cleared for the same reason as in KeyWordBatchContain; here KeyWordBatchSelectCheck
            // fills it.
            DicBatchRepeat.Clear();
            UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
            result.State = UpdateAsyncCallbackEvnetResult.StateType.Run;
            result.Totality = documentList.Count;
            try
            {
                for (int k = 0; k < documentList.Count; k++)
                {
                    if (string.IsNullOrEmpty(documentList[k]))
                    {
                        if (UpdateAsyncCallbackEvnet != null)
                        {
                            result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordEmptyRow, LineNum = k, ErrorStr = "" };
                            result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                        }
                    }
                    else
                    {
                        Model.Shenma.VKeyWord model = new Model.Shenma.VKeyWord();
                        Model.Common.BatchHelper helper = new Model.Common.BatchHelper();
                        // Parsed with the true flag; after this only the keyword is required, by
                        // KeyWordBatchSelectCheck.
                        BKeyWord.KeyWordBatchTran(true, helper, documentList[k], ref model);
                        string CheckError = BKeyWord.KeyWordBatchSelectCheck(model);
                        if (!string.IsNullOrEmpty(CheckError))
                        {
                            if (UpdateAsyncCallbackEvnet != null)
                            {
                                result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordCheckError, LineNum = k, ErrorStr = CheckError };
                                result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                            }
                        }
                        else
                        {
                            //关键词查找
                            long KeyWordRepeatTag = model.GetRepeatTag();
                            // Every row is matched inside the caller's group uuid; plan and group
                            // names from the row are not looked up in the database here.
                            Model.SqlWhere KeyWordSqlModel = new Model.SqlWhere(); KeyWordSqlModel.ColumnName = Model.Shenma.EKeyWord.RepeatTag.ToString(); KeyWordSqlModel.Connection = Model.ConnectionSign.and; KeyWordSqlModel.Search = Model.SearchSign.Equal; KeyWordSqlModel.Value = KeyWordRepeatTag;
                            Model.SqlWhere KeyWordSqlModel2 = new Model.SqlWhere(); KeyWordSqlModel2.ColumnName = Model.Shenma.EKeyWord.GroupUuid.ToString(); KeyWordSqlModel2.Connection = Model.ConnectionSign.and; KeyWordSqlModel2.Search = Model.SearchSign.Equal; KeyWordSqlModel2.Value = groupuuid;
                            List<Model.SqlWhere> searchKeyWordList = new List<Model.SqlWhere>(); searchKeyWordList.Add(KeyWordSqlModel); searchKeyWordList.Add(KeyWordSqlModel2);
                            object KeyWordTestselectRepeat3 = BKeyWord.ExecuteScalar(key, Model.Shenma.EKeyWord.KeyWordUuid.ToString(), searchKeyWordList);

                            // The same group-uuid condition object is reused to read
                            // GroupCustomWords from the group table, once per row, and that value
                            // becomes the Tag of the report.
                            object Groupidtestselectreport2 = BGroup.ExecuteScalar(key, Model.Shenma.EGroup.GroupCustomWords.ToString(), new List<Model.SqlWhere>() { KeyWordSqlModel2 });
                            // Same rule as in KeyWordBatchContain: a missing keyword or
                            // needreplace true gives KeyWordSuccessAddSuccess; otherwise the
                            // stored keyword is reported with its uuid and id.
                            if (KeyWordTestselectRepeat3 == null || string.IsNullOrEmpty(KeyWordTestselectRepeat3.ToString()) || needreplace)
                            {
                                if (UpdateAsyncCallbackEvnet != null)
                                {
                                    // The plan and group values in the report are the caller's
                                    // arguments, not values read from the database; a null
                                    // planuuid or groupuuid throws at ToString here, and the batch
                                    // ends with Fail.
                                    result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordSuccessAddSuccess, LineNum = k, ErrorStr = "", Planuuid = planuuid.ToString(), Planid = planid, Groupuuid = groupuuid.ToString(), Groupid = groupid, Tag = Groupidtestselectreport2 };
                                    result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                                }
                            }
                            else
                            {
                                Model.SqlWhere KeyWordSqlModel3 = new Model.SqlWhere(); KeyWordSqlModel3.ColumnName = Model.Shenma.EKeyWord.KeyWordUuid.ToString(); KeyWordSqlModel3.Connection = Model.ConnectionSign.and; KeyWordSqlModel3.Search = Model.SearchSign.Equal; KeyWordSqlModel3.Value = KeyWordTestselectRepeat3.ToString();
                                List<Model.SqlWhere> searchKeyWordList3 = new List<Model.SqlWhere>(); searchKeyWordList3.Add(KeyWordSqlModel3);
                                // The KeyWordID of the stored keyword is read by its uuid so that
                                // Itemid can be reported alongside Itemuuid.
                                object KeyWordIDtestselectRepeat3 = BKeyWord.ExecuteScalar(key, Model.Shenma.EKeyWord.KeyWordID.ToString(), searchKeyWordList3);
                                if (UpdateAsyncCallbackEvnet != null)
                                {
                                    result.Tag = new Model.Common.BatchHelper() { Type = Model.Enum.BatchType.KeyWordFilterKeyWord, LineNum = k, ErrorStr = "", Planuuid = planuuid, Planid = planid, Groupuuid = groupuuid.ToString(), Groupid = groupid, Itemuuid = KeyWordTestselectRepeat3.ToString(), Itemid = MyConvert.ToLong(KeyWordIDtestselectRepeat3), Tag = Groupidtestselectreport2 };
                                    result.CurrentNumber++; UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result));
                                }
                            }
                        }
                    }
                }
                // Final Success report, with CurrentNumber set to Totality as in
                // KeyWordBatchContain.
                result.State = UpdateAsyncCallbackEvnetResult.StateType.Success;
                result.CurrentNumber = result.Totality;
                if (UpdateAsyncCallbackEvnet != null) { UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result)); }
            }
            catch (Exception ex)
            {
                // Any exception stops the loop at the current row and reports Fail, as in
                // KeyWordBatchContain.
                Log.MyLog.Bll.Print.Error(BLanguage.getString_179896, ex);
                result.State = UpdateAsyncCallbackEvnetResult.StateType.Fail;
                if (UpdateAsyncCallbackEvnet != null) { UpdateAsyncCallbackEvnet.Invoke(new Model.Common.MyAsyncResult(result)); }
            }
        }
        /// <summary>
        /// 执行批量关键词查询测试检测
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string KeyWordBatchSelectCheck(Model.Shenma.VKeyWord model)
        {
            // Only the keyword is required; empty plan or group names still pass.
            if (string.IsNullOrEmpty(model.KeyWord)) { return BLanguage.getString_179954; }
            // Same key scheme as KeyWordBatchContainCheck. With empty names the key is just the
            // RepeatTag digits, so two rows with the same RepeatTag and empty names count as
            // duplicates.
            string key = model.VPlanName + model.VGroupName + model.RepeatTag.ToString();//计划名+组名+关键词
            if (DicBatchRepeat.ContainsKey(key)) { return BLanguage.getString_179978; }
            DicBatchRepeat.Add(key, model.RepeatTag);
            return "";
        }
    }
}
