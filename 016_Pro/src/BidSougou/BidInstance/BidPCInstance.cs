/*
 * Reads a keyword's live ad ranking on the PC device and checks a keyword's current price and
 * status through the Sogou CPC API, reporting each outcome as a BidEnum.ECompleteStatus instead of
 * throwing. GetAdPostionWebManager resolves the region, tests its proxy and then sends an MQueue
 * request through TQueueGetPreview until a usable result page comes back, from which our own and
 * rivals' positions are taken. GetVerifyKeyword fetches the keyword by id under the
 * AccountOperaObject lock, retries on codes accepted by IsExistValidCodes, and maps the returned
 * status code through GetStatusByCode and GetOnlineStatusByCode. Both methods check the caller's
 * MCancle flag between steps, so a cancelled job returns CancleEntringQ early. Price updates pass
 * straight to the base class.
 */
using System;
using System.Threading;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Sogou.CpcService;
using Pro.Bidding.Enum;
using Pro.Bidding.Interface;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Model.Parameter;
using Pro.BidSogou.Common;
using Pro.BidSogou.Enum;
using Pro.BidSogou.BidManager;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Common;
using Pro.Common;

namespace Pro.BidSogou.BidInstance
{
    public class BidPCInstance : BaseInstance, IBidInterface
    {
        #region 排名接口
        /// <summary>
        /// 排名管理 获取位置结果
        /// </summary>
        /// <param name="paraWebAdPostion"></param>
        /// <returns></returns>
        public override BidEnum.ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion paraWebAdPostion)
        {
            try
            {
                // The request needs the region configuration, so an unknown region code stops the
                // task with FailRegionNoExist before any network work is done.
                RegionBiddingItemSogou regionitem = RegionBiddingManager.GetRegionByCode(paraWebAdPostion.RegionCode);
                if (regionitem == null)
                {
                    BidSogouLog.BidInstance.Print.Error("GetAdPostionWebManager():地域配置不存在：" + paraWebAdPostion.RegionCode + "终止任务!");
                    return BidEnum.ECompleteStatus.FailRegionNoExist;
                }
                // The region's proxy must pass TestProxy first. If it fails, the method returns
                // FailUnkonw and does not retry.
                if (!this.TestProxy(regionitem))
                {
                    BidSogouLog.BidInstance.Print.Error("GetAdPostionWebManager():检测代理失败：" + paraWebAdPostion.RegionCode + "终止任务!");
                    return BidEnum.ECompleteStatus.FailUnkonw;
                }
                //通过队列列表获取响应信息
                MQueue bidQueue = null;
                int maxrequest = BaseInstance.MaxRequest;
                // Each thrown exception uses up one of the MaxRequest attempts. An incomplete
                // response waits two seconds and goes round the loop again.
                while (maxrequest > 0)
                {
                    try
                    {
                        // Cancellation is checked before each new request so that a cancelled job
                        // does not queue another probe.
                        if (paraWebAdPostion.MCancle.IsCancle)
                        {
                            return BidEnum.ECompleteStatus.CancleEntringQ;
                        }
                        //会话创建，所有探针继承统一keyID
                        MQueue msender = new MQueue(BidEnum.EDeviceType.DeviceType_PC, paraWebAdPostion.RegionCode, paraWebAdPostion.Keyword, paraWebAdPostion.AccountId);
                        msender.RegionItem = regionitem;
                        msender.KeywordID = paraWebAdPostion.KeywordId;
                        msender.MCancle = paraWebAdPostion.MCancle;
                        bidQueue = TQueueGetPreview.RunQueueTask(msender);
                        // The flag is checked again after RunQueueTask returns, because it may
                        // have been set while the task ran.
                        if (paraWebAdPostion.MCancle.IsCancle)
                        {
                            return BidEnum.ECompleteStatus.CancleEntringQ;
                        }
                        if (bidQueue == null)
                        {
                            Thread.Sleep(2000);
                            continue;
                        }
                        if (bidQueue.ResultBean == null)
                        {
                            Thread.Sleep(2000);
                            continue;
                        }
                        // A platform-account response counts as complete only when the raw HTML is
                        // also present. Other channel types need only ResultBean.
                        if (bidQueue.ChannelType == AccountChannelType.PlatformAccount)
                        {
                            if (string.IsNullOrEmpty(bidQueue.ResultHtml))
                            {
                                Thread.Sleep(2000);
                                continue;
                            }
                        }
                        // Leaving the loop here guarantees that bidQueue holds a non-null
                        // ResultBean.
                        break;
                    }
                    catch (Exception ex)
                    {
                        BidSogouLog.BidInstance.Print.Error("GetAdPostionWebManager()", ex);
                        // Clearing bidQueue means that a run ending on exceptions reaches the null
                        // check below instead of using a partial result.
                        bidQueue = null;
                        maxrequest--;
                        Thread.Sleep(2000);
                    }
                }
                if (bidQueue == null || bidQueue.ResultBean == null)
                {
                    BidSogouLog.BidInstance.Print.Error("GetAdPostionWebManager():未获取到响应信息！");
                    return BidEnum.ECompleteStatus.FailUnkonw;
                }
                //获取排名的位置
                MAdPostion myadpostion = BidOperation.MyAdPostionOper.GetSogouAdPostion(bidQueue.ResultBean, paraWebAdPostion.Ideaurls, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex, paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);
                myadpostion.Keyword = paraWebAdPostion.Keyword;
                // IsShowRank chooses which HTML snapshot is written: a ranking page keyed by
                // region code, or a bidding page keyed by StepIndex.
                if (paraWebAdPostion.IsShowRank)
                {
                    myadpostion.FileHtml = BidOperation.MyHtmlFileOper.WriteRank(bidQueue, paraWebAdPostion.RegionCode.ToString());
                }
                else
                {
                    myadpostion.FileHtml = BidOperation.MyHtmlFileOper.WriteBid(bidQueue, paraWebAdPostion.StepIndex);
                }
                // When no rival URLs are given, the rival position and ranking fields are left
                // unset.
                if (paraWebAdPostion.Rivalurls != null && paraWebAdPostion.Rivalurls.Count > 0)
                {
                    //获取竞争对手的位置
                    MAdPostion myRivaladpostion = BidOperation.MyAdPostionOper.GetSogouAdPostion(bidQueue.ResultBean, paraWebAdPostion.Rivalurls, paraWebAdPostion.IsSecoundURL, paraWebAdPostion.ContentRegex, paraWebAdPostion.IsContentRegex, paraWebAdPostion.RegexType);
                    myadpostion.RivalsPostion = myRivaladpostion.Postion;
                    myadpostion.RivalsRanking = myRivaladpostion.Ranking;
                }
                //保存结果
                paraWebAdPostion.ResultPostion = myadpostion.Copy();
                return BidEnum.ECompleteStatus.Success;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("GetAdPostionWebManager()", ex);
                return BidEnum.ECompleteStatus.FailUnkonw;
            }
        }
        #endregion

        #region 核实关键词在线状态
        /// <summary>
        /// 实时核实关键词相关信息
        /// </summary>
        /// <param name="paraKeywrod"></param>
        /// <returns></returns>
        public override BidEnum.ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod)
        {
            try
            {
                // The account must be valid before any API call is made. Otherwise its own
                // BidStatus is returned unchanged.
                MBidAccount account = AccountManager.AccountToken.BidGetAccountInf.GetValidAccountInf(paraKeywrod.AccountId, false, false);
                if (account.BidStatus != BidEnum.ECompleteStatus.Success)
                {
                    return account.BidStatus;
                }
                int maxrequest = BaseInstance.MaxRequest;
                // The auth header and the service client are built once and reused on every retry.
                SogouAuthHeader auth = AppGlobal.GetAuthHeader(paraKeywrod.AccountId);
                ServiceCpc serviceCpc = new ServiceCpc(auth);
                while (maxrequest > 0)
                {
                    try
                    {
                        if (paraKeywrod.MCancle.IsCancle)
                        {
                            return BidEnum.ECompleteStatus.CancleEntringQ;
                        }
                        MyResHeader reheader = null;
                        CpcType[] arroutCpcType = new CpcType[0];
                        // Locking AccountOperaObject serializes API calls made through that
                        // object. Cancellation is checked again inside the lock, since it may have
                        // been set while waiting for the lock.
                        lock (AccountOperaObject)
                        {
                            if (paraKeywrod.MCancle.IsCancle)
                            {
                                return BidEnum.ECompleteStatus.CancleEntringQ;
                            }
                            // Only this one keyword id is requested. Rows come back through the
                            // ref array, and problems come back in the header's failures list.
                            reheader = serviceCpc.GetCpcByCpcId(new long[] { paraKeywrod.KeywordId }, 0, ref arroutCpcType);
                        }
                        // A null failures list is treated as a successful answer.
                        if (reheader.failures == null)
                        {//有数据返回
                            if (arroutCpcType == null)
                            {
                                BidSogouLog.BidInstance.Print.Error(" BidPCInstance.GetVerifyKeyword():搜索核实返回，返回关键词为空！");
                                return BidEnum.ECompleteStatus.ResFailUnkonw;
                            }
                            // Only the first element is read because a single id was requested. An
                            // empty array throws here and ends in the outer catch as
                            // ResFailUnkonw.
                            CpcType cpcType = arroutCpcType[0];
                            decimal iprice = cpcType.price.ToDecimailF2();
                            // A zero or negative price falls back to the group price. Example: an
                            // API price of 0 with GroupPrice 1.20 gives 1.20.
                            if (iprice <= 0)
                            {
                                iprice = paraKeywrod.GroupPrice;
                            }
                            short cpcQuality = MyConvert.ToShort(cpcType.cpcQuality);
                            BidEnum.ECompleteStatus eshstatus = GetStatusByCode(cpcType.status);
                            // Example: status 35 maps to Success, but a price of 0.01 turns the
                            // result into Res_SearchInvalid. Status 37 also maps to Success, so it
                            // goes through the same check.
                            if (iprice <= 0.01m && eshstatus == BidEnum.ECompleteStatus.Success)
                            {//无效词符 
                                eshstatus = BidEnum.ECompleteStatus.Res_SearchInvalid;
                            }
                            paraKeywrod.Price = iprice;
                            // The stored online status is mapped separately from the return
                            // status. The same code can differ between them: 36 is Pending here
                            // but Res_SearchInvalid as the returned status.
                            paraKeywrod.Status = (int)GetOnlineStatusByCode((int)cpcType.status);
                            paraKeywrod.PcVisitUrl = cpcType.visitUrl;
                            paraKeywrod.MbVisitUrl = cpcType.mobileVisitUrl;
                            return eshstatus;
                        }
                        if (paraKeywrod.MCancle.IsCancle)
                        {
                            return BidEnum.ECompleteStatus.CancleEntringQ;
                        }
                        // If the header is not marked as failed and data did come back while
                        // failures is non-null, the answer is treated as unknown rather than
                        // parsed.
                        if (!reheader.IsFail && arroutCpcType != null && arroutCpcType.Length > 0)
                        {//没有失败返回true 
                            BidSogouLog.BidInstance.Print.Error("BidPCInstance.GetVerifyKeyword():没有失败返回true,未得到返回结果！");
                            return BidEnum.ECompleteStatus.ResFailUnkonw;
                        }
                        //获取异常code
                        MyFailure myFailure = reheader.failures[0];
                        if (myFailure == null)
                        {
                            BidSogouLog.BidInstance.Print.Error("BidPCInstance.GetVerifyKeyword():未得到异常code！");
                            return BidEnum.ECompleteStatus.ResFailUnkonw;
                        }
                        BidSogouLog.BidInstance.Print.Error("BidPCInstance.GetVerifyKeyword():得到异常code=" + myFailure.code + ",msg=" + myFailure.message);
                        // Failure codes 1000013 and 1000017 end at once as ResFailAccountLogin,
                        // with no retry.
                        if (reheader.failures != null && reheader.failures.Count > 0 && (reheader.failures[0].code == 1000013 || reheader.failures[0].code == 1000017))
                        {
                            return BidEnum.ECompleteStatus.ResFailAccountLogin;//账户登陆异常
                        }

                        //是否存在可合法返回的异常
                        if (BaseInstance.IsExistValidCodes(myFailure.code))
                        {//存在
                            maxrequest--;
                            Thread.Sleep(2000);
                            continue;
                        }
                        return BidEnum.ECompleteStatus.ResFailUnkonw;
                    }
                    catch (System.Net.WebException ex)
                    {
                        // A network error uses up one attempt and waits one second before the loop
                        // tries again.
                        maxrequest--;
                        Thread.Sleep(1000);
                        if (maxrequest < 0)
                        {
                            throw ex;
                        }
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                // A WebException that reaches this point is reported as NetworkNone rather than as
                // an API failure.
                BidSogouLog.BidInstance.Print.Error("BidPCInstance.GetVerifyKeyword():网络繁忙！", ex);
                return BidEnum.ECompleteStatus.NetworkNone;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidInstance.Print.Error("BidPCInstance.GetVerifyKeyword():可能API接口接口异常！", ex);
                return BidEnum.ECompleteStatus.ResFailUnkonw;
            }
            // This is reached only when the retry loop ends without returning a status.
            BidSogouLog.BidInstance.Print.Error("BidPCInstance.GetVerifyKeyword()：未知异常！");
            return BidEnum.ECompleteStatus.ResFailUnkonw;
        }
        /// <summary>
        /// 根据搜狗状态code 得到：本地状态
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private SogouEnum.OnlineStatus GetOnlineStatusByCode(int code)
        {
            // Maps Sogou's numeric keyword status to the local online status. An unknown code is
            // logged and treated as paused.
            switch (code)
            {
                case 35://生效
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Effective;

                case 34://搜索无效
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Searchinvalid;

                case 32://关键词暂停
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Pause;
                case 33://待审核
                // Codes 33 and 36 both mean pending review for the online status.
                case 36:
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Pending;

                case 31://驳回
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Reject;

                case 37: //移动对PC查询无效
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_MoveKeywordSearchFailed;

                default:
                    BidSogouLog.BidInstance.Print.Error("GetOnlineStatusByCode:没有找到适合的状态从code=" + code);
                    return SogouEnum.OnlineStatus.Sogou_KeyWord_Pause;
            }
        }
        /// <summary>
        /// 得到：竞价的状态
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private BidEnum.ECompleteStatus GetStatusByCode(int code)
        {
            // Maps the same numeric status to the status returned to the caller. An unknown code
            // is logged and gives Res_Unknow.
            switch (code)
            {
                case 35://生效
                    return BidEnum.ECompleteStatus.Success;
                case 34://搜索无效
                case 36:
                    return BidEnum.ECompleteStatus.Res_SearchInvalid;
                case 32://关键词暂停
                    return BidEnum.ECompleteStatus.Res_Pause;
                case 33://待审核
                    return BidEnum.ECompleteStatus.Res_Exmaine;
                case 31://驳回
                    return BidEnum.ECompleteStatus.Res_Rejecte;
                case 37: //移动对PC查询无效，按成功处理，价格过低时由调用方判为无效
                    return BidEnum.ECompleteStatus.Success;
                default:
                    BidSogouLog.BidInstance.Print.Error("GetOnlineStatusByCode:没有找到适合的状态从code=" + code);
                    return BidEnum.ECompleteStatus.Res_Unknow;
            }
        }
        #endregion

        #region 修改指定关键词价格
        /// <summary>
        /// 修改指定关键词价格
        /// </summary>
        /// <param name="paraUpdateKPrice"></param>
        /// <returns></returns>
        public override BidEnum.ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice paraUpdateKPrice)
        {
            // Price updates have no PC-specific handling and are handled entirely by BaseInstance.
            return base.UpdateKeywodPrice(paraUpdateKPrice);
        }
        #endregion
    }
}
