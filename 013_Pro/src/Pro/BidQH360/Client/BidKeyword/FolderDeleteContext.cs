using System.Collections.Generic;
using Pro.BidQH360.Client.BidKeyword.Editor;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 删除全部文件夹的后台步骤：按删除提示窗的选择删云端的和/或本地的文件夹（两项各自独立）。
    /// </summary>
    internal class FolderDeleteContext
    {
        public List<string> folderIds;
        public DeleteFolderTip dTip;

        /// <summary>线程池的回调；state 不用，文件夹与选择取自这两个字段。</summary>
        internal void wu(object state)
        {
            if (dTip.OnLineChecked == true)
                global::BidKeyword.FolderActions.FolderCommands.DeleteOnlineFolders(SetMainManager.CurrentDBKey, folderIds);
            if (dTip.LocalChecked == true)
                global::BidKeyword.FolderActions.FolderCommands.DeleteFolders(SetMainManager.CurrentDBKey, folderIds);
        }
    }
}
