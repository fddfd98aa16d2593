/*
 * Changes budgets and keyword bids for one Sogou advertising account, runs each change as a
 * background task command and writes what the service accepts back to local storage.
 * RunBudgetUpdate and RunBidUpdateTask each build a task whose body picks an operation, then start
 * it with Excute and may show a progress dialog bound to it. Bid operations share the static
 * dicBids cache, fill it through GetBidList when it is empty, build cpcType requests and send them
 * in batches through ModifyCpcPriceByBid and ApiCpcUpdateCpc. Each API helper retries a failed
 * call up to three times before it throws BidException.
 */
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.MyEnum;
using Pro.Bidding;
using Pro.Bidding.Common;
using Pro.Bidding.ExceptionEx;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.Controls.ProgressBar;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Model.BidData;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Windows;

namespace BidKeywordPricing
{
    internal partial class KeywordPriceUpdater
    {
        /// <summary>
        /// Batch size for keyword price updates: ModifyCpcPriceByBid sends at most this many
        /// cpcType entries per updateCpc request.
        /// </summary>
        private static int minSelects = 500;
        /// <summary>
        /// Keyword cache keyed by keyword ID. It is static, so every instance shares it; the
        /// constructor clears it, and the pricing methods call GetBidList only while it is empty.
        /// ApiCpcUpdateCpc also reads PriceRatio from it to work out mobile prices.
        /// </summary>
        private static Dictionary<long, MBidKeyword> dicBids = new Dictionary<long, MBidKeyword>();

        /// <summary>
        /// The task most recently created by RunBudgetUpdate or RunBidUpdateTask. The Modify*
        /// helpers call Report on it, so they must run only inside a task body, after the field has
        /// been assigned.
        /// </summary>
        private static TaskCommand cmdTask = null;
        /// <summary>
        /// Lowest price a decrease can produce in ValueCalc and GradientCalc. A cut that would go
        /// below 0.01 is raised back to 0.01.
        /// </summary>
        private double codeError = 0.01;

        DBKey _Account = null ;
        List<long> _Selects = new List<long>();
        /// <summary>
        /// Holds the target account and the selected IDs for later task runs. The list is kept by
        /// reference, not copied.
        /// </summary>
        internal KeywordPriceUpdater(DBKey account, List<long> selects)
        {
            _Account = account;
            _Selects = selects;

            // Empties the shared cache so the next pricing call reloads it through GetBidList for
            // this account and selection, instead of using data left by an earlier instance.
            dicBids.Clear();
        }

        #region 修改预算

        /// <summary>
        /// 修改预算 [账户/推广计划 预算]
        /// </summary>
        /// <param name="Uid"></param>
        /// <param name="selects"></param>
        /// <param name="budget"></param>
        /// <param name="backupuuid"></param>
        /// <returns></returns>
        internal bool RunBudgetUpdate(long Uid, List<long> selects, double budget, string backupuuid = "")
        {
            // Carries the target budget and level into the task through Excute's parameters, so
            // the task body does not capture local variables.
            BidBudget opBudget = new BidBudget();
            opBudget.Init(budget);

            // count is only the progress total. It stays 1 for an account budget and becomes the
            // number of plans for plan budgets. It is read before Excute, because ModifyPlanBudget
            // empties the selects list as it runs.
            int count = 1;
            try
            {
                if (selects == null || selects.Count == 0)
                    opBudget.OpType(TargetLevel.Account);
                else
                {
                    opBudget.OpType(TargetLevel.Plan);
                    count = selects.Count;
                }

                // The body runs when Excute is called. Params arrive in the order given to Excute:
                // the plan ID list first, then the BidBudget.
                cmdTask = CmdManager.CreateTaskCommand(MyTools.NewGuid(), backupuuid, "PC账户_开启自动分时折扣_" + backupuuid + "_自动分时折扣计划暂停时间段", (command, Params) =>
                {
                    bool resultB = false;
                    BidBudget temp_opBudget = new BidBudget();
                    try
                    {
                        if (command.IsCancel)
                        {
                            command.Complate(null, null, CancelTextMessage);
                            return;
                        }

                        // For an account-level run this may be null or empty; only
                        // ModifyPlanBudget reads it.
                        var temp_sel = Params[0] as List<long>;

                        temp_opBudget = Params[1] as BidBudget;

                        // Both helpers return true unless they throw. A failed API call reaches
                        // the catch blocks as BidException, which shows the service's message, or
                        // as another exception, which shows a generic one.
                        resultB = temp_opBudget.OpType() == TargetLevel.Account
                                     ? ModifyAccountBudget(_Account, temp_opBudget.Budget())
                                     : ModifyPlanBudget(_Account, temp_sel, temp_opBudget.Budget());
                    }
                    catch (BidException x)
                    {
                        command.Complate(false, null, ErrorTextMessage);
                        if (temp_opBudget.OpType() == TargetLevel.Account)
                            BidSogouClientLog.BidKeyword.Print.Error("修改账户预算失败", x);
                        else
                            BidSogouClientLog.BidKeyword.Print.Error("修改推广计划预算失败", x);
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageDialog.Show(x.Message, ApplicationNameText, MessageBoxButton.OK);
                        });
                    }
                    catch (Exception ex)
                    {
                        command.Complate(false, null, ErrorTextMessage);
                        BidSogouClientLog.BidKeyword.Print.Error("修改预算执行异常", ex);
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageDialog.Show(temp_opBudget.OpType().ToString() + " 执行发生异常", ApplicationNameText, MessageBoxButton.OK);
                        });
                    }
                    finally
                    {
                        // Runs on every exit, including the cancel return above, and sets the
                        // final status from resultB alone.
                        if (resultB) command.Complate(true, null, CompletedTextMessage);
                        else command.Complate(false, null, ErrorTextMessage);
                    }

                }, true, false);

                // On failure the user gets a dialog on the UI thread and the method returns false
                // without starting anything.
                if (cmdTask == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageDialog.Show("更新任务创建失败", ApplicationNameText, MessageBoxButton.OK);
                    });
                    return false;
                }
                cmdTask.Report(0, count, "PC账户_开启自动分时折扣_" + backupuuid + "_自动分时折扣计划暂停时间段");
                // Starts the task with the list and budget that the body unpacks as Params[0] and
                // Params[1].
                cmdTask.Excute(selects, opBudget);

                // The modal progress dialog appears only when more than one plan is selected;
                // account and single-plan updates return right after starting.
                if (selects != null && selects.Count > 1)
                {
                    EditorProgressBar ep = new EditorProgressBar(cmdTask, 500, null);
                    ep.ShowDialog();
                }
                return true;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 修改账户预算
        /// </summary>
        /// <param name="account"></param>
        /// <param name="budget"></param>
        /// <returns></returns>
        private bool ModifyAccountBudget(DBKey account, double budget)
        {
            // A null account counts as nothing to do and returns success. Progress is reported as
            // one item of one. A failed call throws from ApiAccountUpdateAccountInfo rather than
            // returning false.
            if (account == null) return true;

            int updateCount = 0;
            int allcount = 1;

            AccountInfoType model = new AccountInfoType();
            model.accountid = account.Key.ToLong();
            model.budget = budget;

            updateCount++;

            // The 200 ms pause follows a true result only. A failure throws instead, so there is
            // no pause before the error is handled.
            if (ApiAccountUpdateAccountInfo(account.Key.ToLong(), model)) System.Threading.Thread.Sleep(200);

            cmdTask.Report(updateCount, allcount, "PC账户_开启自动分时折扣_账户全计划指定时段暂停");
            return true;
        }

        /// <summary>
        /// 修改计划预算
        /// </summary>
        /// <param name="account"></param>
        /// <param name="selects"></param>
        /// <param name="budget"></param>
        /// <returns></returns>
        private bool ModifyPlanBudget(DBKey account, List<long> selects, double budget)
        {
            // Consumes selects: each batch removes its IDs from the front of the list, so the
            // caller's list is empty afterwards. For example, 1000 plans go out as batches of 450,
            // 450 and 100, with progress reported as 450, 900 and 1000 of 1000.
            if (selects == null || !(selects.Count > 0)) return true;

            int updateCount = 0;
            int allCount = selects.Count;

            do
            {

                List<cpcPlanType> bpList = new List<cpcPlanType>();
                #region 批量修改计划预算set
                // Every plan in the batch gets the same budget value.
                for (int i = 0; i < 450; i++)
                {
                    if (!(selects.Count > 0))
                    {
                        break;
                    }
                    cpcPlanType tmpMPlan = new cpcPlanType();
                    tmpMPlan.cpcPlanId = selects[0];
                    tmpMPlan.budget = budget;
                    bpList.Add(tmpMPlan);

                    selects.RemoveAt(0);
                }
                #endregion

                updateCount += bpList.Count;

                // A plan-level write that the service refuses for lack of permission shows a
                // message and returns true, so the loop moves on to the next batch.
                if (ApiCpcPlanUpdateCpcPlanInfo(account.Key.ToLong(), bpList)) System.Threading.Thread.Sleep(200);

                cmdTask.Report(updateCount, allCount, "PC账户_开启自动分时折扣_批量修改推广计划预算");

            } while (selects.Count > 0);

            return true;
        }

        #endregion

        #region 修改关键词出价

        /// <summary>
        /// 修改关键词出价 [固定价格/百分比/数值梯度/期初价格/备份价格]
        /// </summary>
        /// <param name="args"></param>
        /// <param name="backupuuid"></param>
        /// <returns></returns>
        internal bool RunBidUpdateTask(PriceCommandArgs args, string backupuuid = "")
        {
            try
            {
                // Any non-empty backup ID is replaced by a fixed label before the task is created.
                // The ID used to restore a backup comes from the PriceCommandArgs, not from this
                // parameter.
                if (!string.IsNullOrEmpty(backupuuid))
                    backupuuid = "调价备份";

                cmdTask = CmdManager.CreateTaskCommand(MyTools.NewGuid(), backupuuid, "批量修改关键词出价", (command, Params) =>
                {
                    bool result = false;
                    try
                    {
                        if (command.IsCancel)
                        {
                            command.Complate(null, null, CancelTextMessage);
                            return;
                        }

                        // Mode picks the path. Fixed sets one price on every selected keyword.
                        // Percent and Gradient change the current prices of every keyword in the
                        // cache. Initial and Backup restore stored prices for the selected
                        // keywords.
                        var temp_args = Params[0] as PriceCommandArgs;

                        if (temp_args.Mode() == PriceMode.Fixed)
                        {
                            result = ModifyBidPrice(temp_args.Value());
                            if (result)
                                OperatorLog.SetDisplayLog("修改关键词出价，共" + _Selects.Count.ToString() + "个关键词");
                        }
                        else if (temp_args.Mode() == PriceMode.Percent)
                        {
                            result = ModifyBidPrice(temp_args.Value(), temp_args.TopPrice(), temp_args.RangeType());
                            if (result)
                                OperatorLog.SetDisplayLog("修改关键词出价，共" + _Selects.Count.ToString() + "个关键词");
                        }
                        else if (temp_args.Mode() == PriceMode.Gradient)
                        {
                            result = ModifyBidPriceByGradient(temp_args.Value(), temp_args.TopPrice(), temp_args.RangeType());
                            if (result)
                                OperatorLog.SetDisplayLog("修改关键词出价，共" + _Selects.Count.ToString() + "个关键词");
                        }
                        else if (temp_args.Mode() == PriceMode.Initial)
                        {
                            result = InitPrice();
                            if (result)
                                OperatorLog.SetDisplayLog("恢复关键词出价，共" + _Selects.Count.ToString() + "个关键词");
                        }
                        else if (temp_args.Mode() == PriceMode.Backup)
                        {
                            result = InitPrice(temp_args.backupuuid);
                            if (result)
                                OperatorLog.SetDisplayLog("恢复关键词出价，共" + _Selects.Count.ToString() + "个关键词");
                        }

                        // After a successful update, the account's bound keyword data is refreshed
                        // so the display picks up the prices just saved.
                        if (result)
                            BBidKeyword.BindingDataUpdate(_Account);
                    }
                    catch (BidException x)
                    {
                        command.Complate(false, null, ErrorTextMessage);
                        BidSogouClientLog.BidKeyword.Print.Error("修改关键词出价失败", x);
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageDialog.Show(x.Message, ApplicationNameText, MessageBoxButton.OK);
                        });
                    }
                    catch (Exception ex)
                    {
                        BidSogouClientLog.BidKeyword.Print.Error("修改关键词出价执行异常", ex);
                        command.Complate(false, null, ErrorTextMessage);
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageDialog.Show("关键词出价修改执行异常", ApplicationNameText, MessageBoxButton.OK);
                        });
                    }
                    finally
                    {
                        if (result) command.Complate(true, null, CompletedTextMessage);
                        else command.Complate(false, null, ErrorTextMessage);
                    }

                }, true, false);

                if (cmdTask == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageDialog.Show("更新任务创建失败", ApplicationNameText, MessageBoxButton.OK);
                    });
                    return false;
                }

                // The dialog is created before Excute and shown modally afterwards, so this method
                // returns only when the dialog closes.
                EditorProgressBar ep = new EditorProgressBar(cmdTask, 500, null);
                cmdTask.Report(0, _Selects.Count, "批量修改关键词出价");
                cmdTask.Excute(args);
                ep.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// 修改关键词原价
        /// </summary>
        /// <param name="account"></param>
        /// <param name="cpclist"></param>
        /// <param name="dicBids"></param>
        /// <returns></returns>
        private bool ModifyCpcPriceByBid(DBKey account, List<cpcType> cpclist, Dictionary<long, MBidKeyword> dicBids)
        {
            // Consumes cpclist in batches of minSelects from the front of the list; 1200 entries
            // become requests of 500, 500 and 200. dicBids is passed through so the API helper can
            // derive mobile prices.
            if (cpclist == null || !(cpclist.Count > 0)) return true;

            int updateCount = 0;
            int allCount = cpclist.Count;

            do
            {
                List<cpcType> bpList = new List<cpcType>();
                #region 批量修改关键词匹配set
                // A pause of 200 ms follows each accepted batch, spacing out consecutive requests
                // to the service.
                for (int i = 0; i < minSelects; i++)
                {
                    if (!(cpclist.Count > 0))
                    {
                        break;
                    }
                    bpList.Add(cpclist[0]);

                    cpclist.RemoveAt(0);
                }
                #endregion

                updateCount += bpList.Count;
                if (ApiCpcUpdateCpc(account.Key.ToLong(), bpList, dicBids)) System.Threading.Thread.Sleep(200);

                cmdTask.Report(updateCount, allCount, "PC账户_开启自动分时折扣_批量修改关键词原价");

            } while (cpclist.Count > 0);

            return true;
        }

        #region 接口请求

        #region ## 修改账户预算接口请求AccountService
        /// <summary>
        /// 接口请求：修改账户预算
        /// </summary>
        /// <param name="Account"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool ApiAccountUpdateAccountInfo(long Account, AccountInfoType model)
        {
            // The account ID must be positive; zero or a negative ID throws before any request is
            // built.
            if (!(Account > 0)) throw new Exception("调用账户信息[添加/修改]接口仅限管理员账户有权访问此方法 ：" + Account.ToString());

            ApiHeader _Header = AppGlobal.GetAuthHeader(Account, ETokenType.Sogou);
            AccountService _AccountService = new AccountService(_Header);

            ApiResult<AccountInfoType> result = _AccountService.updateAccountInfo(model);

            // A permission failure with code 1000004 on the first call shows a message and returns
            // true without retrying or saving locally.
            if (result.status != ResultStatus.Success && result.failures != null && result.failures.Count > 0 && result.failures[0].code == 1000004)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("没有权限访问该计划", ApplicationNameText, MessageBoxButton.OK);
                });
                return true;
            }

            int setcount = 0;
            if (result.status != ResultStatus.Success)
            {
                // Up to three retries with the same model, so there are at most four calls in all.
                // If the last status is still not Success, a BidException carries that response's
                // desc.
                while (result.status != ResultStatus.Success && setcount < 3)
                {
                    result = _AccountService.updateAccountInfo(model);
                    setcount += 1;
                }
            }

            if (result.status != ResultStatus.Success)
            {
                throw new BidException("推广计划预算修改失败：" + result.desc);
            }
            // The local account record is written from the request model rather than from the
            // response, so budget must have been set on the model.
            MAccount updateData = new MAccount();
            updateData.SetAccountID(model.accountid.Value);
            updateData.SetBudget(model.budget.Value);
            updateData.IsBudget = true;

            return BAccountBase.Update(new DBKey() { Type = DBType.BidSogou, Key = Account.ToString() }, updateData);
        }
        #endregion

        #region ## 修改推广计划预算接口请求CpcPlanService
        /// <summary>
        /// 接口请求：修改推广计划预算
        /// </summary>
        /// <param name="Account"></param>
        /// <param name="cpcPlanlist"></param>
        /// <returns></returns>
        private bool ApiCpcPlanUpdateCpcPlanInfo(long Account, List<cpcPlanType> cpcPlanlist)
        {
            if (!(Account > 0)) throw new Exception("调用修改推广计划预算[添加/修改]接口仅限管理员账户有权访问此方法 ：" + Account.ToString());
            // An empty plan list is accepted as nothing to send.
            if (cpcPlanlist == null || !(cpcPlanlist.Count > 0)) return true;

            ApiHeader _Header = AppGlobal.GetAuthHeader(Account, ETokenType.Sogou);
            CpcPlanService _CpcPlan = new CpcPlanService(_Header);

            var result = _CpcPlan.updateCpcPlan(new cpcPlanUpdateCpcPlanReq() { cpcPlanTypes = cpcPlanlist });

            int setcount = 0;
            if (result.status != ResultStatus.Success)
            {
                while (result.status != ResultStatus.Success && setcount < 3)
                {
                    result = _CpcPlan.updateCpcPlan(new cpcPlanUpdateCpcPlanReq() { cpcPlanTypes = cpcPlanlist });
                    setcount += 1;
                }
            }

            // After retries, a missing body counts as failure too. Only failure code 4 is turned
            // into a permission message with a true result; any other failure throws.
            if (result.status != ResultStatus.Success || result.body == null)
            {
                if (result.failures != null && result.failures.Count > 0)
                {
                    if (result.failures[0].code == 4)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageDialog.Show("没有权限访问该计划", ApplicationNameText, MessageBoxButton.OK);
                        });
                        return true;
                    }
                }
                throw new BidException("推广计划预算修改失败：" + result.desc);
            }

            List<MPlan> updatePlanlist = new List<MPlan>();

            // The local plans are updated from the plans returned in the response. A plan whose
            // budget comes back null is stored with budget 0.
            foreach (var tplan in result.body.cpcPlanTypes)
            {
                MPlan tmpMPlan = new MPlan();
                tmpMPlan.SetPlanId(tplan.cpcPlanId.Value);
                tmpMPlan.Budget = !tplan.budget.HasValue ? 0 : tplan.budget.Value;
                tmpMPlan.IsBudget = true;
                updatePlanlist.Add(tmpMPlan);
            }

            return BPlanBase.Update(new DBKey() { Type = DBType.BidSogou, Key = Account.ToString() }, updatePlanlist);
        }
        #endregion

        #region ## 修改推广关键词出价接口请求CpcService
        /// <summary>
        /// 接口请求：修改推广关键词出价
        /// </summary>
        /// <param name="Account"></param>
        /// <param name="cpclist"></param>
        /// <param name="dicBids"></param>
        /// <returns></returns>
        private bool ApiCpcUpdateCpc(long Account, List<cpcType> cpclist, Dictionary<long, MBidKeyword> dicBids)
        {
            if (!(Account > 0)) throw new Exception("调用修改推广关键词出价接口仅限管理员账户有权访问此方法 ：" + Account.ToString());
            if (cpclist == null || !(cpclist.Count > 0)) return true;

            ApiHeader _Header = AppGlobal.GetAuthHeader(Account, ETokenType.Sogou);
            CpcService _CpcService = new CpcService(_Header);

            var result = _CpcService.updateCpc(new cpcUpdateCpcReq() { cpcTypes = cpclist });

            int setcount = 0;
            if (result.status != ResultStatus.Success)
            {
                while (result.status != ResultStatus.Success && setcount < 3)
                {
                    result = _CpcService.updateCpc(new cpcUpdateCpcReq() { cpcTypes = cpclist });
                    // Codes 1020011 and 4 stop the retries at once with a specific BidException.
                    // They are checked only on retried responses, not on the first call.
                    if (result.failures != null && result.failures.Count > 0)
                    {
                        if (result.failures[0].code == 1020011)
                            throw new BidException("修改关键词出价接口请求错误,管理员账户无法修改关键词");
                        else if (result.failures[0].code == 4)
                            throw new BidException("修改关键词出价接口请求错误,管理员账户没有权限访问该计划");
                    }

                    setcount += 1;
                }
            }

            if (result.status != ResultStatus.Success || result.body == null)
            {
                throw new BidException("修改推关键词出价接口发送失败：" + result.desc);
            }

            List<MBidKeyword> updateBidlist = new List<MBidKeyword>();

            foreach (var tkw in result.body.cpcTypes)
            {
                MBidKeyword tmpMBid = new MBidKeyword();
                tmpMBid.SetKeywordID(tkw.cpcId);
                // status and price are read with .Value, so each returned keyword is expected to
                // carry both.
                tmpMBid.OnlineStatus = (SogouEnum.OnlineStatus)tkw.status.Value;
                tmpMBid.PCPrice = tkw.price.Value;
                if (dicBids.ContainsKey(tkw.cpcId))
                {
                    tmpMBid.MobilePrice = tmpMBid.PCPrice * dicBids[tkw.cpcId].PriceRatio;
                    tmpMBid.MobilePrice = tmpMBid.MobilePrice.ToDoubleF2();
                }
                else
                    tmpMBid.MobilePrice = tmpMBid.PCPrice;

                // Only records for which IsOnlineStatus or IsPCPrice reports true go into the
                // local update.
                if (tmpMBid.IsOnlineStatus || tmpMBid.IsPCPrice)
                    updateBidlist.Add(tmpMBid);
            }

            return BBidKeywordBase.Update(new DBKey() { Type = DBType.BidSogou, Key = Account.ToString() }, updateBidlist);
        }
        #endregion


        #endregion

        #region 内部业务计算

        /// <summary>
        /// 修改[关键词/推广计划]原价 -- 全推广计划
        /// </summary>
        /// <param name="PCPrice"></param>
        /// <returns></returns>
        private bool ModifyBidPrice(double PCPrice)
        {
            List<cpcType> cpclist = new List<cpcType>();
            // The cache is loaded only when empty and then checked again; if it is still empty the
            // user is told and nothing is sent. The cache is used only for the later mobile-price
            // derivation.
            if (!(dicBids.Count > 0))
                GetBidList();

            if (dicBids == null || !(dicBids.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("预计算  关键词/推广计划 失败！", ApplicationNameText, MessageBoxButton.OK);
                });
                return false;
            }

            // Every selected ID gets the same price, whether or not it is in the cache.
            foreach (long key in _Selects)
            {
                cpcType cpc = new cpcType();
                cpc.cpcId = key;
                cpc.price = PCPrice;

                cpclist.Add(cpc);
            }
            return ModifyCpcPriceByBid(_Account, cpclist, dicBids);
        }

        /// <summary>
        /// 修改[关键词/推广计划]原价 -- 百分比
        /// </summary>
        /// <param name="PrecentValue"></param>
        /// <param name="directTopPrice"></param>
        /// <param name="ModifyRangeType"></param>
        /// <returns></returns>
        private bool ModifyBidPrice(double PrecentValue, double directTopPrice, int ModifyRangeType)
        {
            // Unlike the fixed-price path, this one walks every cached keyword rather than
            // _Selects, so it prices whatever GetBidList loaded.
            if (!(dicBids.Count > 0))
                GetBidList();

            if (dicBids == null || !(dicBids.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("预计算  关键词/推广计划 失败！", ApplicationNameText, MessageBoxButton.OK);
                });
                return false;
            }

            List<cpcType> cpclist = new List<cpcType>();
            // The base price follows each keyword's PriceRatioType: MobilePrice when it is Mobile,
            // otherwise PCPrice.
            foreach (var bd in dicBids)
            {
                var v = bd.Value;
                cpcType cpc = new cpcType();
                cpc.cpcId = v.KeywordID;

                if (v.PriceRatioType == SogouEnum.PriceRatioType.Mobile)
                    cpc.price = ValueCalc(v.MobilePrice, PrecentValue, directTopPrice, ModifyRangeType);
                else
                    cpc.price = ValueCalc(v.PCPrice, PrecentValue, directTopPrice, ModifyRangeType);

                cpclist.Add(cpc);
            }
            return ModifyCpcPriceByBid(_Account, cpclist, dicBids);
        }

        /// <summary>
        /// 恢复期初价格
        /// </summary>
        /// <returns></returns>
        private bool InitPrice()
        {
            List<cpcType> cpclist = new List<cpcType>();
            // Restores each selected keyword to its initial price, InitMobilePrice or InitPCPrice
            // according to PriceRatioType. Selected IDs missing from the cache are skipped.
            if (!(dicBids.Count > 0))
                GetBidList();

            if (dicBids == null || !(dicBids.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("预计算  关键词/推广计划 失败！", ApplicationNameText, MessageBoxButton.OK);
                });
                return false;
            }

            foreach (long item in _Selects)
            {
                cpcType cpc = new cpcType();
                cpc.cpcId = item;
                if (dicBids.ContainsKey(item))
                {
                    if (dicBids[item].PriceRatioType == SogouEnum.PriceRatioType.Mobile)
                        cpc.price = dicBids[item].InitMobilePrice;
                    else
                        cpc.price = dicBids[item].InitPCPrice;

                    cpclist.Add(cpc);
                }
            }
            return ModifyCpcPriceByBid(_Account, cpclist, dicBids);
        }

        /// <summary>
        /// 恢复原价
        /// </summary>
        /// <returns></returns>
        private bool InitPrice(string backupUUID)
        {
            List<cpcType> cpclist = new List<cpcType>();
            if (!(dicBids.Count > 0))
                GetBidList();

            if (dicBids == null || !(dicBids.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("预计算  关键词/推广计划 失败！", ApplicationNameText, MessageBoxButton.OK);
                });
                return false;
            }

            // Loads the backup detail records for the selected IDs of this backup. A keyword is
            // restored only when it is both cached and present in the backup; MBPrice or PCPrice
            // is chosen by the cached PriceRatioType.
            Dictionary<long, MKPriceBackupDetail> dicdetail = BKPriceBackupDetail.GetDetaillDic(_Account, backupUUID, _Selects);

            foreach (long item in _Selects)
            {
                if (!dicBids.ContainsKey(item) || !dicdetail.ContainsKey(item))
                    continue;
                cpcType cpc = new cpcType();
                cpc.cpcId = item;
                if (dicBids[item].PriceRatioType == SogouEnum.PriceRatioType.Mobile)
                    cpc.price = dicdetail[item].MBPrice;
                else
                    cpc.price = dicdetail[item].PCPrice;
                cpclist.Add(cpc);
            }
            return ModifyCpcPriceByBid(_Account, cpclist, dicBids);
        }

        #region ## 优质账户计算方式

        /// <summary>
        ///  百分比 动态计算最终价格 
        /// </summary>
        /// <param name="oldValue">关键词原始价格</param>
        /// <param name="ipnustValue">调价快的值</param>
        /// <param name="directTopPrice">出价上线</param>
        /// <param name="ModifyRangeType">增加或是降低</param>
        /// <returns></returns>
        private double ValueCalc(double oldValue, double ipnustValue, double directTopPrice, int ModifyRangeType)
        {
            // Mode 0 raises and mode 1 lowers by a fraction of the old price; any other mode keeps
            // it. For example, old 2.00 with 0.1 in mode 0 gives 2.20, cut to 2.10 if the limit is
            // 2.10 and never above 999.99. A limit of 0 or less is ignored.
            switch (ModifyRangeType)
            {
                case 0:
                    double addvalue = oldValue + (oldValue * ipnustValue);
                    if (addvalue > directTopPrice && directTopPrice > 0)
                        addvalue = directTopPrice;
                    if (addvalue > 999.99)
                        addvalue = 999.99;
                    return addvalue;
                case 1:
                    // In mode 1 the limit acts as a floor. Old 1.00 with 0.5 gives 0.50; with a
                    // limit of 0.80 the result is raised to 0.80. A limit of 0 or less is ignored,
                    // and the result is never below codeError.
                    double subvalue = oldValue - (oldValue * ipnustValue);
                    if (subvalue < directTopPrice && directTopPrice > 0)
                        subvalue = directTopPrice;
                    if (subvalue < codeError)
                        subvalue = codeError;
                    return subvalue;
                default: return oldValue;
            }
        }

        /// <summary>
        ///  数值梯度 动态计算最终价格 
        /// </summary>
        /// <param name="oldValue">关键词原始价格</param>
        /// <param name="gradientValue">梯度</param>
        /// <param name="directTopPrice">出价上线</param>
        /// <param name="ModifyRangeType">增加或是降低</param>
        /// <returns></returns>
        private double GradientCalc(double oldValue, double gradientValue, double directTopPrice, int ModifyRangeType)
        {
            // Same bounds as ValueCalc, but adds or subtracts a fixed step. For example, old 1.50
            // with step 0.30 gives 1.80 in mode 0 and 1.20 in mode 1; 0.10 minus 0.30 becomes
            // 0.01.
            switch (ModifyRangeType)
            {
                case 0:
                    double addvalue = oldValue + gradientValue;
                    if (addvalue > directTopPrice && directTopPrice > 0)
                        addvalue = directTopPrice;
                    if (addvalue > 999.99)
                        addvalue = 999.99;
                    return addvalue;
                case 1:
                    double subvalue = oldValue - gradientValue;
                    if (subvalue < directTopPrice && directTopPrice > 0)
                        subvalue = directTopPrice;
                    if (subvalue < codeError)
                        subvalue = codeError;
                    return subvalue;
                default: return oldValue;
            }
        }

        #endregion

        #endregion

        #region 原价调价 数值梯度

        /// <summary>
        /// 修改[关键词/推广计划]原价 -- 数值梯度
        /// </summary>
        /// <param name="MPriceModifyRange">梯度</param>
        /// <param name="directTopPrice">上限价格</param>
        /// <param name="ModifyRangeType">0：增加 1：降低</param>
        /// <returns></returns>
        private bool ModifyBidPriceByGradient(double MPriceModifyRange, double directTopPrice, int ModifyRangeType)
        {
            // Like the percent path, this loads the cache when empty and adjusts every cached
            // keyword, taking MobilePrice or PCPrice as the base according to PriceRatioType.
            if (!(dicBids.Count > 0))
                GetBidList();

            if (dicBids == null || !(dicBids.Count > 0))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("预计算  关键词/推广计划 失败！", ApplicationNameText, MessageBoxButton.OK);
                });
                return false;
            }

            List<cpcType> cpclist = new List<cpcType>();
            foreach (var bd in dicBids)
            {
                var v = bd.Value;
                cpcType cpc = new cpcType();
                cpc.cpcId = v.KeywordID;

                if (v.PriceRatioType == SogouEnum.PriceRatioType.Mobile)
                    cpc.price = GradientCalc(v.MobilePrice, MPriceModifyRange, directTopPrice, ModifyRangeType);
                else
                    cpc.price = GradientCalc(v.PCPrice, MPriceModifyRange, directTopPrice, ModifyRangeType);

                cpclist.Add(cpc);
            }
            return ModifyCpcPriceByBid(_Account, cpclist, dicBids);
        }
        #endregion
    }
}
