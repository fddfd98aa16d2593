/*
 * Runs the folder commands of the keyword view. Each command opens a dialog or calls the folder
 * data layer, and only on success does it reload the folder tree and the keyword list and write a
 * line to the operator log. Every folder-tree reload goes through InitBidFolder, which puts the
 * work on one static queue shared by all callers. The queued work then switches to the UI
 * dispatcher to rebuild the folder list view. Most commands create and show modal windows owned by
 * the main form, so they have to be called on the UI thread.
 */
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Common;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.Bidding.SQLite;

namespace Pro.BidQH360.Client.BidKeyword
{
    class BidFolderHelper
    {
        /// <summary>
        /// 文件夹加载队列处理
        /// </summary>
        static FIFOTaskQueueManager bidFolderTask = new FIFOTaskQueueManager();

        /// <summary>
        /// 初始化文件夹(异步)
        /// </summary>
        internal static void InitBidFolder(DBKey aKey)
        {
            try
            {
                // Wraps LoadIniFolderFun with the key as its only argument and hands it to the
                // shared queue instead of calling it directly, so the caller does not rebuild the
                // tree itself.
                FIFOTaskItem item = new FIFOTaskItem(new FIFOTaskItem.FIFOTaskFunDelegate(LoadIniFolderFun), new object[] { aKey });
                bidFolderTask.AddTask(item);
            }
            catch (Exception ex)
            {
                // A failure to queue is only logged, and the folder tree is simply left as it was.
                Pro.BidQH360.Client.Common.BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// 初始化文件夹
        /// </summary>
        private static void LoadIniFolderFun(params object[] obj)
        {
            try
            {
                // The key is the first element of the array built in InitBidFolder, and the `as`
                // cast gives null for anything else.
                DBKey aKey = obj[0] as DBKey;
                // Dispatcher.Invoke is synchronous, so this queued task does not end until the
                // tree has been rebuilt on the UI thread that owns the list view.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    FolderSearchManager.LoadingFolderTree(aKey, SetMainManager.mCenter.ListView_BiddingFolder);
                }));
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so one failed reload does not stop later queued
                // work.
                Pro.BidQH360.Client.Common.BidQH360ClientLog.BidKeyword.Print.Error("LoadIniFolderFun Error:", ex);
            }
        }

        /// <summary>
        /// 新建文件夹
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="keywordids"></param>
        internal static void Command_AddNewFolder(DBKey dbkey, List<long> keywordids)
        {
            // The keyword list may be empty; in that case the dialog only creates a folder.
            BidFolderEditor bidFolderEditor = new BidFolderEditor(dbkey, keywordids);
            bidFolderEditor.Owner = SetMainManager.MainForm;
            // ShowDialog returns a nullable bool, and a cancelled dialog yields false, so nothing
            // is refreshed or logged.
            if (bidFolderEditor.ShowDialog().Value)
            {
                //更新文件夹
                BidFolderHelper.InitBidFolder(dbkey);
                //更新关键词列表
                BidKeywordHelper.ToDisplayCenter(dbkey);

                // The folder name is read from the dialog's text box after it closes; with 3 IDs
                // and name A the message reports 3 keywords added to new folder A.
                string vMsg = "已添加" + keywordids.Count + "个关键词到新建文件夹“" + bidFolderEditor.TextBox_BidFolder.Text + "”";
                // With no IDs the count would read zero, so the message is replaced by one that
                // only reports the new folder.
                if (keywordids.Count <= 0)
                {
                    vMsg = "已新建文件夹“" + bidFolderEditor.TextBox_BidFolder.Text + "”";
                }

                OperatorLog.SetDisplayLog(vMsg);
            }
        }

        /// <summary>
        /// 编辑文件夹
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="folderuuid"></param>
        internal static void Command_EditorFolder(DBKey dbkey, string folderuuid)
        {
            // This constructor overload takes the folder's uuid, which opens the same editor for
            // renaming an existing folder.
            BidFolderEditor bidFolderEditor = new BidFolderEditor(dbkey, folderuuid);
            bidFolderEditor.Owner = SetMainManager.MainForm;
            if (bidFolderEditor.ShowDialog().Value)
            {
                //更新文件夹
                BidFolderHelper.InitBidFolder(dbkey);
                //更新关键词列表
                BidKeywordHelper.ToDisplayCenter(dbkey);

                // The reported name is whatever the text box holds when the dialog closes with
                // true.
                string vMsg = "已修改文件夹名称为“" + bidFolderEditor.TextBox_BidFolder.Text + "”";
                OperatorLog.SetDisplayLog(vMsg);
            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="folderuuid"></param>
        internal static void Command_DeleteFolder(DBKey dbkey, string folderuuid)
        {
            string vDelFolderName = string.Empty;
            // Nothing is refreshed or logged unless the delete succeeds. The deleted folder's name
            // comes back through the ref parameter so the message can name it.
            if (BBidFolder.DeleteFolder(dbkey, folderuuid, ref vDelFolderName))
            {
                //更新文件夹
                BidFolderHelper.InitBidFolder(dbkey);
                //更新关键词列表
                BidKeywordHelper.ToDisplayCenter(dbkey);

                string vMsg = "已删除文件夹“" + vDelFolderName + "”";
                OperatorLog.SetDisplayLog(vMsg);
            }
        }

        /// <summary>
        /// 添加关键词至文件夹
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="keywordids"></param>
        internal static void Command_AddKeywordsToFolder(DBKey dbkey, List<long> keywordids)
        {
            // The selector dialog picks the target folder, and its SelectedFolderName is read only
            // after it returns true.
            BidFolderSelecter bidFolderSelecter = new BidFolderSelecter(dbkey, keywordids);
            bidFolderSelecter.Owner = SetMainManager.MainForm;
            if (bidFolderSelecter.ShowDialog().Value)
            {
                //更新文件夹
                BidFolderHelper.InitBidFolder(dbkey);
                //更新关键词列表
                BidKeywordHelper.ToDisplayCenter(dbkey);

                // The count is the number of IDs passed in, not a count confirmed by the dialog.
                string vMsg = "已添加" + keywordids.Count + "个关键词至文件夹“" + bidFolderSelecter.SelectedFolderName + "”";
                OperatorLog.SetDisplayLog(vMsg);
            }
        }

        /// <summary>
        /// 从文件夹中移除关键词
        /// </summary>
        /// <param name="dbkey"></param>
        /// <param name="keywordids"></param>
        internal static void Command_RemoveKeywordsToFolder(DBKey dbkey, List<long> keywordids)
        {
            // The empty string is the folder value sent for these keywords; a false result skips
            // the refresh and the log.
            bool rval = BBidFolder.UpdateBidFolder(dbkey, string.Empty, keywordids);
            if (rval)
            {
                //更新文件夹
                BidFolderHelper.InitBidFolder(dbkey);
                //更新关键词列表
                BidKeywordHelper.ToDisplayCenter(dbkey);

                string vMsg = "已移除" + keywordids.Count + "个关键词的文件夹信息";
                OperatorLog.SetDisplayLog(vMsg);
            }
        }
    }
}
