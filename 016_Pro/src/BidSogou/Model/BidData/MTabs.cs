using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MTabs（关键词标签）。字段、赋值标记与变更通知都来自 MTabsBase。
    /// </summary>
    public class MTabs : MTabsBase, INotifyPropertyChanged
    {
        private bool _isChecked;

        public MTabs()
        {
        }

        /// <summary>
        /// 标签在选择列表里被勾选（只在界面上用，不入库）。
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                NotifyPropertyChanged("IsChecked");
            }
        }
    }
}
