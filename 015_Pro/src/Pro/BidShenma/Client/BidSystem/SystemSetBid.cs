using System;
using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.Bll.ProConfig.BidShenma;
using Pro.Common;

namespace Pro.BidShenma.Client.BidSystem
{
    /// <summary>
    /// 竞价系统设置：出价预警（方式与预警价）、最低出价、逐步出价与改价的间隔；确定后保存。
    /// </summary>
    public class SystemSetBid : PopupWindow
    {
        /// <summary>神马单个关键词出价的上限。</summary>
        public const decimal MaxPrice = 999.99m;

        private readonly ComboBox alarmWay = new ComboBox { Width = 200 };
        private readonly TextBox alarmPrice = new TextBox { Width = 120 };
        private readonly TextBox lowerPrice = new TextBox { Width = 120 };
        private readonly TextBox stepInterval = new TextBox { Width = 120 };
        private readonly TextBox priceInterval = new TextBox { Width = 120 };

        public SystemSetBid()
        {
            Title = "竞价设置";
            MBidSystemConfig config = BidSystemSetConfig.MBidSystemConfig;
            alarmWay.ItemsSource = new[] { "不预警", "最高出价加三成", "使用设定的预警价", "最高出价", "按规则预警" };
            alarmWay.SelectedIndex = Math.Max(0, Math.Min(4, config.BidAlarm + 1));
            alarmPrice.Text = config.AlarmPrice.ToString("0.00");
            lowerPrice.Text = config.LowerPrice.ToString("0.00");
            stepInterval.Text = config.StepInterval.ToString();
            priceInterval.Text = config.PriceInterval.ToString();

            Grid grid = new Grid { Margin = new Thickness(16) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            AddRow(grid, "出价预警：", alarmWay);
            AddRow(grid, "预警价（元）：", alarmPrice);
            AddRow(grid, "最低出价（元）：", lowerPrice);
            AddRow(grid, "逐步出价间隔（秒）：", stepInterval);
            AddRow(grid, "改价间隔（秒）：", priceInterval);

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button { Content = "确定", Width = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) => { if (Save()) DialogResult = true; };
            Button cancel = new Button { Content = "取消", Width = 80, Margin = new Thickness(4), IsCancel = true };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(buttons, grid.RowDefinitions.Count - 1);
            Grid.SetColumnSpan(buttons, 2);
            grid.Children.Add(buttons);
            Content = grid;
        }

        private static void AddRow(Grid grid, string label, FrameworkElement input)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            int row = grid.RowDefinitions.Count - 1;
            TextBlock text = new TextBlock { Text = label, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 4, 8, 4) };
            input.Margin = new Thickness(0, 4, 0, 4);
            Grid.SetRow(text, row);
            Grid.SetRow(input, row);
            Grid.SetColumn(input, 1);
            grid.Children.Add(text);
            grid.Children.Add(input);
        }

        private bool Save()
        {
            decimal alarm, lower;
            int step, interval;
            if (!decimal.TryParse(alarmPrice.Text, out alarm) || !decimal.TryParse(lowerPrice.Text, out lower)
                || !int.TryParse(stepInterval.Text, out step) || !int.TryParse(priceInterval.Text, out interval)
                || step < 0 || interval < 0)
            {
                MessageDialog.Show("请输入正确的数字", "提示");
                return false;
            }
            MBidSystemConfig config = BidSystemSetConfig.MBidSystemConfig;
            config.BidAlarm = alarmWay.SelectedIndex - 1;
            config.AlarmPrice = alarm <= 0 ? 0 : CheckMaxAlarmPrice(alarm);
            config.LowerPrice = lower < (decimal)AppGlobal.MinPrice ? (decimal)AppGlobal.MinPrice : Math.Min(lower, MaxPrice);
            config.StepInterval = step;
            config.PriceInterval = interval;
            return BidSystemSetConfig.Update(config);
        }

        /// <summary>
        /// 预警价落在可出的价内：低于最低出价的取最低出价，高于上限的取上限，保留两位小数。
        /// </summary>
        public static decimal CheckMaxAlarmPrice(decimal price)
        {
            decimal min = (decimal)AppGlobal.MinPrice;
            if (price < min) price = min;
            if (price > MaxPrice) price = MaxPrice;
            return Math.Round(price, 2, MidpointRounding.AwayFromZero);
        }
    }
}
