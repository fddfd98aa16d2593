/*
 * Runs the folder actions for bid documents: creating, renaming, deleting and choosing folders
 * through modal dialogs, and moving documents out of folders as a background task with a progress
 * window. Each action that succeeds calls QueueFolderRefresh, switches the display back to the
 * classification view and writes an operator log line. QueueFolderRefresh only hands a task to the
 * one shared queue. FolderGetDataRefreshTask later reloads the folder tree on the UI thread.
 * RunFolderUpdateWithProgress starts UpdateFolderItems through a task command and shows the
 * progress dialog; the refresh happens only after that dialog returns.
 */
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.BidTORROVIK.Client.BidSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.BidTORROVIK.Client;
using Pro.Bidding.Common;
using System.Threading;
using System.Windows.Controls;

namespace BidFolderOperations
{
    /// <summary>
    /// 文件夹管理器
    /// </summary>
    /// <remarks>
    /// 存放文件夹新建、选择、删除、移出及刷新相关逻辑
    /// </remarks>
    internal class BidFolderActions
    {
        #region 成员区


        /// <summary>
        /// 文件夹刷新任务队列
        /// </summary>
        static FIFOTaskQueueManager FIFOMgr_FolderRefresh { set; get; }




        #endregion


        #region 静态构造函数

        /// <summary>
        /// Runs once before any static member is used, so the shared refresh queue exists before
        /// the first QueueFolderRefresh call.
        /// </summary>
        static BidFolderActions()
        {
            //  初始化FIFO任务队列管理器
            FIFOMgr_FolderRefresh = new FIFOTaskQueueManager();
        }

        #endregion

        /// <summary>
        /// 刷新界面树状图-文件夹
        /// </summary>
        internal static void QueueFolderRefresh(DBKey aKey)
        {
            try
            {
                // The key is wrapped in an object array because the queued task receives its
                // arguments as params object[]; FolderGetDataRefreshTask reads it back at index 0.
                FIFOTaskItem taskItem = new FIFOTaskItem(FolderGetDataRefreshTask, new object[] { aKey });

                FIFOMgr_FolderRefresh.AddTask(taskItem);
            }
            catch (Exception ex)
            {
                // A failure while queuing is only logged, so the caller goes on and the tree is
                // simply not refreshed.
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 文件夹-获取数据进行刷新
        /// </summary>
        static void FolderGetDataRefreshTask(params object[] obj)
        {
            try
            {
                // If the item is not a DBKey, the as cast gives null and that null is passed on to
                // LoadingFolderTree.
                DBKey aKey = obj[0] as DBKey;

                // Dispatcher.Invoke runs the tree load on the UI thread and blocks until it
                // finishes, because the ListView may only be touched from the thread that owns it.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    FolderSearchManager.LoadingFolderTree(aKey, SetMainManager.mCenter.ListView_BiddingFolder);
                }));

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("Refresh 文件夹出错！", ex);
            }

        }

       
        /// <summary>
        /// 文件夹-添加文件夹
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="bidFolderIds"></param>
        internal static void EditFolderWithItems(DBKey aKey, List<long> bidFolderIds)
        {
            BidFolderEditor folderEditor = new BidFolderEditor(aKey, bidFolderIds);
            // Setting Owner makes the dialog belong to the main window, so it stays above it.
            folderEditor.Owner = SetMainManager.MainForm;

            var result = folderEditor.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true confirms the edit;
            // closing with false leaves the tree and the log unchanged.
            if (result.Value)
            {
                QueueFolderRefresh( aKey);

                //自动切换分类
                BidKeywordHelper.ToDisplayCenter(aKey); 

                string opLog = "将" + bidFolderIds.Count + "个标书，从 未移动 移到" + folderEditor.TextBox_BidFolder.Text + "分类下";
                // The log text depends on how many documents were passed. For example, 3 ids gives
                // the moved-documents message with the count 3, while 0 ids replaces it with the
                // new-folder message.
                if (bidFolderIds.Count <= 0) opLog = "新建移动分类" + folderEditor.TextBox_BidFolder.Text + "分类下";

                OperatorLog.SetDisplayLog(opLog);
            }
        }

        /// <summary>
        /// 文件夹-添加文件夹
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="bidFolder"></param>
        internal static void EditFolderByName(DBKey aKey, string bidFolder)
        {
            BidFolderEditor folderEditor = new BidFolderEditor(aKey, bidFolder);
            folderEditor.Owner = SetMainManager.MainForm;

            var result = folderEditor.ShowDialog();
            if (result.Value)
            {
                QueueFolderRefresh( aKey);

                //自动切换分类
                BidKeywordHelper.ToDisplayCenter(aKey);

                // No document ids are involved here, so the log always uses the new-folder
                // message.
                string opLog = "新建移动分类" + folderEditor.TextBox_BidFolder.Text + "分类下";

                OperatorLog.SetDisplayLog(opLog);
            }
        }

        /// <summary>
        /// 文件夹-删除文件夹
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="bidFolder"></param>
        internal static void DeleteBidFolder(DBKey aKey, string bidFolder)
        {
            #region 成员区

            // Filled by DeleteFolder through the out parameter and then put into the log text.
            string message = "";

            #endregion

            // There is no dialog here; the delete runs at once, and when it returns false nothing
            // is refreshed or logged.
            if (BBidFolder.DeleteFolder(aKey, bidFolder, out message))
            {
                QueueFolderRefresh( aKey);

                //自动切换分类
                BidKeywordHelper.ToDisplayCenter(aKey);

                string opLog = "删除" + message + "分类下";

                OperatorLog.SetDisplayLog(opLog);

            }
        }

        /// <summary>
        /// 文件夹-选择/取消文件夹
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="bidFolderIds"></param>
        internal static void SelectBidFolder(DBKey aKey, List<long> bidFolderIds)
        {
            BidFolderSelecter folderEditor = new BidFolderSelecter(aKey, bidFolderIds);
            folderEditor.Owner = SetMainManager.MainForm;

            var result = folderEditor.ShowDialog();
            if (result.Value)
            {
                QueueFolderRefresh( aKey);

                //自动切换分类
                BidKeywordHelper.ToDisplayCenter(aKey);

                // The folder name comes from the selector dialog after it closes, not from the
                // caller.
                string opLog = "将" + bidFolderIds.Count + "个标书，移到 " + folderEditor.SelectedFolderName + "分类下";

                OperatorLog.SetDisplayLog(opLog);
            }
        }



        /// <summary>
        /// 文件夹-移出分类标书
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="bidFolderIds"></param>
        internal static void RunFolderUpdateWithProgress(DBKey aKey, List<long> bidFolderIds)
        {
            // Binds UpdateFolderItems as the work method; the arguments given to Excute below
            // reach it as Params[0] and Params[1].
            TaskCommand taskCmd = CmdManager.CreateTaskCommand(aKey, "操作分类标书资料中...", UpdateFolderItems);

            EditorProgressBar progressBar = new EditorProgressBar(taskCmd, 500, true);
            progressBar.MyProgressBar.Label_Value.Visibility = System.Windows.Visibility.Hidden;

            // Sets the starting status text before the work starts.
            taskCmd.Report(-1, -1, "操作分类标书资料中...");

            //启动
            taskCmd.Excute(aKey, bidFolderIds);

            //ShowDialog
            progressBar.ShowDialog();

            // Runs only after the modal progress dialog has returned, so the tree is reloaded
            // after the user leaves the progress window.
            QueueFolderRefresh( aKey);
            //自动切换分类
            BidKeywordHelper.ToDisplayCenter(aKey);

        }

        /// <summary>
        /// 任务-移出文件夹-任务
        /// </summary>
        internal static void UpdateFolderItems(TaskCommand task, params object[] Params)
        {
            try
            {
                // A command that is already cancelled is completed at once, and no folder data is
                // touched.
                if (task.IsCancel == true)
                {
                    task.Complate(null, null, "异常操作取消！");
                    return;
                }

                // Argument order must match the taskCmd.Excute call: the key first, then the id
                // list.
                DBKey aKey = Params[0] as DBKey;
                List<long> bidFolderIds = Params[1] as List<long>;

                int sucCount = 0;
                int sucFail = 0;

                //修改文件夹
                if (BBidFolder.UpdateBidFolder(aKey,string.Empty, bidFolderIds))
                    sucCount += bidFolderIds.Count;
                else
                    sucFail += bidFolderIds.Count;

                // Pauses one second on the task's thread before reporting completion.
                Thread.Sleep(1000);
                task.Complate(true, null, "操作完成");

                string opLog = "总计操作" + sucCount + "个分类标书";
                OperatorLog.SetDisplayLog(opLog);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("操作分类标书出错！", ex);

                task.Complate(false, null, "发生错误，终止操作");

                // The error dialog is shown through the dispatcher because this method runs as
                // task work and the dialog has to be created on the UI thread.
                App.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("任务运行出错，系统可能没有反应，请重启软件。", "提示：", MessageBoxButton.OK);

                }));
            }
        }


    }
}
