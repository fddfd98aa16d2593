// Stand-in for the first version of the maker's sign-in/user service client (Jwsem.MainSDK, .Api, .Models):
// the same in-process service state as V2, under the older names.
using System;
using System.Collections.Generic;
using System.Linq;
using Jw.Common;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;

namespace Jwsem.MainSDK
{
    /// <summary>The older names of the service answer codes (values of the one status enum).</summary>
    public static class EResutStatus
    {
        public const ResutStatus OK = ResutStatus.OK;
        public const ResutStatus Ok = ResutStatus.OK;
        public const ResutStatus Succeed = ResutStatus.OK;
        public const ResutStatus error = ResutStatus.Error;
        public const ResutStatus TokenTimeout = ResutStatus.TokenTimeout;
    }

    public class ResutHeader
    {
        public class ResutFalure
        {
            public int Code { get; set; }
            public string Mess { get; set; }
        }

        public ResutStatus Status { get; set; }
        public string Desc { get; set; }
        public ResutFalure[] Falures { get; set; }
    }

    public class Result<T>
    {
        public ResutStatus Status { get; set; }
        public ResutHeader Header { get; set; }
        public T Body { get; set; }

        public string GetFirstErroMsg() =>
            Header?.Falures?.FirstOrDefault()?.Mess ?? Header?.Desc ?? Status.ToString();
    }
}

namespace Jwsem.MainSDK.Models
{
    /// <summary>Session handed over by the client shell.</summary>
    public class ResSessionDescript
    {
        public string SessionID { get; set; }
        public string Accesstoken { get; set; }
    }

    /// <summary>The signed-in user.</summary>
    public class ResGetInfo
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public Dictionary<EPlatform, int> PerAccTotal { get; set; } = new Dictionary<EPlatform, int>();

        public int GetPerAccTotalCountByPT(EPlatform platform) =>
            PerAccTotal != null && PerAccTotal.TryGetValue(platform, out var n) ? n : 0;
    }

    /// <summary>An ad account the service keeps for the user.</summary>
    public class ResGetAccList
    {
        public long Id { get; set; }
        public long AccID { get; set; }
        public string AccName { get; set; }
        public string LName { get; set; }
        public string Pwd { get; set; }
        public string AppKey { get; set; }
        public string AccessToken { get; set; }
        public AccRole ARole { get; set; }
        public long PA_ID { get; set; }
        public string PA_Name { get; set; }
        public EPlatform Platform { get; set; }
        public EProduct ProType { get; set; }
        public Jwsem.MainSDK.V2.MyModels.User.AccPlatData SogouData { get; set; }
    }

    /// <summary>A product permission (licence) of the user.</summary>
    public class ResPermissions
    {
        public long PerId { get; set; }
        public string PerName { get; set; }
        public int PerType { get; set; }
        public EProduct ProId { get; set; }
        public string PName { get; set; }
        public int UT { get; set; }
        public DateTime BDate { get; set; }
        public DateTime CDate { get; set; }
        public DateTime EDate { get; set; }
        public object Details { get; set; }
    }

    public class ResToken
    {
        public string T { get; set; }
        public string K { get; set; }
    }

    public class ResSMToken
    {
        public long Aid { get; set; }
        public string AppKey { get; set; }
        public string AT { get; set; }
    }

    public class UserPlatToken
    {
        public string Rule { get; set; }
        public string RuleOut { get; set; }
    }

    public class UserAccAdd
    {
        public long AccID { get; set; }
        public string AccName { get; set; }
        public string LName { get; set; }
        public string Pwd { get; set; }
    }

    public class UserAccEdit : UserAccAdd { }

    public class UserAccDelete
    {
        public long AccID { get; set; }
    }
}

namespace Jwsem.MainSDK.Models.DetailPermission
{
    /// <summary>Bidding rights that come with a product licence (the same record as V2's).</summary>
    public class PermissionBid : Jwsem.MainSDK.V2.MyModels.DetailPermission.PermissionBid
    {
    }
}

namespace Jwsem.MainSDK.Api
{
    using Jwsem.MainSDK.Models;

    public class UserService
    {
        public Result<ResGetInfo> GetInfo()
        {
            var u = LocalService.Current;
            return u == null
                ? new Result<ResGetInfo> { Status = ResutStatus.TokenTimeout, Header = new ResutHeader { Status = ResutStatus.TokenTimeout, Desc = "not signed in" } }
                : new Result<ResGetInfo> { Status = ResutStatus.OK, Body = new ResGetInfo { Id = u.Id, Name = u.Name, Mobile = u.Mobile } };
        }

        public Result<List<ResGetAccList>> GetAccList(EPlatform[] platforms) => List(platforms);

        public Result<List<ResGetAccList>> GetAccListHistory(EPlatform[] platforms) => List(platforms);

        private static Result<List<ResGetAccList>> List(EPlatform[] platforms)
        {
            if (LocalService.Current == null)
                return new Result<List<ResGetAccList>> { Status = ResutStatus.TokenTimeout, Header = new ResutHeader { Status = ResutStatus.TokenTimeout, Desc = "not signed in" } };
            var accs = LocalService.AccountsOf(a => platforms == null || platforms.Length == 0 || platforms.Contains(a.Plat));
            return new Result<List<ResGetAccList>>
            {
                Status = ResutStatus.OK,
                Body = accs.Select(a => new ResGetAccList
                {
                    Id = a.InnerId, AccID = a.Aid, AccName = a.Name, LName = a.LoginName, Pwd = a.Password, AccessToken = a.Token,
                    PA_ID = a.ParId, PA_Name = a.ParName, Platform = a.Plat, ProType = a.Proid, ARole = a.ParId != 0 ? AccRole.father : AccRole.Main,
                }).ToList(),
            };
        }
    }
}
