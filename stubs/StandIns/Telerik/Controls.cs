// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls, .ChartView): the controls the views name, as plain WPF
// controls that hold their settings, series and axes; no chart is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.ChartView")]

namespace Telerik.Windows.Controls
{
    public class RadRangeBaseValueChangedEventArgs : RoutedEventArgs
    {
        public RadRangeBaseValueChangedEventArgs(double? oldValue, double? newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double? OldValue { get; }
        public double? NewValue { get; }
    }

    /// <summary>A number box; raises ValueChanged when Value changes.</summary>
    public class RadNumericUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double?), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((RadNumericUpDown)d).ValueChanged?.Invoke(d, new RadRangeBaseValueChangedEventArgs((double?)e.OldValue, (double?)e.NewValue))));

        public double? Value { get => (double?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;
        public double SmallChange { get; set; } = 1;
        public int NumberDecimalDigits { get; set; }

        public event EventHandler<RadRangeBaseValueChangedEventArgs> ValueChanged;
    }

    public class RadToggleButton : ToggleButton { }

    public class RadTreeViewItem : TreeViewItem
    {
        // A RadTreeViewItem's child containers are RadTreeViewItems too.
        protected override System.Windows.DependencyObject GetContainerForItemOverride() { return new RadTreeViewItem(); }
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is TreeViewItem; }
    }

    /// <summary>A cartesian chart: keeps its axes, series and behaviours.</summary>
    public class RadCartesianChart : Control
    {
        public object HorizontalAxis { get; set; }
        public object VerticalAxis { get; set; }
        public object EmptyContent { get; set; }
        public Collection<object> Series { get; } = new Collection<object>();
        public Collection<object> Behaviors { get; } = new Collection<object>();
    }

    public enum AxisHorizontalLocation { Left, Right }

    public enum AxisLabelFitMode { None, MultiLine, Rotate }

    public enum ChartPanZoomMode { None, Horizontal, Vertical, Both }

    public class CartesianAxis : FrameworkElement
    {
        public Brush ElementBrush { get; set; }
        public Brush LineStroke { get; set; }
        public AxisHorizontalLocation HorizontalLocation { get; set; }
        public object Title { get; set; }
    }

    public class LinearAxis : CartesianAxis
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double MajorStep { get; set; }
    }

    public class DateTimeCategoricalAxis : CartesianAxis
    {
        public int MajorTickInterval { get; set; } = 1;
        public AxisLabelFitMode LabelFitMode { get; set; }
    }

    public class ChartTrackBallBehavior : FrameworkElement
    {
        public bool ShowIntersectionPoints { get; set; }
        public event EventHandler<ChartView.TrackBallInfoEventArgs> TrackInfoUpdated;
    }

    public class ChartPanAndZoomBehavior : FrameworkElement
    {
        public ChartPanZoomMode ZoomMode { get; set; }
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    public class DataPoint
    {
        public object DataItem { get; set; }
        public double? Value { get; set; }
    }

    public class DataPointInfo
    {
        public DataPoint DataPoint { get; set; }
    }

    public class ChartDataContext
    {
        public List<DataPointInfo> DataPointInfos { get; } = new List<DataPointInfo>();
    }

    public class TrackBallInfoEventArgs : EventArgs
    {
        public ChartDataContext Context { get; set; }
        public object Header { get; set; }
    }

    /// <summary>Names the property of an item that gives a point's value or category.</summary>
    public class PropertyNameDataPointBinding
    {
        public string PropertyName { get; set; }
    }

    public class LineSeries : FrameworkElement
    {
        public System.Collections.IEnumerable ItemsSource { get; set; }
        public object CategoryBinding { get; set; }
        public object ValueBinding { get; set; }
        public Brush Stroke { get; set; }
        public DataTemplate TrackBallTemplate { get; set; }
        public DataTemplate TrackBallInfoTemplate { get; set; }
        public CartesianAxis VerticalAxis { get; set; }
    }
}
