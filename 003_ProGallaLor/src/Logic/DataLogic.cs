/*
 * Drives the download and saving of account data and reports through a caller-supplied
 * BAccountReportBothDown, which performs the transfer and storage and publishes progress messages.
 * DownlLoadData downloads and then saves the account structure. DownloadReport chains per-type
 * report downloads in a fixed order and stops at the first failure. Each per-type method gets a
 * list of CreateReportType from a private builder, then downloads and saves each entry in turn,
 * announcing every success or failure through bothdown.OnProgressChanged with the device appended.
 * The class has no fields, so all progress and data live in the object passed in, and a false
 * result means a step failed and the steps after it were skipped.
 */
using Pro;
using Pro.API.Baidu.Model;
using Pro.GallaLor.Bll;
using Pro.GallaLor.DalModel.Baidu;
using static Pro.GallaLor.MyEnum.BaiduEnum;
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
namespace Pro.GallaLor.Logic
{
    /// <summary>
    /// 数据下载以及获取信息方法
    /// </summary>
    public class DataLogic
    {

        /// <summary>
        /// 账户信息下载以及计划元素下载
        /// </summary>
        /// <param name="bothdown"></param>
        /// <returns></returns>
        public bool DownlLoadData(BAccountReportBothDown bothdown)
        {
            #region 账户信息 以及 各个计划的信息

            // Saving runs only after a successful download. If the download fails, a progress
            // message goes out and false is returned with nothing saved.
            bool finish = bothdown.DownLoadData();//下载数据
            if (!finish)
            {         
              bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("账户数据下载失败"));
              return finish;
            }
            //保存账户信息，计划(推广组、关键词、创意)信息
            finish = bothdown.SaveData();
            if (!finish)
            {
              // The message distinguishes a save failure from the download failure above, since
              // both return the same false.
              bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("账户数据保存失败"));
              return finish;
            }
            #endregion
            // Reached only when both the download and the save returned true, so this always
            // returns true.
            return finish;
        }
        /// <summary>
        /// 获取账户信息
        /// </summary>
        /// <param name="bothdown"></param>
        /// <returns></returns>
        public MAccountInfo GetAccountInfo(BAccountReportBothDown bothdown)
        {
            // The null initial value is overwritten at once; the result is bothdown's value passed
            // through unchanged.
            MAccountInfo account = null;
            account = bothdown.GetMAccountInfo();
           return account;
        }
        /// <summary>
        /// 获取账户以及各个计划的数目
        /// </summary>
        /// <param name="bothdown"></param>
        /// <returns></returns>
        public MCount GetDataCounts(BAccountReportBothDown bothdown)
        {
            // Passes the call straight through, so any counts reflect whatever bothdown has
            // already downloaded or loaded.
            return bothdown.GetDataCount();
        }
        /// <summary>
        /// 获取账户的7天数据
        /// </summary>
        /// <param name="bothdown"></param>
        /// <returns></returns>
        public List<MAccountReport> GetAccountReportSevenDay(BAccountReportBothDown bothdown)
        {
            // The empty list is replaced on success, while a failed download returns null rather
            // than an empty list. Callers must therefore check for null separately from an empty
            // result.
            List<MAccountReport> accountList = new List<MAccountReport>();
            CreateReportType report = new CreateReportType();
            // This uses the same seven-day window as AccountLogic. For a call at 09:00, start is
            // seven days back at 09:00 and end is yesterday at 09:00, and only the all-device
            // account report is requested.
            report.start = DateTime.Now.AddDays(-(7));
            report.end = DateTime.Now.AddDays(-(1));
            report.device = Device.All;
            report.type = ReportItemType.Account;
            bool finish = bothdown.DownLoadReport(report);
            if (!finish)
            {
                return null;
            }
           // The report object that was just downloaded is passed again, so the rows fetched match
           // the download's type, device and range.
           accountList =  bothdown.GetAccountReportData(report);
           return accountList;
        }
        #region "下载报告"

        /// <summary>
        /// 下载指定时段的各类报告
        /// </summary>
        /// <returns></returns>
        public bool DownloadReport(BAccountReportBothDown bothdown, DateTime start, DateTime end)
        {
            // The initial true is overwritten by the first step. The order is account, plan,
            // group, keyword, idea, queryword, then region, and any false returns at once. For
            // example, if the keyword step fails, the idea, queryword and region reports are never
            // attempted.
            bool finish = true;
            #region 账户、计划、推广组，关键词，创意。搜索词，地域报告下载

            finish = DownloadAccountReport(bothdown, start, end);
            if (!finish) //如果账户信息下载失败，则整体下载失败
            {
                return finish;
            }

            finish = DownloadPlanReport(bothdown, start, end);
            if (!finish) //如果推广计划下载失败
            {
                return finish;
            }

            finish = DownloadGroupReport(bothdown, start, end);
            if (!finish) //如果推广组下载失败
            {
                return finish;
            }

            finish = DownloadKeywordReport(bothdown, start, end);
            if (!finish) //如果关键词下载失败
            {
                return finish;
            }

            finish = DownloadIdeaReport(bothdown, start, end);
            if (!finish) //如果创意下载失败
            {
                return finish;
            }

            finish = DownloadQuerywordReport(bothdown, start, end);
            if (!finish) //如果搜索词下载失败
            {
                return finish;
            }

            finish = DownloadRegionReport(bothdown, start, end);
            if (!finish) //如果地域下载失败
            {
                return finish;
            }

            #endregion
            // Reached only after all seven steps returned true.
            return finish;
        }

        /// <summary>
        /// 账户报告下载
        /// </summary>
        /// <returns></returns>
        public bool DownloadAccountReport(BAccountReportBothDown bothdown, DateTime start, DateTime end)
        {
            // finish would stay true only if the loop body never ran. Each builder adds at least
            // one entry, so the result is that of the last download or save attempted.
            bool finish = true;
            #region "account"
            // Account is the only report type built for three devices, processed in the order All,
            // PC, Mobile.
            List<CreateReportType> account_reportType = GetAccountReportType(start, end);
            foreach (var r in account_reportType)
            {
                // Download and save alternate per entry. A failure on the PC entry breaks out
                // before Mobile is tried, and the All entry already processed is not undone here.
                finish = bothdown.DownLoadReport(r);
                if (!finish)
                {
                    // r.device is appended to the message text so the progress output shows which
                    // device failed.
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("账户报告数据下载失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("账户报告数据下载成功" + r.device));
                // Saving uses the same report object as the download, so type, device and range
                // match.
                finish = bothdown.SaveReportData(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("账户报告数据保存失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("账户报告数据保存成功" + r.device));
            }
            #endregion
            return finish;
        }


        /// <summary>
        /// 计划报告下载
        /// </summary>
        /// <returns></returns>
        public bool DownloadPlanReport(BAccountReportBothDown bothdown, DateTime start, DateTime end)
        {
            bool finish = true;
            #region plan
            // The plan builder yields a single all-device entry, so the loop runs once and the
            // result is that entry's download or save outcome.
            List<CreateReportType> plane_reportType = GetPlanReportType(start, end);
            foreach (var r in plane_reportType)
            {
                // The plan report is requested only after the account report succeeded, because
                // DownloadReport returns before reaching this method otherwise.
                finish = bothdown.DownLoadReport(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("计划报告数据下载失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("计划报告数据下载成功" + r.device));
                finish = bothdown.SaveReportData(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("计划报告数据保存失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("计划报告数据保存成功" + r.device));
            }
            #endregion
            return finish;
        }
        /// <summary>
        /// 推广组报告下载
        /// </summary>
        /// <returns></returns>
        public bool DownloadGroupReport(BAccountReportBothDown bothdown, DateTime start, DateTime end)
        {
            bool finish = true;
            #region group
            // A single all-device Group entry, so one download and one save at most.
            List<CreateReportType> group_reportType = GetGroupReportType(start, end);
            foreach (var r in group_reportType)
            {
                // A download failure breaks before saving, so a failed group download never
                // triggers a save call.
                finish = bothdown.DownLoadReport(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("推广组报告数据下载失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("推广组报告数据下载成功" + r.device));
                finish = bothdown.SaveReportData(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("推广组报告数据保存失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("推广组报告数据保存成功" + r.device));
            }

            #endregion
            return finish;
        }

        /// <summary>
        /// 关键词报告下载
        /// </summary>
        /// <returns></returns>
        public bool DownloadKeywordReport(BAccountReportBothDown bothdown, DateTime start, DateTime end)
        {
            bool finish = true;
            #region keyword
            // A single all-device Keyword entry; the loop follows the same download, message,
            // save, message pattern as the other report types.
            List<CreateReportType> keyword_reportType = GetKeywordReportType(start, end);
            foreach (var r in keyword_reportType)
            {
                finish = bothdown.DownLoadReport(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("关键词报告数据下载失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("关键词报告数据下载成功" + r.device));
                finish = bothdown.SaveReportData(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("关键词报告数据保存失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("关键词报告数据保存成功" + r.device));
            }
            #endregion
            return finish;
        }

        /// <summary>
        /// 创意报告下载
        /// </summary>
        /// <returns></returns>
        public bool DownloadIdeaReport(BAccountReportBothDown bothdown, DateTime start, DateTime end)
        {
            bool finish = true;
            #region idea
            // A single all-device Idea entry; a false here stops DownloadReport before the
            // queryword and region steps.
            List<CreateReportType> idea_reportType = GetIdeaReportType(start, end);
            foreach (var r in idea_reportType)
            {
                finish = bothdown.DownLoadReport(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("创意报告数据下载失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("创意报告数据下载成功" + r.device));
                finish = bothdown.SaveReportData(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("创意报告数据保存失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("创意报告数据保存成功" + r.device));
            }
            #endregion
            return finish;
        }
        /// <summary>
        /// 蹊径子链报告下载
        /// </summary>
        /// <returns></returns>
        public bool DownloadSublinkReport(BAccountReportBothDown bothdown, DateTime start, DateTime end)
        {
            bool finish = true;
            #region Sublink
            // A single all-device Sublink entry, driven by the same download-then-save loop with
            // its own message prefix.
            List<CreateReportType> sublink_reportType = GetSublinkReportType(start, end);
            foreach (var r in sublink_reportType)
            {
                finish = bothdown.DownLoadReport(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("蹊径子链报告数据下载失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("蹊径子链报告数据下载成功" + r.device));
                finish = bothdown.SaveReportData(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("蹊径子链报告数据保存失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("蹊径子链报告数据保存成功" + r.device));
            }
            #endregion
            return finish;
        }
        /// <summary>
        /// 地域报告下载
        /// </summary>
        /// <returns></returns>
        public bool DownloadRegionReport(BAccountReportBothDown bothdown, DateTime start, DateTime end)
        {
            bool finish = true;
            #region Region
            // A single all-device Region entry; as the last step of DownloadReport, its result
            // becomes that method's result.
            List<CreateReportType> region_reportType = GetRegionReportType(start, end);
            foreach (var r in region_reportType)
            {
                finish = bothdown.DownLoadReport(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("地域报告数据下载失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("地域报告数据下载成功" + r.device));
                finish = bothdown.SaveReportData(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("地域报告数据保存失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("地域报告数据保存成功" + r.device));
            }
            #endregion
            return finish;
        }

        /// <summary>
        /// 搜索词下载
        /// </summary>
        /// <returns></returns>
        public bool DownloadQuerywordReport(BAccountReportBothDown bothdown, DateTime start, DateTime end)
        {
            bool finish = true;
            #region querywords
            // A single all-device Queryword entry, run after idea and before region in
            // DownloadReport.
            List<CreateReportType> query_reportType = GetQuerywordReportType(start, end);
            foreach (var r in query_reportType)
            {
                finish = bothdown.DownLoadReport(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("搜索词报告数据下载失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("搜索词报告数据下载成功" + r.device));
                finish = bothdown.SaveReportData(r);
                if (!finish)
                {
                    bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("搜索词报告数据保存失败" + r.device));
                    break;
                }
                bothdown.OnProgressChanged(new Common.ProgressDelegateEventArgs("搜索词报告数据保存成功" + r.device));
            }


            #endregion
            return finish;
        }
        #region 从时间段信息中得到报告中的所需信息（device）
        /// <summary>
        /// 账户报告的device类型获取
        /// </summary>
        private List<CreateReportType> GetAccountReportType(DateTime start, DateTime end)
        {
            // Each entry is a new object, so changing one later does not affect the others. start
            // and end are copied unchanged, with no check that start precedes end.
            List<CreateReportType> list = new List<CreateReportType>();
            CreateReportType account = new CreateReportType();
            account.start = start;
            account.end = end;
            account.device = Device.All;
            account.type = ReportItemType.Account;

            CreateReportType account_pc = new CreateReportType();
            account_pc.start = start;
            account_pc.end = end;
            account_pc.device = Device.PC;
            account_pc.type = ReportItemType.Account;

            CreateReportType account_mobile = new CreateReportType();
            account_mobile.start = start;
            account_mobile.end = end;
            account_mobile.device = Device.Mobile;
            account_mobile.type = ReportItemType.Account;

            // The insertion order sets the processing order in DownloadAccountReport: the
            // all-device report first, then PC, then Mobile.
            list.Add(account);
            list.Add(account_pc);
            list.Add(account_mobile);

            return list;
        }

        /// <summary>
        /// 计划报告的device类型获取
        /// </summary>
        private List<CreateReportType> GetPlanReportType(DateTime start, DateTime end)
        {
            // All single-entry builders below differ only in the ReportItemType they set; device
            // is always All.
            List<CreateReportType> list = new List<CreateReportType>();
            CreateReportType plan = new CreateReportType();
            plan.start = start;
            plan.end = end;
            plan.device = Device.All;
            plan.type = ReportItemType.Plan;

            list.Add(plan);

            return list;
        }


        /// <summary>
        /// 推广组报告的device类型获取
        /// </summary>
        private List<CreateReportType> GetGroupReportType(DateTime start, DateTime end)
        {
            List<CreateReportType> list = new List<CreateReportType>();
            // The Group type set below is the only thing that separates this entry from the plan
            // builder's.
            CreateReportType plan = new CreateReportType();
            plan.start = start;
            plan.end = end;
            plan.device = Device.All;
            plan.type = ReportItemType.Group;

            list.Add(plan);

            return list;
        }

        /// <summary>
        /// 关键词报告的device类型获取
        /// </summary>
        private List<CreateReportType> GetKeywordReportType(DateTime start, DateTime end)
        {
            List<CreateReportType> list = new List<CreateReportType>();
            CreateReportType keyword = new CreateReportType();
            keyword.start = start;
            keyword.end   = end;
            keyword.device= Device.All;
            keyword.type  = ReportItemType.Keyword;

            list.Add(keyword);

            return list;
        }

        /// <summary>
        /// 创意报告的device类型获取
        /// </summary>
        private List<CreateReportType> GetIdeaReportType(DateTime start, DateTime end)
        {
            List<CreateReportType> list = new List<CreateReportType>();
            CreateReportType idea = new CreateReportType();
            idea.start = start;
            idea.end = end;
            idea.device = Device.All;
            idea.type = ReportItemType.Idea;

            list.Add(idea);

            return list;
        }

        /// <summary>
        /// 蹊径子链报告的device类型获取
        /// </summary>
        private List<CreateReportType> GetSublinkReportType(DateTime start, DateTime end)
        {
            List<CreateReportType> list = new List<CreateReportType>();
            // The Sublink type is the only value that differs from the other single-entry
            // builders.
            CreateReportType idea = new CreateReportType();
            idea.start = start;
            idea.end = end;
            idea.device = Device.All;
            idea.type = ReportItemType.Sublink;

            list.Add(idea);

            return list;
        }
        /// <summary>
        /// 搜索词报告的device类型获取
        /// </summary>
        private List<CreateReportType> GetQuerywordReportType(DateTime start, DateTime end)
        {
            List<CreateReportType> list = new List<CreateReportType>();
            // The Queryword type selects the search-term report; the dates and device match the
            // other builders.
            CreateReportType idea = new CreateReportType();
            idea.start = start;
            idea.end = end;
            idea.device = Device.All;
            idea.type = ReportItemType.Queryword;

            list.Add(idea);

            return list;
        }
        /// <summary>
        /// 地域报告的device类型获取
        /// </summary>
        private List<CreateReportType> GetRegionReportType(DateTime start, DateTime end)
        {
            List<CreateReportType> list = new List<CreateReportType>();
            // The Region type selects the regional report; the dates and device match the other
            // builders.
            CreateReportType idea = new CreateReportType();
            idea.start = start;
            idea.end = end;
            idea.device = Device.All;
            idea.type = ReportItemType.Region;

            list.Add(idea);

            return list;
        }
        #endregion
        #endregion
    }
}
