/*
 * Implements one row of an editable search-template list: a column combo, a comparison-sign combo
 * and a value area that is rebuilt for the chosen column's filter type (check list, number box,
 * multi-line text box or region picker). A saved MSearchTemplateCondition is read while the row is
 * built, and its serialized List<SqlWhere> is unpacked to pre-fill the editor. ConvertWheres later
 * writes the editor state back into the same nested shape. The owner supplies three callbacks for
 * add, delete and click, assigns SNo for the row label, and toggles IsSelected to swap between the
 * editing panel and a read-only summary line. The editor controls kept in fields, together with
 * _filterSource, are the shared state that GetDisplayValue and ConvertWheres read current values
 * from.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.BidKeyword.Search;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.RegionSelectComboBox;
using Pro.BidQH360.Client.ExControls.UserControls.Filter;
using Pro.BidQH360.DBFactory.Model.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.BidQH360.BidManager.Enum;
using Pro.Common;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidQH360.Client.Controls.TemplateSearch
{
    public partial class MySearchControlItem : UserControl
    {
        /// <summary>
        /// Owner callbacks: _addSearchItem runs from the add button, _delSearchItem from the delete
        /// button with this row, and _refreshRightStatus on mouse-down with this row's SNo. Each
        /// may be null, and every call site uses ?.Invoke.
        /// </summary>
        private Action _addSearchItem;
        private Action<int> _refreshRightStatus;
        private Action<MySearchControlItem> _delSearchItem;
        /// <summary>
        /// Condition being edited. The editor pre-fill methods read values out of it, and
        /// ConvertWheres writes into it and hands it out. InitControl replaces it with a fresh
        /// instance once the initial column selection has been applied.
        /// </summary>
        private MSearchTemplateCondition _condition;
        private int _serialNo;
        /// <summary>
        /// Starts true in both constructors. It is set directly on the field, so the setter's
        /// refresh does not run during construction and the initial panel visibility comes from the
        /// markup.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// The collection bound to the current check list box. The check boxes toggle its
        /// FilterItem.Check flags through a two-way binding, so reading it gives the user's current
        /// ticks. It is null when the list was built from a null source.
        /// </summary>
        private object _filterSource;
        /// <summary>
        /// Editors for the digit, text and region filter types. Each is created on first use and
        /// reused afterwards, with its content overwritten whenever that filter type is shown
        /// again. Once created it stays non-null even after the row switches to another type.
        /// </summary>
        private TextBox _digitTextBox;
        private RichTextBox _textRichTextBox;
        private RegionSelectComboBoxControl _regionComboBox;

        /// <summary>
        /// Every assignment relabels the row, even with an unchanged value; e.g. SNo = 3 shows "3."
        /// in both the editing and summary index labels.
        /// </summary>
        public int SNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _serialNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _serialNo = value;
                RefreshIndex();
            }
        }

        /// <summary>
        /// Only a real change calls RefreshSelectedState, so assigning the current value does
        /// nothing.
        /// </summary>
        public bool IsSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _isSelected;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RefreshSelectedState();
                }
            }
        }

        /// <summary>
        /// Creates a row for a new condition. _condition is still null at this point, so the row
        /// always starts from an empty MSearchTemplateCondition. InitializeComponent must run
        /// before InitControl because InitControl wires and fills the named controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MySearchControlItem(Action<int> refreshRightStatus, Action addSearchItem,
            Action<MySearchControlItem> delSearchItem)
        {
            _isSelected = true;
            InitializeComponent();
            if (_condition == null)
            {
                _condition = new MSearchTemplateCondition();
            }

            _addSearchItem = addSearchItem;
            _delSearchItem = delSearchItem;
            _refreshRightStatus = refreshRightStatus;
            InitControl();
        }

        /// <summary>
        /// Creates a row from an existing condition, and a null condition is treated like a new,
        /// empty one. The passed reference is stored as-is until InitControl replaces the field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MySearchControlItem(
            MSearchTemplateCondition condition,
            Action<int> refreshRightStatus,
            Action addSearchItem,
            Action<MySearchControlItem> delSearchItem)
        {
            _isSelected = true;
            InitializeComponent();
            if (condition == null)
            {
                _condition = new MSearchTemplateCondition();
            }
            else
            {
                _condition = condition;
            }

            _addSearchItem = addSearchItem;
            _delSearchItem = delSearchItem;
            _refreshRightStatus = refreshRightStatus;
            InitControl();
        }

        /// <summary>
        /// Wires the buttons and the row click, fills the column combo and selects the column
        /// stored in _condition. That selection runs ComboBoxColumns_SelectionChanged, which
        /// pre-fills the value editor from the stored condition. Only after this is _condition
        /// swapped for a fresh instance, so the pre-fill still sees the saved values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitControl()
        {
            if (_condition == null)
            {
                return;
            }

            Button_Add.Click += ButtonAdd_Click;
            Button_Delete.Click += ButtonDelete_Click;
            // Added without handledEventsToo, so mouse-downs that a child control has already
            // marked handled do not reach Item_MouseDown.
            AddHandler(MouseDownEvent, new RoutedEventHandler(Item_MouseDown));
            List<SearchTypeModel> seachTypeModelList = SearchTemplateManager.CreateNewSearchTypeModels();
            // For the first column the handler is attached before the source, so any selection the
            // combo makes when its source is assigned reaches the handler. For other columns the
            // source goes in first, and the matching index is then selected explicitly, which
            // raises SelectionChanged.
            if (_condition.SearchType == seachTypeModelList[0].SearchType)
            {
                ComboBox_columns.SelectionChanged += ComboBoxColumns_SelectionChanged;
                ComboBox_columns.ItemsSource = seachTypeModelList;
            }
            else
            {
                ComboBox_columns.ItemsSource = seachTypeModelList;
                ComboBox_columns.SelectionChanged += ComboBoxColumns_SelectionChanged;
                int num = seachTypeModelList.FindIndex(new Predicate<SearchTypeModel>(IsCurrentSearchType));
                // A stored column that is not in the list leaves the combo unselected and returns
                // before the reset below, so _condition keeps the passed-in object.
                if (num == -1)
                {
                    return;
                }

                ComboBox_columns.SelectedIndex = num;
            }

            // From here on, later column changes and ConvertWheres work on this empty condition
            // rather than on the one passed to the constructor.
            _condition = new MSearchTemplateCondition();
        }

        /// <summary>
        /// Reports this row's SNo to the owner on any mouse-down that reaches the row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Item_MouseDown(object sender, RoutedEventArgs e)
        {
            _refreshRightStatus?.Invoke(SNo);
        }

        /// <summary>
        /// Runs on every column change. It records the column type in _condition, loads the
        /// comparison signs valid for that type, and reselects the sign stored in _condition if
        /// that sign is offered. It then rebuilds the value editor; when the stored sign is not
        /// offered, this method selects no sign.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComboBoxColumns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SearchTypeModel searchTypeModel = ComboBox_columns.SelectedItem as SearchTypeModel;
            if (searchTypeModel == null)
            {
                return;
            }

            _condition.SearchType = searchTypeModel.SearchType;
            List<FilterSignModel> getCreateFilterSignModelMethod = SearchTemplateManager.GetCreateFilterSignModelMethod(searchTypeModel.SearchType);
            ComboBox_where.ItemsSource = getCreateFilterSignModelMethod;
            int num = getCreateFilterSignModelMethod.FindIndex(new Predicate<FilterSignModel>(IsCurrentSearchSign));
            if (num != -1)
            {
                ComboBox_where.SelectedIndex = num;
            }

            // Editor content is read from _condition, so on the first selection the editor shows
            // the stored values.
            ShowFilterContent(searchTypeModel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            _delSearchItem?.Invoke(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            _addSearchItem?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshIndex()
        {
            Label displayIndex = DisplayIndex;
            Label labelIndex = Label_Index;
            object content = SNo + ".";
            object content2 = content;
            labelIndex.Content = content;
            displayIndex.Content = content2;
        }

        /// <summary>
        /// Switches between the editor panel (selected) and a one-line summary (unselected). The
        /// summary is built from the selected column, the sign and the current editor value. If
        /// either combo has no selection, the panels still switch, but the summary labels keep
        /// their previous text and the background is not set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshSelectedState()
        {
            BrushConverter brushConverter = new BrushConverter();
            if (!IsSelected)
            {
                OptionPanel.Visibility = Visibility.Collapsed;
                DisplayPanel.Visibility = Visibility.Visible;
                SearchTypeModel searchTypeModel = ComboBox_columns.SelectedItem as SearchTypeModel;
                if (searchTypeModel == null)
                {
                    return;
                }

                FilterSignModel filterSignModel = ComboBox_where.SelectedItem as FilterSignModel;
                if (filterSignModel == null)
                {
                    return;
                }

                DisplayName.Content = searchTypeModel.SearchType.GetAttachBinderData();
                DisplayWhere.Content = filterSignModel.FilterSign.GetAttachBinderData();
                DisplayValue.Text = GetDisplayValue(searchTypeModel.FilterType);
                // An empty value clears the tooltip so no blank tip appears; otherwise the tooltip
                // repeats the full value text.
                if (DisplayValue.Text == string.Empty)
                {
                    DisplayValue.ToolTip = null;
                }
                else
                {
                    DisplayValue.ToolTip = DisplayValue.Text;
                }

                Brush background = (Brush)brushConverter.ConvertFromString("#F9F9F9");
                MyPanel.Background = background;
            }
            else
            {
                OptionPanel.Visibility = Visibility.Visible;
                DisplayPanel.Visibility = Visibility.Collapsed;
                Brush background2 = (Brush)brushConverter.ConvertFromString("#FFF9F9F9");
                MyPanel.Background = background2;
            }
        }

        /// <summary>
        /// Maps a state code to the add and delete buttons: 0 hides both, 1 shows both, 2 shows
        /// delete only, and 3 shows add only. Any other value leaves both buttons as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetButtonVisibility(int state)
        {
            switch (state)
            {
                case 0:
                    Button_Add.Visibility = Visibility.Collapsed;
                    Button_Delete.Visibility = Visibility.Collapsed;
                    break;
                case 1:
                    Button_Add.Visibility = Visibility.Visible;
                    Button_Delete.Visibility = Visibility.Visible;
                    break;
                case 2:
                    Button_Add.Visibility = Visibility.Collapsed;
                    Button_Delete.Visibility = Visibility.Visible;
                    break;
                case 3:
                    Button_Add.Visibility = Visibility.Visible;
                    Button_Delete.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Builds the summary text for the given filter type from the live editor controls, not
        /// from _condition. The enum-digit types and any type without an editor give an empty
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetDisplayValue(FilterEnum filterType)
        {
            string result = string.Empty;
            switch (filterType)
            {
                // Ticked item texts are joined with a full-width comma and the trailing comma is
                // removed; e.g. ticked A and C gives "A，C，" and then "A，C". No ticks, or no list,
                // gives an empty string.
                case FilterEnum.EnumFilter:
                    if (!(_filterSource is ObservableCollection<FilterItem> observableCollection))
                    {
                        return result;
                    }

                    foreach (FilterItem filterItem in observableCollection)
                    {
                        if (filterItem.Check)
                        {
                            result += filterItem.Text + "，";
                        }
                    }

                    result = ((result.Length <= 0) ? string.Empty : result.Remove(result.Length - 1, 1));
                    break;
                case FilterEnum.DigitFilter:
                    // Only a parseable, non-negative number is shown, formatted with
                    // UIConstant.ToStringDoublePoints2. A missing box, blank or non-numeric text,
                    // or a negative number all show "0".
                    if (_digitTextBox != null && double.TryParse(_digitTextBox.Text.Trim(), out double result2) && result2 >= 0.0)
                    {
                        result = result2.ToString(UIConstant.ToStringDoublePoints2);
                    }
                    else
                    {
                        result = "0";
                    }

                    break;
                case FilterEnum.TextFilter:
                    {
                        if (_textRichTextBox == null)
                            return string.Empty;

                        TextRange textRange =
                            new TextRange(_textRichTextBox.Document.ContentStart, _textRichTextBox.Document.ContentEnd);
                        // Each line becomes one entry. When the document text ends with a line
                        // break, as RichTextBox text normally does, the split yields a trailing
                        // empty entry, the join ends in "，", and that last character is dropped;
                        // e.g. "a\r\nb\r\n" gives "a，b，" and then "a，b".
                        string[] array = textRange.Text.Split(new[] { "\r\n" }, StringSplitOptions.None);
                        if (array == null)
                        {
                            return string.Empty;
                        }

                        result = string.Join<string>("，", array);
                        result = ((result.Length <= 0) ? result : result.Remove(result.Length - 1, 1));
                        break;
                    }
                case FilterEnum.RegionFilter:
                    {
                        if (_regionComboBox == null)
                            return string.Empty;

                        // The region control supplies its own display text for the regions it has
                        // selected.
                        result = _regionComboBox.GetSelRegionText();
                        break;
                    }
                case FilterEnum.EnumDigitFilter:
                    break;
                case FilterEnum.EnumDigitFilterEx:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the value area for the column's filter type. Clearing happens inside each Show
        /// method, so the two enum-digit types leave whatever editor was already shown in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowFilterContent(SearchTypeModel model)
        {
            switch (model.FilterType)
            {
                case FilterEnum.EnumFilter:
                    ShowEnumFilter(model.SearchType);
                    break;
                case FilterEnum.DigitFilter:
                    ShowDigitFilter();
                    break;
                case FilterEnum.TextFilter:
                    ShowTextFilter();
                    break;
                case FilterEnum.RegionFilter:
                    ShowRegionFilter();
                    break;
                case FilterEnum.EnumDigitFilter:
                    break;
                case FilterEnum.EnumDigitFilterEx:
                    break;
            }
        }

        /// <summary>
        /// Returns the single reused rich text box, creating and styling it on the first call. It
        /// then replaces the whole document with the given values, one per line; e.g. ["x","y"]
        /// becomes "x\r\ny".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RichTextBox CreateTextRichTextBox(List<string> list)
        {
            if (_textRichTextBox == null)
            {
                _textRichTextBox = new RichTextBox();
                _textRichTextBox.HorizontalAlignment = HorizontalAlignment.Left;
                _textRichTextBox.Height = 80.0;
                _textRichTextBox.Width = 150.0;
                _textRichTextBox.VerticalAlignment = VerticalAlignment.Center;
                _textRichTextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                _textRichTextBox.Document.LineHeight = 1.0;
                BrushConverter brushConverter = new BrushConverter();
                if (brushConverter.ConvertFromString("#DDDDDD") is Brush borderBrush)
                {
                    _textRichTextBox.BorderBrush = borderBrush;
                }
            }

            // Clearing the blocks first stops the new values from being appended after the ones
            // from an earlier show.
            _textRichTextBox.Document.Blocks.Clear();
            _textRichTextBox.AppendText(string.Join("\r\n", list));
            return _textRichTextBox;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowTextFilter()
        {
            StackPanelContent.Children.Clear();
            RichTextBox child = CreateTextRichTextBox(GetTextConditions());
            StackPanelContent.Children.Add(child);
        }

        /// <summary>
        /// Flattens the stored condition into plain strings for the text editor. The stored form is
        /// a list of outer SqlWhere entries whose Wheres hold the actual values, as written by
        /// ConvertWheres, and null Wheres or Values are skipped. Another condition type, another
        /// shape or an exception each give an empty list, and the exception is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetTextConditions()
        {
            try
            {
                if (_condition == null)
                    return new List<string>();

                object obj2 = _condition.DeserializeCondition();
                // Both tests must pass: the condition must be a search condition and must
                // deserialize to something, otherwise the editor starts empty.
                if (_condition.ConditionType != EConditionType.SearchCondition || obj2 == null)
                {
                    return new List<string>();
                }

                if (!(obj2 is List<SqlWhere> list) || list.Count <= 0)
                {
                    return new List<string>();
                }

                List<string> list2 = new List<string>();
                foreach (SqlWhere sqlWhere in list)
                {
                    if (sqlWhere.Wheres == null)
                    {
                        continue;
                    }

                    foreach (SqlWhere sqlWhere2 in sqlWhere.Wheres)
                    {
                        if (sqlWhere2.Value == null)
                        {
                            continue;
                        }

                        list2.Add(sqlWhere2.Value.ToString());
                    }
                }

                return list2;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Controls.Print.Error("Xd39TI", ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// Returns the reused number box, created on the first call, with its text set to the
        /// stored value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TextBox CreateDigitTextBox(string id)
        {
            if (_digitTextBox == null)
            {
                _digitTextBox = new TextBox();
                _digitTextBox.HorizontalAlignment = HorizontalAlignment.Left;
                _digitTextBox.Height = 25.0;
                _digitTextBox.Width = 150.0;
                _digitTextBox.VerticalAlignment = VerticalAlignment.Center;
            }

            _digitTextBox.Text = id;
            return _digitTextBox;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowDigitFilter()
        {
            StackPanelContent.Children.Clear();
            TextBox child = CreateDigitTextBox(GetDigitCondition());
            StackPanelContent.Children.Add(child);
        }

        /// <summary>
        /// Reads only the first inner value of the first outer entry, since a number filter needs a
        /// single value. Anything missing along that path gives an empty string, and so an empty
        /// box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetDigitCondition()
        {
            try
            {
                if (_condition == null)
                    return string.Empty;

                object obj2 = _condition.DeserializeCondition();
                if (_condition.ConditionType != EConditionType.SearchCondition || obj2 == null)
                {
                    return string.Empty;
                }

                if (!(obj2 is List<SqlWhere> list) || list.Count <= 0)
                {
                    return string.Empty;
                }

                if (list.Count <= 0 || list[0].Wheres == null || list[0].Wheres.Count <= 0 || list[0].Wheres[0].Value == null)
                {
                    return string.Empty;
                }

                return list[0].Wheres[0].Value.ToString();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Controls.Print.Error("可IogaUUft9H3b4Fkvc", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a check list in code. The list template is a Border that holds the item
        /// StackPanel directly, item containers are bare ContentPresenters, and each item renders
        /// as a CheckBox bound two-way to Check, with Text as its content. The source is also
        /// stored in _filterSource so later reads see the ticks. On an exception it returns an
        /// empty list box and leaves _filterSource unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ListBox CreateCheckListBox(IEnumerable source)
        {
            try
            {
                ListBox lbox = new ListBox();
                lbox.HorizontalAlignment = HorizontalAlignment.Left;
                BrushConverter brushConverter = new BrushConverter();
                lbox.Background = (Brush)brushConverter.ConvertFromString("#FFF9F9F9");
                lbox.BorderThickness = new Thickness(0.0);
                lbox.MaxHeight = 150.0;
                // Re-raises each wheel movement as a MouseWheel event from the list box with the
                // same delta, so it bubbles to the list's ancestors. The template has no
                // ScrollViewer of its own, and MaxHeight caps the list at 150.
                lbox.PreviewMouseWheel += delegate (object sender, MouseWheelEventArgs e)
                {
                    MouseWheelEventArgs mouseWheelEventArgs = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                    {
                        RoutedEvent = MouseWheelEvent,
                        Source = sender
                    };
                    lbox.RaiseEvent(mouseWheelEventArgs);
                };
                Style style = new Style(typeof(ListBox));
                ControlTemplate controlTemplate = new ControlTemplate(typeof(ListBox));
                FrameworkElementFactory frameworkElementFactory =
                    new FrameworkElementFactory(typeof(Border));
                frameworkElementFactory.SetValue(FocusableProperty, false);
                FrameworkElementFactory child =
                    new FrameworkElementFactory(typeof(StackPanel));
                // IsItemsHost makes this StackPanel the panel that receives the generated item
                // containers.
                child.SetValue(Panel.IsItemsHostProperty, true);
                frameworkElementFactory.AppendChild(child);
                controlTemplate.VisualTree = frameworkElementFactory;
                style.Setters.Add(new Setter(Control.TemplateProperty, controlTemplate));
                lbox.Style = style;
                Style style2 = new Style(typeof(ListBoxItem));
                ControlTemplate controlTemplate2 = new ControlTemplate(typeof(ListBoxItem));
                FrameworkElementFactory frameworkElementFactory2 =
                    new FrameworkElementFactory(typeof(ContentPresenter));
                frameworkElementFactory2.SetValue(FrameworkElement.VerticalAlignmentProperty,
                    VerticalAlignment.Center);
                frameworkElementFactory2.SetValue(FrameworkElement.HorizontalAlignmentProperty,
                    HorizontalAlignment.Stretch);
                controlTemplate2.VisualTree = frameworkElementFactory2;
                style2.Setters.Add(new Setter(Control.TemplateProperty, controlTemplate2));
                lbox.ItemContainerStyle = style2;
                DataTemplate dataTemplate = new DataTemplate();
                FrameworkElementFactory frameworkElementFactory3 =
                    new FrameworkElementFactory(typeof(CheckBox));
                frameworkElementFactory3.SetValue(FrameworkElement.HorizontalAlignmentProperty,
                    HorizontalAlignment.Stretch);
                frameworkElementFactory3.SetValue(FrameworkElement.VerticalAlignmentProperty,
                    VerticalAlignment.Stretch);
                // The two-way binding lets a click write back into FilterItem.Check, which
                // GetDisplayValue and ConvertWheres then read.
                frameworkElementFactory3.SetBinding(ToggleButton.IsCheckedProperty,
                    new Binding
                    {
                        Mode = BindingMode.TwoWay,
                        Path = new PropertyPath("Check")
                    });
                frameworkElementFactory3.SetBinding(ContentControl.ContentProperty, new Binding("Text"));
                dataTemplate.VisualTree = frameworkElementFactory3;
                lbox.ItemTemplate = dataTemplate;
                lbox.ItemsSource = source;
                _filterSource = source;
                return lbox;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Controls.Print.Error("LiHAwLfRm", ex);
                return new ListBox();
            }
        }

        /// <summary>
        /// Builds the check list for an enum column. The stored values are turned into ticked
        /// FilterItems and passed to the source builder for that column type. The types grouped at
        /// the end of the switch, and any type not listed, leave the source null, which gives an
        /// empty list and a null _filterSource.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowEnumFilter(ESearchType searchType)
        {
            StackPanelContent.Children.Clear();
            ListBox child = null;
            ObservableCollection<FilterItem> source = null;
            // May be null when nothing is stored or reading fails, and it is passed on unchanged
            // to the source builder.
            List<FilterItem> list = GetEnumConditions();
            switch (searchType)
            {
                case ESearchType.Device:
                    source = ColumnSearchManager.GetDeviceSource(list);
                    break;
                case ESearchType.BidStatus:
                    source = ColumnSearchManager.GetBidStatusSource(list);
                    break;
                case ESearchType.BidStatusDesc:
                    source = SearchTemplateManager.GetBidStatusDescSource(list);
                    break;
                case ESearchType.RankChange:
                    source = ColumnSearchManager.GetRankChangeSource(list);
                    break;
                case ESearchType.KeywordOnLineStatus:
                    source = ColumnSearchManager.GetKeywordOnLineStatusSource(list);
                    break;
                case ESearchType.KeywordPause:
                    source = ColumnSearchManager.GetKeywordPauseSource(list);
                    break;
                case ESearchType.KeywordStatus:
                    source = ColumnSearchManager.GetKeywordStatusSource(list);
                    break;
                case ESearchType.KeywordMathType:
                    source = ColumnSearchManager.GetKeywordMathTypeSource(list);
                    break;
                case ESearchType.RankClass:
                    source = ColumnSearchManager.GetRankClassSource(list);
                    break;
                case ESearchType.RankOnline:
                    source = ColumnSearchManager.GetRankOnlineSource(list);
                    break;
                case ESearchType.RankStatus:
                    source = ColumnSearchManager.GetRankStatusSource(list);
                    break;
                case ESearchType.PlanTraffic:
                    source = ColumnSearchManager.GetPlanTrafficSource(list);
                    break;
                case ESearchType.PlanNetworkTraffic:
                    source = ColumnSearchManager.GetPlanNetworkTrafficSource(list);
                    break;
                case ESearchType.PlanLimitStatus:
                    source = ColumnSearchManager.GetPlanLimitStatusSource(list);
                    break;
                case ESearchType.RankSchedule:
                    source = ColumnSearchManager.GetRankScheduleSource(list);
                    break;
                case ESearchType.PlanStatus:
                case ESearchType.FolderId:
                case ESearchType.RankInterval:
                case ESearchType.PlanStatusDesc:
                case ESearchType.PlanLimitStatusDesc:
                    break;
            }

            // Unlike the other editors, a fresh list box is created on every show, and
            // _filterSource is rebound to its source.
            child = CreateCheckListBox(source);
            StackPanelContent.Children.Add(child);
        }

        /// <summary>
        /// Turns the stored inner values into ticked FilterItems, converting each value to int and
        /// keeping only the first item per id; e.g. stored values 2, 2, 5 give items with Id 2 and
        /// 5. Returns null, not an empty list, when there is no usable condition or a conversion
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<FilterItem> GetEnumConditions()
        {
            try
            {
                if (_condition == null)
                    return null;

                object obj2 = _condition.DeserializeCondition();
                if (_condition.ConditionType != EConditionType.SearchCondition || obj2 == null)
                {
                    return null;
                }

                if (!(obj2 is List<SqlWhere> list) || list.Count <= 0)
                {
                    return null;
                }

                List<FilterItem> list2 = new List<FilterItem>();
                foreach (SqlWhere sqlWhere in list)
                {
                    if (sqlWhere.Wheres == null)
                    {
                        continue;
                    }

                    foreach (SqlWhere sqlWhere2 in sqlWhere.Wheres)
                    {
                        if (sqlWhere2.Value == null)
                        {
                            continue;
                        }

                        // Convert.ToInt32 throws for a non-numeric value, which ends the whole
                        // read in the catch below.
                        int id = Convert.ToInt32(sqlWhere2.Value);
                        if (list2.FindIndex(f => f.Id == id) == -1)
                        {
                            FilterItem item = new FilterItem
                            {
                                Id = id,
                                Check = true,
                                Value = sqlWhere2.Value
                            };
                            list2.Add(item);
                        }
                    }
                }

                return list2;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Controls.Print.Error("EnaTBfJU9sPREvGFE6cJ", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the reused region picker, created on the first call and reloaded with the given
        /// codes on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RegionSelectComboBoxControl CreateRegionComboBox(List<int> list)
        {
            if (_regionComboBox == null)
            {
                _regionComboBox = new RegionSelectComboBoxControl();
                _regionComboBox.Width = 150.0;
                _regionComboBox.Height = 25.0;
                _regionComboBox.HorizontalAlignment = HorizontalAlignment.Left;
                _regionComboBox.VerticalAlignment = VerticalAlignment.Center;
            }

            // Reload runs on every show, so the picker reflects the stored codes rather than picks
            // from an earlier show.
            _regionComboBox.Reload(list);
            return _regionComboBox;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowRegionFilter()
        {
            StackPanelContent.Children.Clear();
            RegionSelectComboBoxControl child = CreateRegionComboBox(GetRegionConditions());
            StackPanelContent.Children.Add(child);
        }

        /// <summary>
        /// Flattens stored inner values into int region codes, without removing duplicates. A
        /// missing condition, another shape or a failed conversion gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<int> GetRegionConditions()
        {
            try
            {
                if (_condition == null)
                    return new List<int>();

                object obj2 = _condition.DeserializeCondition();
                if (_condition.ConditionType != EConditionType.SearchCondition || obj2 == null)
                {
                    return new List<int>();
                }

                if (!(obj2 is List<SqlWhere> list) || list.Count <= 0)
                {
                    return new List<int>();
                }

                List<int> list2 = new List<int>();
                foreach (SqlWhere sqlWhere in list)
                {
                    if (sqlWhere.Wheres == null)
                    {
                        continue;
                    }

                    foreach (SqlWhere sqlWhere2 in sqlWhere.Wheres)
                    {
                        if (sqlWhere2.Value == null)
                        {
                            continue;
                        }

                        list2.Add(Convert.ToInt32(sqlWhere2.Value));
                    }
                }

                return list2;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Controls.Print.Error("TeyDkWgBT8k7664RaCtL", ex);
                return new List<int>();
            }
        }

        /// <summary>
        /// Maps the column type to the column name that ConvertWheres writes into every SqlWhere.
        /// Some types map to short literal names and others to names taken from the keyword, rule
        /// or folder base types. The rest, including any type not listed, give an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetColumnName(SearchTypeModel seltype)
        {
            string empty = string.Empty;
            switch (seltype.SearchType)
            {
                case ESearchType.DeviceKey:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.BidSection:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.BidTime:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.BidFee:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.Device:
                    empty = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Device);
                    break;
                case ESearchType.BidStatus:
                    empty = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BiddingStatus);
                    break;
                case ESearchType.BidStatusDesc:
                    empty = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CompleteStatus);
                    break;
                case ESearchType.RankChange:
                    empty = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.PostionChange);
                    break;
                case ESearchType.BidSource:
                    empty = "kFk";
                    break;
                case ESearchType.KeywordOnLineStatus:
                    empty = MBidKeywordBase.GetColumnString(EBidKeyword.OnlineStatus);
                    break;
                case ESearchType.KeywordPause:
                    empty = MBidKeywordBase.GetColumnString(EBidKeyword.Pause);
                    break;
                case ESearchType.KeywordStatus:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.FolderId:
                    empty = MBidFolderBase.GetColumnString(EBidFolder.Folderuuid);
                    break;
                case ESearchType.KeywordMathType:
                    empty = MBidKeywordBase.GetColumnString(EBidKeyword.MatchType);
                    break;
                case ESearchType.KeywordStatusDesc:
                    empty = "GPg";
                    break;
                case ESearchType.KeywordPauseDesc:
                    empty = "Fzd";
                    break;
                case ESearchType.KeywordTag:
                    empty = MBidKeywordBase.GetColumnString(EBidKeyword.Tabs);
                    break;
                case ESearchType.KeywordPlatWord:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.PlanOriginalAuthorMobilePrice:
                    empty = MBidKeywordBase.GetColumnString(EBidKeyword.InitMobilePrice);
                    break;
                case ESearchType.PlanOriginalAuthorWebPrice:
                    empty = MBidKeywordBase.GetColumnString(EBidKeyword.InitPCPrice);
                    break;
                case ESearchType.PlanBidMobilePrice:
                    empty = MBidKeywordBase.GetColumnString(EBidKeyword.MobilePrice);
                    break;
                case ESearchType.PlanBidWebPrice:
                    empty = MBidKeywordBase.GetColumnString(EBidKeyword.PCPrice);
                    break;
                case ESearchType.PlanMobileLimitPrice:
                    empty = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBidMBPrice);
                    break;
                case ESearchType.PlanWebLimitPrice:
                    empty = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.MaxBidPCPrice);
                    break;
                case ESearchType.PlanTraffic:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.PlanNetworkTraffic:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.RankInterval:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.RankOnline:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.PlanStatusDesc:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.RankStatus:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.RankClass:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.PlanLimitStatus:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.PlanLimitStatusDesc:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.RankSchedule:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
                case ESearchType.PlanType:
                    empty = string.Empty; // no such column in the 360 tables
                    break;
            }

            return empty;
        }

        /// <summary>
        /// Writes the row's current state into _condition and returns it. It sets SearchSign and
        /// SearchType, then gathers one inner SqlWhere per ticked item, parsed number, non-empty
        /// line or selected region, and serializes them wrapped in one outer SqlWhere. Returns
        /// false, with condition set to a new empty instance, when either combo has no selection or
        /// an exception occurs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ConvertWheres(out MSearchTemplateCondition condition)
        {
            condition = new MSearchTemplateCondition();
            if (_condition == null)
            {
                return false;
            }

            SearchTypeModel searchTypeModel = ComboBox_columns.SelectedItem as SearchTypeModel;
            if (searchTypeModel == null)
            {
                return false;
            }

            FilterSignModel filterSignModel = ComboBox_where.SelectedItem as FilterSignModel;
            if (filterSignModel == null)
            {
                return false;
            }

            // Computed once, before the try, so every inner entry uses the same name; an empty
            // name is still written.
            string columnName = GetColumnName(searchTypeModel);
            _condition.SearchSign = filterSignModel.ConvertToSearchSign();
            try
            {
                _condition.SearchType = searchTypeModel.SearchType;
                FilterSignModel filterSignModel2 = ComboBox_where.SelectedItem as FilterSignModel;
                if (filterSignModel2 == null)
                {
                    return false;
                }

                // All entries share the column name, the sign and a connection from GetConnection;
                // e.g. ticking ids 1 and 3 with a sign that is not negating gives two entries
                // joined by Or, while a negating sign joins them with And.
                List<SqlWhere> list = new List<SqlWhere>();
                switch (searchTypeModel.FilterType)
                {
                    case FilterEnum.EnumFilter:
                        {
                            ObservableCollection<FilterItem> filterItems =
                                _filterSource as ObservableCollection<FilterItem>;
                            if (filterItems == null)
                            {
                                break;
                            }

                            // Only ticked items produce entries, each carrying the item's Id as an
                            // int.
                            foreach (FilterItem filterItem in filterItems)
                            {
                                if (filterItem.Check)
                                {
                                    list.Add(new SqlWhere
                                    {
                                        ColumnName = columnName,
                                        Connection = GetConnection(filterSignModel2.FilterSign),
                                        Value = (int)filterItem.Id,
                                        Search = filterSignModel.ConvertToSearchSign()
                                    });
                                }
                            }

                            break;
                        }
                    case FilterEnum.DigitFilter:
                        {
                            // Unparseable text adds no entry here, so the value-less fallback
                            // entry below is written instead.
                            if (double.TryParse(_digitTextBox.Text.Trim(), out double result))
                            {
                                list.Add(new SqlWhere
                                {
                                    ColumnName = columnName,
                                    Connection = GetConnection(filterSignModel2.FilterSign),
                                    Search = filterSignModel.ConvertToSearchSign(),
                                    Value = result
                                });
                            }

                            break;
                        }
                    case FilterEnum.TextFilter:
                        {
                            if (_textRichTextBox == null)
                            {
                                break;
                            }

                            TextRange textRange = new TextRange(_textRichTextBox.Document.ContentStart,
                                _textRichTextBox.Document.ContentEnd);
                            string[] array = textRange.Text.Split(new[] { "\r\n" }, StringSplitOptions.None);
                            if (array == null || array.Length == 0)
                            {
                                break;
                            }

                            // Empty lines, including the trailing one a RichTextBox document
                            // yields, are skipped, so each non-blank line becomes its own entry.
                            foreach (string text in array)
                            {
                                if (text == string.Empty)
                                {
                                    continue;
                                }

                                list.Add(new SqlWhere
                                {
                                    ColumnName = columnName,
                                    Connection = GetConnection(filterSignModel2.FilterSign),
                                    Search = filterSignModel.ConvertToSearchSign(),
                                    Value = text
                                });
                            }

                            break;
                        }
                    case FilterEnum.RegionFilter:
                        {
                            if (_regionComboBox == null)
                            {
                                break;
                            }

                            // The out value of GetSelectedCityCodes is discarded, and each
                            // returned code becomes one entry.
                            List<int> selectedCityCodes =
                                _regionComboBox.GetSelectedCityCodes(out _);
                            foreach (int num2 in selectedCityCodes)
                            {
                                list.Add(new SqlWhere
                                {
                                    ColumnName = columnName,
                                    Connection = GetConnection(filterSignModel2.FilterSign),
                                    Search = filterSignModel.ConvertToSearchSign(),
                                    Value = num2
                                });
                            }

                            break;
                        }
                    case FilterEnum.EnumDigitFilter:
                        break;
                    case FilterEnum.EnumDigitFilterEx:
                        break;
                }

                // When nothing was gathered, a single entry with no Value is still written, so the
                // saved condition keeps its column and sign.
                if (list.Count <= 0)
                {
                    list.Add(new SqlWhere
                    {
                        ColumnName = columnName,
                        Connection = GetConnection(filterSignModel2.FilterSign),
                        Search = filterSignModel.ConvertToSearchSign()
                    });
                }

                // This outer wrapper with its Wheres list is the shape that GetTextConditions,
                // GetDigitCondition, GetEnumConditions and GetRegionConditions unpack. Its
                // ColumnName is the text "EnumFilter" whatever the actual filter type.
                _condition.Condition = MyJson.SerializeObject(new List<SqlWhere>
                {
                    new SqlWhere
                    {
                        Search = SearchSign.Default,
                        Connection = ConnectionSign.And,
                        ColumnName = FilterEnum.EnumFilter.ToString(),
                        Wheres = list
                    }
                });
                // The returned object is the row's own _condition, so the caller and this row
                // share it, and a later ConvertWheres overwrites its fields.
                condition = _condition;
                return true;
            }
            catch (Exception ex)
            {
                // Logged under the keyword log, unlike the read methods, which use the controls
                // log; the caller only sees false.
                BidQH360ClientLog.BidKeyword.Print.Error("rnTS3VBF3untZba9zDg", ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the same result as ConvertWheres, including the shared condition object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetCondition(out MSearchTemplateCondition condition)
        {
            return ConvertWheres(out condition);
        }

        /// <summary>
        /// The five negating signs get And and every other sign gets Or; e.g. NotContain gives And,
        /// while a sign not listed here gives Or.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionSign GetConnection(FilterSign sign)
        {
            switch (sign)
            {
                case FilterSign.NotContain:
                case FilterSign.NotLike:
                case FilterSign.UnEqual:
                case FilterSign.NotNull:
                case FilterSign.NotExists:
                    return ConnectionSign.And;
            }

            return ConnectionSign.Or;
        }

        /// <summary>
        /// Predicate for finding the stored column type in the column list built by InitControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsCurrentSearchType(SearchTypeModel model)
        {
            return model.SearchType == _condition.SearchType;
        }

        /// <summary>
        /// Predicate for finding the stored sign among the signs offered for a column, compared
        /// after conversion to SearchSign.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsCurrentSearchSign(FilterSignModel model)
        {
            return model.ConvertToSearchSign() == _condition.SearchSign;
        }
    }
}
