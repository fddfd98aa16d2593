using System.Text;
using Pro.ServicesAPI.ServicesDeploy;

namespace Pro.Services.Service
{
    /// <summary>
    /// Client of the maker's analytics service, which collects the daily totals of the user's
    /// accounts: it tells which days it still lacks for an account and takes the report of those
    /// days (JSON of Model.QH360ReportUploadData or the like).
    /// </summary>
    public class AnalyticsService
    {
        const string doamin = "http://apiservice.example/";
        const string controller_Analytics = "analytics/";

        /// <summary>
        /// The days the service lacks for a 360 account; the body is Model.ReportUploadDate.
        /// </summary>
        public ResponseData Get360ReportUpdateTime(long accountId)
        {
            return Post("qh360updatetime", new Model.ReqReportUpdateTime { AccountId = accountId });
        }

        /// <summary>
        /// The days the service lacks for a Shenma account; the body is Model.ReportUploadDate.
        /// </summary>
        public ResponseData GetShenmaReportUpdateTime(long accountId)
        {
            return Post("shenmaupdatetime", new Model.ReqReportUpdateTime { AccountId = accountId });
        }

        /// <summary>
        /// Hands over an account's daily report (JSON).
        /// </summary>
        public ResponseData Save360ReportData(string json)
        {
            return Post("savereport", json);
        }

        private ResponseData Post(string action, object data)
        {
            return ServiceRequest.HttpWebRequest(MyService.API.GetHeader(), RequestMethod.POST, doamin + controller_Analytics + action, data, 0, Encoding.UTF8, MyService.API.WebProxy);
        }
    }
}
