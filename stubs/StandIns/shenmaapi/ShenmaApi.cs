// Stand-in for the maker's Shenma ad platform API client (Jwsem.shenmaapi): an in-memory Shenma ad platform that keeps
// the accounts, campaigns and keywords it is sent and answers from them. A call without an account in its header fails.
using System;
using System.Collections.Generic;
using System.Linq;
using Jwsem.shenmaapi.Model;

namespace Jwsem.shenmaapi
{
    public enum ResultStatus
    {
        SUCCESS = 0,
        OK = SUCCESS,
        Success = SUCCESS,
        Unknow = 1,
        ExecuteFailed = 2,
        ReqApiError = 3,
        ExecuteError = 4
    }

    public class ApiResFailure
    {
        public long code { get; set; }
        public string description { get; set; }
        public string message { get; set; }
    }

    public class ApiResHeader
    {
        public List<ApiResFailure> Failures { get; set; }
    }

    public class ApiResult<T> where T : new()
    {
        public ResultStatus status { get; set; } = ResultStatus.Unknow;
        public ApiResHeader header { get; set; } = new ApiResHeader { Failures = new List<ApiResFailure>() };
        public T body { get; set; } = new T();
    }

    /// <summary>Who a call is made for: the ad account and its sign-in.</summary>
    public class ApiHeader
    {
        public ApiHeader(long accountId, string userName, string password)
        {
            AccountId = accountId;
            UserName = userName;
            Password = password;
        }

        public long AccountId { get; }
        public string UserName { get; }
        public string Password { get; }
    }

    /// <summary>The ad platform's records of one account.</summary>
    public sealed partial class ShenmaPlatform
    {
        private static readonly Dictionary<long, ShenmaPlatform> Accounts = new Dictionary<long, ShenmaPlatform>();

        public readonly AccountInfoType Account;
        public readonly Dictionary<long, CampaignType> Campaigns = new Dictionary<long, CampaignType>();
        public readonly Dictionary<long, KeywordType> Keywords = new Dictionary<long, KeywordType>();

        private ShenmaPlatform(long accountId)
        {
            Account = new AccountInfoType { userId = accountId, regionTarget = new List<string>() };
        }

        /// <summary>The records of an account (made empty on first use).</summary>
        public static ShenmaPlatform Of(long accountId)
        {
            lock (Accounts)
            {
                if (!Accounts.TryGetValue(accountId, out var p)) Accounts[accountId] = p = new ShenmaPlatform(accountId);
                return p;
            }
        }

        internal static ApiResult<T> Call<T>(ApiHeader header, Func<ShenmaPlatform, T> work) where T : new()
        {
            var r = new ApiResult<T>();
            if (header == null || header.AccountId <= 0)
            {
                r.status = ResultStatus.ExecuteFailed;
                r.header.Failures.Add(new ApiResFailure { code = 1, description = "no such account" });
                return r;
            }
            var p = Of(header.AccountId);
            lock (p) r.body = work(p);
            r.status = ResultStatus.SUCCESS;
            return r;
        }
    }

    /// <summary>Addresses of the platform's sign-in pages; they point at this machine.</summary>
    public static class ApiConfig
    {
        public static string OAuth_AuthorizationUrl = "http://127.0.0.1/oauth/authorize";
        public static string OAuth_CodeUrl = "http://127.0.0.1/oauth/token?grant_type=authorization_code";
        public static string OAuth_CaptchaImageUrl = "http://127.0.0.1/oauth/captcha";
        public static string OAuth_InfoUrl = "http://127.0.0.1/oauth/tokeninfo";
        public static string OAuth_ConfirmUrl = "http://127.0.0.1/oauth/confirm";
        public static string DefaultClientID = string.Empty;
        public static string DefaultClientRedirectUrl = "http://127.0.0.1/oauth/callback";
    }
}

namespace Jwsem.shenmaapi.Model
{
    public class AccountInfoType
    {
        public long? userId { get; set; }
        public double? budget { get; set; }
        public int? budgetType { get; set; }
        public List<string> regionTarget { get; set; }
    }

    public class accountInfo
    {
        public AccountInfoType accountInfoType { get; set; }
    }

    public class CampaignType
    {
        public long? campaignId { get; set; }
        public double? budget { get; set; }
        public List<string> regionTarget { get; set; }
    }

    public class campaignInfo
    {
        public List<CampaignType> campaignTypes { get; set; }
    }

    public class KeywordType
    {
        public long? keywordId { get; set; }
        public double? price { get; set; }
    }

    public class keywordInfo
    {
        public List<KeywordType> keywordTypes { get; set; }
    }
}

namespace Jwsem.shenmaapi.Api
{
    public class AccountService
    {
        private readonly ApiHeader header;

        public AccountService(ApiHeader header)
        {
            this.header = header;
        }

        /// <summary>Takes the budget and regions that are set; answers with the account as the platform holds it.</summary>
        public ApiResult<accountInfo> updateAccount(AccountInfoType account) =>
            ShenmaPlatform.Call(header, p =>
            {
                if (account?.budget != null) p.Account.budget = account.budget;
                if (account?.budgetType != null) p.Account.budgetType = account.budgetType;
                if (account?.regionTarget != null) p.Account.regionTarget = new List<string>(account.regionTarget);
                return new accountInfo
                {
                    accountInfoType = new AccountInfoType { userId = p.Account.userId, budget = p.Account.budget, budgetType = p.Account.budgetType, regionTarget = new List<string>(p.Account.regionTarget) }
                };
            });
    }

    public class CampaignService
    {
        private readonly ApiHeader header;

        public CampaignService(ApiHeader header)
        {
            this.header = header;
        }

        public ApiResult<campaignInfo> updateCampaign(List<CampaignType> campaigns) =>
            ShenmaPlatform.Call(header, p => new campaignInfo
            {
                campaignTypes = (campaigns ?? new List<CampaignType>()).Where(c => c.campaignId.HasValue).Select(c =>
                {
                    if (!p.Campaigns.TryGetValue(c.campaignId.Value, out var held))
                        p.Campaigns[c.campaignId.Value] = held = new CampaignType { campaignId = c.campaignId, regionTarget = new List<string>() };
                    if (c.budget != null) held.budget = c.budget;
                    if (c.regionTarget != null) held.regionTarget = new List<string>(c.regionTarget);
                    return new CampaignType { campaignId = held.campaignId, budget = held.budget, regionTarget = new List<string>(held.regionTarget) };
                }).ToList()
            });
    }

    public class KeywordService
    {
        private readonly ApiHeader header;

        public KeywordService(ApiHeader header)
        {
            this.header = header;
        }

        public ApiResult<keywordInfo> updateKeyword(List<KeywordType> keywords) =>
            ShenmaPlatform.Call(header, p => new keywordInfo
            {
                keywordTypes = (keywords ?? new List<KeywordType>()).Where(k => k.keywordId.HasValue).Select(k =>
                {
                    if (!p.Keywords.TryGetValue(k.keywordId.Value, out var held))
                        p.Keywords[k.keywordId.Value] = held = new KeywordType { keywordId = k.keywordId };
                    if (k.price != null) held.price = k.price;
                    return new KeywordType { keywordId = held.keywordId, price = held.price };
                }).ToList()
            });
    }
}
