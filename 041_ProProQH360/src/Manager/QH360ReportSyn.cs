/*
 * Pulls daily account-level report figures from the QH360 report API for the configured account
 * and date range, and turns them into an MRptSyn of per-day cost, clicks and impressions. The flow
 * runs in order: get an auth header, request the daily report for all devices combined, stop on
 * any reported failure, then copy each returned row. Every failure path ends in null.
 */
using Pro.Log;
using Pro.API;
using Pro.API.QH360;
using Pro.API.QH360.Model;
using Pro.PromotePlatformQH360;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pro.ProQH360.Manager
{
    public class QH360ReportSyn : AReportSyn
    {
        private string _accountID;
        private List<Pro.API.Baidu.Model.RealTimeResultType> realTimeRequestTypes;
        public QH360ReportSyn(ISettingItem item, DateTime start, DateTime end)
            : base(item, start, end)
        { }
        string csvFilePath = "";
        /// <summary>
        /// Callers must treat null as "no report": it comes from a missing auth header, API
        /// failures or any exception.
        /// </summary>
        public override MRptSyn ReportSyn()
        {
            try
            {
                MRptSyn mRsp = null;

                IAuthHeader pAuthHead = QH360Logon.GetAuthHeaderByUserID(this.Setting.AccountID);
                if (pAuthHead == null) return null;

                var reportAPI = new APIReport(pAuthHead);

                List<Pro.API.QH360.Model.MReportApiAccount> rAccount = new List<Pro.API.QH360.Model.MReportApiAccount>();
                var result = reportAPI.accountDaily(StartDate, EndDate, Pro.API.QH360.MyEnum.ReportDeviceType.TOTAL, ref rAccount);
                // Failures is null-checked first; only the first failure's message is logged.
                if (result.Failures != null && result.Failures.Count() > 0)
                {
                    MyLog.QH360.Print.Error("QH360报告获取失败" + StartDate + "---" + EndDate + "错误代码：" + result.ResultCode + " 错误信息" + result.Failures[0].message);
                    return null;
                }

                mRsp = new MRptSyn();
                mRsp.SDT = StartDate;
                mRsp.EDT = EndDate;
                mRsp.UID = base.Setting.AccountUuid;
                mRsp.ID = base.Setting.AccountID;
                mRsp.T = 3;
                mRsp.List = new List<MRptData>();
                // An empty rAccount still yields an MRptSyn, with an empty List, not null.
                foreach (Pro.API.QH360.Model.MReportApiAccount data in rAccount)
                {
                    MRptData mRepData = new MRptData();
                    mRepData.Cost = data.totalCost;
                    mRepData.Click = (int)data.clicks;
                    mRepData.IMP = (int)data.views;
                    mRepData.Date = data.date;
                    mRsp.List.Add(mRepData);
                }

                return mRsp;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, matching the other null returns.
                MyLog.QH360.Print.Error("QH360报告获取失败",ex);
                return null;
            }
        }
    }
}
