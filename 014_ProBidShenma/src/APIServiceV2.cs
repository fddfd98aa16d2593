/*
 * Wraps account, permission, login, token, file and software-config calls for the BidShenma
 * product behind static methods. The calls go either to shared Jwsem.MainSDK.V2 service instances
 * or to the static Jw.SDK.Xiaolu.V4 APIs. V4 responses are converted into V2 `Result` objects,
 * with headers mapped by `ToResultHeader`, and most failures are logged before being returned as a
 * result status rather than thrown. Several methods read process-wide state from `AppGlobal` (the
 * current platform's accounts, the current user and product dates), so that state must be loaded
 * before they are called. `PlatformLogin` installs the session on `ApiConfigSet` before it fetches
 * any user data, and `_CodeLinkCache` keeps QR login links for the life of the process.
 */
using Jw.Common;
using System.Collections.Generic;
using System.Linq;
using System;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.Common;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Jwsem.MainSDK.V2.MyModels.Acc;
using Jwsem.MainSDK.V2.MyEnums;
using Pro.Common.Log;
using Jwsem.MainSDK.V2.Api;
using Jwsem.MainSDK.V2.MyModels.Per;
using Pro.Bidding.Model.Common;
using System.Threading;
using System.IO;
using Jwsem.MainSDK.V2.MyModels.File;
using Jwsem.MainSDK.V2.MyModels.Search;
using Jwsem.MainSDK.V2.MyModels.DetailPermission;
using log4net;
using Pro.BidShenma.Common;
using MyModels = Jwsem.MainSDK.V2.MyModels;
using MyEnums = Jwsem.MainSDK.V2.MyEnums;
using Pro.Common;
namespace Pro.BidShenma
{
    /// <summary>
    /// Static facade only: it keeps no per-instance state, and all shared state lives in the static
    /// fields below or in `AppGlobal`.
    /// </summary>
    public class APIServiceV2
    {
        /// <summary>
        /// Used as the app id for the product account delete and activate calls, for
        /// `GetUpdateConfig`, and as `pid` in the QR link request, so every app-scoped call here
        /// sends the same value.
        /// </summary>
        private const int AppType = 114;

        /// <summary>
        /// One shared instance per V2 service, created once and reused by every static method that
        /// calls that service.
        /// </summary>
        private static UserService _UserService
            = new UserService();

        private static SoftService _SoftService
            = new SoftService();

        private static AccService _AccService
            = new AccService();

        private static FileService _FileService
            = new FileService();

        private static PerService _PerService
            = new PerService();

        /// <summary>
        /// Holds QR login link data keyed by the string built in `GetWeixinCodeURL`; entries are
        /// only added on a successful, non-null response and are never removed here, so a link
        /// fetched once is reused until the process ends.
        /// </summary>
        private static Dictionary<string, Jw.SDK.Xiaolu.V4.WeiXin.CodeLink.PostData> _CodeLinkCache
            = new Dictionary<string, Jw.SDK.Xiaolu.V4.WeiXin.CodeLink.PostData>();

        /// <summary>
        /// 获取权限
        /// </summary>
        /// <param name="eProductType"></param>
        /// <returns></returns>
        public static Result<Jw.SDK.Xiaolu.V4.Permission.Data<MyModels.DetailPermission.PermissionBid>>
            GetPermissions(EProduct eProductType)
        {
            // Filled on both the failure and success paths, so the caller always gets this object
            // back, never null.
            var muserResSession = new Result<Jw.SDK.Xiaolu.V4.Permission.Data<MyModels.DetailPermission.PermissionBid>>();

            try
            {
                var bidPermisisonRsp = Jw.SDK.Xiaolu.V4.Permission.Get<MyModels.DetailPermission.PermissionBid>(
                                    (int)eProductType);

                // On a failed V4 call the V4 status is copied as-is and the header is converted,
                // so the caller sees the server's code and message.
                if (bidPermisisonRsp.Status != MyEnums.ResutStatus.Susess)
                {
                    muserResSession.status = bidPermisisonRsp.Status;
                    muserResSession.head = ToResultHeader(bidPermisisonRsp.Header);

                    CommonLog.ServicesAPI.Print.Error("获取权限错误" + bidPermisisonRsp.Header.Code);

                    return muserResSession;
                }

                // Only on success is the V4 permission data passed through unchanged as the body.
                muserResSession.status = MyEnums.ResutStatus.Susess;
                muserResSession.body = bidPermisisonRsp.Data;
                return muserResSession;
            }
            catch (Exception ex)
            {
                // Any exception becomes an `Error` result with a generic busy message, so this
                // method does not throw to its caller.
                CommonLog.ServicesAPI.Print.Error("PlatformLogin", ex);
                muserResSession.status = MyEnums.ResutStatus.Error;
                muserResSession.head = new ResultHeader
                {
                    s = (int)MyEnums.ResutStatus.Error,
                    des = "服务器忙，请稍候",
                };

                return muserResSession;
            }
        }

        /// <summary>
        /// BidShenma修改 密码
        /// </summary>
        /// <param name="postData"></param>
        /// <returns></returns>
        public static Result PlatAgentEditPwdAsyn(
            MyModels.User.PlatAgentEditPwd postData)
        {
            Result resultAccV2 = null;

            // The service call and its failure logging run on a thread-pool thread, and this
            // method does not wait for that work before continuing.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    resultAccV2 = _UserService
                      .PlatAgentEditPwd(postData);

                    // A non-success result is only logged with its first error message; nothing
                    // else is done with it on the worker thread.
                    if (resultAccV2.status != ResutStatus.Susess)
                        CommonLog.ServicesAPI.Print.Error("同步修改 代理平台密码   " + resultAccV2.GetFirstErroMsg());
                }
                catch (Exception ex)
                {
                    // The null-conditional reads are needed because the exception may be thrown
                    // before `resultAccV2` has been assigned.
                    CommonLog.ServicesAPI.Print.Error("同步修改 代理平台密码   " + resultAccV2?.head?.s, ex);
                }
            });

            return resultAccV2;
        }

        /// <summary>
        /// BidShenma办证
        /// </summary>
        /// <param name="appSet"></param>
        /// <returns></returns>
        internal static Result<ResSoftWolong> GetNewSoftVersion(SoftAppSetWl appSet)
        {
            try
            {
                // Hands `appSet` to `AppSetWolong` and returns its result unchanged; only
                // exceptions are translated here.
                var muserResSession = _SoftService
                                                  .AppSetWolong(appSet);

                return muserResSession;
            }
            catch (Exception ex)
            {
                // A thrown exception becomes an `Error` result with the generic busy message
                // instead of propagating.
                var muserResSession = new Result<ResSoftWolong>();
                CommonLog.ServicesAPI.Print.Error("PlatformLogin", ex);
                muserResSession.status = MyEnums.ResutStatus.Error;
                muserResSession.head = new ResultHeader
                {
                    s = (int)MyEnums.ResutStatus.Error,
                    des = "服务器忙，请稍候",
                };

                return muserResSession;
            }
        }

        /// <summary>
        /// 获取工作目录下的账户列表
        /// </summary>
        /// <returns></returns>
        public static Jw.SDK.Xiaolu.V4.Result<List<Jw.SDK.Xiaolu.V4.Account.GetAccountData>>
            GetAccList1()
        {

            try
            {
                // Fetches the account list without any product or platform arguments; filtering
                // happens locally below.
                var acc_result = Jw.SDK.Xiaolu.V4.Account.GetAccListResult();

                // A failed status is only logged; execution continues and the result is returned
                // with its own status and header.
                if (acc_result.Status != MyEnums.ResutStatus.Susess)
                {
                    CommonLog.ServicesAPI.Print.Error("获取账户列表错误" + acc_result?.Header?.Code);
                }

                // Keeps only platform ids 3 and 8; for example, accounts on platforms 3, 5 and 8
                // reduce to the 3 and 8 entries. A null `Data` is left null.
                if (acc_result.Data != null)
                    acc_result.Data = acc_result.Data.FindAll(c => c.PlatformId == 3 || c.PlatformId == 8);

                return acc_result;
            }
            catch (Exception ex)
            {
                CommonLog.ServicesAPI.Print.Error("获取账户列表", ex);

                return new Jw.SDK.Xiaolu.V4.Result<List<Jw.SDK.Xiaolu.V4.Account.GetAccountData>>
                {
                    Status = MyEnums.ResutStatus.Error
                };
            }
        }

        /// <summary>
        /// bidshenma
        /// </summary>
        /// <returns></returns>
        public static Result<List<MyModels.User.ResAccList>> GetAccList(EProduct product, params EPlatform[] plats)
        {
            try
            {
                // The caller's platform array is replaced, so the query always asks for SM
                // accounts whatever was passed in.
                plats = new EPlatform[] { EPlatform.SM };
                var acc_result = Jw.SDK.Xiaolu.V4.Account.GetAccListResult(product,plats);

                // On failure no body is built; the V4 status is cast to the V2 enum and the header
                // is converted.
                if (acc_result.Status != MyEnums.ResutStatus.Susess)
                {
                    CommonLog.ServicesAPI.Print.Error("获取账户列表错误" + acc_result.Header.Code);

                    return new Result<List<MyModels.User.ResAccList>>
                    {
                        status = (MyEnums.ResutStatus)acc_result.Status,
                        head = ToResultHeader(acc_result.Header),
                    };
                }

                // An account is kept only if it is on platform 8 and, when the current user is an
                // organisation user, its `BelongUsers` contains the current user id. For example,
                // with current id 42, an account owned by [7, 42] is kept, while [7] or null is
                // dropped; a non-organisation user keeps every platform-8 account. Each kept
                // account is then mapped with the start and end dates taken from the current
                // user's product, not from the account itself.
                return new Result<List<MyModels.User.ResAccList>>
                {
                    status = MyEnums.ResutStatus.Susess,
                    body = acc_result.Data
                    .FindAll(c => c.PlatformId == 8
                        && (!Jw.SDK.Xiaolu.V4.User.IsOrgUser
                            || (c.BelongUsers != null
                                && Array.Exists(c.BelongUsers, bUser => bUser.UserId == Jw.SDK.Xiaolu.V4.User.UId))))
                    .Select(data => new MyModels.User.ResAccList
                    {
                        Status = data.AuthStatus,
                        Id = data.AccountId,
                        ARole = (AccRole)data.AccountRole,
                        PType = AccPerType.Effective,
                        Proid = EProduct.BidShenma,
                        Plat = EPlatform.SM,
                        ParId = data.ParId,
                        ParName = data.ParName,
                        Aid = data.AccountKey.ToLong(),
                        AName = data.AccountName,
                        LName = data.AccountName,
                        BDate = AppGlobal.CurrentUserProduct.BDate,
                        EDate = AppGlobal.CurrentUserProduct.EDate,
                        ANote = data.Descript,
                        TokenOpenId = data.TokenId
                    })
                    .ToList()
                };
            }
            catch (Exception ex)
            {
                // Any exception, including one from the mapping above, becomes an `Error` result
                // with the busy message.
                var muserResSession = new Result<List<MyModels.User.ResAccList>>();

                CommonLog.ServicesAPI.Print.Error("获取账户列表", ex);
                muserResSession.status = MyEnums.ResutStatus.Error;
                muserResSession.head = new ResultHeader
                {
                    s = (int)MyEnums.ResutStatus.Error,
                    des = "服务器忙，请稍候",
                };

                return muserResSession;
            }
        }

        /// <summary>
        /// BidShenma釜_新增账户
        /// </summary>
        /// <param name="postData"></param>
        /// <returns></returns>
        public static Result AddAcount(MyModels.User.AccAdd postData)
        {
            // Calls the service directly with no try/catch, so exceptions from `AccAdd` reach the
            // caller.
            var resultAccV2 = _UserService
                .AccAdd(postData);

            // Logs only the numeric header code on failure; the service result is returned either
            // way.
            if (resultAccV2.status != ResutStatus.Susess)
                CommonLog.ServicesAPI.Print.Error("新增账户   " + resultAccV2.head.s);

            return resultAccV2;
        }

        /// <summary>
        /// bidshenma 编辑账户
        /// </summary>
        /// <param name="postData"></param>
        /// <returns></returns>
        public static Result EditAcount(MyModels.User.AccAdd postData)
        {
            // Same shape as `AddAcount`, but goes through `AccEdit`; there is no exception
            // handling here either.
            var resultAccV2 = _UserService
                .AccEdit(postData);

            if (resultAccV2.status != ResutStatus.Susess)
                CommonLog.ServicesAPI.Print.Error("编辑账户   " + resultAccV2.head.s);

            return resultAccV2;
        }

        /// <summary>
        /// 产品工作目录的账户删除
        /// </summary>
        /// <param name="accInnerIds"></param>
        public static Result DeleteProductAcc(params long[] accInnerIds)
        {
            // Removes accounts from this app by inner account id. The params array is copied into
            // a new list, so passing no ids sends an empty list.
            var delete_acc = Jw.SDK.Xiaolu.V4.App.Account.Delete(new Jw.SDK.Xiaolu.V4.App.Account.PostModel
            {
                AppId = AppType,
                AccountIds = new List<long>(accInnerIds)
            });

            // On failure the V4 status and converted header are returned and the code is logged;
            // the header may be null, hence the null-conditional read.
            if (delete_acc.Status != MyEnums.ResutStatus.Susess)
            {
                CommonLog.ServicesAPI.Print.Error("删除账户错误" + delete_acc.Header?.Code);

                return new Result
                {
                    status = delete_acc.Status,
                    head = ToResultHeader(delete_acc.Header),
                };
            }
            // Success carries no header.
            return new Result
            {
                status = MyEnums.ResutStatus.Susess
            };
        }

        /// <summary>
        ///  平台登录
        /// </summary>
        /// <param name="muserResSession"></param>
        /// <returns></returns>
        public static Result PlatformLogin(
            ResSessionDescript muserResSession,
            out MyModels.User.Info muserInfo,
            out MUserCache mUserCache)
        {
            // Both out values start as null so every early return leaves them defined; they are
            // only set once both user calls succeed.
            muserInfo = null;
            mUserCache = null;
            // Starts as `Error` and is switched to success only at the end, after both user calls
            // succeed.
            var muserResSession2 = new Result
            {
                status = MyEnums.ResutStatus.Error,
            };

            // Installs the supplied session id and access token before the two user calls that
            // follow.
            ApiConfigSet.SetSessionId(
                    muserResSession.SessionID,
                    muserResSession.Accesstoken);

            //获取用户信息
            var muserInfoRsp = _UserService
                .Info();

            // If fetching user info fails, the server code is logged but the caller only gets a
            // generic busy error.
            if (muserInfoRsp.status != MyEnums.ResutStatus.Susess)
            {
                CommonLog.ServicesAPI.Print.Error("获取userinfo错误" + muserInfoRsp.head.s);

                muserResSession2 = new Result
                {
                    status = MyEnums.ResutStatus.Error,
                    head = new ResultHeader
                    {
                        s = (int)MyEnums.ResutStatus.Error,
                        des = "服务器忙，请稍候",
                    }
                };
                return muserResSession2;
            }

            //获取user
            var muserRsp = _UserService
               .GetUser();

            // If fetching the user fails, the result is the same generic error and both out values
            // stay null.
            if (muserRsp.status != MyEnums.ResutStatus.Susess)
            {
                muserResSession2 = new Result
                {
                    status = MyEnums.ResutStatus.Error,
                    head = new ResultHeader
                    {
                        s = (int)MyEnums.ResutStatus.Error,
                        des = "服务器忙，请稍候",
                    }
                };

                CommonLog.ServicesAPI.Print.Error("获取user错误" + muserRsp.head.s);

                return muserResSession2;
            }

            // Both outputs are published together, and only after both calls have succeeded.
            muserInfo = muserInfoRsp.body;

            mUserCache = muserRsp.body;

            muserResSession2.status = MyEnums.ResutStatus.Susess;

            return muserResSession2;
        }

        /// <summary>
        /// 神马加密Tokens
        /// </summary>
        /// <param name="appkey"></param>
        /// <param name="accountid"></param>
        /// <returns></returns>
        public static Result<AccTokenSM> ShenmaTokens(string appkey, long accountid)
        {
            // Builds the token request from the app key and account id. The service result,
            // success or not, is returned without logging or exception handling.
            var mget = new GetTokenSM
            {
                ak = appkey,
                accid = accountid
            };

            var result = _AccService.GetTokenShenma(mget);

            return result;
        }
        /// <summary>
        /// 获取关于我们
        /// </summary>
        /// <returns></returns>
        public static List<AboutData> SoftAboutUs()
        {
            // Returned when an exception is thrown; a failed status also returns a new empty list,
            // so callers get an empty list rather than an error on either path.
            var def = new List<AboutData>();

            try
            {
                var about = new About
                {
                    proid = EProduct.BidShenma
                };

                // The request is always scoped to the BidShenma product.
                var model = _SoftService.About(about);

                if (model.status != MyEnums.ResutStatus.Susess)
                {
                    CommonLog.ServicesAPI.Print.Error("获取关于我们 Error：" + model.head.s);
                    return new List<AboutData>();
                }

                // On success the body is returned as-is.
                return model.body;
            }
            catch (Exception ex)
            {
                CommonLog.ServicesAPI.Print.Error("获取关于我们 输入json错误: ", ex);

                return def;
            }
        }

        /// <summary>
        /// 获取二维码登陆地址
        /// </summary>
        /// <param name="eFunCode"></param>
        /// <returns></returns>
        public static string GetWeixinCodeURL(EFunCode eFunCode)
        {
            try
            {
                // The cache key is "102" followed by the function code's numeric value; for
                // example, code 5 gives "1025".
                var key = "102" + ((int)eFunCode).ToString();

                //先从缓存中取
                if (_CodeLinkCache.TryGetValue(key, out var obtainLinkCache))
                    return obtainLinkCache?.url;

                // The request carries this app's id, the same "102" module value used in the key,
                // the function code, machine and OS keys from `ApiConfigSet`, and the program
                // version.
                var codeUrlModel = new Jw.SDK.Xiaolu.V4.WeiXin.CodeLink.PostModel
                {
                    pid = AppType,
                    mid = "102",
                    fid = ((int)eFunCode).ToString(),
                    cid = ApiConfigSet.GetComputerKey(),
                    osid = ApiConfigSet.GetOSKey(),
                    sv = AppGlobal.ProgramVersion
                };
                var info = Jw.SDK.Xiaolu.V4.WeiXin.CodeLink.Post(codeUrlModel);

                //缓存
                if (info.Status == MyEnums.ResutStatus.Susess && info.Data != null)
                {
                    _CodeLinkCache[key] = info.Data;
                    return _CodeLinkCache[key].url;
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated the same as a failed request.
                CommonLog.ServicesAPI.Print.Error("获取二维码登陆地址", ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// 加载升级内容
        /// </summary>
        /// <returns></returns>
        public static MyModels.Soft.Soft_Config LoadConfig()
        {
            try
            {
                // Fetches the update configuration for this app id.
                var config = Jw.SDK.Xiaolu.V4.App.GetUpdateConfig(AppType);

                // Returns null on a failed status, so callers must treat null as "no configuration
                // available".
                if (config.Status != MyEnums.ResutStatus.Susess)
                {
                    CommonLog.ServicesAPI.Print.Error("同步软件升级配置错误：");
                    return null;
                }

                var soft = config.Data;

                // Maps the V4 update data onto the V2 config fields: all three version fields get
                // the same version, and `vt` and `vm` both get the release content.
                return new MyModels.Soft.Soft_Config
                {
                    vc = soft.Version,
                    vclg = soft.Version,
                    vcl = soft.Version,
                    vd = soft.ReleaseDate,
                    vt = soft.Content,
                    vm = soft.Content,

                    iu = soft.InstallUrl,
                    uu = soft.UpdateUrl,
                    uup = soft.UpdateZipUrl,
                    su = soft.SubjectUrl,

                    ifmd5 = soft.InstallMd5,
                    ufmd5 = soft.UpdateMd5,
                    ufpmd5 = soft.UpdateZipMd5

                };
            }
            catch (Exception ex)
            {
                // Exceptions also produce null, the same as a failed status.
                CommonLog.ServicesAPI.Print.Error("加载升级内容错误", ex);
                return null;
            }
        }

        /// <summary>
        /// 异步记录记录
        /// </summary>
        /// <param name="aRecord"></param>
        public static void AsynRecordUsing(RecordUsing aRecord)
        {
            // Fire-and-forget wrapper around `RecordUsing`. Exceptions are caught inside the work
            // item because an unhandled exception on a thread-pool thread terminates the process,
            // and the returned `Result` is discarded.
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    RecordUsing(aRecord);
                }
                catch (Exception ex)
                {
                    Pro.Common.Log.CommonLog.ServicesAPI.Print.Error("ActiveRecord", ex);
                }
            });
        }

        /// <summary>
        /// 记录生效时间
        /// </summary>
        /// <param name="aRecord"></param>
        /// <returns></returns>
        public static Result RecordUsing(RecordUsing aRecord)
        {
            try
            {
                // Resolves the account's inner id through the current platform's account map,
                // keyed by `Accid`; a null entry yields a null id.
                var acc_inner = AppGlobal.CurrPlatAllAccounts[aRecord.Accid]?.AccountInnerId;

                // Without an inner id nothing is posted, and `ErrorParam` is returned.
                if (acc_inner == null)
                {
                    CommonLog.ServicesAPI.Print.Error("RecordUsing 账户为空");
                    return new Result { status = MyEnums.ResutStatus.ErrorParam };
                }

                // Records usage against the product id and the account's inner id.
                var usermodel = Jw.SDK.Xiaolu.V4.UserRecord.Account.Post((int)aRecord.Proid, acc_inner.Value);

                if (usermodel.Status == MyEnums.ResutStatus.Susess)
                {
                    return new Result { status = MyEnums.ResutStatus.Susess };
                }
                // A `Conflict` status gets a dedicated message telling the user the software is in
                // use elsewhere and that they must log in again. The full response is logged as
                // JSON for this case.
                if (usermodel.Status == MyEnums.ResutStatus.Conflict)
                {
                    CommonLog.ServicesAPI.Print.Error("记录账户日志 " + MyJson.SerializeObject(usermodel));
                    return new Result
                    {
                        status = MyEnums.ResutStatus.Conflict,
                        head = new ResultHeader { des = "您当期正在使用的软件已在其他地方使用，您需要退出当前软件，重新登录小路云，然后再进入本软件" }
                    };
                }
                else
                {
                    // Any other failure passes the V4 status and converted header through to the
                    // caller.
                    CommonLog.ServicesAPI.Print.Error("记录账户日志错误" + usermodel.Header.Code);

                    return new Result
                    {
                        status = usermodel.Status,
                        head = ToResultHeader(usermodel.Header),
                    };
                }
            }
            catch(Exception ex)
            {
                // Exceptions are reported as `ErrorParam`, not `Error`, with the generic busy
                // message.
                CommonLog.ServicesAPI.Print.Error("记录账户日志错误", ex);

                return new Result
                {
                    status = MyEnums.ResutStatus.ErrorParam,
                    head = new ResultHeader { des = "服务器忙，请稍候", s = (int)MyEnums.ResutStatus.ErrorParam }
                };
            }
        }


        /// <summary>
        /// 切换身份
        /// </summary>
        /// <param name="orgId"></param>
        /// <returns></returns>
        public static Result ChangeUserIdentity(long orgId, out Jwsem.MainSDK.V2.MyModels.User.MUserCache mUser)
        {
            // Left null on every failure path; it is only assigned after the user has been fetched
            // again.
            mUser = null;

            var _res = new Result
            {
                status = MyEnums.ResutStatus.Error
            };

            // A negative id is rejected with `Error` and no header, and no server call is made;
            // zero is allowed through.
            if (orgId < 0)
                return _res;

            // Switches the active organisation on the server first; the user data fetched below
            // reflects that switch.
            var orgRes = Jw.SDK.Xiaolu.V4.Organization.SwitchOrganization(orgId);

            if (orgRes.Status != MyEnums.ResutStatus.Susess)
            {
                _res.status = orgRes.Status;
                _res.head = new ResultHeader
                {
                    s = (int)MyEnums.ResutStatus.Error,
                    des = "服务器忙，请稍候",
                };
                CommonLog.ServicesAPI.Print.Error("切换身份错误" + orgRes.Header.Code);

                return _res;
            }

            //获取user
            var result = Jw.SDK.Xiaolu.V4.User.GetUser();

            if (result.Status != MyEnums.ResutStatus.Susess)
            {
                _res.status = result.Status;
                _res.head = new ResultHeader
                {
                    s = (int)MyEnums.ResutStatus.Error,
                    des = "服务器忙，请稍候",
                };

                CommonLog.ServicesAPI.Print.Error("获取user错误" + result.Header.Code);

                return _res;
            }

            // Role is derived from the organisation id: for example, OrgId 0 gives `User` and
            // OrgId 15 gives `Agent`.
            mUser = new MUserCache
            {
                Uid = result.Data.UserId,
                UMid = result.Data.UmId,
                Gid = result.Data.OrgId,
                UName = result.Data.UserName,
                AgName = result.Data.OrgName,
                Role = result.Data.OrgId > 0 ? UserRole.Agent : UserRole.User,
            };
            // When the SDK holds a current organisation, its name replaces the organisation name
            // from the user response.
            if (Jw.SDK.Xiaolu.V4.Organization.CurrentOrgaization != null)
            {
                mUser.AgName = Jw.SDK.Xiaolu.V4.Organization.CurrentOrgaization.Name;
            }
            // The organisation list is only built when the SDK holds at least one organisation;
            // otherwise `Users` keeps whatever default `MUserCache` gives it.
            if (Jw.SDK.Xiaolu.V4.Organization.Organizations != null && Jw.SDK.Xiaolu.V4.Organization.Organizations.Count > 0)
            {
                mUser.Users = new List<MUserCacheItem>();
                foreach (var o in Jw.SDK.Xiaolu.V4.Organization.Organizations)
                {
                    // Each organisation becomes one entry, with both `Agid` and `Gid` set to its
                    // id and the role derived from the id the same way as above.
                    mUser.Users.Add(new MUserCacheItem
                    {
                        Agid = o.OrgId,
                        AgName = o.Name,
                        Gid = o.OrgId,
                        Role = o.OrgId > 0 ? UserRole.Agent : UserRole.User,
                        VStatus = (EGroupVStatus)o.Status,
                    });
                }
            }
            // The mobile number is copied from the already-loaded current user, not from the
            // server response.
            mUser.Mobile = AppGlobal.CurrentUser.Mobile;
            _res.status = MyEnums.ResutStatus.Susess;

            return _res;
        }

        /// <summary>
        /// 获取当前时间
        /// </summary>
        /// <returns></returns>
        public static Result<MyModels.Soft.CurrentTime> CurrentTime()
        {
            // No exception handling here; errors from the SDK call reach the caller.
            var result = Jw.SDK.Xiaolu.V4.Soft.CurrentTime.Get();

            // Status and header are always copied; the body is null when the response carries no
            // data.
            var muserResSession = new Result<MyModels.Soft.CurrentTime>
            {
                status = result.Status,
                head = ToResultHeader(result.Header),
                body = result.Data == null ? null : new MyModels.Soft.CurrentTime
                {
                    ct = result.Data?.CurrentTime ?? DateTime.Now
                },
            };
            return muserResSession;
        }

        /// <summary>
        /// 文件PUT
        /// </summary>
        /// <returns></returns>
        public static Result<YunFileDownUrlRsp> PutSoftData(FileSoftData_SetReq softFilereq, System.IO.FileInfo fileInfo)
        {
            // Passes straight through to the file service, with no logging or exception handling;
            // the file query, size, delete and description methods below do the same.
            var result = _FileService.putSoftData(softFilereq, fileInfo);

            return result;
        }

        /// <summary>
        /// 文件查询
        /// </summary>
        /// <returns></returns>
        public static Result<iSearchData<FileSoftData_ItemRsp>> GetSoftData(FileSoftData_QueryReq postData)
        {
            var result = _FileService.getSoftData(postData);

            return result;
        }

        /// <summary>
        /// 获取容量大小
        /// </summary>
        /// <returns></returns>
        public static Result<FileSoftDataLength_Rsp> GetSoftDataLength(FileSoftDataLength_Req postData)
        {
            var result = _FileService.getSoftDataLength(postData);

            return result;
        }

        /// <summary>
        /// 文件删除
        /// </summary>
        /// <returns></returns>
        public static Result DelSoftDataFile(FileSoftData_DelReq postData)
        {
            var result = _FileService.delSoftDataFile(postData);

            return result;
        }

        /// <summary>
        /// 更改文件描述
        /// </summary>
        /// <returns></returns>
        public static Result UpdateSoftDataDesc(FileSoftDataDescriptEdit_Req postData)
        {
            var result = _FileService.updateSoftDataDesc(postData);

            return result;
        }

        /// <summary>
        /// 验证重登陆
        /// </summary>
        /// <param name="un"></param>
        /// <param name="up"></param>
        /// <returns></returns>
        public static bool ValidResetUserLogin(string un, string up)
        {
            try
            {
                //验证token
                var userRes = Jw.SDK.Xiaolu.V4.User.GetUser();

                // If the current session is still valid, no login is attempted.
                if (userRes.Status == MyEnums.ResutStatus.Susess)
                {
                    return true;
                }

                // With no stored credentials a login cannot be attempted, so the session counts as
                // invalid.
                if (string.IsNullOrEmpty(un) || string.IsNullOrEmpty(up))
                    return false;

                //重登陆
                var logRes = Jw.SDK.Xiaolu.V4.Logon.Login(new Jw.SDK.Xiaolu.V4.LoginInfo
                {
                    UserName = un,
                    Password = up
                });

                // After a successful login the previously selected organisation is restored from
                // the current user's group id. The switch result is not checked, and if there is
                // no current user the method returns false even though the login succeeded.
                if (logRes.Status == MyEnums.ResutStatus.Susess)
                {
                    if (AppGlobal.CurrentUser != null)
                    {
                        Jw.SDK.Xiaolu.V4.Organization.SwitchOrganization(AppGlobal.CurrentUser.Gid);

                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any exception counts as a failed validation.
                CommonLog.ServicesAPI.Print.Error("重登陆验证", ex);
                return false;
            }
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        /// <returns></returns>
        public static Result SendMsg(MyModels.User.SendSms sms)
        {
            // Sends the SMS to the given mobile number with the message type from `ST`.
            var sendRsp = Jw.SDK.Xiaolu.V4.Send.SendSms(sms.Mob, sms.ST);

            // Any non-success status is reported as `Error`, but the server header is kept so the
            // caller can show its message.
            if (sendRsp.Status == MyEnums.ResutStatus.Susess)
                return new Result { status = MyEnums.ResutStatus.Susess };
            else
                return new Result
                {
                    status = MyEnums.ResutStatus.Error,
                    head = ToResultHeader(sendRsp.Header)
                };
        }

        /// <summary>
        /// 修改账戶密碼
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="code"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public static Result EditPwd(
            string mobile,
            string code,
            string newPassword)
        {
            // Sets a new password using the SMS code; as with `SendMsg`, failures collapse to
            // `Error` with the server header kept.
            var editPwd = Jw.SDK.Xiaolu.V4.Password.EditPasswordUsingSmsCode(mobile, code, newPassword);

            if (editPwd.Status == MyEnums.ResutStatus.Susess)
                return new Result { status = MyEnums.ResutStatus.Susess };
            else
                return new Result
                {
                    status = MyEnums.ResutStatus.Error,
                    head = ToResultHeader(editPwd.Header)
                };
        }

        /// <summary>
        /// 2 办证产品生效账户
        /// </summary>
        public static Result
            ActiveBidAcc(MyModels.User.AccAdd postData)
        {
            // Looks up the inner account id in the current platform's account map; if there is
            // none, `NotExist` is returned and nothing is posted.
            var accInnerId = AppGlobal.CurrPlatAllAccounts[postData.Aid]?.AccountInnerId;

            if (accInnerId == null)
                return new Result { status = MyEnums.ResutStatus.NotExist };

            // Activates the single account under this app id, using the same model shape that
            // `DeleteProductAcc` uses for removal.
            var payMod = new Jw.SDK.Xiaolu.V4.App.Account.PostModel
            {
                AppId = AppType,
                AccountIds = new List<long> { accInnerId.Value }
            };

            var rHead = Jw.SDK.Xiaolu.V4.App.Account.Post(payMod);

            if (rHead.Status != MyEnums.ResutStatus.Susess)
            {
                // On failure the server code is logged, and the V4 status and header are passed
                // through.
                CommonLog.ServicesAPI.Print.Error("生效账户" + rHead.Header.Code);

                return new Result
                {
                    status = rHead.Status,
                    head = ToResultHeader(rHead.Header),
                };
            }

            // Success also carries the converted server header.
            return new Result
            {
                status = MyEnums.ResutStatus.Susess,
                head = ToResultHeader(rHead.Header),
            };
        }

        /// <summary>
        /// 全部账户权限
        /// </summary>
        /// <param name="platid"></param>
        /// <param name="proid"></param>
        /// <returns></returns>
        public static Result<List<AccPerItem>>
            AccPerList(long platid, long proid)
        {
            // Queries account permissions for the given platform and product ids; the result is
            // returned untouched.
            var rst_acc = _PerService.AccPerList(
                    new AccPerList
                    {
                        Plat = platid,
                        ProId = proid
                    });

            return rst_acc;
        }

        /// <summary>
        /// 用户权限 
        /// </summary> 
        public static Result
            UserPerActive(long proid)
        {
            // The product id is narrowed to `int` for the request.
            var rst_acc = _PerService.UserPerActive(
                    new UserPerActive
                    {
                        Proid = (int)proid
                    });

            return rst_acc;
        }

        /// <summary>
        /// 账户授权生效
        /// </summary> 
        public static Result
            AccperActive(AccPerActive accper)
        {
            // Thin pass-through; `AccPerFee` below follows the same pattern.
            var rst_acc = _PerService.AccperActive(accper);

            return rst_acc;
        }

        /// <summary>
        /// 账户授权权限手续费
        /// </summary>
        public static Result
            AccPerFee(AccPerFee accper)
        {
            var rst_acc = _PerService.AccPerFee(accper);

            return rst_acc;
        }

        /// <summary>
        /// 添加代理账户
        /// </summary>
        /// <param name="postData">添加参数</param>
        /// <returns></returns>
        public static Result<ResAccAdds>
            AddAgentAcounts(MyModels.User.AccAdds postData)
        {
            // The accounts are added in one batch call first; if that fails, no permission
            // activation is attempted.
            var res = _UserService.AccAdds(postData);

            if (res.status != ResutStatus.Susess)
            {
                CommonLog.ServicesAPI.Print.Error("添加代理账户 错误 " + res.GetFirstErroMsg());
                return res;
            }

            // A separate `PerService` instance is created here instead of using the shared one.
            var api_per = new PerService();

            // Activates SM/BidShenma permission for each added account in order and stops at the
            // first failure. Earlier activations are not undone, and the batch result keeps its
            // body while taking the failing status and header.
            foreach (var m in postData.Accs)
            {
                var rst_acc = api_per.AccperActive(new AccPerActive
                {
                    Aid = m.Aid,
                    Plat = EPlatform.SM,
                    Proid = EProduct.BidShenma
                });

                if (rst_acc.status != ResutStatus.Susess)
                {
                    CommonLog.ServicesAPI.Print.Error("添加代理账户权限 错误 " + rst_acc.GetFirstErroMsg());

                    res.status = rst_acc.status;
                    res.head = rst_acc.head;

                    return res;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns OAuth token data for a current account, refreshing it when a required field is
        /// empty, or null if the account is unknown or an exception occurs.
        /// </summary>
        public static Jw.SDK.Xiaolu.V4.OAuth.Token.TokenData
            GetTokenData(long accountId)
        {
            try
            {

                // The account must be present in the current accounts held by `AppGlobal`; its
                // `TokenOpenId` identifies the token.
                var model_BidAcc = AppGlobal.GetCurrentAccount(accountId);

                if (null == model_BidAcc)
                    return null;

                var token_result = Jw.SDK.Xiaolu.V4.OAuth.Token.Get(model_BidAcc.TokenOpenId);

                // A failed or empty token response is logged with its header serialised as JSON,
                // ignoring nulls.
                if (token_result.Status != MyEnums.ResutStatus.Susess || token_result.Data == null)
                    BidShenmaLog.Common.Print.Error("获取token "
                        + token_result.Status + " "
                        + MyJson.SerializeObjectIgnoreNull(
                            token_result.Header, null));

                // A refresh is triggered when the password is empty, or when the auth type is 2
                // and the agent name is empty. For example, AuthType 2 with password "x" and agent
                // name "" is refreshed, while AuthType 1 with a non-empty password is returned
                // as-is.
                if (string.IsNullOrEmpty(token_result.Data.Password)
                    || (token_result.Data.AuthType == 2 && string.IsNullOrEmpty(token_result.Data.AgentName)))
                {
                    // The refresh sends back the union id, name, password and access token taken
                    // from the token just fetched.
                    var token_result2 = Jw.SDK.Xiaolu.V4.OAuth.Token.Fresh(
                                model_BidAcc.TokenOpenId, new Jw.SDK.Xiaolu.V4.OAuth.Token.FreshModel
                                {
                                    UnionId = token_result.Data.UnionId,
                                    Name = token_result.Data.Name,
                                    Password = token_result.Data.Password,
                                    AccessToken = token_result.Data.AccessToken
                                });

                    if (token_result2.Status != MyEnums.ResutStatus.Susess || token_result2.Data == null)
                        BidShenmaLog.Common.Print.Error("获取token2 "
                            + token_result2.Status + " "
                            + MyJson.SerializeObjectIgnoreNull(
                                token_result2.Header, null));

                    // The refreshed data is returned even when the refresh failed (that case is
                    // logged), so the result can be null.
                    return token_result2.Data;
                }

                return token_result.Data;
            }
            catch (Exception ex)
            {
                // Any exception yields null.
                CommonLog.ServicesAPI.Print.Error("新浪token错误", ex);
                return null;
            }
        }

        /// <summary>
        /// Converts a V4 header into a V2 header: `Code` maps to `s`, `Msg` to `des` and `Opr` to
        /// `opr`. A null input gives null, so results built from a missing header carry a null
        /// `head`.
        /// </summary>
        private static Jwsem.MainSDK.V2.ResultHeader ToResultHeader(Jw.SDK.Xiaolu.V4.ResultHeader header)
        {
            if (null == header) return null;
            return new Jwsem.MainSDK.V2.ResultHeader
            {
                s = header.Code,
                des = header.Msg,
                opr = header.Opr
            };
        }
    }
}
