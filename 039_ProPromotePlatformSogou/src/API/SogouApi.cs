using System.Collections.Generic;
using System.Linq;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Common;

// The program's own Sogou API client layer (Pro.API.Sogou): the desktop account manager and the
// desktop Sogou parts call it; each call hands on to the Sogou SDK client (Jwsem.sogouapi).

namespace Pro.API.Sogou
{
    /// <summary>
    /// Credentials of one Sogou ad account, sent with every call.
    /// </summary>
    public class SogouAuthHeader
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }

        internal ApiHeader ToApiHeader()
        {
            return new ApiHeader { UserName = Username, Password = Password, Token = Token };
        }
    }
}

namespace Pro.API.Sogou.Common
{
    /// <summary>
    /// Makes the password a call is sent with.
    /// </summary>
    public class ApiGetPassword
    {
        /// <summary>
        /// The Sogou API takes the account's own password (the calls go over HTTPS); the name and
        /// the flag (the password is already in its sent form) do not change it.
        /// </summary>
        public string GeneratePwd(string userName, string password, bool isEncrypted)
        {
            return password ?? string.Empty;
        }
    }

    /// <summary>
    /// One failure of a call: its code and text.
    /// </summary>
    public class MyFailure
    {
        public int code { get; set; }
        public string message { get; set; }
        public string position { get; set; }

        public override string ToString()
        {
            return code + ":" + message;
        }
    }

    /// <summary>
    /// Answer header of a call: failures is null when the call went through.
    /// </summary>
    public class MyResHeader
    {
        public string desc { get; set; }
        public int status { get; set; }
        public List<MyFailure> failures { get; set; }

        /// <summary>
        /// The call did not go through.
        /// </summary>
        public bool IsFail
        {
            get { return failures != null; }
        }

        internal static MyResHeader From(ApiResult result)
        {
            MyResHeader header = new MyResHeader { desc = result.desc, status = (int)result.status };
            if (result.status != Jwsem.sogouapi.MyEnum.ResultStatus.Success)
            {
                List<ApiFailure> failures = result.failures ?? new List<ApiFailure>();
                header.failures = failures.Count == 0
                    ? new List<MyFailure> { new MyFailure { code = 0, message = result.desc } }
                    : failures.Select(f => new MyFailure { code = f.code, message = f.message, position = f.position }).ToList();
            }
            return header;
        }
    }
}

namespace Pro.API.Sogou.AccountService
{
    /// <summary>
    /// The account's information as the platform keeps it.
    /// </summary>
    public partial class AccountInfoType
    {
        public long accountid { get; set; }
        public double balance { get; set; }
        public double totalCost { get; set; }
        public double totalPay { get; set; }
        public double budget { get; set; }
        public int[] regions { get; set; }
        public string[] domains { get; set; }
    }
}

namespace Pro.API.Sogou.Services
{
    using Pro.API.Sogou.AccountService;
    using Pro.API.Sogou.Common;

    /// <summary>
    /// The search-result page a keyword gets in a region (the platform's page preview).
    /// </summary>
    public partial class ServicePagePreview
    {
        private readonly SogouAuthHeader header;

        public ServicePagePreview(SogouAuthHeader header)
        {
            this.header = header;
        }

        /// <summary>
        /// The desktop page into html (left as it is when the call fails).
        /// </summary>
        public MyResHeader GetPCPagePreview(string keyword, string province, string city, ref string html)
        {
            var result = new Jwsem.sogouapi.Api.PagePreviewService(header == null ? null : header.ToApiHeader())
                .getPagePreview(new Jwsem.sogouapi.Model.pagePreviewGetPagePreviewReq { adQueryRequestDto = new Jwsem.sogouapi.Model.AdQueryRequestDto { adKey = keyword, province = province, city = city } });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null) html = Encoded(result.body.pagePreviewContent);
            return answer;
        }

        /// <summary>
        /// The mobile page into html (left as it is when the call fails).
        /// </summary>
        public MyResHeader GetMobilePagePreview(string keyword, string province, string city, ref string html)
        {
            var result = new Jwsem.sogouapi.Api.PagePreviewService(header == null ? null : header.ToApiHeader())
                .getMobilePagePreview(new Jwsem.sogouapi.Model.pagePreviewGetMobilePagePreviewReq { adQueryRequestDto = new Jwsem.sogouapi.Model.AdQueryRequestDto { adKey = keyword, province = province, city = city } });
            MyResHeader answer = MyResHeader.From(result);
            if (!answer.IsFail && result.body != null) html = Encoded(result.body.pagePreviewContent);
            return answer;
        }
    }

    /// <summary>
    /// The account calls.
    /// </summary>
    public partial class ServiceAccount
    {
        private readonly SogouAuthHeader header;

        public ServiceAccount(SogouAuthHeader header)
        {
            this.header = header;
        }

        /// <summary>
        /// Reads the account's information into info (left as it is when the call fails).
        /// </summary>
        public MyResHeader GetAccountInfo(ref AccountInfoType info)
        {
            ApiResult<Jwsem.sogouapi.Model.AccountInfoType> result =
                new Jwsem.sogouapi.Api.AccountService(header == null ? null : header.ToApiHeader()).getAccountInfo(true);
            MyResHeader answer = MyResHeader.From(result);
            if (answer.failures == null && result.body != null)
            {
                if (info == null) info = new AccountInfoType();
                info.accountid = result.body.accountid ?? 0;
                info.balance = result.body.balance ?? 0;
                info.totalCost = result.body.totalCost ?? 0;
                info.totalPay = result.body.totalPay ?? 0;
                info.budget = result.body.budget ?? 0;
                info.regions = result.body.regions == null ? null : result.body.regions.ToArray();
                info.domains = result.body.domains == null ? null : result.body.domains.ToArray();
                info.excludeIps = result.body.excludeIp == null ? null : result.body.excludeIp.ToArray();
            }
            return answer;
        }
    }
}
