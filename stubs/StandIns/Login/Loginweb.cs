// Stand-in for the maker's search-result preview service (Jwsem.Loginweb): it fetches the search engine's result page for a
// keyword with the account's sign-in; the search engines are not reachable here, so every preview answers with a request error.
using Pro.Common.HttpRequest;

namespace Jwsem.Loginweb.LoginQH360.QH360Services.Model
{
    public class PreviewServiceReq
    {
        public string RegionIP { get; set; }
        public int Device { get; set; }
        public bool IsKeepAliveValid { get; set; }
        public string Keyword { get; set; }
    }
}

namespace Jwsem.Loginweb.LoginQH360.QH360Services.SDK
{
    using Jwsem.Loginweb.LoginQH360.QH360Services.Model;

    public static class PreviewServices
    {
        public static RequestResult GetPreview(PreviewServiceReq req) =>
            new RequestResult { State = EWebStatus.EWebResError, ErrorMessage = "the search engine is not reachable here" };
    }
}

namespace Jwsem.Loginweb.LoginQH360.QH360Services
{
    public static class LogonRegex
    {
        /// <summary>Whether the page is the search engine's "too many requests" page; no page is ever fetched here.</summary>
        public static bool RequestFrequently(string html) => false;
    }
}

namespace Jwsem.Loginweb.LoginShenma.ShenmaServices.Model
{
    public class PreviewServiceReq
    {
        public string RegionWebCode { get; set; }
        public int Platform { get; set; }
        public bool IsKeepAliveValid { get; set; }
        public string Keyword { get; set; }
    }
}

namespace Jwsem.Loginweb.LoginShenma.ShenmaServices.SDK
{
    using Jwsem.Loginweb.LoginShenma.ShenmaServices.Model;

    public static class PreviewServices
    {
        public static RequestResult GetPreview(PreviewServiceReq req) =>
            new RequestResult { State = EWebStatus.EWebResError, ErrorMessage = "the search engine is not reachable here" };
    }
}
