/*
 * Runs the folder commands of the bid keyword view: it opens folder editor or selector dialogs,
 * deletes folders locally or through the online file API, and moves folders back to the default
 * folder. After a change that succeeds, most commands rebuild the folder tree through one shared
 * static load queue, refresh the inquiry view with ToDisplayCenter, and write an operator log
 * line. Folder-rule records are read before a folder update is applied, because afterwards they
 * can no longer be found by their old folder. UpdateRuleModeTask is a task body that reports its
 * result through TaskCommand.Complate.
 */
using System.Collections.Generic;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Bll.BidData;
using System.Windows;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Common;
using System;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Model.BidData;
using Jwsem.MainSDK.V2.MyModels.File;
using Jwsem.MainSDK.V2.MyEnums;
using Pro.Bidding.Common;
using System.Threading;
using System.Windows.Threading;
using Pro.Bidding.SQLite;

namespace BidKeyword.FolderActions
{
    internal class FolderCommands
    {
        /// <summary>
        /// Every tree refresh from this class is wrapped as a FIFOTaskItem and added to this one
        /// static queue.
        /// </summary>
        private static FIFOTaskQueueManager folderLoadQueue = new FIFOTaskQueueManager();

        #region 目录项管理操作

        //刷新目录列表
        internal static void EnqueueFolderLoad(DBKey dbkey, List<string> selectedFolder)
        {
            try
            {
                // The arguments are packed in the order dbkey, then selection, and
                // BidFolderLoadingChanged reads them back by these same positions, so the two
                // places must stay in step.
                FIFOTaskItem task = new FIFOTaskItem(BidFolderLoadingChanged, new object[] { dbkey, selectedFolder});
                folderLoadQueue.AddTask(task);
            }
            catch (Exception ex)
            {
                // A failure to enqueue is only logged; the caller is not told and the tree is not
                // reloaded.
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BidFolderLoadingChanged(params object[] obj)
        {
            try
            {
                // An `as` cast gives null instead of throwing on a wrong type; selectedFolder is
                // also null when the caller passed null, as EditSelectedFolders does.
                DBKey dbkey = obj[0] as DBKey;
                List<string> selectedFolder = obj[1] as List<string>;
                // The target list view is read from SetMainManager when the queued task runs, not
                // when it was enqueued.
                FolderSearchManager.LoadingFolderTree(dbkey, SetMainManager.mCenter.ListView_BiddingFolder, selectedFolder);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failed load leaves the tree as it was.
                BidQH360ClientLog.BidKeyword.Print.Error("刷新目录列表失败(数据可能出异常)", ex);
            }
        }

        //新增目录
        internal static void AddNewFolder(DBKey dbkey)
        {
            BidFolderEditor editor = new BidFolderEditor(dbkey) { Owner = SetMainManager.MainForm };
            // ShowDialog returns a nullable bool; only an explicit true leads to the refresh and
            // the log, while cancel or close changes nothing here.
            if (editor.ShowDialog() == true)
            {
                //刷新目录列表
                EnqueueFolderLoad(dbkey, FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(SetMainManager.mCenter.ListView_BiddingFolder));
                //刷新询价查看界面
                BidKeywordHelper.ToDisplayCenter(dbkey);
                // The text box and checkbox are read after the dialog has closed; a checkbox value
                // of null counts as unchecked, so the rule-mode suffix is left off.
                string str = $"编辑目录【{editor.TextBox_BidFolder.Text}】" + (editor.CheckBox_SetRule.IsChecked == true ? "，已开启规则模式" : "");
                OperatorLog.SetDisplayLog(str);
            }
        }

        //目录移目录
        internal static void EditSelectedFolders(DBKey dbkey, List<long> ids = null)
        {
            BidFolderEditor editor = new BidFolderEditor(dbkey, ids) { Owner = SetMainManager.MainForm };
            List<MBidKeywordRules> rules = new List<MBidKeywordRules>();
            // Rules are read before the dialog opens, so they belong to the folders' state before
            // the move; with null ids the list stays empty.
            if (ids != null)
                rules = BBidKeywordRules.GetKeywordRulesWithFolder(dbkey,ids);
            if (editor.ShowDialog() == true)
            {
                // Runs only after confirmation, with the rules captured before the dialog changed
                // anything.
                FolderBackupHelper.SetNoSyncStatus(dbkey, rules, true, null);
                //刷新目录列表
                EnqueueFolderLoad(dbkey, null);
                //刷新询价查看界面
                BidKeywordHelper.ToDisplayCenter(dbkey);
                string log = "移动目录【" + (ids?.Count ?? 0) + "】个，" + "【"+editor.TextBox_BidFolder.Text + "】" + (editor.CheckBox_SetRule.IsChecked == true ? "，已开启规则模式" : "");
                // With three ids the log reads as a move of 3 folders; with null or empty ids it
                // falls back to the edit-folder text.
                if (ids == null || ids.Count <= 0)
                {
                    log = $"编辑目录【{editor.TextBox_BidFolder.Text}】" + (editor.CheckBox_SetRule.IsChecked == true ? "，已开启规则模式" : "");
                }
                OperatorLog.SetDisplayLog(log);
            }
        }

        //编辑目录
        internal static void EditFolder(DBKey dbkey, string folderuuid)
        {
            BidFolderEditor editor = new BidFolderEditor(dbkey, folderuuid) { Owner = SetMainManager.MainForm };
            if (editor.ShowDialog() == true)
            {
                //刷新目录列表
                EnqueueFolderLoad(dbkey, FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(SetMainManager.mCenter.ListView_BiddingFolder));
                //刷新询价查看界面
                BidKeywordHelper.ToDisplayCenter(dbkey);
                string str = $"编辑目录【{editor.TextBox_BidFolder.Text}】" + (editor.CheckBox_SetRule.IsChecked == true ? "，已开启规则模式" : "");
                OperatorLog.SetDisplayLog(str);
            }
        }

        //删除单
        internal static void DeleteFolder(DBKey dbkey, string folder_uuid)
        {
            // A null or empty uuid returns before any logging or deletion.
            if (string.IsNullOrEmpty(folder_uuid))
            {
                return;
            }
            BidQH360Log.Common.Print.Error("开始删除档册[" + folder_uuid);
            string log = "";
            //删
            if (BBidFolder.DeleteFolder(dbkey, folder_uuid, ref log))
            {
                // DeleteFolder fills log through ref, and that text is used both in the trace and
                // in the operator log; on false nothing is refreshed.
                BidQH360Log.Common.Print.Error("完成删除档册[" + folder_uuid + "]，[" + log);
                //刷新目录列表
                EnqueueFolderLoad(dbkey, FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(SetMainManager.mCenter.ListView_BiddingFolder));
                //刷新询价查看界面
                BidKeywordHelper.ToDisplayCenter(dbkey);
                string str = $"删除分组报价目录【{log}】";
                OperatorLog.SetDisplayLog(str);
            }
            else
            {
                BidQH360Log.Common.Print.Error("完成删除档册失败[" + folder_uuid);
            }
        }

        //删除多个
        internal static void DeleteFolders(DBKey dbkey, List<string> selectedFloderUuids)
        {
            // Each uuid is deleted on its own, and a failed delete does not stop the loop; the
            // tree and the view are refreshed once after the loop, however many deletes succeeded.
            foreach (string s in selectedFloderUuids)
            {
                if (string.IsNullOrEmpty(s))
                {
                    continue;
                }
                BidQH360Log.Common.Print.Error("开始删除档册[" + s);
                string log = "";
                //删
                if (BBidFolder.DeleteFolder(dbkey, s, ref log))
                {
                    BidQH360Log.Common.Print.Error("完成删除档册[" + s + "]，[" + log);
                    string str = $"删除分组报价目录【{log}】";
                    OperatorLog.SetDisplayLog(str);
                }
            }

            //刷新目录列表
            {
                // The selection is read and the load enqueued through the main form's dispatcher
                // with BeginInvoke, so this happens on the UI thread and may run after
                // ToDisplayCenter below.
                InvokeHelper.BeginInvoke(SetMainManager.MainForm, new Action(() =>
                {
                    EnqueueFolderLoad(dbkey, FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(SetMainManager.mCenter.ListView_BiddingFolder));
                }), DispatcherPriority.Normal, "");
            }

            //刷新询价查看界面
            BidKeywordHelper.ToDisplayCenter(dbkey);
        }

        //删除线上的
        internal static void DeleteOnlineFolders(DBKey dbkey, List<string> selectedFloderUuids)
        {
            foreach (string s in selectedFloderUuids)
            {
                // A uuid with no local folder record is skipped, since the record's Name is needed
                // for the status update and the log.
                MBidFolder mfolder = BBidFolder.GetFolderByID(dbkey, s);
                if (mfolder == null)
                {
                    continue;
                }
                BidQH360Log.Common.Print.Error("开始删除档册[" + s);
                //删
                var resp = APIServiceV2.DelSoftDataFile(new FileSoftData_DelReq
                {
                    fids = new List<string> { s }
                });
                // One API request is sent for each uuid, with a single-element fids list; the
                // memory record is cleared and the status reset only on Success.
                if (resp.status == ResutStatus.Success)
                {
                    BidQH360Log.Common.Print.Error("完成删除档册[" + s + "],[" + mfolder.Name);
                    //删除对应根索引记录：附件内档册记录，如果存在且本地没有档册文件的话
                    FolderBackupHelper.RemoveMemOnlineBidFolder(s);
                    // The lambda captures this iteration's s and mfolder; since C# 5, foreach
                    // gives each iteration its own loop variable.
                    InvokeHelper.BeginInvoke(SetMainManager.MainForm, new Action(() =>
                    {
                        // A new MBidFolder carrying only the uuid, the name, BP_Empty and a null
                        // IsSync is passed to SetMFolderStatus to show the folder's cleared backup
                        // state.
                        MBidFolder mf = new MBidFolder();
                        mf.Folderuuid = s;
                        mf.Name = mfolder.Name;
                        mf.BackupStatus = EBackupStatus.BP_Empty;
                        mf.IsSync = null;
                        BidKeywordHelper.SetMFolderStatus(mf);
                    }), DispatcherPriority.Normal, "");
                    string str = $"删除云端分组报价目录【{mfolder.Name}】";
                    OperatorLog.SetDisplayLog(str);
                }
            }
        }

        //删除为空时根据档册名去删线上的
        internal static void DeleteOnlineFolder(DBKey dbkey, string folder_uuid, string folder_name)
        {
            // Works by uuid and the given name alone, with no lookup of a local folder record.
            if (string.IsNullOrEmpty(folder_uuid))
            {
                return;
            }
            BidQH360Log.Common.Print.Error("开始删除档册[" + folder_uuid);
            //删
            var resp = APIServiceV2.DelSoftDataFile(new FileSoftData_DelReq
            {
                fids = new List<string> { folder_uuid }
            });
            // Unlike DeleteOnlineFolders, the status update below runs directly on the caller's
            // thread and is not posted through BeginInvoke.
            if (resp.status == ResutStatus.Success)
            {
                BidQH360Log.Common.Print.Error("完成删除档册[" + folder_uuid + "],[" + folder_name);
                //删除对应根索引记录：附件内档册记录，如果存在且本地没有档册文件的话
                FolderBackupHelper.RemoveMemOnlineBidFolder(folder_uuid);
                {
                    MBidFolder mf = new MBidFolder();
                    mf.Folderuuid = folder_uuid;
                    mf.Name = folder_name;
                    mf.BackupStatus = EBackupStatus.BP_Empty;
                    mf.IsSync = null;
                    BidKeywordHelper.SetMFolderStatus(mf);
                }

                string str = $"删除云端分组报价目录【{folder_name}】";
                OperatorLog.SetDisplayLog(str);
            }
            else
            {
                BidQH360Log.Common.Print.Error("完成删除档册失败[" + folder_uuid);
            }
        }

        #region 档册：以档册树的模式 ，新增/修改规则与修改档册名称类似，合并处理
        //档册移档册
        internal static void SelectFolderTarget(DBKey dbkey, List<long> ids)
        {
            BidFolderSelecter editor = new BidFolderSelecter(dbkey, ids) { Owner = SetMainManager.MainForm };
            // Rules are read before the move for the same reason as in ResetFolderRuleMode; ids
            // must not be null, since its Count is used in the log.
            List<MBidKeywordRules> rules = BBidKeywordRules.GetKeywordRulesWithFolder(dbkey, ids);
            if (editor.ShowDialog() == true)
            {
                // Unlike EditSelectedFolders, this passes false and the selector's BackupUuid as
                // the target.
                FolderBackupHelper.SetNoSyncStatus(dbkey, rules, false, editor.BackupUuid);
                // Reloads the folder data directly instead of going through the load queue.
                FolderBackupHelper.ReloadFolderData(dbkey);
                string str = $"移动目录【{ids.Count}】个，到【{editor.SelectedFolderName}】" + (editor.CheckBox_UseRule.IsChecked == true ? "，已开启规则模式": "");
                OperatorLog.SetDisplayLog(str);
            }
        }
        //归属到默认目录
        internal static void ResetFolderRuleMode(DBKey dbkey, List<long> ids)
        {
            //所有的询价记录这里真正开始归类处理：做同步标志 不能在下面更新前处理，因为下面之后，就好凭目录查不到原来目录的询价记录
            List<MBidKeywordRules> rules = BBidKeywordRules.GetKeywordRulesWithFolder(dbkey, ids);
            //归默认
            if (BBidFolder.UpdateBidFolder(dbkey, string.Empty, ids, ERuleMode.Normal))
            {
                // Runs only if the update succeeded, using the rules captured before the update.
                FolderBackupHelper.SetNoSyncStatus(dbkey, rules, true, null);
                FolderBackupHelper.ReloadFolderData(dbkey);
                string str = $"移动目录【{ids.Count}】个，到【默认分组报价目录】目录";
                OperatorLog.SetDisplayLog(str);
            }
        }
        #endregion

        #endregion

        #region 档册的

        /// <summary>
        /// Params[0] must be the DBKey and Params[1] the id list; cancellation is checked once at
        /// the start and not during the update.
        /// </summary>
        internal static void UpdateRuleModeTask(TaskCommand cmd, params object[] Params)
        {
            #region 任务开始时的一些通用逻辑

            try
            {
                #region  检查任务是否是运行状态，任务自行用，防止被取消后，继续运行任务
                if (cmd.IsCancel)
                {
                    // A cancelled task completes with a null result and a cancel message, and does
                    // no work.
                    cmd.Complate(null, null, "用户取消任务");
                    return;
                }
                #endregion

                #region 任务逻辑开始

                DBKey dbkey = Params[0] as DBKey;
                List<long> ids = Params[1] as List<long>;

                int success_count = 0;
                int error_count = 0;
                // The update succeeds or fails as a whole, so the full id count goes to one
                // counter; for example, 5 ids and a true result give success_count 5 and a log of
                // 5 moved folders.
                if (BBidFolder.UpdateBidFolder(dbkey, string.Empty, ids, ERuleMode.Normal)) success_count += ids.Count;
                else error_count += ids.Count;
                // Waits one second before the task reports completion.
                Thread.Sleep(1000);
                // Completion is reported before the operator log is written.
                cmd.Complate(true, null, "完成");

                //显示日志
                string log = $"移动目录【{success_count}】个";
                OperatorLog.SetDisplayLog(log);

                #endregion

                #region 任务执行时的异常处理逻辑
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("批量导入檔冊入目錄 异常:", ex);
                // The task is marked failed first, then a modal message is shown through
                // Dispatcher.Invoke, which blocks this thread until the user closes it.
                cmd.Complate(false, null, "失败");
                Application.Current.Dispatcher.Invoke(() => MessageDialog.Show("异常失败", "错误", MessageBoxButton.OK));
            }

            #endregion

            #endregion
        }

        #endregion
    }
}
