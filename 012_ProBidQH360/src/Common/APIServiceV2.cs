using System;
using System.Collections.Generic;
using System.Threading;
using Jw.Common;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.Api;
using Jwsem.MainSDK.V2.Common;
using Jwsem.MainSDK.V2.MyModels.File;
using Jwsem.MainSDK.V2.MyModels.Per;
using Jwsem.MainSDK.V2.MyModels.Search;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.Common.Log;
using MyEnums = Jwsem.MainSDK.V2.MyEnums;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// The 360 bid client's calls to the maker's user service (V2): identity switch, account
    /// activation, cloud files. Each answers with the service's own result.
    /// </summary>
    public class APIServiceV2
    {
        private static UserService _UserService = new UserService();

        private static FileService _FileService = new FileService();

        private static PerService _PerService = new PerService();

        private static SoftService _SoftService = new SoftService();

        /// <summary>
        /// Process-wide cache of QR sign-in links keyed by module and function code.
        /// </summary>
        private static Dictionary<string, Jw.SDK.Xiaolu.V4.WeiXin.CodeLink.PostData> _CodeLinkCache
            = new Dictionary<string, Jw.SDK.Xiaolu.V4.WeiXin.CodeLink.PostData>();

        /// <summary>
        /// 获取关于我们（取不到时为空表）
        /// </summary>
        public static List<AboutData> SoftAboutUs()
        {
            try
            {
                var model = _SoftService.About(new About { proid = EProduct.BidQH360 });
                if (model.status != MyEnums.ResutStatus.Susess)
                {
                    CommonLog.ServicesAPI.Print.Error("获取关于我们 Error：" + model.head?.s);
                    return new List<AboutData>();
                }
                return model.body;
            }
            catch (Exception ex)
            {
                CommonLog.ServicesAPI.Print.Error("获取关于我们: ", ex);
                return new List<AboutData>();
            }
        }

        /// <summary>
        /// 获取二维码登陆地址（每个功能取一次后缓存；取不到时为空串）
        /// </summary>
        public static string GetWeixinCodeURL(MyEnums.EFunCode eFunCode)
        {
            try
            {
                var key = "102" + ((int)eFunCode).ToString();
                if (_CodeLinkCache.TryGetValue(key, out var obtainLinkCache))
                    return obtainLinkCache?.url;

                var info = Jw.SDK.Xiaolu.V4.WeiXin.CodeLink.Post(new Jw.SDK.Xiaolu.V4.WeiXin.CodeLink.PostModel
                {
                    pid = (int)EProduct.BidQH360,
                    mid = "102",
                    fid = ((int)eFunCode).ToString(),
                    cid = ApiConfigSet.GetComputerKey(),
                    osid = ApiConfigSet.GetOSKey(),
                    sv = AppGlobal.ProgramVersion
                });
                if (info.Status == MyEnums.ResutStatus.Susess && info.Data != null)
                {
                    _CodeLinkCache[key] = info.Data;
                    return info.Data.url;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                CommonLog.ServicesAPI.Print.Error("获取二维码登陆地址", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 异步记录账户的使用（用户服务按授权计数）
        /// </summary>
        public static void AsynRecordUsing(RecordUsing aRecord)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    RecordUsing(aRecord);
                }
                catch (Exception ex)
                {
                    CommonLog.ServicesAPI.Print.Error("ActiveRecord", ex);
                }
            });
        }

        /// <summary>
        /// 记录账户的使用：账户须是当前用户的账户；服务的答复原样返回。
        /// </summary>
        public static Result RecordUsing(RecordUsing aRecord)
        {
            var acc_inner = AppGlobal.CurrentAccounts[aRecord.Accid]?.AccountInnerId;
            if (acc_inner == null)
            {
                CommonLog.ServicesAPI.Print.Error("RecordUsing 账户为空");
                return new Result { status = MyEnums.ResutStatus.ErrorParam };
            }
            var usermodel = Jw.SDK.Xiaolu.V4.UserRecord.Account.Post((int)aRecord.Proid, acc_inner.Value);
            if (usermodel.Status == MyEnums.ResutStatus.Susess)
                return new Result { status = MyEnums.ResutStatus.Susess };
            CommonLog.ServicesAPI.Print.Error("记录账户日志错误" + usermodel.Header?.Code);
            return new Result { status = usermodel.Status, head = new ResultHeader { s = (int)usermodel.Status, des = usermodel.Header?.Msg } };
        }

        /// <summary>
        /// 验证登录：会话仍有效时为 true；否则用给出的账号密码重新登录，并切回当前用户的组织。
        /// </summary>
        public static bool ValidResetUserLogin(string un, string up)
        {
            try
            {
                if (Jw.SDK.Xiaolu.V4.User.GetUser().Status == MyEnums.ResutStatus.Susess)
                    return true;
                if (string.IsNullOrEmpty(un) || string.IsNullOrEmpty(up))
                    return false;
                var logRes = Jw.SDK.Xiaolu.V4.Logon.Login(new Jw.SDK.Xiaolu.V4.LoginInfo { UserName = un, Password = up });
                if (logRes.Status == MyEnums.ResutStatus.Susess && AppGlobal.CurrentUser != null)
                {
                    Jw.SDK.Xiaolu.V4.Organization.SwitchOrganization(AppGlobal.CurrentUser.Gid);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                CommonLog.ServicesAPI.Print.Error("重登陆验证", ex);
                return false;
            }
        }

        /// <summary>
        /// 切换身份：切到组织 orgId，并取回切换后的用户（mUser；失败时为 null）。
        /// </summary>
        public static Result ChangeUserIdentity(long orgId, out MUserCache mUser)
        {
            mUser = null;
            var _res = new Result { status = MyEnums.ResutStatus.Error };
            // Negative organization ids are rejected before any request.
            if (orgId < 0)
                return _res;

            var orgRes = Jw.SDK.Xiaolu.V4.Organization.SwitchOrganization(orgId);
            if (orgRes.Status != MyEnums.ResutStatus.Susess)
            {
                _res.status = orgRes.Status;
                _res.head = new ResultHeader { s = (int)MyEnums.ResutStatus.Error, des = "服务器忙，请稍候" };
                CommonLog.ServicesAPI.Print.Error("切换身份错误" + orgRes.Header?.Code);
                return _res;
            }

            var result = Jw.SDK.Xiaolu.V4.User.GetUser();
            if (result.Status != MyEnums.ResutStatus.Susess)
            {
                _res.status = result.Status;
                _res.head = new ResultHeader { s = (int)MyEnums.ResutStatus.Error, des = "服务器忙，请稍候" };
                CommonLog.ServicesAPI.Print.Error("获取user错误" + result.Header?.Code);
                return _res;
            }

            mUser = new MUserCache
            {
                Uid = result.Data.UserId,
                UMid = result.Data.UmId,
                Gid = result.Data.OrgId,
                UName = result.Data.UserName,
                AgName = result.Data.OrgName,
                Role = result.Data.OrgId > 0 ? UserRole.Agent : UserRole.User,
            };
            if (Jw.SDK.Xiaolu.V4.Organization.CurrentOrgaization != null)
                mUser.AgName = Jw.SDK.Xiaolu.V4.Organization.CurrentOrgaization.Name;
            if (Jw.SDK.Xiaolu.V4.Organization.Organizations != null && Jw.SDK.Xiaolu.V4.Organization.Organizations.Count > 0)
            {
                mUser.Users = new List<MUserCacheItem>();
                foreach (var o in Jw.SDK.Xiaolu.V4.Organization.Organizations)
                {
                    mUser.Users.Add(new MUserCacheItem
                    {
                        Agid = o.OrgId,
                        AgName = o.Name,
                        Gid = o.OrgId,
                        Role = o.OrgId > 0 ? UserRole.Agent : UserRole.User,
                        VStatus = (MyEnums.EGroupVStatus)o.Status,
                    });
                }
            }
            // The mobile number is not in the GetUser answer: it is the signed-in user's.
            mUser.Mobile = AppGlobal.CurrentUser?.Mobile;
            _res.status = MyEnums.ResutStatus.Susess;
            return _res;
        }

        /// <summary>
        /// 激活调价账户：先为账户开通产品的调价权限（账户授权生效），成功后把账户加到用户的账户列表。
        /// 授权失败时原样返回授权服务的答复，账户不加入。
        /// </summary>
        public static Result ActiveBidAcc(AccAdd postData)
        {
            var per = _PerService.AccperActive(new AccPerActive { Aid = postData.Aid, Plat = postData.Plat, Proid = postData.Proid });
            if (per.status != MyEnums.ResutStatus.Susess)
            {
                CommonLog.ServicesAPI.Print.Error("激活调价账户 错误 " + per.GetFirstErroMsg());
                return per;
            }
            return _UserService.AccAdd(postData);
        }

        /// <summary>
        /// 添加代理账户
        /// </summary>
        public static Result<ResAccAdds> AddAgentAcounts(AccAdds postData)
        {
            var res = _UserService.AccAdds(postData);
            if (res.status != MyEnums.ResutStatus.Susess)
                CommonLog.ServicesAPI.Print.Error("添加代理账户 错误 " + res.GetFirstErroMsg());
            return res;
        }

        /// <summary>
        /// 文件PUT
        /// </summary>
        public static Result<YunFileDownUrlRsp> PutSoftData(FileSoftData_SetReq softFilereq, System.IO.FileInfo fileInfo)
        {
            return _FileService.putSoftData(softFilereq, fileInfo);
        }

        /// <summary>
        /// 文件查询
        /// </summary>
        public static Result<iSearchData<FileSoftData_ItemRsp>> GetSoftData(FileSoftData_QueryReq postData)
        {
            return _FileService.getSoftData(postData);
        }

        /// <summary>
        /// 获取容量大小
        /// </summary>
        public static Result<FileSoftDataLength_Rsp> GetSoftDataLength(FileSoftDataLength_Req postData)
        {
            return _FileService.getSoftDataLength(postData);
        }

        /// <summary>
        /// 文件删除
        /// </summary>
        public static Result DelSoftDataFile(FileSoftData_DelReq postData)
        {
            return _FileService.delSoftDataFile(postData);
        }

        /// <summary>
        /// 文件描述修改
        /// </summary>
        public static Result UpdateSoftDataDesc(FileSoftDataDescriptEdit_Req postData)
        {
            return _FileService.updateSoftDataDesc(postData);
        }
    }
}
