/*
 * Pulls the current online status and quality scores of plans, groups, ideas and keywords from the
 * Sogou API and writes them into the account's local SQLite database, reporting every stage
 * through the AsyncDownCallback event. One path, DownLoadKeywordStaus10Quality, fetches plans,
 * groups and ideas by ID through the service clients, reads keywords from a downloaded and
 * unzipped account file, then saves each entity type in its own transaction through UpdateMData.
 * The other path, DownloadkeywordStatus, reads group IDs from the local database, asks the service
 * for their keywords in batches of 20 and saves them through UpdateStatus. The constructor fixes
 * the credentials header and database key used by every call, and _myResHeader is overwritten by
 * each service call. A handler must be attached to AsyncDownCallback before any download or update
 * method runs, because every progress report throws when no handler is attached.
 */
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Sogou.CpcService;
using Jwsem.sogouapi.Sougou.CpcGrpService;
using Jwsem.sogouapi.Sougou.CpcIdeaService;
using Jwsem.sogouapi.Sougou.CpcPlanService;
using LumenWorks.Framework.IO.Csv;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Common;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Enum.Download;
using Pro.BidSogou.Model;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.Config;
using Pro.BidSqlite;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Data.Common;
using System.Data.SQLite;

namespace Pro.BidSogou.Bll.Download
{
    /// <summary>
    /// Downloads status and quality data for one account and stores it locally; all work runs
    /// synchronously on the caller's thread, with progress and results delivered only through the
    /// AsyncDownCallback event.
    /// </summary>
    public class BkeywordStatus
    {
        /// <summary>
        /// Credentials header passed to every service client created in this class; filled from the
        /// account in the constructor.
        /// </summary>
        private  SogouAuthHeader authHeader;
        /// <summary>
        /// Selects the account's SQLite database; every transaction, update and local read in this
        /// class goes through this key.
        /// </summary>
        private  DBKey _dbKey;
        private  MBAcountAddOfJeson _user;
        /// <summary>
        /// Response header of the most recent service call; each fetch method overwrites it before
        /// checking IsFail.
        /// </summary>
        private  MyResHeader _myResHeader;

        /// <summary>
        /// Takes the header for this account from AppGlobal, then overwrites its agent and user
        /// credentials from the account record and sets the token from TokenLibrary, so later
        /// service calls authenticate as this account.
        /// </summary>
        public BkeywordStatus(MBAcountAddOfJeson User)
        {
            _user = User;
            this.authHeader = AppGlobal.GetAuthHeader(User.AccountID);

            authHeader.Agentusername = _user.AgentName;
            authHeader.Agentpassword = _user.AgentPassword;
            authHeader.Username = _user.AccountName;
            authHeader.Password = _user.Password;
            authHeader.Token = TokenLibrary.SogouUserToken;
            // The key combines the sogou database type with the account ID as text, so each
            // account's data goes into a separate database.
            _dbKey = new DBKey
            {
                Type = Pro.Bidding.SQLite.DBType.sogou,
                Key = User.AccountID.ToString()
            };
        }

        /// <summary>
        /// Invoked by CsvReader because GetMBidKeywordn sets DefaultParseErrorAction to RaiseEvent;
        /// the error is logged and the malformed line is skipped, so one bad row does not stop the
        /// rest of the file from being read.
        /// </summary>
        private void readerErrorHandled(object sender, ParseErrorEventArgs e)
        {
            BidSogouLog.BidSogou.Print.Error("", e.Error);
            e.Action = ParseErrorAction.AdvanceToNextLine;
        }

        /// <summary>
        /// 下载物料质量度
        /// </summary>
        public void DownLoadKeywordStaus10Quality(List<long> planIds, List<long> groupIds, List<long> ideaIds, List<long> keywordIds)
        {
            
            // Stages are nested: groups are fetched only when plan IDs were given, ideas only when
            // group IDs were given, and keywords, the database update and the Over report only
            // when all four ID lists are non-empty. A stage whose fetch returns nothing does not
            // stop the next one; the empty list reaches UpdateMData, where the update method for
            // that type returns without writing.
            if (null != planIds && planIds.Count > 0)
            {
                // Ready is raised before the network call so the listener can show the plan stage
                // as started.
                OnAsyncDownCallback(null,EnumState.Ready, EnumProgressType.DownPlanStatus);
                //计划质量度下载
                List<MPlan> plans = GetMPlan(planIds);
                if (null == plans || plans.Count == 0)
                {
                    OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.DownPlanStatus);
                    OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.DownPlanStatus);
                }
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.DownPlanStatus);

                if (null != groupIds && groupIds.Count > 0)
                {
                    OnAsyncDownCallback(null,EnumState.Ready, EnumProgressType.DownGroupStatus);
                    //组质量度下载
                    List<MGroup> groups = GetMGroup(groupIds);
                    if (null == groups || groups.Count == 0)
                    {
                        OnAsyncDownCallback(null,EnumState.Failure, EnumProgressType.DownGroupStatus );
                        OnAsyncDownCallback(null,EnumState.Failure, EnumProgressType.DownGroupStatus);
                    }
                    OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.DownGroupStatus);
                    if (null != ideaIds && ideaIds.Count > 0)
                    {
                        OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.GetIdeaStatus);
                        //创意质量度下载
                        List<MIdea> ideas = GetMIdea(ideaIds);
                        if (null == ideas || ideas.Count == 0)
                        {
                            OnAsyncDownCallback(null,EnumState.Failure, EnumProgressType.GetIdeaStatus);
                            OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.GetIdeaStatus);
                        }
                        OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.GetIdeaStatus);
                        if (null != keywordIds && keywordIds.Count > 0)
                        {
                            // Keywords have two progress types because a single downloaded file
                            // supplies both the status and the quality values.
                            OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.GetKeywordStatus);
                            OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.GetKeywordQuality);
                            //关键词质量度下载
                            List<MBidKeyword> bidKeywords = GetMBidKeywordn(keywordIds);
                            if (null == bidKeywords || bidKeywords.Count == 0)
                            {
                                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                                OnAsyncDownCallback(null,EnumState.Failure, EnumProgressType.GetKeywordQuality );
                            }
                            OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.GetKeywordStatus);
                            OnAsyncDownCallback(null,EnumState.Success, EnumProgressType.GetKeywordQuality);

                            // Saves the four lists, each in its own transaction, in the order
                            // plans, groups, ideas, keywords.
                            UpdateMData(plans, groups, ideas, bidKeywords);

                            // Over is raised only on this innermost path, once every stage has
                            // run.
                            OnAsyncDownCallback(null,EnumState.Ready, EnumProgressType.Over);
                            OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.Over);
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Builds one MPlan per plan returned by the service, each holding only the ID and online
        /// status; any failure yields an empty list rather than an exception.
        /// </summary>
        private List<MPlan> GetMPlan(List<long> planIds)
        {
            List<MPlan> plans = new List<MPlan>();
            try
            {
                ServiceCpcPlan serviceCpcPlan = new ServiceCpcPlan(authHeader);
                CpcPlanType[] types = null;
                // The types array is filled through the ref argument; the response header is kept
                // in the shared field and passed to the listener on failure.
                this._myResHeader = serviceCpcPlan.GetCpcPlanByCpcPlanId(planIds.ToArray(), ref types);

                #region 组装数据
                // A failed call, a null array and an empty array are handled alike: Failure
                // carries the response header so the listener can see the API error, and the empty
                // list is returned.
                if (_myResHeader.IsFail || types == null || types.Length == 0)
                {
                    OnAsyncDownCallback(_myResHeader, EnumState.Failure, EnumProgressType.DownPlanStatus);
                    return plans;
                }
                MPlan model;
                foreach (var planType in types)
                {
                    model = new MPlan();
                    model.PlanId = planType.cpcPlanId;
                    model.OnlineStatus = planType.status;
                    // The flag is set together with OnlineStatus on every model built here.
                    model.IsOnlineStatus = true;
                    plans.Add(model);
                }
                #endregion

                return plans;
            }
            catch (Exception ex)
            {
                // The service call comes before the loop, so in practice the list returned here is
                // still empty; the exception itself goes only to the log.
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.DownPlanStatus, "");
                BidSogouLog.BidSogou.Print.Error("获取关键词质量度异常：", ex);
                return plans;
            }
        }

        /// <summary>
        /// Same pattern as GetMPlan for ad groups: one service call by group IDs, then one MGroup
        /// per result holding the ID and online status.
        /// </summary>
        private List<MGroup> GetMGroup(List<long> groupIds)
        {
            List<MGroup> groups = new List<MGroup>();
            try
            {
                ServiceCpcGrp serviceCpcGrp = new ServiceCpcGrp(authHeader);
                CpcGrpType[] types = null;
                this._myResHeader = serviceCpcGrp.GetCpcGrpByCpcGrpId(groupIds.ToArray(), ref types);

                #region 组装数据
                // A failed call or an empty result reports Failure with the response header and
                // returns the empty list.
                if (_myResHeader.IsFail || types == null || types.Length == 0)
                {
                    OnAsyncDownCallback(_myResHeader, EnumState.Failure, EnumProgressType.DownGroupStatus);
                    return groups;
                }
                MGroup model;
                foreach (var planType in types)
                {
                    model = new MGroup();
                    model.GroupID = planType.cpcGrpId;
                    model.OnlineStatus = planType.status;
                    model.IsOnlineStatus = true;
                    groups.Add(model);
                }
                return groups;
                #endregion

            }
            catch (Exception ex)
            {
                // The exception is logged and the listener gets Failure with an empty-string
                // payload.
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.DownGroupStatus,"");
                BidSogouLog.BidSogou.Print.Error("获取关键词质量度异常：", ex);
                return groups;
            }
        }

        /// <summary>
        /// Same pattern as GetMPlan for ideas, producing MIdea models with the ID and online
        /// status.
        /// </summary>
        private List<MIdea> GetMIdea(List<long> ideaIds)
        {
            List<MIdea> ideas = new List<MIdea>();
            try
            {
                ServiceCpcIdea serviceCpcIdea = new ServiceCpcIdea(authHeader);
                CpcIdeaType[] types = null;
                // The extra 0 argument is passed to the service as given.
                _myResHeader = serviceCpcIdea.GetCpcIdeaByCpcIdeaId(ideaIds.ToArray(), 0, ref types);
                #region 组装数据
                if (_myResHeader.IsFail || types == null || types.Length == 0)
                {
                    OnAsyncDownCallback(_myResHeader, EnumState.Failure, EnumProgressType.GetIdeaStatus );
                    return ideas;
                }
                MIdea model;
                foreach (var planType in types)
                {
                    model = new MIdea();
                    model.IdeaID = planType.cpcIdeaId;
                    model.OnlineStatus = planType.status;
                    model.IsOnlineStatus = true;
                    ideas.Add(model);
                }
                #endregion
                return ideas;
            }
            catch (Exception ex)
            {
                OnAsyncDownCallback(null,EnumState.Failure, EnumProgressType.GetIdeaStatus,"");
                BidSogouLog.BidSogou.Print.Error("获取关键词质量度异常：", ex);
                return ideas;
            }
        }

        /// <summary>
        /// Two-step account download: getFileId requests the file and returns its file and job IDs,
        /// then getUnZipFile fetches and extracts it into local paths. If either step returns
        /// false, a fresh DownFileNames with no paths comes back, and GetMBidKeywordn treats that
        /// as failure.
        /// </summary>
        private DownFileNames GetKeyirdStatus()
        {
            DownFileNames downFiles = new DownFileNames();
            string fileId = string.Empty;
            string jobId = string.Empty;
            try
            {
                BAllAccountDown bAllDown = new BAllAccountDown(_user);
                if (bAllDown.getFileId( null, out fileId, out jobId) == false) return downFiles;
                if (bAllDown.getUnZipFile(fileId, jobId, out downFiles) == false) return downFiles;
                return downFiles;
            }
            catch (Exception ex)
            {
                // Both keyword progress types get Failure here because the single file would have
                // supplied both.
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.GetKeywordQuality);
                BidSogouLog.BidSogou.Print.Error("获取关键词状态压缩包异常：", ex);
                return downFiles;
            }
        }

        /// <summary>
        /// Reads every keyword CSV from the account download and keeps only the rows whose ID is in
        /// keywordIds, taking status, PC quality and mobile quality from each. For example, with
        /// keywordIds {5, 9}, a file holding IDs 5, 7 and 9 yields two keywords.
        /// </summary>
        private List<MBidKeyword> GetMBidKeywordn(List<long> keywordIds)
        {
            List<MBidKeyword> keywords = new List<MBidKeyword>();
            DownFileNames files = GetKeyirdStatus();
            // A missing result or no keyword file paths reports Failure for both keyword stages
            // and returns an empty list.
            if (files == null || files.KeywordFilePaths == null || files.KeywordFilePaths.Count == 0)
            {
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.GetKeywordQuality);
                return keywords;
            }
            else
            {
                try
                {
                    // Slot 0 is the material ID column, 1 the latest status, 2 PC quality and 3
                    // mobile quality. The array is created once and shared by all files: each
                    // file's header row overwrites only the slots it finds, so a header missing
                    // from a file keeps the index from an earlier file, or 0 in the first file.
                    int[] Indexes = new int[4];
                    foreach (var keywordFilePath in files.KeywordFilePaths )
                    {
                        #region 获取索引
                        // The files are read as gb2312 text, and the true argument makes CsvReader
                        // treat the first row as headers. The using block disposes the reader and
                        // its stream after each file.
                        using (var csv = new CsvReader(new StreamReader(keywordFilePath, Encoding.GetEncoding("gb2312")), true))
                        {
                            // Parse errors are routed to readerErrorHandled instead of throwing,
                            // so malformed lines are skipped.
                            csv.DefaultParseErrorAction = ParseErrorAction.RaiseEvent;
                            csv.ParseError += new EventHandler<ParseErrorEventArgs>(readerErrorHandled);
                            string[] FieldHeaders = csv.GetFieldHeaders();
                            // A file without headers throws; the catch below then reports Failure
                            // and returns the keywords gathered from earlier files.
                            if (null == FieldHeaders || FieldHeaders.Length == 0)
                                throw new Exception("获取CSV表头异常");
                            // Matching is by exact header text. For example, headers [Name,
                            // material ID, latest status, PC quality, mobile quality] give Indexes
                            // = {1, 2, 3, 4}.
                            for (int i = 0; i < FieldHeaders.Length; i++)
                            {
                                switch (FieldHeaders[i])
                                {
                                    case "推广通物料ID":
                                        Indexes[0] = i;
                                        break;
                                    case "最新状态":
                                        Indexes[1] = i;
                                        break;
                                    case "PC质量度":
                                        Indexes[2] = i;
                                        break;
                                    case "无线质量度":
                                        Indexes[3] = i;
                                        break;
                                    default:
                                        break;
                                }

                            }
                            #endregion

                            #region 组装数据
                            while (csv.ReadNextRecord())
                            {
                                // The record is copied into an array sized to the reader's field
                                // count so the four columns can be read by index.
                                string[] str = new string[csv.FieldCount];
                                csv.CopyCurrentRecordTo(str);
                                // Contains is a linear search over keywordIds, so the cost grows
                                // with the number of IDs times the number of rows.
                                if (keywordIds.Contains(str[Indexes[0]].ToLong()))
                                {
                                    MBidKeyword keyword = new MBidKeyword();
                                    keyword.KeywordID = MyConvert.ToLong(str[Indexes[0]]);
                                    // The status column is read as an integer and cast to the
                                    // online status enum; the two quality columns are read as
                                    // plain integers.
                                    keyword.OnlineStatus =(SogouEnum.OnlineStatus) MyConvert.ToInt(str[Indexes[1]]);
                                    keyword.PCQuality = MyConvert.ToInt(str[Indexes[2]]);
                                    keyword.MobileQuality = MyConvert.ToInt(str[Indexes[3]]);
                                    // All three flags are set because all three values came from
                                    // the file; GetkeywordStatus on the other path sets none of
                                    // them.
                                    keyword.IsOnlineStatus = true;
                                    keyword.IsPCQuality = true;
                                    keyword.IsMobileQuality = true;
                                    keywords.Add(keyword);
                                }
                            }
                            #endregion

                        }
                    }
                    return keywords;
                }
                catch (Exception ex)
                {
                    // Any exception, including the missing-header throw, reports Failure on both
                    // keyword stages and returns the keywords collected up to that point.
                    OnAsyncDownCallback(null,EnumState.Failure, EnumProgressType.GetKeywordStatus,"");
                    OnAsyncDownCallback(null,EnumState.Failure, EnumProgressType.GetKeywordQuality,"");

                    BidSogouLog.BidSogou.Print.Error("获取关键词状态压缩包异常：", ex); return keywords;
                }

            }
        }

        /// <summary>
        /// 更新数据库
        /// </summary>
        private void UpdateMData(List<MPlan> plans, List<MGroup> groups, List<MIdea> ideas, List<MBidKeyword> bidKeywords)
        {
            // Each entity type is saved in its own try block, so an exception escaping one stage
            // is logged and reported as Failure without stopping the later stages. The update
            // methods catch their own transaction errors; what reaches these catch blocks is
            // mainly what is thrown outside their try, such as getting the connection or beginning
            // the transaction.
            try
            {
                OnAsyncDownCallback(null,EnumState.Ready, EnumProgressType.SavePlanStatus);
                // The shared updateCallback turns each per-row report into an Active event for
                // SavePlanStatus.
                UpdatePlanStatus(plans, new AsyncCallback(updateCallback));
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.SavePlanStatus);
            }
            catch(Exception ex)
            {
                OnAsyncDownCallback(null,EnumState.Failure, EnumProgressType.SavePlanStatus);
                BidSogouLog.BidSogou.Print.Error("更新计划状态异常"+ex);
            }
            try
            {
                OnAsyncDownCallback(null,EnumState.Ready, EnumProgressType.SaveGroupStatus);
                // Groups are saved after plans, even when the plan stage failed.
                UpdateGroupStatus(groups, new AsyncCallback(updateCallback));
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.SaveGroupStatus);
            }
            catch (Exception ex)
            {
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveGroupStatus);
                BidSogouLog.BidSogou.Print.Error("更新组状态异常" + ex);
            }
            try
            {
                OnAsyncDownCallback(null,EnumState.Ready, EnumProgressType.SaveIdeaStatus);
                UpdateIdeaStatus(ideas, new AsyncCallback(updateCallback));
                OnAsyncDownCallback(null,EnumState.Success, EnumProgressType.SaveIdeaStatus);
            }
            catch (Exception ex)
            {
                OnAsyncDownCallback(null,EnumState.Failure, EnumProgressType.SaveIdeaStatus);
                BidSogouLog.BidSogou.Print.Error("更新创意状态异常" + ex);
            }
            try
            {
                OnAsyncDownCallback(null,EnumState.Ready, EnumProgressType.SaveKeywordQuality);
                // Only the keyword list from the quality path is saved here, through
                // UpdateKeywordQualityStatus.
                UpdateKeywordQualityStatus(bidKeywords, new AsyncCallback(updateCallback));
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.SaveKeywordQuality);
            }
            catch (Exception ex)
            {
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.SaveKeywordQuality);
                BidSogouLog.BidSogou.Print.Error("更新关键词质量度异常" + ex);
            }
        }

        /// <summary>
        /// 更新计划状态
        /// </summary>
        public void UpdatePlanStatus(List<MPlan> plans, AsyncCallback updateCallback)
        {
            // A null or empty list returns at once, with no transaction and no progress report.
            if (null != plans && plans.Count > 0)
            {
                DbConnection dBConnection = ManagerConnection.GetSQLiteConnection(_dbKey);
                // One result object is filled in and reported for every row; Totality is the row
                // count and type tags every report as SavePlanStatus.
                UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
                result.State = MyAsyncCallbackModel.StateType.Active;
                result.Totality = plans.Count;
                result.type = EnumProgressType.SavePlanStatus;
                // All rows are updated in one transaction on the account database: they are
                // committed together, or on any exception they are all rolled back.
                ManagerConnection.BeginTransaction(_dbKey);
                DPlan dPlan = new DPlan();
                try
                {
                    foreach (var plan in plans)
                    {
                        // The where clause matches the row whose PlanId equals the model's ID,
                        // joined with And.
                        SqlWhere where = new SqlWhere();
                        where.Connection = ConnectionSign.And;
                        where.ColumnName = ColumnName.EPlan.PlanId.ToString();
                        where.Search = SearchSign.Equal;
                        where.Value = plan.PlanId;
                        // Writes the plan model to the rows matched by the where clause.
                        BPlanBase.Update(_dbKey, plan, new List<SqlWhere> { where });
                        // Per-row progress: with 3 plans the callback sees CurrentNumber 1, 2 and
                        // 3 with state Active, then one final report with state Succeed.
                        // CurrentNumber is only advanced when a callback is supplied.
                        if (null != updateCallback)
                        {
                            result.Tag = plan;
                            result.CurrentNumber++;
                            updateCallback(new MyAsyncResult(result));
                        }
                    }
                    ManagerConnection.CommitTransaction(_dbKey);
                    result.State = MyAsyncCallbackModel.StateType.Succeed;
                    // The final report always shows CurrentNumber equal to Totality.
                    result.CurrentNumber = result.Totality;
                    if (null != updateCallback)
                        updateCallback(new MyAsyncResult(result));
                }
                catch (Exception ex)
                {
                    // A failed rollback is logged without rethrowing, so the Failure report below
                    // is still sent and the method returns normally.
                    try
                    {
                        ManagerConnection.RollBackTransaction(_dbKey);
                    }
                    catch
                    {
                        BidSogouLog.Bll.Print.Error("回滚操作异常：", ex);
                    }
                    result.State = MyAsyncCallbackModel.StateType.Failure;
                    if (null != updateCallback)
                        updateCallback(new MyAsyncResult(result));
                    BidSogouLog.Bll.Print.Error("事务提交失败：", ex);
                }



            }

        }

        /// <summary>
        /// 更新组状态
        /// </summary>
        public void UpdateGroupStatus(List<MGroup> groups, AsyncCallback updateCallback)
        {
            // Same transaction and progress pattern as UpdatePlanStatus, matching rows by GroupID
            // and tagging reports as SaveGroupStatus.
            if (null != groups && groups.Count > 0)
            {
                DbConnection dBConnection = ManagerConnection.GetSQLiteConnection(_dbKey);
                UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
                result.State = MyAsyncCallbackModel.StateType.Active;
                result.Totality = groups.Count;
                result.type = EnumProgressType.SaveGroupStatus;
                // One transaction covers every group row; any exception rolls them all back.
                ManagerConnection.BeginTransaction(_dbKey);
                try
                {
                    foreach (var group in groups)
                    {
                        SqlWhere where = new SqlWhere();
                        where.Connection = ConnectionSign.And;
                        where.ColumnName = ColumnName.EGroup.GroupID.ToString();
                        where.Search = SearchSign.Equal;
                        where.Value = group.GroupID;
                        // Writes the group model to the rows whose GroupID matches.
                        BGroupBase.Update(_dbKey, group, new List<SqlWhere> { where });
                        if (null != updateCallback)
                        {
                            result.Tag = group;
                            result.CurrentNumber++;
                            updateCallback(new MyAsyncResult(result));
                        }
                    }
                    ManagerConnection.CommitTransaction(_dbKey);

                    result.State = MyAsyncCallbackModel.StateType.Succeed;
                    result.CurrentNumber = result.Totality;
                    if (null != updateCallback)
                        updateCallback(new MyAsyncResult(result));
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Rollback errors are logged and swallowed, so the caller never sees an
                        // exception from this block.
                        ManagerConnection.RollBackTransaction(_dbKey);
                    }
                    catch
                    {
                        BidSogouLog.Bll.Print.Error("回滚操作异常：", ex);
                    }
                    result.State = MyAsyncCallbackModel.StateType.Failure;
                    if (null != updateCallback)
                        updateCallback(new MyAsyncResult(result));
                    BidSogouLog.Bll.Print.Error("事务提交失败：", ex);
                }
            }
        }

        /// <summary>
        /// 更新创意状态
        /// </summary>
        public void UpdateIdeaStatus(List<MIdea> ideas, AsyncCallback updateCallback)
        {
            // Same transaction and progress pattern as UpdatePlanStatus, matching rows by IdeaID
            // and tagging reports as SaveIdeaStatus.
            if (null != ideas && ideas.Count > 0)
            {
                DbConnection dBConnection = ManagerConnection.GetSQLiteConnection(_dbKey);
                UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
                result.State = MyAsyncCallbackModel.StateType.Active;
                result.Totality = ideas.Count;
                result.type = EnumProgressType.SaveIdeaStatus;
                ManagerConnection.BeginTransaction(_dbKey);
                try
                {
                    foreach (var idea in ideas)
                    {
                        SqlWhere where = new SqlWhere();
                        where.Connection = ConnectionSign.And;
                        where.ColumnName = ColumnName.EIdea.IdeaID.ToString();
                        where.Search = SearchSign.Equal;
                        where.Value = idea.IdeaID;
                        // Writes the idea model to the rows whose IdeaID matches.
                        BIdeaBase.Update(_dbKey, idea, new List<SqlWhere> { where });
                        if (null != updateCallback)
                        {
                            result.Tag = idea;
                            result.CurrentNumber++;
                            updateCallback(new MyAsyncResult(result));
                        }
                    }
                    ManagerConnection.CommitTransaction(_dbKey);
                    result.State = MyAsyncCallbackModel.StateType.Succeed;
                    result.CurrentNumber = result.Totality;
                    if (null != updateCallback)
                        updateCallback(new MyAsyncResult(result));
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Rollback errors are logged and swallowed so that the Failure report
                        // still goes out.
                        ManagerConnection.RollBackTransaction(_dbKey);
                    }
                    catch
                    {
                        BidSogouLog.Bll.Print.Error("回滚操作异常：", ex);
                    }
                    result.State = MyAsyncCallbackModel.StateType.Failure;
                    if (null != updateCallback)
                        updateCallback(new MyAsyncResult(result));
                    BidSogouLog.Bll.Print.Error("事务提交失败：", ex);
                }
            }
        }

        /// <summary>
        /// 更新本地关键词的质量度状态
        /// </summary>
        public void UpdateKeywordQualityStatus(List<MBidKeyword> keywords, AsyncCallback updateCallback)
        {

            #region 更新数据库
            // Same transaction and progress pattern, matching local keyword rows by KeywordID and
            // tagging reports as SaveKeywordQuality; a null or empty list does nothing.
            if (null != keywords && keywords.Count > 0)
            {
                DbConnection dBConnection = ManagerConnection.GetSQLiteConnection(_dbKey);
                UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
                result.State = MyAsyncCallbackModel.StateType.Active;
                result.Totality = keywords.Count;
                result.type = EnumProgressType.SaveKeywordQuality;
                ManagerConnection.BeginTransaction(_dbKey);
                try
                {
                    foreach (MBidKeyword keyword in keywords)
                    {
                        SqlWhere where = new SqlWhere();
                        where.Connection = ConnectionSign.And;
                        where.ColumnName = ColumnName.EBidKeyword.KeywordID.ToString();
                        where.Search = SearchSign.Equal;
                        where.Value = keyword.KeywordID;
                        // Writes the keyword model, with its status and both quality values, to
                        // the rows whose KeywordID matches.
                        BBidKeywordBase.Update(_dbKey, keyword, new List<SqlWhere> { where });
                        if (null != updateCallback)
                        {
                            result.Tag = keyword;
                            result.CurrentNumber++;
                            updateCallback(new MyAsyncResult(result));
                        }
                    }
                    ManagerConnection.CommitTransaction(_dbKey);

                    result.State = MyAsyncCallbackModel.StateType.Succeed;
                    result.CurrentNumber = result.Totality;
                    if (null != updateCallback)
                        updateCallback(new MyAsyncResult(result));
                }
                catch (Exception ex)
                {

                    try
                    {
                        // Rollback errors are logged and swallowed; the method always returns
                        // normally.
                        ManagerConnection.RollBackTransaction(_dbKey);
                    }
                    catch
                    {
                        BidSogouLog.Bll.Print.Error("回滚操作异常：", ex);
                    }
                    result.State = MyAsyncCallbackModel.StateType.Failure;
                    if (null != updateCallback)
                        updateCallback(new MyAsyncResult(result));
                    BidSogouLog.Bll.Print.Error("事务提交失败：", ex);
                }


            }
            #endregion


        }



        /// <summary>
        /// 下载物料状态
        /// </summary>
        public void DownloadkeywordStatus(List<string> planIds)
        {
            // A null list returns without raising any event; otherwise the groups under these
            // plans are read from the local database, not from the service.
            if (null == planIds) return;
            List<MGroup> groups = Pro.BidSogou.Bll.BidData.BGroup.GetListByPlanIds(_dbKey, planIds);
            // Passes the locally stored groups on to the batched status download.
            DownLoadkeywordStatus(groups);
        }

        public void DownLoadkeywordStatus(List<MGroup> groups)
        {
            // Only the group IDs are used from the group models.
            if (null == groups) return;
            List<long> groupIds = groups.Select(g => g.GroupID).ToList();
            List<MBidKeyword> keywords = new List<MBidKeyword>();
            // Number of batches of at most 20 group IDs; if there are none, the loop is skipped
            // and an empty list is saved.
            int cout = groupIds.GetForTimes(20);
            OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.GetKeywordStatus);
            string progressStr = "";
            //每次20个，获取关键词出价和状态
            for (int i = 0; i < cout; i++)
            {
                // Progress comes from the batch index before the fetch, so with 4 batches the
                // reports read 0.00%, 25.00%, 50.00% and 75.00%, and completion is signalled by
                // the Success that follows.
                double dou = i / (double)cout;
                progressStr = (dou * 100).ToString("#0.00") + "%";

                // Takes the i-th slice of 20 group IDs for one service call.
                long[] str = groupIds.GetPerRangeItem(i, 20).ToArray();
                // A failed batch returns an empty or partial list, and the loop still moves on to
                // the next batch.
                List<MBidKeyword> tempKeywords = GetkeywordStatus(str.ToList());
                keywords.AddRange(tempKeywords);
                OnAsyncDownCallback(null, EnumState.Active, EnumProgressType.GetKeywordStatus, progressStr);
            }
            // Success is raised after the last batch, followed by the database update.
            OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.GetKeywordStatus);
            UpdateKeywordStatus(keywords);


        }

        /// <summary>
        /// 获取物料状态
        /// </summary>
        private List<MBidKeyword> GetkeywordStatus(List<long> groupIds)
        {
            // Asks the service for the keywords of the given groups and builds one MBidKeyword per
            // keyword, holding its ID, online status and PC quality. Errors are reported and
            // logged here, so the caller always gets a list, possibly empty.
            List<MBidKeyword> keywords = new List<MBidKeyword>();
            if (null == groupIds) return keywords;
            ServiceCpc objpro = new ServiceCpc(authHeader);
            try
            {
                CpcGrpCpc[] cpcGrpIdCpcs = null;
                // The result array is filled through the ref argument; the header is kept in the
                // shared field.
                _myResHeader = objpro.GetCpcByGroupId(groupIds.ToArray(), ref cpcGrpIdCpcs);

                #region 组装数据
                // A failed call reports Failure with the response header so the listener can show
                // the API error.
                if (_myResHeader.IsFail)
                {
                    OnAsyncDownCallback(_myResHeader, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                    return keywords;
                }
                // A null or empty result is not treated as a failure; it just yields no keywords.
                if (cpcGrpIdCpcs != null && cpcGrpIdCpcs.Length != 0)
                {
                    foreach (var cpcGrpIdCpc in cpcGrpIdCpcs)
                    {
                        // Groups with no keywords are skipped.
                        if (null != cpcGrpIdCpc.cpcTypes)
                        {
                            // The query selects every keyword of the group unchanged.
                            var list1 = from ad in cpcGrpIdCpc.cpcTypes
                                        select ad;
                            foreach (var modelad in list1)
                            {
                                MBidKeyword keyword = new MBidKeyword();
                                keyword.KeywordID = modelad.cpcId;
                                keyword.OnlineStatus = (SogouEnum.OnlineStatus)modelad.status;
                                // Only PC quality is taken from the response; mobile quality and
                                // the Is flags keep whatever MBidKeyword sets by default.
                                keyword.PCQuality = modelad.cpcQuality.ToInt();
                                keywords.Add(keyword);
                            }
                        }

                    }
                }
                #endregion

            }
            catch (System.Net.WebException webEx)
            {
                // Network errors get their own log entry and a Failure event with an empty-string
                // payload.
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.GetKeywordStatus,"");
                BidSogouLog.BidSogou.Print.Error("获取关键词状态异常：", webEx);
            }
            catch (Exception ex)
            {
                // Any other error reports Failure along with the last response header stored in
                // the field.
                OnAsyncDownCallback(_myResHeader, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                BidSogouLog.BidSogou.Print.Error("获取关键词状态异常：", ex);
            }
            // Also reached after a caught exception, returning the keywords built before it.
            return keywords;
        }

        /// <summary>
        /// 更新下载信息
        /// </summary>
        private void UpdateKeywordStatus(List<MBidKeyword> keywords)
        {

            // Saves the keywords gathered over all batches, then raises Over.
            try
            {
                OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.GetKeywordStatus);
                // Per-row progress reaches the listener through updateCallback.
                UpdateStatus(keywords, new AsyncCallback(updateCallback));
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.GetKeywordStatus);

                OnAsyncDownCallback(null, EnumState.Ready, EnumProgressType.Over);
                OnAsyncDownCallback(null, EnumState.Success, EnumProgressType.Over);
                // Forces a collection after the full keyword list has been saved.
                GC.Collect();

            }
            catch (Exception ex)
            {
                // Only exceptions that escape UpdateStatus, or that are thrown by the listener,
                // land here, so Over is not raised in that case.
                OnAsyncDownCallback(null, EnumState.Failure, EnumProgressType.GetKeywordStatus);
                BidSogouLog.BidSogou.Print.Error("获取关键词状态出价异常：本地更新异常", ex);
            }

        }

        /// <summary>
        /// 更新本地关键词的状态
        /// </summary>
        public void UpdateStatus(List<MBidKeyword> keywords, AsyncCallback updateCallback)
        {

            // A null or empty list returns at once, with no transaction and no progress report.
            if (null == keywords || !(keywords.Count > 0))
            {
                return;
            }

            #region 更新数据库

            DbConnection dBConnection = ManagerConnection.GetSQLiteConnection(_dbKey);
            UpdateAsyncCallbackEvnetResult result = new UpdateAsyncCallbackEvnetResult();
            result.State = MyAsyncCallbackModel.StateType.Active;
            // Totality is the number of keywords; the same result object carries every progress
            // report.
            result.Totality = keywords.Count;
            DBidKeyword dBidKeyword = new DBidKeyword();
            try
            {
                // The transaction is begun inside the try block here, so a failure to begin it
                // also leads to a rollback attempt and a Failure report.
                ManagerConnection.BeginTransaction(_dbKey);
                List<ICommand> commands = new List<ICommand>();
                foreach (MBidKeyword keyword in keywords)
                {
                    SqlWhere where = new SqlWhere();
                    where.Connection = ConnectionSign.And;
                    where.ColumnName = ColumnName.EBidKeyword.KeywordID.ToString();
                    where.Search = SearchSign.Equal;
                    where.Value = keyword.KeywordID;

                    ICommand command = dBidKeyword.GetUpdateCommand(dBConnection, keyword, new List<SqlWhere> { where });
                    commands.Add(command);

                    // Writes the keyword's status and PC quality to the local row whose KeywordID
                    // matches.
                    BBidKeywordBase.Update(_dbKey, keyword, new List<SqlWhere> { where });
                    if (null != updateCallback)
                    {
                        result.Tag = keyword;
                        result.CurrentNumber++;
                        updateCallback(new MyAsyncResult(result));
                    }
                }
                ManagerConnection.CommitTransaction(_dbKey);
                result.State = MyAsyncCallbackModel.StateType.Succeed;
                // The final report always shows CurrentNumber equal to Totality.
                result.CurrentNumber = result.Totality;
                if (null != updateCallback)
                    updateCallback(new MyAsyncResult(result));
            }
            catch (Exception ex)
            {
                try
                {
                    // A failed rollback logs its own exception and is not rethrown.
                    ManagerConnection.RollBackTransaction(_dbKey);
                }
                catch (Exception ex2)
                {
                    BidSogouLog.Bll.Print.Error("回滚操作异常：", ex2);
                }
                result.State = MyAsyncCallbackModel.StateType.Failure;
                if (null != updateCallback)
                    updateCallback(new MyAsyncResult(result));
                BidSogouLog.Bll.Print.Error("事务提交失败：", ex);
            }
            #endregion


        }

        /// <summary>
        /// 本地线程分页线回调方法
        /// </summary>
        /// <param name="ar"></param>
        private void updateCallback(IAsyncResult ar)
        {
            // Bridges the update methods' per-row callbacks to the AsyncDownCallback event; inputs
            // that are not MyAsyncResult, or whose state is not UpdateAsyncCallbackEvnetResult,
            // are ignored.
            MyAsyncResult asyncResult = ar as MyAsyncResult;
            if (null != asyncResult)
            {
                UpdateAsyncCallbackEvnetResult result = asyncResult.AsyncState as UpdateAsyncCallbackEvnetResult;
                if (null != result)
                {
                    // Every report is raised with EnumState.Active, even the final Succeed and
                    // Failure ones, so the listener must read State from the result in Data to
                    // tell them apart.
                    OnAsyncDownCallback(null, EnumState.Active, result.type, result);

                }
            }
        }



        /// <summary>
        /// Must be subscribed before any download or update method runs, since raising it with no
        /// handler throws.
        /// </summary>
        public event AsyncDownCallbackMethod AsyncDownCallback;
        /// <summary>
        /// 触发回调事件
        /// </summary>
        /// <param name="resHeader"></param>
        /// <param name="state"></param>
        /// <param name="progressType"></param>
        private void OnAsyncDownCallback(MyResHeader resHeader, EnumState state ,EnumProgressType progressType)
        {
            // Raises the event with null as the data payload.
            OnAsyncDownCallback(resHeader, state, progressType, null);
        }
        private void OnAsyncDownCallback(MyResHeader resHeader, EnumState state, EnumProgressType progressType, object data)
        {
            // With no handler attached this throws. Many calls sit inside catch blocks or outside
            // any try, so the exception propagates out to the caller of the public method.
            if (null == AsyncDownCallback) throw new Exception("回调事件为null");
            AsyncDownEventArgs result = new AsyncDownEventArgs();
            result.ProgressType = progressType;
            result.State = state;
            // Data may be null, an empty string on some failures, a percentage string during the
            // batched download, or an UpdateAsyncCallbackEvnetResult from updateCallback.
            result.Data = data;
            // The handler runs synchronously on the calling thread, so a slow handler delays the
            // download and an exception it throws propagates back into this class's methods.
            AsyncDownCallback(resHeader, result);


        }


    }
}
