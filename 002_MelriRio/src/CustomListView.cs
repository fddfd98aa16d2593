using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using MelriRio.Component;

namespace MelriRio
{
    /// <summary>
    /// A list view over a long list of ids (Indexs) that shows only the rows fitting on screen; an
    /// outside scroll bar (MyScrollBar) picks which. The rows of a page are asked for through
    /// DataBaseLoading_Evnet, and selection changes are told through SelectedIndexsChanged_Evnet.
    /// Without Binding it is a plain list view.
    /// </summary>
    public class CustomListView : ListView
    {
        public delegate Array DataBaseLoading(List<string> ids);

        public delegate void SelectedIndexsChanged(int count);

        private const double DefaultRowHeight = 24;
        private readonly VirtualPager pager = new VirtualPager();
        private readonly ObservableCollection<object> rows = new ObservableCollection<object>();
        private readonly Dictionary<string, object> rowsById = new Dictionary<string, object>();
        private List<string> indexs = new List<string>();
        private ScrollBar myScrollBar;

        public CustomListView()
        {
            pager.GetIds = (begin, end) => indexs.GetRange(begin, Math.Min(end, indexs.Count - 1) - begin + 1);
            SizeChanged += (s, e) => Relayout();
            PreviewMouseWheel += ListView_PreviewMouseWheel;
            PreviewMouseLeftButtonDown += ListView_PreviewMouseLeftButtonDown;
        }

        public DataBaseLoading DataBaseLoading_Evnet { get; set; }

        public SelectedIndexsChanged SelectedIndexsChanged_Evnet { get; set; }

        /// <summary>
        /// All ids of the list, in display order.
        /// </summary>
        public List<string> Indexs
        {
            get { return indexs; }
            set
            {
                indexs = value ?? new List<string>();
                pager.SetTotal(indexs.Count);
            }
        }

        public int TotalCount
        {
            get { return indexs.Count; }
        }

        public List<string> SelectedIndexs
        {
            get { return pager.SelectedIds; }
        }

        public ScrollBar MyScrollBar
        {
            get { return myScrollBar; }
            set
            {
                if (myScrollBar != null)
                {
                    myScrollBar.ValueChanged -= ScrollBar_ValueChanged;
                }
                myScrollBar = value;
                if (myScrollBar != null)
                {
                    myScrollBar.ValueChanged += ScrollBar_ValueChanged;
                }
            }
        }

        /// <summary>
        /// Shows Indexs from its start; selected ids no longer in it are dropped.
        /// </summary>
        public void Binding()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                ItemsSource = rows;
                HashSet<string> all = new HashSet<string>(indexs);
                foreach (string id in new List<string>(pager.Selected.Keys))
                {
                    if (!all.Contains(id))
                    {
                        pager.Selected.Remove(id);
                    }
                }
                pager.SetTotal(indexs.Count);
                pager.SetTop(0);
                UpdateScrollBar();
                LoadPage();
                RaiseSelectedChanged();
            }, this);
        }

        public void MyItemsClear()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                pager.Clear();
                pager.Selected.Clear();
                rows.Clear();
                rowsById.Clear();
                UpdateScrollBar();
                RaiseSelectedChanged();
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

        private void LoadPage()
        {
            List<string> ids = pager.LoadPageIds();
            Array data = ids.Count > 0 && DataBaseLoading_Evnet != null ? DataBaseLoading_Evnet(ids) : null;
            rows.Clear();
            rowsById.Clear();
            if (data != null)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    object row = data.GetValue(i);
                    rows.Add(row);
                    if (i < ids.Count)
                    {
                        rowsById[ids[i]] = row;
                    }
                }
            }
            MarkSelection();
            if (myScrollBar != null && (int)Math.Round(myScrollBar.Value) != pager.Top)
            {
                myScrollBar.Value = pager.Top;
            }
        }

        private void MarkSelection()
        {
            SelectedItems.Clear();
            foreach (KeyValuePair<string, object> pair in rowsById)
            {
                if (pager.Selected.ContainsKey(pair.Key))
                {
                    SelectedItems.Add(pair.Value);
                }
            }
        }

        private void RaiseSelectedChanged()
        {
            if (SelectedIndexsChanged_Evnet != null)
            {
                SelectedIndexsChanged_Evnet(pager.Selected.Count);
            }
        }

        private void Relayout()
        {
            int size = (int)Math.Max(1, Math.Floor((ActualHeight - DefaultRowHeight) / DefaultRowHeight));
            if (size == pager.PageSize)
            {
                return;
            }
            pager.SetPageSize(size);
            UpdateScrollBar();
            if (ItemsSource == rows)
            {
                LoadPage();
            }
        }

        private void UpdateScrollBar()
        {
            ProCustomDataGrid.ShowPage(myScrollBar, pager);
        }

        private void ScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (ItemsSource == rows && pager.SetTop((int)Math.Round(e.NewValue)))
            {
                LoadPage();
            }
        }

        private void ListView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (ItemsSource != rows)
            {
                return;
            }
            if (pager.SetTop(pager.Top - Math.Sign(e.Delta) * 3))
            {
                LoadPage();
            }
            e.Handled = true;
        }

        private void ListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ItemsSource != rows)
            {
                return;
            }
            DependencyObject element = e.OriginalSource as DependencyObject;
            while (element != null && !(element is ListViewItem))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            if (element == null)
            {
                return;
            }
            int row = ItemContainerGenerator.IndexFromContainer(element);
            bool toggle = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            bool range = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            if (pager.Click(row, toggle, range))
            {
                MarkSelection();
                RaiseSelectedChanged();
            }
            e.Handled = true;
        }
    }
}
