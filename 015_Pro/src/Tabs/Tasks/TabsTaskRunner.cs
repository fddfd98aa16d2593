/*
 * Runs tab edits on keywords as progress-tracked task commands. Each public Run method builds a
 * TaskCommand bound to a private command method, passes its arguments through Excute, and shows a
 * modal EditorProgressBar. Each command method reads those arguments back from Params by position,
 * so the order in Excute must match the indexes read. Each command method checks for cancellation
 * first, then performs the update. It refreshes the keyword binding data and completes the command
 * with a success or failure message.
 */
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Common.DataGrid;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pro.BidShenma.AccountManager.Backup;

namespace Tabs.Tasks
{
    class TabsTaskRunner
    {
        /// <summary>
        /// 修改标签
        /// </summary>
        public static bool RunTabsEdit(DBKey DBKey, List<MTabs> Params, Action RefreshFun)
        {
            try
            {
                // The final true argument and the titles are passed unchanged to CmdManager; a
                // null result makes the method return false.
                TaskCommand t = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "修改标签", "修改标签", new TaskCommand.CommandFunEventHandler(EditTabsCommand), true);
                if (t != null)
                {
                    // Excute receives the arguments before the dialog opens; ShowDialog blocks the
                    // caller until the progress window closes. Returning true means the command
                    // was created, not that the edit succeeded.
                    EditorProgressBar p = new EditorProgressBar(t); t.Excute(DBKey, Params, RefreshFun); p.ShowDialog();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 修改标签的命令进程
        /// </summary>
        private static void EditTabsCommand(TaskCommand c, params Object[] Params)
        {
            try
            {
                // A cancelled command is completed with a null result and no update is made.
                if (c.IsCancel) { c.Complate(null, null, "操作取消！"); return; }
                // Positions 0 to 2 follow the Excute call in RunTabsEdit: DBKey, tab list, refresh
                // action.
                DBKey d = Params[0] as DBKey;
                List<MTabs> tabs = Params[1] as List<MTabs>;
                var tRefreshFun = Params[2] as Action;
                {
                    bool b = false;
                    b = BTabs.Edit(c, d, tabs);
                    // Binding data is refreshed whether the edit succeeded or failed, before the
                    // command is completed.
                    BBidKeyword.BindingDataUpdate(d);
                    if (b)
                    {
                        c.Complate(true, null, "更新标签完成");
                        // The refresh callback runs only after a successful completion.
                        if (tRefreshFun != null) tRefreshFun();
                    }
                    else c.Complate(false, null, "更新标签失败");
                }


            }
            catch (Exception x)
            {
                // Dispatcher.Invoke shows the error dialog on the UI thread and waits for it to
                // close.
                Application.Current.Dispatcher.Invoke(
                    new Action(() => MessageDialog.Show(StringTable.jQp4cerYhm(75544), StringTable.jQp4cerYhm(4712), MessageBoxButton.OK)));
                BidShenmaClientLog.BidKeyword.Print.Error(x);
            }
        }


        /// <summary>
        /// 批量修改标签
        /// </summary>
        public static bool RunKeywordRulesUpdate(DBKey DBKey, List<long> keyIds, long tlong, int TabsIndex, List<long> selectedIndex, Action<List<long>, long> tEditSuccessFun)
        {
            try
            {
                // Same task pattern as RunTabsEdit; six arguments are passed, in the order
                // UpdateKeywordsTabsCommand reads them.
                TaskCommand t = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "批量修改标签", "批量修改标签", new TaskCommand.CommandFunEventHandler(UpdateKeywordsTabsCommand), true);
                if (t != null)
                {
                    EditorProgressBar p = new EditorProgressBar(t); t.Excute(DBKey, keyIds, tlong, TabsIndex, selectedIndex, tEditSuccessFun); p.ShowDialog();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        private static void UpdateKeywordsTabsCommand(TaskCommand c, params Object[] Params)
        {
            try
            {
                if (c.IsCancel) { c.Complate(null, null, "操作取消！"); return; }
                DBKey d = Params[0] as DBKey;
                List<long> keywordIds = Params[1] as List<long>;
                // Unboxing casts need the exact boxed types: passing an int where long is expected
                // throws InvalidCastException, which the catch below logs.
                long tlong = (long)Params[2];
                int TabsIndex = (int)Params[3];
                List<long> selectedIndex = Params[4] as List<long>;
                Action<List<long>, long> tEditSuccessFun = Params[5] as Action<List<long>, long>;
                {
                    bool b = false;
                    b = BBidKeywordRules.UpdateKeywordsTabs(c, d, keywordIds, tlong, TabsIndex);
                    BBidKeyword.BindingDataUpdate(d);
                    if (b)
                    {
                        // 异步进程完成
                        c.Complate(true, null, "更新标签完成");



                        // After success, tlong is written into the cached grid data of each
                        // updated keyword.
                        foreach (var item in keywordIds)
                        {
                            BidKeywordDataGridDicData data = BBidKeyword.BindingDataIndex.GetDicData(item);
                            data.TabsIndex = tlong;
                        }
                        // The callback receives selectedIndex and tlong, not the keyword IDs.
                        if (tEditSuccessFun != null) tEditSuccessFun(selectedIndex, tlong);
                    }
                    else c.Complate(false, null, "更新标签失败");
                }


            }
            catch (Exception x)
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(() => MessageDialog.Show(StringTable.jQp4cerYhm(75564), StringTable.jQp4cerYhm(4712), MessageBoxButton.OK)));
                BidShenmaClientLog.BidKeyword.Print.Error(x);
            }
        }



        /// <summary>
        /// 批量修改标签
        /// </summary>
        public static bool RunTabsBackupRestore(DBKey DBKey, TabsBackupItem tabsBackupItem)
        {
            try
            {
                // Uses the same task titles as the batch edit, so the progress window looks the
                // same.
                TaskCommand t = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "批量修改标签", "批量修改标签", new TaskCommand.CommandFunEventHandler(RestoreTabsBackupCommand), true);
                if (t != null)
                {
                    EditorProgressBar p = new EditorProgressBar(t); t.Excute(DBKey, tabsBackupItem); p.ShowDialog();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        private static void RestoreTabsBackupCommand(TaskCommand c, params Object[] Params)
        {
            try
            {
                if (c.IsCancel) { c.Complate(null, null, "操作取消！"); return; }
                DBKey d = Params[0] as DBKey;
                TabsBackupItem tabsBackupItem = Params[1] as TabsBackupItem;
                {
                    bool b = false;
                    // This overload takes the tabs, tab relations and rule details from the backup
                    // item instead of a tab index.
                    b = BBidKeywordRules.UpdateKeywordsTabs(c, d, tabsBackupItem.Tabs, tabsBackupItem.TabRelations, tabsBackupItem.RulesBackupDetails);
                    BBidKeyword.BindingDataUpdate(d);
                    if (b)
                    {
                        // The logged count is the number of entries in RulesBackupDetails, e.g. 12
                        // details give "12条".
                        OperatorLog.SetDisplayLog($"成功导入话术模板: {tabsBackupItem.RulesBackupDetails.Count}条");
                        // 异步进程完成
                        c.Complate(true, null, "更新标签完成");

                    }
                    else
                    {
                        OperatorLog.SetDisplayLog($"导入话术模板有异常,请联系客服.");
                        c.Complate(false, null, "更新标签失败");
                    }

                }


            }
            catch (Exception x)
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(() => MessageDialog.Show(StringTable.jQp4cerYhm(75564), StringTable.jQp4cerYhm(4712), MessageBoxButton.OK)));
                BidShenmaClientLog.BidKeyword.Print.Error(x);
            }
        }


    }

}
