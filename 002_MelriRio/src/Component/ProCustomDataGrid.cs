using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace MelriRio.Component
{
    /// <summary>
    /// A data grid over a list too long to load: it holds only the rows that fit on screen and an
    /// outside scroll bar (MScrollBar) picks which ones. The owner answers through delegates: the
    /// ids of a range of positions (ProGetIndexByPost), the rows of those ids (ProLoadDataByPost),
    /// how to copy a loaded row into a shown one (ProCopyItem), how to mark a row selected
    /// (ProSetSelectValue) and how to sort (ProSortBindingDataIndex). The selection lives in
    /// DicIndexPos (id to position), shared with the owner.
    /// </summary>
    public class ProCustomDataGrid : DataGrid
    {
        private const double DefaultRowHeight = 24;
        private readonly VirtualPager pager = new VirtualPager();
        private readonly ObservableCollection<object> rows = new ObservableCollection<object>();
        private readonly Dictionary<string, object> rowsById = new Dictionary<string, object>();
        private readonly Dictionary<string, ListSortDirection> sortDirections = new Dictionary<string, ListSortDirection>();
        private ScrollBar mScrollBar;
        private ProMouseStatus mouseStatus = ProMouseStatus.None;
        private bool loading;

        public Action<object, object> ProCopyItem { get; set; }

        public Func<int, int, List<string>> ProGetIndexByPost
        {
            get { return pager.GetIds; }
            set { pager.GetIds = value; }
        }

        public Func<int, int, List<string>, ObservableCollection<object>> ProLoadDataByPost { get; set; }

        public Action<object, bool> ProSetSelectValue { get; set; }

        public Action<string, ListSortDirection?> ProSortBindingDataIndex { get; set; }

        public Action ProSelectCountChanged { get; set; }

        /// <summary>
        /// Called before the selection changes, to save what an editor holds for the old one.
        /// </summary>
        public Action ProEditorSave { get; set; }

        /// <summary>
        /// Called after the selection changed, to load the editor with the new one.
        /// </summary>
        public Action ProEditorLoad { get; set; }

        /// <summary>
        /// Called with the position of a row double-clicked.
        /// </summary>
        public Action<int> ProDoubleClick { get; set; }

        public Dictionary<string, int> DicIndexPos
        {
            get { return pager.Selected; }
            set { pager.Selected = value ?? new Dictionary<string, int>(); }
        }

        public ScrollBar MScrollBar
        {
            get { return mScrollBar; }
            set
            {
                if (mScrollBar != null)
                {
                    mScrollBar.ValueChanged -= ScrollBar_ValueChanged;
                }
                mScrollBar = value;
                if (mScrollBar != null)
                {
                    mScrollBar.ValueChanged += ScrollBar_ValueChanged;
                    UpdateScrollBar();
                }
            }
        }

        public int TotalCount
        {
            get { return pager.Total; }
        }

        /// <summary>
        /// The selected ids in row order.
        /// </summary>
        public List<string> SelectedIndexs
        {
            get { return pager.SelectedIds; }
        }

        public bool IsBusy
        {
            set
            {
                ThreadContext.InvokeOnCheck(() =>
                {
                    IsEnabled = !value;
                    Cursor = value ? Cursors.Wait : null;
                }, this);
            }
        }

        /// <summary>
        /// Takes over the grid: it shows the loaded rows and handles sorting, selection and
        /// scrolling itself.
        /// </summary>
        public void InitControl()
        {
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            CanUserDeleteRows = false;
            IsReadOnly = true;
            SelectionMode = DataGridSelectionMode.Single;
            RowHeight = double.IsNaN(RowHeight) || RowHeight <= 0 ? DefaultRowHeight : RowHeight;
            VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            ItemsSource = rows;
            Sorting += Grid_Sorting;
            SizeChanged += (s, e) => Relayout();
            PreviewMouseWheel += Grid_PreviewMouseWheel;
            PreviewMouseLeftButtonDown += Grid_PreviewMouseLeftButtonDown;
            PreviewMouseLeftButtonUp += (s, e) => mouseStatus = ProMouseStatus.None;
            MouseDoubleClick += Grid_MouseDoubleClick;
        }

        /// <summary>
        /// Shows a new list of count rows from its start.
        /// </summary>
        public void SetBindingDataIndex(int count)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                pager.SetTotal(count);
                pager.SetTop(0);
                UpdateScrollBar();
                LoadPage();
            }, this);
        }

        public void Binding(int count)
        {
            SetBindingDataIndex(count);
        }

        /// <summary>
        /// The list now has count rows: the current page is reloaded where it stands.
        /// </summary>
        public void UpdateBindingDataIndex(int count)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                pager.SetTotal(count);
                UpdateScrollBar();
                LoadPage();
            }, this);
        }

        /// <summary>
        /// Rows were added at the end: only a page that is not full is reloaded.
        /// </summary>
        public void UpdateBackBindingDataIndex(int count)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                bool pageFull = pager.PageCount >= pager.PageSize;
                pager.SetTotal(count);
                UpdateScrollBar();
                if (!pageFull)
                {
                    LoadPage();
                }
            }, this);
        }

        /// <summary>
        /// Only the scroll range follows the new count, unless the page now lies past the end.
        /// </summary>
        public void UpdateBindingScroll(int count)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                int top = pager.Top;
                pager.SetTotal(count);
                UpdateScrollBar();
                if (top != pager.Top || rows.Count > pager.PageCount)
                {
                    LoadPage();
                }
            }, this);
        }

        /// <summary>
        /// Reloads the rows of the current page.
        /// </summary>
        public void Rebinding()
        {
            ThreadContext.InvokeOnCheck(LoadPage, this);
        }

        /// <summary>
        /// Shows the page the scroll bar points at.
        /// </summary>
        public void BindindDataByScrolIndex()
        {
            if (mScrollBar != null && pager.SetTop((int)Math.Round(mScrollBar.Value)))
            {
                LoadPage();
            }
        }

        public void BindingDataClear()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                pager.Clear();
                rows.Clear();
                rowsById.Clear();
                UpdateScrollBar();
            }, this);
        }

        /// <summary>
        /// The shown row of this id, or null when it is not on screen.
        /// </summary>
        public T GetItem<T>(string id) where T : class
        {
            object row;
            return id != null && rowsById.TryGetValue(id, out row) ? row as T : null;
        }

        /// <summary>
        /// While the mouse drags a selection over the parent, the selection follows it and the
        /// list scrolls when it leaves the grid.
        /// </summary>
        public void ParentControl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (mouseStatus != ProMouseStatus.GridDown || e.LeftButton != MouseButtonState.Pressed || rows.Count == 0)
            {
                return;
            }
            double y = e.GetPosition(this).Y;
            if (y < 0 && pager.SetTop(pager.Top - 1))
            {
                LoadPage();
            }
            else if (y > ActualHeight && pager.SetTop(pager.Top + 1))
            {
                LoadPage();
            }
            int row = RowAt(e.OriginalSource as DependencyObject);
            if (row < 0)
            {
                row = y < 0 ? 0 : rows.Count - 1;
            }
            ChangeSelection(() => pager.Click(row, false, true));
        }

        private void LoadPage()
        {
            if (loading)
            {
                return;
            }
            loading = true;
            try
            {
                List<string> ids = pager.LoadPageIds();
                ObservableCollection<object> data = ids.Count > 0 && ProLoadDataByPost != null
                    ? ProLoadDataByPost(pager.Top, ids.Count, ids) : null;
                int n = data == null ? 0 : data.Count;
                for (int i = 0; i < n; i++)
                {
                    if (i < rows.Count && ProCopyItem != null)
                    {
                        ProCopyItem(rows[i], data[i]);
                    }
                    else if (i < rows.Count)
                    {
                        rows[i] = data[i];
                    }
                    else
                    {
                        rows.Add(data[i]);
                    }
                }
                while (rows.Count > n)
                {
                    rows.RemoveAt(rows.Count - 1);
                }
                rowsById.Clear();
                for (int i = 0; i < n && i < ids.Count; i++)
                {
                    rowsById[ids[i]] = rows[i];
                }
                MarkSelection();
                if (mScrollBar != null && (int)Math.Round(mScrollBar.Value) != pager.Top)
                {
                    mScrollBar.Value = pager.Top;
                }
            }
            finally
            {
                loading = false;
            }
        }

        private void MarkSelection()
        {
            if (ProSetSelectValue == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> pair in rowsById)
            {
                ProSetSelectValue(pair.Value, pager.Selected.ContainsKey(pair.Key));
            }
        }

        private void ChangeSelection(Func<bool> change)
        {
            if (ProEditorSave != null)
            {
                ProEditorSave();
            }
            if (!change())
            {
                return;
            }
            MarkSelection();
            if (ProSelectCountChanged != null)
            {
                ProSelectCountChanged();
            }
            if (ProEditorLoad != null)
            {
                ProEditorLoad();
            }
        }

        private void Relayout()
        {
            double header = ColumnHeaderHeight > 0 ? ColumnHeaderHeight : DefaultRowHeight;
            double rowHeight = RowHeight > 0 ? RowHeight : DefaultRowHeight;
            int size = (int)Math.Max(1, Math.Floor((ActualHeight - header) / rowHeight));
            if (size == pager.PageSize)
            {
                return;
            }
            pager.SetPageSize(size);
            UpdateScrollBar();
            LoadPage();
        }

        private void UpdateScrollBar()
        {
            ShowPage(mScrollBar, pager);
        }

        /// <summary>
        /// Sets a scroll bar to the range and position of a pager.
        /// </summary>
        internal static void ShowPage(ScrollBar bar, VirtualPager pager)
        {
            if (bar == null)
            {
                return;
            }
            bar.Minimum = 0;
            bar.Maximum = pager.MaxTop;
            bar.ViewportSize = pager.PageSize;
            bar.LargeChange = pager.PageSize;
            bar.SmallChange = 1;
            bar.Value = pager.Top;
        }

        private void ScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            BindindDataByScrolIndex();
        }

        private void Grid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (pager.SetTop(pager.Top - Math.Sign(e.Delta) * 3))
            {
                LoadPage();
            }
            e.Handled = true;
        }

        private void Grid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;
            string name = e.Column.SortMemberPath;
            if (string.IsNullOrEmpty(name) || ProSortBindingDataIndex == null)
            {
                return;
            }
            ListSortDirection direction;
            direction = sortDirections.TryGetValue(name, out direction) && direction == ListSortDirection.Ascending
                ? ListSortDirection.Descending : ListSortDirection.Ascending;
            sortDirections.Clear();
            sortDirections[name] = direction;
            foreach (DataGridColumn column in Columns)
            {
                column.SortDirection = column == e.Column ? direction : (ListSortDirection?)null;
            }
            ProSortBindingDataIndex(name, direction);
        }

        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            int row = RowAt(source);
            if (row < 0)
            {
                return;
            }
            bool onCheckBox = FindParent<CheckBox>(source) != null;
            mouseStatus = onCheckBox ? ProMouseStatus.CheckBoxDown : ProMouseStatus.GridDown;
            bool toggle = onCheckBox || (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            bool range = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            ChangeSelection(() => pager.Click(row, toggle, range));
            if (onCheckBox)
            {
                e.Handled = true;
            }
        }

        private void Grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            int row = RowAt(e.OriginalSource as DependencyObject);
            if (row >= 0 && ProDoubleClick != null)
            {
                ProDoubleClick(pager.Top + row);
            }
        }

        private int RowAt(DependencyObject source)
        {
            DataGridRow row = FindParent<DataGridRow>(source);
            return row == null ? -1 : ItemContainerGenerator.IndexFromContainer(row);
        }

        private static T FindParent<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element as T;
        }
    }
}
