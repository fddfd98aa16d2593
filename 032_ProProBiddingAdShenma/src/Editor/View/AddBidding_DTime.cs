using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.Model.Bidding;

namespace Pro.ProBiddingAd.Shenma.Editor.View
{
    /// <summary>
    /// Picker of the bid schedule: the first and last day and the hours of the day the rule
    /// runs in. GetDateTimeRange reads the picker into StartDate, EndDate and TimeRange.
    /// </summary>
    public class AddBidding_DTime : UserControl
    {
        private readonly DatePicker startPicker = new DatePicker { Width = 120, Margin = new Thickness(0, 0, 8, 0) };
        private readonly DatePicker endPicker = new DatePicker { Width = 120 };
        private readonly CheckBox[] hourBoxes = new CheckBox[24];

        public AddBidding_DTime()
        {
            StackPanel root = new StackPanel();
            StackPanel dates = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 4, 0, 4) };
            dates.Children.Add(new TextBlock { Text = "开始日期：", VerticalAlignment = VerticalAlignment.Center });
            dates.Children.Add(startPicker);
            dates.Children.Add(new TextBlock { Text = "结束日期：", VerticalAlignment = VerticalAlignment.Center });
            dates.Children.Add(endPicker);
            root.Children.Add(dates);
            WrapPanel hours = new WrapPanel { Width = 420, HorizontalAlignment = HorizontalAlignment.Left };
            for (int h = 0; h < 24; h++)
            {
                hourBoxes[h] = new CheckBox { Content = h.ToString("00") + "时", Width = 52, IsChecked = true, Margin = new Thickness(0, 2, 0, 2) };
                hours.Children.Add(hourBoxes[h]);
            }
            root.Children.Add(hours);
            Content = root;
            SetDateTimeRange(DateTime.Now, DateTime.Now.AddDays(7), new MBiddingTimeRange(), true);
        }

        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }

        /// <summary>The chosen hours as MBidding.OptHours stores them.</summary>
        public string TimeRange { get; private set; }

        public void SetDateTimeRange(DateTime start, DateTime end, MBiddingTimeRange range, bool isOnce)
        {
            StartDate = start.Date;
            EndDate = end.Date;
            startPicker.SelectedDate = StartDate;
            endPicker.SelectedDate = EndDate;
            List<int> chosen = (range ?? new MBiddingTimeRange()).Hours;
            for (int h = 0; h < 24; h++) hourBoxes[h].IsChecked = chosen.Contains(h);
            TimeRange = (range ?? new MBiddingTimeRange()).ToString();
        }

        public void SetDateTimeRange(DateTime start, DateTime end, string optHours, bool isOnce)
        {
            // A stored end is one day after the last day chosen.
            SetDateTimeRange(start, end > start ? end.AddDays(-1) : end, MBiddingTimeRange.Parse(optHours), isOnce);
        }

        /// <summary>Reads the picker.</summary>
        public void GetDateTimeRange()
        {
            StartDate = (startPicker.SelectedDate ?? DateTime.Now).Date;
            EndDate = (endPicker.SelectedDate ?? StartDate.AddDays(7)).Date;
            MBiddingTimeRange range = new MBiddingTimeRange { Hours = Enumerable.Range(0, 24).Where(h => hourBoxes[h].IsChecked == true).ToList() };
            if (range.Hours.Count == 0) range = new MBiddingTimeRange();
            TimeRange = range.ToString();
        }

        /// <summary>Puts the dates in order (the end not before the start).</summary>
        public void ValidDateFormat()
        {
            if (EndDate < StartDate)
            {
                DateTime t = StartDate;
                StartDate = EndDate;
                EndDate = t;
            }
        }
    }
}
