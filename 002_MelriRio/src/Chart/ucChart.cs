using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MelriRio.Chart
{
    /// <summary>
    /// A simple line chart: lines added with AddPrimitive are scaled together to fill the plot
    /// area when RedrawPlotLines is called, under a title and with axis titles.
    /// </summary>
    public class ucChart : UserControl
    {
        private readonly List<ChartLine> lines = new List<ChartLine>();
        private readonly TextBlock title = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, FontWeight = FontWeights.Bold };
        private readonly TextBlock xTitle = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };
        private readonly TextBlock yTitle = new TextBlock { VerticalAlignment = VerticalAlignment.Center, LayoutTransform = new RotateTransform(-90) };
        private readonly Canvas plot = new Canvas { ClipToBounds = true, Background = Brushes.Transparent };

        public ucChart()
        {
            DockPanel dock = new DockPanel();
            DockPanel.SetDock(title, Dock.Top);
            DockPanel.SetDock(xTitle, Dock.Bottom);
            DockPanel.SetDock(yTitle, Dock.Left);
            dock.Children.Add(title);
            dock.Children.Add(xTitle);
            dock.Children.Add(yTitle);
            dock.Children.Add(new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1, 0, 0, 1), Child = plot, Margin = new Thickness(4) });
            Content = dock;
            plot.SizeChanged += (s, e) => RedrawPlotLines();
        }

        public string Title
        {
            get { return title.Text; }
            set { title.Text = value; }
        }

        public string XAxisTitle
        {
            get { return xTitle.Text; }
            set { xTitle.Text = value; }
        }

        public string YAxisTitle
        {
            get { return yTitle.Text; }
            set { yTitle.Text = value; }
        }

        /// <summary>
        /// Removes every line.
        /// </summary>
        public void Reset()
        {
            lines.Clear();
            plot.Children.Clear();
        }

        /// <summary>
        /// A new line of a thickness of 1, not yet on the chart.
        /// </summary>
        public ChartLine CreateLineSegments()
        {
            return new ChartLine { LineThickness = 1 };
        }

        public void AddPrimitive(ChartLine line)
        {
            if (line != null && !lines.Contains(line))
            {
                lines.Add(line);
            }
        }

        /// <summary>
        /// Draws the lines again, scaled to the current size of the plot area.
        /// </summary>
        public void RedrawPlotLines()
        {
            plot.Children.Clear();
            double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue;
            foreach (ChartLine line in lines)
            {
                foreach (ChartLine.Segment s in line.Segments)
                {
                    foreach (Point p in new[] { s.First, s.Second })
                    {
                        minX = Math.Min(minX, p.X);
                        maxX = Math.Max(maxX, p.X);
                        minY = Math.Min(minY, p.Y);
                        maxY = Math.Max(maxY, p.Y);
                    }
                }
            }
            if (minX > maxX || plot.ActualWidth <= 0 || plot.ActualHeight <= 0)
            {
                return;
            }
            double w = plot.ActualWidth, h = plot.ActualHeight;
            double spanX = maxX > minX ? maxX - minX : 1, spanY = maxY > minY ? maxY - minY : 1;
            Func<Point, Point> map = p => new Point((p.X - minX) / spanX * w, h - (p.Y - minY) / spanY * h);
            foreach (ChartLine line in lines)
            {
                foreach (ChartLine.Segment s in line.Segments)
                {
                    Point a = map(s.First), b = map(s.Second);
                    Brush brush = new SolidColorBrush(s.Color);
                    Line shape = new Line { X1 = a.X, Y1 = a.Y, X2 = b.X, Y2 = b.Y, Stroke = brush, StrokeThickness = line.LineThickness, IsHitTestVisible = line.IsHitTest };
                    if (line.IsDashed)
                    {
                        shape.StrokeDashArray = new DoubleCollection { 4, 2 };
                    }
                    plot.Children.Add(shape);
                    if (line.ShowPoints)
                    {
                        AddPoint(a, s.First, brush, line.IsHitTest);
                        AddPoint(b, s.Second, brush, line.IsHitTest);
                    }
                }
            }
        }

        private void AddPoint(Point at, Point value, Brush brush, bool hitTest)
        {
            Ellipse dot = new Ellipse { Width = 5, Height = 5, Fill = brush, IsHitTestVisible = hitTest };
            if (hitTest)
            {
                dot.ToolTip = value.Y.ToString("0.##");
            }
            Canvas.SetLeft(dot, at.X - 2.5);
            Canvas.SetTop(dot, at.Y - 2.5);
            plot.Children.Add(dot);
        }
    }
}
