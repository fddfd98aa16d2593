using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace MelriRio
{
    /// <summary>
    /// Empty: no report; Timing: a period counted back from today; Custom: dates the user chose.
    /// </summary>
    public enum MReportDateComboBoxItemType
    {
        Empty,
        Timing,
        Custom
    }

    /// <summary>
    /// One choice of a ReportDateComboBox: a named date range.
    /// </summary>
    public class MReportDateComboBoxItem
    {
        public MReportDateComboBoxItem()
        {
            Uuid = Guid.NewGuid().ToString();
        }

        public string Uuid { get; set; }

        public string Name { get; set; }

        public MReportDateComboBoxItemType ItemType { get; set; }

        public DateTime StartDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The choice made; IsNew when the user has just set a new custom range.
    /// </summary>
    public class CustomDataChangedEventArgs : EventArgs
    {
        public MReportDateComboBoxItem Item { get; set; }

        public bool IsNew { get; set; }
    }

    /// <summary>
    /// Chooses the date range of the reports shown: no report, yesterday, the last 7 or 30 days,
    /// or a custom range picked between SelectableDateStart and SelectableDateEnd. Every choice
    /// raises CustomDataChangedEvent.
    /// </summary>
    public class ReportDateComboBox : ComboBox
    {
        private const string CustomEntry = "自定义...";
        private object lastSelected;
        private bool setting;

        public ReportDateComboBox()
        {
            SelectableDateStart = DateTime.Today.AddYears(-1);
            SelectableDateEnd = DateTime.Today.AddDays(-1);
            SetCustomDateList();
        }

        public event EventHandler<CustomDataChangedEventArgs> CustomDataChangedEvent;

        public DateTime SelectableDateStart { get; set; }

        public DateTime SelectableDateEnd { get; set; }

        /// <summary>
        /// A note shown when a custom range is picked.
        /// </summary>
        public string Message { get; set; }

        public new MReportDateComboBoxItem SelectedItem
        {
            get { return base.SelectedItem as MReportDateComboBoxItem; }
        }

        public DateTime StartDate
        {
            get { return SelectedItem != null ? SelectedItem.StartDateTime : DateTime.Today; }
        }

        public DateTime EndDate
        {
            get { return SelectedItem != null ? SelectedItem.EndDateTime : DateTime.Today; }
        }

        /// <summary>
        /// The standard choices followed by the given custom ones; the item with selectedUuid is
        /// selected, else "no report". Selecting this way raises no event.
        /// </summary>
        public void SetCustomDateList(List<MReportDateComboBoxItem> customItems = null, string selectedUuid = null)
        {
            setting = true;
            try
            {
                Items.Clear();
                DateTime yesterday = DateTime.Today.AddDays(-1);
                Items.Add(new MReportDateComboBoxItem { Name = "不显示报告", ItemType = MReportDateComboBoxItemType.Empty });
                Items.Add(Timing("昨天", yesterday, yesterday));
                Items.Add(Timing("最近7天", yesterday.AddDays(-6), yesterday));
                Items.Add(Timing("最近30天", yesterday.AddDays(-29), yesterday));
                if (customItems != null)
                {
                    foreach (MReportDateComboBoxItem item in customItems)
                    {
                        Items.Add(item);
                    }
                }
                Items.Add(CustomEntry);
                SelectedIndex = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    MReportDateComboBoxItem item = Items[i] as MReportDateComboBoxItem;
                    if (item != null && item.Uuid == selectedUuid)
                    {
                        SelectedIndex = i;
                    }
                }
                lastSelected = base.SelectedItem;
            }
            finally
            {
                setting = false;
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (setting || base.SelectedItem == null)
            {
                return;
            }
            if (Equals(base.SelectedItem, CustomEntry))
            {
                MReportDateComboBoxItem picked = PickRange();
                setting = true;
                base.SelectedItem = lastSelected;
                setting = false;
                if (picked != null)
                {
                    Raise(picked, true);
                }
                return;
            }
            lastSelected = base.SelectedItem;
            Raise(SelectedItem, false);
        }

        private void Raise(MReportDateComboBoxItem item, bool isNew)
        {
            EventHandler<CustomDataChangedEventArgs> handler = CustomDataChangedEvent;
            if (handler != null && item != null)
            {
                handler(this, new CustomDataChangedEventArgs { Item = item, IsNew = isNew });
            }
        }

        private static MReportDateComboBoxItem Timing(string name, DateTime start, DateTime end)
        {
            return new MReportDateComboBoxItem { Name = name, ItemType = MReportDateComboBoxItemType.Timing, StartDateTime = start, EndDateTime = end };
        }

        /// <summary>
        /// Asks for a custom range; null when cancelled.
        /// </summary>
        private MReportDateComboBoxItem PickRange()
        {
            DatePicker from = NewPicker(SelectableDateEnd.AddDays(-6));
            DatePicker to = NewPicker(SelectableDateEnd);
            Window window = new Window
            {
                Title = "自定义日期",
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Window.GetWindow(this)
            };
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = "开始日期" });
            panel.Children.Add(from);
            panel.Children.Add(new TextBlock { Text = "结束日期", Margin = new Thickness(0, 6, 0, 0) });
            panel.Children.Add(to);
            if (!string.IsNullOrEmpty(Message))
            {
                panel.Children.Add(new TextBlock { Text = Message, TextWrapping = TextWrapping.Wrap, MaxWidth = 260, Margin = new Thickness(0, 6, 0, 0) });
            }
            Button ok = new Button { Content = "确定", IsDefault = true, MinWidth = 72, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) => window.DialogResult = from.SelectedDate != null && to.SelectedDate != null;
            panel.Children.Add(ok);
            window.Content = panel;
            if (window.ShowDialog() != true)
            {
                return null;
            }
            DateTime a = from.SelectedDate.Value, b = to.SelectedDate.Value;
            if (a > b)
            {
                DateTime t = a;
                a = b;
                b = t;
            }
            return new MReportDateComboBoxItem
            {
                Name = a.ToString("yyyy-MM-dd") + " 至 " + b.ToString("yyyy-MM-dd"),
                ItemType = MReportDateComboBoxItemType.Custom,
                StartDateTime = a,
                EndDateTime = b
            };
        }

        private DatePicker NewPicker(DateTime date)
        {
            return new DatePicker
            {
                DisplayDateStart = SelectableDateStart,
                DisplayDateEnd = SelectableDateEnd,
                SelectedDate = date < SelectableDateStart ? SelectableDateStart : date
            };
        }
    }
}
