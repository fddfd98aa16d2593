/*
 * Handles bid folder actions from the UI: it opens the editor and selector dialogs, deletes local
 * and online folders, and refreshes the folder display afterwards. Folder tree reloads go through
 * one static queue as tasks that carry a DBKey and a uuid list, and taskingFolderTree unpacks and
 * runs each one. After a dialog is confirmed or a delete succeeds, most methods enqueue a tree
 * reload, call BidKeywordHelper.ToDisplayCenter and write an operator log line built from resource
 * strings. Online deletes call APIServiceV2.DelSoftDataFile, remove the folder from
 * FolderBackupHelper's in-memory online list and push a placeholder folder with backup status No
 * to SetMFolderStatus. The two migration-region methods change rule sync status and call
 * ReloadFolderData instead of queuing a tree reload.
 */
using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidShenma;
using Pro.BidShenma.Common;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Jwsem.MainSDK.V2.MyModels.File;
using Jwsem.MainSDK.V2.MyEnums;
using BidShenma = Pro.BidShenma;
using FIFOTaskQueueManager = Pro.BidQH360.Common.FIFOTaskQueueManager;
using FIFOTaskItem = Pro.BidQH360.Common.FIFOTaskItem;

namespace BidFolderTasks
{
    class BidFolderActions
    {
        /// <summary>
        /// Every EnqueueFolderTreeLoad call shares this one queue. The object array built there
        /// must keep the order that taskingFolderTree reads back, with the DBKey at index 0 and the
        /// uuid list at index 1.
        /// </summary>
        private static FIFOTaskQueueManager mFileTaskManager = new FIFOTaskQueueManager();

        //加载文件夹
        internal static void EnqueueFolderTreeLoad(DBKey dbkey, List<string> list)
        {
            // Any exception thrown while building or adding the task is logged and swallowed, so
            // the caller carries on without a reload.
            try
            {
                //添加一个任务
                FIFOTaskItem item = new FIFOTaskItem(new FIFOTaskItem.FIFOTaskFunDelegate(taskingFolderTree), new object[] { dbkey, list });
                //添加到队列
                mFileTaskManager.AddTask(item);
            }
            catch (Exception ero)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ero);
            }
        }
        /// <summary>
        /// Queued task body. Because it uses `as`, an argument of the wrong type becomes null
        /// rather than throwing here. A null list is passed on unchanged, which EditFolder relies
        /// on.
        /// </summary>
        private static void taskingFolderTree(params object[] obj)
        {
            try
            {
                DBKey dbkey = obj[0] as DBKey;
                List<string> list = obj[1] as List<string>;

                // Loads into the bidding folder list view held by SetMainManager.mCenter, using
                // the uuid list captured when the task was enqueued.
                FolderSearchManager.LoadingFolderTree(dbkey, SetMainManager.mCenter.ListView_BiddingFolder, list);
            }
            catch (Exception ero)
            {
                // Load failures are only logged, with a resource message. The task itself does not
                // fail.
                BidShenmaClientLog.BidKeyword.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_LoadingTreeErro, ero);
            }
        }

        /// <summary>
        /// Opens the editor as a modal dialog owned by the main form. Nothing is reloaded or logged
        /// unless the dialog returns true.
        /// </summary>
        internal static void AddFolder(DBKey dbkey)
        {
            BidFolderEditor bidFolderEditor = new BidFolderEditor(dbkey);
            bidFolderEditor.Owner = SetMainManager.MainForm;

            if (bidFolderEditor.ShowDialog().Value)
            {
                // Reads the current folder selection from the list view before queuing, so the
                // reload receives the selection as it was when the dialog closed.
                EnqueueFolderTreeLoad(dbkey, FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(SetMainManager.mCenter.ListView_BiddingFolder));

                BidKeywordHelper.ToDisplayCenter(dbkey);

                // BidKeyword_Folder_New appears on both sides of the folder name. IsChecked is a
                // nullable bool, so comparing it with true makes an unchecked or null box add no
                // rule suffix.
                string str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_New + bidFolderEditor.TextBox_BidFolder.Text + BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_New + (bidFolderEditor.CheckBox_SetRule.IsChecked == true ? BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Rule_SetNew : "");
                OperatorLog.SetDisplayLog(str);
            }
        }

        /// <summary>
        /// 编辑对象文件夹
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="sitelist"></param>
        internal static void EditFolder(DBKey dbkey, List<long> sitelist = null)
        {
            // Passing sitelist into the editor ties the edit to those sites. When sitelist is
            // null, no rules are fetched and _mList stays empty.
            BidFolderEditor bidFolderEditor = new BidFolderEditor(dbkey, sitelist);
            bidFolderEditor.Owner = SetMainManager.MainForm;
            List<MBidKeywordRules> _mList = new List<MBidKeywordRules>();
            // The rules are read before the dialog opens, so they reflect the assignments as they
            // were before the edit.
            if (sitelist != null)
                _mList = BBidKeywordRules.GetKeywordRulesWithFolder(dbkey, sitelist);

            // On confirm, the pre-dialog rules go to SetNoSyncStatus with true. The tree reload is
            // queued with a null list, unlike the other callers, which pass the current selection.
            if (bidFolderEditor.ShowDialog().Value)
            {
                //修改为本地数据
                FolderBackupHelper.SetNoSyncStatus(dbkey, _mList,true);

                EnqueueFolderTreeLoad(dbkey, null);

                BidKeywordHelper.ToDisplayCenter(dbkey);

                // Builds the message that includes the site count. For example, with 3 sites it
                // reads Lock_Edit_1 + "3" + Lock_Edit_2 + name + Folder_New, plus the rule suffix
                // when the box is checked.
                string str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Lock_Edit_1 +
                    (sitelist == null ? 0 : sitelist.Count) +
                    BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Lock_Edit_2 + bidFolderEditor.TextBox_BidFolder.Text +
                    BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_New + (bidFolderEditor.CheckBox_SetRule.IsChecked == true ? BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Rule_SetNew : "");
                // A null or empty site list replaces that message with the plain edit message, so
                // a count of 0 is never shown.
                if (sitelist == null || sitelist.Count <= 0)
                {
                    str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Edit +
                    bidFolderEditor.TextBox_BidFolder.Text +
                    BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_New +
                    (bidFolderEditor.CheckBox_SetRule.IsChecked == true ? BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Rule_SetNew : "");
                }
                OperatorLog.SetDisplayLog(str);
            }
        }

        /// <summary>
        /// 编辑对象文件夹
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="folderuuid"></param>
        internal static void EditFolderById(DBKey dbkey, string folderuuid)
        {
            // Same flow as AddFolder, but the editor opens on an existing folder identified by
            // uuid.
            BidFolderEditor bidFolderEditor = new BidFolderEditor(dbkey, folderuuid);
            bidFolderEditor.Owner = SetMainManager.MainForm;

            if (bidFolderEditor.ShowDialog().Value)
            {
                EnqueueFolderTreeLoad(dbkey, FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(SetMainManager.mCenter.ListView_BiddingFolder));

                BidKeywordHelper.ToDisplayCenter(dbkey);

                string str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Edit + bidFolderEditor.TextBox_BidFolder.Text + BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_New + (bidFolderEditor.CheckBox_SetRule.IsChecked == true ? BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Rule_SetNew : "");
                OperatorLog.SetDisplayLog(str);
            }
        }

        /// <summary>
        /// 删除出价文件夹
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="folderuuid"></param>
        internal static void DeleteFolder(DBKey dbkey, string folderuuid)
        {
            // A null or empty uuid returns before any logging or database call.
            if (string.IsNullOrEmpty(folderuuid))
                return;
              
            
            // Both the attempt and its result are written at Error level, including successes.
            BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Delete + folderuuid);

            string deletemsg = "";
            // DeleteFolder fills deletemsg through ref. The same text is then used in both the log
            // line and the operator message.
            if (BBidFolder.DeleteFolder(dbkey, folderuuid, ref deletemsg))
            {
                BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_DeleteSucceed + folderuuid + ",  result:" + deletemsg);

                EnqueueFolderTreeLoad(dbkey, FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(SetMainManager.mCenter.ListView_BiddingFolder));

                BidKeywordHelper.ToDisplayCenter(dbkey);

                string str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Delete + deletemsg + BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Folder;
                OperatorLog.SetDisplayLog(str);
            }
            else
            {
                // On failure the method only logs. The tree is not reloaded and no operator
                // message is shown.
                BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_DeleteErro + folderuuid);
            }
        }



        /// <summary>
        /// Deletes each uuid in turn. Empty entries are skipped and failed deletes are passed over
        /// silently. A null folderlist throws at the foreach.
        /// </summary>
        internal static void DeleteFolders(DBKey dbkey, List<string> folderlist)
        {
            foreach (string s in folderlist)
            {
                if (string.IsNullOrEmpty(s))
                    continue;

                BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Delete + s);
                string deletemsg = "";
                if (BBidFolder.DeleteFolder(dbkey, s, ref deletemsg))
                {
                    BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_DeleteSucceed + s + ",  result:" + deletemsg);

                    string str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Delete + deletemsg + BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Folder;
                    OperatorLog.SetDisplayLog(str);
                }
            }

            // Queues only one tree reload for the whole batch, after the loop. InvokeHelper runs
            // the selection read and the enqueue against the main form at Normal priority.
            InvokeHelper.BeginInvoke(SetMainManager.MainForm, new Action(() => EnqueueFolderTreeLoad(dbkey, FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(SetMainManager.mCenter.ListView_BiddingFolder))), System.Windows.Threading.DispatcherPriority.Normal, "");

            BidKeywordHelper.ToDisplayCenter(dbkey);
        }

        /// <summary>
        /// Each uuid is looked up locally first so its name can be used. Uuids with no local folder
        /// are skipped without any server call.
        /// </summary>
        internal static void DeleteOnlineFolders(DBKey dbkey, List<string> folderlist)
        {
            foreach (string folderuuid in folderlist)
            {
                MBidFolder mfolder = BBidFolder.GetFolderByID(dbkey, folderuuid);
                if (mfolder == null) continue;

                BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Delete + folderuuid);

                // Sends one delete request per folder, each holding a single fid.
                var result = APIServiceV2.DelSoftDataFile(new FileSoftData_DelReq()
                {
                    fids = new List<string>() { folderuuid }
                });

                // A non-success status is ignored here. Nothing is logged and the folder stays in
                // the in-memory list.
                if (result.status == ResutStatus.Suc)
                {
                    BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Delete + folderuuid + "  " + mfolder.Name);

                    FolderBackupHelper.RemoveMemOnlineBidFolder(folderuuid);

                    // The status update runs through InvokeHelper on the main form. The lambda
                    // captures this iteration's folderuuid and mfolder, since each foreach
                    // variable is a fresh copy per iteration.
                    InvokeHelper.BeginInvoke(SetMainManager.MainForm, new Action(() =>
                    {
                        // Builds a placeholder folder holding only the uuid and name, with
                        // BackupStatus No and IsSync null, to show that the folder no longer has
                        // an online copy.
                        MBidFolder folder = new MBidFolder();
                        folder.Folderuuid = folderuuid;
                        folder.Name = mfolder.Name;
                        folder.BackupStatus = Pro.BidShenma.BidManager.Enum.EBackupStatus.No;
                        folder.IsSync = null;

                        BidKeywordHelper.SetMFolderStatus(folder);
                    }), System.Windows.Threading.DispatcherPriority.Normal, "");

                    string str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_BidFolder_DeleteSucceel + mfolder.Name + BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_New;
                    OperatorLog.SetDisplayLog(str);
                }
            }
        }
        /// <summary>
        /// Single-folder version of DeleteOnlineFolders. The caller supplies the name, so there is
        /// no local lookup, and SetMFolderStatus is called directly on the calling thread.
        /// </summary>
        internal static void DeleteOnlineFolder(DBKey dbkey, string folderuuid, string name)
        {
            if (string.IsNullOrEmpty(folderuuid))
                return;

            BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Delete + folderuuid);

            var result = APIServiceV2.DelSoftDataFile(new FileSoftData_DelReq()
            {
                fids = new List<string>() { folderuuid }
            });

            if (result.status == ResutStatus.Suc)
            {
                BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Delete + folderuuid + "    " + name);

                FolderBackupHelper.RemoveMemOnlineBidFolder(folderuuid);
                {
                    MBidFolder folder = new MBidFolder();
                    folder.Folderuuid = folderuuid;
                    folder.Name = name;
                    folder.BackupStatus = Pro.BidShenma.BidManager.Enum.EBackupStatus.No;
                    folder.IsSync = null;

                    BidKeywordHelper.SetMFolderStatus(folder);
                }


                string str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_BidFolder_DeleteSucceel + name + BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_New;
                OperatorLog.SetDisplayLog(str);
            }
            else
            {
                // Any non-success status is logged with the not-exist message, whatever the
                // server's actual reason was.
                BidShenmaLog.Common.Print.Error(BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_DelNotExist + folderuuid);
            }
        }

      

        #region 云数据 迁移

        /// <summary>
        /// 迁移对象文件夹
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="sitelist"></param>
        internal static void SelectFolders(DBKey dbkey, List<long> sitelist)
        {
            // sitelist must not be null, because it is passed to the rule query and its Count is
            // used in the message.
            BidFolderSelecter bidfolderselect = new BidFolderSelecter(dbkey, sitelist);
            bidfolderselect.Owner = SetMainManager.MainForm;

            // The rules are read before the dialog opens, so they reflect the assignments before
            // the migration.
            List<MBidKeywordRules> mrules = BBidKeywordRules.GetKeywordRulesWithFolder(dbkey, sitelist);

            // On confirm, the rules are marked not synced with false and the selector's
            // BackupUuid. The whole folder data set is then reloaded rather than only the tree.
            if (bidfolderselect.ShowDialog().Value)
            {
                //修改为本地数据
                FolderBackupHelper.SetNoSyncStatus(dbkey, mrules, false, bidfolderselect.BackupUuid);

                FolderBackupHelper.ReloadFolderData(dbkey);

                string str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Lock_Move_1 + sitelist.Count + BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Lock_Move_2 +
                    bidfolderselect.SelectedFolderName + BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_New
                    + (bidfolderselect.CheckBox_UseRule.IsChecked == true ? BidShenma.Client.Resource.BidKeywordTips.BidKeyword_Folder_Move_2 : "");
                OperatorLog.SetDisplayLog(str);
            }
        }

        /// <summary>
        /// 删除对象文件夹
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="sitelist"></param>
        internal static void RemoveFolders(DBKey dbkey, List<long> sitelist)
        {
            // The rules are captured before RemoveBidFolder runs, so the list holds the
            // assignments as they were before the removal.
            List<MBidKeywordRules> mrules = BBidKeywordRules.GetKeywordRulesWithFolder(dbkey, sitelist);

            // The rules are only marked not synced and the data only reloaded when the removal
            // reports success. Otherwise nothing is logged.
            if (BBidFolder.RemoveBidFolder(dbkey, sitelist))
            {
                //修改为本地数据
                FolderBackupHelper.SetNoSyncStatus(dbkey, mrules);

                FolderBackupHelper.ReloadFolderData(dbkey);

                // The message reports how many sites were passed in, not how many folders were
                // removed.
                string str = BidShenma.Client.Resource.BidKeywordTips.BidKeyword_BidFolder_DeleteSucceel + sitelist.Count + BidShenma.Client.Resource.BidKeywordTips.BidKeyword_BidFolder_Folder;
                OperatorLog.SetDisplayLog(str);
            }
        }

        #endregion
    }
}
