/*
 * Wraps calls to the Jwsem SDK's V2 user, soft and account services, plus a few calls through
 * Jwsem.MainSDK.Api.UserService, and returns them to the Sogou bidding client as Result<T> values
 * or plain lists and strings. Most methods build an SDK request, compare the returned status with
 * OK, log failures through CommonLog.ServicesAPI and copy response fields into
 * Jwsem.MainSDK.Models types. The three V2 service objects are static and shared by every call.
 * UpdateUserRight chains GetInfo and GetPermissions and stores the outcome in AppGlobal.
 * GetWeixinCodeURL keeps a process-wide cache of link responses.
 */
using System;
using Pro.Common;
using Jwsem.MainSDK;
using Jwsem.MainSDK.Api;
using Jwsem.MainSDK.Models;
using System.Collections.Generic;
using Pro.Common.Log;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.MainSDK.V2.MyModels.Acc;
using Jwsem.MainSDK.V2.Common;
using System.Runtime.CompilerServices;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Jw.Common;


namespace Pro.BidSogou.Common
{

    /// <summary>
    /// Static facade with no instance state of its own; everything shared lives in the static
    /// service fields and the link cache below.
    /// </summary>
    public class APIServiceV2
    {
        /// <summary>
        /// One instance of each V2 service is created when the class is first used and then reused
        /// by every method here, so no method passes or disposes its own V2 client.
        /// </summary>
        static Jwsem.MainSDK.V2.Api.UserService userService = new Jwsem.MainSDK.V2.Api.UserService();
        static Jwsem.MainSDK.V2.Api.SoftService softService = new Jwsem.MainSDK.V2.Api.SoftService();
        static Jwsem.MainSDK.V2.Api.AccService accService = new Jwsem.MainSDK.V2.Api.AccService();
        /// <summary>
        /// Asks for the permissions of exactly one product and returns the first body entry, mapped
        /// into ResPermissions. Its Details value is also parsed as JSON into the PermissionBid out
        /// parameter. The out value stays null whenever the result is not OK, because it is
        /// assigned only after the mapping succeeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Result<ResPermissions> GetPermissions(EProduct eProductType, out Jwsem.MainSDK.Models.DetailPermission.PermissionBid mBidPermission)
        {
            // An out parameter must be assigned before any return, including the early error
            // return and the catch path.
            mBidPermission = null;
            Result<ResPermissions> mret = new Result<ResPermissions>();
            try
            {
                GetPers args = new GetPers()
                {
                    Proids = new EProduct[] { eProductType },
                };
                var v2ret = userService.GetPermissions(args);
                // On a non-OK status only Status is copied over. Body stays null and the server's
                // status text goes to the log, not to the result header.
                if (v2ret.status != Jwsem.MainSDK.V2.MyEnums.ResutStatus.OK)
                {
                    mret.Status = v2ret.status;
                    CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del1() + v2ret.head.s);
                    return mret;
                }
                // Only one product was requested, so only index 0 is read. An empty body throws
                // here, and the catch turns that into an error result.
                var permission = v2ret.body[0];
                var mResPermissions = new ResPermissions()
                {
                    BDate = permission.BDate,
                    CDate = permission.CDate,
                    Details = permission.Details,
                    EDate = permission.EDate,
                    PerId = permission.PerId,
                    PerName = permission.PerName,
                    PerType = permission.PerType,
                    PName = permission.ProName,
                    ProId = permission.ProId,
                    UT = permission.UType,

                };
                // Details is serialized to text and parsed again into PermissionBid. A null
                // Details throws and, like a parse failure, ends in the catch with an error
                // result.
                mBidPermission = MyJson.Deserialize<Jwsem.MainSDK.Models.DetailPermission.PermissionBid>(permission.Details.ToString());
                mret.Status = EResutStatus.OK;
                mret.Body = mResPermissions;
                return mret;
            }
            catch (Exception ex)
            {
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del2(), ex);
                mret.Status = EResutStatus.error;
                mret.Header = new ResutHeader() { Status = EResutStatus.error, Desc = IgnoreFlag.Instance.del4() };
                return mret;
            }
        }


        /// <summary>
        /// Sends the caller's Rule and RuleOut to the soft service's AppSetSogou call and returns
        /// only the T and K fields of the reply as a ResToken.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Result<ResToken> GetPlatToken(UserPlatToken userPlatToken)
        {
            Result<ResToken> mret = new Result<ResToken>();
            try
            {
                AppSGReq asReq = new AppSGReq()
                {
                    Rule =userPlatToken.Rule,
                    RuleOut = userPlatToken.RuleOut,
                };
                // Failures before this point also end in the catch, for example a null
                // userPlatToken.
                var v2ret = softService.AppSetSogou(asReq);
                if (v2ret.status != Jwsem.MainSDK.V2.MyEnums.ResutStatus.OK)
                {
                    mret.Status = v2ret.status;
                    CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del1()+v2ret.head.s);
                    return mret;
                }
                 var tkst = v2ret.body;
                mret.Status = EResutStatus.OK;
                mret.Body = new ResToken()
                {
                    T=tkst.T,
                    K=tkst.K
                };
                return mret;
            }
            catch (Exception ex)
            {
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del2(), ex);
                mret.Status = EResutStatus.error;
                mret.Header = new ResutHeader() { Status = EResutStatus.error, Desc = IgnoreFlag.Instance.del4() };
                return mret;
            }
        }

        /// <summary>
        /// Lists accounts for one platform and one product through the V2 AccList call. Each entry
        /// is copied field by field into ResGetAccList; for example Aid becomes AccID, ParId
        /// becomes PA_ID, and LPwd becomes Pwd.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result<List<ResGetAccList>> GetAccList(EPlatform ePlatType, EProduct eProType)
        {
            Result<List<ResGetAccList>> mret = new Result<List<ResGetAccList>>();

            try
            {
                AccList args = new AccList()
                {
                    Plats = new System.Collections.Generic.List<EPlatform>() { ePlatType },
                    Proids = new System.Collections.Generic.List<EProduct>() { eProType }
                };
                var v2ret = userService.AccList(args);
                if (v2ret.status != Jwsem.MainSDK.V2.MyEnums.ResutStatus.OK)
                {
                    mret.Status = v2ret.status;
                    CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.AccList1() + v2ret.head.s);
                    return mret;
                }
                var list = new List<ResGetAccList>();
                // A null body yields an empty list rather than a null Body, so callers can iterate
                // the result directly.
                if (v2ret.body != null)
                {
                    foreach (var item in v2ret.body)
                    {
                        var mdata = new ResGetAccList()
                        {
                            AccessToken = item.AToken,
                            AccID = item.Aid,
                            AccName = item.AName,
                            AppKey=item.AppKey,
                            ARole = item.ARole,
                            LName = item.LName,
                            Id = item.Id,
                            PA_ID = item.ParId,
                            PA_Name = item.ParName,
                            Pwd = item.LPwd,
                            Platform = item.Plat,
                            ProType = item.Proid,
                        };
                        list.Add(mdata);
                    }
                }
                // On this path Status is not assigned; the result carries whatever default
                // Result<T> gives it.
                mret.Body = list;
                return mret;
            }
            catch (Exception ex)
            {
                Pro.Common.Log.CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del2(), ex);
                mret.Status = EResutStatus.error;
                mret.Header = new ResutHeader() { Status = EResutStatus.error, Desc = IgnoreFlag.Instance.del4() };
                return mret;
            }
        }

        /// <summary>
        /// Creates one account with Plat fixed to Sogou and Proid fixed to SogouBidding, whatever
        /// the caller's data holds. There is no try/catch here, so exceptions thrown by AccAdd
        /// reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Result<ResGetAccList> AddAcount(UserAccAdd postData)
        {
            Result<ResGetAccList> mret;
          var v2ret=  userService.AccAdd(new Jwsem.MainSDK.V2.MyModels.User.AccAdd() {
                Aid = postData.AccID,
                AName = postData.AccName,
                LName = postData.LName,
                LPwd = postData.Pwd,
                Plat = EPlatform.Sogou,
                Proid = EProduct.SogouBidding
            });
            if (v2ret.status != Jwsem.MainSDK.V2.MyEnums.ResutStatus.OK)
            {
                // Unlike the getters above, a failure here fills Header with one ResutFalure
                // carrying the server's code (head.s) and description (head.des), so the caller
                // can show the reason.
                mret = new Result<ResGetAccList>
                {
                    Status = v2ret.status,
                    Header = new ResutHeader { Falures = new[] { new ResutHeader.ResutFalure { Code = v2ret.head.s, Mess = v2ret.head.des } }, Status = EResutStatus.error }
                };
                CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del5() + v2ret.head.s);
                return mret;
            }
            // The returned account is built from the request, not from the server reply. Its role
            // is always father, and Id and AccessToken are not set.
            mret = new Result<ResGetAccList>
            {
                Status = EResutStatus.OK,
                Header = new ResutHeader { Status = EResutStatus.OK },
                Body = new ResGetAccList { AccID = postData.AccID, AccName = postData.AccName, ARole = Jwsem.MainSDK.V2.AccRole.father, LName = postData.LName, Platform = EPlatform.Sogou, Pwd = postData.Pwd }
            };
            return mret;
        }

        /// <summary>
        /// Same request shape and error handling as AddAcount, but sent to AccEdit. On success
        /// there is no body, only an OK status and header.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Result<object> EditAcount(UserAccEdit postData)
        {
            var mret = new Result<object>();
            var v2ret = userService.AccEdit(new Jwsem.MainSDK.V2.MyModels.User.AccAdd()
            {
                Aid = postData.AccID,
                AName = postData.AccName,
                LName = postData.LName,
                LPwd = postData.Pwd,
                Plat = EPlatform.Sogou,
                Proid = EProduct.SogouBidding
            });
            if (v2ret.status != Jwsem.MainSDK.V2.MyEnums.ResutStatus.OK)
            {
                mret = new Result<object>
                {
                    Status = v2ret.status,
                    Header = new ResutHeader { Falures = new[] { new ResutHeader.ResutFalure { Code = v2ret.head.s, Mess = v2ret.head.des } }, Status = EResutStatus.error }
                };
                CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del5() + v2ret.head.s);
                return mret;
            }
            mret = new Result<object>
            {
                Status = EResutStatus.OK,
                Header = new ResutHeader { Status = EResutStatus.OK }
            };
            return mret;
        }

        /// <summary>
        /// Deletes a single account by wrapping its AccID in a one-element list, again scoped to
        /// Sogou and SogouBidding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Result<object> DeleteAcount(UserAccDelete postData)
        {
            var mret = new Result<object>();
            var v2ret = userService.AccDelete(new Jwsem.MainSDK.V2.MyModels.User.AccDelete()
            {
                Accids = new System.Collections.Generic.List<long>() { postData.AccID },
                Plat = EPlatform.Sogou,
                Proid = EProduct.SogouBidding
            });
            if (v2ret.status != Jwsem.MainSDK.V2.MyEnums.ResutStatus.OK)
            {
                mret = new Result<object>
                {
                    Status = v2ret.status,
                    Header = new ResutHeader { Falures = new[] { new ResutHeader.ResutFalure { Code = v2ret.head.s, Mess = v2ret.head.des } }, Status = EResutStatus.error }
                };
                CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del7() + v2ret.head.s);
                return mret;
            }
            mret = new Result<object>
            {
                Status = EResutStatus.OK,
                Header = new ResutHeader { Status = EResutStatus.OK }
            };
            return mret;
        }

        /// <summary>
        /// Fetches the account list through Jwsem.MainSDK.Api.UserService, a fresh instance per
        /// call, filtered by platform only; eProType is not sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Result<List<ResGetAccList>> GetAccListV1(EPlatform ePlatType, EProduct eProType)
        {
            var nv1Service = new Jwsem.MainSDK.Api.UserService();
            var mret = nv1Service.GetAccList(new EPlatform[] { ePlatType });
            // A failed result is returned unchanged, header included.
            if (mret.Status != EResutStatus.OK) return mret;
            var tlist = mret.Body;
            if (tlist == null) tlist = new List<ResGetAccList>();

            // On success a new Result is returned holding only Status and Body, so the header of
            // the service reply is not carried over.
            return new Result<List<ResGetAccList>>() { Status = EResutStatus.OK, Body = tlist };
        }

        /// <summary>
        /// Thin pass-through: the service result is returned as is, with no status check and no
        /// logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Result<List<ResGetAccList>> GetAccListHistory(EPlatform platform)
        {
            var nv1Service = new Jwsem.MainSDK.Api.UserService();
            var mret = nv1Service.GetAccListHistory(new EPlatform[] { platform });
            return mret;
        }


        /// <summary>
        /// Logs in to the platform by storing the session ID and access token in ApiConfigSet and
        /// then calling GetInfo. The session must be set first, because the UserService created
        /// below reads it rather than taking it as an argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Result<ResGetInfo> PlatformLogin(ResSessionDescript muserResSession)
        {
            ApiConfigSet.SetSessionId(muserResSession.SessionID, muserResSession.Accesstoken);
            // This local userService is the Jwsem.MainSDK.Api type and hides the static V2 field
            // of the same name inside this method.
            var userService = new UserService();
            var userInfo = userService.GetInfo();
            // All three branches return the same userInfo; only the logging differs. A
            // TokenTimeout gets its own message, and other failures log the first error text.
            if (userInfo.Status != EResutStatus.OK)
            {
                if (userInfo.Status == EResutStatus.TokenTimeout)
                {
                    CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del9());
                    return userInfo;
                }
                CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del10() + userInfo.GetFirstErroMsg());
                return userInfo;
            }
            return userInfo;


        }

        /// <summary>
        /// Gets a token for the given app key and account through the V2 account service. The
        /// current user's Id is sent along, so a logged-in user is required.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static Result<ResSMToken> ShenmaTokens(string appkey, long accountid)
        {
            var mret = new Result<ResSMToken>();
            // With no current user, an error result is returned without calling the service.
            if (AppGlobal.CurrentUser==null)
            {
                mret.Status = EResutStatus.error;
                CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del11());
                return mret;
            }
            var userId = AppGlobal.CurrentUser.Id;
            var args = new GetTokenSM() { ak = appkey, accid = accountid, userid = userId };
            var v2ret = accService.GetTokenShenma(args);
            if (v2ret.status != ResutStatus.OK)
            {
                mret.Status = v2ret.status;
                CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del12() + v2ret.head.s);
                return mret;
            }
            var token = v2ret.body;
            // Aid comes from the accountid argument, while AppKey and AT come from the reply.
            ResSMToken smToken = new ResSMToken { Aid = accountid, AppKey = token.ak, AT = token.at };
            mret.Status = EResutStatus.OK;
            mret.Body = smToken;
            return mret;
        }

        /// <summary>
        /// Refreshes the product and bid permissions stored in AppGlobal and returns true only when
        /// every step succeeds. Exceptions are logged and turned into false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool UpdateUserRight()
        {
            try
            {
                var userService = new UserService();
                // The local UserService here is also the Jwsem.MainSDK.Api type, not the static V2
                // field.
                var resInfo = userService.GetInfo();
                // A failed GetInfo, or one with a null body, falls through to the final return
                // false without touching AppGlobal.
                if (resInfo.Status == EResutStatus.OK && resInfo.Body != null)
                {
                    Jwsem.MainSDK.Models.DetailPermission.PermissionBid mbidPermission = null;
                    var permissionBid = GetPermissions(EProduct.SogouBidding, out mbidPermission);
                    if (permissionBid.Status != EResutStatus.OK) return false;

                    // VaildProductDate and the current user's product are updated before the
                    // PermissionBid null check. A false return from the next check can therefore
                    // still leave these two values changed.
                    AppGlobal.VaildProductDate = DateTime.Now;
                    AppGlobal.SetCurrentUserProduct(permissionBid.Body);

                    if (mbidPermission == null) return false;
                    // The bid permission is stored together with the Sogou account total taken
                    // from the user info, GetPerAccTotalCountByPT(EPlatform.Sogou).
                    AppGlobal.SetPermissionBid(mbidPermission, resInfo.Body.GetPerAccTotalCountByPT(EPlatform.Sogou));
                    return true;
                }
            }
            catch (Exception ex)
            {
                CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del13(), ex);
                return false;
            }
            return false;
        }


        /// <summary>
        /// Returns the About entries for SogouBidding. A non-OK status or an exception yields a new
        /// empty list, while a successful reply's body is returned exactly as received.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static List<AboutData> SoftAboutUs()
        {
            var tlist = new List<AboutData>();
            try
            {
                var v2about = new About() { proid = EProduct.SogouBidding };
                var v2ret = softService.About(v2about);
                if (v2ret.status != Jwsem.MainSDK.V2.MyEnums.ResutStatus.OK)
                {
                    CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del14() + v2ret.head.s);
                    return new List<AboutData>();
                }
                return v2ret.body;
            }
            catch (Exception ex)
            {
                CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del15(), ex);
                return tlist;
            }
        }

        /// <summary>
        /// Process-wide cache of WeChat code link responses, filled only by GetWeixinCodeURL and
        /// never cleared here.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, getWeixinCodeLinkRsp> resultCacheList = new System.Collections.Generic.Dictionary<string, getWeixinCodeLinkRsp>();
        /// <summary>
        /// Returns the link URL for a function code, using the cache first and calling
        /// getWeixinImage only on a miss. Any failure, including a null AppGlobal.CurrentUser,
        /// yields an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static string GetWeixinCodeURL(Jwsem.MainSDK.V2.MyEnums.EFunCode eFunCode)
        {
            try
            {
                getWeixinCodeLinkReq wxreq = new getWeixinCodeLinkReq();
                wxreq.uid = AppGlobal.CurrentUser.Id;
                wxreq.pid = Jwsem.MainSDK.EProduct.SogouBidding;
                // mid and fid are sent as the decimal text of the enum's underlying value.
                wxreq.mid = ((long)Jwsem.MainSDK.V2.MyEnums.EMiddleCode.Index).ToString();
                wxreq.fid = ((long)eFunCode).ToString();
                wxreq.cid = Jwsem.MainSDK.V2.Common.ApiConfigSet.GetComputerKey();
                wxreq.osid = Jwsem.MainSDK.V2.Common.ApiConfigSet.GetOSKey();
                wxreq.sv = AppGlobal.ProgramVersion;
                // The cache key is uid, mid and fid joined as text. mid is always Index, so in practice
                // there is one entry per user and function code. cid, osid and sv are not part of the
                // key, so one cached link serves every later call in the process for that user and code.
                var mkey = wxreq.uid + "_" + wxreq.mid + wxreq.fid;
                var hasCache = resultCacheList.ContainsKey(mkey);
                // For example, user Id 42 calling twice with the same eFunCode builds the same key
                // both times. The second call returns the stored url without calling the service.
                if (hasCache)
                {
                    return resultCacheList[mkey].url;
                }
                else
                {
                    var v2ret = softService.getWeixinImage(wxreq);
                    // Only successful replies with a body are cached. After a failure the method
                    // returns an empty string, and the next call asks the service again.
                    if (v2ret.status == Jwsem.MainSDK.V2.MyEnums.ResutStatus.OK && v2ret.body != null)
                    {
                        resultCacheList[mkey] = v2ret.body;
                        return resultCacheList[mkey].url;
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                CommonLog.ServicesAPI.Print.Error(IgnoreFlag.Instance.del16(), ex);
                return string.Empty;
            }
        }


    }


}
