/*
 * Downloads the online status of plans, groups and ideas, plus keyword status and quality, for one
 * account, and writes them into that account's local SQLite database. The main path,
 * DownLoadKeywordStaus10Quality, runs four stages in order: plans, groups and ideas come from ID
 * lookups on the remote API, and keyword rows come from a downloaded, unzipped CSV file.
 * ToSavaAllStatus then saves each stage in its own transaction. A second path,
 * DownloadkeywordStatus, turns plan IDs into local groups and fetches keyword status in batches of
 * group IDs before saving. Every step reports progress through SetDownMessage, so a handler must
 * be bound to AsyncDownCallback before any download or save begins.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using System.Web;

using System.Xml.Serialization;
using System.Linq;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.MyEnum;
using Pro.BidSogou.Common;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Enum.Download;
using Pro.BidSogou.Model;
using Pro.BidSogou.Model.BidData;
using System.Data.SQLite;
using Pro.BidSogou.Model.Config;
using Pro.BidSogou.Bll.Config;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidSogou.AccountManager.Model;
using Pro.Common;
using Pro.BidSogou.Dal.BidData;
using static Pro.BidSogou.Enum.SogouEnum;
using CsvReader;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Bll.Download
{
    /// <summary>
    /// 下载关键词的状态
    /// </summary>
    public class BkeywordStatus
    {
        /// <summary>
        /// Auth header used by every API service built in this class. The constructor creates it
        /// once, from the account's ID, name and password.
        /// </summary>
        private ApiHeader Header;
        /// <summary>
        /// Selects the account's local database; every transaction, update and tab call below is
        /// scoped to this key, which is the account ID as text.
        /// </summary>
        private DBKey _DBKey;
        private MBAcountAddOfJeson User;
        ApiResult _CAPIResult = null;

        /// <summary>
        /// Backing delegate for AsyncDownCallback. SetDownMessage invokes it directly, so handlers
        /// run synchronously inside the download and save loops, on the caller's thread.
        /// </summary>
        private AsyncDownCallbackMethod _AsyncDownCallbackMethods;

        /// <summary>
        /// Builds the header with AppGlobal.GetAuthHeader, then overwrites its user name and
        /// password with the account's own, so calls always carry this account's credentials.
        /// </summary>
        public BkeywordStatus(MBAcountAddOfJeson User)
        {
            this.User = User;

            Header = AppGlobal.GetAuthHeader(User.AccountID);
            Header.UserName = this.User.AccountName;
            Header.Password = this.User.Password;
            _DBKey = new DBKey()
            {
                Type = DBType.Account,
                Key = User.AccountID.ToString(),
            };
        }

        /// <summary>
        /// Shorthand for messages that carry no extra data.
        /// </summary>
        private void SetDownMessage(ApiResult a, EnumState state, EnumProgressType progessType)
        {
            SetDownMessage(a, state, progessType, null);
        }

        /// <summary>
        /// Precondition: at least one AsyncDownCallback handler must be attached, or this throws.
        /// Because failure paths also call it from inside catch blocks, a missing handler turns a
        /// reported failure into an exception that escapes to the caller.
        /// </summary>
        private void SetDownMessage(ApiResult a, EnumState state, EnumProgressType progessType, object data)
        {
            if (_AsyncDownCallbackMethods == null) throw new Exception("请先绑定事件");
            AsyncDownEventArgs myComplite = new AsyncDownEventArgs();
            myComplite.ProgressType = progessType;
            myComplite.State = state;
            myComplite.Data = data;
            _AsyncDownCallbackMethods(a, myComplite);
        }

        /// <summary>
        /// Explicit accessors so handlers are combined into the private multicast delegate that
        /// SetDownMessage checks and invokes.
        /// </summary>
        public event AsyncDownCallbackMethod AsyncDownCallback
        {
            add { _AsyncDownCallbackMethods += value; }
            remove { _AsyncDownCallbackMethods -= value; }
        }

        /// <summary>
        /// 因为关键词下载太耗资源，改为下载关键词状态+关键词质量
        /// </summary>
        /// <param name="planIds"></param>
        /// <param name="groupIds"></param>
        /// <param name="ideaIds"></param>
        /// <param name="keywordIds"></param>
        public void DownLoadKeywordStaus10Quality(List<long> planIds, List<long> groupIds, List<long> ideaIds, List<long> keywordIds)
        {
            //计划
            if (planIds == null || planIds.Count == 0) return;
            // Stages run strictly in order: plans, groups, ideas, then keywords. Each stage starts
            // only if its own ID list is non-empty, and each sends Ready before its download.
            SetDownMessage(null, EnumState.Ready, EnumProgressType.DownPlanStatus);
            List<MPlan> plans = DownloadPlan(planIds);
            // An empty plan result is reported as a failure, but the method goes on. The empty
            // list later reaches UpdatePlanStatus, which returns at once for it.
            if (plans == null || plans.Count == 0)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.DownPlanStatus);
                SetDownMessage(null, EnumState.Failure, EnumProgressType.DownPlanStatus);
            }
            SetDownMessage(null, EnumState.Success, EnumProgressType.DownPlanStatus);

            //单元
            if (groupIds == null || groupIds.Count == 0) return;
            SetDownMessage(null, EnumState.Ready, EnumProgressType.DownGroupStatus);
            List<MGroup> groups = DownloadGroup(groupIds);
            if (groups == null || groups.Count == 0)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.DownGroupStatus);
                SetDownMessage(null, EnumState.Failure, EnumProgressType.DownGroupStatus);
            }
            SetDownMessage(null, EnumState.Success, EnumProgressType.DownGroupStatus);

            //创意
            if (ideaIds == null || ideaIds.Count == 0) return;
            SetDownMessage(null, EnumState.Ready, EnumProgressType.GetIdeaStatus);
            List<MIdea> ideas = DownloadIdea(ideaIds);
            if (ideas == null || ideas.Count == 0)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetIdeaStatus);
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetIdeaStatus);
            }
            SetDownMessage(null, EnumState.Success, EnumProgressType.GetIdeaStatus);

            //关键词状态和质量
            if (keywordIds == null || keywordIds.Count == 0) return;
            // Keyword status and quality come from the same file, so both progress types are
            // driven together through Ready, Failure and Success.
            SetDownMessage(null, EnumState.Ready, EnumProgressType.GetKeywordStatus);
            SetDownMessage(null, EnumState.Ready, EnumProgressType.GetKeywordQuality);

            // Runs once, before any CSV row is read. GetKeywordStatusAndQuality then calls
            // BTabs.SetKeywordTabs for each matching row.
            BTabs.SyncOnlineTabs(_DBKey);

            // Takes planIds, not groupIds. The file is requested per plan, and keywordIds then
            // filters its rows.
            List<MBidKeyword> keywordStatusAndQualityList = GetKeywordStatusAndQuality(planIds, keywordIds);//批量
            if (keywordStatusAndQualityList == null || keywordStatusAndQualityList.Count == 0)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordQuality);
            }
            SetDownMessage(null, EnumState.Success, EnumProgressType.GetKeywordStatus);
            SetDownMessage(null, EnumState.Success, EnumProgressType.GetKeywordQuality);

            //保存状态
            ToSavaAllStatus(plans, groups, ideas, keywordStatusAndQualityList);

            // Over is sent only after all four save stages have run. Each stage catches its own
            // errors, so a failed save still reaches here.
            SetDownMessage(null, EnumState.Ready, EnumProgressType.Over);
            //结束
            SetDownMessage(null, EnumState.Success, EnumProgressType.Over);
        }


        /// <summary>
        /// Fetches plan statuses in one getCpcPlanByCpcPlanId call. It returns an empty list on any
        /// failure instead of null, so the caller can always test Count.
        /// </summary>
        private List<MPlan> DownloadPlan(List<long> planIds)
        {
            List<MPlan> plans = new List<MPlan>();

            try
            {
                CpcPlanService cpcPlanService = new CpcPlanService(Header);
                // All IDs go in a single request with no batching, so the request size grows with
                // the length of planIds.
                ApiResult<cpcPlanGetCpcPlanByCpcPlanIdRsp> cpcPlanGetPlanByCpcPlanIdResult = cpcPlanService.getCpcPlanByCpcPlanId(new cpcPlanGetCpcPlanByCpcPlanIdReq() { cpcPlanIds = planIds });

                // A non-OK status or a missing body counts as failure. The ApiResult is passed
                // along so handlers can see the API's response.
                if (cpcPlanGetPlanByCpcPlanIdResult.status != ResultStatus.OK || cpcPlanGetPlanByCpcPlanIdResult.body == null)
                {
                    SetDownMessage(cpcPlanGetPlanByCpcPlanIdResult, EnumState.Failure, EnumProgressType.DownPlanStatus);
                    return plans;
                }

                // Only the ID and online status are filled in. IsOnlineStatus is set to true
                // alongside them, and the save stage uses these plan objects as they are.
                foreach (cpcPlanType type in cpcPlanGetPlanByCpcPlanIdResult.body.cpcPlanTypes)
                {
                    MPlan plan = new MPlan();
                    // cpcPlanId and status are read through .Value. A null in either throws, and
                    // the catch below turns that into the same Failure message as an API error.
                    plan.PlanId = type.cpcPlanId.Value;
                    plan.OnlineStatus = type.status.Value;
                    plan.IsOnlineStatus = true;
                    plans.Add(plan);
                }

                return plans;
            }
            catch (Exception ee)
            {
                // The error is logged and reported, and the plans collected before the exception
                // are returned. The caller receives a partial or empty list, not an exception.
                SetDownMessage(null, EnumState.Failure, EnumProgressType.DownPlanStatus, "计划状态下载失败");
                //调用API失败，在界面中OK。这里仅出录日志
                BidSogouLog.BidSogou.Print.Error("DownloadPlan(List<long> planIds) 计划状态下载失败", ee);
                return plans;
            }
        }

        /// <summary>
        /// Same pattern as DownloadPlan for groups. Here the ID and status are assigned without
        /// .Value, and failures report DownGroupStatus.
        /// </summary>
        private List<MGroup> DownloadGroup(List<long> groupIds)
        {
            List<MGroup> groups = new List<MGroup>();

            try
            {
                CpcGrpService cpcGrpService = new CpcGrpService(Header);
                ApiResult<cpcGrpGetCpcGrpByCpcGrpIdRsp> getCpcGrpByCpcGrpIdResult = cpcGrpService.getCpcGrpByCpcGrpId(new cpcGrpGetCpcGrpByCpcGrpIdReq() { cpcGrpIds = groupIds });

                if (getCpcGrpByCpcGrpIdResult.status != ResultStatus.OK || getCpcGrpByCpcGrpIdResult.body == null)
                {
                    SetDownMessage(getCpcGrpByCpcGrpIdResult, EnumState.Failure, EnumProgressType.DownGroupStatus);
                    return groups;
                }

                foreach (cpcGrpType type in getCpcGrpByCpcGrpIdResult.body.cpcGrpTypes)
                {
                    MGroup group = new MGroup();
                    group.GroupID = type.cpcGrpId;
                    group.OnlineStatus = type.status;
                    group.IsOnlineStatus = true;
                    groups.Add(group);
                }

                return groups;
            }
            catch (Exception ee)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.DownGroupStatus, "单元状态下载失败");
                //调用API失败，在界面中OK。这里仅出录日志
                BidSogouLog.BidSogou.Print.Error("DownloadGroup(List<long> groupIds) 单元状态下载失败", ee);
                return groups;
            }
        }

        /// <summary>
        /// Same pattern as DownloadPlan for ideas. Failures report under GetIdeaStatus, the same
        /// type the caller uses for this stage's Ready and Success.
        /// </summary>
        private List<MIdea> DownloadIdea(List<long> ideaIds)
        {
            List<MIdea> ideas = new List<MIdea>();

            try
            {
                CpcIdeaService cpcIdeaService = new CpcIdeaService(Header);
                ApiResult<cpcIdeaGetCpcByCpcIdeaIdRsp> getCpcIdeaByCpcIdeaIdResult = cpcIdeaService.getCpcIdeaByCpcIdeaId(new cpcIdeaGetCpcByCpcIdeaIdReq() { cpcIdeaIds = ideaIds });

                if (getCpcIdeaByCpcIdeaIdResult.status != ResultStatus.OK || getCpcIdeaByCpcIdeaIdResult.body == null)
                {
                    SetDownMessage(getCpcIdeaByCpcIdeaIdResult, EnumState.Failure, EnumProgressType.GetIdeaStatus);
                    return ideas;
                }

                foreach (cpcIdeaType type in getCpcIdeaByCpcIdeaIdResult.body.cpcIdeaTypes)
                {
                    MIdea idea = new MIdea();
                    idea.IdeaID = type.cpcIdeaId;
                    idea.OnlineStatus = type.status;
                    idea.IsOnlineStatus = true;
                    ideas.Add(idea);
                }

                return ideas;
            }
            catch (Exception ee)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetIdeaStatus, "创意状态下载失败");
                //调用API失败，在界面中OK。这里仅出录日志
                BidSogouLog.BidSogou.Print.Error("DownloadIdea(List<long> planIds) 创意状态下载失败", ee);
                return ideas;
            }
        }

        /// <summary>
        /// 计划ID集合，所有关键词
        /// </summary>
        /// <param name="planIds"></param>
        /// <param name="keywordIds"></param>
        /// <returns></returns>
        private List<MBidKeyword> GetKeywordStatusAndQuality(List<long> planIds, List<long> keywordIds)
        {
            // Reads every keyword CSV downloaded for the given plans and keeps only the rows whose
            // keyword ID is in keywordIds. Rows from all files go into one list.
            List<MBidKeyword> keywords = new List<MBidKeyword>();

            // Both a missing file list and an empty one count as failure, and an empty list is
            // returned.
            DownFileNames downFileNames = GetKeywordStatusAndQualityFile(planIds);
            if (downFileNames == null || downFileNames.KeywordFilePaths == null || downFileNames.KeywordFilePaths.Count == 0)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordQuality);
                return keywords;
            }

            try
            {
                foreach (string file in downFileNames.KeywordFilePaths)
                {
                    // The file is decoded with the encoding named by Code.GB2312. The true
                    // argument makes the first row the header row that GetFieldHeaders returns.
                    using (CsvReader.CsvReader csv = new CsvReader.CsvReader(new StreamReader(file, Encoding.GetEncoding(Pro.Common.Crawler.Code.GB2312)), true))
                    {
                        // With RaiseEvent, a malformed line goes to the handler below. That
                        // handler logs the line and chooses AdvanceToNextLine, so the bad line is
                        // skipped and reading continues with the next record.
                        csv.DefaultParseErrorAction = ParseErrorAction.RaiseEvent;
                        csv.ParseError += new EventHandler<CsvReader.Events.ParseErrorEventArgs>((a, c) =>
                        {
                            BidSogouLog.BidSogou.Print.Error("搜索接口解析错误数据", c.Error);
                            c.Action = ParseErrorAction.AdvanceToNextLine;
                        });

                        string[] headerRow = csv.GetFieldHeaders();
                        // A file without headers throws. The catch below then ends the whole
                        // method, so files after this one are not read.
                        if (headerRow == null || headerRow.Length == 0) throw new Exception("没有找到标头");

                        #region
                        // Column positions are found by header text, so column order in the file
                        // does not matter. Any expected header that is missing leaves its index at
                        // 0, and that field is then read from the first column.
                        int KeywordId = 0;
                        int OnlineStatus = 0;
                        int PCQuality = 0;
                        int MobileQuality = 0;
                        int KeywordName = 0;
                        // Example: headers "关键词名称, 关键词ID, 状态" give KeywordName = 0, KeywordId = 1
                        // and OnlineStatus = 2. Both quality indexes stay 0.
                        for (int i = 0; i < headerRow.Length; ++i)
                        {
                            string column = headerRow[i];
                            switch (column)
                            {
                                case "关键词ID":
                                    KeywordId = i;
                                    break;
                                case "状态":
                                    OnlineStatus = i;
                                    break;
                                case "PC关键词质量度":
                                    PCQuality = i;
                                    break;
                                case "移动关键词质量度":
                                    MobileQuality = i;
                                    break;
                                case "关键词名称":
                                    KeywordName = i;
                                    break;
                            }
                        }

                        #endregion
                        while (csv.ReadNextRecord())
                        {
                            // The record is copied into a fresh array sized to FieldCount, so
                            // indexes from the header map are read from this row.
                            string[] s = new string[csv.FieldCount];
                            csv.CopyCurrentRecordTo(s);
                            // List.Contains checks each row against keywordIds, so the work is
                            // rows times IDs. A keyword listed in two files is added twice.
                            if (keywordIds.Contains(s[KeywordId].ToLong()))
                            {
                                MBidKeyword keyword = new MBidKeyword();
                                keyword.KeywordID = s[KeywordId].ToLong(); ;
                                // The status column is parsed as an integer and cast to
                                // OnlineStatus. The numbers must match that enum's values.
                                keyword.OnlineStatus = (Pro.BidSogou.Enum.SogouEnum.OnlineStatus)s[OnlineStatus].ToInt();
                                keyword.PCQuality = s[PCQuality].ToInt();
                                keyword.MobileQuality = s[MobileQuality].ToInt();

                                // Passes the keyword and the value in the name column, parsed with
                                // ToLong, to BTabs for this account. This runs once per matching
                                // row.
                                BTabs.SetKeywordTabs(_DBKey, keyword, s[KeywordName].ToLong());

                                // All three flags are set because this row supplies status, PC
                                // quality and mobile quality together.
                                keyword.IsOnlineStatus = true;
                                keyword.IsPCQuality = true;
                                keyword.IsMobileQuality = true;
                                keywords.Add(keyword);
                            }
                        }
                    }
                }
                return keywords;
            }
            catch (Exception ee)
            {
                // Any exception, for example a missing header, reports failure for both progress
                // types. The keywords gathered so far are still returned and later saved.
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordStatus, "关键词状态下载失败");
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordQuality, "关键词质量下载失败");
                //调用API失败，在界面中OK。这里仅出录日志
                BidSogouLog.BidSogou.Print.Error("GetKeywordStatusAndQuality(List<long> planIds) 关键词状态下载失败", ee);
                return keywords;
            }
        }

        /// <summary>
        /// 下载计划下关键词状态和质量的文件
        /// </summary>
        /// <param name="planIds"></param>
        private DownFileNames GetKeywordStatusAndQualityFile(List<long> planIds)
        {
            // Returns an empty DownFileNames, never null, whenever the file ID request or the
            // unzip step fails. The caller then sees no KeywordFilePaths.
            DownFileNames downFiles = new DownFileNames();
            string fileId = string.Empty;
            List<string> carCodes = new List<string>();
            try
            {
                // Two-step download through BAllAccountDown for this user. getFileId supplies the
                // file ID and carCodes, and getUnZipFile uses them to fill downFiles.
                BAllAccountDown helper = new BAllAccountDown(User);
                // A false result from either step returns whatever downFiles holds at that point,
                // with no failure message from this method. GetKeywordStatusAndQuality reports the
                // failure instead.
                if (!helper.getFileId(planIds, out fileId, out carCodes))
                {
                    return downFiles;
                }
                if (!helper.getUnZipFile(fileId, carCodes, out downFiles))
                {
                    return downFiles;
                }
                return downFiles;
            }
            catch (Exception ee)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordQuality);
                //调用API失败，在界面中OK。这里仅出录日志
                BidSogouLog.BidSogou.Print.Error("GetKeywordStatusAndQualityV2(List<long> planIds) 关键词状态下载失败", ee);
                return downFiles;
            }
        }

        /// <summary>
        /// Saves the four lists in the fixed order plans, groups, ideas, keywords. Each runs in its
        /// own try, so a failed stage is rolled back and reported but does not stop the stages
        /// after it.
        /// </summary>
        private void ToSavaAllStatus(List<MPlan> plans, List<MGroup> groups, List<MIdea> ideas, List<MBidKeyword> keywords)
        {
            #region 计划状态入库
            try
            {
                SetDownMessage(null, EnumState.Ready, EnumProgressType.SavePlanStatus);
                // OnUpdateProgress turns each per-row callback into an Active message carrying the
                // stage's progress object.
                UpdatePlanStatus(plans, new AsyncCallback(OnUpdateProgress));
                SetDownMessage(null, EnumState.Success, EnumProgressType.SavePlanStatus);
            }
            catch (Exception ee)
            {
                // The update method has already rolled back and sent a Failure callback before
                // rethrowing. Here only the stage's own Failure is sent and the error logged.
                SetDownMessage(null, EnumState.Failure, EnumProgressType.SavePlanStatus);
                BidSogouLog.BidSogou.Print.Error("计划状态SQL UPDATE失败" + ee);
            }
            #endregion

            #region 更新单元状态入库

            try
            {
                SetDownMessage(null, EnumState.Ready, EnumProgressType.SaveGroupStatus);
                UpdateGroupStatus(groups, new AsyncCallback(OnUpdateProgress));
                SetDownMessage(null, EnumState.Success, EnumProgressType.SaveGroupStatus);
            }
            catch (Exception ee)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.SaveGroupStatus);
                BidSogouLog.BidSogou.Print.Error("单元状态SQL UPDATE失败" + ee);
            }

            #endregion

            #region 更新创意状态入库
            try
            {
                SetDownMessage(null, EnumState.Ready, EnumProgressType.SaveIdeaStatus);

                UpdateIdeaStatus(ideas, new AsyncCallback(OnUpdateProgress));
                SetDownMessage(null, EnumState.Success, EnumProgressType.SaveIdeaStatus);
            }
            catch (Exception ee)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.SaveIdeaStatus);
                BidSogouLog.BidSogou.Print.Error("创意状态SQL UPDATE失败" + ee);
            }
            #endregion

            #region 更新关键词状态和质量入库
            try
            {
                SetDownMessage(null, EnumState.Ready, EnumProgressType.SaveKeywordQuality);
                UpdateKeywordQualityStatus(keywords, new AsyncCallback(OnUpdateProgress));
                SetDownMessage(null, EnumState.Success, EnumProgressType.SaveKeywordQuality);
            }
            catch (Exception ee)
            {
                SetDownMessage(null, EnumState.Failure, EnumProgressType.SaveKeywordQuality);
                BidSogouLog.BidSogou.Print.Error("关键词质量搜索SQL UPDATE失败" + ee);
            }
            #endregion
        }

        /// <summary>
        /// 批量更新计划状态
        /// </summary>
        /// <param name="plans"></param>
        public void UpdatePlanStatus(List<MPlan> plans, AsyncCallback updateCallback)
        {
            // Updates each plan row by PlanId inside one transaction on _DBKey. Either all rows
            // commit or all are rolled back.
            if (plans == null || plans.Count <= 0) return;

            DbConnection Connection = ManagerConnection.GetSQLiteConnection(_DBKey);
            // Progress object shared by every callback in this call: Totality is the list size,
            // and CurrentNumber counts the rows done.
            UpdateAsyncCallbackEvnetResult current = new UpdateAsyncCallbackEvnetResult();
            current.State = MyAsyncCallbackModel.StateType.Active;
            current.Totality = plans.Count;
            current.type = EnumProgressType.SavePlanStatus;
            // The transaction is opened before the try. If opening fails, the exception goes
            // straight to the caller with no rollback or Failure callback.
            ManagerConnection.BeginTransaction(_DBKey);
            DPlan Dal = new DPlan();
            try
            {
                foreach (MPlan model in plans)
                {
                    SqlWhere sqlWhere = new SqlWhere()
                                           {
                                               Connection = ConnectionSign.NONE,
                                               ColumnName = ColumnName.EPlan.PlanId.ToString(),
                                               Search = SearchSign.Equal,
                                               Value = model.PlanId
                                           };

                    // One UPDATE per plan, matching PlanId exactly. Which columns it writes
                    // depends on what BPlanBase.Update does with the model.
                    BPlanBase.Update(_DBKey, model, new List<SqlWhere>() { sqlWhere });
                    // CurrentNumber advances only when a callback is supplied. With 3 plans the
                    // callback sees 1, 2 and 3 while Active, then Succeed with 3.
                    if (updateCallback != null)
                    {
                        current.Tag = model;
                        current.CurrentNumber++;
                        updateCallback(new MyAsyncResult(current));
                    }
                }

                ManagerConnection.CommitTransaction(_DBKey);
                current.State = MyAsyncCallbackModel.StateType.Succeed;
                // Set to Totality so the final Succeed message always shows the full count.
                current.CurrentNumber = current.Totality;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
            }
            catch (Exception ee)
            {
                try
                {
                    // A rollback error is only logged. The state still moves to Failure and the
                    // original error is passed on to ToSavaAllStatus.
                    ManagerConnection.RollBackTransaction(_DBKey);
                }
                catch { BidSogouLog.Bll.Print.Error("事物回滚", ee); }
                current.State = MyAsyncCallbackModel.StateType.Failure;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
                BidSogouLog.Bll.Print.Error("Error UpdatePlanStatus ", ee);
                // Rethrows after rollback and a Failure callback, so ToSavaAllStatus can report
                // this stage as failed.
                throw;
            }
        }

        /// <summary>
        /// 批量更新单元状态
        /// </summary>
        /// <param name="groups"></param>
        public void UpdateGroupStatus(List<MGroup> groups, AsyncCallback updateCallback)
        {
            // Same transaction and progress pattern as UpdatePlanStatus, matching rows by GroupID
            // and reporting SaveGroupStatus.
            if (groups == null || groups.Count <= 0) return;
            DbConnection Connection = ManagerConnection.GetSQLiteConnection(_DBKey);
            UpdateAsyncCallbackEvnetResult current = new UpdateAsyncCallbackEvnetResult();
            current.State = MyAsyncCallbackModel.StateType.Active;
            current.Totality = groups.Count;
            current.type = EnumProgressType.SaveGroupStatus;
            ManagerConnection.BeginTransaction(_DBKey);
            try
            {
                foreach (MGroup model in groups)
                {
                    SqlWhere sqlWhere = new SqlWhere()
                                           {
                                               Connection = ConnectionSign.NONE,
                                               ColumnName = ColumnName.EGroup.GroupID.ToString(),
                                               Search = SearchSign.Equal,
                                               Value = model.GroupID
                                           };

                    BGroupBase.Update(_DBKey, model, new List<SqlWhere>() { sqlWhere });
                    if (updateCallback != null)
                    {
                        current.Tag = model;
                        current.CurrentNumber++;
                        updateCallback(new MyAsyncResult(current));
                    }
                }
                ManagerConnection.CommitTransaction(_DBKey);
                current.State = MyAsyncCallbackModel.StateType.Succeed;
                current.CurrentNumber = current.Totality;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
            }
            catch (Exception ee)
            {
                try
                {
                    ManagerConnection.RollBackTransaction(_DBKey);
                }
                catch { BidSogouLog.Bll.Print.Error("事物回滚", ee); }
                current.State = MyAsyncCallbackModel.StateType.Failure;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
                BidSogouLog.Bll.Print.Error("Error UpdateGroupStatus ", ee);
                throw;
            }
        }

        /// <summary>
        /// 批量更新创意状态
        /// </summary>
        /// <param name="ideas"></param>
        public void UpdateIdeaStatus(List<MIdea> ideas, AsyncCallback updateCallback)
        {
            // Same pattern for ideas, matching rows by IdeaID and reporting SaveIdeaStatus.
            if (ideas == null || ideas.Count <= 0)
                return;

            DbConnection Connection = ManagerConnection.GetSQLiteConnection(_DBKey);
            UpdateAsyncCallbackEvnetResult current = new UpdateAsyncCallbackEvnetResult();
            current.State = MyAsyncCallbackModel.StateType.Active;
            current.Totality = ideas.Count;
            current.type = EnumProgressType.SaveIdeaStatus;
            ManagerConnection.BeginTransaction(_DBKey);
            try
            {
                foreach (MIdea model in ideas)
                {

                    SqlWhere sqlWhere = new SqlWhere()
                                           {
                                               Connection = ConnectionSign.NONE,
                                               ColumnName = ColumnName.EIdea.IdeaID.ToString(),
                                               Search = SearchSign.Equal,
                                               Value = model.IdeaID
                                           };

                    BIdeaBase.Update(_DBKey, model, new List<SqlWhere>() { sqlWhere });
                    if (updateCallback != null)
                    {
                        current.Tag = model;
                        current.CurrentNumber++;
                        updateCallback(new MyAsyncResult(current));
                    }
                }

                ManagerConnection.CommitTransaction(_DBKey);
                current.State = MyAsyncCallbackModel.StateType.Succeed;
                current.CurrentNumber = current.Totality;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
            }
            catch (Exception ee)
            {
                try
                {
                    ManagerConnection.RollBackTransaction(_DBKey);
                }
                catch { BidSogouLog.Bll.Print.Error("事物回滚", ee); }
                current.State = MyAsyncCallbackModel.StateType.Failure;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
                BidSogouLog.Bll.Print.Error("Error UpdatePlanStatus ", ee);
                throw;
            }
        }

        /// <summary>
        /// 批量更新关键词状态和质量
        /// </summary>
        /// <param name="keywords"></param>
        public void UpdateKeywordQualityStatus(List<MBidKeyword> keywords, AsyncCallback updateCallback)
        {
            // Same pattern for keywords, matching rows by KeywordID. Each row carries status and
            // both quality values, as their flags from the CSV stage mark.
            if (keywords == null || keywords.Count <= 0) return;
            DbConnection Connection = ManagerConnection.GetSQLiteConnection(_DBKey);
            UpdateAsyncCallbackEvnetResult current = new UpdateAsyncCallbackEvnetResult();
            current.State = MyAsyncCallbackModel.StateType.Active;
            current.Totality = keywords.Count;
            current.type = EnumProgressType.SaveKeywordQuality;
            ManagerConnection.BeginTransaction(_DBKey);
            try
            {
                foreach (MBidKeyword model in keywords)
                {
                    SqlWhere sqlWhere = new SqlWhere()
                        {
                            Connection = ConnectionSign.NONE,
                            ColumnName = ColumnName.EBidKeyword.KeywordID.ToString(),
                            Search = SearchSign.Equal,
                            Value = model.KeywordID
                        };
                    BBidKeywordBase.Update(_DBKey, model, new List<SqlWhere>() { sqlWhere });
                    if (updateCallback != null)
                    {
                        current.Tag = model;
                        current.CurrentNumber++;
                        updateCallback(new MyAsyncResult(current));
                    }
                }

                ManagerConnection.CommitTransaction(_DBKey);
                current.State = MyAsyncCallbackModel.StateType.Succeed;
                current.CurrentNumber = current.Totality;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
            }
            catch (Exception ee)
            {
                try
                {
                    ManagerConnection.RollBackTransaction(_DBKey);
                }
                catch { BidSogouLog.Bll.Print.Error("事物回滚", ee); }
                current.State = MyAsyncCallbackModel.StateType.Failure;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
                BidSogouLog.Bll.Print.Error("Error UpdateKeywordStatus ", ee);
                throw;
            }
        }

        /// <summary>
        /// 根据计划ID下载关键词状态
        /// </summary>
        /// <param name="planIds"></param>
        public void DownloadkeywordStatus(List<string> planIds)
        {
            // Only a null list returns early. An empty list goes on, and its result depends on
            // what BGroup.GetListByPlanIds returns for no plans.
            if (planIds == null)
                return;
            // Groups come from the local database, not the API. Plans with no stored groups add no
            // keyword requests.
            List<MGroup> groups = Pro.BidSogou.Bll.BidData.BGroup.GetListByPlanIds(_DBKey, planIds);

            DownLoadkeywordStatus(groups);
        }

        /// <summary>
        /// 根据单元下载关键词状态
        /// </summary>
        /// <param name="groups"></param>
        public void DownLoadkeywordStatus(List<MGroup> groups)
        {
            if (groups == null)
                return;

            // Only group IDs are sent to the API, in slices of 20 passed to GetForTimes and
            // GetPerRangeItem.
            List<long> groupIds = groups.Select(g => g.GroupID).ToList();
            List<MBidKeyword> keywords = new List<MBidKeyword>();


            //总的次数
            int totalTime = MyTools.GetForTimes<long>(groupIds, 20);

            SetDownMessage(null, EnumState.Ready, EnumProgressType.GetKeywordStatus);
            string progress = "";
            for (int index = 0; index < totalTime; index++)
            {
                // Progress is measured before the batch runs. With 4 batches the messages read
                // 0.00%, 25.00%, 50.00% and 75.00%, and the Success message then marks completion.
                double currentProcress = (double)index / totalTime;
                progress = (currentProcress * 100).ToString("0.00") + "%";
                long[] perGroups = MyTools.GetPerRangeItem<long>(groupIds, index, 20).ToArray<long>();
                // A batch that fails returns an empty list and the loop goes on, so the keywords
                // saved are those from batches that succeeded.
                List<MBidKeyword> perKeyword = DownKeywordStatus(perGroups.ToList<long>());
                keywords.AddRange(perKeyword);
                SetDownMessage(null, EnumState.Active, EnumProgressType.GetKeywordStatus, progress);
            }

            // Save writes all batches in one UpdateStatus transaction. It is reached even if every
            // batch failed, and then UpdateStatus returns at once.
            SetDownMessage(null, EnumState.Success, EnumProgressType.GetKeywordStatus);
            Save(keywords);
        }

        /// <summary>
        /// 根据groupid下载关键词状态
        /// </summary>
        /// <param name="groupIds"></param>
        /// <returns></returns>
        List<MBidKeyword> DownKeywordStatus(List<long> groupIds)
        {
            // Fetches keywords for the given groups in one getCpcByCpcGrpId call. It always
            // returns a list, empty on failure, and it reports errors instead of throwing.
            List<MBidKeyword> list = new List<MBidKeyword>();
            if (groupIds == null) return list;
            CpcService service = new CpcService(Header);
            try
            {
                Jwsem.sogouapi.Common.ApiResult<Jwsem.sogouapi.Model.cpcGetCpcByCpcGrpIdRsp> result = service.getCpcByCpcGrpId(new Jwsem.sogouapi.Model.cpcGetCpcByCpcGrpIdReq() { cpcGrpIds = groupIds });
                // A non-OK status sends Failure and returns the empty list. The response body is
                // not read.
                if (result.status != ResultStatus.OK)
                {
                    SetDownMessage(_CAPIResult, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                    return list;
                }

                // A missing body or empty cpcGrpCpcs yields an empty list without any failure
                // message.
                if (result.body != null && result.body.cpcGrpCpcs.Count > 0)
                {
                    foreach (cpcCpcGrpItem item in result.body.cpcGrpCpcs)
                    {
                        if (item.cpcTypeDtos != null)
                            foreach (cpcType cpc in item.cpcTypeDtos)
                            {
                                MBidKeyword keyword = new MBidKeyword(); ;
                                keyword.KeywordID = cpc.cpcId;
                                // The API status is cast straight to OnlineStatus, and .Value
                                // throws on null. That exception lands in the general catch and
                                // ends the batch, dropping keywords already added from this
                                // response.
                                keyword.OnlineStatus = (Pro.BidSogou.Enum.SogouEnum.OnlineStatus)cpc.status.Value;
                                // This path fills only status and PC quality. IsMobileQuality is
                                // not set, unlike in the CSV path.
                                keyword.PCQuality = cpc.cpcQuality.ToInt();
                                keyword.IsOnlineStatus = true;
                                keyword.IsPCQuality = true;
                                list.Add(keyword);
                            }
                    }
                }
            }
            catch (WebException ee)
            {
                // Network errors get their own log text but report failure the same way, and the
                // method falls through to return the partial list.
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordStatus, "关键词状态下载失败");


                BidSogouLog.BidSogou.Print.Error("网络不通，请检查网络(下载关键词状态)：", ee);
            }
            catch (Exception ee)
            {
                SetDownMessage(_CAPIResult, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                BidSogouLog.BidSogou.Print.Error("DownKeywordStatus 下载关键词状态失败", ee);
            }
            return list;
        }

        /// <summary>
        /// 将下载的状态保存到本地
        /// </summary>
        /// <param name="keywords"></param>
        void Save(List<MBidKeyword> keywords)
        {
            // Writes downloaded keyword statuses and sends the Over messages. Errors are reported
            // and logged here and not rethrown, so DownLoadkeywordStatus never sees them.
            try
            {
                SetDownMessage(null, EnumState.Ready, EnumProgressType.GetKeywordStatus);
                // Per-row progress goes through OnUpdateProgress. The progress object from
                // UpdateStatus is forwarded as message data.
                UpdateStatus(keywords, new AsyncCallback(OnUpdateProgress));
                SetDownMessage(null, EnumState.Success, EnumProgressType.GetKeywordStatus);

                SetDownMessage(null, EnumState.Ready, EnumProgressType.Over);
                SetDownMessage(null, EnumState.Success, EnumProgressType.Over);
                // Forces a collection after the batch lists and progress objects are no longer
                // needed. It runs only on the success path.
                GC.Collect();
            }
            catch (Exception ee)
            {
                // On failure, Over is never sent; listeners get only this GetKeywordStatus
                // failure.
                SetDownMessage(null, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                BidSogouLog.BidSogou.Print.Error("Save(List<MBidKeyword> keywords) 保存关键词状态失败", ee);
            }
        }

        public void UpdateStatus(List<MBidKeyword> keywords, AsyncCallback updateCallback)
        {
            // Both null and empty lists return without opening a transaction or sending any
            // callback.
            if (keywords == null) return;
            if (keywords.Count <= 0) return;

            DbConnection Connection = ManagerConnection.GetSQLiteConnection(_DBKey);
            UpdateAsyncCallbackEvnetResult current = new UpdateAsyncCallbackEvnetResult();
            current.State = MyAsyncCallbackModel.StateType.Active;
            current.Totality = keywords.Count;
            Pro.BidSogou.Dal.BidData.DBidKeyword dal = new Pro.BidSogou.Dal.BidData.DBidKeyword();
            try
            {
                // Unlike the other update methods, the transaction opens inside the try. A failure
                // to open it still runs the rollback attempt and sends the Failure callback.
                ManagerConnection.BeginTransaction(_DBKey);
                List<ICommand> commandList = new List<ICommand>();
                foreach (MBidKeyword model in keywords)
                {
                    SqlWhere sqlWhere = new SqlWhere()
                        {
                            Connection = ConnectionSign.NONE,
                            ColumnName = ColumnName.EBidKeyword.KeywordID.ToString(),
                            Search = SearchSign.Equal,
                            Value = model.KeywordID
                        };
                    // Builds an update command from the DAL on the shared connection and stores it
                    // in commandList. The row itself is written by BBidKeywordBase.Update below.
                    ICommand ic = dal.GetUpdateCommand(Connection, model, new List<SqlWhere>() { sqlWhere });
                    commandList.Add(ic);

                    // Each keyword row is updated by KeywordID inside the transaction opened
                    // above, so the whole list commits or rolls back together.
                    BBidKeywordBase.Update(_DBKey, model, new List<SqlWhere>() { sqlWhere });

                    if (updateCallback != null)
                    {
                        current.Tag = model;
                        current.CurrentNumber++;
                        updateCallback(new MyAsyncResult(current));
                    }
                }

                // Commits once after all rows, then sends a Succeed callback with the full count,
                // as the other update methods do.
                ManagerConnection.CommitTransaction(_DBKey);
                current.State = MyAsyncCallbackModel.StateType.Succeed;
                current.CurrentNumber = current.Totality;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
            }
            catch (Exception ee)
            {
                try
                {
                    // A rollback error is logged with its own exception. The original error is
                    // still the one rethrown below.
                    ManagerConnection.RollBackTransaction(_DBKey);
                }
                catch (Exception e)
                {
                    BidSogouLog.Bll.Print.Error("事物回滚", e);
                }
                current.State = MyAsyncCallbackModel.StateType.Failure;
                if (updateCallback != null) updateCallback(new MyAsyncResult(current));
                BidSogouLog.Bll.Print.Error("Error UpdateStatus ", ee);
                throw;
            }
        }

        /// <summary>
        /// 入库进度回调，转发为下载进度消息
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnUpdateProgress(IAsyncResult asyncResult)
        {
            // Callbacks that are not MyAsyncResult, or that carry some other AsyncState, are
            // ignored without any message.
            MyAsyncResult result = asyncResult as MyAsyncResult;
            if (result != null)
            {
                UpdateAsyncCallbackEvnetResult eventResult = result.AsyncState as UpdateAsyncCallbackEvnetResult;
                if (eventResult != null)
                {
                    // Forwards the stage's own progress type as Active, with the shared progress
                    // object as Data, so handlers can read Totality, CurrentNumber and the current
                    // row from Tag.
                    SetDownMessage(null, EnumState.Active, eventResult.type, eventResult);
                }
            }
        }
    }
}
