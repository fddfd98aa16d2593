// Stand-in for the 360 ad platform SDK client (Jwsem.qh360api): request header, result envelope and the region table.
using System;
using System.Collections.Generic;
using System.Linq;
using Jwsem.qh360api.InMemory;

namespace Jwsem.qh360api.Common
{
    /// <summary>
    /// Who calls: the account's user name and password, and the token a login handed out.
    /// </summary>
    public class APIAuthHeader
    {
        public long accountId { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string accessToken { get; set; }

        public APIAuthHeader()
        {
        }

        public APIAuthHeader(long accountId, string username, string password)
        {
            this.accountId = accountId;
            this.username = username;
            this.password = password;
        }
    }

    /// <summary>
    /// Outcome of a call; all success names are the same value.
    /// </summary>
    public enum ResultStatus
    {
        SUCCESS = 0,
        Success = SUCCESS,
        UEC_SUCCESS = SUCCESS,
        FAILURE = 1,
        Failure = FAILURE,
    }

    /// <summary>
    /// The response-status names of the older SDK version, as values of ResultStatus.
    /// </summary>
    public static class ResponseStatus
    {
        public const ResultStatus success = ResultStatus.SUCCESS;
        public const ResultStatus failure = ResultStatus.FAILURE;
    }

    /// <summary>
    /// Failure codes the platform answers with.
    /// </summary>
    public static class ErrorCodes
    {
        // The codes the program's callers test: 70002 user name and password do not match, 80102 sign in again.
        public const int WrongPassword = 70002;
        public const int UnknownUser = 70002;
        public const int TokenInvalid = 80102;
        public const int NotFound = 20001;
        public const int BadValue = 20002;
    }

    public class FailureItem
    {
        public int code { get; set; }
        public string message { get; set; }
        public long id { get; set; }

        /// <summary>The failure's description (callers read it under this name too).</summary>
        public string desc { get { return message; } set { message = value; } }
    }

    public class APIResultBase
    {
        public ResultStatus status { get; set; }
        public int resultCode { get; set; }
        /// <summary>
        /// API calls the account has left, as the platform tells with each answer.
        /// </summary>
        public long quotaRemain { get; set; }
        public List<FailureItem> failures { get; set; } = new List<FailureItem>();

        public void Fail(int code, string message, long id = 0)
        {
            status = ResultStatus.FAILURE;
            if (resultCode == 0) resultCode = code;
            failures.Add(new FailureItem { code = code, message = message, id = id });
        }
    }

    public class APIResult<T> : APIResultBase
    {
        public T body { get; set; }
    }

    public class MRegionCodeItem
    {
        public string areacode { get; set; }
        public string areaname { get; set; }
        /// <summary>
        /// Code of the region above ("1", the whole country, for a province).
        /// </summary>
        public string parentareacode { get; set; }
        /// <summary>
        /// "0" the whole country, "1" a province, "2" a city.
        /// </summary>
        public string arealevel { get; set; }

        public override string ToString()
        {
            return areaname;
        }
    }

    /// <summary>
    /// The platform's region table: the whole country (code 1), its provinces (GB/T 2260 codes)
    /// and whatever cities are added under them.
    /// </summary>
    public static class RegionBiddingManager
    {
        public static readonly MRegionCodeItem AllRegionItem = new MRegionCodeItem { areacode = "1", areaname = "全国", parentareacode = "-1", arealevel = "0" };

        private static readonly List<MRegionCodeItem> regions = new List<MRegionCodeItem>();

        static RegionBiddingManager()
        {
            regions.Add(AllRegionItem);
            string[] provinces =
            {
                "110000 北京", "120000 天津", "130000 河北", "140000 山西", "150000 内蒙古", "210000 辽宁", "220000 吉林",
                "230000 黑龙江", "310000 上海", "320000 江苏", "330000 浙江", "340000 安徽", "350000 福建", "360000 江西",
                "370000 山东", "410000 河南", "420000 湖北", "430000 湖南", "440000 广东", "450000 广西", "460000 海南",
                "500000 重庆", "510000 四川", "520000 贵州", "530000 云南", "540000 西藏", "610000 陕西", "620000 甘肃",
                "630000 青海", "640000 宁夏", "650000 新疆", "710000 台湾", "810000 香港", "820000 澳门"
            };
            foreach (string p in provinces)
            {
                string[] parts = p.Split(' ');
                regions.Add(new MRegionCodeItem { areacode = parts[0], areaname = parts[1], parentareacode = "1", arealevel = "1" });
            }
        }

        /// <summary>
        /// The whole country and the provinces, in table order.
        /// </summary>
        public static List<MRegionCodeItem> AllRegionList
        {
            get { lock (regions) return regions.Where(r => r.arealevel == "0" || r.arealevel == "1").ToList(); }
        }

        public static void AddRegion(MRegionCodeItem item)
        {
            lock (regions)
            {
                regions.RemoveAll(r => r.areacode == item.areacode);
                regions.Add(item);
            }
        }

        public static MRegionCodeItem GetRegionItemByCode(string code)
        {
            lock (regions) return regions.FirstOrDefault(r => r.areacode == code);
        }

        public static List<MRegionCodeItem> GetCityRegions(string provinceCode)
        {
            lock (regions) return regions.Where(r => r.arealevel == "2" && r.parentareacode == provinceCode).ToList();
        }

        public static string GetRegionText(int code)
        {
            MRegionCodeItem item = GetRegionItemByCode(code.ToString());
            return item == null ? code.ToString() : item.areaname;
        }

        public static string GetRegionText(long code)
        {
            return GetRegionText((int)code);
        }
    }

    /// <summary>
    /// Shared checks of the services: the header's token must belong to a known account.
    /// </summary>
    internal static class Auth
    {
        internal static PlatformAccount Check(APIAuthHeader header, APIResultBase result)
        {
            PlatformAccount account = header == null ? null : QH360Platform.Authenticate(header.accessToken);
            if (account == null) result.Fail(QH360Platform.ErrorTokenInvalid, "token invalid");
            else result.quotaRemain = account.Quota;
            return account;
        }
    }
}
