using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pro.ProShenma.ChartView.View
{
    /// <summary>
    /// Report chart of the account page: one or two lines, each scaled to its own maximum, with
    /// the line's name and unit shown above the chart and each point's value as its tooltip.
    /// </summary>
    public class ProChartView : UserControl
    {
        private readonly Canvas canvas = new Canvas { ClipToBounds = true };
        private readonly StackPanel legend = new StackPanel { Orientation = Orientation.Horizontal };
        private ChartViewHelper[] shown = new ChartViewHelper[0];

        public ProChartView()
        {
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(legend, Dock.Top);
            panel.Children.Add(legend);
            panel.Children.Add(canvas);
            Content = panel;
            MinHeight = 120;
            canvas.SizeChanged += (s, e) => Draw();
        }

        public void SetDisplay(params ChartViewHelper[] helpers)
        {
            shown = helpers ?? new ChartViewHelper[0];
            legend.Children.Clear();
            foreach (ChartViewHelper h in shown)
            {
                if (h == null) continue;
                legend.Children.Add(new TextBlock { Text = string.Format("{0}（{1}）", h.ValueMeaasge, h.ValueUnit), Foreground = h.Color ?? Brushes.Black, Margin = new Thickness(4, 0, 12, 0) });
            }
            Draw();
        }

        public void ClearControl()
        {
            shown = new ChartViewHelper[0];
            legend.Children.Clear();
            canvas.Children.Clear();
        }

        private void Draw()
        {
            canvas.Children.Clear();
            double width = canvas.ActualWidth, height = canvas.ActualHeight;
            if (width <= 0 || height <= 0) return;
            foreach (ChartViewHelper h in shown)
            {
                if (h == null || h.Data == null) continue;
                List<double> values = new List<double>();
                foreach (object item in h.Data) values.Add(ValueOf(item, h.ValueBindName));
                if (values.Count == 0) continue;
                double max = h.Maximum > 0 ? h.Maximum : 1;
                double step = values.Count > 1 ? width / (values.Count - 1) : 0;
                Polyline line = new Polyline { Stroke = h.Color ?? Brushes.SteelBlue, StrokeThickness = 2 };
                for (int i = 0; i < values.Count; i++)
                {
                    Point p = new Point(i * step, height - values[i] / max * height);
                    line.Points.Add(p);
                    Ellipse dot = new Ellipse { Width = 6, Height = 6, Fill = line.Stroke, ToolTip = string.Format("{0}：{1}{2}", h.ValueMeaasge, values[i], h.ValueUnit) };
                    Canvas.SetLeft(dot, p.X - 3);
                    Canvas.SetTop(dot, p.Y - 3);
                    canvas.Children.Add(dot);
                }
                canvas.Children.Add(line);
            }
        }

        private static double ValueOf(object item, string property)
        {
            if (item == null || string.IsNullOrEmpty(property)) return 0;
            PropertyInfo info = item.GetType().GetProperty(property);
            if (info == null) return 0;
            try { return Convert.ToDouble(info.GetValue(item, null)); }
            catch (Exception) { return 0; }
        }
    }
}
