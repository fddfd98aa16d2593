using System;
using System.Collections.Generic;
using System.Linq;
using Jw.Common;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.DetailPermission;
using Jwsem.MainSDK.V2.MyModels.Soft;
using Jwsem.MainSDK.V2.MyModels.User;
using Pro.Bidding.Model.Common;
using Pro.Common;
using Xiaolu = Jw.SDK.Xiaolu.V4;

namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 搜狗竞价用到的用户服务：权限、账户列表、服务器时间、账户密码、微信告警，以及账户的颜色标签。
    /// 每个调用自己记录失败并回传失败的结果，不抛出异常。
    /// </summary>
    public class APIServiceV2
    {
        private static readonly Jwsem.MainSDK.V2.Api.UserService userService = new Jwsem.MainSDK.V2.Api.UserService();

        /// <summary>
        /// 当前用户在这个产品上的权限（起止日期与竞价权限明细）。
        /// </summary>
        public static Result<Xiaolu.Permission.Data<PermissionBid>> GetPermissions(EProduct eProductType)
        {
            var ret = new Result<Xiaolu.Permission.Data<PermissionBid>>();
            try
            {
                var rsp = Xiaolu.Permission.Get<PermissionBid>((int)eProductType);
                ret.status = rsp.Status;
                ret.head = ToHeader(rsp.Header);
                if (rsp.Status != ResutStatus.Susess)
                {
                    BidSogouLog.Common.Print.Error("获取权限失败：" + ret.GetFirstErroMsg());
                    return ret;
                }
                ret.body = rsp.Data;
                return ret;
            }
            catch (Exception ex)
            {
                BidSogouLog.Common.Print.Error("获取权限", ex);
                return Busy(ret);
            }
        }

        /// <summary>
        /// 用户在这些平台上的推广账户（组织用户只得到分给自己的账户）。product 为 None 时不按产品筛选。
        /// </summary>
        public static Result<List<ResAccList>> GetAccList(EProduct product, params EPlatform[] plats)
        {
            var ret = new Result<List<ResAccList>>();
            try
            {
                var rsp = Xiaolu.Account.GetAccListResult(product, plats);
                ret.status = rsp.Status;
                ret.head = ToHeader(rsp.Header);
                if (rsp.Status != ResutStatus.Susess)
                {
                    BidSogouLog.Common.Print.Error("获取账户列表失败：" + ret.GetFirstErroMsg());
                    return ret;
                }
                ResPers product0 = AppGlobal.CurrentUserProduct;
                ret.body = (rsp.Data ?? new List<Xiaolu.Account.GetAccountData>())
                    .Where(d => !Xiaolu.User.IsOrgUser || (d.BelongUsers != null && d.BelongUsers.Any(u => u.UserId == Xiaolu.User.UId)))
                    .Select(d => new ResAccList
                    {
                        Id = d.AccountInnerId,
                        Aid = d.AccountKey.ToLong(),
                        AName = d.AccountName,
                        LName = d.AccountName,
                        ARole = (AccRole)d.AccountRole,
                        PType = AccPerType.Effective,
                        Proid = product == EProduct.None ? AppGlobal.EProductType : product,
                        Plat = (EPlatform)d.PlatformId,
                        ParId = d.ParId,
                        ParName = d.ParName,
                        Status = d.AuthStatus,
                        ANote = d.Descript,
                        TokenOpenId = d.TokenId,
                        BDate = product0 == null ? DateTime.Now.Date : product0.BDate,
                        EDate = product0 == null ? DateTime.Now.Date.AddYears(1) : product0.EDate
                    }).ToList();
                return ret;
            }
            catch (Exception ex)
            {
                BidSogouLog.Common.Print.Error("获取账户列表", ex);
                return Busy(ret);
            }
        }

        /// <summary>
        /// 服务器的当前时间。
        /// </summary>
        public static Result<CurrentTime> CurrentTime()
        {
            var ret = new Result<CurrentTime>();
            try
            {
                var rsp = Xiaolu.Soft.CurrentTime.Get();
                ret.status = rsp.Status;
                ret.head = ToHeader(rsp.Header);
                if (rsp.Data != null) ret.body = new CurrentTime { ct = rsp.Data.CurrentTime };
                return ret;
            }
            catch (Exception ex)
            {
                BidSogouLog.Common.Print.Error("获取服务器时间", ex);
                return Busy(ret);
            }
        }

        /// <summary>
        /// 服务端为这个推广账户保存的密码；取不到时为 null。
        /// </summary>
        public static string GetPassword(long accountId)
        {
            try
            {
                MBidAccount account = AppGlobal.GetCurrentAccount(accountId);
                if (account == null || string.IsNullOrEmpty(account.TokenOpenId)) return null;
                var rsp = Xiaolu.OAuth.Token.Get(account.TokenOpenId);
                if (rsp.Status != ResutStatus.Susess || rsp.Data == null)
                {
                    BidSogouLog.Common.Print.Error("获取账户密码失败：" + accountId + " " + rsp.Status);
                    return null;
                }
                return rsp.Data.Password;
            }
            catch (Exception ex)
            {
                BidSogouLog.Common.Print.Error("获取账户密码", ex);
                return null;
            }
        }

        /// <summary>
        /// 发一条微信告警。
        /// </summary>
        public static Result SendWarnNotice(Weixin_WarnNotice notice)
        {
            try
            {
                Result ret = userService.SendNotice(notice);
                if (ret.status != ResutStatus.Susess)
                    BidSogouLog.Common.Print.Error("发送微信告警失败：" + ret.GetFirstErroMsg());
                return ret;
            }
            catch (Exception ex)
            {
                BidSogouLog.Common.Print.Error("发送微信告警", ex);
                return Busy(new Result());
            }
        }

        /// <summary>
        /// 推广账户在搜狗平台上的颜色标签。
        /// </summary>
        public static Jwsem.sogouapi.Common.ApiResult<List<Jwsem.sogouapi.Model.ColorTagType>> GetOnlineTabs(long accountId)
        {
            try
            {
                return new Jwsem.sogouapi.Api.ColorTagService(AppGlobal.GetAuthHeader(accountId)).getColorTags();
            }
            catch (Exception ex)
            {
                BidSogouLog.Common.Print.Error("获取线上标签", ex);
                return null;
            }
        }

        private static ResultHeader ToHeader(Xiaolu.ResultHeader header)
        {
            if (header == null) return null;
            return new ResultHeader { s = header.Code, des = header.Msg };
        }

        private static T Busy<T>(T ret) where T : Result
        {
            ret.status = ResutStatus.Error;
            ret.head = new ResultHeader { s = (int)ResutStatus.Error, des = "服务器忙，请稍候" };
            return ret;
        }
    }
}
