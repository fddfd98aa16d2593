/*
 * Pushes a chosen set of city IDs to the remote advertising API, either for a whole account or for
 * a list of its plans, and then saves the resulting regions into the local SQLite-backed records.
 * StartRegionSync cleans up the city list, creates a task whose callback is ExecuteRegionTask,
 * starts it with the key, cities and plan IDs, and shows a progress dialog. ExecuteRegionTask
 * picks the account path or the batched plan path. Each path calls a wrapper that retries the
 * request and then updates local storage. The static regionTask is assigned before the task starts
 * and is read by both update helpers to report progress.
 */
using System;
using System.Collections.Generic;
using Pro.Common;

namespace BidKeywordSync
{
    internal class KeywordRegionSyncer
    {
        /// <summary>
        /// Static, so it is shared by every instance and holds the most recently created task; the
        /// update helpers report progress through it rather than through the task argument the
        /// callback receives.
        /// </summary>
        private static Pro.Bidding.Common.TaskCommand regionTask;

        /// <summary>
          /// 批量修改地域核心代码
          /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool StartRegionSync(Pro.Bidding.SQLite.DBKey Key, List<int> cityIds, List<long> planIds)
        {
            try {
                // Cleaned-up city list passed to the task; it stays empty if every entry is zero
                // or negative, and it is null when cityIds is null.
                List<int> mUintelll = new List<int>();
                if (cityIds != null)
                {
                    // A list of exactly 401 IDs is replaced by the single ID 1 instead of being
                    // filtered entry by entry.
                    if (cityIds.Count == 401)
                    {
                        mUintelll.Add(1);
                    }
                    else
                    {
                        // Non-positive IDs are dropped, e.g. {0, 12, -3, 45} becomes {12, 45}.
                        foreach (int item in cityIds)
                        {
                            if (item > 0)
                            {
                                mUintelll.Add(item);
                            }
                        }
                    }
                }
                else
                    mUintelll = null;
                // Assigned to the static field before Excute runs, because the update helpers call
                // regionTask.Report.
                regionTask = Pro.Bidding.Common.CmdManager.CreateTaskCommand(Pro.Common.MyTools.NewGuid(), StringLookup.StringTable.XYTDaPH3YJ(72386)/* "批量修改地域" */, StringLookup.StringTable.XYTDaPH3YJ(72410)/* "正在处理批量修改地域" */, new Pro.Bidding.Common.TaskCommand.CommandFunEventHandler(ExecuteRegionTask), true, false);
                if (regionTask == null)
                {
                    Pro.BidSogou.Client.ExControls.Windows.MessageDialog.Show(StringLookup.StringTable.XYTDaPH3YJ(60900)/* "创建任务失败,请新建修改任务" */, StringLookup.StringTable.XYTDaPH3YJ(4188)/* "提示" */, System.Windows.MessageBoxButton.OK);
                    return false;
                }
                Pro.BidSogou.Client.Controls.ProgressBar.EditorProgressBar editor = new Pro.BidSogou.Client.Controls.ProgressBar.EditorProgressBar(regionTask, 500, null);
                // The arguments are packed in the order ExecuteRegionTask unpacks them: key,
                // cleaned cities, plan IDs.
                regionTask.Excute(new object[] { Key, mUintelll, planIds });
                editor.ShowDialog();
                return true;
            }
            catch (Exception ex) {
                // The message box is shown through the application dispatcher; the exception is
                // then logged and false is returned.
                System.Windows.Application.Current.Dispatcher.Invoke(() => {
                    Pro.BidSogou.Client.ExControls.Windows.MessageDialog.Show(StringLookup.StringTable.XYTDaPH3YJ(76272)/* "发生异常" */, StringLookup.StringTable.XYTDaPH3YJ(4188)/* "提示" */, System.Windows.MessageBoxButton.OK);
                });
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExecuteRegionTask(Pro.Bidding.Common.TaskCommand  task, params object[] Params)
        {
            // Stays false unless the chosen path returns true without throwing, so the finally
            // block reports failure on any exception.
            bool success = false;
            try
            {
                if (task.IsCancel)
                {
                    task.Complate(null, null, StringLookup.StringTable.XYTDaPH3YJ(39084)/* "您已取消任务" */);
                    return;
                }
                // The as casts give null rather than throwing on a type mismatch; a null key makes
                // the account path return true without calling the API.
                Pro.Bidding.SQLite.DBKey accountKey = Params[0] as Pro.Bidding.SQLite.DBKey;
                List<int> givenRegion = Params[1] as List<int>;
                List<long> plandids = Params[2] as List<long>;
                // A null or empty plan list selects the account-wide update; otherwise only the
                // listed plans change.
                if (plandids == null || plandids.Count == 0)
                    success = UpadateUpdateAccountService(accountKey, givenRegion);
                else
                {
                    // The plan path removes IDs from this list as it works, and the list is the
                    // caller's own planIds object, so it ends up empty.
                    success = UpadateCpcPlanService(accountKey, givenRegion, plandids);
                }
                // Refreshes the bound keyword data for the account after either path, but only
                // when no exception was thrown.
                Pro.BidSogou.Bll.BidData.BBidKeyword.BindingDataUpdate(accountKey);
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Client.Common.BidSogouClientLog.BidKeyword.Print.Error(StringLookup.StringTable.XYTDaPH3YJ(72440)/* "调整人群发生异常" */, ex);
                System.Windows.Application.Current.Dispatcher.Invoke(() => {
                    Pro.BidSogou.Client.ExControls.Windows.MessageDialog.Show(StringLookup.StringTable.XYTDaPH3YJ(76304), StringLookup.StringTable.XYTDaPH3YJ(4188)/* "提示" */, System.Windows.MessageBoxButton.OK);
                });
            }
            finally
            {
                if (success)
                    task.Complate(true, null, StringLookup.StringTable.XYTDaPH3YJ(13504)/* "操作成功" */);
                else
                    task.Complate(false, null, StringLookup.StringTable.XYTDaPH3YJ(13638)/* "操作失败" */);
            }

        }
        /// <summary>
        /// 设置账户投放的地域
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool UpadateUpdateAccountService(Pro.Bidding.SQLite.DBKey Key, List<int> givenRegions)
        {
            // A null key is treated as having nothing to do and is reported as success.
            if (Key == null)
                return true;
            int ii = 0;


            // The account counts as a single unit of progress, so the report reads 1 of 1.
            int ncount = 1;
            Jwsem.sogouapi.Model.AccountInfoType info = new Jwsem.sogouapi.Model.AccountInfoType();
            info.accountid = Key.Key.ToLong();
            // A null city list from the caller is sent as null, and an empty one is sent as empty.
            info.regions = givenRegions;
            ii++;
            // The 200 ms pause follows only a true result; a failed request reaches the caller as
            // an exception from SetAccountLocation.
            if (SetAccountLocation(Key.Key.ToLong(), info))
                System.Threading.Thread.Sleep(200);
            regionTask.Report(ii, ncount, StringLookup.StringTable.XYTDaPH3YJ(72470)/* "正在处理账户下计划地域" */, null);
            return true;
        }

        /// <summary>
        /// 调整计划投放地域
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool UpadateCpcPlanService(Pro.Bidding.SQLite.DBKey Key, List<int> givenRegions, List<long> planIds)
        {
            // No plans means no API calls and a success result.
            if (planIds == null || !(planIds.Count > 0))
                return true;

            int ii = 0;


            // The total is taken before the loop, because the loop shrinks planIds.
            int ncount = planIds.Count;

            // Each pass takes up to 450 IDs from the front of the list. For 1000 plans, the
            // batches are 450, 450 and 100, and progress reads 450, 900 and 1000 of 1000.
            do
            {
                List<Jwsem.sogouapi.Model.cpcPlanType> cpcPlanInfos = new List<Jwsem.sogouapi.Model.cpcPlanType>();
                for (int i = 0; i < 450; i++)
                {
                    if (planIds.Count == 0)
                        break;
                    Jwsem.sogouapi.Model.cpcPlanType plan = new Jwsem.sogouapi.Model.cpcPlanType
                    {
                        cpcPlanId = planIds[0]
                    };

                    // With no cities, each plan is sent with the region list {0}; otherwise every
                    // plan in the batch shares the same list instance.
                    if (givenRegions == null || givenRegions.Count == 0)
                        plan.regions = new List<int> { 0 };
                    else
                        plan.regions = givenRegions;
                    cpcPlanInfos.Add(plan);
                    // Removing the ID just used is what moves to the next ID and ends both loops.
                    planIds.RemoveAt(0);
                }
                ii = ii + cpcPlanInfos.Count;
                // The same 200 ms pause follows each batch that succeeds.
                if (SetCpcPlanLocation(Key.Key.ToLong(), cpcPlanInfos))
                    System.Threading.Thread.Sleep(200);

                regionTask.Report(ii, ncount, StringLookup.StringTable.XYTDaPH3YJ(72498)/* "正在处理计划地域" */, null);

            } while (planIds.Count > 0);
            return true;
        }


        #region api调用
        /// <summary>
        /// 账户地域
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="info"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SetAccountLocation(long accountId, Jwsem.sogouapi.Model.AccountInfoType info)
        {
            //请求更新源
            if (accountId <= 0)
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(68894)/* "接口请求参数错误 account id=" */ + accountId.ToString());

            // The auth header is built for this account, and the client uses it for every retry.
            Jwsem.sogouapi.ApiHeader header = Pro.BidSogou.Common.AppGlobal.GetAuthHeader(accountId, Jwsem.sogouapi.ETokenType.Account);
            Jwsem.sogouapi.Api.AccountService client = new Jwsem.sogouapi.Api.AccountService(header);

            Jwsem.sogouapi.Common.ApiResult<Jwsem.sogouapi.Model.AccountInfoType> mResult = client.updateAccountInfo(info);
            int nTry = 0;

            // One first call plus up to three immediate retries, so at most four requests are
            // made.
            while (mResult.status != Jwsem.sogouapi.MyEnum.ResultStatus.Success && nTry < 3)
            {
                mResult = client.updateAccountInfo(info);
                nTry++;
            }

            // If every attempt fails, a BidException is thrown with the service's description
            // appended.
            if (mResult.status != Jwsem.sogouapi.MyEnum.ResultStatus.Success)
            {
                throw new Pro.Bidding.ExceptionEx.BidException(StringLookup.StringTable.XYTDaPH3YJ(72526)/* "接口请求错误,账户地址调整失败" */ + mResult.desc);
            }
            Pro.BidSogou.Model.BidData.MAccount account = new Pro.BidSogou.Model.BidData.MAccount();
            account.SetAccountID(info.accountid.Value);
            // Builds bracketed, comma-separated text, e.g. {12, 45} gives "[12,45]".
            string regions = StringLookup.StringTable.XYTDaPH3YJ(72550)/* "[" */;
            for (int i = 0; info.regions != null && i < info.regions.Count; i++)
            {
                if (i == info.regions.Count - 1)
                    regions += info.regions[i].ToString() + StringLookup.StringTable.XYTDaPH3YJ(72556)/* "]" */;
                else
                    regions += info.regions[i].ToString() + StringLookup.StringTable.XYTDaPH3YJ(15126)/* "," */;
            }
            // A null or empty region list leaves the loop unused, so the bracket is closed here
            // and gives "[]".
            if (info.regions == null || info.regions.Count == 0)
                regions += StringLookup.StringTable.XYTDaPH3YJ(72556)/* "]" */;

            account.SetRegions(regions);
            account.IsRegions = true;
            // Saves the region text to the local account record, keyed by the account ID string;
            // that update's result becomes the return value.
            return Pro.BidSogou.Bll.BidData.BAccountBase.Update(new Pro.Bidding.SQLite.DBKey { Type = Pro.Bidding.SQLite.DBType.SogouClientSQLite, Key = accountId.ToString() }, account, null);
        }

        /// <summary>
        /// 计划地域
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="cpcPlans"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SetCpcPlanLocation(long accountId, List<Jwsem.sogouapi.Model.cpcPlanType> cpcPlans)
        {
            //请求更新源
            if (accountId <= 0)
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(68974)/* "接口请求参数错误 account id=" */ + accountId.ToString());
            // An empty batch is treated as success without any request.
            if (cpcPlans == null || !(cpcPlans.Count > 0))
                return true;

            // The IDs are collected up front so the plans can be read back after the update;
            // .Value throws if a plan has no ID.
            List<long> planIds = new List<long>();
            foreach (Jwsem.sogouapi.Model.cpcPlanType item in cpcPlans)
                planIds.Add(item.cpcPlanId.Value);

            Jwsem.sogouapi.ApiHeader header = Pro.BidSogou.Common.AppGlobal.GetAuthHeader(accountId, Jwsem.sogouapi.ETokenType.Account);
            Jwsem.sogouapi.Api.CpcPlanService client = new Jwsem.sogouapi.Api.CpcPlanService(header);
            Jwsem.sogouapi.Model.cpcPlanUpdateCpcPlanReq req = new Jwsem.sogouapi.Model.cpcPlanUpdateCpcPlanReq
            {
                cpcPlanTypes = cpcPlans
            };
            Jwsem.sogouapi.Common.ApiResult<Jwsem.sogouapi.Model.cpcPlanUpdateCpcPlanRsp> mResult = client.updateCpcPlan(req);
            int nTry = 0;
            int localcity = 0;
            int[] defaultRegions = null;
            // Same retry rule as the account path: at most four update requests.
            while (mResult.status != Jwsem.sogouapi.MyEnum.ResultStatus.Success && nTry < 3)
            {
                mResult = client.updateCpcPlan(req);
                nTry++;
            }

            // A null body counts as failure even when the status is Success.
            if (mResult.status != Jwsem.sogouapi.MyEnum.ResultStatus.Success || mResult.body == null)
            {
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(72562)/* "接口请求错误,计划调整失败" */ + mResult.desc);
            }

            Jwsem.sogouapi.Model.cpcPlanGetCpcPlanByCpcPlanIdReq reqGet = new Jwsem.sogouapi.Model.cpcPlanGetCpcPlanByCpcPlanIdReq
            {
                cpcPlanIds = planIds
            };
            // Reads the plans back, so the stored regions come from the service's response rather
            // than from what was sent.
            Jwsem.sogouapi.Common.ApiResult<Jwsem.sogouapi.Model.cpcPlanGetCpcPlanByCpcPlanIdRsp> mResultGet = client.getCpcPlanByCpcPlanId(reqGet);

            List<Pro.BidSogou.Model.BidData.MPlan> plans = new List<Pro.BidSogou.Model.BidData.MPlan>();
            // The read-back is not retried; one failed read throws.
            if (mResultGet.status != Jwsem.sogouapi.MyEnum.ResultStatus.Success || mResultGet.body == null)
            {
                throw new Exception(StringLookup.StringTable.XYTDaPH3YJ(72586)/* "接口请求错误,调整历史信息查询失败" */ + mResult.desc);
            }
            else
            {
                foreach (Jwsem.sogouapi.Model.cpcPlanType pitem in mResultGet.body.cpcPlanTypes)
                {
                    Pro.BidSogou.Model.BidData.MPlan plan = new Pro.BidSogou.Model.BidData.MPlan();
                    plan.SetPlanId(pitem.cpcPlanId.Value);
                    string regions = StringLookup.StringTable.XYTDaPH3YJ(72550)/* "[" */;
                    // A plan with no regions is marked as using the account regions, stores the
                    // text "null", and takes its default city from the account's default region
                    // lookup.
                    if (pitem.regions == null || pitem.regions.Count == 0)
                    {
                        plan.IsAccountRegions = 1;
                        localcity = Pro.BidSogou.Bll.BidData.BAccount.GetDefalutRegion(new Pro.Bidding.SQLite.DBKey { Type = Pro.Bidding.SQLite.DBType.SogouClientSQLite, Key = accountId.ToString() }, out defaultRegions);
                        regions = StringLookup.StringTable.XYTDaPH3YJ(72624) /* "null" */;
                    }
                    else
                    {
                        // Otherwise the first region becomes the default city, e.g. {12, 45} gives
                        // the text "[12,45]" and the default "12".
                        plan.IsAccountRegions = 0;
                        for (int i = 0; i < pitem.regions.Count; i++)
                        {
                            if (i == pitem.regions.Count - 1)
                                regions += pitem.regions[i].ToString() + StringLookup.StringTable.XYTDaPH3YJ(72556)/* "]" */;
                            else
                                regions += pitem.regions[i].ToString() + StringLookup.StringTable.XYTDaPH3YJ(15126)/* "," */;

                        }
                        localcity = pitem.regions[0];
                    }


                    plan.SetRegions(regions);
                    // Both flags are set on every plan, whichever branch ran.
                    plan.IsRegions = true;
                    plan.IsDefaultRegion = true;
                    plan.SetDefaultRegion(localcity.ToString());

                    plans.Add(plan);
                }


            }
            // The whole batch is written in one local Update call, whose result is returned to the
            // batching loop.
            return Pro.BidSogou.Bll.BidData.BPlanBase.Update(new Pro.Bidding.SQLite.DBKey { Type = Pro.Bidding.SQLite.DBType.SogouClientSQLite, Key = accountId.ToString() }, plans, null, null);
        }
        #endregion
    }
}
