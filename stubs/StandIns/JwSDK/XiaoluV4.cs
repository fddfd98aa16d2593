// Stand-in for the maker's account-platform SDK (Jw.SDK.Xiaolu.V4): sign-in, organisations, workspace accounts,
// tokens and permissions, answered from the in-process service state. Permissions are never granted.
using System;
using System.Collections.Generic;
using System.Linq;
using Jw.Common;
using Jwsem.MainSDK;
using Jwsem.MainSDK.V2.MyEnums;

namespace Jw.SDK.Xiaolu.V4
{
    public class ResultHeader
    {
        public int Code { get; set; }
        public string Msg { get; set; }
        public string Opr { get; set; }
    }

    public class Result
    {
        public ResutStatus Status { get; set; }
        public ResultHeader Header { get; set; }
    }

    public class Result<T> : Result
    {
        public T Data { get; set; }

        internal static Result<T> Ok(T data) => new Result<T> { Status = ResutStatus.Success, Data = data };
        internal static Result<T> Fail(ResutStatus status, string msg) =>
            new Result<T> { Status = status, Header = new ResultHeader { Code = (int)status, Msg = msg } };
        internal static Result<T> NotSignedIn() => Fail(ResutStatus.NotLogin, "not signed in");
    }

    public class LoginInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public static class XiaoluConfig
    {
        public static string AccessToken { get; private set; }

        public static void SetAccessToken(string accessToken)
        {
            AccessToken = accessToken;
            LocalService.UseToken(accessToken);
        }
    }

    public static class Logon
    {
        /// <summary>Makes a user known to the service (the account a person would open on the maker's site).</summary>
        public static Result<long> Register(LoginInfo info, string mobile = null)
        {
            var user = LocalService.Register(info?.UserName, info?.Password, mobile);
            return user == null ? Result<long>.Fail(ResutStatus.Conflict, "the name is taken or empty") : Result<long>.Ok(user.Id);
        }

        /// <summary>Signs in a registered user; a wrong name or password is refused.</summary>
        public static Result<string> Login(LoginInfo info)
        {
            var user = LocalService.SignIn(info?.UserName, info?.Password);
            if (user == null) return Result<string>.Fail(ResutStatus.ErrorParam, "wrong user name or password");
            XiaoluConfig.SetAccessToken(user.Token);
            Organization.CurrentOrgaization = null;
            return Result<string>.Ok(user.Token);
        }
    }

    public static class User
    {
        public class UserData
        {
            public long UserId { get; set; }
            public long UmId { get; set; }
            public long OrgId { get; set; }
            public string UserName { get; set; }
            public string OrgName { get; set; }
        }

        public static UserData CurrentUser { get; private set; }

        public static long UId => CurrentUser?.UserId ?? 0;

        public static bool IsOrgUser => CurrentUser != null && CurrentUser.OrgId > 0;

        public static Result<UserData> GetUser()
        {
            var u = LocalService.Current;
            if (u == null)
            {
                CurrentUser = null;
                return Result<UserData>.NotSignedIn();
            }
            var org = Organization.CurrentOrgaization;
            CurrentUser = new UserData { UserId = u.Id, UmId = u.Id, UserName = u.Name, OrgId = org?.OrgId ?? 0, OrgName = org?.Name };
            return Result<UserData>.Ok(CurrentUser);
        }
    }

    /// <summary>The organisations (agencies) a user belongs to; a user of this stand-in belongs to none.</summary>
    public static class Organization
    {
        public class OrgData
        {
            public long OrgId { get; set; }
            public string Name { get; set; }
            public int Status { get; set; }
        }

        public static OrgData CurrentOrgaization { get; internal set; }

        public static List<OrgData> Organizations { get; private set; } = new List<OrgData>();

        public static Result<OrgData> GetCurrentOrganization() =>
            LocalService.Current == null ? Result<OrgData>.NotSignedIn() : Result<OrgData>.Ok(CurrentOrgaization);

        public static Result<List<OrgData>> GetOrganizations()
        {
            if (LocalService.Current == null) return Result<List<OrgData>>.NotSignedIn();
            Organizations = new List<OrgData>();
            return Result<List<OrgData>>.Ok(Organizations);
        }

        public static Result<OrgData> SwitchOrganization(long orgId)
        {
            if (LocalService.Current == null) return Result<OrgData>.NotSignedIn();
            if (orgId == 0)
            {
                CurrentOrgaization = null;
                return Result<OrgData>.Ok(null);
            }
            var org = Organizations.FirstOrDefault(o => o.OrgId == orgId);
            if (org == null) return Result<OrgData>.Fail(ResutStatus.NotExist, "no such organisation");
            CurrentOrgaization = org;
            return Result<OrgData>.Ok(org);
        }
    }

    /// <summary>Product permissions: this stand-in holds no licence, so every request is refused.</summary>
    public static class Permission
    {
        public class Data<T>
        {
            public T Detail { get; set; }
            public DateTime BeginDate { get; set; }
            public DateTime EndDate { get; set; }
            /// <summary>Same as BeginDate (the name the Sogou bid client reads).</summary>
            public DateTime StartDate { get => BeginDate; set => BeginDate = value; }
            /// <summary>The service's date when the licence was read.</summary>
            public DateTime CurrentDate { get; set; }
            public long PermissionId { get; set; }
            public string PerName { get; set; }
            public int AppId { get; set; }
            public string AppName { get; set; }
        }

        public static Result<Data<T>> Get<T>(int appId) =>
            LocalService.Current == null ? Result<Data<T>>.NotSignedIn() : Result<Data<T>>.Fail(ResutStatus.NoPermission, "no licence for this product");
    }

    /// <summary>The ad accounts kept in the user's workspace.</summary>
    public static class Account
    {
        public class BelongUser
        {
            public long UserId { get; set; }
        }

        public class GetAccountData
        {
            public long AccountInnerId { get; set; }
            public long AccountId { get; set; }
            public string AccountKey { get; set; }
            public string AccountName { get; set; }
            public int AccountRole { get; set; }
            public int AuthStatus { get; set; }
            public int PlatformId { get; set; }
            public long ParId { get; set; }
            public string ParName { get; set; }
            public string Descript { get; set; }
            public string TokenId { get; set; }
            public BelongUser[] BelongUsers { get; set; }
        }

        public static Result<List<GetAccountData>> GetAccListResult(params EPlatform[] plats) => GetAccListResult(EProduct.None, plats);

        public static Result<List<GetAccountData>> GetAccListResult(EProduct product, params EPlatform[] plats)
        {
            if (LocalService.Current == null) return Result<List<GetAccountData>>.NotSignedIn();
            var uid = LocalService.Current.Id;
            var list = LocalService.AccountsOf(a => (plats == null || plats.Length == 0 || plats.Contains(a.Plat)) && (product == EProduct.None || a.Proid == product))
                .Select(a => new GetAccountData
                {
                    AccountInnerId = a.InnerId, AccountId = a.InnerId, AccountKey = a.Aid.ToString(), AccountName = a.Name,
                    AccountRole = a.ParId != 0 ? 1 : 0, PlatformId = (int)a.Plat, ParId = a.ParId, ParName = a.ParName,
                    TokenId = a.Token, BelongUsers = new[] { new BelongUser { UserId = uid } },
                }).ToList();
            return Result<List<GetAccountData>>.Ok(list);
        }
    }

    public static class App
    {
        public class UpdateConfig
        {
            public string Version { get; set; }
            public string ReleaseDate { get; set; }
            public string Content { get; set; }
            public string InstallUrl { get; set; }
            public string UpdateUrl { get; set; }
            public string UpdateZipUrl { get; set; }
            public string SubjectUrl { get; set; }
            public string InstallMd5 { get; set; }
            public string UpdateMd5 { get; set; }
            public string UpdateZipMd5 { get; set; }
        }

        /// <summary>No update is published here.</summary>
        public static Result<UpdateConfig> GetUpdateConfig(int appId) => Result<UpdateConfig>.Fail(ResutStatus.NotExist, "no update published");

        /// <summary>Accounts taken into (or out of) a product's workspace; taking one in is a paid step and is refused.</summary>
        public static class Account
        {
            public class PostModel
            {
                public int AppId { get; set; }
                public List<long> AccountIds { get; set; }
            }

            public static Result<object> Post(PostModel model) =>
                LocalService.Current == null ? Result<object>.NotSignedIn() : Result<object>.Fail(ResutStatus.NoPermission, "no licence for this product");

            public static Result<object> Delete(PostModel model)
            {
                if (LocalService.Current == null) return Result<object>.NotSignedIn();
                LocalService.DeleteAccounts(a => model?.AccountIds != null && model.AccountIds.Contains(a.InnerId));
                return Result<object>.Ok(null);
            }
        }
    }

    public static class UserRecord
    {
        public static class Account
        {
            /// <summary>Records that the product uses the account; needs a licence, so it is refused.</summary>
            public static Result<object> Post(int productId, long accountInnerId) =>
                LocalService.Current == null ? Result<object>.NotSignedIn() : Result<object>.Fail(ResutStatus.NoPermission, "no licence for this product");
        }
    }

    public static class WeiXin
    {
        public static class CodeLink
        {
            public class PostModel
            {
                public int pid { get; set; }
                public string mid { get; set; }
                public string fid { get; set; }
                public string cid { get; set; }
                public string osid { get; set; }
                public string sv { get; set; }
            }

            public class PostData
            {
                public string url { get; set; }
            }

            /// <summary>QR sign-in links come from the maker's site, which is not here.</summary>
            public static Result<PostData> Post(PostModel model) => Result<PostData>.Fail(ResutStatus.SoftFailure, "the service is not available here");
        }
    }

    public static class Soft
    {
        public static class CurrentTime
        {
            public class TimeData
            {
                public DateTime CurrentTime { get; set; }
            }

            /// <summary>The service clock is this machine's clock.</summary>
            public static Result<TimeData> Get() => Result<TimeData>.Ok(new TimeData { CurrentTime = DateTime.Now });
        }
    }

    /// <summary>Trial licences of a product; only the maker grants them, so every request is refused.</summary>
    public static class UserTrial
    {
        public class PostModel
        {
            public long AppId { get; set; }
            public long SourceAppId { get; set; }
            public string Tel { get; set; }
            public string Name { get; set; }
            public int Source { get; set; }
        }

        public static Result<object> Post(PostModel model) =>
            LocalService.Current == null ? Result<object>.NotSignedIn() : Result<object>.Fail(ResutStatus.NoPermission, "no licence for this product");
    }

    public static class Send
    {
        /// <summary>Text messages need the maker's gateway, which is not here.</summary>
        public static Result<object> SendSms(string mobile, int type) => Result<object>.Fail(ResutStatus.SoftFailure, "the service is not available here");
    }

    public static class Password
    {
        /// <summary>Needs a code sent by text message; none is ever sent here, so every code is wrong.</summary>
        public static Result<object> EditPasswordUsingSmsCode(string mobile, string code, string newPassword) =>
            Result<object>.Fail(ResutStatus.ErrorParam, "wrong verification code");
    }
}

namespace Jw.SDK.Xiaolu.V4.OAuth
{
    using Jwsem.MainSDK.V2.MyEnums;

    /// <summary>Ad-platform tokens the service keeps for the user's accounts.</summary>
    public static class Token
    {
        public class TokenData
        {
            public string UnionId { get; set; }
            public string Name { get; set; }
            public string Password { get; set; }
            public string AccessToken { get; set; }
            public string AgentName { get; set; }
            public int AuthType { get; set; }
        }

        public class FreshModel
        {
            public string UnionId { get; set; }
            public string Name { get; set; }
            public string Password { get; set; }
            public string AccessToken { get; set; }
        }

        /// <summary>Platform tokens are issued to licensed products only.</summary>
        public static Result<TokenData> Get(string tokenId) => Result<TokenData>.Fail(ResutStatus.NoPermission, "no licence for this product");

        public static Result<TokenData> Fresh(string tokenId, FreshModel model) => Result<TokenData>.Fail(ResutStatus.NoPermission, "no licence for this product");
    }
}
