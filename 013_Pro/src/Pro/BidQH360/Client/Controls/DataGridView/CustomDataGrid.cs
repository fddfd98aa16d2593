using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Pro.BidQH360.Client.Controls.DataGridView
{
    /// <summary>
    /// 大列表的表格：只装下屏幕上放得下的行，由外面的滚动条（MScrollBar）决定显示哪一段。
    /// 数据由主人通过委托给出：一段位置上的 id（GridGetIndexByPost，begin 到 end，含 end）、
    /// 一段位置上的行（GridLoadDataByPost，起点与行数）、把新行抄到已显示的行上（GridCopyItem）、
    /// 标出一行选中与否（GridSetSelectValue）、排序（GridSortBindingDataIndex）。
    /// 选中的 id 放在 SelectIndexDic（id 到位置），与主人共用；选中的个数变了就调 GridSelectCountChanged。
    /// </summary>
    public class CustomDataGrid : DataGrid
    {
        private const double DefaultRowHeight = 24;
        private readonly ObservableCollection<object> rows = new ObservableCollection<object>();
        private readonly List<long> rowIds = new List<long>();
        private ScrollBar mScrollBar;
        private DataGridMouseStatu mouseStatus = DataGridMouseStatu.None;
        private int total;
        private int top;
        private int pageSize = 1;
        private int anchor = -1;
        private bool loading;
        private ListSortDirection? lastDirection;
        private string lastSortColumn;

        public Action<object, object> GridCopyItem { get; set; }

        public Func<int, int, List<long>> GridGetIndexByPost { get; set; }

        public Func<int, int, ObservableCollection<object>> GridLoadDataByPost { get; set; }

        public Action<object, bool> GridSetSelectValue { get; set; }

        public Action<string, ListSortDirection?> GridSortBindingDataIndex { get; set; }

        public Action GridSelectCountChanged { get; set; }

        public ConcurrentDictionary<long, int> SelectIndexDic { get; set; } = new ConcurrentDictionary<long, int>();

        public DataGridSelectionType SelectionType { get; set; } = DataGridSelectionType.Multiple;

        public ScrollBar MScrollBar
        {
            get { return mScrollBar; }
            set
            {
                if (mScrollBar != null) mScrollBar.ValueChanged -= ScrollBar_ValueChanged;
                mScrollBar = value;
                if (mScrollBar != null)
                {
                    mScrollBar.ValueChanged += ScrollBar_ValueChanged;
                    UpdateScrollBar();
                }
            }
        }

        /// <summary>
        /// 接管表格：显示载入的行，自己处理排序、选中与滚动。
        /// </summary>
        public void InitControl()
        {
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            SelectionMode = DataGridSelectionMode.Single;
            RowHeight = double.IsNaN(RowHeight) || RowHeight <= 0 ? DefaultRowHeight : RowHeight;
            VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            ItemsSource = rows;
            Sorting += Grid_Sorting;
            SizeChanged += (s, e) => Relayout();
            PreviewMouseWheel += Grid_PreviewMouseWheel;
            PreviewMouseLeftButtonDown += Grid_PreviewMouseLeftButtonDown;
            PreviewMouseLeftButtonUp += (s, e) => mouseStatus = DataGridMouseStatu.Up;
        }

        /// <summary>
        /// 列表现在有 count 行：当前这一页在原处重新载入。
        /// </summary>
        public void UpdateBindingData(int count)
        {
            OnUi(() =>
            {
                SetTotal(count);
                UpdateScrollBar();
                LoadPage();
            });
        }

        /// <summary>
        /// 只让滚动条跟上新的行数；当前页落到末尾之外时才重新载入。
        /// </summary>
        public void UpdateBindingScroll(int count)
        {
            OnUi(() =>
            {
                int oldTop = top;
                SetTotal(count);
                UpdateScrollBar();
                if (oldTop != top || rows.Count > Math.Min(pageSize, total - top)) LoadPage();
            });
        }

        public void BindingDataClear()
        {
            OnUi(() =>
            {
                total = 0;
                top = 0;
                anchor = -1;
                rows.Clear();
                rowIds.Clear();
                UpdateScrollBar();
            });
        }

        /// <summary>
        /// 鼠标按住在表格上拖动时，选中跟着鼠标走；移出表格时列表随之滚动。
        /// </summary>
        public void ParentControl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (mouseStatus != DataGridMouseStatu.Down || e.LeftButton != MouseButtonState.Pressed || rows.Count == 0) return;
            double y = e.GetPosition(this).Y;
            if (y < 0 && SetTop(top - 1)) LoadPage();
            else if (y > ActualHeight && SetTop(top + 1)) LoadPage();
            int row = RowAt(e.OriginalSource as DependencyObject);
            if (row < 0) row = y < 0 ? 0 : rows.Count - 1;
            SelectRange(anchor < 0 ? top + row : anchor, top + row);
        }

        private void OnUi(Action action)
        {
            if (Dispatcher.CheckAccess()) action();
            else Dispatcher.Invoke(action);
        }

        private void SetTotal(int count)
        {
            total = Math.Max(0, count);
            SetTop(top);
        }

        private int MaxTop
        {
            get { return Math.Max(0, total - pageSize); }
        }

        private bool SetTop(int value)
        {
            int t = Math.Max(0, Math.Min(value, MaxTop));
            if (t == top) return false;
            top = t;
            return true;
        }

        private void LoadPage()
        {
            if (loading) return;
            loading = true;
            try
            {
                int count = Math.Min(pageSize, total - top);
                List<long> ids = count > 0 && GridGetIndexByPost != null ? GridGetIndexByPost(top, top + count - 1) : null;
                ObservableCollection<object> data = count > 0 && GridLoadDataByPost != null ? GridLoadDataByPost(top, count) : null;
                int n = data == null ? 0 : data.Count;
                for (int i = 0; i < n; i++)
                {
                    if (i < rows.Count && GridCopyItem != null) GridCopyItem(rows[i], data[i]);
                    else if (i < rows.Count) rows[i] = data[i];
                    else rows.Add(data[i]);
                }
                while (rows.Count > n) rows.RemoveAt(rows.Count - 1);
                rowIds.Clear();
                if (ids != null) rowIds.AddRange(ids);
                MarkSelection();
                if (mScrollBar != null && (int)Math.Round(mScrollBar.Value) != top) mScrollBar.Value = top;
            }
            finally
            {
                loading = false;
            }
        }

        private void MarkSelection()
        {
            if (GridSetSelectValue == null) return;
            for (int i = 0; i < rows.Count && i < rowIds.Count; i++)
                GridSetSelectValue(rows[i], SelectIndexDic.ContainsKey(rowIds[i]));
        }

        private void SelectionChangedByUser()
        {
            MarkSelection();
            GridSelectCountChanged?.Invoke();
        }

        /// <summary>位置 from 到 to（含两端）的行成为选中的行。</summary>
        private void SelectRange(int from, int to)
        {
            if (GridGetIndexByPost == null || total == 0) return;
            int begin = Math.Max(0, Math.Min(from, to));
            int end = Math.Min(total - 1, Math.Max(from, to));
            List<long> ids = GridGetIndexByPost(begin, end) ?? new List<long>();
            SelectIndexDic.Clear();
            for (int i = 0; i < ids.Count; i++) SelectIndexDic[ids[i]] = begin + i;
            SelectionChangedByUser();
        }

        private void ClickRow(int row, bool toggle, bool range)
        {
            if (row < 0 || row >= rowIds.Count) return;
            long id = rowIds[row];
            int post = top + row;
            if (range && anchor >= 0 && SelectionType == DataGridSelectionType.Multiple)
            {
                SelectRange(anchor, post);
                return;
            }
            if (toggle && SelectionType == DataGridSelectionType.Multiple)
            {
                int old;
                if (!SelectIndexDic.TryRemove(id, out old)) SelectIndexDic[id] = post;
            }
            else
            {
                SelectIndexDic.Clear();
                SelectIndexDic[id] = post;
            }
            anchor = post;
            SelectionChangedByUser();
        }

        private void Relayout()
        {
            double header = ColumnHeaderHeight > 0 ? ColumnHeaderHeight : DefaultRowHeight;
            double rowHeight = RowHeight > 0 ? RowHeight : DefaultRowHeight;
            int size = (int)Math.Max(1, Math.Floor((ActualHeight - header) / rowHeight));
            if (size == pageSize) return;
            pageSize = size;
            SetTop(top);
            UpdateScrollBar();
            LoadPage();
        }

        private void UpdateScrollBar()
        {
            if (mScrollBar == null) return;
            mScrollBar.Minimum = 0;
            mScrollBar.Maximum = MaxTop;
            mScrollBar.ViewportSize = pageSize;
            mScrollBar.LargeChange = pageSize;
            mScrollBar.SmallChange = 1;
            mScrollBar.Value = top;
        }

        private void ScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (mScrollBar != null && SetTop((int)Math.Round(mScrollBar.Value))) LoadPage();
        }

        private void Grid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (SetTop(top - Math.Sign(e.Delta) * 3))
            {
                UpdateScrollBar();
                LoadPage();
            }
            e.Handled = true;
        }

        private void Grid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
            string name = e.Column.SortMemberPath;
            if (string.IsNullOrEmpty(name) || GridSortBindingDataIndex == null) return;
            // 同一列再点一次反过来排；换一列从升序开始。
            ListSortDirection direction = name == lastSortColumn && lastDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending : ListSortDirection.Ascending;
            lastSortColumn = name;
            lastDirection = direction;
            foreach (DataGridColumn column in Columns)
                column.SortDirection = column == e.Column ? direction : (ListSortDirection?)null;
            GridSortBindingDataIndex(name, direction);
        }

        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            int row = RowAt(source);
            if (row < 0) return;
            bool onCheckBox = FindParent<CheckBox>(source) != null;
            mouseStatus = onCheckBox ? DataGridMouseStatu.None : DataGridMouseStatu.Down;
            bool toggle = onCheckBox || (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            bool range = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            ClickRow(row, toggle, range);
            if (onCheckBox) e.Handled = true;
        }

        private int RowAt(DependencyObject source)
        {
            DataGridRow row = FindParent<DataGridRow>(source);
            return row == null ? -1 : ItemContainerGenerator.IndexFromContainer(row);
        }

        private static T FindParent<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            return element as T;
        }
    }
}
