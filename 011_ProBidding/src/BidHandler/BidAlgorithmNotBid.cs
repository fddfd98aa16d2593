/*
 * Drives an iterative bid adjustment for one keyword task: it seeds the task's prices, ratios and
 * alarm price, then moves through positions step by step until the price helper reports a final
 * result. ExecBidTask prepares the state, computes the first position and hands off to
 * EntryNotBidStatus. EntryNotBidStatus repeats EntryOptimalStrategy, AutoSleep and
 * NewNotbidPostion while the result stays Active. Price changes pass through UpdateKeywordPrice
 * and PrepareUpdateKeyword, which call the remote interface only for final results, so probe steps
 * change local state only. All methods share the MRunTask object and its NotBid state, and report
 * progress through the three event delegates.
 */
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Algorithm;
using Pro.Bidding.Model.Parameter;
using Pro.Common;
using System;
using System.Threading;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Bidding.BidHandler
{
    /// <summary>
    /// One instance works on one MRunTask. The positions, prices and NotBid state it changes all
    /// live on that task object, not in this class.
    /// </summary>
    public class BidAlgorithmNotBid
    {
        /// <summary>
        /// These three public delegate fields are invoked directly, with no null checks. All must
        /// be assigned before ExecBidTask runs, because calling an unassigned one throws.
        /// </summary>
        public BidUpdateUIHandler UpdateUI_Event;
        public BidUpdateDBHandler UpdateDB_Event;
        public BidPrintLogHandler DisplayLog_Event;
        public MBidRunTask MRunTask { get; set; }
        private MBidSleep BidSleep { get; set; }
        private Interface.IBidInterface BidInterface { get; set; }
        private BidParaOper BidPara { get; set; }
        /// <summary>
        /// Price-step helper built from the task rule. It supplies bid results for a position, the
        /// minimum step interval, a price-to-position cache (DicADPostion) and TryDownAdPrice.
        /// </summary>
        private BidAdPriceHalf BidAd { get; set; }
        public BidAlgorithmNotBid(MBidRunTask mRuntask, Interface.IBidInterface _interface, MBidSleep _bidsleep)
        {
            BidPara = new BidParaOper();
            BidAd = null;
            MRunTask = mRuntask;
            BidAd = new BidAdPriceHalf(MRunTask.Rule);   
            BidInterface = _interface;
            BidSleep = _bidsleep;
            //这里拷贝的是创计划获取的的初始值，
            var notbidAtomPrice = mRuntask.NotBidAtomPrice;
            // Replaces any earlier NotBid state, so the atom price starts from the value copied
            // from the task here. ExecBidTask later overwrites the iterating value but keeps the
            // original one for recomputation.
            MRunTask.NotBid = new MNotBid();
            MRunTask.NotBid.SetOrgNotbidAtomPrice(notbidAtomPrice);//保存原始价格
            MRunTask.NotBid.SetNotbidAtomPrice(notbidAtomPrice);//保存迭代价格
            MRunTask.NotBid.SetNotBidStopPrice(mRuntask.NotBidStopPrice);//保存终止价格
        }
        /// <param name="_curKeywordPrice">底价无效词传0</param>
        public ECompleteStatus ExecBidTask(decimal _curKeywordPrice, EPriceRatioType priceRatioType, decimal priceRatio, MAdPostion notbidPostion)
        {
            ECompleteStatus status = ECompleteStatus.Fail;
            try
            {
                MRunTask.Rule.ResetMinTargetPostion();//重置最低目标位置
                // Stores a copy of the caller's position. NotbidPostion hands out copies of it,
                // with a new price, whenever a probe price is above the step threshold.
                MRunTask.NotBid.SetNotbidPostion(notbidPostion.Copy());//保存迭代位置
                MRunTask.NotBid.SetCurrentKeywordPrice(_curKeywordPrice);
                // The ratio and its type are written to both rule and task. PrepareUpdateKeyword
                // reads Rule.MobileRatio and MRunTask.EPriceRatioType, while the log line below
                // reads MRunTask.MobileRatio.
                MRunTask.Rule.PriceRatioType = priceRatioType;
                MRunTask.Rule.MobileRatio = priceRatio;
                MRunTask.EPriceRatioType = priceRatioType;
                MRunTask.GroupMobileRatio = MRunTask.Rule.MobileRatio;
                MRunTask.PlanMobileRatio = MRunTask.Rule.MobileRatio;
                MRunTask.SetMobileRatio(MRunTask.Rule.MobileRatio);
                if (MRunTask == null )
                {
                    status = ECompleteStatus.RuleIsNull;
                    return status;
                }
                if( MRunTask.Rule == null)
                {
                    status = ECompleteStatus.RuleIsNull;
                    return status;
                }
                // AutoIgnore ends the pass before any price change, event or remote call, but the
                // finally block still reports the keyword status.
                if (MRunTask.AutoIgnore)
                {
                    status = ECompleteStatus.AutoIgnoreKeyword;
                    return ECompleteStatus.AutoIgnoreKeyword;
                }
                // Starting prices come from the rule fields for the device: a mobile rule uses
                // InitMobilePrice/MbPrice, any other device the PC pair.
                if (MRunTask.Rule.Device == EDeviceType.Mobile)
                {
                    MRunTask.SetKeywordOrgBidPrice(MRunTask.Rule.InitMobilePrice);
                    MRunTask.SetCurrentKeywordBidPrice(MRunTask.Rule.MbPrice);
                }
                else
                {
                    MRunTask.SetKeywordOrgBidPrice(MRunTask.Rule.InitPcPrice);
                    MRunTask.SetCurrentKeywordBidPrice(MRunTask.Rule.PcPrice);
                }
                UpdateDB_Event(MRunTask, new BidUpdateDBEvent(EBidUpdateDBType.IniBidRule));
                UpdateUI_Event(MRunTask, new BidUpdateUIEvent(EBidUpdateUIType.IniBidRule) {  Status =  ECompleteStatus.Active});

                // Returning here on cancellation skips price derivation, while the finally block
                // still publishes the final status.
                if (MRunTask.MCancle.IsCancle) return ECompleteStatus.PauseTaskRestore;
                //获取对应的价格
                var oldPrice = _curKeywordPrice;
                // The task converts the caller's price using the ratio set above. The result
                // becomes both the original and the current bid price, so the restore paths later
                // return to this value, not to the rule's initial price.
                decimal newPrice= MRunTask.GetBidPrice(oldPrice);
                var strDevicePriceRatio = MRunTask.Rule.Device == EDeviceType.Mobile
                    ? Config.mobilePrice
                    : Config.pcPrice;
                strDevicePriceRatio += MRunTask.EPriceRatioType == EPriceRatioType.PCRatio
                    ? Config.pcrAtio
                    : Config.mbRatio;
                Print(MRunTask.Rule.KeywordId, MRunTask.Rule.Keyword, string.Format("关键词 原价：{0} 新价：{1} 比例类型：", oldPrice.ToString(), newPrice.ToString()) + strDevicePriceRatio + "比例值:" + MRunTask.MobileRatio.ToString());
                MRunTask.SetKeywordOrgBidPrice(newPrice);
                MRunTask.SetCurrentKeywordBidPrice(newPrice);

                // The rule's initial prices are synced with the task's current device prices.
                // setAutoAlarmPrice, called only when BidAlarmType is 0, bases the alarm price on
                // them and MaxBid.
                MRunTask.Rule.InitMobilePrice = MRunTask.KeywordCurrentMbPrice;
                MRunTask.Rule.InitPcPrice = MRunTask.KeywordCurrentPCPrice;
                if(MRunTask.Rule.BidAlarmType==0)
                    MRunTask.Rule.setAutoAlarmPrice(MRunTask.Rule.InitPcPrice, MRunTask.Rule.InitMobilePrice, MRunTask.Rule.MaxBid);
                // The iterating atom price is recomputed from the stored original on every run,
                // not from the value the previous run left behind.
                decimal orgnotbidPrice = MRunTask.GetNotBidAtomPrice(newPrice, MRunTask.NotBid.OrgNotbidAtomPrice);
                MRunTask.NotBid.SetNotbidAtomPrice(orgnotbidPrice);
                BiddingLog.Bidding.Print.Error("关键词：" + MRunTask.Rule.Keyword + "-" + MRunTask.Rule.KeywordId.ToString() + "-"
                                                           + MRunTask.Rule.Device.GetAttachBinderData() + "价格区各迭代值：最小值：" + orgnotbidPrice.ToString("0.0000") + "，价格：" + newPrice.ToString());
                UpdateUI_Event.Invoke(MRunTask, new BidUpdateUIEvent(EBidUpdateUIType.UpdateIniBidPrice) {  Status =  ECompleteStatus.Active});
                UpdateDB_Event.Invoke(MRunTask, new BidUpdateDBEvent(EBidUpdateDBType.UpdateIniBidPrice));
                //初始化迭代位置
                MRunTask.CurrentADPostion = null;
                MRunTask.TheFirstADPostion = null;
                MRunTask.ThePreADPostion = null;
                status = NewNotbidPostion();
                // NewNotbidPostion returns Fail only at the step limit; that status ends the pass
                // here.
                if (status != ECompleteStatus.Succeed) return status;
                PrintNewPostion(MRunTask.CurrentADPostion, MRunTask.ThePreADPostion);

                DisplayLog_Event.Invoke(MRunTask, new BidPrintLogEvent(EBidLogType.CurrentAdPostion));
                // Runs the probing loop; its status decides which clean-up branch below applies.
                status = EntryNotBidStatus();
                // After a pause, the original price is restored only when the price actually
                // changed and the cancel type is recover or restore. Other pause types leave the
                // probed price in place.
                if (status == ECompleteStatus.PauseTaskRestore
                    && MRunTask.KeywordOrgBidPrice != MRunTask.KeywordCurrentBidPrice)
                {
                    /*暂停恢复成 底价价、原价、恢复底价*/
                    if (MRunTask.MCancle.CancleType == EPasueType.PauseCancleRecover
                        || MRunTask.MCancle.CancleType == EPasueType.PauseCancleRestore)
                    {
                        MBidResult result = new MBidResult
                        {
                            Status = ECompleteStatus.PauseTaskRestore,
                            PrePrice = MRunTask.KeywordCurrentBidPrice,
                            Price = MRunTask.KeywordOrgBidPrice,
                        };
                        UpdateKeywordPrice(result);
                    }
                }
                else if (status == ECompleteStatus.KeywordPriceAboveAlarmPrice //超过报警价
                    || status == ECompleteStatus.KeywordNotExist)
                {
                    MBidResult result = new MBidResult
                    {
                        Status = status,
                        PrePrice = MRunTask.KeywordCurrentBidPrice,
                        Price = MRunTask.KeywordOrgBidPrice,
                    };
                    UpdateKeywordPrice(result);
                }
                /*完成，做虚高处理*/
                if (ECompleteStatus.Succeed == status && EVirtualType.None != MRunTask.Rule.VirtualHeightType)
                {
                    var price = MRunTask.KeywordCurrentBidPrice;
                    if (EVirtualType.Fixation == MRunTask.Rule.VirtualHeightType)
                    {
                        price += MRunTask.Rule.VirtualHeight;
                        price = Math.Round(price, 2);
                    }
                    else if (EVirtualType.Scale == MRunTask.Rule.VirtualHeightType)
                    {
                        price += MRunTask.Rule.VirtualHeight * price;
                        price = Math.Round(price, 2);
                    }
                    if (price != MRunTask.KeywordCurrentBidPrice)
                    {
                        if (price > MRunTask.Rule.MaxBid)
                            price = MRunTask.Rule.MaxBid;
                        MBidResult a = new MBidResult
                        {
                            Status = ECompleteStatus.Succeed,
                            PrePrice = MRunTask.KeywordCurrentBidPrice,
                            Price = price,
                        };
                        UpdateKeywordPrice(a);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and the method returns the status reached so far; the
                // finally block runs first.
                BiddingLog.Bidding.Print.Error("暂无位置",e);
            }
            finally
            {
                // Runs on every exit from the try block, including early returns and exceptions,
                // so status and completion events are raised for each call.
                ParaKeyword para = BidPara.GetParaKeyword(MRunTask);
                para.MCancle = MRunTask.MCancle;
                MRunTask.KeywordStatus = para.Status;
                // Records the local status variable. For a return that passes a literal without
                // assigning it, this holds the last value assigned before that return.
                MRunTask.CurrentBidStatus = status;
                UpdateUI_Event.Invoke(MRunTask, new BidUpdateUIEvent(EBidUpdateUIType.UpdateKeywordStatus));
                UpdateDB_Event.Invoke(MRunTask, new BidUpdateDBEvent(EBidUpdateDBType.FinshKeywordBid));
            }
            return status;
        }
        /// <summary>
        /// 进入迭代
        /// </summary>
        private ECompleteStatus EntryNotBidStatus()
        {
            // Each round fetches a result for the current position and applies it. It recurses
            // while the result is Active; cancellation, a non-Active result or NewNotbidPostion's
            // step limit end the recursion.
            try
            {
                if (MRunTask.MCancle.IsCancle) return ECompleteStatus.PauseTaskRestore;
                ECompleteStatus status = ECompleteStatus.None;
                MBidResult result = BidAd.GetBidResult( MRunTask.CurrentADPostion);//获取出价结果
                status = EntryOptimalStrategy(result);
                if (status != ECompleteStatus.Active)
                {
                    // Remaps final results against the rule's minimum target. For left or right
                    // scope rules, MaxBidBestRank becomes Succeed when ComparePostion of target
                    // against current is 0 or less. Under OptimalRanking, Succeed becomes
                    // MaxBidBestRank when that comparison is above 0. ActivateKeyword success is
                    // kept as is.
                    switch (status)
                    {
                        case ECompleteStatus.MaxBidBestRank: //出最价格仍然达不到最好排名
                            if (MRunTask.Rule.Type == EBiddingRulesType.LeftScopeBidding
                                || MRunTask.Rule.Type == EBiddingRulesType.RightScopeBidding)//区间调价的话如果匹配到区间则可以提前认为是完成
                            {
                                if (MRunTask.Rule.RuleMinTargetPostion.ComparePostion(MRunTask.CurrentADPostion) <= 0)
                                    status = ECompleteStatus.Succeed;
                            }
                            break;
                        case ECompleteStatus.Succeed:
                            if(MRunTask.Rule.Type == EBiddingRulesType.ActivateKeyword)//激活无效词不需要提前匹配位置
                            {
                                status = ECompleteStatus.Succeed;
                            }
                            else if(MRunTask.Rule.Strategy == EBiddingRulesStrategy.OptimalRanking && MRunTask.Rule.RuleMinTargetPostion.ComparePostion(MRunTask.CurrentADPostion) > 0)
                            {
                                status = ECompleteStatus.MaxBidBestRank;
                            }
                            break;
                    }
                    return status;
                }
                if (MRunTask.MCancle.IsCancle) return ECompleteStatus.PauseTaskRestore;
                // Waits out the rest of the pause since the last price change before computing the
                // next position.
                AutoSleep();
                status = NewNotbidPostion();
                if (status != ECompleteStatus.Succeed) return status;
                PrintNewPostion(MRunTask.CurrentADPostion, MRunTask.ThePreADPostion);
                DisplayLog_Event.Invoke(MRunTask, new BidPrintLogEvent(EBidLogType.CurrentAdPostion));
                if (MRunTask.MCancle.IsCancle) return ECompleteStatus.PauseTaskRestore;
                // The method calls itself instead of looping, so each Active round adds one stack
                // frame.
                return EntryNotBidStatus();
            }
            catch (Exception e)
            {
                // An error in any round ends the whole loop with Fail.
                BiddingLog.Bidding.Print.Error("暂无位置",e);
                return ECompleteStatus.Fail;
            }
        }
        private ECompleteStatus EntryOptimalStrategy(MBidResult bidResult)
        {
            // Active probes are applied with isSetRPA false, so only local prices change and the
            // loop goes on. Final statuses go through UpdateKeywordPrice with a price chosen per
            // case: the result price, MaxBid, the rule's RestorePrice or the original bid price.
            // Statuses without an action return Fail.
            ECompleteStatus status = bidResult.Status;
            switch (status)
            {
                case ECompleteStatus.Active://探测无效词，更新关键词，并休眠
                    status = PrepareUpdateKeyword(bidResult, false);
                    if (status != ECompleteStatus.Succeed)
                        return status;
                    return ECompleteStatus.Active;
                case ECompleteStatus.MaxBidRetain://已经是最价并且已经达到排名要求了
                    // The price is forced to MaxBid and sent when the result carries a different
                    // price. If it already equals MaxBid, nothing is sent and the status is
                    // returned.
                    if (bidResult.Price != MRunTask.Rule.MaxBid)
                    {
                        bidResult.Price = MRunTask.Rule.MaxBid;
                        return UpdateKeywordPrice(bidResult);
                    }
                    return bidResult.Status;
                case ECompleteStatus.Succeed:
                case ECompleteStatus.MaxBidBestRank:
                    return UpdateKeywordPrice(bidResult);
                case ECompleteStatus.MaxBidSetRestore:
                    bidResult.Price = MRunTask.Rule.RestorePrice;
                    return UpdateKeywordPrice(bidResult);
                case ECompleteStatus.MaxBidRestore://找不到满足的位置，直接恢复为原价
                case ECompleteStatus.LockTargetRestore://目标锁定，恢复为原价
                    bidResult.Price = MRunTask.KeywordOrgBidPrice;//恢复原价
                    return UpdateKeywordPrice(bidResult);
                case ECompleteStatus.Fail: //出价失败
                case ECompleteStatus.KeywordNotBid:
                case ECompleteStatus.KeywordUpNotBid:
                case ECompleteStatus.KeywordDownNotBid:
                    break;
                default:
                    break;

            }
            return ECompleteStatus.Fail;
        }
        
        private ECompleteStatus UpdateKeywordPrice(MBidResult bidResult)
        {
            // Sends the price to the remote interface. On failure the interface status is returned
            // and the positions stay unchanged.
            ECompleteStatus status = PrepareUpdateKeyword(bidResult, true);
            if (ECompleteStatus.Succeed != status)
            {
                return status;
            }
            else
            {
                MAdPostion currentPostion = null;
                // When the cache holds a position for the new price, it becomes the current
                // position. A log entry is written only if its price differs from the current one.
                if (BidAd.DicADPostion.TryGetValue(bidResult.Price, out currentPostion))
                {
                    if (MRunTask.CurrentADPostion.Price != currentPostion.Price)
                    {
                        PrintNewPostion(currentPostion, MRunTask.CurrentADPostion);
                    }
                    MRunTask.CurrentADPostion = currentPostion;
                    return bidResult.Status;
                }
                else
                {
                    // Without a cached position, a copy of the current position carrying the new
                    // price is logged against the previous position. CurrentADPostion itself is
                    // left as it was.
                    MAdPostion postion = MRunTask.CurrentADPostion.Copy();
                    postion.Price = bidResult.Price;
                    PrintNewPostion(postion, MRunTask.ThePreADPostion);
                    return bidResult.Status;
                }   
            }
        }
        private ECompleteStatus PrepareUpdateKeyword(MBidResult bidResult, bool isSetRPA)
        {
            decimal currentPcPrice; decimal prePcPrice;
            decimal currentMbPrice; decimal preMbPrice;
            // Derives both device prices from the result price. In the non-PC branch, a PC price
            // of 1.235 with MobileRatio 1.5 gives 1.8525, rounded away from zero to 1.85. With
            // PCRatio, the converted price fills both current fields and preMbPrice holds it times
            // the ratio.
            if (MRunTask.EPriceRatioType == EPriceRatioType.PCRatio)
            {
                currentPcPrice = MRunTask.GetMobilePrice(bidResult.Price);
                prePcPrice = MRunTask.GetMobilePrice(bidResult.PrePrice);
                currentMbPrice = currentPcPrice;//强制比价为0
                preMbPrice = Math.Round(currentMbPrice * MRunTask.Rule.MobileRatio, 2, MidpointRounding.AwayFromZero);//保留两位运算，UI显示时会再次保留2位
            }
            else
            {
                currentPcPrice = MRunTask.GetPcPrice(bidResult.Price);
                prePcPrice = MRunTask.GetPcPrice(bidResult.PrePrice);
                preMbPrice = currentPcPrice;
                currentMbPrice = Math.Round(currentPcPrice * MRunTask.Rule.MobileRatio, 2, MidpointRounding.AwayFromZero);//保留两位运算，UI显示时会再次保留2位
            }
            // The alarm check applies only to Active probe steps and is skipped when BidAlarmType
            // is 3. If either mobile figure exceeds AlarmPrice, the method returns before any
            // state change or event.
            if (bidResult.Status == ECompleteStatus.Active
                && MRunTask.Rule.BidAlarmType != 3)  
            {
                if (preMbPrice > MRunTask.Rule.AlarmPrice || currentMbPrice > MRunTask.Rule.AlarmPrice)
                {
                    return ECompleteStatus.KeywordPriceAboveAlarmPrice;
                }
            }
            DisplayLog_Event.Invoke(MRunTask, new BidPrintLogEvent(EBidLogType.PreUpdateKeywordPrice));

            // The update parameters are built from the PC figure only.
            ParaUpdateKPrice updateKPrice = BidPara.GetParaUpdateKPrice(MRunTask, currentPcPrice);
            updateKPrice.MCancle = MRunTask.MCancle;
            Print(updateKPrice.KeywordId, MRunTask.Rule.Keyword, "更新关键词价格 原价：" + prePcPrice.ToString() + "，新价：" + currentPcPrice.ToString() + "，原出价：" + bidResult.PrePrice.ToString() + "，新出价：" + bidResult.Price.ToString());
            ECompleteStatus ustatus = ECompleteStatus.Succeed;
            // Only final results reach the remote interface. Probe steps keep ustatus as Succeed
            // and go straight to the local update.
            if (isSetRPA)
                ustatus = BidInterface.UpdateKeywodPrice(updateKPrice);
            // KeywordNullity counts as success, so the task prices still advance. AdPriceTime is
            // stamped here, and AutoSleep measures its wait from it.
            if (ustatus == ECompleteStatus.Succeed || ustatus == ECompleteStatus.KeywordNullity)
            {
                MRunTask.SetKeywordPreBidPrice(bidResult.PrePrice);
                MRunTask.SetCurrentKeywordBidPrice(bidResult.Price);
                MRunTask.CurrentBidStatus = ustatus;
                MRunTask.KeywordStatus = updateKPrice.Keywordstatus;
                MRunTask.AdPriceTime = DateTime.Now;
            }
            else
            {
                // On failure the task prices stay unchanged and the interface status goes back to
                // the caller.
                Print(updateKPrice.KeywordId, MRunTask.Rule.Keyword, "更新关键词价格失败：" + ustatus.ToString());
                MRunTask.CurrentBidStatus = ustatus;
                DisplayLog_Event.Invoke(MRunTask, new BidPrintLogEvent(EBidLogType.UpdatedKeywordPrice));
                return ustatus;
            }
            DisplayLog_Event.Invoke(MRunTask, new BidPrintLogEvent(EBidLogType.UpdatedKeywordPrice));
            UpdateUI_Event.Invoke(MRunTask, new BidUpdateUIEvent(EBidUpdateUIType.UpdatePrice));
            return ECompleteStatus.Succeed;
        }
        #region 其他
        /// <summary>
        /// 休眠 并控制休眠期间的取消结果
        /// </summary>
        private void AutoSleep()
        {
            // The remaining wait is LocalSleep minus the time elapsed since AdPriceTime, reduced
            // by 500 per 500 ms slice. For example, 3000 minus 1200 elapsed leaves 1800, which
            // runs four slices (1800, 1300, 800, 300), or 2000 ms. A remainder of zero or less
            // skips waiting.
            long time = MyTools.GetDateTimeTicks(MRunTask.AdPriceTime, DateTime.Now);
            time = BidSleep.LocalSleep - time;
            int has = 0;
            while (time > 0)
            {
                // Cancellation is checked before each slice, so a cancel ends the wait within one
                // slice.
                if (MRunTask.MCancle.IsCancle) return;
                time -= 500;
                Thread.Sleep(500);
                has += 500;
                // Every 10000 counted, which is 20 slices, a waiting log event is raised.
                if (has % 10000 == 0)
                {
                    DisplayLog_Event.Invoke(MRunTask, new BidPrintLogEvent(EBidLogType.WaitKeywordPriceused));
                }
            }
        }
        /// <summary>
        /// 计算下一个测试位置
        /// </summary>
        private ECompleteStatus NewNotbidPostion()
        {
            // Once the task's step index reaches 30, no further position is produced and the
            // caller receives Fail.
            if (MRunTask.GetStepIndex() >= 30)
            {
                BiddingLog.Bidding.Print.Error($"出价关键词{MRunTask.Rule.KeywordId.ToString()}超过最大迭代{30}次，暂停迭代！");
                return ECompleteStatus.Fail;
            }
                
            MAdPostion position = NotbidPostion(MRunTask.KeywordCurrentBidPrice);
            // The first position is recorded once per pass, since ExecBidTask clears it
            // beforehand. The previous position is a copy of the current one, or null on the first
            // step.
            if (MRunTask.TheFirstADPostion == null) MRunTask.TheFirstADPostion = position.Copy();
            if (MRunTask.CurrentADPostion == null ) MRunTask.ThePreADPostion = null; 
            else {
                MRunTask.ThePreADPostion = MRunTask.CurrentADPostion.Copy();
            }
            MAdPostion dicPostion = position.Copy();
            // If TryDownAdPrice returns a position, everything but the price is taken from it. A
            // false or null result leaves the computed position as it is.
            if (BidAd.TryDownAdPrice(ref dicPostion) )
            {
                if (dicPostion != null)
                {
                    dicPostion.Price = position.Price;
                    position = dicPostion;
                }    
            }
            MRunTask.CurrentADPostion = position.Copy();
            return ECompleteStatus.Succeed;
        }
        /// <summary>
        /// 打印新位置
        /// </summary>
        private void PrintNewPostion(MAdPostion NewPostion, MAdPostion PrePostion = null)
        {
            // Sends one bid-log insert with both positions; the previous one may be null, as on
            // the first step.
            BidUpdateDBEvent e = new BidUpdateDBEvent(EBidUpdateDBType.InsertBidLog);
            e.OperatorDic.Add(EUpdateType.CurrentMPostion, NewPostion);
            e.OperatorDic.Add(EUpdateType.PreMPostion, PrePostion);
            UpdateDB_Event.Invoke(MRunTask, e);
        }
        /// <summary>
        /// 获取位置函数，有精确位置使用精确位置，没有使用降价获取
        /// </summary>
        private MAdPostion NotbidPostion(decimal Price)
        {
            //最小迭代价格 取 当前关键词价格与 curkeywordprice last notbidpostion 中比较小的值
            decimal notbidprice = MRunTask.NotBid.NotbidAtomPrice;
            // The reference price is the original bid price for the rule's device.
            decimal currentkeywordprice = MRunTask.KeywordOrgPCPrice;
            if (MRunTask.Rule.Device == EDeviceType.Mobile)
                currentkeywordprice =  MRunTask.KeywordOrgMobilePrice;
            decimal noatommin =BidAd.GetNotBidMininterval(currentkeywordprice, notbidprice); //迭代的降价最小间隔
            // When the reference is at or above the atom price, the threshold drops one interval,
            // but only if it stays above MinBid. Otherwise it rises one interval, but only within
            // MaxBid; if neither applies, it stays at the atom price. Example: reference 2.00,
            // atom 1.50, interval 0.10 and MinBid 0.30 give 1.40.
            if (currentkeywordprice - MRunTask.NotBid.NotbidAtomPrice >= 0)  //取最小迭代值
            {
                if (MRunTask.NotBid.NotbidAtomPrice - noatommin > MRunTask.Rule.MinBid)
                    notbidprice = MRunTask.NotBid.NotbidAtomPrice - noatommin;
            }
            else
            {
                if (MRunTask.NotBid.NotbidAtomPrice + noatommin <= MRunTask.Rule.MaxBid)
                    notbidprice = MRunTask.NotBid.NotbidAtomPrice + noatommin;
            }
            MAdPostion ADPostion = new MAdPostion
            {
                Postion = EPostionType.None,
                Ranking = 0,
                Price = Price
            };
            // A price above the threshold gets a copy of the stored position with this price. At
            // or below it, a None position with ranking 0 is returned: with threshold 1.40, a
            // price of 1.45 gets the stored position and 1.40 does not.
            if (Price > notbidprice)
            {
                ADPostion = MRunTask.NotBid.NotbidPostion.Copy();
                ADPostion.Price = Price;
            }
            return ADPostion;
        }
        /// <summary>
        /// 写入关键词价格变化日志
        /// </summary>
        private void Print(long keywordId, string keyword, string log)
        {
            // keywordId and keyword are unused; only the text is written, through the price logger
            // at Error level.
            BiddingLog.BidPrice.Print.Error(log);
        }
        #endregion
    }
}
