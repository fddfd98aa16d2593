/*
 * Runs one keyword preview request for a queued task and stores the outcome on the task's
 * PreviewBean. DoWork takes the TaskPreviewCollect from the task control and builds a
 * ReqSogouPreview from the bean's account, device, region and keyword. It passes the API reply to
 * ReturnPreviewResult, which maps the reply's failure codes to an AccountState and turns each
 * preview row into an MPreviewSemAd through ReturnItemView. Once the task and its bean are
 * present, the bean's IsFinishEvent is set in a finally block, so whoever waits on it is released
 * on success and on failure alike.
 */
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Common;
using Pro.BidSogou.Properties;
using MPreviewSemAd = Pro.BidQH360.Platform.MPreviewSemAd;
using MPreviewSemAdItem = Pro.BidQH360.Platform.MPreviewSemAdItem;
using System;
using System.Collections.Generic;
using System.Threading;
using Pro.BidSogou.ServicesDeploy;
using Pro.Bidding;

namespace Pro.BidSogouTask.BidManager
{
    /// <summary>
    /// 预览数据任务
    /// </summary>
    public class TaskPreviewProService : IDataTask
    {
        /// <summary>
        /// 预览数据任务
        /// </summary>
        /// <param name="taskControl">任务线程类</param>
        public TaskPreviewProService(MTaskControl taskControl)
        {
            // A null argument leaves _taskControl null, which DoWork checks before doing anything.
            this._taskControl = taskControl;
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the constructor argument
        /// replaces this instance.
        /// </summary>
        private MTaskControl _taskControl = new MTaskControl();
        /// <summary>
        /// 获取任务控制类
        /// </summary>
        public MTaskControl TaskControl
        {

            get
            {
                return this._taskControl;
            }
        }

        /// <summary>
        /// 创建任务
        /// </summary>
        public void DoWork()
        {
            if (this._taskControl == null) return;

            // as gives null for any other task body type rather than throwing; these early returns
            // come before the try, so IsFinishEvent is not set on them.
            TaskPreviewCollect temptask = this._taskControl.TaskBody as TaskPreviewCollect;

            if (temptask == null)
            {
                BidSogouLog.BidSogouTask.Print.Error("预览任务数据对象任务转换为 TaskPreviewCollect 失败！");
                return;
            }
            if (temptask.PreviewBean == null)
            {
                BidSogouLog.BidSogouTask.Print.Error("预览任务数据内容为空！");
                return;
            }

            try
            {


                // The device enum is sent as its int value, and the keyword array holds just this
                // one keyword.
                var req = new ReqSogouPreview
                {
                    ai = temptask.PreviewBean.AccountID,
                    ui = Pro.Bidding.SQLite.DBKey.UserNameIndex,
                    d = (int)temptask.PreviewBean.Device,
                    r = temptask.PreviewBean.Region,
                    ks = new[] { temptask.PreviewBean.Keyword }
                };

                var proxy = new Apis();
                var result = proxy.GetPreview(req);
                List<MPreviewSemAd> ResultBean = null;
                // ReturnPreviewResult assigns ResultBean on every path, so it is a list, possibly
                // empty, even when the state is not Normal.
                AccountState state = ReturnPreviewResult(result, out ResultBean);

                // On any state other than Normal the bean's html and result are cleared, so the
                // waiting side reads empty output, not values from an earlier run.
                if (state != AccountState.Normal)
                {
                    temptask.PreviewBean.ResultHtml = string.Empty;
                    temptask.PreviewBean.ResultBean = null;
                    return;
                }
                // Only one keyword was sent, so the first row is taken; if the body had no rows,
                // indexing throws and the catch below logs it.
                temptask.PreviewBean.ResultBean = ResultBean[0];
                // An empty h leaves the bean's existing ResultHtml as it was.
                if (!string.IsNullOrEmpty(ResultBean[0].html))
                    temptask.PreviewBean.ResultHtml = ResultBean[0].html;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogouTask.Print.Error("预览任务数据出现错误", ex);
            }
            finally
            {
                // The inner try keeps an exception from Set from escaping the finally block.
                try
                {
                    if (temptask.PreviewBean != null)
                        temptask.PreviewBean.IsFinishEvent.Set();
                }
                catch (Exception ex)
                {
                    BidSogouLog.BidSogouTask.Print.Error("预览任务数据完成是否完成事件发送失敗！", ex);
                }

            }

        }
        /// <summary>
        /// 返回数据
        /// </summary>
        /// <param name="proxyResult">返回的API数据</param>
        /// <returns></returns>
        private AccountState ReturnPreviewResult(ResutData proxyResult, out List<MPreviewSemAd> ResultBean)
        {
            // The list is created first so the out parameter holds an empty list on every return
            // path, including the catch.
            ResultBean = new List<MPreviewSemAd>();
            try
            {
                //为空
                if (proxyResult == null || proxyResult.Header == null)
                {
                    BidSogouLog.BidSogouTask.Print.Error("请求超时：获取账户预览超时！");
                    return AccountState.Error;
                }
                //错误处理 Success
                if (proxyResult.Header.Status != ResutHeader.ResutStatus.Success)
                {
                    // The thread pauses one second before the failure is classified.
                    Thread.Sleep(1000);
                    if (proxyResult.Header.Falures == null || proxyResult.Header.Falures.Length == 0)
                        return AccountState.Error;
                    // Only the first failure entry decides the state: Code 2012 gives
                    // TodayDisenabled, 40002 gives RequestDelay and any other code gives Error.
                    long Code = proxyResult.Header.Falures[0].Code;
                    string Mess = proxyResult.Header.Falures[0].Mess;
                    BidSogouLog.BidSogouTask.Print.Error("请求失败1：Code=" + Code + ", 错误原因 Mess=" + Mess);
                    if (Code == 1014 || Code == 2012)//账户余额过低
                        return AccountState.TodayDisenabled;
                    else if (Code == 40002 || Code == 9011111)//用户信息过期
                        return AccountState.RequestDelay;
                    else
                        return AccountState.Error;
                }

                //处理预览结果
                List<MPreview> Body = proxyResult.GetBody<List<MPreview>>();
                if (Body == null)
                {
                    BidSogouLog.BidSogouTask.Print.Error("请求成功，但传输数据失败");
                    return AccountState.Error;
                }
                // Each body row becomes one MPreviewSemAd, with k and h copied as they are.
                foreach (var row in Body)
                {
                    ResultBean.Add(new MPreviewSemAd()
                    {
                        k = row.k,
                        left = ReturnItemView(row.left),
                        leftb = ReturnItemView(row.leftb),
                        right = ReturnItemView(row.right),
                        html = row.h
                    });
                }
                return AccountState.Normal;

            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogouTask.Print.Error("处理搜狗预览接口数据出现错误：", ex);
                return AccountState.Error;
            }

        }
        /// <summary>
        /// Copies u, cu, p, hd and ds of each item; null or empty input gives an empty list, so
        /// left, leftb and right are never null.
        /// </summary>
        private List<MPreviewSemAdItem> ReturnItemView(List<MPreviewItem> ResultBean)
        {
            List<MPreviewSemAdItem> ReturnList = new List<MPreviewSemAdItem>();
            if (ResultBean == null || ResultBean.Count <= 0)
                return ReturnList;
            foreach (var row in ResultBean)
            {
                MPreviewSemAdItem alitem = new MPreviewSemAdItem();
                alitem.u = row.u;
                alitem.cu = row.cu;
                alitem.p = row.p;
                alitem.hd = row.hd;
                alitem.ds = row.ds;
                ReturnList.Add(alitem);
            }
            return ReturnList;
        }
    }
}
