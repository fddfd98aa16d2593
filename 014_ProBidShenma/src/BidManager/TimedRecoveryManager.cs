/*
 * Keeps an in-memory, per-day schedule of timed price restores and applies each one through a
 * periodic one-shot timer. InitTask loads every account's price backups from storage, keeps the
 * ones due today, groups them by minute of day and account, and stores them in a list sorted by
 * minute. AddTask, UpdateTask and DeleteTask keep that list in step when a backup changes.
 * TimeoutFunc runs every 30 seconds after the previous run ends and removes at most one due entry
 * per run. It restores that entry's prices through the EditorPrice delegate, saves the restore
 * time back to storage, and rebuilds the schedule when the day changes.
 */
using Jw.Common;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Common;
using Pro.BidShenma.DBFactory.Model.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Threading;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
using Pro.Common;

namespace Pro.BidShenma.BidManager
{
    /// <summary>
    /// 定时恢复改价任务
    /// </summary>
    public class TimedRecoveryManager
    {
        /// <summary>
        /// Guards timerTaskList. AddModel, GetPopModel, AddTask, UpdateTask and DeleteTask take it.
        /// Because Monitor locks are re-entrant, AddTask can call AddModel and DeleteTask while
        /// already holding it.
        /// </summary>
        private static string objLock = "TimedRecoveryManager.objLock";
        /// <summary>
        /// 改价功能接口
        /// </summary>
        public static Func<DBKey, List<long>, string, bool> EditorPrice { get; set; }
        /// <summary>
        /// 是否正在改价任务
        /// </summary>
        public static Func<bool> IsBiding { get; set; }
        /// <summary>
        /// 未产品化提示
        /// </summary>
        public static Func<string, bool> ShowTip { get; set; }
        /// <summary>
        /// Holds the time of the last InitTask call. TimeoutFunc compares its date against the
        /// clock to detect a new day, and UpdateTask reads its weekday.
        /// </summary>
        private static DateTime _start = DateTime.Now;
        /// <summary>
        /// Each entry is one minute of the day, kept in ascending TotalMinute order so GetPopModel
        /// only has to look at index 0.
        /// </summary>
        private static List<TimedRecoveryTaskModel> timerTaskList;
        /// <summary>
        /// The timer is one-shot and is replaced with a new one at the end of each tick, so ticks
        /// never overlap.
        /// </summary>
        private static Timer _timer = null;
        /// <summary>
        /// Scans from the back and inserts after the last entry with a smaller minute. For example,
        /// inserting 720 into [480, 600, 900] skips 900, stops at 600 and gives [480, 600, 720,
        /// 900]. A minute smaller than every entry, such as 300, ends up at index 0.
        /// </summary>
        private static void AddModel(TimedRecoveryTaskModel model)
        {
            lock (objLock)
            {
                if (timerTaskList == null)
                {
                    timerTaskList = new List<TimedRecoveryTaskModel>();
                }
                if (timerTaskList.Count <= 0)
                {
                    timerTaskList.Add(model);
                    return;
                }
                var isAdd = false;
                for (var a = timerTaskList.Count - 1; a >= 0; a--)
                {
                    if (model.TotalMinute == timerTaskList[a].TotalMinute)
                    {
                        foreach (var item in model.MKPriceBackupDic)
                        {
                            if (timerTaskList[a].MKPriceBackupDic.TryGetValue(item.Key, out var value))
                            {
                                value.AddRange(item.Value);
                            }
                        }
                        isAdd = true;
                    }
                    else if (model.TotalMinute > timerTaskList[a].TotalMinute)
                    {
                        timerTaskList.Insert(a + 1, model);
                        isAdd = true;
                        break;
                    }
                }
                if (!isAdd)
                {
                    timerTaskList.Insert(0, model);
                }
            }
        }
        /// <summary>
        /// Returns the earliest entry once its minute has arrived or it belongs to another weekday,
        /// and removes it from the list. Otherwise it returns null, leaving the entry to be checked
        /// again on the next tick. With now at 09:15 (minute 555), an entry for 540 is returned but
        /// one for 600 is not.
        /// </summary>
        private static TimedRecoveryTaskModel GetPopModel()
        {
            lock (objLock)
            {
                if (timerTaskList == null || timerTaskList.Count <= 0)
                {
                    return null;
                }
                var first = timerTaskList[0];
                var now = DateTime.Now;
                var nowMinute = now.Hour * 60 + now.Minute;
                if (first.Week != now.DayOfWeek || first.TotalMinute <= nowMinute)
                {
                    timerTaskList.Remove(first);
                    return first;
                }
                return null;
            }
        }
        /// <summary>
        /// 加入新增数据
        /// </summary>
        /// <param name="backup"></param>
        public static void AddTask(MKPriceBackup backup)
        {
            lock (objLock)
            {
                if (timerTaskList == null)
                {
                    timerTaskList = new List<TimedRecoveryTaskModel>();
                }
                // A backup without TimeRecovery settings is never scheduled.
                if (backup.TimeRecovery == null)
                {
                    return;
                }
                var now = DateTime.Now;
                var nowMinute = now.Hour * 60 + now.Minute;
                // Disabled restores are ignored. Appoint restores are ignored on weekdays they do
                // not list.
                if (!backup.TimeRecovery.IsEnableRestore || (backup.TimeRecovery.RestoreType == ERestoreType.Appoint && !backup.TimeRecovery.ContainWeek(now.DayOfWeek)))
                {
                    return;
                }
                var model = new TimedRecoveryTaskModel();
                // When the schedule is empty, the backup is added even if its minute has already
                // passed, so GetPopModel will hand it out on the next tick.
                if (timerTaskList.Count <= 0)
                {
                    model.TotalMinute = backup.TimeRecovery.TotalMinute;
                    model.Week = now.DayOfWeek;
                    model.MKPriceBackupDic = new Dictionary<long, List<MKPriceBackup>>
                    {
                        { backup.AccountId, new List<MKPriceBackup>{backup} }
                    };
                    AddModel(model);
                    return;
                }
                // In a non-empty schedule, a restore whose minute is already behind the clock is
                // dropped for today.
                if (backup.TimeRecovery.TotalMinute < nowMinute)
                {
                    return;
                }
                for (int i = timerTaskList.Count - 1; i >= 0; i--)
                {
                    if (backup.TimeRecovery.TotalMinute == timerTaskList[i].TotalMinute)
                    {
                        // Joins an existing entry for the same minute. Within one account, a
                        // backup with the same Backupuuid is not added twice.
                        if (timerTaskList[i].MKPriceBackupDic.TryGetValue(backup.AccountId, out var value))
                        {
                        
                            var same = value.Find(c => c.Backupuuid == backup.Backupuuid);
                            if (same == null)
                            {
                                value.Add(backup);
                            }
                        }
                        else
                        {
                            timerTaskList[i].MKPriceBackupDic.Add(backup.AccountId, new List<MKPriceBackup> { backup });
                        }
                        return;
                    }
                }
                model.TotalMinute = backup.TimeRecovery.TotalMinute;
                model.Week = now.DayOfWeek;
                model.MKPriceBackupDic = new Dictionary<long, List<MKPriceBackup>>
                {
                    { backup.AccountId, new List<MKPriceBackup>{backup} }
                };
                AddModel(model);
            }
        }
        /// <summary>
        /// 更新任务数据
        /// </summary>
        /// <param name="backup"></param>
        public static void UpdateTask(MKPriceBackup backup)
        {
            // Removes the backup's old entry and re-adds it, so a changed restore minute moves the
            // backup to the matching entry.
            lock (objLock)
            {
                if (backup.TimeRecovery == null)
                {
                    return;
                }
                if (timerTaskList == null || timerTaskList.Count <= 0)
                {
                    AddTask(backup);
                    return;
                }
                // The weekday comes from the last InitTask call rather than the current clock.
                var date = _start;
                if (!backup.TimeRecovery.IsEnableRestore || (backup.TimeRecovery.RestoreType == ERestoreType.Appoint && !backup.TimeRecovery.ContainWeek(date.DayOfWeek)))
                {
                    // A backup that is no longer enabled, or not scheduled for that weekday, is
                    // simply taken out of the schedule.
                    DeleteTask(backup.AccountId, backup.Backupuuid);
                    return;
                }
                foreach (var item in timerTaskList)
                {
                    if (item.MKPriceBackupDic.TryGetValue(backup.AccountId, out var value))
                    {
                        for (int i = 0; i < value.Count; i++)
                        {
                            // Only the first match is removed before AddTask re-adds the backup
                            // with its new settings. If no match is found, the backup is still
                            // added at the end.
                            if (value[i].Backupuuid == backup.Backupuuid)
                            {
                                value.Remove(value[i]);
                                AddTask(backup);
                                return;
                            }
                        }
                    }
                }
                AddTask(backup);
            }
        }
        /// <summary>
        /// 删除任务数据
        /// </summary>
        /// <param name="accountid"></param>
        /// <param name="backupuuid"></param>
        public static void DeleteTask(long accountid, string backupuuid)
        {
            lock (objLock)
            {
                if (timerTaskList == null || timerTaskList.Count <= 0)
                {
                    return;
                }
                // Only the first backup found with this account and Backupuuid is removed. An
                // entry left with no backups stays in the list and is popped and skipped later.
                foreach (var item in timerTaskList)
                {
                    if (item.MKPriceBackupDic.TryGetValue(accountid, out var value))
                    {
                        for (int i = 0; i < value.Count; i++)
                        {
                            if (value[i].Backupuuid == backupuuid)
                            {
                                value.Remove(value[i]);
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 初始化任务
        /// </summary>
        public static void InitTask(bool first = false)
        {
            // Nothing is reloaded while entries are still pending, so a day-rollover rebuild only
            // happens once the list has drained.
            if (timerTaskList != null && timerTaskList.Count > 0)
            {
                return;
            }
            var now = DateTime.Now;
            _start = now;
            if (!first)
            {
                // On a rebuild after the first start, now is cut back to midnight. The filter and
                // models below use only its date and weekday.
                now = now.Date;
            }
            var currMinute = now.Hour * 60 + now.Minute;
            try
            {
                var streams = new List<MKPriceBackup>();
                // Each account's backups are read from that account's own MK database, keyed by
                // the account id.
                foreach (var item in AppGlobal.CurrentAccounts)
                {
                    var dbkey = new DBKey()
                    {
                        Key = item.AccountId.ToString(),
                        Type = DBType.MK
                    };
                    var backups = BKPriceBackup.GetList(dbkey);
                    if (backups == null || backups.Count <= 0)
                    {
                        continue;
                    }
                    streams.AddRange(backups);
                }
                // A backup is kept only if it is enabled, has not yet been restored today
                // (RestoreTime on today's date). For Appoint restores, today must also be one of
                // its weekdays. On first start this gathers the restores missed earlier today and
                // those still due later today.
                var backupList = streams.FindAll(c => c.TimeRecovery != null && c.TimeRecovery.IsEnableRestore
                    && (c.TimeRecovery.RestoreTime.HasValue && c.TimeRecovery.RestoreTime.Value.Date == now.Date ? false : (c.TimeRecovery.RestoreType == ERestoreType.Appoint ? c.TimeRecovery.ContainWeek(now.DayOfWeek) : true)));
                if (backupList == null || backupList.Count <= 0)
                {
                    return;
                }
                // Groups the surviving backups by restore minute, so each minute becomes exactly
                // one schedule entry.
                var backupDic = new Dictionary<int, List<MKPriceBackup>>();
                foreach (var backup in backupList)
                {
                    if (backupDic.TryGetValue(backup.TimeRecovery.TotalMinute, out var value))
                    {
                        value.Add(backup);
                    }
                    else
                    {
                        backupDic.Add(backup.TimeRecovery.TotalMinute, new List<MKPriceBackup> { backup });
                    }
                }
                // The list is replaced rather than cleared, and AddModel then places each new
                // entry in minute order.
                timerTaskList = new List<TimedRecoveryTaskModel>();
                foreach (var item in backupDic)
                {
                    var model = new TimedRecoveryTaskModel();
                    model.TotalMinute = item.Key;
                    model.Week = now.DayOfWeek;
                    model.MKPriceBackupDic = new Dictionary<long, List<MKPriceBackup>>();

                    foreach (var items in item.Value)
                    {
                        if (model.MKPriceBackupDic.TryGetValue(items.AccountId, out var vs))
                        {
                            vs.Add(items);
                        }
                        else
                        {
                            model.MKPriceBackupDic.Add(items.AccountId, new List<MKPriceBackup> { items });
                        }
                    }
                    AddModel(model);
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("时间碎片初始化异常", ex);
            }
            finally
            {
                // The timer is created only once, so it starts even when loading fails or finds
                // nothing. A due time of 0 runs the first tick immediately, and a period of -1
                // makes it one-shot.
                if (_timer == null)
                {
                    _timer = new Timer(TimeoutFunc, false, 0, -1);
                }
            }
        }
        /// <summary>
        /// Handles one timer tick. It removes at most one due entry from the schedule and restores
        /// that entry's prices. It always re-arms the timer, and it may first rebuild the schedule.
        /// </summary>
        private static void TimeoutFunc(object state)
        {
            TimedRecoveryTaskModel model = null;
            try
            {
                model = GetPopModel();
                if (model == null)
                {
                    return;
                }
                // The restore is skipped unless the user has the CBP permission. While IsBiding
                // reports an active bid run, it also goes ahead only if ShowTip returns true. A
                // missing ShowTip counts as a refusal, and a missing IsBiding as no bid run. A
                // skipped entry has already been removed, so it does not come back until the
                // schedule is rebuilt.
                var isForce = true;
                if (AppGlobal.UserProductPermission == null || !AppGlobal.UserProductPermission.CBP
                    || ((IsBiding?.Invoke() ?? false) && ShowTip?.Invoke("注：这是开启毫秒碎片功能，要终止功能请在【毫秒功能】->【启动碎片】->取消勾选") != true))
                {
                    isForce = false;
                }
                if (isForce)
                {
                    foreach (var item in model.MKPriceBackupDic)
                    {
                        var dbkey = new DBKey()
                        {
                            Key = item.Key.ToString(),
                            Type = DBType.MK
                        };
                        foreach (var items in item.Value)
                        {
                            // The backup's stored price details are loaded. Backups with no
                            // details are skipped.
                            var list = BKPriceBackupDetail.GetDetaill(dbkey, items.Backupuuid);
                            if (list == null || list.Count <= 0)
                            {
                                continue;
                            }
                            // Only a call that returns true marks the backup as restored. If
                            // EditorPrice is not set, nothing is applied or saved.
                            if (true == EditorPrice?.Invoke(dbkey, list, items.Backupuuid))
                            {
                                // Saving RestoreTime with today's date makes InitTask's filter
                                // leave this backup out if the schedule is rebuilt later the same
                                // day. Only the serialized TimeRecovery is written, into the
                                // Descript column of the row with this Backupuuid.
                                items.TimeRecovery.RestoreTime = DateTime.Now;
                                BKPriceBackup.Update(dbkey, new MKPriceBackup
                                {
                                    Backupuuid = items.Backupuuid,
                                    Descript = MyJson.SerializeObjectIgnoreNull(items.TimeRecovery, "")
                                }, new List<SqlWhere>
                                {
                                    new SqlWhere{ ColumnName = ColumnName.EKPriceBackup.Backupuuid.ToString(),Search = SearchSign.Equal,Value = items.Backupuuid }
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidShenma.Print.Error("时间碎片处理异常", ex);
            }
            finally
            {
                var date = DateTime.Now;
                // The schedule is rebuilt when the date has moved past the last InitTask, or when
                // the popped entry belonged to another weekday. InitTask itself does nothing while
                // entries remain.
                if (date.Date != _start.Date || (model != null && model.Week != date.Date.DayOfWeek))
                {
                    InitTask(false);
                }
                _timer = new Timer(TimeoutFunc, false, 30000, -1);//执行完成后30秒执行
            }
        }
    }
    /// <summary>
    /// 定时恢复改价任务
    /// </summary>
    public class TimedRecoveryTaskModel
    {
        /// <summary>
        /// 分钟
        /// </summary>
        public int TotalMinute { get; set; }
        /// <summary>
        /// 星期
        /// </summary>
        public DayOfWeek Week { get; set; }
        /// <summary>
        /// 按账户分组的改价备份
        /// </summary>
        public Dictionary<long, List<MKPriceBackup>> MKPriceBackupDic { get; set; }
    }
}
