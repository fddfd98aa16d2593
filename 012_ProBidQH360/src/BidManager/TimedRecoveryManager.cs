/*
 * Restores price backups at scheduled minutes of the day. A static list of TimedRecoveryTaskModel,
 * kept in ascending TotalMinute order and guarded by locks, groups due backups by minute and then
 * by account id. InitTask builds the list from each current account's stored backups, and AddTask,
 * UpdateTask and DeleteTask keep it current as backups change. A one-shot timer runs tasking,
 * which takes at most one due task through getTask, restores its backups through EditorPrice when
 * the permission and bidding checks allow, records RestoreTime, asks InitTask to reload on a new
 * day, and re-arms itself 30 seconds later.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory.Model.BidData;
using Pro.BidQH360.Model.BidData;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Pro.BidQH360.BidManager
{
    /// <summary>
    /// 定时恢复数据处理
    /// </summary>
    public class TimedRecoveryManager
    {
        /// <summary>
        /// 同步锁
        /// </summary>
        static string locks = "45d8au5c4aUCDcdj";
        /// <summary>
        /// 当前日期 是否需要调整定时恢复数据状态
        /// </summary>
        static DateTime currDay;
        /// <summary>
        /// 当前最近需要可恢复数据 任务状态
        /// <para>由于调整颗粒到分钟，导致(精确)定时恢复时间在1分钟以上的数据无法正常搜索到，所以做了这个处理</para>
        /// <para>当前仅做单份存储，无法做全量存储，有数据更新时 需要 强制设置重载（InitTask(true)）</para>
        /// <para>逻辑处理：1，初始化时加载所有需要定时恢复数据，按分钟由小到大排序（存储紧急度，时间越靠前的越紧急）</para>
        /// <para> 2，获取新的任务时 与  当前最紧急任务的分钟数是否一致， 是否已获取 ， 是则追加插入，否则，添加为第一个需要被调用的任务 </para>
        /// </summary>
        static List<TimedRecoveryTaskModel> taskModel = null;
        /// <summary>
        /// 定时器 检查是否有需要恢复的数据
        /// </summary>
        static System.Threading.Timer taskTimer = null;

        /// <summary>
        /// 执行
        /// </summary>
        public static Func<DBKey, List<long>, string, bool> EditorPrice { get; set; }
        /// <summary>
        /// 竞价中
        /// </summary>
        public static Func<bool> IsBiding { get; set; }
        /// <summary>
        /// 确认是否恢复
        /// </summary> 
        public static Func<string, bool> ShowTip { get; set; }

        /// <summary>
        /// 添加 要执行的任务
        /// </summary>
        /// <param name="c"></param>
        private static void addTask(TimedRecoveryTaskModel c)
        {
            // Inserts c so the list stays in ascending TotalMinute order, scanning backwards from
            // the latest task. Example: with minutes [10, 30] and c at 20, index 1 (30) is later
            // and index 0 (10) is earlier, so c goes in at index 1, giving [10, 20, 30]. A c at 5
            // finds nothing earlier and falls through to Insert(0).
            lock (locks)
            {
                if (taskModel == null) taskModel = new List<TimedRecoveryTaskModel>();

                //空
                if (taskModel.Count <= 0) { taskModel.Add(c); return; }

                //c setmin 与  最紧急分钟 做 插入 
                bool isAdd = false;
                for (var tmp = taskModel.Count - 1; tmp >= 0; tmp--)
                {
                    //是否是相同分钟 追加item
                    if (c.TotalMinute == taskModel[tmp].TotalMinute)
                    {
                        // On an equal minute, c's backups are appended only to account ids already
                        // present in that task; accounts not present there are not copied.
                        foreach (KeyValuePair<long, List<MKPriceBackup>> tmpDic in c.MKPriceBackupDic)
                        {
                            List<MKPriceBackup> mku;
                            if (taskModel[tmp].MKPriceBackupDic.TryGetValue(tmpDic.Key, out mku))
                                mku.AddRange(tmpDic.Value);
                        }

                        isAdd = true;
                    }
                    //发现比c时间更晚的 task  插入 
                    else if (c.TotalMinute > taskModel[tmp].TotalMinute)
                    {
                        // Inserting right after the first earlier task keeps the ascending order.
                        taskModel.Insert(tmp + 1, c);
                        isAdd = true;
                        break;
                    }
                }

                //说明 没有比c更紧急的 task 执行 插入第一个执行
                if (!isAdd) taskModel.Insert(0, c);
            }
        }

        private static TimedRecoveryTaskModel getTask()
        {
            // The head always holds the earliest minute, so only it needs checking.
            lock (locks)
            {
                if (taskModel == null || taskModel.Count <= 0) return null;

                var task = taskModel[0];

                var now = DateTime.Now;
                var por = now.Hour * 60 + now.Minute;

                // A head whose Week is not today is left over from an earlier day and is handed
                // out at once; otherwise it is due when its minute is not after now. Example: at
                // 08:05 por is 485, so a head at 480 is removed and returned, while a head at 490
                // gives null until 08:10.
                if ((int)task.Week != (int)now.DayOfWeek || task.TotalMinute <= por)
                {
                    taskModel.Remove(task);
                    return task;
                }
                else return null;
            }
        }

        /// <summary>
        /// 添加定时恢复任务
        /// </summary>
        /// <param name="backup"></param>
        public static void AddTask(MKPriceBackup backup)
        {
            // Monitor locks are re-entrant, so the nested addTask call, and UpdateTask calling
            // this method, do not block on locks.
            lock (locks)
            {
                if (taskModel == null) taskModel = new List<TimedRecoveryTaskModel>();

                if (backup.TimeRecovery == null) return;

                var now = DateTime.Now;
                var por = now.Hour * 60 + now.Minute;

                // Disabled schedules, and Appoint schedules that do not include today's weekday,
                // are not queued.
                if (!backup.TimeRecovery.IsEnableRestore ||
                    (backup.TimeRecovery.RestoreType == ERestoreType.Appoint
                    && !backup.TimeRecovery.ContainWeek(now.DayOfWeek))) return;

                var task = new TimedRecoveryTaskModel();

                //空
                if (taskModel.Count <= 0)
                {
                    // With an empty list the past-minute check below is skipped, so a minute that
                    // has already passed today is queued and getTask hands it out on the next
                    // tick.
                    task.TotalMinute = backup.TimeRecovery.TotalMinute;
                    task.Week = now.DayOfWeek;
                    task.MKPriceBackupDic = new Dictionary<long, List<MKPriceBackup>>() { { backup.AccountId, new List<MKPriceBackup>() { backup } } };
                    addTask(task);
                    return;
                }

                //不满足时间
                if (backup.TimeRecovery.TotalMinute < por) return;

                //存在 插入
                for (var tmp = taskModel.Count - 1; tmp >= 0; tmp--)
                {
                    // A task at the same minute absorbs the backup under its account id; a
                    // Backupuuid already listed for that account is not added twice.
                    if (backup.TimeRecovery.TotalMinute == taskModel[tmp].TotalMinute)
                    {
                        List<MKPriceBackup> mku;
                        //用户信息
                        if (taskModel[tmp].MKPriceBackupDic.TryGetValue(backup.AccountId, out mku))
                        {
                            //不存在备份信息 添加
                            var bak = mku.Find(c => c.Backupuuid == backup.Backupuuid);
                            if (bak == null) mku.Add(backup);
                        }
                        else taskModel[tmp].MKPriceBackupDic.Add(backup.AccountId, new List<MKPriceBackup>() { backup });

                        return;
                    }
                }

                // No task holds this minute yet, so a new one is inserted in order; minutes
                // earlier than now were rejected above.
                task.TotalMinute = backup.TimeRecovery.TotalMinute;
                task.Week = now.DayOfWeek;
                task.MKPriceBackupDic = new Dictionary<long, List<MKPriceBackup>>() { { backup.AccountId, new List<MKPriceBackup>() { backup } } };
                addTask(task);
            }
        }
        /// <summary>
        /// 修改定时恢复任务
        /// </summary>
        /// <param name="backup"></param>
        public static void UpdateTask(MKPriceBackup backup)
        {
            lock (locks)
            {
                // A backup without a schedule is only taken out of the queue.
                var skipAdd = backup.TimeRecovery == null;

                //空
                if (taskModel == null || taskModel.Count <= 0)
                {
                    AddTask(backup);
                    return;
                }

                // Weekday checks here use currDay, the time of the last InitTask that got past its
                // early return, not the current clock.
                var now = currDay;

                if (skipAdd || !backup.TimeRecovery.IsEnableRestore ||
                    (backup.TimeRecovery.RestoreType == ERestoreType.Appoint
                    && !backup.TimeRecovery.ContainWeek(now.DayOfWeek)))
                    skipAdd = true;

                // Only the first copy matching both AccountId and Backupuuid is removed; the task
                // and account entries stay even when they become empty.
                foreach (var tmpTask in taskModel)
                {
                    List<MKPriceBackup> mku;
                    //用户信息
                    if (tmpTask.MKPriceBackupDic.TryGetValue(backup.AccountId, out mku))
                    {
                        for (var tm = 0; tm < mku.Count; tm++)
                        {
                            if (mku[tm].Backupuuid == backup.Backupuuid)
                            {
                                // Removes the old copy and re-adds the backup when it is still
                                // scheduled, so a changed TotalMinute moves it to the right slot.
                                mku.Remove(mku[tm]);
                                if (!skipAdd) AddTask(backup);
                                return;
                            }
                        }
                    }
                }

                // The backup was not found in any task, so it is treated as a new schedule.
                if (!skipAdd) AddTask(backup);
            }
        }
        /// <summary>
        /// 删除定时恢复任务
        /// </summary>
        /// <param name="accountid"></param>
        /// <param name="backupuuid"></param>
        public static void DeleteTask(long accountid, string backupuuid)
        {
            lock (locks)
            {
                if (taskModel == null || taskModel.Count <= 0) return;

                foreach (var tmpTask in taskModel)
                {
                    List<MKPriceBackup> mku;
                    //用户信息
                    if (tmpTask.MKPriceBackupDic.TryGetValue(accountid, out mku))
                    {
                        for (var tm = 0; tm < mku.Count; tm++)
                        {
                            if (mku[tm].Backupuuid == backupuuid)
                            {
                                // Removes the first match and stops. An emptied account list or
                                // task stays in taskModel, and getTask still returns it when due,
                                // with nothing left to restore.
                                mku.Remove(mku[tm]);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 初始化定时恢复任务数据
        /// </summary>
        public static void InitTask(bool first = false)
        {
            // Reloads only when the list is missing or empty; a non-empty list is kept as it is,
            // including when tasking calls this on a new day.
            if (taskModel != null && taskModel.Count > 0)
                return;

            var now = DateTime.Now;
            // currDay records when this load ran; tasking compares today's date with it to decide
            // when to reload.
            currDay = now;
            // Without first, now becomes midnight, so currMinute is 0.
            if (!first) now = now.Date;
            var currMinute = now.Hour * 60 + now.Minute;
            try
            {
                var backupList = new List<MKPriceBackup>();

                foreach (var tmpAccount in AppGlobal.CurrentAccounts)
                {
                    var dbKey = new DBKey { Key = tmpAccount.AccountId.ToString(), Type = DBType.Profile };
                    // Backups are read per account from that account's Profile database; a null
                    // result counts as none.
                    var data = BKPriceBackup.GetList(dbKey) ?? new List<MKPriceBackup>();

                    if (data == null || data.Count <= 0) continue;

                    backupList.AddRange(data);
                }

                //条件
                var condBackup = backupList.FindAll(c =>
                {
                    // A backup qualifies when its schedule is enabled, its RestoreTime is not on
                    // today's date, and, for Appoint schedules, today's weekday is included; other
                    // restore types qualify every day.
                    if (c.TimeRecovery != null && c.TimeRecovery.IsEnableRestore)
                    {
                        //已恢复一次，不再恢复了
                        if (c.TimeRecovery.RestoreTime.HasValue && c.TimeRecovery.RestoreTime.Value.Date == now.Date)
                            return false;

                        //当天对应的周
                        if (c.TimeRecovery.RestoreType == ERestoreType.Appoint)
                            return c.TimeRecovery.ContainWeek(now.DayOfWeek);
                        else return true;
                    }
                    else return false;
                });

                // Returning here still runs the finally block, so the timer starts even when there
                // is nothing to restore.
                if (condBackup == null || condBackup.Count <= 0) return;

                // Backups are grouped by minute, then each group by account id, giving one task
                // per minute. The minute keys are distinct, so addTask only inserts here and the
                // list ends up sorted. Minutes that have already passed today are kept, so getTask
                // returns them one per tick right after loading.
                var minuteDic = new Dictionary<int, List<MKPriceBackup>>();

                foreach (var tmp in condBackup)
                {
                    if (minuteDic.TryGetValue(tmp.TimeRecovery.TotalMinute, out List<MKPriceBackup> prc))
                        prc.Add(tmp);
                    else minuteDic.Add(tmp.TimeRecovery.TotalMinute, new List<MKPriceBackup>() { tmp });

                }

                taskModel = new List<TimedRecoveryTaskModel>();

                foreach (var tmp in minuteDic)
                {
                    var task = new TimedRecoveryTaskModel();
                    task.TotalMinute = tmp.Key;
                    task.Week = now.DayOfWeek;
                    task.MKPriceBackupDic = new Dictionary<long, List<MKPriceBackup>>();

                    foreach (var tmpBKSp in tmp.Value)
                    {
                        if (task.MKPriceBackupDic.TryGetValue(tmpBKSp.AccountId, out List<MKPriceBackup> mps))
                            mps.Add(tmpBKSp);
                        else task.MKPriceBackupDic.Add(tmpBKSp.AccountId, new List<MKPriceBackup>() { tmpBKSp });
                    }

                    addTask(task);
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("Pro.BidQH360.BidManager.TimedRecoveryManager.InitTask error !", ex);
            }
            finally
            {
                //启动定时任务
                if (taskTimer == null)
                {
                    //第一次进来则立即执行
                    taskTimer = new System.Threading.Timer(new TimerCallback(tasking), false, 0, -1);
                }
            }
        }
        /// <summary>
        /// 定时器 时间到点恢复数据
        /// </summary> 
        private static void tasking(object c)
        {
            TimedRecoveryTaskModel task = null;
            try
            {
                // At most one due task is taken per tick. It is already out of the list, so a task
                // skipped below is dropped and not retried.
                task = getTask();

                if (task == null) return;

                // Restoring needs a non-null UserProductPermission with CBP set. While IsBiding
                // reports true, the user must also confirm through ShowTip. An unset IsBiding
                // counts as not bidding, and an unset ShowTip counts as not confirmed.
                var isHere = true;

                //非企业版 || (竞价中 && 未确认恢复)
                if (AppGlobal.UserProductPermission == null
                    || !AppGlobal.UserProductPermission.CBP
                    || ((IsBiding?.Invoke() ?? false) && ShowTip?.Invoke("当前正在竞价，请确认是否定时恢复备份数据？") != true))
                { isHere = false; }


                if (isHere)
                {
                    foreach (var tmp in task.MKPriceBackupDic)
                    {
                        var dbKey = new DBKey { Key = tmp.Key.ToString(), Type = DBType.Profile };

                        foreach (var tmpbk in tmp.Value)
                        {
                            // Backups with no detail keys are skipped without touching
                            // RestoreTime.
                            var keys = BKPriceBackupDetail.GetDetaill(dbKey, tmpbk.Backupuuid);

                            if (keys == null || keys.Count <= 0)
                                continue;

                            // An unset EditorPrice counts as failure, so RestoreTime stays
                            // unchanged.
                            var isEdd = EditorPrice?.Invoke(dbKey, keys, tmpbk.Backupuuid) ?? false;

                            if (isEdd == true)
                            {
                                //更新 backup time last
                                tmpbk.TimeRecovery.RestoreTime = DateTime.Now;
                                // Only on success is RestoreTime set and the whole TimeRecovery
                                // stored as JSON in the Descript column of the row with this
                                // Backupuuid. InitTask uses that date to skip backups already
                                // restored today.
                                BKPriceBackup.Update(dbKey,
                                    new MKPriceBackup { Backupuuid = tmpbk.Backupuuid, Descript = MyJson.SerializeObjectIgnoreNull(tmpbk.TimeRecovery, "") },
                                    new List<BidSqlite.SqlWhere>()
                                    {
                                        new BidSqlite.SqlWhere{ColumnName=ColumnName.EKPriceBackup.Backupuuid.ToString(),
                                            Search=BidSqlite.SearchSign.Eq,Value=tmpbk.Backupuuid }
                                    });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("Pro.BidQH360.BidManager.TimedRecoveryManager.tasking error !", ex);
            }
            finally
            {
                //午夜 初始化
                var now = DateTime.Now;

                // A day change since currDay, or a task stamped with another weekday, asks
                // InitTask to reload today's schedule.
                if (now.Date != currDay.Date || (task != null && task.Week != now.Date.DayOfWeek)) InitTask();                


                // Arms a new one-shot timer 30 s after this run ends, so runs never overlap. It is
                // armed in the finally block, so this happens even after an exception or an early
                // return.
                taskTimer = new System.Threading.Timer(new TimerCallback(tasking), false, 30000, -1);
            }
        }

    }

    /// <summary>
    /// 定时任务 
    /// </summary>
    public class TimedRecoveryTaskModel
    {
        /// <summary>
        /// 任务执行 时间
        /// </summary>
        public int TotalMinute { get; set; }
        /// <summary>
        /// 当前周
        /// </summary>
        public DayOfWeek Week { get; set; }
        /// <summary>
        /// 备份信息
        /// </summary>
        public Dictionary<long, List<MKPriceBackup>> MKPriceBackupDic { get; set; }

    }

}
