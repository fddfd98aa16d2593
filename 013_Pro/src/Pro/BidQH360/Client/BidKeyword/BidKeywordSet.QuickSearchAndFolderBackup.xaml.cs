/*
 * Keeps the quick-search tree's expand and collapse state in a "FolderState.txt" file under the
 * user data folder, and opens the folder backup, cloud download and trial dialogs owned by the
 * main form. SaveQuickSearchState writes a comma-joined list of expanded headers, and
 * ReadQuickSearchKeys reads it back as a list of strings. A one-shot red-point hint on the
 * minimum-price combo box is turned on by ApplyMinPriceMode, and the first mouse press on that box
 * turns it off again through UpdateMinPriceState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.AttachedProperty;
using System.Windows.Threading;
using Jw.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.Client.Download;
using Pro.BidQH360.Client.BidSystem;

namespace Pro.BidQH360.Client.BidKeyword
{
    public partial class BidKeywordSet : UserControl
    {
        /// <summary>
        /// Static, so every BidKeywordSet instance shares one key, which is handed to each backup
        /// and download dialog opened below.
        /// </summary>
        internal static Bidding.SQLite.DBKey DbKey = null;
        /// <summary>
        /// Set to true by the quick-search button handler just before the state is saved.
        /// </summary>
        bool quickSearchClicked = false;


        /// <summary>
        /// Returns null, not an empty list, when the stored value is missing or empty or when any
        /// exception is caught and logged, so callers must check for null.
        /// </summary>
        List<String> ReadQuickSearchKeys()
        {
            try
            {
                string StateFilePath = System.IO.Path.Combine(Bidding.ManagerFile.UserDataPath, "FolderState.txt");
                string FolderStateKey = "FolderState";
                string FolderStateField = "Folders";
                string value = string.Empty;
                List<String> folderstatelist = new List<string>();

                value = BidKeywordHelper.ReadFromState(StateFilePath, FolderStateKey, FolderStateField);
                if (string.IsNullOrEmpty(value))
                    return null;

                // The saved value ends with a comma, so the split gives a trailing empty entry;
                // for example "QuickSearch,A," becomes ["QuickSearch", "A", ""].
                folderstatelist = value.Split(',').ToList();

                return folderstatelist;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("ReadFolderState错误有 ", ex);
                return null;
            }
        }


        void SaveQuickSearchState(object sender, RoutedEventArgs e)
        {
            try
            {
                string value = string.Empty;
                // IsChecked is nullable, so only an explicit false adds the marker; a null state
                // adds nothing.
                if (Button_QuickSearch.IsChecked == false)
                    value += "QuickSearch,";

                // Walks three levels of the tree and adds each expanded header with a trailing
                // comma, parents before their children.
                foreach (TreeViewItemEx item in Tree_QuickSearchTree.ItemsSource)
                {
                    if (item.IsExpanded)
                        value += item.Header + ",";
                    foreach (TreeViewItemEx subitem in item.Items)
                    {
                        if (subitem.IsExpanded)
                            value += subitem.Header + ",";

                        if (subitem.Items != null && subitem.Items.Count > 0)
                        {
                            foreach (TreeViewItemEx subsubitem in subitem.Items)
                            {
                                if (subsubitem.IsExpanded)
                                    value += subsubitem.Header + ",";
                            }
                        }
                    }
                }

                // When nothing qualifies, no write happens, so the previously stored state stays
                // in the file.
                if (string.IsNullOrEmpty(value))
                    return;
                string StateFilePath = System.IO.Path.Combine(Bidding.ManagerFile.UserDataPath, "FolderState.txt");
                string FolderStateKey = "FolderState";
                string FolderStateField = "Folders";
                BidKeywordHelper.WriteToState(StateFilePath, FolderStateKey, FolderStateField, value);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("SaveFolderState错误有 ", ex);
            }
        }


        private void OnQuickSearchButtonClick(object sender, RoutedEventArgs e)
        {
            quickSearchClicked = true;
            SaveQuickSearchState(sender, e);
        }

        private void OnFolderBackupClick(object sender, RoutedEventArgs e)
        {
            // isAll stays true only for the 年度线上备份日志 tag, which backs up the selected folders
            // rather than one named folder.
            bool isAll = true;
            Button bn = sender as Button;
            List<BidFolderItemEx> list = new List<BidFolderItemEx> { };
            if (bn.Tag.ToString() == "年度线上备份日志")
                list = FolderSearchManager.GetSelectedFolderNoIncludedAll(ListView_BiddingFolder);
            else
            {
                isAll = false;
                BidFolderItemEx folder2 = FolderSearchManager.GetFolderByHeader(bn.Tag.ToString(), ListView_BiddingFolder);
                // An unknown header ends the click without opening any dialog.
                if (folder2 == null)
                    return;
                list.Add(folder2);
            }
            // Only the tag branch can reach here with an empty list; with no selection, every
            // folder is backed up.
            if(list.Count<=0) list = FolderSearchManager.GetAllFolderNoIncludedAll(ListView_BiddingFolder);

            var window = new BidFolderBackup(DbKey, list, isAll);
            window.Owner = SetMainManager.MainForm;
            window.ShowDialog();
        }

        private void OnFolderCloudDownloadClick(object sender, RoutedEventArgs e)
        {
            Button bn = sender as Button;
            // The header lookup runs first even for the 年度线上备份日志 tag, so that branch also needs a
            // matching folder or it returns here.
            BidFolderItemEx folder = FolderSearchManager.GetFolderByHeader(bn.Tag.ToString(), ListView_BiddingFolder);
            if (folder == null)
                return;
            if (bn.Tag.ToString() == "年度线上备份日志")
            {
                var win = new BidFolderCloudDownloadSelector(DbKey);
                win.Owner = SetMainManager.MainForm;
                win.ShowDialog();
            }
            else
            {
                // The folder name is resolved to a uuid, which is checked against the cloud store
                // of FolderBackupHelper.YunType before the local model is loaded.
                string uuid = BBidFolder.GetMFolderuuidMemoryByName(DbKey, folder.Header);
                bool have = SetMainManager.HaveFile(FolderBackupHelper.YunType, uuid, true);
                if (!have)
                {
                    MessageDialog.Show("云端没有查到该账户。");
                    return;
                }
                MBidFolder model = BBidFolder.GetMForder(DbKey, uuid);
                var win = new BidFolderCloudDownload(DbKey, model);
                win.Owner = SetMainManager.MainForm;
                win.ShowDialog();
            }
        }

        private void RefreshBiddingFolderAsync()
        {
            // Queues InvokeShowWorkAction on the main form's dispatcher at Normal priority and
            // returns without waiting for it.
            InvokeHelper.BeginInvoke(SetMainManager.MainForm, new Action(InvokeShowWorkAction), DispatcherPriority.Normal, "");
        }

        void UpdateMinPriceState(FuncType type)
        {
            // Only the 决标信息 type has a red point and handler to remove; the new-point state is
            // cleared for any type.
            if (type == FuncType.决标信息)
            {
                RuleEdit.StackPanel_MinPrice_RedPoint.Visibility = System.Windows.Visibility.Collapsed;
                // Detaching here makes the handler fire only once for each time ApplyMinPriceMode
                // attaches it.
                RuleEdit.ComboBox_MinPrice.PreviewMouseDown -= OnMinPricePreviewMouseDown;
            }
            BidKeywordHelper.SetNewPointState(type, false);
        }

        private void ApplyMinPriceMode(FuncType type, bool isShow)
        {
            if (isShow == false) return;
            if (type != FuncType.决标信息) return;
            // The red point copies this control's own visibility rather than being forced to
            // Visible.
            RuleEdit.StackPanel_MinPrice_RedPoint.Visibility = this.Visibility;
            ////-----------------------最低价下拉框-----------------------
            ExComboBox.SetNewPointType(RuleEdit.ComboBox_MinPrice, FuncType.决标信息);
            RuleEdit.ComboBox_MinPrice.PreviewMouseDown += OnMinPricePreviewMouseDown;
        }

        private void OnMinPricePreviewMouseDown(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control == null) return;
            // Reads the type stored by SetNewPointType, so UpdateMinPriceState clears the state of
            // the same type that set it.
            FuncType ftype = ExComboBox.GetNewPointType(control);
            UpdateMinPriceState(ftype);
        }

        private Style GetPrimaryGridStyle()
        {
            // Null is returned when the key is missing, or when the resource is not a Style
            // because of the as cast.
            if (Grid_Main.Resources.Contains("EmbeddingTreeItemStyle") == true)
                return Grid_Main.Resources["EmbeddingTreeItemStyle"] as Style;
            return null;
        }

        private Style GetSecondaryGridStyle()
        {
            if (Grid_Main.Resources.Contains("EmbeddingMenuTreeItemStyle") == true)
                return Grid_Main.Resources["EmbeddingMenuTreeItemStyle"] as Style;
            return null;
        }

        void OnApplyForTrialClick(object sender, RoutedEventArgs e)
        {
            //跳转试用界面
            var window = new ApplyForATrial(EProduct.公开招标);
            // Owning the dialog by the main form keeps it over that window while ShowDialog
            // blocks.
            window.Owner = SetMainManager.MainForm;
            window.ShowDialog();
        }


    }
}
