/*
 * Checks a database's integrity and upgrades databases to the running program's version. For each
 * key, DataBaseUpdater.UpdateDatabaseValid supplies the update scripts for that version and
 * DataBaseUpdater.UpdateDataBase runs them, either on the caller's thread or inside the work
 * callback of a MyProgressBar dialog. The key, version and scripts are stored in instance fields
 * before the dialog opens, because the callbacks read them from there, and the outcome comes back
 * through ReturnResult and IsSucess. UpdateAtLogon builds a new instance for each database, so no
 * state carries from one database to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Pro.DalSqlite.Common;
using Pro.Log;
using Pro.Model;
using Pro.ProjectInterfaces;
using MelriRio.Progress;
using MelriRio.Progress.ProgressHandler;

namespace Pro.DeskTopVip.MyClass
{
    public class DBUpdateManger
    {
        /// <summary>
        /// 当前数据库主键
        /// </summary>
        DBKey akey;
        /// <summary>
        /// is sucess 或者sql脚本是否执行成功
        /// </summary>
        bool IsSucess;
        /// <summary>
        /// 数据更新脚本
        /// </summary>
        Dictionary<string, List<string>> updateCmdDict = new Dictionary<string, List<string>>();
        /// <summary>
        /// 当前系统版本
        /// </summary>
        string programVersion;
        /// <summary>
        /// 当前数据库所有主键
        /// </summary>
        List<DBKey> akeys;
        /// <summary>
        /// 返回结果
        /// </summary>
        public bool ReturnResult;
       /// <summary>
       /// 检查数据表是否损坏
       /// </summary>
        public bool DBValidation(DBKey CurrentKey)
        {
           // The result is compared with ok ignoring case, so OK passes too; null and any other
           // text return false.
           object obj = ManagerConnection.Integrity_Check(CurrentKey);
            if (obj == null ) return false;
            if (obj.ToString().ToLower() == "ok") 
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }
        /// <summary>
        /// The upgrade at sign-in (SystemLogin): the signed-in user's account database, then the
        /// database of each of the user's accounts, then the shared main, message and data-center
        /// databases, each to the running program's version; a database that fails is logged and
        /// skipped.
        /// </summary>
        public static void UpdateAtLogon(string userIndex, string currentVersionClient)
        {
            // This goes to the ExecuteDBUpdate of a different class with the same name in
            // ProjectInterfaces, keyed by a string; it is skipped when userIndex is null or empty,
            // and a false result is only logged.
            if (!string.IsNullOrEmpty(userIndex) && !new Pro.ProjectInterfaces.ManagerISettingItem.UpdateDB.DBUpdateManger().ExecuteDBUpdate(userIndex, currentVersionClient))
            {
                MyLog.DeskTop.Print.Error("用户账户数据库升级失败:" + userIndex);
            }
            foreach (ISettingItem item in MyAccount.MySettings.AddItem)
            {
                DBKey dbKey = new DBKey();
                // Platforms other than these three leave Type as the new DBKey set it, and the
                // path lookup below uses that value.
                switch (item.Platform)
                {
                    case RoutedProtocol.PlatformType.Baidu: dbKey.Type = DBType.Baidu; break;
                    case RoutedProtocol.PlatformType.Haosou: dbKey.Type = DBType.Haosou; break;
                    case RoutedProtocol.PlatformType.Sogou: dbKey.Type = DBType.Sogou; break;
                }



                dbKey.Key = item.AccountID;

                string dataBasePath = ManagerFile.GetDataBasePath(dbKey);
                // A database file that does not exist is skipped, so the upgrade never creates
                // one.
                if (File.Exists(dataBasePath))
                {
                    try
                    {
                        DBUpdateManger dbUpdateManger = new DBUpdateManger();
                        // isShowTip is false, so no dialog opens and the bool result is discarded;
                        // only an exception reaching here is logged.
                        dbUpdateManger.ExecuteDBUpdate(dbKey, currentVersionClient, false);
                    }
                    catch (Exception ex)
                    {
                        MyLog.DeskTop.Print.Error(string.Format("线程启动方式对{0},AccountID:{1}进行数据库跟新时出错", item.AccountName, item.AccountID));
                        MyLog.DeskTop.Print.Error("启动数据库跟新线程异常:", ex);
                        continue;
                    }
                }
            }
            // The shared databases are upgraded after all per-account ones, in the order Main,
            // Message, Datacenter.
            DBKey dbk1 = new DBKey() { Type = DBType.Main };
            DBKey dbk2 = new DBKey() { Type = DBType.Message };
            DBKey dbk3 = new DBKey() { Type = DBType.Datacenter };
            List<DBKey> l1 = new List<DBKey>() { dbk1, dbk2, dbk3 };
            foreach (DBKey it in l1)
            {
                string dataBasePath = ManagerFile.GetDataBasePath(it);
                if (File.Exists(dataBasePath))
                {
                    try
                    {
                        DBUpdateManger dbUpdateManger = new DBUpdateManger();
                        dbUpdateManger.ExecuteDBUpdate(it, currentVersionClient, false);
                    }
                    catch (Exception ex)
                    {
                        MyLog.DeskTop.Print.Error(string.Format("Type:{0}进行数据库跟新时出错", it.Type.ToString()));
                        MyLog.DeskTop.Print.Error("启动数据库跟新线程异常:", ex);
                        continue;
                    }
                }
            }
        }
        public bool ExecuteDBUpdate(DBKey CurrentKey,string ProgramVersion,bool isShowTip=false)
        {
            try
            {
                // Stored first because GetDBUpdate, run later by the dialog, reads akey and
                // updateCmdDict from the fields.
                akey = CurrentKey;
                programVersion = ProgramVersion;
                updateCmdDict = DataBaseUpdater.UpdateDatabaseValid(CurrentKey, programVersion);
                // A null or empty script set means nothing to run for this version, and the method
                // returns true without opening a dialog.
                if (updateCmdDict != null && updateCmdDict.Count > 0)
                {
                    if (isShowTip)
                    {
                        ShowUpdateProgress();
                        // ReturnResult only records whether GetDBUpdate threw. The bool from
                        // UpdateDataBase goes to IsSucess and is checked here as well.
                        if (!ReturnResult || !IsSucess) return false;
                        return true;
                    }
                    else
                    {
                        IsSucess = DataBaseUpdater.UpdateDataBase(CurrentKey, updateCmdDict);
                        return IsSucess;
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog.DeskTop.Print.Error("升级数据出现异出现异出现异", ex);
                // Any exception, including one from UpdateDatabaseValid, is logged and becomes
                // false.
                return false;
            }
        }
        /// <summary>
        /// Runs GetDBUpdate behind a progress dialog.
        /// </summary>
        private void ShowUpdateProgress()
        {
            MyProgressBar progressBar = new MyProgressBar("数据库升级中...", 0, 1, GetDBUpdate, GetDBUpdateComplete, 1, 0) { IsIndeterminate = true };
            // ExecuteDBUpdate reads ReturnResult and IsSucess as soon as this returns, so it
            // relies on ShowDialog returning only after GetDBUpdate has finished.
            progressBar.ShowDialog();
        }
        public bool ExecuteDBUpdate( List<DBKey> DBKeyList, string ProgramVersion)
        {
            try 
            {
                akeys = DBKeyList;
                programVersion = ProgramVersion;
                MyProgressBar progressBar = new MyProgressBar("数据库升级中...", 0, 1, GetDBSUpdate, GetDBSUpdateComplete, 1, 0) { IsIndeterminate = true };
                progressBar.ShowDialog();
                // Only ReturnResult is checked; GetDBSUpdate folds each database's result into it,
                // and an empty list gives true.
                if (!ReturnResult) return false;
                return true;
            }
            catch (Exception ex)
            {
                MyLog.DeskTop.Print.Error("批量升级数据出现异出现异出现异", ex);
                return false;
            }
        }
        /// <summary>
        /// 异步升级数据库
        /// </summary>
        private void GetDBUpdate(object[] tags)
        {
            try
            {
                IsSucess = DataBaseUpdater.UpdateDataBase(akey, updateCmdDict);
                ReturnResult = true;
            }
            catch (Exception ex)
            {
                // Left false after an exception, so ExecuteDBUpdate returns false; IsSucess keeps
                // its previous value.
                ReturnResult = false;
                MyLog.DeskTop.Print.Error("异步升级数据库异常", ex);
            }
        }

        /// <summary>
        /// 异步升级数据库完成
        /// </summary>
        private void GetDBUpdateComplete(ProgressArgs args)
        {

        }
        private void GetDBSUpdate(object[] tags)
        {
            try
            {
                // This local hides the field of the same name, so a batch run leaves the
                // single-database scripts untouched.
                Dictionary<string, List<string>> updateCmdDict;
                bool allUpdated = true;
                // A false result does not stop the loop, but an exception does: with keys A, B, C,
                // if B returns false all three are tried and the result is false; if B throws, C
                // is never tried.
                foreach (var item in akeys)
                {
                    updateCmdDict = DataBaseUpdater.UpdateDatabaseValid(item, programVersion);
                    if (updateCmdDict != null && updateCmdDict.Count > 0)
                    {
                        // A false result from the updater, or an exception, makes the batch
                        // return false.
                        if (!DataBaseUpdater.UpdateDataBase(item, updateCmdDict)) allUpdated = false;
                    }
                }
                ReturnResult = allUpdated;

            }
            catch (Exception ex)
            {
                ReturnResult = false;
                MyLog.DeskTop.Print.Error("异步升级多个数据库异常", ex);
            }
        }
        /// <summary>
        /// Given to the batch dialog as its completion callback; the outcome is read from
        /// ReturnResult instead.
        /// </summary>
        private void GetDBSUpdateComplete(ProgressArgs args)
        {

        }
    }
}
