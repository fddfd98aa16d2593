/*
 * Runs one preview task. It reads the MBidTask data from the task body, resolves its region to a
 * combined code, requests a preview for the keyword and platform, and stores the returned HTML on
 * the data. For mobile devices it also stores a parsed result bean. Expired logins, missing pages
 * and unusable pages each clear both results. Once the data has been read, the finally block sets
 * the data's completion signal on every exit path.
 */
using System;
using Pro.BidShenma.Common;
using Pro.BidShenma.Common.BidOperation;
using BidShenmaLog = Pro.BidShenma.Common.BidShenmaLog;
using Jwsem.Loginweb.LoginShenma.ShenmaServices.SDK;
using Jwsem.Loginweb.LoginShenma.ShenmaServices.Model;
using Pro.BidQH360.Platform;

namespace Pro.BidShenma.BidManager
{
    /// <summary>
    /// Implements IDataTask around the MTaskControl given to the constructor, which DoWork reads
    /// its task body from.
    /// </summary>
    public  class TaskPreviewWebService: IDataTask
    {
        private MTaskControl taskControl;
        public TaskPreviewWebService(MTaskControl taskControl)
        {
            this.taskControl = new MTaskControl();
            this.taskControl = taskControl;  
        }

        public MTaskControl TaskControl
        {
            get
            {
                return this.taskControl;
            }
        }


        //预览任务接口
        public void DoWork()
        {
            // These two early returns happen before the try, so the completion signal is not set
            // when the control or its body is missing.
            if (this.taskControl == null) return;
            var body = this.taskControl.TaskBody as TaskControlBody<MBidTask>;
            if (body == null)
            {
                BidShenmaLog.BidShenmaTask.Print.Error("---任务体为空,无法预览");
                return;
            }
            Enum.AccountState accState = Enum.AccountState.None;
            try
            {
                // This check is inside the try, so the finally still runs, but its null check
                // skips setting completion.
                if (body.GetData() == null)
                {
                    BidShenmaLog.BidShenmaTask.Print.Error("有任务数据为空,无法预览");
                    return;
                }

                //获取预览结果使用的平台用户ID,regionWebCode(省和市的code组合)
                long userId = body.GetData().AccountID;
                string regionWebCode = string.Empty;
                // Looks the region up by area name; the second argument is true only when
                // arealevel is 0. A null result ends the task with no request sent.
                var regionital = ShenmaWebRegionManager.GetItemByRegionName(body.GetData().RegionItem.areaname,body.GetData().RegionItem.arealevel==0);
                if (regionital == null)
                {
                    BidShenmaLog.BidShenma.Print.Error("当前预览地区非法,地域区域省市信息有误:" + body.GetData().RegionItem.areaname);
                    return;
                }

                // Joins parent and own area codes with a dash, e.g. parentareacode 11 and areacode
                // 1101 give "11-1101".
                regionWebCode = regionital.parentareacode.ToString() + "-" + regionital.areacode.ToString();

                PreviewServiceReq req = new PreviewServiceReq()              
                {
                    RegionWebCode = regionWebCode,
                    Platform = body.GetData().platform.Value,
                    IsKeepAliveValid = AppGlobal.AppSetting.IsBidKeepAlive,
                    Keyword = body.GetData().Keyword
                };

                //获取预览结果
                //查询回来的结果可能是: 登录过期,登录成功且有搜索结果,登录成功但搜索无竞价结果
                var result = PreviewServices.GetPreview(req);

                // An expired cookie clears both results and records a login error state.
                if (result.State == Pro.Common.HttpRequest.EWebStatus.CookieExpire)
                {                    
                    body.GetData().ResultHtml = string.Empty;
                    body.GetData().ResultBean = null;
                    accState = Enum.AccountState.LoginError;
                    return;
                }

                if (result.State == Pro.Common.HttpRequest.EWebStatus.NotFoundHtml)
                {
                    body.GetData().ResultHtml = string.Empty;
                    body.GetData().ResultBean = null;
                    accState = Enum.AccountState.None;
                    return;
                }

                // Any other non-OK state, an empty page or a page under 1024 characters counts as
                // unusable; a 900-character page is discarded. The 2-second sleep delays the
                // completion signal by that long.
                if (result.State != Pro.Common.HttpRequest.EWebStatus.OK || string.IsNullOrEmpty(result.Html) || result.Html.Length < 1024)
                {
                    body.GetData().ResultHtml = string.Empty;
                    body.GetData().ResultBean = null;
                    accState = Enum.AccountState.None;
                    System.Threading.Thread.Sleep(2000);
                    return;
                }

                body.GetData().ResultHtml = result.Html;

                // Only mobile tasks get a parsed bean; for other devices ResultBean is not
                // assigned on this path.
                if (body.GetData().Device == Bidding.Enum.BidEnum.EDeviceType.Mobile)
                {
                    body.GetData().ResultBean = HtmlParsingMB_Preview.GetResultBean(result.Html);
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenmaTask.Print.Error("---预览任务发生异常", ex);
            }
            finally
            {
                // Nested try so a failure while signalling completion is logged rather than
                // escaping DoWork.
                try
                {
                    if (body.GetData() != null) body.GetData().GetCompleted().Set();
                }
                catch (Exception ex)
                {
                    BidShenmaLog.BidShenmaTask.Print.Error("置预览结果完成异常", ex);
                }               
            }
        }
    }
}
