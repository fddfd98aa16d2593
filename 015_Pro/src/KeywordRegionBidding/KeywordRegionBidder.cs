/*
 * Pushes a region change for a set of plans to the remote platform, then writes the returned
 * regions into the local plan table for that account, all behind a modal progress dialog.
 * RunEditRegionTask creates a task command whose handler is ExecuteEditRegionTask, starts it with
 * four positional arguments and blocks on the dialog. The handler unpacks those arguments and
 * calls EditRegions, which sends the plan ids in batches to EditPlanRegions and reports progress
 * through the static _taskLocal. EditPlanRegions calls Group.EditRegion with retries, turns each
 * returned group into an MPlan, picks a new default region when needed and saves the plans
 * locally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jw.SDK;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Jw.Common;
using Pro.Common;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Client.Controls.ProgressBar;
using ObjectExtensions = Pro.Common.StringExtensions;

namespace KeywordRegionBidding
{
    internal class KeywordRegionBidder //hc_edit_plan_address
    {
        /// <summary>
        /// Being static, it is shared by every instance, and EditRegions reports through it, so
        /// progress always goes to the command most recently created by RunEditRegionTask.
        /// </summary>
        static TaskCommand _taskLocal;
        /// <summary>
        /// Returns false if the command cannot be created or anything throws, and true once the
        /// progress dialog closes, whatever the task's own outcome.
        /// </summary>
        internal bool RunEditRegionTask(DBKey _dbkey, ERegionType _rType, List<int> _regionIds, List<long> _planIds)
        {
            //地区刷新任务
            try
            {
                //添加到全局UI命令队列
                _taskLocal = CmdManager.CreateTaskCommand(MyTools.NewGuid(), StringResources.StringTable.F0bxDjJJlU(72676), StringResources.StringTable.F0bxDjJJlU(72700), this.ExecuteEditRegionTask, true, false);
                if (_taskLocal == null)
                {
                    MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(59830), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                    return false;
                }

                EditorProgressBar epb = new EditorProgressBar(_taskLocal, 500, null);
                _taskLocal.Report(0, 0, StringResources.StringTable.F0bxDjJJlU(72700));
                // The argument order here must match the Params indices 0 to 3 read in
                // ExecuteEditRegionTask.
                _taskLocal.Excute(_dbkey, _rType, _regionIds, _planIds);
                // ShowDialog blocks until the dialog closes, so the method does not return while
                // the dialog is open.
                epb.ShowDialog();
                return true;
            }
            catch (Exception err)
            {
                // The error message is shown through the application dispatcher so the dialog is
                // created on the UI thread.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76490), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
                BidShenmaClientLog.BidKeyword.Print.Error(err);
                return false;
            }
        }
        /// <summary>
        /// Any exception is logged and shown here rather than passed back to the caller, and the
        /// finally block completes the command with true or false. The cancel path completes it
        /// early with a null result.
        /// </summary>
        private void ExecuteEditRegionTask(TaskCommand obj, params Object[] Params)
        {
            bool __execRet = false;
            try
            {
                if (obj.IsCancel)
                {
                    obj.Complate(null, null, StringResources.StringTable.F0bxDjJJlU(44284));
                    return;
                }
                DBKey dbkey = Params[0] as DBKey;
                ERegionType _rType = (ERegionType)Params[1];
                List<int> _regionIds = Params[2] as List<int>;
                List<long> _planIds = Params[3] as List<long>;

                __execRet = EditRegions(dbkey, _rType, _regionIds, _planIds);
                // Bound data is refreshed only when EditRegions returns normally, so an exception
                // skips the refresh.
                BBidKeyword.BindingDataUpdate(dbkey);
            }
            catch (Exception err)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(StringResources.StringTable.F0bxDjJJlU(72730), err);
                Application.Current.Dispatcher.Invoke(delegate
                {
                    MessageDialog.Show(StringResources.StringTable.F0bxDjJJlU(76522), StringResources.StringTable.F0bxDjJJlU(4724), MessageBoxButton.OK);
                });
            }
            finally
            {
                if (__execRet)
                    obj.Complate(true, null, StringResources.StringTable.F0bxDjJJlU(37330));
                else
                    obj.Complate(false, null, StringResources.StringTable.F0bxDjJJlU(59956));
            }
        }


        /// <summary>
        /// A null or empty id list succeeds with no remote call. A batch that returns false makes
        /// the overall result false, but the remaining batches still run.
        /// </summary>
        private bool EditRegions(DBKey dbkey, ERegionType _rType, List<int> _regionIds, List<long> _planIds)
        {
            if (_planIds == null || _planIds.Count <= 0)
                return true;
            int index = 0;
            int pTotal = _planIds.Count;

            // Batch size is the platform quantity limit for this material and operation type.
            int encodeCount = Jw.SDK.OperManager.GetQuantityLimit(Jw.Common.EPlatform.百度推广, Jw.SDK.EMaterialType.创意, Jw.SDK.EOperationType.编辑);
            var list = Jw.Common.ListSplitHelper<long>.SplitByCount(_planIds, encodeCount);
            bool ok = true;

            foreach (List<long> plist in list)
            {
                // The 200 ms pause follows only successful batches.
                if (EditPlanRegions(ObjectExtensions.ToLong(dbkey.Key), _rType, _regionIds, plist))
                    System.Threading.Thread.Sleep(200);
                else
                    ok = false;
                // index adds up batch sizes, so the last report equals pTotal when the batches
                // cover every id.
                index += plist.Count;
                _taskLocal.Report(index, pTotal, StringResources.StringTable.F0bxDjJJlU(72760));
            }
            return ok;
        }

        /// <summary>
        /// Throws when the account id is zero or negative. Failed remote calls throw BidException
        /// instead of returning false, which ends every later batch too.
        /// </summary>
        private bool EditPlanRegions(long accountid, ERegionType _rType, List<int> _regionIds, List<long> _planIds)
        {
            //每个账户获取后更新账户对应的计划表中
            if (accountid <= 0)
                throw new Exception(StringResources.StringTable.F0bxDjJJlU(68376) + accountid);
            if (_planIds == null || _planIds.Count <= 0)
                return true;

            // The lambda returns a retry flag with the result, so ExecuteAutoRetry can stop early.
            // The 3 is passed to that helper.
            var info = Jw.SDK.OperManager.ExecuteAutoRetry(() =>
            {
                var result = Group.EditRegion(accountid, _planIds.ToArray(), _rType, _regionIds?.ToArray(), ERegionOperateType.直接修改);
                bool canRetry = true;
                if (result.Status != EStatus.Success)
                {
                    // Only the first failure is inspected. A matching EditRegionError code turns
                    // retrying off.
                    var fail = result.Fails.FirstOrDefault();
                    if (fail != null && fail.Code == (long)EditRegionError.当前方案和本次编辑不同的相关地域)
                        canRetry = false;
                }
                return (canRetry, result);
            }, 3);


            List<MPlan> plans = new List<MPlan>();
            // A non-success status or null Datas aborts the batch. The message includes the first
            // failure code when one exists.
            if (info.Status != EStatus.Success || info.Datas == null)
            {
                var fail = info.Fails.FirstOrDefault();
                if (fail != null)
                    throw new Pro.Bidding.ExceptionEx.BidException(StringResources.StringTable.F0bxDjJJlU(72788) + fail.Code + StringResources.StringTable.F0bxDjJJlU(69224));
                throw new Pro.Bidding.ExceptionEx.BidException(StringResources.StringTable.F0bxDjJJlU(72814));
            }
            foreach (GroupInfo item in info.Datas)
            {
                MPlan plan = new MPlan();
                plan.SetPlanId(item.GroupId.GetValueOrDefault());
                int[] regionsInt = null;
                // The string is built as prefix, ids joined by a separator, then suffix. For
                // example, [11, 12, 13] becomes prefix + "11" + sep + "12" + sep + "13" + suffix.
                string regions = StringResources.StringTable.F0bxDjJJlU(72838);
                regionsInt = item.Regions;
                // When the all-region flag is set, or no regions come back, the plan is stored
                // with every level-0 area.
                if (item.AllRegion == ERegionType.生效 || item.Regions == null)
                    regionsInt = RegionManagerSHC.AllRegionList.FindAll(region => region.arealevel == 0).Select(region => region.areacode).ToArray();
                for (int i = 0; i < regionsInt.Length; i++)
                {
                    if (i == regionsInt.Length - 1)
                        regions = regions + regionsInt[i] + StringResources.StringTable.F0bxDjJJlU(69224);
                    else
                        regions = regions + regionsInt[i] + StringResources.StringTable.F0bxDjJJlU(13554);
                }
                bool exList=false;
                SqlWhere sw = new SqlWhere
                {
                    Connection = ConnectionSign.And,
                    Search = SearchSign.Equal,
                    ColumnName = StringResources.StringTable.F0bxDjJJlU(72844),
                    Value = plan.PlanId
                };
                var plans1 = new List<MPlan>();
                // The local row for the plan is read to learn its current default region.
                plans1 = BPlanBase.GetList(new DBKey { Type = DBType.日志账号, Key = accountid.ToString() }, new List<SqlWhere> { sw }, null);
                if (plans1 != null && plans1.Count > 0)
                {
                    int _deReg = plans1[0].DefaultRegion?.ToInt() ?? 0;
                    int _deRegPa=RegionManagerSHC.GetRegionItemByCode(_deReg)?.parentareacode??0;
                    // The current default counts as still covered if it, or its parent area, is
                    // among the new regions.
                    foreach (var item2 in regionsInt)
                    {
                        if (item2 == _deReg|| item2==_deRegPa)
                            exList = true;
                    }

                    // When it is not covered, the new default is the first region. If that region
                    // is level 0, the first city returned for it is used, or the region itself
                    // when none are found.
                    if (exList == false)
                    {
                        if(RegionManagerSHC.GetRegionItemByCode(regionsInt[0]).arealevel==0)
                        {
                            var regs = RegionManagerSHC.GetCityRegions(regionsInt[0]);
                            if (regs != null && regs.Count > 0)
                            {
                                plan.DefaultRegion = regs[0].areacode.ToString();
                            }
                            else
                            {
                                plan.DefaultRegion = regionsInt[0].ToString();
                            }
                        }
                        else
                            plan.DefaultRegion = regionsInt[0].ToString();
                        plan.IsDefaultRegion = true;
                    }
                }
                plan.SetRegions(regions);
                plan.IsRegions = true;
                plans.Add(plan);
            }
            // The result of the local update becomes the batch result.
            return BPlanBase.Update(new DBKey { Type = DBType.日志账号, Key = accountid.ToString() }, plans);
        }
    }
}
