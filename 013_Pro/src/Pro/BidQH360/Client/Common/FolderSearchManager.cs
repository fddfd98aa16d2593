using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Model.BidData;
using Pro.Common.Tools;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 文件夹列表：载入账户的文件夹（第一行为“全部推广计划”）、读出勾选的文件夹、按名称搜索。
    /// </summary>
    public static class FolderSearchManager
    {
        /// <summary>文件夹列表第一行（全部）的名称。</summary>
        public const string AllFolderHeader = "全部推广计划";

        /// <summary>在后台读出账户的文件夹后放进列表；selected 中的文件夹保持勾选。</summary>
        public static void LoadingFolderTree(DBKey key, ListView listView, List<string> selected = null)
        {
            if (key == null || listView == null) return;
            BBidFolder.ResetMFolderMemory(key);
            List<MBidFolder> folders = BBidFolder.GetList(key) ?? new List<MBidFolder>();
            listView.Dispatcher.Invoke(() =>
            {
                ObservableCollection<BidFolderItemEx> items = new ObservableCollection<BidFolderItemEx>();
                items.Add(new BidFolderItemEx
                {
                    Header = AllFolderHeader,
                    ItemType = TreeItemType.BiddingFolderGroup,
                    QuickSearch = new MSearch { Type = EQuickSearch.None, Value = string.Empty },
                    IsCheck = selected == null || selected.Count == 0
                });
                foreach (MBidFolder folder in folders.OrderBy(f => f.Pinyin))
                {
                    items.Add(new BidFolderItemEx
                    {
                        Header = folder.Name,
                        HeaderPinyin = string.IsNullOrEmpty(folder.Pinyin) ? PinYinConverter.GetFirst(folder.Name ?? string.Empty) : folder.Pinyin,
                        ItemType = TreeItemType.BiddingFolder,
                        QuickSearch = new MSearch { Type = EQuickSearch.None, Value = folder.Folderuuid },
                        Folderuuid = folder.Folderuuid,
                        UpdateTime = folder.UpdateTime,
                        BackupStatus = folder.BackupStatus,
                        IsCheck = selected != null && selected.Contains(folder.Folderuuid)
                    });
                }
                listView.ItemsSource = items;
            });
        }

        /// <summary>勾选的文件夹（不含“全部”）。</summary>
        public static List<string> GetSelectedFolderNoIncludedAllUuids(ListView listView)
        {
            List<string> uuids = new List<string>();
            IEnumerable<BidFolderItemEx> items = listView == null ? null : listView.ItemsSource as IEnumerable<BidFolderItemEx>;
            if (items == null) return uuids;
            foreach (BidFolderItemEx item in items)
            {
                if (item.Header == AllFolderHeader || item.IsCheck != true || item.QuickSearch == null) continue;
                string uuid = Convert.ToString(item.QuickSearch.Value);
                if (!string.IsNullOrEmpty(uuid)) uuids.Add(uuid);
            }
            return uuids;
        }

        /// <summary>文件夹改名后更新列表中的名称（key 为文件夹 id）。</summary>
        /// <summary>勾选的文件夹（不含“全部”行）。</summary>
        public static List<BidFolderItemEx> GetSelectedFolderNoIncludedAll(ListView listView)
        {
            return GetAllFolderNoIncludedAll(listView).Where(item => item.IsCheck == true).ToList();
        }

        /// <summary>全部文件夹（不含“全部”行）。</summary>
        public static List<BidFolderItemEx> GetAllFolderNoIncludedAll(ListView listView)
        {
            IEnumerable<BidFolderItemEx> items = listView == null ? null : listView.ItemsSource as IEnumerable<BidFolderItemEx>;
            if (items == null) return new List<BidFolderItemEx>();
            return items.Where(item => item.Header != AllFolderHeader && item.ItemType == TreeItemType.BiddingFolder).ToList();
        }

        /// <summary>名称为 header 的那一行（没有为 null）。</summary>
        public static BidFolderItemEx GetFolderByHeader(string header, ListView listView)
        {
            IEnumerable<BidFolderItemEx> items = listView == null ? null : listView.ItemsSource as IEnumerable<BidFolderItemEx>;
            return items == null ? null : items.FirstOrDefault(item => item.Header == header);
        }

        public static void ResetFolderView(ListView listView, Dictionary<string, MBidFolder> renamed)
        {
            IEnumerable<BidFolderItemEx> items = listView == null ? null : listView.ItemsSource as IEnumerable<BidFolderItemEx>;
            if (items == null || renamed == null) return;
            foreach (BidFolderItemEx item in items)
            {
                MBidFolder folder;
                string uuid = item.QuickSearch == null ? null : Convert.ToString(item.QuickSearch.Value);
                if (uuid == null || !renamed.TryGetValue(uuid, out folder) || folder == null || string.IsNullOrEmpty(folder.Name)) continue;
                item.Header = folder.Name;
                item.HeaderPinyin = PinYinConverter.GetFirst(folder.Name);
            }
        }

        /// <summary>只显示名称（或拼音首字母）含有 text 的文件夹；text 为空时显示全部。</summary>
        public static void SearchFolder(string text, ListView listView)
        {
            if (listView == null || listView.ItemsSource == null) return;
            ICollectionView view = CollectionViewSource.GetDefaultView(listView.ItemsSource);
            if (view == null) return;
            view.Filter = string.IsNullOrEmpty(text) ? null : new Predicate<object>(o =>
            {
                BidFolderItemEx item = o as BidFolderItemEx;
                return item != null && ((item.Header ?? string.Empty).Contains(text) || (item.HeaderPinyin ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            });
        }
    }
}
