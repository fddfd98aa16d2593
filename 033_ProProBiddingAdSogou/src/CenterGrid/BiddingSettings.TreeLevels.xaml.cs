/*
 * Builds the left-hand tree and the folder picker for the Sogou bidding settings view. Plan nodes
 * are loaded under an account node, and each plan node is then handed to the thread pool for its
 * own loading. Group nodes are loaded under a plan node with no further work. Plan and group nodes
 * take the parent's DBKey and report check changes to one shared handler. The folder list fills a
 * tree view and a combo box from the same folder records, and the combo box ends with an entry for
 * creating a new folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pro.API.Sogou;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Enum;
using Pro.Model.Sogou;
using Pro.Model.TreeModels;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.ProBiddingAd.Sogou.Control;
using System.Data;
using System.Windows.Media.TextFormatting;
using MelriRio.Data;
using Pro.ProBiddingAd.Common;
using Pro.Exceptions;
using Window = System.Windows.Window;
using MyRoutedCommand = Pro.ProShenma.Editor.Advanced.View.MyRoutedCommand;

namespace Pro.ProBiddingAd.Sogou.CenterGrid
{
    /// <summary>
    /// 左侧关键词查询调价
    /// </summary>
    public partial class BiddingSettings
    {
        /// <summary>
        /// These fields are static, so this value and the lock objects below are shared by every
        /// BiddingSettings instance in the process.
        /// </summary>
        private static string _loadDataToken = MyTools.NewGuid();
        private static object _loadDataView_lock = "_loaddataview_lock_biddingsettings_sogou";
        private static object _loadDataViewTask_lock = "_loaddataviewtask_lock_biddingsettings_sogou";
        private static readonly object _recorddisplaylock = "Sogou_Recorddisplaylock";
        /// <summary>
        /// Groups the inputs of one data-view load into a single object: search terms, the tree and
        /// search roots, the plan-to-group map, the tree items and the load token.
        /// </summary>
        class MDataView
        {
            public bool IsExact { get; set; }
            public List<string> SearchValue { get; set; }
            public MyTreeViewItem Tree { get; set; }
            public MyTreeViewItem Search { get; set; }
            public string LoadDataToken { get; set; }
            public Dictionary<string, List<string>> PlanGroups { get; set; }
            public List<MyTreeViewItem> TreeItems { get; set; }
        }
        private void FindPlan(Pro.Model.TreeModels.TreeItemType t, MyTreeViewItem tree)
        {
            // Existing children are removed first, so calling this again rebuilds the plan list
            // instead of adding duplicates.
            tree.Items.Clear();
            var list = BPlan.GetMPlansByAccountID(tree.DBKey, tree.ItemId.ToInt());
            foreach (var item in list)
            {
                var itemTree = new MyTreeViewItem { DBKey = tree.DBKey, Header = item.PlanName, ItemId = item.PlanId.ToString() };
                itemTree.CheckedChanged += _tree_CheckedChanged;
                // A plan whose PauseBackup equals Surcease is shown as Enable, and every other
                // state maps to UnEnable.
                itemTree.Pause = item.PauseBackup == Pro.Model.Enum.SogouEnum.PauseState.Surcease ? TreeEnum.StatusType.Enable : TreeEnum.StatusType.UnEnable;
                itemTree.ItemType = Pro.Model.TreeModels.TreeItemType.Plan;
                tree.Items.Add(itemTree);
                // Each plan node is queued to TreeLoading only after it has been added to the
                // tree, and this method returns without waiting for those loads.
                ThreadPool.QueueUserWorkItem(TreeLoading, itemTree);
            }
        }
        private void FindGroup(Pro.Model.TreeModels.TreeItemType t, MyTreeViewItem tree)
        {
            // This is the same rebuild as FindPlan one level down, except that group nodes are not
            // queued for further loading.
            tree.Items.Clear();
            var list = BGroup.GetGroupByPlanId(tree.DBKey, tree.ItemId.ToInt());
            foreach (var item in list)
            {
                var itemTree = new MyTreeViewItem { DBKey = tree.DBKey, Header = item.GroupName, ItemId = item.GroupId.ToString() };
                itemTree.CheckedChanged += _tree_CheckedChanged;
                itemTree.Pause = item.PauseBackup == Pro.Model.Enum.SogouEnum.PauseState.Surcease ? TreeEnum.StatusType.Enable : TreeEnum.StatusType.UnEnable;
                itemTree.ItemType = Pro.Model.TreeModels.TreeItemType.Group;
                tree.Items.Add(itemTree);
            }
        }
        /// <summary>
        /// 文件夹列表
        /// </summary>
        /// <param name="t"></param>
        /// <param name="tree"></param>
        private void GetLocalFolderList(TreeItemType t, MyTreeViewItem tree)
        {
            // Both the tree and the combo box are cleared, so each call shows only the folders
            // currently stored for this DBKey.
            BiddingFolderView.Items.Clear();
            // Folders are ordered newest first by CreateTime, and both lists follow that order.
            var list = BFolder.GetTreeFolders(tree.DBKey).OrderByDescending(p => p.CreateTime).ToList();
            // The selection is reset before the items are cleared, and the value and display paths
            // are set from EFolder member names, so the combo box reads Folderuuid and Name from
            // each MFolder entry.
            Cbox_Folder.SelectedIndex = -1;
            Cbox_Folder.Items.Clear();
            Cbox_Folder.SelectedValuePath = EFolder.Folderuuid.ToString();
            Cbox_Folder.DisplayMemberPath = EFolder.Name.ToString();
            foreach (MFolder tmp in list)
            {
                var folder = new MyTreeViewItem { DBKey = tree.DBKey, Header = tmp.Name, ItemId = tmp.Folderuuid, ItemType = TreeItemType.BiddingFolder };
                // Both commands are bound to this folder node, so the handlers receive the node
                // they were invoked from.
                folder.FolderDeleteCommand = new MyRoutedCommand(folder, DeleteFolderExcute);
                folder.FolderEditCommand = new MyRoutedCommand(folder, EditFolderExcute);
                folder.FolderDeleteVisibility = Visibility.Visible;

                BiddingFolderView.Items.Add(folder);

                // A separate MFolder marked IsNewFolder false is added, so the combo box entries
                // are distinct objects from the records returned by BFolder.
                var path = new MFolder { Folderuuid = tmp.Folderuuid, Name = tmp.Name, IsNewFolder = false };
                Cbox_Folder.Items.Add(path);
            }
            // This entry is added after the loop, so the create-folder entry tagged newfolder is
            // always the last item, and it is a ComboBoxItem rather than an MFolder.
            var newpath = new System.Windows.Controls.ComboBoxItem { Content = "新建调价文件夹", Tag = "newfolder" };
            Cbox_Folder.Items.Add(newpath);
        }
    }
}
