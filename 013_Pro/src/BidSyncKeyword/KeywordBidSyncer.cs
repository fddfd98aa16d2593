/*
 * Refreshes per-keyword report figures (cost, clicks, impressions, CPC, CTR) for one account and
 * date range, then pushes them to the UI. StartSync creates a progress-reporting task command,
 * stores it in a static field and runs TaskSearchWord, which calls ExcuteTaskSearchWord. That
 * method takes report rows from the 360 report API (page count first, then each page) or from the
 * local database. It zeroes every keyword's stored figures, writes the new ones, and saves the
 * rows and a report header only for API data. Finally it rereads the keywords and sends one UI
 * update event per keyword.
 */
using Jwsem.MainSDK.V2;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Bll.BidData;
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.QH360API.Model.Request.ReportRequest;
using Pro.BidQH360.Common;
using Pro.Common;
using Pro.QH360API.Common;
using Pro.QH360API.Services;
using System.Windows;
using Pro.BidSqlite;
using Pro.QH360API.Model.Response.ReportResponse;
using Pro.BidQH360.Client.ExControls.Windows;

namespace BidSyncKeyword
{
    class KeywordBidSyncer
    {
        /// <summary>
        /// Per-instance lookup from keyword ID (as a string) to that keyword's aggregated row;
        /// GetSearchWordFromHttp clears it, and UpdateReportData uses it so a keyword seen on
        /// several pages stays one row.
        /// </summary>
        Dictionary<string,MReportDay> _MReportDayDic;
        /// <summary>
        /// Static, so UpdateBidKeywordUINotify can report progress on the command StartSync
        /// created; it is null until StartSync has run.
        /// </summary>
        static TaskCommand bidCmdSearchWord=null;
        public KeywordBidSyncer()
        { 
            _MReportDayDic=new Dictionary<string,MReportDay>();
        
        }

       /// <summary>
       /// 从本地获取数据
       /// </summary>
       /// <param name="key"></param>
       /// <param name="startDate"></param>
       /// <param name="endDate"></param>
       /// <returns></returns>
        List<MReportDay> GetSearchWord(DBKey key, DateTime startDate,DateTime endDate)
        {

            // Prefix match on the row key: UpdateReportData builds keys as start yyyyMMdd + end
            // yyyyMMdd + keyword ID, so the 16-character date pair followed by "%" selects every
            // keyword row saved for exactly this range.
            SqlWhere where = new SqlWhere();
            where.Connection = ConnectionSign.NULL;
            where.Search = SearchSign.Like;
            where.ColumnName = EReportDay.ReportDayuuid.ToString();
            where.Value = startDate.ToString("yyyyMMdd") + endDate.ToString("yyyyMMdd") + "%";
            return BReportDayBase.GetList(key, new List<SqlWhere>() { where}, null, null, null);
        
        }


       /// <summary>
       /// Filters only on the account column, comparing it with key.Key converted to long; all
       /// keywords of the account are returned.
       /// </summary>
       List<MBidKeyword> GetBidKeywordByAccountID(DBKey key, DateTime startDate, DateTime endDate)
       {
           SqlWhere where = new SqlWhere();
           where.Connection = ConnectionSign.NULL;
           where.Search = SearchSign.EqualTo;
           where.ColumnName = EBidKeyword.AccontID.ToString();
           where.Value = key.Key.ToLong();
           return BBidKeyword.GetList(key, new List<SqlWhere>() { where }, null, null, null);
       }

        //初始化现状
       void UpdateBidKeywordNow(DBKey key, List<MBidKeyword> bidKeyList)
        {
            // Builds a model per keyword carrying only its ID, zeroed figures and the current
            // time; ExcuteTaskSearchWord runs this before UpdateBidKeyword, so keywords missing
            // from the new report end at zero instead of keeping old figures.
            List<MBidKeyword> insertList = new List<MBidKeyword>();
            foreach (var Bid in bidKeyList)
            {
                MBidKeyword model = new MBidKeyword();
                model.SetKeywordID(Bid.KeywordID );
                model.SetRCost(0);
                model.SetRClick(0);
                model.SetRImpression(0);
                model.SetRCpc(0);
                model.SetRCtr(0);
                model.SetUpdateTime(DateTime.Now);
                model.IsRCost = model.IsRClick = model.IsRImpression =
                model.IsRCpc = model.IsRCtr = model.IsUpdateTime = true;
                insertList.Add(model);
            }
              
                  BBidKeyword.Update(key,insertList);

          
        }
     
        /// <summary>
        /// Copies each report row's figures onto its keyword by ID; isUpdateReport is the caller's
        /// isHttp, so rows read from the local database are not inserted a second time.
        /// </summary>
        void UpdateBidKeyword(DBKey key, DateTime startDate, DateTime endDate, List<MReportDay> MReportDayList, bool isUpdateReport)
        { 
             var bidKeyToList = MReportDayList;
             List<MBidKeyword> dataList = new List<MBidKeyword>();
             foreach (var search in bidKeyToList)
             {
                 MBidKeyword model = new MBidKeyword();
                 model.SetKeywordID(search.KeywordID);//关键词ID
                 model.SetRCost(search.RCost);
                 model.SetRClick(search.RClick);
                 model.SetRImpression(search.RImpression);
                 model.SetRCpc(search.RCpc);
                 model.SetRCtr(search.RCtr);
                 model.SetUpdateTime(DateTime.Now);
                 model.IsRCost = model.IsRClick = model.IsRImpression =
                 model.IsRCpc = model.IsRCtr = model.IsUpdateTime = true;
                 dataList.Add(model);
             }
             BBidKeyword.Update(key, dataList);

             // The report header key is the same 16-character date pair used as the prefix of the
             // row keys, so GetSearchWord can later find these rows by that range.
             if (isUpdateReport == true)
             {
                 BReportDay.Insert(key, MReportDayList);

                 var model = new MReport();
                 model.SetReportuuid(startDate.ToString("yyyyMMdd") + endDate.ToString("yyyyMMdd"));
                 model.SetAccountID(key.Key.ToLong());
                 model.SetStartDate(startDate);
                 model.SetEndData(endDate);
                 model.SetCreateTime(DateTime.Now);
                 model.SetUpdateTime(DateTime.Now);
                 model.SetReportType(14L);

                 BReport.Insert(key, model);
             }
        }
       //t通知更新关键词METADATA
        void UpdateBidKeywordUINotify(DBKey key, DateTime startDate, DateTime endDate)
        {
            // Progress counter starting at 1, so the last keyword reports Count of Count.
            int num = 1;
            //更新到指标列
            var beforeList = GetBidKeywordByAccountID(key, startDate, endDate);
            foreach (var model in beforeList)
            {
                var updateEvent = new Pro.Bidding.BidHandler.BidUpdateUIEvent(Pro.Bidding.BidHandler.EBidUpdateUIType.INIT);
                updateEvent.KeywordId = model.KeywordID;
                updateEvent.RClick = model.RClick;
                updateEvent.RCost = model.RCost;
                updateEvent.RCpc = model.RCpc;
                updateEvent.RCtr=model.RCtr;
                updateEvent.RImpression = model.RImpression;
                updateEvent.IsShowReport = true;
                OperatorUI.UpdateUI(model, updateEvent);
                bidCmdSearchWord.Report(num++, beforeList.Count, "完成关键词数据刷新", null);
            }
            // Pauses one second before the task returns and completes the command.
            System.Threading.Thread.Sleep(1000);
        }
        

        
        /// <summary>
        /// Merges one API page into MReportDayList; the caller clears the dictionary first, so
        /// totals cover only the current fetch.
        /// </summary>
        void UpdateReportData(DBKey key, DateTime startDate, DateTime endDate, List<Pro.QH360API.Model.Response.ReportResponse.KeywordItem> lList, ref List<MReportDay> MReportDayList)
        {
            foreach (var keyword in lList)
            {
                if (_MReportDayDic != null && _MReportDayDic.Count > 0)
                {
                    // A keyword already seen: its row is removed, its totals are increased, and it
                    // is added again, so the list keeps one entry per keyword.
                    if (_MReportDayDic.ContainsKey(keyword.keywordId.ToString()) == true)
                    {
                        MReportDayList.Remove(_MReportDayDic[keyword.keywordId.ToString()]);
                        _MReportDayDic[keyword.keywordId.ToString()].RImpression += keyword.views;
                        _MReportDayDic[keyword.keywordId.ToString()].RClick += keyword.clicks;
                        _MReportDayDic[keyword.keywordId.ToString()].RCost += keyword.totalCost;

                        // Rates are recomputed from the running totals. Example: 200 views and 3
                        // clicks plus a page with 100 views and 1 click gives 300 and 4, so CTR =
                        // 4/300*100 rounded to 1.33.
                        if (keyword.views != 0)
                            _MReportDayDic[keyword.keywordId.ToString()].RCtr = Math.Round(_MReportDayDic[keyword.keywordId.ToString()].RClick.ToDouble() / _MReportDayDic[keyword.keywordId.ToString()].RImpression * 100, 2);
                        if (keyword.clicks != 0)
                            _MReportDayDic[keyword.keywordId.ToString()].RCpc = Math.Round(_MReportDayDic[keyword.keywordId.ToString()].RCost / _MReportDayDic[keyword.keywordId.ToString()].RClick, 2);
                        MReportDayList.Add(_MReportDayDic[keyword.keywordId.ToString()]);
                        continue;
                    }
                }
                //报表数据构造
                var reportDay = new MReportDay();
                reportDay.AccountID = key.Key.ToLong();
                reportDay.PlanID = keyword.campaignId;
                reportDay.PlanName = keyword.campaignName;
                reportDay.GroupID = keyword.groupId;
                reportDay.GroupName = keyword.groupName;
                reportDay.KeywordID = keyword.keywordId;
                reportDay.KeywordName = keyword.keyword;
                reportDay.RImpression = keyword.views;
                reportDay.RCost = keyword.totalCost;
                reportDay.RClick = keyword.clicks;
                // CTR in percent to two places, e.g. 3 clicks over 200 views gives 1.5; the guard
                // prevents division by zero views.
                if (keyword.views != 0)
                    reportDay.RCtr = Math.Round(reportDay.RClick.ToDouble() / reportDay.RImpression * 100,2);//点击率
                // Average cost per click, e.g. cost 7.5 over 3 clicks gives 2.5; skipped when
                // clicks are zero, leaving the default value.
                if (keyword.clicks != 0)
                    reportDay.RCpc = Math.Round(reportDay.RCost / reportDay.RClick,2);//平均点击价格

                // Key = start yyyyMMdd + end yyyyMMdd + keyword ID, the format GetSearchWord
                // matches by its 16-character prefix.
                reportDay.SetReportDayuuid(startDate.ToString("yyyyMMdd") + endDate.ToString("yyyyMMdd") + keyword.keywordId);
                reportDay.RDateTime = DateTime.Now;

                //数据加载

                MReportDayList.Add(reportDay);


                // Indexing by key rather than calling Add registers the row for later pages
                // without throwing on an existing key.
                _MReportDayDic[reportDay.KeywordID.ToString()] = reportDay;
            }

        }
        bool GetSearchWordFromHttp(DBKey key, DateTime startDate, DateTime endDate, int totalPage, ref List<MReportDay> MReportDayList)
        {
            try
            {
                // Cleared so totals from an earlier sync on this instance are not merged into this
                // one.
                _MReportDayDic.Clear();
                // Pages are numbered from 1 through totalPage inclusive, using the count
                // GetSearchWordPage returned; each page gets a new service with a fresh auth
                // header.
                for (int page = 1; page <= totalPage; page++)
                {
                    var authHeader = AppGlobal.GetAuthHeader(key.Key.ToLong());
                    ReportService server = new ReportService(authHeader);
                    var request = new Pro.QH360API.Model.Request.ReportRequest.KeywordType();
                    request.startDate = startDate.ToString("yyyy-MM-dd");
                    request.endDate = endDate.ToString("yyyy-MM-dd");
                    request.level = ReportLevel.KEYWORD.ToString();
                    request.page = page;

                    Pro.QH360API.Model.Response.ReportResponse.KeywordType response = null;
                    var result = server.keyword(request, out response);

                    if (result.Status == ResultStatus.SUCCESS)
                    {
                        // A successful page with no keywords is skipped and the loop continues.
                        if (response != null && response.keywordList != null && response.keywordList.Count > 0)
                            UpdateReportData(key, startDate, endDate, response.keywordList, ref   MReportDayList);
                    }
                    else
                    {
                        BidQH360ClientLog.BidKeyword.Print.Error("获取搜索词数据出错：");
                        if (result.Failures != null && result.Failures.Count > 0)
                        {
                            BidQH360ClientLog.BidKeyword.Print.Error("错误消息:(" + result.Failures[0].code + "):" + result.Failures[0].message + "");
                        }
                        // One failed page ends the whole fetch with false; rows from earlier pages
                        // stay in the list, but the caller stops on false.
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("获取搜索词相关数据出错：", ex);
                return false;
            }
        }

        /// <summary>
        /// Sets totalPage only on success; a count of zero is treated as a failure, so a range with
        /// no report stops the sync.
        /// </summary>
        bool GetSearchWordPage(DBKey key, DateTime startDate, DateTime endDate, ref int totalPage)
        {
            try
            {
                var authHeader = AppGlobal.GetAuthHeader(key.Key.ToLong());
                ReportService server = new ReportService(authHeader);
                var request = new KeywordCountType();
                request.startDate = startDate.ToString("yyyy-MM-dd");
                request.endDate = endDate.ToString("yyyy-MM-dd");
                request.level = ReportLevel.KEYWORD.ToString();


                ReportCountType response = null;

                var result = server.keywordCount(request, out response);

                if (result.Status == ResultStatus.SUCCESS && response.totalPage > 0)
                {
                    totalPage = response.totalPage;
                }
                else
                {
                    BidQH360ClientLog.BidKeyword.Print.Error("获取搜索词页数出错：");
                    if (response.totalPage <= 0)
                        BidQH360ClientLog.BidKeyword.Print.Error("获取页数错误：response.totalPage=0");
                    else if (result.Failures != null && result.Failures.Count > 0)
                    {
                        BidQH360ClientLog.BidKeyword.Print.Error("错误消息:(" + result.Failures[0].code + "):" + result.Failures[0].message + "");
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("获取搜索词相关数据出错：", ex);
                return false;
            }
        
        }

        /// <summary>
        /// Returns false when no command could be created or an exception occurs; otherwise returns
        /// after the progress dialog closes.
        /// </summary>
        internal bool StartSync(DBKey key, DateTime startDate, DateTime endDate, bool isHttp)
        {
            try
            {
                
                bidCmdSearchWord = CmdManager.CreateTaskCommand(key, "完成关键词数据刷新", TaskSearchWord);
                if (bidCmdSearchWord == null)
                {
                    MessageDialog.Show("完成关键词数据刷新\r\n请稍候.", "操作提示");
                    return false;
                }
                // The dialog is built on the command before Excute so it is bound to the command
                // before work starts; the initial Report(0, 1) gives it a starting value.
                EditorProgressBar progress = new EditorProgressBar(bidCmdSearchWord, 500, false);
                bidCmdSearchWord.Report(0, 1, "完成关键词数据刷新", null);

                // The array order (key, start, end, isHttp) must match how TaskSearchWord unpacks
                // Params.
                bidCmdSearchWord.Excute(new object[] { key, startDate, endDate, isHttp });

                // ShowDialog blocks here until the progress dialog is closed.
                progress.ShowDialog();

                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("完成关键词数据刷新", "操作提示", System.Windows.MessageBoxButton.OK);

                }), null);
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;

            }
        }
        void TaskSearchWord(TaskCommand cmd, params object[] Params)
        {
            bool result = false;
            try
            {
                #region  涉及指标
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null, "取消搜索词数据查询！");
                    return;
                }
                // Unpacks the arguments by position in the order StartSync passed them.
                var key = Params[0] as DBKey;
                var startDate = (DateTime)Params[1];
                var endDate = (DateTime)Params[2];
                bool isHttp = (bool)Params[3];


                result = ExcuteTaskSearchWord(key, startDate, endDate, isHttp);

                // The tracking call runs after the sync whatever its result.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.A0103_关键词列表, 6002000L, "成功查询指标数据", "");

                #endregion
            }
            catch (Exception ex)
            {

                BidQH360ClientLog.BidKeyword.Print.Error("搜索词任务操作错误", ex);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("数据刷新直接关键词初始化失败", "操作提示", System.Windows.MessageBoxButton.OK);

                }), null);
                return;
            }
            finally
            {
                // The finally block completes the command with success or failure based on result,
                // including after the catch has shown its message.
                if (result == true)
                    cmd.Complate(true, null, "搜索词执行完成");
                else
                    cmd.Complate(false, null, "搜索词数据查询失败！");
            }
        }

        /// <summary>
        /// Pipeline: fetch rows, read the account's keywords, zero their figures, apply new figures
        /// when there are any, then refresh the UI. Any exception is logged and yields false.
        /// </summary>
        private bool ExcuteTaskSearchWord(DBKey key, DateTime startDate, DateTime endDate, bool isHttp)
        {
            try
            {
                List<MReportDay> list = new List<MReportDay>();//搜索词列表的实例
                List<MBidKeyword> bidKeyList = new List<MBidKeyword>();
                int totalPageNum = 0;
                // The API path needs the page count before it can fetch pages; the local path
                // reads rows saved by an earlier API sync for the same range.
                if (isHttp)
                {
                    if (GetSearchWordPage(key, startDate, endDate, ref totalPageNum) == false)//第一步 获取到搜索词级别总页数
                        return false;
                    if (GetSearchWordFromHttp(key, startDate, endDate, totalPageNum, ref list) == false)//第二步 通过API请求获得搜索结果集
                        return false;
                }
                else
                    list = GetSearchWord(key, startDate, endDate);//通过本地数据库读取报表数据

                bidKeyList = GetBidKeywordByAccountID(key, startDate, endDate);

                UpdateBidKeywordNow(key, bidKeyList);//重置关键词统计信息



                // The local read may return null or an empty list; either way the keywords keep
                // the zeros set above and the UI still refreshes.
                if (list != null && list.Count > 0)
                {
                    UpdateBidKeyword(key, startDate, endDate, list, isHttp);

                }
                UpdateBidKeywordUINotify(key, startDate, endDate);//关键字表更新数据并通知UI更新指标
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("搜索词执行错误", ex);
                return false;
            }
        }
     }
}
