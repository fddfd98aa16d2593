/*
 * Implements one row of a search-template editor in which the user picks a search column, a filter
 * sign and a value, and the row turns that choice into an MSearchTemplateCondition whose Condition
 * holds serialized SqlWhere clauses. Choosing a column loads the matching filter signs and
 * rebuilds the value editor in StackPanelContent as a check list, number box, multi-line text box
 * or region picker. Each editor is created once, kept in a field and refilled from the stored
 * condition. When a saved condition is given, InitView lets the column selection rebuild the
 * editors from it and then replaces it with an empty condition, which ConvertWheres later fills
 * from the live editors. The owning container supplies add, delete and click callbacks, sets SNo
 * and IsSelected, and calls SetButtonVisibility and GetCondition; an unselected row collapses the
 * editors into a read-only summary.
 */
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.BidManager.Enum;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Data;
using System.Windows.Input;
using Pro.BidShenma.Client.Controls.RegionSelectComboBox;
using Pro.BidShenma.Client.ExControls.UserControls.Filter;
using Pro.BidShenma.Client.BidKeyword.Search;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.Common;
using Pro.Common;
using Pro.BidShenma.DBFactory.Model.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using FilterSign = MelriRio.Filter.FilterSign;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidShenma.Client.Controls.TemplateSearch
{
    /// <summary>
    /// MySearchControlItem.xaml 的交互逻辑
    /// </summary>
    public partial class MySearchControlItem : UserControl
    {
        #region 数据绑定

        // 序列号
        public int SNo
        {
            get => _sNo;
            set
            {
                _sNo = value;
                // Both index labels are rewritten on every set, even when the number is unchanged.
                RefreshIndexText();
            }
        }
        // 是否选中
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Returning early on an equal value means the initial true state never calls
                // RefreshViewState, so the panels keep their initial state until the value first
                // changes.
                if (_isSelected == value)
                    return;
                _isSelected = value;
                // Switches between the editing panel and the read-only summary, and recolours the
                // row.
                RefreshViewState();
            }
        }
        #endregion

        #region 字段和属性
        /// <summary>
        /// 增加新元素
        /// </summary>
        System.Action _addSearchItem;
        /// <summary>
        /// 刷新右侧按钮状态
        /// </summary>
        Action<int> _refreshRightStatus;
        /// <summary>
        /// 删除元素
        /// </summary>
        System.Action<MySearchControlItem> _delSearchItem;
        // 条件数据
        MSearchTemplateCondition _condition;
        // 序列号
        int _sNo = 0;
        // 是否选中
        bool _isSelected = true;
        // 枚举过滤数据源
        object _enumItemsSource = null;
        // 数字输入框
        TextBox _digitTextBox = null;
        // 文本输入框
        RichTextBox _textRichTextBox = null;
        // 省市区选择框
        RegionSelectComboBoxControl _regionComboBox = null;
        #endregion

        /// <summary>
        /// Builds a blank row. _condition is always null at this point, so a new condition is
        /// always created and passed into InitView. The three callbacks are stored as given and are
        /// only invoked with null checks, so any of them may be null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1811:避免未使用的方法", Justification = "外部主动调用")]
        public MySearchControlItem(Action<int> refreshRightStatus, Action addSearchItem, Action<MySearchControlItem> delSearchItem)
        {
            // 默认构造函数
            InitializeComponent();
            // 创建新的条件
            if (_condition == null)
                _condition = new MSearchTemplateCondition();
            // 增加搜索项
            _addSearchItem = addSearchItem;
            // 删除当前搜索项
            _delSearchItem = delSearchItem;
            // 刷新右侧按钮状态
            _refreshRightStatus = refreshRightStatus;
            // 调用初始化
            InitView();

        }

        /// <summary>
        /// Builds a row from a saved condition, or from a fresh one when null. InitView uses the
        /// condition only to choose the column, the filter sign and the editor contents, and then
        /// replaces the field. The passed object is therefore not the one later returned by
        /// GetCondition, unless its SearchType is missing from the column list.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1811:避免未使用的方法", Justification = "外部主动调用")]
        public MySearchControlItem(MSearchTemplateCondition condition, Action<int> refreshRightStatus, Action addSearchItem, Action<MySearchControlItem> delSearchItem)
        {
            // 通过已有的条件创建新的父项
            InitializeComponent();
            // 创建新的条件
            if (condition == null)
                _condition = new MSearchTemplateCondition();
            else
                _condition = condition;
            // 增加新项
            _addSearchItem = addSearchItem;
            // 删除父项
            _delSearchItem = delSearchItem;
            // 刷新右侧按钮状态
            _refreshRightStatus = refreshRightStatus;
            // 调用初始化
            InitView();
        }

        #region Button-OnClick

        /// <summary>
        /// 初始化赋值
        /// </summary>
        void InitView()
        {
            // 检查数据是否正确
            if (_condition == null)
                return;

            // 添加SearchItem
            Button_Add.Click += OnAddClick;
            // 删除SearchItem
            Button_Delete.Click += OnDeleteClick;
            //单击监听
            this.AddHandler(MouseDownEvent, new RoutedEventHandler(delegate { _refreshRightStatus?.Invoke(SNo); }));
            // 搜索类型
            var filterTypeModels = SearchTemplateManager.CreateNewSearchTypeModels();
            // 判断是否有这种类型
            if (_condition.SearchType == filterTypeModels[0].SearchType)
            {
                //防止重复加载不会触发选中事件
                ComboBox_columns.SelectionChanged += OnColumnSelectionChanged;
                // When the saved column is the first entry, the handler is attached before
                // ItemsSource is set and no SelectedIndex is assigned here. The editor is then
                // built only if loading the items itself raises a selection change.
                ComboBox_columns.ItemsSource = filterTypeModels;
            }
            else
            {
                // For any other saved column, the handler is attached after the items are loaded
                // and SelectedIndex is set explicitly. That runs OnColumnSelectionChanged
                // synchronously while _condition still holds the saved data, so the filter-value
                // readers rebuild the editor contents from it before the field is reset to an
                // empty condition below.
                ComboBox_columns.ItemsSource = filterTypeModels;
                ComboBox_columns.SelectionChanged += OnColumnSelectionChanged;
                // Looks up the saved SearchType in the freshly created model list; -1 means the
                // column is not offered.
                int index = filterTypeModels.FindIndex(delegate (SearchTypeModel item)
                {
                    return item.SearchType == _condition.SearchType;
                });
                // An unknown column returns here, leaving no column selected and skipping the
                // reset, so _condition keeps the saved object.
                if (index == -1)
                    return;
                ComboBox_columns.SelectedIndex = index;
            }
            // 重置条件
            _condition = new MSearchTemplateCondition();
        }

        /// <summary>
        /// 搜索列切换
        /// </summary>
        void OnColumnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs on every column change, including the programmatic one from InitView. A
            // selection that is not a SearchTypeModel, such as a cleared selection, is ignored.
            var seltype = ComboBox_columns.SelectedItem as SearchTypeModel;
            if (seltype == null)
                return;
            // Recording the type at once keeps _condition in step with the visible column even
            // before ConvertWheres runs.
            _condition.SearchType = seltype.SearchType;
            // 过滤方式
            var filterSigns = SearchTemplateManager.GetCreateFilterSignModelMethod(seltype.SearchType);
            // The sign list is replaced for every column. The previous sign is reselected only if
            // the new list has a sign whose ConvertToSearchSign equals _condition.SearchSign;
            // otherwise no index is assigned here, and ConvertWheres returns false while no sign
            // is selected. Afterwards the value editor is rebuilt for the column's FilterType.
            ComboBox_where.ItemsSource = filterSigns;
            int index = filterSigns.FindIndex(item => item.ConvertToSearchSign() == _condition.SearchSign);
            if (index != -1)
                ComboBox_where.SelectedIndex = index;
            // 创建输入视图
            CreateContentView(seltype);
        }

        /// <summary>
        /// 删除当前项
        /// </summary>
        void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            // Hands this row itself to the container's delete callback; nothing is removed here.
            _delSearchItem?.Invoke(this);
        }

        /// <summary>
        /// 增加新项
        /// </summary>
        void OnAddClick(object sender, RoutedEventArgs e)
        {
            // Adding a row is left entirely to the container callback; this row is not changed.
            _addSearchItem?.Invoke();
        }
        #endregion

        #region 外部函数接口
        /// <summary>
        ///  设置按钮状态
        /// </summary>
        /// <param name="state">按钮状态</param>
        public void SetButtonVisibility(int state)
        {
            //0：隐藏
            //1：全显
            //2: 显示减号
            //3：显示加号
            switch (state)
            {
                // State codes: 0 hides both buttons, 1 shows both, 2 shows only delete and 3 shows
                // only add. Any other value leaves both buttons as they are. Collapsed also
                // removes a button from layout.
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
                default:
                    break;
            }
        }

        #region  数据转换函数

        // 转换Search类型  --  false默认错误一条，因为点击搜索的时候某些项可能的值非int类型
        // false: 出现错误
        // true:  正常，则请求正常
        public bool ConvertWheres(out MSearchTemplateCondition condition)
        {
            // The out value is assigned first, so a false return still yields a non-null empty
            // condition; callers must check the result before using it.
            condition = new MSearchTemplateCondition();

            if (_condition == null)
                return false;

            // 获取选中的下拉框
            var seltype = ComboBox_columns.SelectedItem as SearchTypeModel;
            // A column and a filter sign must both be selected; if either is missing the method
            // returns false and _condition is not touched.
            if (seltype == null)
                return false;
            // 获取过滤
            var filterSign = ComboBox_where.SelectedItem as FilterSignModel;
            // The column name comes from GetColumnName and may be an empty string for many search
            // types; it is still written into every clause.
            if (filterSign == null)
                return false;

            // 转换搜索数据库的条件
            string columnName = GetColumnName(seltype);

            // 将搜索条件赋值
            _condition.SearchSign = filterSign.ConvertToSearchSign();
            // 读
            try
            {
                // 将当前搜索列赋值
                _condition.SearchType = seltype.SearchType;
                //创建过滤器
                var filter = ComboBox_where.SelectedItem as FilterSignModel;
                // This re-reads the same SelectedItem as filterSign, so both refer to one object:
                // filter.FilterSign chooses the connection and filterSign the search sign.
                if (filter == null)
                    return false;

                // 创建搜索条件集合
                List<SqlWhere> wheres = new List<SqlWhere>();
                // 区分类别
                switch (seltype.FilterType)
                {
                    // Each checked item adds one clause comparing the column with the item's Id
                    // cast to int; unchecked items are skipped. A null source, which occurs for
                    // enum columns without a list, adds nothing.
                    case FilterEnum.EnumFilter:  // 枚举过滤器
                        var list = _enumItemsSource as ObservableCollection<FilterItem>;
                        //容错处理
                        if (list == null)
                            break;
                        foreach (var item in list)
                        {
                            if (!item.Check)
                                continue;
                            wheres.Add(new SqlWhere()
                            {
                                ColumnName = columnName,
                                Connection = GetConnection(filter.FilterSign),
                                Value = (int)item.Id,
                                Search = filterSign.ConvertToSearchSign(),
                            });
                        }
                        break;
                    // Only text that parses as a double becomes a clause. Blank or non-numeric
                    // text adds nothing and ends in the value-less clause below. The text box is
                    // expected to exist because ShowDigitFilter created it when this column was
                    // chosen; any exception in this block is caught below and gives false.
                    case FilterEnum.DigitFilter: // 数字过滤器
                        //验证是否数字
                        if (Double.TryParse(_digitTextBox.Text.Trim(), out var doubleNum))
                        {
                            wheres.Add(new SqlWhere()
                            {
                                ColumnName = columnName,
                                Connection = GetConnection(filter.FilterSign),
                                Search = filterSign.ConvertToSearchSign(),
                                Value = doubleNum
                            });
                        }
                        break;
                    case FilterEnum.TextFilter:  //文本过滤器
                        // 容错处理
                        if (_textRichTextBox == null)
                            break;
                        else
                        {
                            // TextRange over the whole document yields its plain text with line
                            // breaks, and splitting on all three break forms makes each line one
                            // candidate value.
                            TextRange textRange = new TextRange(_textRichTextBox.Document.ContentStart, _textRichTextBox.Document.ContentEnd);
                            // For the text "abc\r\nxyz\r\n" the split gives "abc", "xyz" and a
                            // trailing empty string.
                            string[] datas = textRange.Text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
                            if (datas == null || datas.Length == 0)
                                break;

                            foreach (var item in datas)
                            {
                                // Empty lines, including the one after a final line break, add no
                                // clause.
                                if (item == string.Empty)
                                    continue;
                                // Each non-empty line becomes its own clause. Under a positive
                                // sign these are Or-joined, so any line may match; under a
                                // negative sign they are And-joined, so none may match.
                                wheres.Add(new SqlWhere()
                                {
                                    ColumnName = columnName,
                                    Connection = GetConnection(filter.FilterSign),
                                    Search = filterSign.ConvertToSearchSign(),
                                    Value = item
                                });
                            }
                        }
                        break;
                    case FilterEnum.RegionFilter: // 省市区过滤
                        if (_regionComboBox == null)
                            break;
                        else
                        {
                            // Each selected city code becomes one clause; the description returned
                            // with the codes is not used here.
                            var ids = _regionComboBox.GetSelectedCityCodes(out string description);
                            foreach (var item in ids)
                            {
                                wheres.Add(new SqlWhere()
                                {
                                    ColumnName = columnName,
                                    Connection = GetConnection(filter.FilterSign),
                                    Search = filterSign.ConvertToSearchSign(),
                                    Value = item
                                });
                            }
                        }
                        break;
                    // These filter types gather no values and fall through to the value-less
                    // clause.
                    case FilterEnum.EnumDigitFilter:   // 枚举-数字过滤
                    case FilterEnum.EnumDigitFilterEx: // 枚举-数字过滤
                        break;
                }

                // With no values, one clause carrying only the column, the connection and the sign
                // is added, so the inner list is never empty.
                if (wheres.Count <= 0) // 如果没有查询条件，添加空的
                    wheres.Add(new SqlWhere() { ColumnName = columnName, Connection = GetConnection(filter.FilterSign), Search = filterSign.ConvertToSearchSign() });

                // The clauses are wrapped in one outer group with sign None, connection And and
                // ColumnName set to the text of FilterEnum.EnumFilter. GetTextFilterValues,
                // GetDigitFilterValue, GetEnumFilterItems and GetRegionFilterCodes read values
                // back from this same two-level shape. For example, checking ids 2 and 5 under a
                // non-negative sign gives one group holding two Or-joined clauses.
                _condition.Condition = MyJson.SerializeObject(new List<SqlWhere>()
                                    {
                                        new SqlWhere()
                                        {
                                            Search = SearchSign.None,
                                            Connection = ConnectionSign.And,
                                            ColumnName = FilterEnum.EnumFilter.ToString(),
                                            Wheres = wheres
                                        }
                                    });

                // The caller receives the row's own _condition object, so a later ConvertWheres
                // call rewrites the object an earlier caller holds.
                condition = _condition;
                return true;
            }
            catch (Exception ex)
            {
                // Any failure during conversion is logged and reported as false; the out value
                // then stays the empty condition created at the start.
                BidShenmaClientLog.BidKeyword.Print.Error("ConvertWheres数据读出错误", ex);
                return false;
            }
        }

        /// <summary>
        /// Delegates directly to ConvertWheres, with the same result and the same changes to
        /// _condition.
        /// </summary>
        public bool GetCondition(out MSearchTemplateCondition condition)
        {
            // 转换当前集合
            return ConvertWheres(out condition);
        }


        /// <summary>
        /// 对比链接
        /// </summary>
        /// <param name="sign">过滤ID</param>
        /// <returns></returns>
        public ConnectionSign GetConnection(FilterSign sign)
        {
            // Negative signs join their clauses with And and every other sign uses Or. For values
            // A and B, NotContain gives "not A and not B", while a non-negative sign gives "A or
            // B".
            switch (sign)
            {
                case FilterSign.NotContain:  // 不包含
                case FilterSign.NotLike:     // 对比不包含
                case FilterSign.UnEqual:     // 不等于
                case FilterSign.NotNull:     // 为不空
                case FilterSign.NotExists:   // 不存在
                    return ConnectionSign.And;  // 且链接
                default:
                    return ConnectionSign.Or;   // 否则或链接
            }
        }

        #endregion

        #endregion

        #region 视图显示状态

        /// <summary>
        /// 转换展示文本
        /// </summary>
        void RefreshIndexText()
        {
            // The same text goes to the editing label and to the summary label, so the number
            // shows in both modes; SNo 3 appears as "3、".
            DisplayIndex.Content = Label_Index.Content = SNo + "、";
        }

        /// <summary>
        /// 刷新视图展示
        /// </summary>
        void RefreshViewState()
        {
            // An unselected row shows a summary built from the current column, sign and editor
            // values. Selected and unselected rows get different background brushes.
            BrushConverter brushConverter = new BrushConverter();
            if (!IsSelected) // 未选中时显示文本
            {
                // 隐藏 - 选择器
                OptionPanel.Visibility = Visibility.Collapsed;
                // 显示 - 文本   
                DisplayPanel.Visibility = Visibility.Visible;

                // 获取搜索类型
                var seltype = ComboBox_columns.SelectedItem as SearchTypeModel;
                // With no column or no sign chosen, the summary panel is shown, but its texts and
                // the background are left as they were.
                if (seltype == null)
                    return;
                // 获取过滤方式
                var filterSign = ComboBox_where.SelectedItem as FilterSignModel;
                if (filterSign == null)
                    return;

                DisplayName.Content = seltype.SearchType.GetAttachBinderData();
                DisplayWhere.Content = filterSign.FilterSign.GetAttachBinderData();
                // The value text is taken from the live editors through GetTextEx. An empty result
                // clears the tooltip; otherwise the same text is also set as the tooltip.
                DisplayValue.Text = GetTextEx(seltype.FilterType);

                // 判断文本是否为空
                if (DisplayValue.Text == string.Empty)
                    DisplayValue.ToolTip = null;
                else
                    DisplayValue.ToolTip = DisplayValue.Text;

                // 变色
                Brush tempBrush = (Brush)brushConverter.ConvertFromString("#F2F7F7");
                MyPanel.Background = tempBrush;

            }
            else
            {
                // 显示 - 选择器
                OptionPanel.Visibility = Visibility.Visible;
                // 隐藏 - 文本
                DisplayPanel.Visibility = Visibility.Collapsed;
                Brush tempBrush = (Brush)brushConverter.ConvertFromString("#FFFFFF");
                // 变色
                MyPanel.Background = tempBrush;
            }
        }


        #endregion

        #region 获取文本方法

        /// <summary>
        /// 获取文本
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        string GetTextEx(FilterEnum a)
        {
            // Builds the readable value from the live editors rather than from _condition, so it
            // reflects edits that have not yet been converted.
            string result = string.Empty;
            switch (a)
            {
                case FilterEnum.EnumFilter:  // 枚举过滤器
                    var list = _enumItemsSource as ObservableCollection<FilterItem>;
                    if (list == null)
                        return result;
                    foreach (var item in list)
                    {
                        if (item.Check)
                            result = result + item.Text + ",";
                    }
                    // Checked texts are joined as "A,B,", and removing the last character gives
                    // "A,B". With no checked item the result is an empty string.
                    result = result.Length > 0 ? result.Remove(result.Length - 1, 1) : string.Empty;
                    break;
                case FilterEnum.DigitFilter: // 数字过滤器
                    // Only non-negative numbers are shown, formatted without decimals, so 12.6
                    // displays as "13". Negative, blank or non-numeric input shows a prompt text
                    // instead, while ConvertWheres accepts any parsed double.
                    if (_digitTextBox != null && double.TryParse(_digitTextBox.Text.Trim(), out var number) && number >= 0)
                        result = number.ToString("F0");
                    else
                        result = "请输入数字";
                    break;
                case FilterEnum.TextFilter:  //文本过滤器
                    if (_textRichTextBox == null)
                        return string.Empty;
                    TextRange textRange = new TextRange(_textRichTextBox.Document.ContentStart, _textRichTextBox.Document.ContentEnd);
                    string[] datas = textRange.Text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
                    if (datas == null)
                        return string.Empty;
                    // Unlike ConvertWheres, empty lines are kept and every segment is joined with
                    // a comma. The Remove below drops one final character, which for the text
                    // "a\r\nb\r\n" is the comma left by the trailing empty segment, giving "a,b".
                    result = string.Join(",", datas);
                    result = result.Length > 0 ? result.Remove(result.Length - 1, 1) : result;
                    break;
                case FilterEnum.RegionFilter: // 省市区过滤         
                    if (_regionComboBox == null)
                        return string.Empty;
                    // The region control supplies its own display text for the current selection.
                    result = _regionComboBox.GetSelRegionText();
                    break;
                // No summary text is produced for these types, so the result stays empty.
                case FilterEnum.EnumDigitFilter:   // 枚举-数字过滤
                case FilterEnum.EnumDigitFilterEx: // 枚举-数字过滤
                    break;
            }
            return result;
        }
        #endregion

        #region 创建视图
        /// <summary>
        /// 创建视图
        /// </summary>
        /// <param name="a">类型</param>
        void CreateContentView(SearchTypeModel a)
        {
            // Each filter type gets its own editor. The two enum-digit types get none, and because
            // only the Show methods clear StackPanelContent, the previous editor stays visible for
            // them.
            switch (a.FilterType)
            {
                // 枚举过滤器
                case FilterEnum.EnumFilter:
                    ShowEnumFilter(a.SearchType);
                    break;
                // 数字过滤器
                case FilterEnum.DigitFilter:
                    ShowDigitFilter();
                    break;
                //文本过滤器
                case FilterEnum.TextFilter:
                    ShowTextFilter();
                    break;
                // 省市区过滤
                case FilterEnum.RegionFilter:
                    ShowRegionFilter();
                    break;
                //枚举-数字过滤
                case FilterEnum.EnumDigitFilter:
                //枚举-数字过滤
                case FilterEnum.EnumDigitFilterEx:
                    break;
            }
        }


        /// <summary>
        /// 创建文本输入框
        /// </summary>
        /// <returns></returns>
        RichTextBox CreateRichTextBox(List<string> a)
        {
            // The rich text box is created once and reused whenever a text column is chosen again,
            // so its size and border are set only on first use.
            if (_textRichTextBox == null)
            {
                _textRichTextBox = new RichTextBox();
                _textRichTextBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                _textRichTextBox.Height = 80;
                _textRichTextBox.Width = 150;
                _textRichTextBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                _textRichTextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                _textRichTextBox.Document.LineHeight = 1;
                BrushConverter brushConverter = new BrushConverter();
                Brush tempBrush = (Brush)brushConverter.ConvertFromString("#E1E1E1");
                if (tempBrush != null)
                {
                    _textRichTextBox.BorderBrush = tempBrush;
                }
            }

            //设置字体内容
            _textRichTextBox.Document.Blocks.Clear();
            // Earlier blocks are cleared first, and the saved values are joined with "\r" so that
            // each value sits on its own line, ready to be split again by ConvertWheres.
            _textRichTextBox.AppendText(string.Join("\r", a));
            return _textRichTextBox;
        }
        /// <summary>
        /// Replaces the content area with the text editor, filled with the values from the stored
        /// condition.
        /// </summary>
        void ShowTextFilter()
        {
            StackPanelContent.Children.Clear();
            RichTextBox richTextBox = CreateRichTextBox(GetTextFilterValues());
            StackPanelContent.Children.Add(richTextBox);
        }
        /// <summary>
        /// Recovers text values from a saved condition and flattens the Value of every inner clause
        /// into a string. Value-less placeholder clauses are skipped, so a saved "no value"
        /// condition gives an empty list. Any exception is logged and gives an empty list.
        /// </summary>
        List<string> GetTextFilterValues()
        {
            try
            {
                if (_condition == null)
                    return new List<string>();

                var datas = _condition.DeserializeCondition();

                // A condition is used only if it is of Filter type and deserializes to a non-empty
                // List of SqlWhere; any other shape leaves the editor empty.
                if (_condition.ConditionType != EConditionType.Filter || datas == null || !(datas is List<SqlWhere> wheres) || wheres.Count <= 0)
                    return new List<string>();

                List<string> returnWheres = new List<string>();

                foreach (var data in wheres) // 防止多行相邻条件如：[(A And B) Or (C Or D)]
                {
                    if (data.Wheres == null)
                        continue;
                    foreach (var where in data.Wheres)
                    {
                        if (where.Value == null)
                            continue;
                        returnWheres.Add(where.Value.ToString());
                    }
                }
                return returnWheres;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error("解析搜索条件：数字类型出错", ex);
                return new List<string>();
            }

        }



        /// <summary>
        /// 输入框
        /// </summary>
        /// <returns></returns>
        TextBox CreateDigitTextBox(string a)
        {
            // The number box is created once and reused; only its text is replaced each time.
            if (_digitTextBox == null)
            {
                _digitTextBox = new TextBox();
                _digitTextBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                _digitTextBox.Height = 25;
                _digitTextBox.Width = 150;
                _digitTextBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            }
            _digitTextBox.Text = a;
            return _digitTextBox;
        }
        /// <summary>
        /// Clears the content area and shows the number box with the first saved value.
        /// </summary>
        void ShowDigitFilter()
        {
            StackPanelContent.Children.Clear();
            TextBox textBox = CreateDigitTextBox(GetDigitFilterValue());
            StackPanelContent.Children.Add(textBox);
        }
        string GetDigitFilterValue()
        {
            try
            {
                if (_condition == null)
                    return string.Empty;
                var datas = _condition.DeserializeCondition();
                if (_condition.ConditionType != EConditionType.Filter || datas == null || !(datas is List<SqlWhere> wheres) || wheres.Count <= 0)
                    return string.Empty;
                // Only the first inner clause of the first group is read, which matches
                // ConvertWheres writing at most one number clause. A placeholder clause without a
                // Value yields an empty string.
                if (wheres.Count > 0 && wheres[0].Wheres != null && wheres[0].Wheres.Count > 0)
                {
                    if (wheres[0].Wheres[0].Value != null)
                        return wheres[0].Wheres[0].Value.ToString();
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error("解析搜索条件：数字类型出错", ex);
                return string.Empty;
            }

        }




        // 枚举过滤器
        ListBox CreateCheckListBox(System.Collections.IEnumerable a)
        {
            // Builds a check list entirely in code. Each FilterItem is shown as a CheckBox whose
            // IsChecked is bound two-way to Check and whose content is Text, so ticking a box
            // updates the item that ConvertWheres and GetTextEx read through _enumItemsSource.
            try
            {
                ListBox lbox = new ListBox
                {
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left
                };
                BrushConverter brushConverter_lbox = new BrushConverter();
                lbox.Background = (Brush)brushConverter_lbox.ConvertFromString("#FFFFFF");
                lbox.BorderThickness = new Thickness(0d);

                lbox.MaxHeight = 150;
                // Each wheel movement is raised again as a bubbling MouseWheel event with the list
                // box as source, so elements above the list receive it.
                lbox.PreviewMouseWheel +=
                (object sender, MouseWheelEventArgs e) => {
                    MouseWheelEventArgs me = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) {
                        RoutedEvent = UIElement.MouseWheelEvent,
                        Source = sender
                    };
                    lbox.RaiseEvent(me);
                };

                //添加样式
                Style style_Listbox = new Style(typeof(ListBox));

                //创建ControlTemplate
                ControlTemplate ListBoxControlTemplate = new ControlTemplate(typeof(ListBox));

                //创建FrameworkElementFactory
                FrameworkElementFactory BorderFE = new FrameworkElementFactory(typeof(Border));

                BorderFE.SetValue(FocusableProperty, false);

                // The list template is a Border around an ItemsPresenter that hosts the items
                // directly, with no ScrollViewer, so the list itself has no scrolling part.
                FrameworkElementFactory ScrollViewerFE = new FrameworkElementFactory(typeof(ItemsPresenter));
                ScrollViewerFE.SetValue(Panel.IsItemsHostProperty, true);

                BorderFE.AppendChild(ScrollViewerFE);
                ListBoxControlTemplate.VisualTree = BorderFE;

                style_Listbox.Setters.Add(new Setter(TemplateProperty, ListBoxControlTemplate));
                lbox.Style = style_Listbox;

                //添加ListBoxItem样式
                Style style_checkBox = new Style(typeof(ListBoxItem));

                //创建ControlTemplate
                ControlTemplate checkBox_Template = new ControlTemplate(typeof(ListBoxItem));

                // Each item container is only a ContentPresenter, which replaces the default
                // ListBoxItem template.
                FrameworkElementFactory ContentPresenterFE = new FrameworkElementFactory(typeof(ContentPresenter));
                ContentPresenterFE.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
                ContentPresenterFE.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
                checkBox_Template.VisualTree = ContentPresenterFE;

                style_checkBox.Setters.Add(new Setter(TemplateProperty, checkBox_Template));
                lbox.ItemContainerStyle = style_checkBox; //绑定ListBoxItem样式


                FrameworkElementFactory ItemTemplateFE = new FrameworkElementFactory(typeof(CheckBox));
                ItemTemplateFE.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
                ItemTemplateFE.SetValue(VerticalAlignmentProperty, VerticalAlignment.Stretch);
                ItemTemplateFE.SetBinding(CheckBox.IsCheckedProperty, new Binding() { Mode = BindingMode.TwoWay, Path = new PropertyPath("Check") });
                ItemTemplateFE.SetBinding(CheckBox.ContentProperty, new Binding("Text"));

                DataTemplate templateTableName = new DataTemplate
                {
                    VisualTree = ItemTemplateFE
                };
                lbox.ItemTemplate = templateTableName;

                // The same collection is kept in _enumItemsSource. A null source gives an empty
                // list and makes ConvertWheres add no value clauses.
                lbox.ItemsSource = a;
                _enumItemsSource = a;
                return lbox;
            }
            catch (Exception ex)
            {
                // On failure an unstyled empty list is returned and _enumItemsSource is not set to
                // the new source.
                BidShenmaClientLog.Controls.Print.Error("RichTextBox_MatchMain_CreateListBoxColumn失败", ex);
                return new ListBox();
            }
        }

        /// <summary>
        /// Rebuilds the check list for an enum column, passing the ids recovered from the saved
        /// condition to the matching source builder.
        /// </summary>
        void ShowEnumFilter(ESearchType a)
        {
            StackPanelContent.Children.Clear();
            ListBox lbox = null;
            ObservableCollection<FilterItem> ss = null;
            // rules is null when there is no saved Filter condition or parsing fails, and it is
            // passed on unchanged.
            var rules = GetEnumFilterItems();
            switch (a)
            {
                case ESearchType.DeviceType:// 投放环境
                    // 枚举过滤器
                    ss = ColumnSearchManager.GetDeviceSource(rules);
                    break;
                case ESearchType.BidStatus:// 出价状态
                    // 枚举过滤器
                    ss = ColumnSearchManager.GetBidStatusSource(rules);
                    break;
                case ESearchType.BidStatusDesc:// 出价状态描述
                    // 枚举过滤器
                    ss = SearchTemplateManager.GetBidStatusDescSource(rules);
                    break;
                case ESearchType.RankChange:// 排名变动趋势
                    // 排名变动趋势
                    ss = ColumnSearchManager.GetRankChangeSource(rules);
                    break;
                case ESearchType.KeywordOnlineStatus: // 搜索词状态(新)
                    ss = ColumnSearchManager.GetKeywordOnLineStatusSource(rules);
                    break;
                case ESearchType.KeywordPauseStatus: // 搜索词状态
                    ss = ColumnSearchManager.GetKeywordPauseSource(rules);
                    break;
                case ESearchType.BidKeywordStatus: // 关键词状态
                    ss = ColumnSearchManager.GetBidKeywordStatusSource(rules);
                    break;
                case ESearchType.KeywordMathType: // 关键词-匹配方式
                    ss = ColumnSearchManager.GetKeywordMathTypeSource(rules);
                    break;
                case ESearchType.CreativeBaseStatus: // 创意-创意状态
                   ss = ColumnSearchManager.GetCreativeBaseStatusSource(rules);
                    break;
                case ESearchType.CreativeMonitorStatus: // 创意-监控状态
                    ss = ColumnSearchManager.GetCreativeMonitorStatusSource(rules);
                    break;
                case ESearchType.CreativeStatusDesc: // 推广计划-计划状态
                    ss = ColumnSearchManager.GetCreativeStatusDescSource(rules);
                    break;
                case ESearchType.SmallPortrayalStatus: // 投放管理-小流量人群状态
                    ss = ColumnSearchManager.GetSmallPortrayalStatusSource(rules);
                    break;
                case ESearchType.PlatformPlanStatus: // 通投-平台全域计划状态
                    ss = ColumnSearchManager.GetPlatformPlanStatusSource(rules);
                    break;
                case ESearchType.PlatformStatus: // 通投-平台类型
                    ss = ColumnSearchManager.GetPlatformStatusSource(rules);
                    break;
                case ESearchType.PortrayalStatus: // 通投-智投人群状态
                    ss = ColumnSearchManager.GetPortrayalStatusSource(rules);
                    break;
                // These columns, and any type not listed, have no source here, so ss stays null
                // and an empty check list is shown.
                case ESearchType.Location: // 创意-位置
                    break;
                case ESearchType.FolderStatus: // 推广单元
                    break;
                case ESearchType.SearchQualityZJSEnum: // 投放管理-智键质量
                    break;
                case ESearchType.SearchQualityWJSEnum:// 投放管理-万家质量
                    break;
                case ESearchType.ScheduleSettingType: // 投放管理-投放时间
                    break;
            }
            lbox = CreateCheckListBox(ss);
            StackPanelContent.Children.Add(lbox);

        }
        /// <summary>
        /// Turns saved clause values into FilterItem entries marked checked, one per distinct
        /// integer id; saved values 1, 2, 1 give items 1 and 2. Returns null rather than an empty
        /// list when nothing usable was saved.
        /// </summary>
        List<FilterItem> GetEnumFilterItems()
        {
            try
            {
                if (_condition == null)
                    return null;
                var datas = _condition.DeserializeCondition();
                if (_condition.ConditionType != EConditionType.Filter || datas == null || !(datas is List<SqlWhere> wheres) || wheres.Count <= 0)
                    return null;
                List<FilterItem> source = new List<FilterItem>();
                foreach (var data in wheres)
                {
                    if (data.Wheres == null)
                        continue;
                    foreach (var where in data.Wheres)
                    {
                        if (where.Value == null)
                            continue;
                        // A value that Convert.ToInt32 cannot convert throws, and the catch then
                        // returns null for the whole list.
                        int id = Convert.ToInt32(where.Value);
                        // Ids already collected are skipped, so duplicate saved values produce a
                        // single item.
                        if (source.FindIndex(delegate (FilterItem item) { return item.Id == id; }) != -1)
                            continue;
                        var selItem = new FilterItem
                        {
                            Id = id,
                            Check = true,
                            Value = where.Value
                        };
                        source.Add(selItem);
                    }
                }
                return source;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error("解析搜索条件：枚举类型出错", ex);
                return null;
            }
        }



        /// <summary>
        /// 省市区过滤器
        /// </summary>
        /// <returns></returns>
        RegionSelectComboBoxControl CreateRegionComboBox(List<int> a)
        {
            // The region picker is created once and reused; Reload is called with the saved codes
            // each time it is shown.
            if (_regionComboBox == null)
            {
                // box_region
                _regionComboBox = new RegionSelectComboBoxControl
                {
                    Width = 150,
                    Height = 25,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center
                };
            }

            _regionComboBox.Reload(a);
            return _regionComboBox;
        }
        /// <summary>
        /// Clears the content area and shows the region picker loaded with the saved codes.
        /// </summary>
        void ShowRegionFilter()
        {
            StackPanelContent.Children.Clear();

            RegionSelectComboBoxControl regionSelectComboBoxControl = CreateRegionComboBox(GetRegionFilterCodes());

            StackPanelContent.Children.Add(regionSelectComboBoxControl);
        }
        /// <summary>
        /// Reads every inner clause value as an integer region code and skips value-less
        /// placeholders. Any conversion failure is logged and gives an empty list.
        /// </summary>
        List<int> GetRegionFilterCodes()
        {
            try
            {
                if (_condition == null)
                    return new List<int>();

                var datas = _condition.DeserializeCondition();

                if (_condition.ConditionType != EConditionType.Filter || datas == null || !(datas is List<SqlWhere> wheres) || wheres.Count <= 0)
                    return new List<int>();

                List<int> returnWheres = new List<int>();

                foreach (var data in wheres) // 防止多行相邻条件如：[(A And B) Or (C Or D)]
                {
                    if (data.Wheres == null)
                        continue;
                    foreach (var where in data.Wheres)
                    {
                        if (where.Value == null)
                            continue;
                        returnWheres.Add(Convert.ToInt32(where.Value));
                    }
                }
                return returnWheres;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error("解析搜索条件：文本类型出错", ex);
                return new List<int>();
            }

        }

        #endregion

        #region 设置搜索类型源

        /// <summary>
        /// 获取搜索类型
        /// </summary>
        /// <param name="seltype"></param>
        /// <returns></returns>
        public string GetColumnName(SearchTypeModel seltype)
        {
            // Maps a search type to the data column its clauses target. Types not listed, and the
            // many listed with an empty string, yield an empty column name. Three creative types
            // use fixed literal names instead of a table column helper.
            string result = string.Empty;
            switch (seltype.SearchType)
            {
                // 关键词
                case ESearchType.KeywordId: // 搜索词ID
                    result = MBidKeywordBase.GetColumnString(EBidKeyword.KeywordID);
                    break;
                case ESearchType.Keyword:// 搜索词名称
                    result = MBidKeywordBase.GetColumnString(EBidKeyword.Keyword);
                    break;
                case ESearchType.DeviceType:// 投放环境
                    result = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.Device);
                    break;
                case ESearchType.BidStatus:// 出价状态
                    result = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.BiddingStatus);
                    break;
                case ESearchType.BidStatusDesc:// 出价状态描述
                    result = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.CompleteStatus);
                    break;
                case ESearchType.RankChange:// 排名变动趋势
                    result = MBidKeywordRulesBase.GetColumnString(EBidKeywordRules.PostionChange);
                    break;
                case ESearchType.PcDynamicCreative: // 创意-组件类型
                    result = "PcDynamicCreative";
                    break;
                case ESearchType.KeywordOnlineStatus: // 搜索词在线状态
                    result = MBidKeywordBase.GetColumnString(EBidKeyword.OnlineStatus);
                    break;
                case ESearchType.KeywordPauseStatus: // 搜索词状态
                    result = MBidKeywordBase.GetColumnString(EBidKeyword.Pause);
                    break;
                case ESearchType.BidKeywordStatus: // 关键词状态
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.FolderStatus: // 推广单元
                    result = MBidFolderBase.GetColumnString(EBidFolder.Pause);
                    break;
                case ESearchType.KeywordMathType: // 关键词-匹配方式
                    result = MBidKeywordBase.GetColumnString(EBidKeyword.MatchType);
                    break;
                case ESearchType.CreativeCropType: // 创意-创意类型
                    result = "CreativeCropType";
                    break;
                case ESearchType.CreativeSubCropType: // 创意-智能创意子类型
                    result = "CreativeSubCropType";
                    break;
                case ESearchType.Tagstatus: // 人群包/智投包-状态
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.PlatformLimitType: // 创意-限投人群包
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.SmallPortrayalQualifiedType: // 投放管理-小流量人群资格
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.OpenType: // 人群包/智投包-推广方式
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.Mediagroup: // 人群包/智投包-场景
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.BidWord:// 关键词
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.SmallPortrayalStatus: // 投放管理-小流量人群状态
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.PlatformPlanStatus: // 通投-平台全域计划状态
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.SearchQualityZJSEnum: // 投放管理-智键
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.CreativeMonitorStatus: // 创意-监控状态
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.SearchQualityWJSEnum:// 投放管理-万家
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.CreativeStatusDesc: // 创意-通过状态(推广计划-计划状态)
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.CreativeBaseStatus: // 创意-创意状态
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.PlatformStatus: // 通投-平台类型
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.ScheduleSettingType: // 投放管理-投放时间
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.PortrayalStatus: // 通投-智投人群状态
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
                case ESearchType.SmallPortrayalNumber: // 投放管理-小流量人群策略
                    result = string.Empty; // no such column in the Shenma tables;
                    break;
            }
            return result;
        }
        #endregion
    }
}
