/*
 * Reloads the bidding folders for BidFolderClientKey and rebuilds two views of them: a tree of
 * folder items with delete and edit commands, and a combo box of folder copies ending in a
 * create-folder entry. Data is loaded first, then both controls are rebuilt inside the dispatcher
 * callback.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.Bll;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.TreeModels;
using Pro.ProBiddingAd.Baidu.Control;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformBaidu.Control;

namespace Pro.ProBiddingAd.Baidu.CenterGrid
{
    public partial class BiddingSettings : UserControlTemplate
    {
        /// <summary>
        /// 刷新文件夹列表
        /// </summary>
        public void RefreshFolderList()
        {
            // Fetched before Dispatcher.Invoke, so the data call runs on the caller's thread and
            // only the control updates run on the UI thread.
            var list = BllFactory<BiddingFolderBll>.Instance.GetList(BidFolderClientKey);
            Dispatcher.Invoke(() =>
            {
                BiddingFolderView.Items.Clear();

                // Selection is reset before the items are removed.
                Cbox_Folder.SelectedIndex=-1;
                Cbox_Folder.Items.Clear();
                // The enum names serve as property paths, so SelectedValue yields the folder's
                // Folderuuid and the box shows its Name.
                Cbox_Folder.SelectedValuePath = EFolder.Folderuuid.ToString();
                Cbox_Folder.DisplayMemberPath = EFolder.Name.ToString();
                foreach (MFolder folder in list)
                {
                    var item1 = new MyTreeViewItem
                    {
                        DBKey     = tree.DBKey,
                        Header    = folder.Name,
                        ItemId    = folder.Folderuuid,
                        ItemType  = TreeItemType.BiddingFolder,
                    };
                    // Each command holds its own tree item, so the handler receives the folder it
                    // was raised on.
                    item1.FolderDeleteCommand =
                        new MyRoutedCommand(obj: item1, f1: DeleteFolderExcute);
                    item1.FolderEditCommand =
                        new MyRoutedCommand(obj: item1, f1: EditFolderExcute);
                    item1.FolderDeleteVisibility = Visibility.Visible;
                    BiddingFolderView.Items.Add(item1);
                    var item2 = new MFolder
                    {
                        Folderuuid = folder.Folderuuid,
                        Name       = folder.Name,
                        IsNewFolder = false
                    };
                    Cbox_Folder.Items.Add(item2);
                }

                // Added last, after every folder, and told apart from the MFolder entries by its
                // "newfolder" tag.
                var cbitem = new ComboBoxItem {Content = "新建调价文件夹", Tag = "newfolder"};
                Cbox_Folder.Items.Add(cbitem);
            });
        }
    }
}
