using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MelriRio.Controls
{
    /// <summary>
    /// A date range picker: a button showing the range opens two calendars (with quick choices
    /// when QuickVisible); confirming sets StartDateTime and EndDateTime and raises SureEvent. The
    /// calendars offer DisplayStartDateTime to DisplayEndDateTime. DateChangeEvent is what the
    /// owner calls when it changed the range some other way: the picker closes and shows it.
    /// </summary>
    public class CalendarFrame : UserControl
    {
        private readonly ToggleButton button = new ToggleButton { HorizontalContentAlignment = HorizontalAlignment.Left, Padding = new Thickness(6, 2, 6, 2) };
        private readonly Popup popup;
        private readonly Calendar startCalendar = new Calendar();
        private readonly Calendar endCalendar = new Calendar();
        private readonly StackPanel quickPanel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
        private DateTime startDateTime;
        private DateTime endDateTime;

        public CalendarFrame()
        {
            DateTime yesterday = DateTime.Today.AddDays(-1);
            startDateTime = yesterday;
            endDateTime = yesterday;
            DisplayEndDateTime = yesterday;
            DisplayStartDateTime = yesterday.AddYears(-1);

            AddQuick("昨天", 1);
            AddQuick("最近7天", 7);
            AddQuick("最近30天", 30);
            StackPanel calendars = new StackPanel { Orientation = Orientation.Horizontal };
            calendars.Children.Add(startCalendar);
            calendars.Children.Add(endCalendar);
            Button sure = new Button { Content = "确定", MinWidth = 72, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(4) };
            sure.Click += (s, e) =>
            {
                if (startCalendar.SelectedDate == null || endCalendar.SelectedDate == null)
                {
                    return;
                }
                SetRange(startCalendar.SelectedDate.Value, endCalendar.SelectedDate.Value);
                popup.IsOpen = false;
                if (SureEvent != null)
                {
                    SureEvent(this, new RoutedEventArgs());
                }
            };
            StackPanel body = new StackPanel { Background = System.Windows.SystemColors.WindowBrush };
            body.Children.Add(quickPanel);
            body.Children.Add(calendars);
            body.Children.Add(sure);
            popup = new Popup
            {
                Child = new Border { BorderBrush = System.Windows.Media.Brushes.Gray, BorderThickness = new Thickness(1), Child = body },
                PlacementTarget = button,
                Placement = PlacementMode.Bottom,
                StaysOpen = false
            };
            popup.Closed += (s, e) => button.IsChecked = false;
            button.Checked += (s, e) => Open();
            Content = button;
            DateChangeEvent = (s, e) =>
            {
                popup.IsOpen = false;
                ShowRange();
            };
            ShowRange();
        }

        public event RoutedEventHandler SureEvent;

        public RoutedEventHandler DateChangeEvent { get; set; }

        public DateTime DisplayStartDateTime { get; set; }

        public DateTime DisplayEndDateTime { get; set; }

        public DateTime StartDateTime
        {
            get { return startDateTime; }
            set { startDateTime = value; ShowRange(); }
        }

        public DateTime EndDateTime
        {
            get { return endDateTime; }
            set { endDateTime = value; ShowRange(); }
        }

        /// <summary>
        /// The range as "yyyyMMdd-yyyyMMdd", fit for a file name.
        /// </summary>
        public string DateTimeString
        {
            get { return startDateTime.ToString("yyyyMMdd") + "-" + endDateTime.ToString("yyyyMMdd"); }
        }

        public Visibility QuickVisible
        {
            get { return quickPanel.Visibility; }
            set { quickPanel.Visibility = value; }
        }

        private void AddQuick(string text, int days)
        {
            Button b = new Button { Content = text, Margin = new Thickness(0, 0, 4, 0), Padding = new Thickness(6, 0, 6, 0) };
            b.Click += (s, e) =>
            {
                DateTime end = DateTime.Today.AddDays(-1);
                startCalendar.SelectedDate = end.AddDays(1 - days);
                endCalendar.SelectedDate = end;
            };
            quickPanel.Children.Add(b);
        }

        private void Open()
        {
            foreach (Calendar c in new[] { startCalendar, endCalendar })
            {
                c.DisplayDateStart = DisplayStartDateTime;
                c.DisplayDateEnd = DisplayEndDateTime;
            }
            startCalendar.SelectedDate = Clamp(startDateTime);
            endCalendar.SelectedDate = Clamp(endDateTime);
            startCalendar.DisplayDate = startCalendar.SelectedDate.Value;
            endCalendar.DisplayDate = endCalendar.SelectedDate.Value;
            popup.IsOpen = true;
        }

        private DateTime Clamp(DateTime date)
        {
            return date < DisplayStartDateTime ? DisplayStartDateTime : date > DisplayEndDateTime ? DisplayEndDateTime : date;
        }

        private void SetRange(DateTime a, DateTime b)
        {
            startDateTime = a <= b ? a : b;
            endDateTime = a <= b ? b : a;
            ShowRange();
        }

        private void ShowRange()
        {
            button.Content = startDateTime.ToString("yyyy-MM-dd") + " 至 " + endDateTime.ToString("yyyy-MM-dd");
        }
    }
}
