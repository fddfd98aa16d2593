using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelriRio
{
    /// <summary>
    /// The bar above a list that shows its active filters: the text search, the search template
    /// and one label per column filter (HeaderList), with a button that clears them all. Each
    /// close button raises its event; a column filter's close event has the column as sender.
    /// </summary>
    public class FilterControl : UserControl
    {
        private readonly FilterLabel textLabel;
        private readonly FilterLabel templateLabel;
        private readonly Button clearButton;
        private bool isExact;

        public FilterControl()
        {
            HeaderList = new List<FilterLabel>();
            MainStackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            MainWrapPanel = new WrapPanel { Orientation = Orientation.Horizontal };
            textLabel = NewLabel("文本搜索：");
            textLabel.ConditionCloseEvent += (s, e) =>
            {
                FilterTextVisibility = Visibility.Collapsed;
                if (FilterTextCloseEvent != null)
                {
                    FilterTextCloseEvent(this, e);
                }
            };
            templateLabel = NewLabel("搜索模板：");
            templateLabel.ConditionCloseEvent += (s, e) =>
            {
                FilterTemplateVisibility = Visibility.Collapsed;
                if (FilterTemplateCloseEvent != null)
                {
                    FilterTemplateCloseEvent(this, e);
                }
            };
            clearButton = new Button { Content = "清除全部", Visibility = Visibility.Collapsed, Margin = new Thickness(4, 0, 0, 0), Padding = new Thickness(6, 0, 6, 0) };
            clearButton.Click += (s, e) =>
            {
                if (FilterClearEvent != null)
                {
                    FilterClearEvent(this, e);
                }
                SetClearVisibility();
            };
            MainStackPanel.Children.Add(MainWrapPanel);
            MainStackPanel.Children.Add(textLabel);
            MainStackPanel.Children.Add(templateLabel);
            DockPanel dock = new DockPanel { LastChildFill = true };
            DockPanel.SetDock(clearButton, Dock.Right);
            dock.Children.Add(clearButton);
            dock.Children.Add(MainStackPanel);
            Content = dock;
        }

        public event RoutedEventHandler FilterTextCloseEvent;

        public event RoutedEventHandler FilterTemplateCloseEvent;

        public event RoutedEventHandler FilterClearEvent;

        /// <summary>
        /// Raised when a column filter is closed; the sender is that filter's column.
        /// </summary>
        public event RoutedEventHandler FilterHeaderCloseEvent;

        public StackPanel MainStackPanel { get; private set; }

        public List<FilterLabel> HeaderList { get; private set; }

        /// <summary>
        /// The panel holding the labels of HeaderList added by the caller (InitNewFilterLabel), in
        /// the order of HeaderList.
        /// </summary>
        public WrapPanel MainWrapPanel { get; private set; }

        /// <summary>
        /// The button that clears all filters.
        /// </summary>
        public Button FilterClear
        {
            get { return clearButton; }
        }

        /// <summary>
        /// Shows the labels the caller added to HeaderList that are not shown yet; closing one of
        /// them raises FilterHeaderCloseEvent with the label as sender.
        /// </summary>
        public void InitNewFilterLabel()
        {
            foreach (FilterLabel label in HeaderList)
            {
                if (label.Parent != null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(label.FilterHeader) && !string.IsNullOrEmpty(label.FilterColumn))
                {
                    label.FilterHeader = label.FilterColumn + "：";
                }
                label.Margin = new Thickness(0, 0, 6, 0);
                if (label.Background == null)
                {
                    label.Background = new SolidColorBrush(Color.FromRgb(0xfc, 0xee, 0xe9));
                }
                label.ConditionCloseEvent += (s, e) =>
                {
                    if (FilterHeaderCloseEvent != null)
                    {
                        FilterHeaderCloseEvent(label, e);
                    }
                };
                MainWrapPanel.Children.Add(label);
            }
            SetClearVisibility();
        }

        /// <summary>
        /// The text searched; setting text shows its label, setting nothing hides it.
        /// </summary>
        public string FilterTextContext
        {
            get { return textLabel.FilterContext; }
            set
            {
                textLabel.FilterContext = value;
                FilterTextVisibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public Visibility FilterTextVisibility
        {
            get { return textLabel.Visibility; }
            set
            {
                textLabel.Visibility = value;
                SetClearVisibility();
            }
        }

        /// <summary>
        /// Whether the text search matches exactly; shown in the text label's header.
        /// </summary>
        public bool IsExact
        {
            get { return isExact; }
            set
            {
                isExact = value;
                textLabel.FilterHeader = value ? "精确搜索：" : "文本搜索：";
            }
        }

        public string FilterTemplateContext
        {
            get { return templateLabel.FilterContext; }
            set
            {
                templateLabel.FilterContext = value;
                FilterTemplateVisibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public Visibility FilterTemplateVisibility
        {
            get { return templateLabel.Visibility; }
            set
            {
                templateLabel.Visibility = value;
                SetClearVisibility();
            }
        }

        /// <summary>
        /// Shows the filter of a column with this text (replacing that column's earlier text).
        /// False when there is no text to show.
        /// </summary>
        public bool FilterHeaderContext(string context, string column)
        {
            if (string.IsNullOrEmpty(context))
            {
                return false;
            }
            FilterLabel label = FindHeader(column);
            if (label == null)
            {
                label = NewLabel(string.Empty);
                label.Tag = column;
                label.ConditionCloseEvent += (s, e) =>
                {
                    label.Visibility = Visibility.Collapsed;
                    SetClearVisibility();
                    if (FilterHeaderCloseEvent != null)
                    {
                        FilterHeaderCloseEvent(column, e);
                    }
                };
                HeaderList.Add(label);
                MainStackPanel.Children.Add(label);
            }
            label.FilterContext = context;
            label.Visibility = Visibility.Visible;
            SetClearVisibility();
            return true;
        }

        public void FilterHeaderVisibility(Visibility visibility, string column)
        {
            FilterLabel label = FindHeader(column);
            if (label != null)
            {
                label.Visibility = visibility;
            }
            SetClearVisibility();
        }

        public void FilterHeaderVisibilityAll(Visibility visibility)
        {
            foreach (FilterLabel label in HeaderList)
            {
                label.Visibility = visibility;
            }
            SetClearVisibility();
        }

        /// <summary>
        /// The clear button shows while any filter label shows.
        /// </summary>
        public void SetClearVisibility()
        {
            bool any = textLabel.Visibility == Visibility.Visible || templateLabel.Visibility == Visibility.Visible;
            foreach (FilterLabel label in HeaderList)
            {
                any |= label.Visibility == Visibility.Visible;
            }
            clearButton.Visibility = any ? Visibility.Visible : Visibility.Collapsed;
        }

        private FilterLabel FindHeader(string column)
        {
            foreach (FilterLabel label in HeaderList)
            {
                if (Equals(label.Tag, column))
                {
                    return label;
                }
            }
            return null;
        }

        private static FilterLabel NewLabel(string header)
        {
            return new FilterLabel
            {
                FilterHeader = header,
                Visibility = Visibility.Collapsed,
                Margin = new Thickness(0, 0, 6, 0),
                Background = new SolidColorBrush(Color.FromRgb(0xfc, 0xee, 0xe9))
            };
        }
    }
}
