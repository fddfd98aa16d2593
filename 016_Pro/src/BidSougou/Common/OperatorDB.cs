/*
 * Persists the state of one keyword's bidding run to the local databases, driven by events from a
 * BidAlgorithm. UpdateBidDB is the single entry point; it routes each event type to one handler,
 * and every handler reads the running task model from the sender. The handlers write partial
 * keyword and keyword-rule updates into the per-account user-data database, and they write
 * task-record rows into a per-account record database whose key is the account id followed by a
 * database index string. At the end of a run, BidFinshDoDB replaces the finished task with the
 * next scheduled one and saves rank memory. BidLogDoDB2 is shared by two handlers, and it also
 * mirrors every value it writes into the in-memory MCurrentRule that BidFinshDoDB later converts
 * into record rows.
 */
using System;

using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

using log4net;
using Pro.Bll;
using Pro.Bidding.Model;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Common;
using Pro.BidSqlite;
using Pro.BidSogou.Model.BidTask;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidTaskRecord;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Bll.BidTask;
using Pro.BidSogou.Enum;
using Pro.BidSogou.Enum;
using static Pro.BidSogou.Enum.SogouEnum;
using Pro.Bidding.SQLite;
using Pro.Bidding.BidHandler;
using Pro.BidSogou.Bll.BidTaskRecord;
using Pro.Bidding;
using MTask = Pro.BidSogou.Model.BidTask.MTask;
using MBidRankMemory = Pro.BidSogou.Model.BidData.MBidRankMemory;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;
using ProConfig = Pro.Bll.ProConfig;


namespace Pro.BidSogou.Common
{
    public partial class OperatorDB
    {
        /// <summary>
        /// Keyword and rule tables live in a user-data database keyed by the account id, so every
        /// key built from this field carries Rule.AccountId.
        /// </summary>
        static DBType KeywordDbType = DBType.UserData;  //关键词类型数据库
        /// <summary>
        /// The task table is opened with this type and no Key, so task inserts and deletes use one
        /// shared task database rather than one per account.
        /// </summary>
        static DBType TaskDbType = DBType.TaskDB;  //关键词任务数据库

        static int CurBatch = 0;

        /// <summary>
        /// The sender c is expected to be the BidAlgorithm that raised the event, and each handler
        /// casts it back. Every exception, including the validation throws inside the handlers and
        /// the throw for an unhandled type, is caught and logged here, so the caller never sees a
        /// failure and gets no signal that a write was skipped.
        /// </summary>
        internal static void UpdateBidDB(object c, BidUpdateDBEvent e)
        {
            try
            {
                // A null event is ignored silently rather than logged.
                if (e == null) { return; }
                switch (e.BidOperType)
                {
                    case EBidUpdateDBType.BeginBid:
                        BeginBidDoDB(c, e);
                        break;
                    case EBidUpdateDBType.Bidding:
                        BiddingDoDB(c, e);
                        break;
                    case EBidUpdateDBType.BidSetInit:
                        BidSetInitDoDB(c, e);
                        break;
                    case EBidUpdateDBType.BidSetLogIinit:
                        BidSetLogIinitDoDB(c, e);
                        break;
                    // InsertLog is accepted but writes nothing; listing it here stops it from
                    // reaching the default branch, which would throw and log an error.
                    case EBidUpdateDBType.InsertLog:
                        break;
                    case EBidUpdateDBType.BidFinsh:
                        BidFinshDoDB(c, e);
                        break;
                    case EBidUpdateDBType.BidLog:
                        BidLogDoDB(c, e);
                        break;
                    default:
                        throw new Exception("UpdateBidDB没有实现的操作类型=" + e.BidOperType);
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("OperatorDB.UpdateBidDB", ex);
            }
        }

        /// <summary>
        /// Marks the keyword rule as BeginBid and clears the stored position, rank and snapshot
        /// path, but only for the device being bid on, so the other device's last result stays in
        /// place. Unlike most handlers here, it uses the synchronous Update, so the reset is stored
        /// before the call returns.
        /// </summary>
        private static void BeginBidDoDB(object c, BidUpdateDBEvent e)
        {
            BidAlgorithm mAlgorithm = c as BidAlgorithm;
            if (mAlgorithm == null) { throw new Exception("BidLowPrice算出BidAlgorithm，转发出错"); }
            MBidRunTask Model = mAlgorithm.MRunTask;
            if (Model == null) { throw new Exception("Model BidAlgorithm，为null"); }
            // A DBKey of this form, with the account id and the user-data type, addresses the
            // keyword tables in every handler in this class.
            DBKey key = new DBKey { Key = Model.Rule.AccountId.ToString(), Type = KeywordDbType };
            // The rule object is a partial update: only the keyword id and the fields assigned
            // below are meant to be written.
            MBidKeywordRules rule = new MBidKeywordRules();
            rule.SetKeyWordID(Model.Rule.KeywordId);
            if (Model.Rule.Device == EDeviceType.PC)
            {
                rule.CurrentPostion = EPostionType.Invalid;
                rule.CurrentRank = 0;
                rule.PCSnapShotPath = string.Empty;
            }
            else
            {
                rule.CurrentMobilePostion = EPostionType.Invalid;
                rule.CurrentMobileRank = 0;
                rule.MBSnapShotPath = string.Empty;
            }
            rule.CompleteStatus = ECompleteStatus.BeginBid;
            //如果是项目
            if (Model.Rule.RegionType == ERegionType.Default)
            {
                rule.DefaultRegion = Model.DefaultRegion;
            }
            BBidKeywordRulesBase.Update(key, rule);
        }
        /// <summary>
        /// Writes keyword prices only when the run's mobile ratio or ratio type differs from the
        /// values stored in the rule. When both match, this event causes no database write at all.
        /// </summary>
        private static void BiddingDoDB(object c, BidUpdateDBEvent e)
        {
            BidAlgorithm mAlgorithm = c as BidAlgorithm;
            if (mAlgorithm == null) { throw new Exception("BidLowPrice算出BidAlgorithm，转发出错"); }
            MBidRunTask Model = mAlgorithm.MRunTask;
            if (Model == null) { throw new Exception("Model BidAlgorithm，为null"); }
            DBKey key = new DBKey { Key = Model.Rule.AccountId.ToString(), Type = KeywordDbType };
            if (Model.MobileRatio != Model.Rule.MobileRatio
                || Model.EPriceRatioType != Model.Rule.PriceRatioType
                )
            {
                MBidKeyword keywordModel = new MBidKeyword();
                keywordModel.SetKeywordID(Model.Rule.KeywordId);
                keywordModel.InitMobilePrice = Model.KeywordOrgMobilePrice.ToDoubleF2();//初始化价格
                keywordModel.InitPCPrice = Model.KeywordOrgPCPrice.ToDoubleF2();//初始化价格
                keywordModel.PCPrice = Model.KeywordCurrentPCPrice.ToDoubleF2();
                keywordModel.MobilePrice = Model.KeywordCurrentMbPrice.ToDoubleF2();
                keywordModel.PriceRatio = Model.MobileRatio.ToDoubleF2();
                // The run's ratio-type enum is cast straight to the Sogou PriceRatioType enum, so
                // the two enums must keep matching underlying values.
                keywordModel.PriceRatioType = (Pro.BidSogou.Enum.SogouEnum.PriceRatioType)Model.EPriceRatioType;
                //不保存task
                BBidKeywordBase.AsynUpdate(key, keywordModel, null);
            }
        }
        /// <summary>
        /// Runs at the start of bidding to store the keyword's original and current PC and mobile
        /// prices and the ratio, and it resets the stored position for the active device. Both
        /// writes are asynchronous.
        /// </summary>
        private static void BidSetInitDoDB(object c, BidUpdateDBEvent e)
        {
            BidAlgorithm mAlgorithm = c as BidAlgorithm;
            if (mAlgorithm == null) { throw new Exception("mAlgorithm算出BidAlgorithm，转发出错"); }
            MBidRunTask Model = mAlgorithm.MRunTask;
            if (Model == null) { throw new Exception("Model BidAlgorithm，为null"); }
            DBKey key = new DBKey { Key = Model.Rule.AccountId.ToString(), Type = KeywordDbType };
            MBidKeyword keywordModel = new MBidKeyword();
            keywordModel.SetKeywordID(Model.Rule.KeywordId);
            keywordModel.InitMobilePrice = Model.KeywordOrgMobilePrice.ToDoubleF2();//初始化价格
            keywordModel.InitPCPrice = Model.KeywordOrgPCPrice.ToDoubleF2();//初始化价格
            keywordModel.PCPrice = Model.KeywordCurrentPCPrice.ToDoubleF2();
            keywordModel.MobilePrice = Model.KeywordCurrentMbPrice.ToDoubleF2();
            keywordModel.PriceRatio = Model.MobileRatio.ToDoubleF2();
            BBidKeywordBase.AsynUpdate(key, keywordModel, null);
            MBidKeywordRules rule = new MBidKeywordRules();
            rule.SetKeyWordID(Model.Rule.KeywordId);
            if (Model.Rule.Device == EDeviceType.PC)
            {
                rule.CurrentPostion = EPostionType.Invalid;
                rule.CurrentRank = 0;
                rule.PCSnapShotPath = string.Empty;
            }
            else
            {
                rule.CurrentMobilePostion = EPostionType.Invalid;
                rule.CurrentMobileRank = 0;
                rule.MBSnapShotPath = string.Empty;
            }
            //如果是项目
            if (Model.Rule.RegionType == ERegionType.Default && Model.DefaultRegion!=0)
            {
                rule.Region = Model.DefaultRegion;
            }
            BBidKeywordRulesBase.AsynUpdate(key, rule);
            //不保存task
            Model.Rule.InitMobilePrice = Model.KeywordOrgMobilePrice;
            Model.Rule.InitPcPrice = Model.KeywordOrgPCPrice;
        }
        /// <summary>
        /// Requires both position entries in OperatorDic: the CurrentAdPostion key must hold a
        /// non-null MAdPostion, while the LasttAdPostion key only has to exist and may map to null.
        /// The current capture goes to the keyword and rule through BidLogDoDB2, and then, if the
        /// run has a task, one ranking log row is appended.
        /// </summary>
        private static void BidSetLogIinitDoDB(object c, BidUpdateDBEvent e)
        {
            BidAlgorithm mAlgorithm = c as BidAlgorithm;
            if (mAlgorithm == null) { throw new Exception("mAlgorithm算出BidAlgorithm，转发出错"); }
            MBidRunTask Model = mAlgorithm.MRunTask;
            if (Model == null) { throw new Exception("Model BidAlgorithm，为null"); }
            if (!e.OperatorDic.ContainsKey(EUpdateType.CurrentAdPostion))
            {
                throw new Exception("BidLogDoDB 没有EUpdateType.FirstAdPostion参数");
            }
            if (!e.OperatorDic.ContainsKey(EUpdateType.LasttAdPostion))
            {
                throw new Exception("BidLogDoDB 没有EUpdateType.LasttAdPostion参数");
            }

            MAdPostion model = e.OperatorDic[EUpdateType.CurrentAdPostion] as MAdPostion;
            MAdPostion model2 = e.OperatorDic[EUpdateType.LasttAdPostion] as MAdPostion;
            if (model == null) { throw new Exception("mCurrentADPoistion出错"); }
            if (model != null) { BidLogDoDB2(model, mAlgorithm); }
            // When the run carries no MTask, the keyword and rule still get updated, but no log
            // row is written.
            MTask Task = Model.Task as MTask;
            //写入竞价排名日志
            if (Task != null)
            {
                MTaskRecordLog MLogRecord = new MTaskRecordLog();
                MLogRecord.Loguuid = MyTools.NewGuid();
                MLogRecord.Taskuuid = Task.Taskuuid;
                MLogRecord.KeywordId = Model.Rule.KeywordId;
                MLogRecord.CreateTime = DateTime.Now;
                MLogRecord.CurrentPostion = (int)model.Postion;
                MLogRecord.CurrentRank = model.Ranking;
                MLogRecord.CurrentPrice = model.Price.ToDoubleF2();
                MLogRecord.StatusKeyword = Model.KeywordStatus;
                // If there is no previous capture, the row stores all history fields and the
                // difference as 0.
                if (model2 == null)
                {
                    MLogRecord.DValue = 0;
                    MLogRecord.HistoryPostion = 0;
                    MLogRecord.HistoryPrice = 0;
                    MLogRecord.HistoryRank = 0;
                }
                else
                {
                    MLogRecord.DValue = MLogRecord.CurrentPrice - model2.Price.ToDoubleF2();
                    MLogRecord.HistoryPostion = (int)model2.Postion;
                    MLogRecord.HistoryPrice = model2.Price.ToDoubleF2();
                    MLogRecord.HistoryRank = model2.Ranking;
                }

                // The record database is chosen by the account id joined with the rule's
                // DBCurrentIndex, so rows go to whichever index is current at the time of writing.
                string strIndex = Model.Rule.DBCurrentIndex;  
                BTaskRecordLogBase.AsynInsert(new DBKey { Type = DBType.TaskRecordIndex, Key = Task.AccountId.ToString() + strIndex }, MLogRecord);
            }
        }
        //竞价状态，存盘，竞价日志，竞价规则
        private static void BidFinshDoDB(object c, BidUpdateDBEvent e)
        {
            BidAlgorithm mAlgorithm = c as BidAlgorithm;
            if (mAlgorithm == null) { throw new Exception("BidLowPrice算出BidAlgorithm，转发出错"); }
            MBidRunTask Model = mAlgorithm.MRunTask;
            if (Model == null) { throw new Exception("Model BidAlgorithm，为null"); }
            //写入关键词
            DateTime FinshTime = DateTime.Now;
            EBiddingPause pause = EBiddingPause.KeywordPause; //默认暂停
            // For example, RankOffLine maps to Offline, and any status that GetBiddingStatus does
            // not list maps to Online.
            EBiddingStatus status = GetBiddingStatus(Model.CurrentBidStatus);
            ECompleteStatus BidFinishStatus = Model.CurrentBidStatus;
            //项目如果从等待变成在线，则竞价完成状态为项目在线=20
            if (Model.UsedGroupRule && status == EBiddingStatus.Online)
            {
                if (Model.CmpGroupBidType == ECmpGroupBidType.CostBeyondLimit) { BidFinishStatus = ECompleteStatus.CmpCostBeyondLimit; }
                else if (Model.CmpGroupBidType == ECmpGroupBidType.PowerBeyondLimit) { BidFinishStatus = ECompleteStatus.CmpPowerBeyondLimit; }//项目降权
                else { BidFinishStatus = ECompleteStatus.CmpOnline; }//项目在线，项目在线，单词必须排名
            }
            MBidKeywordRules oupdateRule = new MBidKeywordRules();
            oupdateRule.SetKeyWordID(Model.Rule.KeywordId);
            // With no current capture, the URL and snapshot fields are left unset, so the stored
            // values are kept.
            if (mAlgorithm.CurrentADPostion != null)
            {
                oupdateRule.BidUrl = mAlgorithm.CurrentADPostion.BidUrl;
                oupdateRule.PreAdUrl = mAlgorithm.CurrentADPostion.PreAdUrl;
                oupdateRule.LastAdUrl = mAlgorithm.CurrentADPostion.LastAdUrl;
                oupdateRule.FirstAdUrl = mAlgorithm.CurrentADPostion.FirstAdUrl;
                oupdateRule.SecAdUrl = mAlgorithm.CurrentADPostion.SecAdUrl;
                oupdateRule.ThdAdUrl = mAlgorithm.CurrentADPostion.ThdAdUrl;
                oupdateRule.FourAdUrl = mAlgorithm.CurrentADPostion.FourAdUrl;
                oupdateRule.FifAdUrl = mAlgorithm.CurrentADPostion.FifAdUrl;
                if (Model.Rule.Device == EDeviceType.Mobile)//移动
                {
                    oupdateRule.MBSnapShotPath = mAlgorithm.CurrentADPostion.FileHtml;
                }
                else
                {
                    oupdateRule.PCSnapShotPath = mAlgorithm.CurrentADPostion.FileHtml;
                }
            }
            DBKey key = new DBKey { Key = Model.Rule.AccountId.ToString(), Type = KeywordDbType };
            //竞价终止原因 定时 不暂时
            if (Model.Rule.Ways == EBiddingWays.Once || Model.Rule.Ways == EBiddingWays.ProjectTask)
            {
                pause = EBiddingPause.KeywordPause;
            }
            else
            {
                pause = BBidKeywordRules.GetPauseField(key, oupdateRule.KeyWordID);
            }

            oupdateRule.BiddingPause = pause;
            oupdateRule.BiddingStatus = status;
            oupdateRule.CompleteStatus = BidFinishStatus;
            if (mAlgorithm.TheFirstADPostion != null)
            {
                oupdateRule.OrgPostion = (int)mAlgorithm.TheFirstADPostion.Postion;
                oupdateRule.OrgRank = mAlgorithm.TheFirstADPostion.Ranking;
            }

            // The running model takes the final statuses before the null-task check, so it is
            // updated even when nothing is written to the database.
            Model.BiddingStatus = status;
            Model.BiddingPause = pause;
            Model.CompleteStatus = BidFinishStatus;
            MTask mTask = Model.Task as MTask;
            // Without an MTask the method returns here, so the rule update, the task replacement,
            // the record rows and the rank memory are all skipped.
            if (mTask == null) { return; }

            mTask.Status = BidFinishStatus;
            mTask.EndTime = FinshTime;

            oupdateRule.FinishDate = FinshTime;
            oupdateRule.FinishTaskuuid = mTask.Taskuuid;
            #region 每次竞价完成将原记录改成已经完成状态，并新增下一次捕捉记录
            MTask newTask = null;
            // A follow-up task is built only while the keyword stays active, meaning the pause
            // flag is KeywordBegin.
            if (pause == EBiddingPause.KeywordBegin)//关键词任务还没有停止，更新数据
            {
                newTask = new MTask();
                ////每次竞价完成将原记录改成已经完成状态，并新增下一次捕捉记录
                if (Model.Rule.Ways == EBiddingWays.WorkDay)
                {
                    // Work-day rules restart their schedule window from the finish time and run
                    // for seven days, always using the configured loop interval.
                    Model.Rule.ScheduleInterval = ProConfig.BidSougou.BidSystemSetConfig.MBidSystemConfig.LoopInterval;
                    Model.Rule.StartDate = FinshTime;
                    Model.Rule.EndDate = Model.Rule.StartDate.AddDays(7);
                }
                else if (Model.Rule.Ways == EBiddingWays.Pricecompetition)
                {
                    // For price-competition rules, the configured interval only fills in a missing
                    // or non-positive value.
                    if (Model.Rule.ScheduleInterval <= 0)
                    {
                        Model.Rule.ScheduleInterval = ProConfig.BidSougou.BidSystemSetConfig.MBidSystemConfig.LoopInterval;
                    }
                }

                // The final fallback is 30 minutes. For example, a run that finishes at 10:00 with
                // no interval set is scheduled for 10:30.
                if (Model.Rule.ScheduleInterval <= 0) { Model.Rule.ScheduleInterval = 30; };
                DateTime? BeginTime = DateTime.Now.AddMinutes(Model.Rule.ScheduleInterval);
                if (Model.Rule.OptHours != null)
                {
                    // When operating hours are set, they decide the start time from the rule's
                    // date window and interval, and the result can be null.
                    BeginTime = Model.Rule.OptHours.GetBeginTime(Model.Rule.StartDate, Model.Rule.EndDate, Model.Rule.ScheduleInterval);
                    //时段可能会获取为空
                }
                else
                {
                    newTask.BeginTime = BeginTime.Value;
                }

                // A null start time leaves the new task with none of the fields below assigned.
                if (BeginTime != null)
                {
                    newTask.Taskuuid = MyTools.NewGuid();
                    newTask.Keyword = Model.Rule.Keyword;
                    newTask.KeywordId = Model.Rule.KeywordId;
                    newTask.AccountId = Model.Rule.AccountId;
                    // Work-day and price-competition tasks get a Count of -1, and every other way
                    // gets 0.
                    if (Model.Rule.Ways == EBiddingWays.WorkDay || Model.Rule.Ways == EBiddingWays.Pricecompetition)
                    {
                        newTask.Count = -1;
                    }
                    else
                    {
                        newTask.Count = 0;
                    }
                    newTask.BeginTime = BeginTime.Value;
                    // Each scheduled task is given a one-day window starting at its begin time.
                    newTask.EndTime = newTask.BeginTime.AddDays(1);
                    newTask.Priority = Model.Rule.Priority;
                    newTask.Status = ECompleteStatus.TaskNew;
                }
            }
            #endregion
            //Task可能在抓取任务之后还没写入数据库关键词就被删除了
            BBidKeywordRulesBase.Update(key, oupdateRule);
            // The finished task is removed, and its replacement, if one was built, is inserted
            // afterwards. Neither result is checked, so a failed delete or insert does not stop
            // the rest of the method.
            bool boundResult = BTask.Delete(new DBKey { Type = TaskDbType }, mTask.Taskuuid);
            //新增捕捉任务
            if (newTask != null)
            {
                bool insertResult = BTaskBase.Insert(new DBKey { Type = TaskDbType }, newTask);
            }
            //更新关键词规则竞价
            MBidKeywordRules bidRule = BBidKeywordRules.GetMRule(key, oupdateRule.KeyWordID);
            MBidKeyword bidKeyword = BBidKeyword.GetMKeyword(key, oupdateRule.KeyWordID);
            MBidRKeyword rkeyword = bidKeyword.Convert(Model.MCurrentRule);
            string strIndex = Model.Rule.DBCurrentIndex;
            // The rule record is linked to the keyword record through rkeyword.UID, so the keyword
            // has to be converted first.
            MBidRKeywordRules  rrule=bidRule.Convert(rkeyword.UID, Model.MCurrentRule);

            //写入总的竞价记录
            BTaskRecordBase.AsynInsert(new DBKey { Type = DBType.TaskRecordIndex, Key = mTask.AccountId.ToString() + strIndex }, mTask.GetMTaskRecord());

            //更新关键词
            BBidRKeywordBase.AsynInsert(new DBKey { Type = DBType.TaskRecordIndex, Key = mTask.AccountId.ToString() + strIndex }, rkeyword);

            // The task record, keyword record and rule record all go to the same per-account index
            // database as the ranking log rows.
            BBidRKeywordRulesBase.AsynInsert(new DBKey { Type = DBType.TaskRecordIndex, Key = mTask.AccountId.ToString() + strIndex }, rrule);

            //MBidRankMemory结果保存 如果重寻成功会被订掉
            SaveRankMemoryDB(mAlgorithm, BidFinishStatus);
        }

        //写入竞价内存
        private static void SaveRankMemoryDB(BidAlgorithm c, ECompleteStatus mECompleteStatus)
        {
            MBidRankMemory memModel = new MBidRankMemory();
            if (c.ThePreADPostion == null) { return; }
            int Device = 0;
            // Devices are stored as 0 for PC and 1 for mobile.
            if (c.MRunTask.Rule.Device == EDeviceType.Mobile) Device = 1;
            DBKey key = new DBKey { Type = DBType.UserData, Key = c.MRunTask.Rule.AccountId.ToString() };
            //只有突破限制和排名大于等于2时才保存
            if (c.BidMemoryOpenState == EBidMemory.BreakLimitProtect
                || c.BidMemoryOpenState == EBidMemory.BreakLimitPrice
                || c.BidMemoryOpenState == EBidMemory.MemoryLow2)
            {
                // Any earlier memory row for the same keyword, device and region is deleted before
                // the new one is inserted, so each combination keeps one saved result.
                BBidRankMemory.AsynDelete(key, c.MRunTask.Rule.KeywordId, (int)c.MRunTask.Rule.Device, c.MRunTask.BidRegion);
                memModel = new MBidRankMemory();
                memModel.KeywordId = c.MRunTask.Rule.KeywordId;
                memModel.Device = Device;
                memModel.Region = c.MRunTask.BidRegion;
                memModel.RuleFlag = c.MRunTask.GetBidRuleFlag(Device);

                // Although only ThePreADPostion is checked above, the stored price, position and
                // rank come from CurrentADPostion.
                memModel.Price = c.CurrentADPostion.Price.ToDoubleF2();
                memModel.Postion = (int)c.CurrentADPostion.Postion;
                memModel.Rank = c.CurrentADPostion.Ranking;
                memModel.RankState = (int)mECompleteStatus;

                //中断原因可能为空
                memModel.FinishTaskuuid = (c.MRunTask.Task as MTask).Taskuuid;

                memModel.UpdateDate = DateTime.Now;
                BBidRankMemoryBase.AsynInsert(key, memModel);
            }
        }
        //竞价日志无UID
        private static void BidLogDoDB(object c, BidUpdateDBEvent e)
        {
            BidAlgorithm mAlgorithm = c as BidAlgorithm;
            if (mAlgorithm == null) { throw new Exception("BidLowPrice算出BidAlgorithm，转发出错"); }
            MBidRunTask Model = mAlgorithm.MRunTask;
            if (Model == null) { throw new Exception("Model BidAlgorithm，不可能为null"); }
            if (mAlgorithm.MCancle.IsCancle && (mAlgorithm.MCancle.CancleType == EPasueType.CancleTask || mAlgorithm.MCancle.CancleType == EPasueType.CancleKeyword))
            {  
                //继续自己的处理
                return;
            }
            MTask Task = Model.Task as MTask;
            if (Task == null) { return; }
            //只有突破限制和排名大于等于2时才保存
            if (mAlgorithm.BidMemoryOpenState == EBidMemory.BreakLimitProtect || mAlgorithm.BidMemoryOpenState == EBidMemory.BreakLimitPrice)
            {
                // The remembered rows are read from the rule's DBIndex database but written to its
                // DBCurrentIndex database, so the two index strings can point to different record
                // stores.
                string strIndex = mAlgorithm.MRunTask.Rule.DBIndex;
                DBKey memoryCostKey = new DBKey { Type = DBType.TaskRecordIndex, Key = mAlgorithm.MRunTask.Rule.AccountId.ToString() + strIndex };
                List<MTaskRecordLog> memoryList = BTaskRecordLog.GetTaskLog(mAlgorithm.MemoryTaskuuid, memoryCostKey);
                // When no rows are found, the error is logged and the keyword and rule are not
                // refreshed.
                if (memoryList == null) { BidSogouLog.BidSogouTask.Print.Error("未找到对应的任务uuid=" + mAlgorithm.MemoryTaskuuid); }
                else
                {
                    DateTime dtNow = DateTime.Now;
                    List<MTaskRecordLog> insertList = new List<MTaskRecordLog>();
                    foreach (MTaskRecordLog m in memoryList)
                    {
                        // Each copy gets a new log uuid, the current task uuid and the current
                        // time, and its Biddinguuid is cleared, so it is stored as a new row of
                        // this run rather than a duplicate of the old one.
                        MTaskRecordLog mm = m.Copy();
                        //先插入再关联竞价日志
                        mm.Biddinguuid = string.Empty;
                        mm.CreateTime = DateTime.Now;
                        mm.Taskuuid = Task.Taskuuid;
                        mm.Loguuid = MyTools.NewGuid();
                        // Rows with a previous price of 0 are copied but produce no display line.
                        if (mm.HistoryPrice != 0)
                        {
                            BidPrintLogEvent polog = new BidPrintLogEvent(EBidLogType.LowPriceLog);
                            string MemoryPostion = "未排名";
                            //第一条数据保持原样
                            if (mm.CurrentPostion == (int)EPostionType.FirstItem)
                            {
                                if (Model.Rule.Device == Bidding.Enum.BidEnum.EDeviceType.Mobile)
                                {
                                    MemoryPostion = "移动记忆第1位" + mm.CurrentRank;
                                }
                                else
                                {
                                    MemoryPostion = "电脑记忆第1位" + mm.CurrentRank;
                                }
                            }//第二条数据显示为第一位（显示结果第二条可能是第一位也可能是首位）
                            else if (mAlgorithm.CurrentADPostion.Postion == EPostionType.BeginbuyedItem)
                            {
                                if (Model.Rule.Device == Bidding.Enum.BidEnum.EDeviceType.Mobile)
                                {
                                    MemoryPostion = "移动记忆第6位" + mm.CurrentRank;
                                }
                                else
                                {
                                    MemoryPostion = "电脑记忆第6位" + mm.CurrentRank;
                                }
                            }
                            if (Model.Rule.Device == Bidding.Enum.BidEnum.EDeviceType.Mobile)
                            {
                                polog.log = "关键词[" + Model.Rule.Keyword + "]排名：" + mm.CurrentPrice.ToString("0.00") + "元," + MemoryPostion;
                            }
                            else
                            {
                                polog.log = "关键词[" + Model.Rule.Keyword + "]排名：" + mm.CurrentPrice.ToString("0.00") + "元," + MemoryPostion;
                            }

                            // A cancellation here returns before any row is inserted, and the rows
                            // collected so far are dropped.
                            if (mAlgorithm.MCancle.IsCancle && (mAlgorithm.MCancle.CancleType == EPasueType.CancleTask || mAlgorithm.MCancle.CancleType == EPasueType.CancleKeyword))
                            {
                                //继续自己的处理
                                return;
                            }
                            mAlgorithm.DisplayLog_Event(c, polog);

                        }
                        insertList.Add(mm);
                        //避免主键冲突
                        System.Threading.Thread.Sleep(3000);
                    }

                    if (insertList.Count > 0)
                    {
                        if (mAlgorithm.MCancle.IsCancle && (mAlgorithm.MCancle.CancleType == EPasueType.CancleTask || mAlgorithm.MCancle.CancleType == EPasueType.CancleKeyword))
                        {
                            //继续自己的处理
                            return;
                        }
                        string strIndexNow = mAlgorithm.MRunTask.Rule.DBCurrentIndex;
                        DBKey insertKey = new Bidding.SQLite.DBKey { Type = DBType.TaskRecordIndex, Key = mAlgorithm.MRunTask.Rule.AccountId.ToString() + strIndexNow };
                        BTaskRecordLogBase.AsynInsert(insertKey, insertList);
                    }

                    if (mAlgorithm.MCancle.IsCancle && (mAlgorithm.MCancle.CancleType == EPasueType.CancleTask || mAlgorithm.MCancle.CancleType == EPasueType.CancleKeyword))
                    {
                        //继续自己的处理
                        return;
                    }
                    //捕捉的当前最后一名数据可一就是竞价日志里的当前价位
                    BidLogDoDB2(mAlgorithm.CurrentADPostion, mAlgorithm);
                }
            }
        }
        private static void UpdateTaskDB(long taskId, string status)
        {
        }



        //状态信息回传
        private static EBiddingStatus GetBiddingStatus(ECompleteStatus e)
        {
            EBiddingStatus status = EBiddingStatus.Online;
            switch (e)
            {
                case ECompleteStatus.RankOnline:
                case ECompleteStatus.QuotedPricePeriod:
                case ECompleteStatus.OffLinePeriod:
                case ECompleteStatus.BeginBid:
                case ECompleteStatus.NetFailure:
                case ECompleteStatus.CmpOnline:
                case ECompleteStatus.CmpCostBeyondLimit://降权算在线
                    status = EBiddingStatus.Online;
                    break;

                case ECompleteStatus.RankOffLine:
                case ECompleteStatus.CmpPowerBeyondLimit://告警算下线
                case ECompleteStatus.UserOffline:
                case ECompleteStatus.TriggeredDeletion:
                case ECompleteStatus.SvnCheck:
                    status = EBiddingStatus.Offline;
                    break;
                default:
                    status = EBiddingStatus.Online;
                    break;
            }
            return status;
        }

        /// <summary>
        /// 更新捕捉时的关键词信息
        /// </summary>
        /// <param name="c"></param>
        /// <param name="e"></param>
        private static void BidLogDoDB2(MAdPostion c, BidAlgorithm e)
        {
            MBidRunTask mModel = e.MRunTask;
            DBKey key = new DBKey { Key = mModel.Rule.AccountId.ToString(), Type = KeywordDbType };
            MBidKeyword keyword = new MBidKeyword();
            keyword.SetKeywordID(mModel.Rule.KeywordId);
            // The run's keyword status is cast directly to OnlineStatus, so the two enums must
            // keep matching values.
            keyword.OnlineStatus = (OnlineStatus)mModel.KeywordStatus;

            MBidKeywordRules rule = new MBidKeywordRules();
            rule.SetKeyWordID(mModel.Rule.KeywordId);
            if (mModel.Rule.Device == EDeviceType.Mobile)
            {
                rule.CurrentMobilePostion = c.Postion;
                rule.CurrentMobileRank = c.Ranking;
                // The position change is measured against the first capture of this run,
                // TheFirstADPostion.
                if (c != null) rule.PostionChange = c.ComparePostion(e.TheFirstADPostion);

                // On mobile, the captured price becomes the mobile price and the PC price is
                // derived from it by GetPcPrice. The PC branch does the reverse with
                // GetMobilePrice.
                keyword.PCPrice = mModel.GetPcPrice(c.Price).ToDoubleF2();
                keyword.MobilePrice = c.Price.ToDoubleF2();
                // PriceChange holds the result of comparing the two prices as formatted strings.
                // It is zero when they format identically; otherwise its sign follows the string
                // ordering of the two prices.
                keyword.PriceChange = (short)string.Compare(keyword.MobilePrice.ToDoubleF2().ToString(), mModel.KeywordOrgMobilePrice.ToDoubleF2().ToString());//要保留2位
                rule.MBSnapShotPath = c.FileHtml;

                mModel.MCurrentRule.InitMobilePrice = mModel.KeywordOrgMobilePrice.ToDoubleF2();
                mModel.MCurrentRule.InitPCPrice = mModel.KeywordOrgPCPrice.ToDoubleF2();
                mModel.MCurrentRule.PriceChange = keyword.PriceChange;
                mModel.MCurrentRule.CurrentMobilePostion = c.Postion;
                mModel.MCurrentRule.CurrentMobileRank = c.Ranking;
                mModel.MCurrentRule.PCPrice = mModel.GetPcPrice(c.Price).ToDoubleF2();
                mModel.MCurrentRule.MobilePrice = c.Price.ToDoubleF2();
                mModel.MCurrentRule.MBSnapShotPath = c.FileHtml;

                // The price-ratio type and ratio are stored together with every capture, so each
                // record row shows the ratio that was in force.
                mModel.MCurrentRule.PriceRatioType = (int)mModel.EPriceRatioType;
                mModel.MCurrentRule.PriceRatio = mModel.MobileRatio.ToDoubleF2();
                mModel.MCurrentRule.PostionChange = rule.PostionChange;
            }
            else
            {
                rule.CurrentPostion = c.Postion;
                rule.CurrentRank = c.Ranking;
                if (c != null) rule.PostionChange = c.ComparePostion(e.TheFirstADPostion);
                keyword.MobilePrice = mModel.GetMobilePrice(c.Price).ToDoubleF2();
                keyword.PCPrice = c.Price.ToDoubleF2();
                keyword.PriceChange = (short)string.Compare(keyword.PCPrice.ToDoubleF2().ToString(), mModel.KeywordOrgPCPrice.ToDoubleF2().ToString());
                rule.PCSnapShotPath = c.FileHtml;


                mModel.MCurrentRule.InitMobilePrice = mModel.KeywordOrgMobilePrice.ToDoubleF2();
                mModel.MCurrentRule.InitPCPrice = mModel.KeywordOrgPCPrice.ToDoubleF2();
                mModel.MCurrentRule.PriceChange = keyword.PriceChange;
                mModel.MCurrentRule.CurrentPostion = c.Postion;
                mModel.MCurrentRule.CurrentRank = c.Ranking;
                mModel.MCurrentRule.MobilePrice = mModel.GetMobilePrice(c.Price).ToDoubleF2();
                mModel.MCurrentRule.PCPrice = c.Price.ToDoubleF2();
                mModel.MCurrentRule.PCSnapShotPath = c.FileHtml;

                mModel.MCurrentRule.PriceRatioType = (int)mModel.EPriceRatioType;
                mModel.MCurrentRule.PriceRatio = mModel.MobileRatio.ToDoubleF2();
                mModel.MCurrentRule.PostionChange = rule.PostionChange;
            }
            //捕捉页面
            rule.PreAdUrl = c.PreAdUrl;
            rule.LastAdUrl = c.LastAdUrl;
            rule.FirstAdUrl = c.FirstAdUrl;
            rule.SecAdUrl = c.SecAdUrl;
            rule.ThdAdUrl = c.ThdAdUrl;
            rule.FourAdUrl = c.FourAdUrl;
            rule.FifAdUrl = c.FifAdUrl;
            rule.BidUrl = c.BidUrl;
            mModel.MCurrentRule.PreAdUrl = c.PreAdUrl;
            mModel.MCurrentRule.LastAdUrl = c.LastAdUrl;
            mModel.MCurrentRule.FirstAdUrl = c.FirstAdUrl;
            mModel.MCurrentRule.SecAdUrl = c.SecAdUrl;
            mModel.MCurrentRule.ThdAdUrl = c.ThdAdUrl;
            mModel.MCurrentRule.BidUrl = c.BidUrl;
            mModel.MCurrentRule.FourAdUrl = c.FourAdUrl;
            mModel.MCurrentRule.FifAdUrl = c.FifAdUrl;

            // Both writes are asynchronous partial updates that carry only the fields set in this
            // method.
            BBidKeywordBase.AsynUpdate(key, keyword);
            BBidKeywordRulesBase.AsynUpdate(key, rule);
        }
    }
}
