using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace MelriRio
{
    /// <summary>
    /// One hour of the week in a ScheduleControl: Value 1 is on, 0 is off.
    /// </summary>
    public class ScheduleValue : INotifyPropertyChanged
    {
        private int value;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }
    }

    /// <summary>
    /// A week of hours, 7 rows (Monday first) by 24 columns; clicking a cell, or dragging over
    /// cells, switches them on or off. ScheduleSource holds the cells.
    /// </summary>
    public class ScheduleControl : UserControl
    {
        public static Brush EnableBrush = Brushes.SteelBlue;
        public static Brush DisableBrush = Brushes.White;

        private static readonly string[] Days = { "一", "二", "三", "四", "五", "六", "日" };
        private readonly ScheduleValue[,] scheduleSource = new ScheduleValue[7, 24];
        private readonly Grid grid = new Grid();
        private int paintValue = -1;

        public ScheduleControl()
        {
            GridConverter converter = new GridConverter();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            for (int h = 0; h < 24; h++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(22) });
                TextBlock hour = new TextBlock { Text = h.ToString(), HorizontalAlignment = HorizontalAlignment.Center, FontSize = 10 };
                Grid.SetColumn(hour, h + 1);
                grid.Children.Add(hour);
            }
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int d = 0; d < 7; d++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(22) });
                TextBlock day = new TextBlock { Text = "周" + Days[d], VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 4, 0) };
                Grid.SetRow(day, d + 1);
                grid.Children.Add(day);
                for (int h = 0; h < 24; h++)
                {
                    ScheduleValue value = new ScheduleValue();
                    scheduleSource[d, h] = value;
                    Border cell = new Border { BorderBrush = Brushes.LightGray, BorderThickness = new Thickness(0.5), DataContext = value };
                    cell.SetBinding(Border.BackgroundProperty, new Binding("Value") { Converter = converter });
                    cell.MouseLeftButtonDown += (s, e) =>
                    {
                        paintValue = value.Value == 1 ? 0 : 1;
                        value.Value = paintValue;
                    };
                    cell.MouseEnter += (s, e) =>
                    {
                        if (paintValue >= 0 && e.LeftButton == MouseButtonState.Pressed)
                        {
                            value.Value = paintValue;
                        }
                    };
                    Grid.SetRow(cell, d + 1);
                    Grid.SetColumn(cell, h + 1);
                    grid.Children.Add(cell);
                }
            }
            MouseLeftButtonUp += (s, e) => paintValue = -1;
            Content = grid;
        }

        /// <summary>
        /// The cells, [day, hour]; changing them shows at once or with RefreshSchedule.
        /// </summary>
        public ScheduleValue[,] ScheduleSource
        {
            get { return scheduleSource; }
        }

        /// <summary>
        /// Repaints every cell from its value.
        /// </summary>
        public void RefreshSchedule()
        {
            foreach (UIElement child in grid.Children)
            {
                Border cell = child as Border;
                if (cell != null)
                {
                    BindingExpression binding = cell.GetBindingExpression(Border.BackgroundProperty);
                    if (binding != null)
                    {
                        binding.UpdateTarget();
                    }
                }
            }
        }
    }
}
