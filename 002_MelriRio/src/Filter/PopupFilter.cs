using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace MelriRio.Filter
{
    /// <summary>
    /// Called when the user confirms a filter: the column, the comparison sign, the values, the
    /// kind of filter and the header text of the column.
    /// </summary>
    public delegate void FilterDelegate(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName);

    /// <summary>
    /// The popup under a column header where the user sets one filter on that column. What it asks
    /// for depends on the FilterEnum kind; on OK it hands the result to Sure_Delegate.
    /// </summary>
    public class PopupFilter
    {
        private static readonly List<FilterSign> DefaultSigns = new List<FilterSign>
        {
            FilterSign.Like, FilterSign.NotLike, FilterSign.Equal, FilterSign.UnEqual
        };

        private readonly Popup popup = new Popup
        {
            StaysOpen = false,
            Placement = PlacementMode.Bottom,
            AllowsTransparency = true
        };

        /// <summary>
        /// The items offered by item filters.
        /// </summary>
        public List<FilterItem> FilterItemSource { get; set; }

        /// <summary>
        /// The signs offered by text filters; when empty, contains / not contains / equal / not equal.
        /// </summary>
        public List<FilterSign> FilterSignSource { get; set; }

        public FilterDelegate Sure_Delegate { get; set; }

        /// <summary>
        /// Opens the popup under target for a filter on column. Decimals is the number of decimal
        /// places a number range keeps. The header text is target's Tag (else its content).
        /// </summary>
        public void Popup(string column, UIElement target, FilterEnum type, int decimals = 2)
        {
            string header = HeaderOf(target);
            StackPanel body = new StackPanel { Margin = new Thickness(10), MinWidth = 180 };
            Func<Tuple<FilterSign, List<FilterItem>>> read;
            switch (type)
            {
                case FilterEnum.FilterItem:
                    read = AddItems(body);
                    break;
                case FilterEnum.Range:
                    read = AddRange(body, decimals);
                    break;
                case FilterEnum.FilterDatePicker:
                    read = AddDates(body);
                    break;
                case FilterEnum.FilterTemplateOverLook:
                    body.Children.Add(new TextBlock { Text = "筛选条件已达上限，请先删除已有的筛选条件。", TextWrapping = TextWrapping.Wrap, MaxWidth = 220 });
                    read = null;
                    break;
                default:
                    read = AddText(body);
                    break;
            }
            AddButtons(body, read, column, type, header);

            popup.Child = new Border
            {
                Background = Brushes.White,
                BorderBrush = Brushes.Gray,
                BorderThickness = new Thickness(1),
                Child = body
            };
            popup.PlacementTarget = target;
            popup.IsOpen = true;
        }

        private static string HeaderOf(UIElement target)
        {
            FrameworkElement element = target as FrameworkElement;
            if (element != null && element.Tag != null)
            {
                return element.Tag.ToString();
            }
            ContentControl content = target as ContentControl;
            return content != null && content.Content != null ? content.Content.ToString() : string.Empty;
        }

        private Func<Tuple<FilterSign, List<FilterItem>>> AddText(Panel body)
        {
            ComboBox signs = new ComboBox { Margin = new Thickness(0, 0, 0, 6) };
            List<FilterSign> source = FilterSignSource != null && FilterSignSource.Count > 0 ? FilterSignSource : DefaultSigns;
            foreach (FilterSign sign in source)
            {
                signs.Items.Add(new ComboBoxItem { Content = FilterValues.SignText(sign), Tag = sign });
            }
            signs.SelectedIndex = 0;
            TextBox text = new TextBox();
            body.Children.Add(signs);
            body.Children.Add(text);
            text.Loaded += (s, e) => text.Focus();
            return () =>
            {
                List<FilterItem> values = FilterValues.TextValues(text.Text);
                return values.Count == 0 ? null
                    : Tuple.Create((FilterSign)((ComboBoxItem)signs.SelectedItem).Tag, values);
            };
        }

        private Func<Tuple<FilterSign, List<FilterItem>>> AddItems(Panel body)
        {
            List<KeyValuePair<CheckBox, FilterItem>> boxes = new List<KeyValuePair<CheckBox, FilterItem>>();
            StackPanel list = new StackPanel();
            if (FilterItemSource != null)
            {
                foreach (FilterItem item in FilterItemSource)
                {
                    CheckBox box = new CheckBox { Content = item.Text, Margin = new Thickness(0, 2, 0, 2) };
                    boxes.Add(new KeyValuePair<CheckBox, FilterItem>(box, item));
                    list.Children.Add(box);
                }
            }
            body.Children.Add(new ScrollViewer { Content = list, MaxHeight = 240, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            return () =>
            {
                List<FilterItem> values = new List<FilterItem>();
                foreach (KeyValuePair<CheckBox, FilterItem> pair in boxes)
                {
                    if (pair.Key.IsChecked == true)
                    {
                        values.Add(pair.Value);
                    }
                }
                return values.Count == 0 ? null : Tuple.Create(FilterSign.Contain, values);
            };
        }

        private Func<Tuple<FilterSign, List<FilterItem>>> AddRange(Panel body, int decimals)
        {
            TextBox from = new TextBox { Margin = new Thickness(0, 0, 0, 4) };
            TextBox to = new TextBox();
            body.Children.Add(new TextBlock { Text = "从" });
            body.Children.Add(from);
            body.Children.Add(new TextBlock { Text = "到" });
            body.Children.Add(to);
            return () =>
            {
                List<FilterItem> values = FilterValues.RangeValues(from.Text, to.Text, decimals);
                return values == null ? null : Tuple.Create(FilterSign.BetweenAnd, values);
            };
        }

        private Func<Tuple<FilterSign, List<FilterItem>>> AddDates(Panel body)
        {
            DatePicker from = new DatePicker { Margin = new Thickness(0, 0, 0, 4) };
            DatePicker to = new DatePicker();
            body.Children.Add(new TextBlock { Text = "从" });
            body.Children.Add(from);
            body.Children.Add(new TextBlock { Text = "到" });
            body.Children.Add(to);
            return () =>
            {
                List<FilterItem> values = FilterValues.DateValues(from.SelectedDate, to.SelectedDate);
                return values == null ? null : Tuple.Create(FilterSign.BetweenAnd, values);
            };
        }

        private void AddButtons(Panel body, Func<Tuple<FilterSign, List<FilterItem>>> read, string column, FilterEnum type, string header)
        {
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            Button ok = new Button { Content = "确定", MinWidth = 60, IsDefault = true };
            ok.Click += (s, e) =>
            {
                Tuple<FilterSign, List<FilterItem>> result = read == null ? null : read();
                if (read != null && result == null)
                {
                    return;
                }
                popup.IsOpen = false;
                if (result != null && Sure_Delegate != null)
                {
                    Sure_Delegate(column, result.Item1, result.Item2, type, header);
                }
            };
            buttons.Children.Add(ok);
            if (read != null)
            {
                Button cancel = new Button { Content = "取消", MinWidth = 60, Margin = new Thickness(6, 0, 0, 0), IsCancel = true };
                cancel.Click += (s, e) => popup.IsOpen = false;
                buttons.Children.Add(cancel);
            }
            body.Children.Add(buttons);
        }
    }
}
