using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Pro.Common.Tools;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 快捷筛选的条件：筛选的种类与它的值（文件夹 id、模板等）。
    /// </summary>
    public class MSearch
    {
        public EQuickSearch Type { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// 树的一个节点（快捷筛选、筛选模板、文件夹，区域选择中的全国/省/市）。
    /// </summary>
    public class TreeViewItemEx : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private string header;
        private string headerPinyin;
        private TreeItemType itemType;
        private bool isExpanded;
        private bool? isSelected = false;
        private bool? isCheck = false;
        private MSearch quickSearch;
        private object tag;
        private long id;

        public string Header { get { return header; } set { Set(ref header, value); } }

        /// <summary>名称的拼音首字母（大写；未设置时由名称得出），区域搜索用。</summary>
        public string HeaderPinyin
        {
            get { return headerPinyin ?? PinYinConverter.GetFirst(header ?? string.Empty); }
            set { Set(ref headerPinyin, value); }
        }

        public TreeItemType ItemType { get { return itemType; } set { Set(ref itemType, value); } }

        public bool IsExpanded { get { return isExpanded; } set { Set(ref isExpanded, value); } }

        /// <summary>
        /// 选中（区域树中为勾选：true、false，下级部分选中时为 null）。赋值后通知 OnViewItemChecked，
        /// 通知期间 IsSelecting 为 true。
        /// </summary>
        public bool? IsSelected
        {
            get { return isSelected; }
            set
            {
                Set(ref isSelected, value);
                IsSelecting = true;
                try
                {
                    OnViewItemChecked?.Invoke(this);
                }
                finally
                {
                    IsSelecting = false;
                }
            }
        }

        /// <summary>正在把自己的选中状态推给下级（此时不按下级重算自己）。</summary>
        public bool IsSelecting { get; private set; }

        /// <summary>选中状态变了（由 IsSelected 赋值引发；SetSelected 不引发）。</summary>
        public event Pro.Common.EventHandler.CallBackHandler OnViewItemChecked;

        /// <summary>只改选中状态，不通知 OnViewItemChecked。</summary>
        public void SetSelected(bool? value)
        {
            Set(ref isSelected, value, nameof(IsSelected));
        }

        public bool? IsCheck { get { return isCheck; } set { Set(ref isCheck, value); } }

        public MSearch QuickSearch { get { return quickSearch; } set { Set(ref quickSearch, value); } }

        public object Tag { get { return tag; } set { Set(ref tag, value); } }

        public long Id { get { return id; } set { Set(ref id, value); } }

        public TreeViewItemEx ParentItem { get; set; }

        public ObservableCollection<TreeViewItemEx> Items { get; } = new ObservableCollection<TreeViewItemEx>();

        public override string ToString()
        {
            return Header;
        }
    }

    /// <summary>
    /// 文件夹列表的一行：文件夹（或“全部”）、它的云备份状态与显示颜色。
    /// </summary>
    public class BidFolderItemEx : TreeViewItemEx
    {
        /// <summary>名称正常时的颜色。</summary>
        public const string DefaultBrush = "#333333";

        /// <summary>名称与另一个文件夹重复时的颜色。</summary>
        public const string ErrorBrush = "#FF0000";

        private string folderuuid;
        private System.DateTime updateTime;
        private Pro.BidQH360.BidManager.Enum.EBackupStatus backupStatus;
        private string headerColor = DefaultBrush;
        private bool? isSync;

        public string Folderuuid { get { return folderuuid; } set { Set(ref folderuuid, value); } }

        public System.DateTime UpdateTime { get { return updateTime; } set { Set(ref updateTime, value); } }

        public Pro.BidQH360.BidManager.Enum.EBackupStatus BackupStatus { get { return backupStatus; } set { Set(ref backupStatus, value); } }

        public string HeaderColor { get { return headerColor; } set { Set(ref headerColor, value); } }

        /// <summary>与云端备份一致（“全部”行：云端为空时为 null）。</summary>
        public bool? IsSync { get { return isSync; } set { Set(ref isSync, value); } }
    }
}
