using System;
using System.Threading;
using Pro.Bidding.Common;
using Pro.Bidding.Interface;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Algorithm;
using Pro.Bidding.Model.Parameter;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Bidding.BidHandler
{
    /// <summary>
    /// The bid run of one keyword: after the instance's checks of account, plan, group and keyword
    /// it reads the ad's position from the platform at the current
    /// price, lets BidAdPriceHalf decide the next price, sets that price through the platform, waits
    /// for the page to follow and reads again, until the rule's rank range is met at the lowest
    /// price, a price limit decides the end, or the run is paused. The remembered result of an
    /// earlier run (the MCacheBid fields) is kept for the task manager.
    /// </summary>
    public class BidAlgorithm : MCacheBid
    {
        public BidUpdateUIHandler UpdateUI_Event;
        public BidUpdateDBHandler UpdateDB_Event;
        public BidPrintLogHandler DisplayLog_Event;

        private const int MaxSteps = 30;

        private readonly IBidInterface BidInterface;
        private readonly MBidSleep BidSleep;
        private readonly BidParaOper BidPara = new BidParaOper();
        private readonly BidAdPriceHalf BidAd;

        /// <summary>
        /// Largest change of one step, as a share of the current price.
        /// </summary>
        private readonly decimal StepRatio;

        public BidAlgorithm(MBidRunTask runTask, IBidInterface bidInterface, MBidSleep bidSleep, decimal stepRatio)
        {
            MRunTask = runTask;
            BidInterface = bidInterface;
            BidSleep = bidSleep ?? new MBidSleep();
            StepRatio = stepRatio;
            BidAd = new BidAdPriceHalf(runTask.Rule);
        }

        public MBidRunTask MRunTask { get; set; }

        public MCancelToken MCancle => MRunTask.MCancle;

        public MAdPostion CurrentADPostion => MRunTask.CurrentADPostion;

        public MAdPostion TheFirstADPostion => MRunTask.TheFirstADPostion;

        public MAdPostion ThePreADPostion => MRunTask.ThePreADPostion;

        public ECompleteStatus ExecBidTask()
        {
            ECompleteStatus status = ECompleteStatus.Fail;
            try
            {
                if (MRunTask == null || MRunTask.Rule == null) return status = ECompleteStatus.RuleIsNull;
                if (MRunTask.AutoIgnore) return status = ECompleteStatus.AutoIgnoreKeyword;
                MBidRunRule rule = MRunTask.Rule;
                rule.ResetMinTargetPostion();
                MRunTask.SetMobileRatio(rule.MobileRatio);
                MRunTask.EPriceRatioType = rule.PriceRatioType;
                decimal start = rule.Device == EDeviceType.Mobile ? rule.MbPrice : rule.PcPrice;
                MRunTask.SetKeywordOrgBidPrice(start);
                MRunTask.SetCurrentKeywordBidPrice(start);
                if (rule.BidAlarmType == 0) rule.setAutoAlarmPrice(rule.InitPcPrice, rule.InitMobilePrice, rule.MaxBid);
                MRunTask.CurrentADPostion = null;
                MRunTask.TheFirstADPostion = null;
                MRunTask.ThePreADPostion = null;
                UpdateDB(EBidUpdateDBType.BeginBid);
                UpdateDB(EBidUpdateDBType.BidSetInit);
                UpdateUI(EBidUpdateUIType.IniBidRule);
                status = Verify();
                if (status != ECompleteStatus.Succeed) return status;

                while (true)
                {
                    if (MCancle.IsCancle) return status = ECompleteStatus.PauseOK;
                    if (MRunTask.GetStepIndex() >= MaxSteps)
                    {
                        BiddingLog.Bidding.Print.Error("出价关键词" + rule.KeywordId + "超过最大迭代" + MaxSteps + "次");
                        return status = ECompleteStatus.Fail;
                    }
                    status = ReadPostion();
                    if (status != ECompleteStatus.Succeed) return status;

                    MBidResult result = BidAd.GetBidResult(MRunTask.CurrentADPostion);
                    switch (result.Status)
                    {
                        case ECompleteStatus.Active:
                            if (rule.BidAlarmType != 3 && result.Price > rule.AlarmPrice)
                            {
                                SetPrice(MRunTask.KeywordOrgBidPrice);
                                status = ECompleteStatus.KeywordPriceAboveAlarmPrice;
                                break;
                            }
                            status = SetPrice(Limit(result.Price));
                            if (status != ECompleteStatus.Succeed) return status;
                            Sleep();
                            continue;
                        case ECompleteStatus.Succeed:
                        case ECompleteStatus.MaxBidBestRank:
                            status = SetPrice(result.Price);
                            break;
                        case ECompleteStatus.MaxBidRetain:
                            status = SetPrice(rule.MaxBid);
                            break;
                        case ECompleteStatus.MaxBidSetRestore:
                            status = SetPrice(rule.RestorePrice);
                            break;
                        default:
                            status = SetPrice(MRunTask.KeywordOrgBidPrice);
                            break;
                    }
                    if (status == ECompleteStatus.Succeed) status = result.Status;
                    break;
                }

                if (status == ECompleteStatus.Succeed && rule.VirtualHeightType != EVirtualType.None) SetVirtualHeight(rule);
                // The rank recorded is the one at the price the round leaves.
                if (MRunTask.CurrentADPostion.Price != MRunTask.KeywordCurrentBidPrice && !MCancle.IsCancle)
                {
                    Sleep();
                    ReadPostion();
                }
                return status;
            }
            catch (Exception e)
            {
                BiddingLog.Bidding.Print.Error("BidAlgorithm.ExecBidTask", e);
                return status = ECompleteStatus.Fail;
            }
            finally
            {
                if (MRunTask != null)
                {
                    MRunTask.CurrentBidStatus = status;
                    MRunTask.CompleteStatus = status;
                    UpdateDB(EBidUpdateDBType.BidFinsh);
                    UpdateUI(EBidUpdateUIType.UpdateKeywordStatus);
                }
            }
        }

        /// <summary>
        /// The instance's checks of the account, plan, group and keyword before the round reads a
        /// position (as 029's BidTemplate.RunBidTask runs its instance's): the first that does not
        /// pass ends the round with its status, no price set.
        /// </summary>
        private ECompleteStatus Verify()
        {
            MBidRunRule rule = MRunTask.Rule;
            ECompleteStatus status = BidInterface.GetVerifyAccount(new ParaAccount { AccountId = rule.AccountId, MCancle = MCancle });
            if (status != ECompleteStatus.Succeed) return status;
            status = BidInterface.GetVerifyCampaign(new ParaPlan { AccountId = rule.AccountId, PlanId = rule.PlanId, MCancle = MCancle });
            if (status != ECompleteStatus.Succeed) return status;
            ParaGroup group = new ParaGroup { AccountId = rule.AccountId, GroupId = rule.GroupId, MCancle = MCancle };
            status = BidInterface.GetVerifyAdGroup(group);
            if (status != ECompleteStatus.Succeed) return status;
            ParaKeyword keyword = BidPara.GetParaKeyword(MRunTask);
            keyword.GroupPrice = group.GroupPrice;
            status = BidInterface.GetVerifyKeyword(keyword);
            if (status == ECompleteStatus.Succeed) MRunTask.KeywordStatus = keyword.Status;
            return status;
        }

        /// <summary>
        /// Asks the platform where the ad shows at the current price; a position it cannot find
        /// counts as not shown.
        /// </summary>
        private ECompleteStatus ReadPostion()
        {
            ParaWebAdPostion para = new ParaWebAdPostion
            {
                AccountId = MRunTask.Rule.AccountId,
                PlanId = MRunTask.Rule.PlanId,
                GroupId = MRunTask.Rule.GroupId,
                KeywordId = MRunTask.Rule.KeywordId,
                Keyword = string.IsNullOrEmpty(MRunTask.Rule.ReplaceKeyword) ? MRunTask.Rule.Keyword : MRunTask.Rule.ReplaceKeyword,
                RegionCode = MRunTask.Rule.Region,
                StepIndex = MRunTask.GetStepIndex(),
                MCancle = MRunTask.MCancle
            };
            ECompleteStatus status = BidInterface.GetAdPostionWebManager(para);
            if (status != ECompleteStatus.Succeed) return status;

            MAdPostion postion = para.ResultPostion != null ? para.ResultPostion.Copy() : new MAdPostion { Postion = EPostionType.None };
            postion.Price = MRunTask.KeywordCurrentBidPrice;
            MRunTask.ThePreADPostion = MRunTask.CurrentADPostion;
            MRunTask.CurrentADPostion = postion;
            if (MRunTask.TheFirstADPostion == null) MRunTask.TheFirstADPostion = postion.Copy();

            UpdateDB(EBidUpdateDBType.BidLog, postion, MRunTask.ThePreADPostion ?? postion);
            Log(EBidLogType.KeywordCurrentPrice);
            return ECompleteStatus.Succeed;
        }

        /// <summary>
        /// Sets the keyword's price through the platform; the run's prices follow only when the
        /// platform took it.
        /// </summary>
        private ECompleteStatus SetPrice(decimal price)
        {
            if (price == MRunTask.KeywordCurrentBidPrice) return ECompleteStatus.Succeed;
            ParaUpdateKPrice para = BidPara.GetParaUpdateKPrice(MRunTask, MRunTask.GetPcPrice(price));
            ECompleteStatus status = BidInterface.UpdateKeywodPrice(para);
            if (status != ECompleteStatus.Succeed && status != ECompleteStatus.KeywordNullity) return status;
            MRunTask.SetKeywordPreBidPrice(MRunTask.KeywordCurrentBidPrice);
            MRunTask.SetCurrentKeywordBidPrice(price);
            MRunTask.KeywordStatus = para.Keywordstatus;
            MRunTask.AdPriceTime = DateTime.Now;
            UpdateDB(EBidUpdateDBType.Bidding);
            UpdateUI(EBidUpdateUIType.UpdatePrice);
            Log(EBidLogType.UpdateKeywordCurrentPriceSuccess);
            return ECompleteStatus.Succeed;
        }

        /// <summary>
        /// Keeps one step within StepRatio of the current price.
        /// </summary>
        private decimal Limit(decimal price)
        {
            decimal current = MRunTask.KeywordCurrentBidPrice;
            decimal most = Math.Round(current * StepRatio, 2, MidpointRounding.AwayFromZero);
            if (StepRatio <= 0 || current <= 0 || most <= 0) return price;
            if (price > current + most) return current + most;
            if (price < current - most) return current - most;
            return price;
        }

        private void SetVirtualHeight(MBidRunRule rule)
        {
            decimal price = MRunTask.KeywordCurrentBidPrice;
            if (rule.VirtualHeightType == EVirtualType.Fixation) price = Math.Round(price + rule.VirtualHeight, 2);
            else if (rule.VirtualHeightType == EVirtualType.Scale) price = Math.Round(price + rule.VirtualHeight * price, 2);
            if (price > rule.MaxBid) price = rule.MaxBid;
            SetPrice(price);
        }

        /// <summary>
        /// Waits ServiceSleep for the result page to follow the new price, in slices so a pause is
        /// seen within half a second.
        /// </summary>
        private void Sleep()
        {
            long time = BidSleep.ServiceSleep;
            while (time > 0 && !MCancle.IsCancle)
            {
                Thread.Sleep((int)Math.Min(500, time));
                time -= 500;
            }
        }

        private void UpdateDB(EBidUpdateDBType type, MAdPostion current = null, MAdPostion last = null)
        {
            BidUpdateDBEvent e = new BidUpdateDBEvent(type);
            if (current != null)
            {
                e.OperatorDic[EUpdateType.CurrentAdPostion] = current;
                e.OperatorDic[EUpdateType.LasttAdPostion] = last;
            }
            UpdateDB_Event?.Invoke(this, e);
        }

        private void UpdateUI(EBidUpdateUIType type)
        {
            UpdateUI_Event?.Invoke(this, new BidUpdateUIEvent(type) { KeywordId = MRunTask.Rule.KeywordId, Status = MRunTask.CurrentBidStatus, Task = MRunTask.Task });
        }

        private void Log(EBidLogType type)
        {
            DisplayLog_Event?.Invoke(this, new BidPrintLogEvent(type) { KeywordId = MRunTask.Rule.KeywordId, Task = MRunTask.Task });
        }
    }
}
