// Stand-in for the maker's conversion-tracking report service client (Jwsem.TrackingReportSDK): conversion tracking is a
// paid service of the maker, so every account answers "no permission" and no report is built.
namespace Jwsem.TrackingReportSDK.Model
{
    public static class StatusCode
    {
        public const int OK = 200;
        public const int Forbidden = 403;
    }

    public class ApiResult<T>
    {
        public int status { get; set; }
        public string message { get; set; }
        public T body { get; set; }
    }
}

namespace Jwsem.TrackingReportSDK.Model.Enum
{
    public static class EStatus
    {
        public const int ok = Jwsem.TrackingReportSDK.Model.StatusCode.OK;
    }
}

namespace Jwsem.TrackingReportSDK.Model.Request
{
    public class Req_BuildReport
    {
        public long accountId { get; set; }
        public int plat { get; set; }
        public int dtype { get; set; }
        public int rtype { get; set; }
        public int ltype { get; set; }
        public string bdate { get; set; }
        public string edate { get; set; }
    }

    public class Req_GenerateReport
    {
        public string reportId { get; set; }
    }

    public class Req_Permission
    {
        public long accountId { get; set; }
        public int plat { get; set; }
    }
}

namespace Jwsem.TrackingReportSDK.Model.Response
{
    public class Res_BuildReport
    {
        public string reportId { get; set; }
    }

    public class Res_GenerateReport
    {
        /// <summary>0 when the report file is ready.</summary>
        public int status { get; set; }
        public string reportFilePath { get; set; }
    }
}

namespace Jwsem.TrackingReportSDK.Service
{
    using Jwsem.TrackingReportSDK.Model;
    using Jwsem.TrackingReportSDK.Model.Request;
    using Jwsem.TrackingReportSDK.Model.Response;

    internal static class Refusal
    {
        public static ApiResult<T> Of<T>() => new ApiResult<T> { status = StatusCode.Forbidden, message = "conversion tracking is not licensed" };
    }

    public class ReportService
    {
        public ApiResult<Res_BuildReport> BuildReport(Req_BuildReport req) => Refusal.Of<Res_BuildReport>();

        public ApiResult<Res_GenerateReport> GenerateReport(Req_GenerateReport req) => Refusal.Of<Res_GenerateReport>();
    }

    public class AccountService
    {
        /// <summary>Whether conversion tracking is on for the account: never, here.</summary>
        public ApiResult<string> Permission(Req_Permission req) => Refusal.Of<string>();
    }
}
