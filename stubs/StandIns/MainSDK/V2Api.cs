// Stand-in for the maker's sign-in/user service client (Jwsem.MainSDK.V2.Api, .Common): each call answers from the
// in-process service state; licence, permission and purchase calls always answer "no permission".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jw.Common;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.Acc;
using Jwsem.MainSDK.V2.MyModels.File;
using Jwsem.MainSDK.V2.MyModels.Per;
using Jwsem.MainSDK.V2.MyModels.Search;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Jwsem.MainSDK.V2.MyModels.State;
using Jwsem.MainSDK.V2.MyModels.Track;
using Jwsem.MainSDK.V2.MyModels.User;

namespace Jwsem.MainSDK.V2.Common
{
    /// <summary>Session and machine settings the service calls carry.</summary>
    public static class ApiConfigSet
    {
        public static string SessionId { get; private set; }
        public static string AccessToken { get; private set; }

        public static void SetSessionId(string sessionId, string accessToken)
        {
            SessionId = sessionId;
            SetAccessToken(accessToken, true);
        }

        public static void SetAccessToken(string accessToken, bool keep)
        {
            AccessToken = accessToken;
            LocalService.UseToken(accessToken);
        }

        public static string GetComputerKey() => Environment.MachineName;

        public static string GetOSKey() => Environment.OSVersion.VersionString;
    }
}

namespace Jwsem.MainSDK.V2.Api
{
    internal static class Answers
    {
        public const string NotSignedIn = "not signed in";
        public const string NotLicensed = "no licence for this product";
        public const string NoService = "the service is not available here";

        public static bool SignedIn => LocalService.Current != null;

        public static ResAccList ToRes(LocalAccount a) => new ResAccList
        {
            Id = a.InnerId, Aid = a.Aid, AName = a.Name, LName = a.LoginName, LPwd = a.Password, AToken = a.Token,
            Plat = a.Plat, Proid = a.Proid, ParId = a.ParId, ParName = a.ParName, ARole = a.ParId != 0 ? AccRole.father : AccRole.Main,
            BDate = a.Added, EDate = a.Added,
        };
    }

    public class UserService
    {
        public Result<MyModels.User.Info> Info()
        {
            var u = LocalService.Current;
            return u == null ? Result<MyModels.User.Info>.Fail(ResutStatus.NotLogin, Answers.NotSignedIn)
                : Result<MyModels.User.Info>.Ok(new MyModels.User.Info { Id = u.Id, UName = u.Name, Mobile = u.Mobile });
        }

        public Result<MUserCache> GetUser()
        {
            var u = LocalService.Current;
            return u == null ? Result<MUserCache>.Fail(ResutStatus.NotLogin, Answers.NotSignedIn)
                : Result<MUserCache>.Ok(new MUserCache { Uid = u.Id, UName = u.Name, Mobile = u.Mobile, Role = UserRole.User, Users = new List<MUserCacheItem>() });
        }

        /// <summary>Trial licences are granted by the maker only.</summary>
        public Result Trial(MUserTrialReq req) => Result.Fail(ResutStatus.NoPermission, Answers.NotLicensed);

        public Result<List<ResPers>> GetPermissions(GetPers args) => Result<List<ResPers>>.Fail(ResutStatus.NoPermission, Answers.NotLicensed);

        public Result<List<ResAccList>> AccList(MyModels.User.AccList args)
        {
            if (!Answers.SignedIn) return Result<List<ResAccList>>.Fail(ResutStatus.NotLogin, Answers.NotSignedIn);
            var list = LocalService.AccountsOf(a => (args?.Plats == null || args.Plats.Count == 0 || args.Plats.Contains(a.Plat))
                && (args?.Proids == null || args.Proids.Count == 0 || args.Proids.Contains(a.Proid)));
            return Result<List<ResAccList>>.Ok(list.Select(Answers.ToRes).ToList());
        }

        public Result AccAdd(AccAdd acc)
        {
            if (acc == null) return Result.Fail(ResutStatus.ErrorParam, "no account");
            return LocalService.SaveAccount(acc.Aid, acc.AName, acc.LName, acc.LPwd, acc.AccessToken, acc.Plat, acc.Proid) == null
                ? Result.Fail(ResutStatus.NotLogin, Answers.NotSignedIn) : Result.Ok();
        }

        public Result AccEdit(AccAdd acc)
        {
            if (acc == null) return Result.Fail(ResutStatus.ErrorParam, "no account");
            if (LocalService.AccountsOf(a => a.Aid == acc.Aid && a.Plat == acc.Plat).Count == 0)
                return Result.Fail(ResutStatus.NotExist, "no such account");
            return AccAdd(acc);
        }

        public Result AccDelete(AccDelete del)
        {
            if (!Answers.SignedIn) return Result.Fail(ResutStatus.NotLogin, Answers.NotSignedIn);
            LocalService.DeleteAccounts(a => del?.Accids != null && del.Accids.Contains(a.Aid) && a.Plat == del.Plat);
            return Result.Ok();
        }

        public Result<ResAccAdds> AccAdds(AccAdds adds)
        {
            if (!Answers.SignedIn) return Result<ResAccAdds>.Fail(ResutStatus.NotLogin, Answers.NotSignedIn);
            var parent = LocalService.NextId();
            var saved = (adds?.Accs ?? new List<AccAdd>())
                .Select(a => LocalService.SaveAccount(a.Aid, a.AName, a.LName, a.LPwd, a.AccessToken, a.Plat, a.Proid, parent, adds.ParName))
                .Select(Answers.ToRes).ToList();
            return Result<ResAccAdds>.Ok(new ResAccAdds { Accs = saved });
        }

        public Result PlatAgentEditPwd(PlatAgentEditPwd edit)
        {
            if (!Answers.SignedIn) return Result.Fail(ResutStatus.NotLogin, Answers.NotSignedIn);
            var accs = LocalService.AccountsOf(a => a.Aid == edit?.Aid);
            if (accs.Count == 0) return Result.Fail(ResutStatus.NotExist, "no such account");
            accs.ForEach(a => a.Password = edit.Pwd);
            return Result.Ok();
        }

        /// <summary>Alarm notices go to the user's phone through the service; here there is none to send through.</summary>
        public Result SendNotice(Weixin_WarnNotice notice) => Result.Fail(ResutStatus.SoftFailure, Answers.NoService);
    }

    public class SoftService
    {
        public Result<List<AboutData>> About(About about) => Result<List<AboutData>>.Ok(new List<AboutData>());

        public Result<ResSoftWolong> AppSetWolong(SoftAppSetWl set) => Result<ResSoftWolong>.Fail(ResutStatus.NoPermission, Answers.NotLicensed);

        public Result<AppSGRsp> AppSetSogou(AppSGReq req) => Result<AppSGRsp>.Fail(ResutStatus.NoPermission, Answers.NotLicensed);

        public Result<getWeixinCodeLinkRsp> getWeixinImage(getWeixinCodeLinkReq req) => Result<getWeixinCodeLinkRsp>.Fail(ResutStatus.SoftFailure, Answers.NoService);

        /// <summary>The region/IP table has no newer version here: the answer carries no data.</summary>
        public Result<QHRegionIPData> getDJRegionIP(QHRegionIPDataReq req) => Result<QHRegionIPData>.Ok(new QHRegionIPData { vs = req?.vs });
    }

    public class AccService
    {
        public Result<AccTokenSM> GetTokenShenma(GetTokenSM req) => Result<AccTokenSM>.Fail(ResutStatus.NoPermission, Answers.NotLicensed);
    }

    public class PerService
    {
        public Result<List<AccPerItem>> AccPerList(AccPerList req) =>
            Answers.SignedIn ? Result<List<AccPerItem>>.Ok(new List<AccPerItem>()) : Result<List<AccPerItem>>.Fail(ResutStatus.NotLogin, Answers.NotSignedIn);

        public Result UserPerActive(UserPerActive req) => Result.Fail(ResutStatus.NoPermission, Answers.NotLicensed);

        public Result AccperActive(AccPerActive req) => Result.Fail(ResutStatus.NoPermission, Answers.NotLicensed);

        public Result AccPerFee(AccPerFee req) => Result.Fail(ResutStatus.NoPermission, Answers.NotLicensed);
    }

    public class StateService
    {
        /// <summary>The licence-agreement queue never reports the agreement as accepted.</summary>
        public Result<ResQueueStatus> QueueStatus(QueueStatus req) => Result<ResQueueStatus>.Fail(ResutStatus.NoPermission, Answers.NotLicensed);
    }

    /// <summary>Usage events are only kept in this process.</summary>
    public class TrackService
    {
        private static readonly List<SoftEvent> Events = new List<SoftEvent>();

        public Result EventSyn(SoftEvent e)
        {
            lock (Events) Events.Add(e);
            return Result.Ok();
        }
    }

    /// <summary>The user's file store (cloud backups of rules and folders).</summary>
    public class FileService
    {
        public Result<YunFileDownUrlRsp> putSoftData(FileSoftData_SetReq req, FileInfo file)
        {
            if (req == null || file == null || !file.Exists) return Result<YunFileDownUrlRsp>.Fail(ResutStatus.ErrorParam, "no file");
            var f = LocalService.PutFile(req.fid, req.dc, req.fn ?? file.Name, (int)req.ft, System.IO.File.ReadAllBytes(file.FullName));
            return f == null ? Result<YunFileDownUrlRsp>.Fail(ResutStatus.NotLogin, Answers.NotSignedIn)
                : Result<YunFileDownUrlRsp>.Ok(new YunFileDownUrlRsp { fid = f.Fid, url = FileUrl(f), cd = f.Created });
        }

        public Result<iSearchData<FileSoftData_ItemRsp>> getSoftData(FileSoftData_QueryReq req)
        {
            if (!Answers.SignedIn) return Result<iSearchData<FileSoftData_ItemRsp>>.Fail(ResutStatus.NotLogin, Answers.NotSignedIn);
            var items = LocalService.FilesOf(f => (req == null || f.Type == (int)req.ft) && (req?.fids == null || req.fids.Count == 0 || req.fids.Contains(f.Fid)))
                .Select(f => new FileSoftData_ItemRsp { fid = f.Fid, dc = f.Desc, fn = f.FileName, ft = (EFileYunType)f.Type, fs = f.Content?.Length ?? 0, cd = f.Created, cdd = f.Updated, url = FileUrl(f) })
                .ToList();
            return Result<iSearchData<FileSoftData_ItemRsp>>.Ok(new iSearchData<FileSoftData_ItemRsp> { data = items, total = items.Count });
        }

        public Result<FileSoftDataLength_Rsp> getSoftDataLength(FileSoftDataLength_Req req)
        {
            if (!Answers.SignedIn) return Result<FileSoftDataLength_Rsp>.Fail(ResutStatus.NotLogin, Answers.NotSignedIn);
            return Result<FileSoftDataLength_Rsp>.Ok(new FileSoftDataLength_Rsp { ul = LocalService.FilesOf(f => true).Sum(f => (long)(f.Content?.Length ?? 0)) });
        }

        public Result delSoftDataFile(FileSoftData_DelReq req)
        {
            if (!Answers.SignedIn) return Result.Fail(ResutStatus.NotLogin, Answers.NotSignedIn);
            LocalService.DeleteFiles(f => req?.fids != null && req.fids.Contains(f.Fid));
            return Result.Ok();
        }

        public Result updateSoftDataDesc(FileSoftDataDescriptEdit_Req req)
        {
            var files = LocalService.FilesOf(f => f.Fid == req?.fid);
            if (files.Count == 0) return Result.Fail(Answers.SignedIn ? ResutStatus.NotExist : ResutStatus.NotLogin, "no such file");
            files.ForEach(f => { f.Desc = req.dc; f.Updated = DateTime.Now; });
            return Result.Ok();
        }

        /// <summary>Files are handed back through a copy in the temp folder of this machine.</summary>
        private static string FileUrl(LocalFile f)
        {
            var path = Path.Combine(Path.GetTempPath(), "Jwsem.MainSDK.Files", f.Fid + Path.GetExtension(f.FileName ?? ""));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllBytes(path, f.Content ?? new byte[0]);
            return new Uri(path).AbsoluteUri;
        }
    }
}
