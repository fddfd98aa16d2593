/*
 * Checks and upgrades the database identified by a DBKey. CheckIntegrity asks ManagerConnection
 * for an integrity result. UpdateDatabase asks DataBaseUpdater for the upgrade, either directly or
 * through a modal progress dialog that receives RunUpdate as its work callback. The key and
 * version are stored in fields first, so the parameterless callback can read them. The callback's
 * outcome is passed back through UpdateSucceeded.
 */
using MelriRio.Progress.ProgressHandler;
using Pro.DalSqlite.Common;
using Pro.Log;
using Pro.Model;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DatabaseMaintenance
{
    class DatabaseUpgrade
    {
        /// <summary>
        /// Set by UpdateDatabase before the dialog opens, because RunUpdate takes no key or version
        /// argument.
        /// </summary>
        private DBKey mDbKey;
        private bool updateDatabaseValid;
        private Dictionary<string, List<string>> dicCreateTablesSql;
        private string mProgramVersion;
        private List<DBKey> dbKeyLst;
        /// <summary>
        /// Written by RunUpdate and read by UpdateDatabase once the dialog has closed.
        /// </summary>
        public bool UpdateSucceeded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatabaseUpgrade()
        {
            dicCreateTablesSql = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// 返回值表示当前用户的数据库是否是可用的;
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckIntegrity(DBKey key)
        {
            object result = ManagerConnection.Integrity_Check(key);
            // A null result counts as unusable.
            if (result == null)
            {
                return false;
            }

            // The comparison ignores case, so "OK" and "ok" both return true; any other text
            // returns false.
            if (result.ToString().ToLower() == "ok")
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 升级数据库
        /// 数据库可用 返回值true
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateDatabase(DBKey key, string programVersion, bool showProgress = false)
        {
            try
            {
                mDbKey = key;
                mProgramVersion = programVersion;

                if (showProgress)
                {
                    // If no update is needed, no dialog is shown and the method returns true.
                    if (!DataBaseUpdater.IsNeedUpdateDB(mDbKey))
                    {
                        return true;
                    }

                    // Invoke blocks until the lambda returns, and ShowDialog blocks until the
                    // dialog closes, so UpdateSucceeded is checked only afterwards.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MyProgressBar progressBar = new MyProgressBar("正在数据修复和升级:\n", 0L, 1L, RunUpdate, OnProgress, 1L, 0);

                        progressBar.IsIndeterminate = true;

                        progressBar.ShowDialog();
                    });
                    if (!UpdateSucceeded)
                    {
                        return false;
                    }
                    return true;
                }

                // UpdateDatabaseValid is evaluated first and its result is passed into
                // UpdateDataBase.
                updateDatabaseValid = DataBaseUpdater.UpdateDataBase(key, DataBaseUpdater.UpdateDatabaseValid(key, mProgramVersion));
                return updateDatabaseValid;
            }
            catch (Exception ex)
            {
                // Any exception, including one raised through the dispatcher, is logged and yields
                // false.
                MyLog.DeskTop.Print.Error("出错了！", ex);
                return false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunUpdate(params object[] tags)
        {
            try
            {
                updateDatabaseValid = DataBaseUpdater.UpdateDataBase(mDbKey, DataBaseUpdater.UpdateDatabaseValid(mDbKey, mProgramVersion));
                // This records only that the call did not throw; the returned bool goes to
                // updateDatabaseValid.
                UpdateSucceeded = true;
            }
            catch (Exception ex)
            {
                UpdateSucceeded = false;
                MyLog.DeskTop.Print.Error("数据库更新失败：", ex);
            }
        }

        /// <summary>
        /// Empty; the dialog is set to indeterminate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnProgress(ProgressArgs e)
        {
        }

    }
}
