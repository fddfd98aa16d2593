/*
 * Draws one or two daily report series as line charts over a shared date axis, each with a legend
 * entry, a hover trackball and its own vertical axis. A ChartViewHelper carries each series'
 * settings and its MReportDay rows. SetDisplay clears the control and builds each series'
 * bindings, templates and LinearAxis. It then turns the rows into ChartDataHelper points, whose
 * DataLeft and DataRight hold the two values for one date, and finally sets the label spacing and
 * shows the axes. The helpers share the _dataSource list and depend on this order, because placing
 * an axis copies settings from the series axis built earlier.
 */
using Pro.Common;
using Pro.ProPreventMaliciousClick.Common;
using Pro.ProPreventMaliciousClick.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace Pro.ProPreventMaliciousClick.ChartView.View
{
    /// <summary>
    ///ChartView的展示数据
    /// </summary>
    public class ChartViewHelper
    {
        /// <summary>
        /// 展示图表时的颜色
        /// </summary>
        private Brush color;

        /// <summary>
        /// 图表数据
        /// </summary>
        private List<MReportDay> data;

        /// <summary>
        /// 展示名称
        /// </summary>
        private String lineName;

        /// <summary>
        /// 纵坐标最大值
        /// </summary>
        private long maximum;

        /// <summary>
        /// 图表数据绑定字段名称
        /// </summary>
        private String valueBindName;

        /// <summary>
        /// 图表数据信息提示值
        /// </summary>
        private String valueMeaasge;

        /// <summary>
        /// 图表数据单位
        /// </summary>
        private String valueUnit;

        /// <summary>
        /// 展示图表时的颜色
        /// </summary>
        public Brush Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// 图表数据
        /// </summary>
        public List<MReportDay> Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// 展示名称
        /// </summary>
        public String LineName
        {
            get { return lineName; }
            set { lineName = value; }
        }

        /// <summary>
        /// 纵坐标最大值
        /// </summary>
        public long Maximum
        {
            // Upper bound of the data; SetVerticalAxis turns it into the axis Maximum and
            // MajorStep rather than using it as the axis top directly.
            get { return maximum; }
            set { maximum = value; }
        }

        /// <summary>
        /// 图表数据绑定字段名称
        /// </summary>
        public String ValueBindName
        {
            // Must be the exact, case-sensitive name of an MReportDay property, because InitData
            // reads it by reflection; only its lowercased form is used to pick the rctr, rcpc and
            // rcost special cases.
            get { return valueBindName; }
            set { valueBindName = value; }
        }

        /// <summary>
        /// 图表数据信息提示值
        /// </summary>
        public String ValueMeaasge
        {
            get { return valueMeaasge; }
            set { valueMeaasge = value; }
        }

        /// <summary>
        /// 图表数据单位
        /// </summary>
        public String ValueUnit
        {
            get { return valueUnit; }
            set { valueUnit = value; }
        }
    }

    /// <summary>
    /// ProChartView.xaml 的交互逻辑
    /// </summary>
    public partial class ProChartView : UserControl
    {
        /// <summary>
        /// 左侧图表数据
        /// </summary>
        private ChartViewHelper _dataLeft;

        /// <summary>
        /// 右侧图表数据
        /// </summary>
        private ChartViewHelper _dataRight;

        /// <summary>
        /// 图表所显示的坐标数据
        /// </summary>
        private List<ChartDataHelper> _dataSource = new List<ChartDataHelper>();

        public ProChartView()
        {
            this.InitializeComponent();
            // Text the chart shows in place of a plot when it has no points.
            this.radChart.EmptyContent = "暂无数据.";
        }

        /// <summary>
        /// 当前所展示坐标名称信息显示修改事件声明
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartTrackBallBehavior_TrackInfoUpdated(object sender, TrackBallInfoEventArgs e)
        {
            try
            {
                // Only the first data point under the trackball is examined, and an empty
                // DataPointInfos collection makes the index throw; the point's date replaces the
                // header, written with month and day without leading zeros.
                if (e != null && e.Context != null && e.Context.DataPointInfos[0] != null)
                {
                    var item = e.Context.DataPointInfos[0].DataPoint.DataItem as ChartDataHelper;
                    if (item != null)
                    {
                        e.Header = item.RDateTime.ToString("yyyy-M-d");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 图表基本配置信息
        /// </summary>
        private void InitChartBehaviors()
        {
            // The trackball marks where the cursor line crosses each series and raises
            // TrackInfoUpdated so the header can be rewritten; pan and zoom act only along the
            // horizontal date axis.
            ChartTrackBallBehavior trackBallBehavior = new ChartTrackBallBehavior();
            trackBallBehavior.ShowIntersectionPoints = true;
            trackBallBehavior.TrackInfoUpdated += this.ChartTrackBallBehavior_TrackInfoUpdated;
            ChartPanAndZoomBehavior panAndZoomBehavior = new ChartPanAndZoomBehavior();
            panAndZoomBehavior.ZoomMode = ChartPanZoomMode.Horizontal;
            this.radChart.Behaviors.Add(trackBallBehavior);
            this.radChart.Behaviors.Add(panAndZoomBehavior);
        }

        /// <summary>
        ///获取图表所显示的坐标数据
        /// </summary>
        /// <param name="_dataLeft"></param>
        private void InitData(ChartViewHelper _dataLeft)
        {
            #region 数据初始化
            //对图表显示数据按照时间进行排序
            _dataLeft.Data.Sort(delegate(MReportDay x, MReportDay y)
                {
                    // Orders by RDateTime alone; List.Sort works in place, so the caller's Data
                    // list is left in date order as well.
                    return x.RDateTime.CompareTo(y.RDateTime);
                });

            // A new list is created rather than cleared, since ClearControl sets the field to
            // null.
            _dataSource = new List<ChartDataHelper>();

            // Values are read by property name through reflection; a ValueBindName that matches no
            // public property makes GetProperty return null, and the GetValue call then throws.
            var t = typeof(MReportDay);

            foreach (var item in _dataLeft.Data)
            {
                var chart = new ChartDataHelper();
                chart.RDateTime = item.RDateTime;

                //根据不同类型数据按需求进行数据处理
                if ("rctr" == _dataLeft.ValueBindName.ToLower())
                {
                    //点击被过滤率
                    long value = (long)t.GetProperty(_dataLeft.ValueBindName).GetValue(item, null);
                    // The cast unboxes, so the property must really hold a long; turning it into a
                    // rate is left to MyTools.ConvertCtrToPer.
                    chart.DataLeft = MyTools.ConvertCtrToPer(value);
                }
                else if ("rcpc" == _dataLeft.ValueBindName.ToLower())
                {
                    //平均点击价格
                    double value = (double)t.GetProperty(_dataLeft.ValueBindName).GetValue(item, null);
                    chart.DataLeft = MyConvert.ToDouble(value.ToString("f2"));
                }
                else if ("rcost" == _dataLeft.ValueBindName.ToLower())
                {
                    //费用金额
                    double value = (double)t.GetProperty(_dataLeft.ValueBindName).GetValue(item, null);
                    // Same two-decimal rounding as rcpc; the cast needs the property to be a
                    // double.
                    chart.DataLeft = MyConvert.ToDouble(value.ToString("f2"));
                }
                else
                {
                    // Any other property is stored as its boxed value, unchanged, for the series
                    // binding to plot.
                    chart.DataLeft = t.GetProperty(_dataLeft.ValueBindName).GetValue(item, null);
                }

                _dataSource.Add(chart);
            }
            #endregion
        }

        /// <summary>
        /// 获取图表所显示的坐标数据
        /// </summary>
        /// <param name="_dataLeft"></param>
        /// <param name="_dataRight"></param>
        private void InitData(ChartViewHelper _dataLeft, ChartViewHelper _dataRight)
        {
            #region 数据初始化
            //对图表显示数据按照时间进行排序
            _dataLeft.Data.Sort(delegate(MReportDay x, MReportDay y)
                {
                    return x.RDateTime.CompareTo(y.RDateTime);
                });

            _dataRight.Data.Sort(delegate(MReportDay x, MReportDay y)
                {
                    return x.RDateTime.CompareTo(y.RDateTime);
                });

            // A new list is built for each call; both inputs were sorted in place above, so rows
            // are paired by date order.
            _dataSource = new List<ChartDataHelper>();

            var t = typeof(MReportDay);

            // Points are paired by position: entry j of the right list lands on the date of entry
            // j of the left list. The right list must therefore hold at least as many rows as the
            // left one, or the index throws; right rows beyond the left count are not used.
            for (int i = _dataLeft.Data.Count, j = 0; j < i; j++)
            {
                var chart = new ChartDataHelper();
                // Only the left rows supply the category date for each point.
                chart.RDateTime = _dataLeft.Data[j].RDateTime;

                //根据不同类型数据按需求进行数据处理
                if ("rctr" == _dataLeft.ValueBindName.ToLower())
                {
                    //点击被过滤率
                    long valueLeft = (long)t.GetProperty(_dataLeft.ValueBindName).GetValue(_dataLeft.Data[j], null);
                    chart.DataLeft = MyTools.ConvertCtrToPer(valueLeft);
                }
                else if ("rcpc" == _dataLeft.ValueBindName.ToLower())
                {
                    //平均点击价格
                    double valueLeft = (double)t.GetProperty(_dataLeft.ValueBindName).GetValue(_dataLeft.Data[j], null);
                    chart.DataLeft = MyConvert.ToDouble(valueLeft.ToString("f2"));
                }
                else if ("rcost" == _dataLeft.ValueBindName.ToLower())
                {
                    //费用金额
                    double valueLeft = (double)t.GetProperty(_dataLeft.ValueBindName).GetValue(_dataLeft.Data[j], null);
                    chart.DataLeft = MyConvert.ToDouble(valueLeft.ToString("f2"));
                }
                else
                {
                    chart.DataLeft = t.GetProperty(_dataLeft.ValueBindName).GetValue(_dataLeft.Data[j], null);
                }

                //根据不同类型数据按需求进行数据处理
                if ("rctr" == _dataRight.ValueBindName.ToLower())
                {
                    //点击被过滤率
                    long valueRight = (long)t.GetProperty(_dataRight.ValueBindName).GetValue(_dataRight.Data[j], null);
                    // The right value follows the same rules as the left one, but is keyed on the
                    // right series' own ValueBindName.
                    chart.DataRight = MyTools.ConvertCtrToPer(valueRight);
                }
                else if ("rcpc" == _dataRight.ValueBindName.ToLower())
                {
                    //平均点击价格
                    double valueRight = (double)t.GetProperty(_dataRight.ValueBindName).GetValue(_dataRight.Data[j], null);
                    chart.DataRight = MyConvert.ToDouble(valueRight.ToString("f2"));
                }
                else if ("rcost" == _dataRight.ValueBindName.ToLower())
                {
                    //费用金额
                    double valueRight = (double)t.GetProperty(_dataRight.ValueBindName).GetValue(_dataRight.Data[j], null);
                    chart.DataRight = MyConvert.ToDouble(valueRight.ToString("f2"));
                }
                else
                {
                    chart.DataRight = t.GetProperty(_dataRight.ValueBindName).GetValue(_dataRight.Data[j], null);
                }
                // One ChartDataHelper per left row carries both values, so a single ItemsSource
                // feeds both line series.
                _dataSource.Add(chart);
            }
            #endregion
        }

        /// <summary>
        /// 水平轴配置
        /// </summary>
        /// <param name="maxcount">数据量</param>
        private void InitHorizontalAxis(int maxcount)
        {
            this.horizontalAxis.Visibility = System.Windows.Visibility.Visible;
            // Rounds the step up so that about twelve labels appear at most: 30 points give 30 /
            // 12 = 2 with remainder 6, so a step of 3; 24 points divide evenly into a step of 2.
            if (maxcount > 12)
            {
                int i = maxcount % 12 == 0 ? maxcount / 12 : maxcount / 12 + 1;
                this.horizontalAxis.MajorTickInterval = i;
            }
            else
            {
                this.horizontalAxis.MajorTickInterval = 1;
            }
            // No automatic label fitting is applied, so the step chosen above is what keeps labels
            // apart.
            this.horizontalAxis.LabelFitMode = AxisLabelFitMode.None;
        }

        /// <summary>
        /// 图表控件信息清理
        /// </summary>
        public void ClearControl()
        {
            //左侧线条提示配置
            this.LeftStackPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.RightStackPanel.Visibility = System.Windows.Visibility.Collapsed;

            //左边轴标签线条模板信息清理
            this.LeftLineSeries.Visibility = System.Windows.Visibility.Collapsed;
            // The marker template is removed, but an existing info template is swapped for an
            // empty, collapsed, transparent panel, so the series adds no text to the trackball
            // box.
            this.LeftLineSeries.TrackBallTemplate = null;
            if (this.LeftLineSeries.TrackBallInfoTemplate != null)
            {
                DataTemplate dataTemplate = new DataTemplate();
                FrameworkElementFactory parent = new FrameworkElementFactory(typeof(StackPanel));
                parent.SetValue(Panel.BackgroundProperty, Brushes.Transparent);
                parent.SetValue(System.Windows.UIElement.VisibilityProperty, Visibility.Collapsed);
                dataTemplate.VisualTree = parent;
                this.LeftLineSeries.TrackBallInfoTemplate = dataTemplate;
            }
            // The series has no axis until InitLineSeries has run once, hence the null check.
            if (this.LeftLineSeries.VerticalAxis != null)
            {
                this.LeftLineSeries.VerticalAxis.Visibility = System.Windows.Visibility.Collapsed;
            }
            // Detaching ItemsSource removes the old points from the series.
            this.LeftLineSeries.ItemsSource = null;

            //右边轴标签线条模板信息清理
            this.RightLineSeries.Visibility = System.Windows.Visibility.Collapsed;
            this.RightLineSeries.TrackBallTemplate = null;
            if (this.RightLineSeries.TrackBallInfoTemplate != null)
            {
                DataTemplate dataTemplate = new DataTemplate();
                FrameworkElementFactory parent = new FrameworkElementFactory(typeof(StackPanel));
                parent.SetValue(Panel.BackgroundProperty, Brushes.Transparent);
                parent.SetValue(System.Windows.UIElement.VisibilityProperty, Visibility.Collapsed);
                dataTemplate.VisualTree = parent;
                this.RightLineSeries.TrackBallInfoTemplate = dataTemplate;
            }
            if (this.RightLineSeries.VerticalAxis != null)
            {
                this.RightLineSeries.VerticalAxis.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The right series is reset the same way even when only one series will be shown next.
            this.RightLineSeries.ItemsSource = null;

            //水平轴标签配置清理
            this.horizontalAxis.MajorTickInterval = 1;
            this.horizontalAxis.Visibility = System.Windows.Visibility.Collapsed;

            //数据清理
            this._dataLeft = null;
            this._dataRight = null;
            // The fields stay null until SetDisplay fills them again, so InitData and the axis
            // helpers must follow a clear, not run on its own data from before it.
            this._dataSource = null;
        }

        /// <summary>
        /// 设置图表控件展示方式，根据数据设置该图表Y轴单位或者记录量
        /// </summary>
        /// <param name="viewDataL">图表数据</param>
        public void SetDisplay(ChartViewHelper viewDataL)
        {
            // The order matters. ClearControl resets the panels and series first. AddLeftSeries
            // builds the series axis that SetLocationLeft copies from. InitData must fill
            // _dataSource before SetLocationLeft binds it.
            try
            {
                //信息清理
                this.ClearControl();

                //添加第一个图表数据控件信息
                this.AddLeftSeries("DataLeft", viewDataL.ValueMeaasge, viewDataL.ValueUnit, viewDataL.Maximum, viewDataL.Color);
                // Kept so the field matches what is drawn; InitData reads the rows through it.
                this._dataLeft = viewDataL;

                //数据源信息初始化
                this.InitData(this._dataLeft);

                //水平轴设置
                this.InitHorizontalAxis(viewDataL.Data.Count);

                //左纵坐标设置
                this.SetLocationLeft(viewDataL);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 设置图表控件展示方式，根据数据设置该图表Y轴单位或者记录量
        /// </summary>
        /// <param name="viewDataL">第一个图表数据</param>
        /// <param name="viewDataR">第二个图表数据</param>
        public void SetDisplay(ChartViewHelper viewDataL, ChartViewHelper viewDataR)
        {
            // Same sequence as the single-series overload; the left rows supply the dates, while
            // the right series' row count sets the label spacing.
            try
            {
                //信息清理
                this.ClearControl();

                //添加第一个图表数据控件信息
                this.AddLeftSeries("DataLeft", viewDataL.ValueMeaasge, viewDataL.ValueUnit, viewDataL.Maximum, viewDataL.Color);
                //添加第二个图表数据控件信息
                this.AddRightSeries("DataRight", viewDataR.ValueMeaasge, viewDataR.ValueUnit, viewDataR.Maximum, viewDataR.Color);
                this._dataLeft = viewDataL;
                this._dataRight = viewDataR;

                //数据源信息初始化
                this.InitData(this._dataLeft, this._dataRight);

                //水平轴设置
                this.InitHorizontalAxis(viewDataR.Data.Count);

                //纵坐标设置
                this.SetLocationLeft(viewDataL);
                // The right series keeps its own axis, docked on the right, instead of sharing
                // verticalAxis.
                this.SetLocationRight(viewDataR);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 左纵坐标设置
        /// </summary>
        /// <param name="viewData">图表数据</param>
        private void SetLocationLeft(ChartViewHelper viewData)
        {
            // Binds the freshly built _dataSource, so InitData must already have run.
            this.LeftLineSeries.ItemsSource = this._dataSource;
            this.LeftLineSeries.Visibility = System.Windows.Visibility.Visible;
            this.verticalAxis.Visibility = System.Windows.Visibility.Visible;
            this.verticalAxis.HorizontalLocation = AxisHorizontalLocation.Left;
            // The cast holds because InitLineSeries always assigns a new LinearAxis. Copying step,
            // maximum, brush and title lets the chart's main axis on the left stand in for the
            // left series' own axis, which stays collapsed.
            this.verticalAxis.MajorStep = ((LinearAxis)this.LeftLineSeries.VerticalAxis).MajorStep;
            this.verticalAxis.Maximum = ((LinearAxis)this.LeftLineSeries.VerticalAxis).Maximum;
            this.verticalAxis.ElementBrush = ((LinearAxis)this.LeftLineSeries.VerticalAxis).ElementBrush;
            this.verticalAxis.Title = ((LinearAxis)this.LeftLineSeries.VerticalAxis).Title;
        }

        /// <summary>
        /// 右纵坐标设置
        /// </summary>
        /// <param name="viewData">图表数据</param>
        private void SetLocationRight(ChartViewHelper viewData)
        {
            this.RightLineSeries.ItemsSource = this._dataSource;
            RightLineSeries.Visibility = System.Windows.Visibility.Visible;
            // The axis built in InitLineSeries starts collapsed; here it is made visible and
            // placed at the right edge.
            this.RightLineSeries.VerticalAxis.Visibility = System.Windows.Visibility.Visible;
            this.RightLineSeries.VerticalAxis.HorizontalLocation = AxisHorizontalLocation.Right;
        }

        /// <summary>
        /// 纵坐标设置
        /// </summary>
        /// <param name="Axis">纵坐标配置</param>
        /// <param name="max">数据量</param>
        private void SetVerticalAxis(LinearAxis Axis, long max)
        {
            // Every axis starts at zero whatever the data holds.
            Axis.Minimum = 0;

            if (max < 6)
            {
                // Maxima below 6 get a fixed range of 0 to 10 in steps of 5.
                Axis.MajorStep = 5;
                Axis.Maximum = 10;
            }
            else if (max < 30)
            {
                Axis.MajorStep = 5;
                // Rounds max down to a multiple of 5, adds one step to cover it and one more as
                // headroom: max 17 gives (3 + 1) * 5 + 5 = 25.
                Axis.Maximum = (max / 5 + 1) * 5 + 5;
            }
            else if (max >= 30)
            {
                // For 30 and above the axis gets six steps plus one of headroom. i is max / 6
                // rounded up, and j is i / 5 rounded up, so the step is a multiple of 5. For max
                // 100: i = 17, j = 4, step 20, Maximum 20 * 6 + 20 = 140. For max 30: i = 5, j =
                // 1, step 5, Maximum 35.
                long i = max % 6 == 0 ? max / 6 : max / 6 + 1;
                long j = i % 5 == 0 ? i / 5 : i / 5 + 1;
                Axis.MajorStep = j * 5;
                Axis.Maximum = j * 5 * 6 + j * 5;
            }
        }

        /// <summary>
        /// 添加左边图标
        /// </summary>
        /// <param name="valueModelName"></param>
        /// <param name="valueMeaasge"></param>
        /// <param name="valueUnit"></param>
        /// <param name="maximum"></param>
        /// <param name="color"></param>
        public void AddLeftSeries(string valueModelName, string valueMeaasge, string valueUnit, long maximum, Brush color)
        {
            // The legend entry and the line share colour, message and unit, so they match on
            // screen.
            InitStack(LeftStackPanel, valueMeaasge, valueUnit, color);
            InitLineSeries(LeftLineSeries, valueModelName, valueMeaasge, valueUnit, maximum, color);
        }

        /// <summary>
        /// 添加右边图标
        /// </summary>
        /// <param name="valueModelName"></param>
        /// <param name="valueMeaasge"></param>
        /// <param name="valueUnit"></param>
        /// <param name="maximum"></param>
        /// <param name="color"></param>
        public void AddRightSeries(string valueModelName, string valueMeaasge, string valueUnit, long maximum, Brush color)
        {
            InitStack(RightStackPanel, valueMeaasge, valueUnit, color);
            // Mirrors AddLeftSeries for the right panel and series.
            InitLineSeries(RightLineSeries, valueModelName, valueMeaasge, valueUnit, maximum, color);
        }

        /// <summary>
        /// 图表设置
        /// </summary>
        /// <param name="ls"></param>
        /// <param name="valueModelName"></param>
        /// <param name="valueMeaasge"></param>
        /// <param name="valueUnit"></param>
        /// <param name="maximum"></param>
        /// <param name="color"></param>
        private void InitLineSeries(LineSeries ls, string valueModelName, string valueMeaasge, string valueUnit, long maximum, Brush color)
        {
            // valueModelName names a property of the ChartDataHelper items, DataLeft or DataRight
            // as SetDisplay passes them, not a property of MReportDay.
            ls.ValueBinding = new PropertyNameDataPointBinding()
            {
                PropertyName = valueModelName
            };
            ls.Stroke = color;
            // Both series take RDateTime as their category, which is what lets them share one date
            // axis.
            ls.CategoryBinding = new PropertyNameDataPointBinding
            {
                PropertyName = "RDateTime"
            };

            DataTemplate ellipseDataTemplate = new DataTemplate();
            FrameworkElementFactory circle = new FrameworkElementFactory(typeof(Ellipse));
            // Trackball marker: a 10 by 10 white circle with a 2-pixel outline in the series
            // colour.
            circle.SetValue(Ellipse.HeightProperty, (double)10);
            circle.SetValue(Ellipse.WidthProperty, (double)10);
            circle.SetValue(Ellipse.StrokeProperty, color);
            circle.SetValue(Ellipse.StrokeThicknessProperty, (double)2);
            circle.SetValue(Ellipse.FillProperty, Brushes.White);

            ellipseDataTemplate.VisualTree = circle;
            ls.TrackBallTemplate = ellipseDataTemplate;

            DataTemplate detailedInfoTrackBallTemplate = new DataTemplate();
            FrameworkElementFactory parent = new FrameworkElementFactory(typeof(StackPanel));
            parent.SetValue(Panel.BackgroundProperty, Brushes.Transparent);
            FrameworkElementFactory textBlock = new FrameworkElementFactory(typeof(TextBlock));
            Binding binding = new Binding();
            binding.Path = new PropertyPath("DataPoint.Value");
            // Message and unit wrap the hovered value: message "Cost", unit "yuan" and value 12.5
            // display as "Cost: 12.5yuan".
            binding.StringFormat = valueMeaasge + ": {0}" + valueUnit;
            textBlock.SetValue(TextBlock.TextProperty, binding);
            textBlock.SetValue(TextBlock.ForegroundProperty, color);
            parent.AppendChild(textBlock);
            detailedInfoTrackBallTemplate.VisualTree = parent;
            ls.TrackBallInfoTemplate = detailedInfoTrackBallTemplate;

            // Each call gives the series a fresh, collapsed axis; SetVerticalAxis sets its range
            // from maximum, and SetLocationLeft or SetLocationRight decide how it is shown.
            ls.VerticalAxis = new LinearAxis();
            ls.VerticalAxis.ElementBrush = color;
            ls.VerticalAxis.LineStroke = color;
            ls.VerticalAxis.Visibility = System.Windows.Visibility.Collapsed;
            this.SetVerticalAxis((LinearAxis)ls.VerticalAxis, maximum);
        }

        /// <summary>
        /// 线条说明设置
        /// </summary>
        /// <param name="sp">线条位置承载</param>
        /// <param name="valueMeaasge">数据提示值</param>
        /// <param name="valueUnit">数据单位</param>
        /// <param name="color">线条颜色</param>
        private void InitStack(StackPanel sp, string valueMeaasge, string valueUnit, Brush color)
        {
            sp.Orientation = System.Windows.Controls.Orientation.Horizontal;
            sp.Margin = new Thickness(0, 0, 10, 0);
            // A 20 by 12 box with a horizontal stroke at mid-height, y = 6, draws the legend
            // swatch in the line colour.
            Line line = new Line();
            line.Width = 20;
            line.Height = 12;
            line.X1 = 0;
            line.Y1 = 6;
            line.X2 = 20;
            line.Y2 = 6;
            line.Stroke = color;
            line.Margin = new Thickness(0, 0, 5, 0);
            line.StrokeThickness = 2;

            TextBlock txt = new TextBlock();
            // The label shows the message followed by the unit in parentheses, such as
            // "Cost(yuan)".
            txt.Text = string.Format("{0}({1})", valueMeaasge, valueUnit);
            txt.TextWrapping = TextWrapping.Wrap;

            // Clearing first keeps repeated SetDisplay calls from piling up legend entries.
            sp.Children.Clear();
            sp.Children.Add(line);
            sp.Children.Add(txt);
            sp.Visibility = System.Windows.Visibility.Visible;
        }

    }
}
