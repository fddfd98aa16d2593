/*
 * A WPF row control for one search condition: the user picks a column from a grouped combo box,
 * then a comparison sign, then enters values in an editor built to suit the column's value type.
 * Changing the column selection drives everything else: it sets MyColumn, refills ComboBox_where
 * and rebuilds the editor controls in StackPanelContent. MySearchModel reads those controls back
 * into an MSearchItem, and SetSearchModel does the reverse, selecting the column and sign and then
 * writing the values. RefreshControl switches between the editing panel and a read-only summary
 * line. The delegate fields let the host react to the add, move and edit clicks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Pro.Common;
using Pro.Common.Attributes;
using Pro.Common.Extensions;
using MelriRio.Component;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.ProShenma.CommonClass;
using AdPlatform = Pro.Model.Enum.ShenmaEnum.AdPlatform;
using MatchType = Pro.Model.Enum.ShenmaEnum.MatchType;
using OnlineStatus = Pro.Model.Enum.ShenmaEnum.OnlineStatus;
using OnlineType = Pro.Model.Enum.ShenmaEnum.OnlineType;
using Status = Pro.Model.Enum.ShenmaEnum.Status;

namespace Pro.ProShenma.Search
{
    /// <summary>
    /// MySearchContorlItem.xaml 的交互逻辑
    /// </summary>
    public partial class MySearchContorlItem
    {
        /// <summary>
        /// Set only by ComboBox_columns_SelectionChanged. GetValueList, GetValueStr and
        /// InitValueEnum all branch on this column's metadata, so assigning it directly does not
        /// rebuild the editor controls to match.
        /// </summary>
        public EAdSearchColumns MyColumn { get; set; }

        /// <summary>
        /// Backing store for MyIndex. It stays 0 until the host assigns a number.
        /// </summary>
        private int _myIndex = 0;

        /// <summary>
        /// True while OptionPanel is shown and false while the summary is shown. Only
        /// RefreshControl changes it, and MyPanel_MouseDown reads it to decide whether a click asks
        /// the host to edit this row.
        /// </summary>
        private bool isEdit = false;

        /// <summary>
        /// Invoked with no arguments by Button_Add_Click. If nothing is assigned, the click does
        /// nothing.
        /// </summary>
        public ItemsAdd_Event ItemsAdd_Click;

        /// <summary>
        /// Invoked with this row by MyPanel_MouseDown, and only while the row is in summary mode.
        /// </summary>
        public ItemsMove_Event ItemsEdit_Click;

        /// <summary>
        /// Invoked with this row by Button_Move_Click, so the handler knows which row raised it.
        /// </summary>
        public ItemsMove_Event ItemsMove_Click;

        /// <summary>
        /// The handler is attached before ItemsSource and SelectedIndex are set. This order
        /// matters: setting SelectedIndex to 0 then fires SelectionChanged, which fills the sign
        /// list and builds the first column's editor. Attached any later, the row would start with
        /// an empty editor and no sign list.
        /// </summary>
        public MySearchContorlItem()
        {
            this.InitializeComponent();
            // One entry per EAdSearchColumns value, in the order Enum.GetValues returns them,
            // which is sorted by underlying value.
            ObservableCollection<MyColumnsModel> ACOlumnModels = new ObservableCollection<MyColumnsModel>();
            foreach (EAdSearchColumns column in Enum.GetValues(typeof(EAdSearchColumns)))
            {
                ACOlumnModels.Add(new MyColumnsModel(column));
            }
            //分组
            var cv = new ListCollectionView((IList)ACOlumnModels);
            // Groups the drop-down by MyColumnsModel.ColumnType. The string must match that
            // property's name, or the grouping silently has no key.
            cv.GroupDescriptions.Add(new PropertyGroupDescription("ColumnType"));
            // Must stay ahead of the SelectedIndex assignment below, so that the first column's
            // editor is built on construction.
            this.ComboBox_columns.SelectionChanged += this.ComboBox_columns_SelectionChanged;
            this.ComboBox_columns.ItemsSource = cv;
            this.ComboBox_columns.SelectedIndex = 0;
        }

        /// <summary>
        /// Signature of ItemsAdd_Click. No row is passed.
        /// </summary>
        public delegate void ItemsAdd_Event();

        /// <summary>
        /// Signature of the edit and move callbacks. The row is passed so the handler can identify
        /// it.
        /// </summary>
        public delegate void ItemsMove_Event(MySearchContorlItem item);

        /// <summary>
        /// The setter writes the same text into both labels, so the number shows in edit mode and
        /// in summary mode. For example, 3 produces "3.".
        /// </summary>
        public int MyIndex
        {
            get
            {
                return this._myIndex;
            }

            set
            {
                this._myIndex = value;
                this.Label_Index.Content = MyIndex + ".";
                this.DisplayIndex.Content = MyIndex + ".";
            }
        }

        /// <summary>
        /// Builds a new MSearchItem on every read, from MyColumn's metadata, the selected sign and
        /// the current editor values. It returns null when GetValueList yields nothing. An Enum
        /// column with no box checked, or a Date column with no date picked, gives null. A Text
        /// column left at its placeholder gives [""] and is therefore not null.
        /// </summary>
        public MSearchItem MySearchModel
        {
            get
            {
                MSearchItem r = new MSearchItem();
                // Name and Type are what SetSearchModel later matches on to pick the column again,
                // so they make the restore round trip possible.
                r.ColumnName = this.MyColumn.AttachSearchColumnData().Name;
                r.ColumnType = this.MyColumn.AttachSearchColumnData().Type;
                r.ValueType = this.MyColumn.AttachSearchColumnData().ValueType;
                r.Sign = this.MySearchSign;
                r.ValueList = this.GetValueList();

                return r.ValueList.Count == 0 ? null : r;
            }
        }

        /// <summary>
        /// Relies on ComboBox_where holding a MyWhereModel selection. Both paths that fill that
        /// combo set SelectedIndex to 0 for this reason.
        /// </summary>
        public SearchSign MySearchSign
        {
            get
            {
                MyWhereModel myModel = (MyWhereModel)this.ComboBox_where.SelectedItem;
                return myModel.Where;
            }
        }

        /// <summary>
        /// Passing true shows the editing panel with an arrow cursor. Passing false shows the
        /// summary with a hand cursor, hinting that it is clickable. The summary text is refreshed
        /// only on this switch, so edits appear there only after leaving edit mode.
        /// </summary>
        public void RefreshControl(bool b)
        {
            this.isEdit = b;
            if (b)
            {
                this.OptionPanel.Visibility = Visibility.Visible;
                this.DisplayPanel.Visibility = Visibility.Collapsed;
                this.MyPanel.Cursor = Cursors.Arrow;
            }
            else
            {
                this.OptionPanel.Visibility = Visibility.Collapsed;
                this.DisplayPanel.Visibility = Visibility.Visible;
                this.MyPanel.Cursor = Cursors.Hand;
                this.InitDisplayControl();
            }
        }

        /// <summary>
        /// Restores a saved condition. It maps the (ColumnType, ColumnName) pair to an enum column,
        /// selects that column, reloads and selects the sign, then writes the values. For example,
        /// Group with "Price" maps to GPrice. An unknown type or name falls back to PName. The
        /// names matched here must equal the metadata Name that MySearchModel stores, or a saved
        /// item cannot be reopened.
        /// </summary>
        public void SetSearchModel(MSearchItem modelValue)
        {
            // Fallback column for any type or name that no case below matches.
            EAdSearchColumns column = EAdSearchColumns.PName;
            switch (modelValue.ColumnType)
            {
                case SearchColumnType.Plan:
                    switch (modelValue.ColumnName)
                    {
                        case "Pause":
                            column = EAdSearchColumns.PPause;
                            break;
                        case "Tag":
                            column = EAdSearchColumns.PTag;
                            break;
                        case "PlanName":
                            column = EAdSearchColumns.PName;
                            break;
                        case "Budget":
                            column = EAdSearchColumns.PBudget;
                            break;
                        case "OnlineStatus":
                            column = EAdSearchColumns.POnlineStatus;
                            break;
                    }
                    break;
                case SearchColumnType.Group:
                    switch (modelValue.ColumnName)
                    {
                        case "Pause":
                            column = EAdSearchColumns.GPause;
                            break;
                        case "Tag":
                            column = EAdSearchColumns.GTag;
                            break;
                        case "GroupName":
                            column = EAdSearchColumns.GName;
                            break;
                        case "OnlineStatus":
                            column = EAdSearchColumns.GOnlineStatus;
                            break;
                        case "AdPlatformOS":
                            column = EAdSearchColumns.GAdPlatformOS;
                            break;
                        case "Price":
                            column = EAdSearchColumns.GPrice;
                            break;
                    }
                    break;
                case SearchColumnType.Keyword:
                    switch (modelValue.ColumnName)
                    {
                        case "Pause":
                            column = EAdSearchColumns.KPause;
                            break;
                        case "Tag":
                            column = EAdSearchColumns.KTag;
                            break;
                        case "Keyword":
                            column = EAdSearchColumns.KKeyword;
                            break;
                        case "OnlineStatus":
                            column = EAdSearchColumns.KOnlineStatus;
                            break;
                        case "Price":
                            column = EAdSearchColumns.KPrice;
                            break;
                        case "Url":
                            column = EAdSearchColumns.KUrl;
                            break;
                        case "MatchType":
                            column = EAdSearchColumns.KMathType;
                            break;
                    }
                    break;
                case SearchColumnType.Idea:
                    switch (modelValue.ColumnName)
                    {
                        case "Pause":
                            column = EAdSearchColumns.IPause;
                            break;
                        case "Tag":
                            column = EAdSearchColumns.ITag;
                            break;
                        case "Title":
                            column = EAdSearchColumns.ITitle;
                            break;
                        case "Description1":
                            column = EAdSearchColumns.IDescription1;
                            break;
                        case "VisitUrl":
                            column = EAdSearchColumns.IVisitUrl;
                            break;
                        case "ShowUrl":
                            column = EAdSearchColumns.IShowUrl;
                            break;
                        case "OnlineStatus":
                            column = EAdSearchColumns.IOnlineStatus;
                            break;
                    }
                    break;
                case SearchColumnType.Sitelinks:
                    switch (modelValue.ColumnName)
                    {
                        case "Pause":
                            column = EAdSearchColumns.SPause;
                            break;
                        case "Tag":
                            column = EAdSearchColumns.STag;
                            break;
                        case "Description1":
                            column = EAdSearchColumns.SDescription1;
                            break;
                        case "DescriptionUrl1":
                            column = EAdSearchColumns.SDescriptionUrl1;
                            break;
                        case "Description2":
                            column = EAdSearchColumns.SDescription2;
                            break;
                        case "DescriptionUrl2":
                            column = EAdSearchColumns.SDescriptionUrl2;
                            break;
                        case "Description3":
                            column = EAdSearchColumns.SDescription3;
                            break;
                        case "DescriptionUrl3":
                            column = EAdSearchColumns.SDescriptionUrl3;
                            break;
                        case "Description4":
                            column = EAdSearchColumns.SDescription4;
                            break;
                        case "DescriptionUrl4":
                            column = EAdSearchColumns.SDescriptionUrl4;
                            break;
                        case "OnlineStatus":
                            column = EAdSearchColumns.SOnlineStatus;
                            break;
                    }
                    break;
                case SearchColumnType.MPhone:
                    switch (modelValue.ColumnName)
                    {
                        case "Pause":
                            column = EAdSearchColumns.MPPause;
                            break;
                        case "Tag":
                            column = EAdSearchColumns.MPTag;
                            break;
                        case "PhoneNum":
                            column = EAdSearchColumns.MPPhoneNum;
                            break;
                        case "OnlineStatus":
                            column = EAdSearchColumns.MPOnlineStatus;
                            break;
                    }
                    break;
                case SearchColumnType.App:
                    switch (modelValue.ColumnName)
                    {
                        case "Pause":
                            column = EAdSearchColumns.APause;
                            break;
                        case "Tag":
                            column = EAdSearchColumns.ATag;
                            break;
                        case "APPName":
                            column = EAdSearchColumns.AAPPName;
                            break;
                        case "DownloadAddrIOS":
                            column = EAdSearchColumns.ADownloadAddrIOS;
                            break;
                        case "DownloadAddrAndroid":
                            column = EAdSearchColumns.ADownloadAddrAndroid;
                            break;
                        case "DetailAddrAndroid":
                            column = EAdSearchColumns.ADetailAddrAndroid;
                            break;
                        case "OnlineStatus":
                            column = EAdSearchColumns.AOnlineStatus;
                            break;
                    }
                    break;
                case SearchColumnType.APPExt:
                    switch (modelValue.ColumnName)
                    {
                        case "Pause":
                            column = EAdSearchColumns.APPause;
                            break;
                        case "Tag":
                            column = EAdSearchColumns.APTag;
                            break;
                        case "Title":
                            column = EAdSearchColumns.APTitle;
                            break;
                        case "Description":
                            column = EAdSearchColumns.APDescription;
                            break;
                        case "APPName":
                            column = EAdSearchColumns.APAPPName;
                            break;
                        case "DownloadAddrIOS":
                            column = EAdSearchColumns.APDownloadAddrIOS;
                            break;
                        case "DownloadAddrAndroid":
                            column = EAdSearchColumns.APDownloadAddrAndroid;
                            break;
                        case "VisitUrl":
                            column = EAdSearchColumns.APVisitUrl;
                            break;
                        case "ShowUrl":
                            column = EAdSearchColumns.APShowUrl;
                            break;
                        case "OnlineStatus":
                            column = EAdSearchColumns.APOnlineStatus;
                            break;
                    }
                    break;
                case SearchColumnType.Creative:
                    switch (modelValue.ColumnName)
                    {
                        case "Pause":
                            column = EAdSearchColumns.ACPause;
                            break;
                        case "Tag":
                            column = EAdSearchColumns.ACTag;
                            break;
                        case "Title":
                            column = EAdSearchColumns.ACTitle;
                            break;
                        case "Description1":
                            column = EAdSearchColumns.ACDescription1;
                            break;
                        case "Description2":
                            column = EAdSearchColumns.ACDescription2;
                            break;
                        case "Description3":
                            column = EAdSearchColumns.ACDescription3;
                            break;
                        case "PhoneNum":
                            column = EAdSearchColumns.ACPhoneNum;
                            break;
                        case "VisitUrl":
                            column = EAdSearchColumns.ACVisitUrl;
                            break;
                        case "ShowUrl":
                            column = EAdSearchColumns.ACShowUrl;
                            break;
                        case "OnlineStatus":
                            column = EAdSearchColumns.ACOnlineStatus;
                            break;
                    }
                    break;
            }
            // Holds the sign list that becomes ComboBox_where.ItemsSource for the matched column.
            List<MyWhereModel> myWhereModels = new List<MyWhereModel>();
            // Walks the grouped view and compares enum names as strings to find the entry for the
            // mapped column.
            foreach (var item in this.ComboBox_columns.ItemsSource)
            {
                MyColumnsModel model = item as MyColumnsModel;
                if (model.Column.ToString().Equals(column.ToString()))
                {
                    // If this differs from the current selection, it raises SelectionChanged,
                    // which rebuilds StackPanelContent and fills ComboBox_where.Items directly. If
                    // the same column is already selected, no event fires and the existing editor
                    // controls, with their current state, are kept.
                    this.ComboBox_columns.SelectedItem = item;
                    // Items must be empty before ItemsSource is assigned, because WPF throws when
                    // both are used.
                    this.ComboBox_where.Items.Clear();
                    foreach (SearchSign whereEnum in CommonClass.DicAdWheres.Value[model.Column])
                    {
                        myWhereModels.Add(new MyWhereModel(whereEnum));
                    }
                    // Leaves ComboBox_where in ItemsSource mode. The column handler sets
                    // ItemsSource back to null before adding items directly.
                    this.ComboBox_where.ItemsSource = myWhereModels;
                    // Selects the first sign, so a sign is chosen even when the saved one is not
                    // in this column's list.
                    this.ComboBox_where.SelectedIndex = 0;
                    break;
                }
            }
            // Replaces that default with the saved sign when the list contains it. Items are
            // compared by their Where value, because the MyWhereModel objects are new each time.
            foreach (var item in this.ComboBox_where.ItemsSource)
            {
                MyWhereModel model1 = (MyWhereModel)item;
                if (model1.Where == modelValue.Sign)
                {
                    this.ComboBox_where.SelectedItem = item;
                    break;
                }
            }
            // Runs last because it writes into the editor controls that the column selection above
            // has just built.
            SetValues(modelValue);
        }

        /// <summary>
        /// A click does nothing when no handler is assigned.
        /// </summary>
        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            if (this.ItemsAdd_Click != null)
            {
                this.ItemsAdd_Click();
            }
        }

        /// <summary>
        /// Passes this row so the handler can tell which row's move button was pressed.
        /// </summary>
        private void Button_Move_Click(object sender, RoutedEventArgs e)
        {
            if (this.ItemsMove_Click != null)
            {
                this.ItemsMove_Click(this);
            }
        }

        /// <summary>
        /// Reacts to a column change. It stores the column, reloads the signs allowed for it and
        /// replaces the value editor with one that suits its ValueType. A null selection, for
        /// example while the view is being reset, is ignored so nothing is cleared.
        /// </summary>
        private void ComboBox_columns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MyColumnsModel selModel = this.ComboBox_columns.SelectedItem as MyColumnsModel;
            if (selModel == null)
            {
                return;
            }
            this.MyColumn = selModel.Column;
            // Clearing ItemsSource first is needed after SetSearchModel has bound a list, because
            // Items.Add is rejected while ItemsSource is set.
            this.ComboBox_where.ItemsSource = null;
            this.ComboBox_where.Items.Clear();
            // Allowed signs come from the list that CommonClass.DicAdWheres.Value holds for this
            // column. They are added in that list's order, so index 0 below is its first sign.
            foreach (SearchSign whereEnum in CommonClass.DicAdWheres.Value[selModel.Column])
            {
                this.ComboBox_where.Items.Add(new MyWhereModel(whereEnum));
            }
            // Gives MySearchSign a selection as soon as the column changes.
            this.ComboBox_where.SelectedIndex = 0;
            // Discards the previous editor and any values typed into it.
            this.StackPanelContent.Children.Clear();
            switch (this.MyColumn.AttachSearchColumnData().ValueType)
            {
                // A multi-line box that accepts Return, one search text per line. DefaultText is
                // the placeholder that GetValueList and GetValueStr compare against to treat the
                // box as blank. GetValueList enforces the 1000-line limit that the placeholder
                // states.
                case SearchColumnValueType.Text:
                    MyTextBox txt = new MyTextBox();
                    txt.Style = (Style)this.FindResource("SearchModelMultTextBoxStyle");
                    txt.DefaultText = "最多同时搜索1000个文本(每行1个)";
                    txt.IsDigitalText = false;
                    txt.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    txt.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                    txt.AcceptsReturn = true;
                    txt.Height = 80;
                    this.StackPanelContent.Children.Add(txt);
                    break;
                // Checkboxes are built per column in InitValueEnum.
                case SearchColumnValueType.Enum:
                    this.InitValueEnum();
                    break;
                // A single digit-only box. Only the plan budget column gets a placeholder.
                // GetValueList turns that placeholder into "0", and SetValues turns "0" back into
                // an empty box.
                case SearchColumnValueType.Figure:
                    MyTextBox txt2 = new MyTextBox();
                    txt2.IsDigitalText = true;
                    if (this.MyColumn.AttachSearchColumnData().Name=="Budget"&&this.MyColumn.AttachSearchColumnData().Type==SearchColumnType.Plan)
                    {
                        txt2.DefaultText = "不限定额度";
                    }
                    txt2.Height = 25;
                    this.StackPanelContent.Children.Add(txt2);
                    break;
                // The long format affects display only. GetValueList always emits yyyy-MM-dd.
                case SearchColumnValueType.Date:
                    Microsoft.Windows.Controls.DatePicker dptPicker = new Microsoft.Windows.Controls.DatePicker();
                    dptPicker.SelectedDateFormat = System.Windows.Controls.DatePickerFormat.Long;
                    dptPicker.Height = 25;
                    this.StackPanelContent.Children.Add(dptPicker);
                    break;
            }

        }

        private void ComboBox_where_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// 得到值
        /// </summary>
        private List<string> GetValueList()
        {
            // Reads values from the editor children. Children are matched by exact GetType()
            // equality, so subclasses of the expected control types are skipped. An Enum column
            // yields the int Tag of each checked box as a string, in display order.
            List<string> r = new List<string>();
            switch (this.MyColumn.AttachSearchColumnData().ValueType)
            {
                case SearchColumnValueType.Enum:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(CheckBox))
                        {
                            CheckBox ce = item as CheckBox;
                            // Reads IsChecked.Value directly. This works because the boxes created
                            // here are only ever checked or unchecked.
                            if (ce.IsChecked.Value)
                            {
                                r.Add(ce.Tag.ToString());
                            }
                        }
                    }
                    break;
                case SearchColumnValueType.Figure:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(MyTextBox))
                        {
                            MyTextBox txt = item as MyTextBox;
                            // A box still showing its placeholder counts as "0". For example, a
                            // plan budget left blank gives ["0"], and SetValues maps it back to an
                            // empty box.
                            if (txt.Text == txt.DefaultText)
                                r.Add("0");
                            else
                                r.Add(((TextBox)item).Text.Trim());
                        }
                    }
                    break;
                case SearchColumnValueType.Text:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(MyTextBox))
                        {
                            MyTextBox txt = item as MyTextBox;
                            if (txt.Text != txt.DefaultText)
                            {
                                // URL searches keep blank lines as "" entries so line positions
                                // survive, while other text columns drop them. For example,
                                // "a\r\n\r\nb" gives ["a","","b"] for KUrl and ["a","b"]
                                // otherwise.
                                if (this.MyColumn == EAdSearchColumns.KUrl)
                                {
                                    // Splits only on "\r\n", so a lone "\n" stays inside its
                                    // entry.
                                    string[] values = txt.Text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                    for (int i = 0; i < values.Count(); i++)
                                    {
                                        string item1 = values[i];
                                        if (string.IsNullOrEmpty(item1.Trim()))
                                            r.Add("");
                                        else
                                            r.Add(item1.Trim());
                                    }
                                }
                                else
                                {
                                    // RemoveEmptyEntries drops only truly empty lines.
                                    // Whitespace-only lines still reach the trim check below,
                                    // which discards them.
                                    string[] values = txt.Text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                                    for (int i = 0; i < values.Count(); i++)
                                    {
                                        string item1 = values[i];
                                        if (!string.IsNullOrEmpty(item1.Trim()))
                                            r.Add(item1.Trim());
                                    }
                                }
                                // A box whose lines were all blank still yields one "" entry. The
                                // placeholder branch below does the same, so a text condition
                                // never makes MySearchModel return null.
                                if (r.Count == 0) r.Add("");
                                // Keeps only the first 1000 entries. For example, 1200 lines leads
                                // to RemoveRange(1000, 200).
                                if (r.Count > 1000)
                                {
                                    r.RemoveRange(1000, r.Count - 1000);
                                }
                            }
                            else
                                r.Add("");
                        }
                    }
                    break;
                case SearchColumnValueType.Date:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(Microsoft.Windows.Controls.DatePicker))
                        {
                            // An unpicked date adds nothing, which leaves the list empty and makes
                            // MySearchModel return null.
                            DateTime? newTime = ((Microsoft.Windows.Controls.DatePicker)item).SelectedDate;
                            if (newTime != null)
                            {
                                r.Add(((Microsoft.Windows.Controls.DatePicker)item).SelectedDate.Value.ToString("yyyy-MM-dd"));
                            }
                        }
                    }
                    break;
            }
            return r;
        }

        private string GetValueStr()
        {
            // Builds the one-line summary text, which may differ from what GetValueList returns.
            // Enum columns show checkbox captions rather than Tags. Figure shows the box's raw
            // text, and Date shows the picker's text.
            string r = "";
            switch (this.MyColumn.AttachSearchColumnData().ValueType)
            {
                case SearchColumnValueType.Enum:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(CheckBox))
                        {
                            CheckBox ce = item as CheckBox;
                            if (ce.IsChecked.Value)
                            {
                                // Puts the separator only between captions, so checking A and B
                                // gives "A、B".
                                if (!string.IsNullOrEmpty(r))
                                {
                                    r += "、";
                                }
                                r += ce.Content;
                            }
                        }
                    }
                    break;
                case SearchColumnValueType.Figure:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(TextBox) || item.GetType() == typeof(MyTextBox))
                        {
                            r = ((TextBox)item).Text;
                        }
                    }
                    break;
                case SearchColumnValueType.Text:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(MyTextBox))
                        {
                            MyTextBox txt = ((MyTextBox)item);
                            if (((MyTextBox)item).Text != txt.DefaultText)
                            {
                                // Splits on either '\r' or '\n' and drops empties, so "\r\n" pairs
                                // and blank lines vanish. Unlike GetValueList, it does not trim
                                // entries and does not stop at 1000.
                                string[] values = ((MyTextBox)item).Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                r=string.Join("、", values);
                            }
                            else
                                r = "";
                        }
                    }
                    break;
                case SearchColumnValueType.Date:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(Microsoft.Windows.Controls.DatePicker))
                        {
                            r = ((Microsoft.Windows.Controls.DatePicker)item).Text;
                        }
                    }
                    break;
            }
            return r;
        }

        /// <summary>
        /// 初始化显示控件值
        /// </summary>
        private void InitDisplayControl()
        {
            // Copies the index, the column's description, the sign text and the value summary into
            // the read-only controls. The value summary also becomes the tooltip, so text cut off
            // in the label can still be read in full.
            this.DisplayIndex.Content = MyIndex + ".";
            this.DisplayName.Content = this.MyColumn.AttachSearchColumnData().Description;
            // The combo's Text is the selected MyWhereModel's ToString, which is the sign's
            // display text.
            this.DisplayWhere.Content = this.ComboBox_where.Text;
            this.DisplayValue.Text = this.GetValueStr();
            this.DisplayValue.ToolTip = this.GetValueStr();
        }

        private void InitValueEnum()
        {
            // Called only from the Enum branch of the column handler. It adds one CheckBox per
            // allowed value, with the display text as Content and the int value as Tag.
            // GetValueList emits that Tag and SetValues matches on it. An Enum-typed column with
            // no case here gets no boxes, so its MySearchModel is always null.
            switch (this.MyColumn.AttachSearchColumnData().ValueType)
            {
                case SearchColumnValueType.Enum:
                    switch (this.MyColumn)
                    {
                        // The order of the Add calls is the order the boxes appear in and the
                        // order their Tags are returned in.
                        case EAdSearchColumns.POnlineStatus:
                            CheckBox checkBox_POnlineStatus_ChildPause = new CheckBox() { Content = OnlineStatus.PlanChildPause.GetAttachBinderData(), Tag = (int)OnlineStatus.PlanChildPause };
                            this.StackPanelContent.Children.Add(checkBox_POnlineStatus_ChildPause);
                            CheckBox checkBox_POnlineStatus_ChildSystemPause = new CheckBox() { Content = OnlineStatus.PlanChildSystemPause.GetAttachBinderData(), Tag = (int)OnlineStatus.PlanChildSystemPause };
                            this.StackPanelContent.Children.Add(checkBox_POnlineStatus_ChildSystemPause);
                            CheckBox checkBox_POnlineStatus_Normal = new CheckBox() { Content = OnlineStatus.PlanNormal.GetAttachBinderData(), Tag = (int)OnlineStatus.PlanNormal };
                            this.StackPanelContent.Children.Add(checkBox_POnlineStatus_Normal);
                            CheckBox checkBox_POnlineStatus_Pause = new CheckBox() { Content = OnlineStatus.PlanPause.GetAttachBinderData(), Tag = (int)OnlineStatus.PlanPause };
                            this.StackPanelContent.Children.Add(checkBox_POnlineStatus_Pause);
                            break;
                        // The group status column offers only two states, so its Tags differ from
                        // those in the plan and keyword lists.
                        case EAdSearchColumns.GOnlineStatus:
                            CheckBox checkBox_GOnlineStatus_ParentPause = new CheckBox() { Content = OnlineStatus.GroupParentPause.GetAttachBinderData(), Tag = (int)OnlineStatus.GroupParentPause };
                            this.StackPanelContent.Children.Add(checkBox_GOnlineStatus_ParentPause);
                            CheckBox checkBox_OnlineStatus_Normal = new CheckBox() { Content = OnlineStatus.GroupNormal.GetAttachBinderData(), Tag = (int)OnlineStatus.GroupNormal };
                            this.StackPanelContent.Children.Add(checkBox_OnlineStatus_Normal);
                            break;
                        // Seven platform boxes, each tagged with its AdPlatform value.
                        case EAdSearchColumns.GAdPlatformOS:
                            CheckBox checkBox_A = new CheckBox() { Content = AdPlatform.Android.GetAttachBinderData(), Tag = (int)AdPlatform.Android };
                            this.StackPanelContent.Children.Add(checkBox_A);
                            CheckBox checkBox_C = new CheckBox() { Content = AdPlatform.ComputerSide.GetAttachBinderData(), Tag = (int)AdPlatform.ComputerSide };
                            this.StackPanelContent.Children.Add(checkBox_C);
                            CheckBox checkBox_I = new CheckBox() { Content = AdPlatform.IOS.GetAttachBinderData(), Tag = (int)AdPlatform.IOS };
                            this.StackPanelContent.Children.Add(checkBox_I);
                            CheckBox checkBox_O = new CheckBox() { Content = AdPlatform.Other.GetAttachBinderData(), Tag = (int)AdPlatform.Other };
                            this.StackPanelContent.Children.Add(checkBox_O);
                            CheckBox checkBox_P = new CheckBox() { Content = AdPlatform.Platform.GetAttachBinderData(), Tag = (int)AdPlatform.Platform };
                            this.StackPanelContent.Children.Add(checkBox_P);
                            CheckBox checkBox_W = new CheckBox() { Content = AdPlatform.Wap.GetAttachBinderData(), Tag = (int)AdPlatform.Wap };
                            this.StackPanelContent.Children.Add(checkBox_W);
                            CheckBox checkBox_T = new CheckBox() { Content = AdPlatform.Tablet.GetAttachBinderData(), Tag = (int)AdPlatform.Tablet };
                            this.StackPanelContent.Children.Add(checkBox_T);
                            break;
                        case EAdSearchColumns.KOnlineStatus:
                            CheckBox checkBox_KOnlineStatus_ParentBidPause = new CheckBox() { Content = OnlineStatus.KeywordParentBidPause.GetAttachBinderData(), Tag = (int)OnlineStatus.KeywordParentBidPause };
                            this.StackPanelContent.Children.Add(checkBox_KOnlineStatus_ParentBidPause);
                            CheckBox checkBox_KOnlineStatus_ParentPause = new CheckBox() { Content = OnlineStatus.KeywordParentPause.GetAttachBinderData(), Tag = (int)OnlineStatus.KeywordParentPause };
                            this.StackPanelContent.Children.Add(checkBox_KOnlineStatus_ParentPause);
                            CheckBox checkBox_KOnlineStatus_Normal = new CheckBox() { Content = OnlineStatus.KeywordNormal.GetAttachBinderData(), Tag = (int)OnlineStatus.KeywordNormal };
                            this.StackPanelContent.Children.Add(checkBox_KOnlineStatus_Normal);
                            CheckBox checkBox_KOnlineStatus_Pause = new CheckBox() { Content = OnlineStatus.KeywordPause.GetAttachBinderData(), Tag = (int)OnlineStatus.KeywordPause };
                            this.StackPanelContent.Children.Add(checkBox_KOnlineStatus_Pause);
                            break;
                        case EAdSearchColumns.IOnlineStatus:
                            CheckBox checkBox_IOnlineStatus_ParentBidPause = new CheckBox() { Content = OnlineStatus.IdeaParentBidPause.GetAttachBinderData(), Tag = (int)OnlineStatus.IdeaParentBidPause };
                            this.StackPanelContent.Children.Add(checkBox_IOnlineStatus_ParentBidPause);
                            CheckBox checkBox_IOnlineStatus_Pending = new CheckBox() { Content = OnlineStatus.IdeaPending.GetAttachBinderData(), Tag = (int)OnlineStatus.IdeaPending };
                            this.StackPanelContent.Children.Add(checkBox_IOnlineStatus_Pending);
                            CheckBox checkBox_IOnlineStatus_Normal = new CheckBox() { Content = OnlineStatus.IdeaNormal.GetAttachBinderData(), Tag = (int)OnlineStatus.IdeaNormal };
                            this.StackPanelContent.Children.Add(checkBox_IOnlineStatus_Normal);
                            CheckBox checkBox_IOnlineStatus_Reject = new CheckBox() { Content = OnlineStatus.IdeaReject.GetAttachBinderData(), Tag = (int)OnlineStatus.IdeaReject };
                            this.StackPanelContent.Children.Add(checkBox_IOnlineStatus_Reject);
                            break;
                        case EAdSearchColumns.SOnlineStatus:
                            CheckBox checkBox_SOnlineStatus_DeleteByDelKeyword = new CheckBox() { Content = OnlineStatus.SitelinkDeleteByDelKeyword.GetAttachBinderData(), Tag = (int)OnlineStatus.SitelinkDeleteByDelKeyword };
                            this.StackPanelContent.Children.Add(checkBox_SOnlineStatus_DeleteByDelKeyword);
                            CheckBox checkBox_SOnlineStatus_ParentPause = new CheckBox() { Content = OnlineStatus.SitelinkParentPause.GetAttachBinderData(), Tag = (int)OnlineStatus.SitelinkParentPause };
                            this.StackPanelContent.Children.Add(checkBox_SOnlineStatus_ParentPause);
                            CheckBox checkBox_SOnlineStatus_Normal = new CheckBox() { Content = OnlineStatus.SitelinkNormal.GetAttachBinderData(), Tag = (int)OnlineStatus.SitelinkNormal };
                            this.StackPanelContent.Children.Add(checkBox_SOnlineStatus_Normal);
                            CheckBox checkBox_SOnlineStatus_Pause = new CheckBox() { Content = OnlineStatus.SitelinkPause.GetAttachBinderData(), Tag = (int)OnlineStatus.SitelinkPause };
                            this.StackPanelContent.Children.Add(checkBox_SOnlineStatus_Pause);
                            break;
                        case EAdSearchColumns.MPOnlineStatus:
                            CheckBox checkBox_MPOnlineStatus_Auditing = new CheckBox() { Content = OnlineStatus.PhoneAuditing.GetAttachBinderData(), Tag = (int)OnlineStatus.PhoneAuditing };
                            this.StackPanelContent.Children.Add(checkBox_MPOnlineStatus_Auditing);
                            CheckBox checkBox_MPOnlineStatus_Pass = new CheckBox() { Content = OnlineStatus.PhonePass.GetAttachBinderData(), Tag = (int)OnlineStatus.PhonePass };
                            this.StackPanelContent.Children.Add(checkBox_MPOnlineStatus_Pass);
                            CheckBox checkBox_MPOnlineStatus_Normal = new CheckBox() { Content = OnlineStatus.PhoneNormal.GetAttachBinderData(), Tag = (int)OnlineStatus.PhoneNormal };
                            this.StackPanelContent.Children.Add(checkBox_MPOnlineStatus_Normal);
                            CheckBox checkBox_MPOnlineStatus_Reject = new CheckBox() { Content = OnlineStatus.PhoneReject.GetAttachBinderData(), Tag = (int)OnlineStatus.PhoneReject };
                            this.StackPanelContent.Children.Add(checkBox_MPOnlineStatus_Reject);
                            break;
                        case EAdSearchColumns.AOnlineStatus:
                            CheckBox checkBox_AOnlineStatus_ParentCreativePause = new CheckBox() { Content = OnlineStatus.AppParentCreativePause.GetAttachBinderData(), Tag = (int)OnlineStatus.AppParentCreativePause };
                            this.StackPanelContent.Children.Add(checkBox_AOnlineStatus_ParentCreativePause);
                            CheckBox checkBox_AOnlineStatus_ParentWordPause = new CheckBox() { Content = OnlineStatus.AppParentWordPause.GetAttachBinderData(), Tag = (int)OnlineStatus.AppParentWordPause };
                            this.StackPanelContent.Children.Add(checkBox_AOnlineStatus_ParentWordPause);
                            CheckBox checkBox_AOnlineStatus_Normal = new CheckBox() { Content = OnlineStatus.AppNormal.GetAttachBinderData(), Tag = (int)OnlineStatus.AppNormal };
                            this.StackPanelContent.Children.Add(checkBox_AOnlineStatus_Normal);
                            CheckBox checkBox_AOnlineStatus_Pending = new CheckBox() { Content = OnlineStatus.AppPending.GetAttachBinderData(), Tag = (int)OnlineStatus.AppPending };
                            this.StackPanelContent.Children.Add(checkBox_AOnlineStatus_Pending);
                            break;
                        case EAdSearchColumns.APOnlineStatus:
                            CheckBox checkBox_APOnlineStatus_ParentPause = new CheckBox() { Content = OnlineStatus.AppExtParentPause.GetAttachBinderData(), Tag = (int)OnlineStatus.AppExtParentPause };
                            this.StackPanelContent.Children.Add(checkBox_APOnlineStatus_ParentPause);
                            CheckBox checkBox_APOnlineStatus_Reject = new CheckBox() { Content = OnlineStatus.AppExtReject.GetAttachBinderData(), Tag = (int)OnlineStatus.AppExtReject };
                            this.StackPanelContent.Children.Add(checkBox_APOnlineStatus_Reject);
                            CheckBox checkBox_APOnlineStatus_Reroll = new CheckBox() { Content = OnlineStatus.AppExtReroll.GetAttachBinderData(), Tag = (int)OnlineStatus.AppExtReroll };
                            this.StackPanelContent.Children.Add(checkBox_APOnlineStatus_Reroll);
                            CheckBox checkBox_APOnlineStatus_Normal = new CheckBox() { Content = OnlineStatus.AppExtNormal.GetAttachBinderData(), Tag = (int)OnlineStatus.AppExtNormal };
                            this.StackPanelContent.Children.Add(checkBox_APOnlineStatus_Normal);
                            CheckBox checkBox_APOnlineStatus_Pass = new CheckBox() { Content = OnlineStatus.AppExtPass.GetAttachBinderData(), Tag = (int)OnlineStatus.AppExtPass };
                            this.StackPanelContent.Children.Add(checkBox_APOnlineStatus_Pass);
                            CheckBox checkBox_APOnlineStatus_Audit = new CheckBox() { Content = OnlineStatus.AppExtAudit.GetAttachBinderData(), Tag = (int)OnlineStatus.AppExtAudit };
                            this.StackPanelContent.Children.Add(checkBox_APOnlineStatus_Audit);
                            break;
                        case EAdSearchColumns.ACOnlineStatus:
                            CheckBox checkBox_ACOnlineStatus_ParentPause = new CheckBox() { Content = OnlineStatus.CreativeParentPause.GetAttachBinderData(), Tag = (int)OnlineStatus.CreativeParentPause };
                            this.StackPanelContent.Children.Add(checkBox_ACOnlineStatus_ParentPause);
                            CheckBox checkBox_ACOnlineStatus_ParentCreativePause = new CheckBox() { Content = OnlineStatus.CreativeParentCreativePause.GetAttachBinderData(), Tag = (int)OnlineStatus.CreativeParentCreativePause };
                            this.StackPanelContent.Children.Add(checkBox_ACOnlineStatus_ParentCreativePause);
                            CheckBox checkBox_ACOnlineStatus_WordPause = new CheckBox() { Content = OnlineStatus.CreativeWordPause.GetAttachBinderData(), Tag = (int)OnlineStatus.CreativeWordPause };
                            this.StackPanelContent.Children.Add(checkBox_ACOnlineStatus_WordPause);
                            CheckBox checkBox_ACOnlineStatus_Normal = new CheckBox() { Content = OnlineStatus.CreativeNormal.GetAttachBinderData(), Tag = (int)OnlineStatus.CreativeNormal };
                            this.StackPanelContent.Children.Add(checkBox_ACOnlineStatus_Normal);
                            CheckBox checkBox_ACOnlineStatus_ParentWordPause = new CheckBox() { Content = OnlineStatus.CreativeParentWordPause.GetAttachBinderData(), Tag = (int)OnlineStatus.CreativeParentWordPause };
                            this.StackPanelContent.Children.Add(checkBox_ACOnlineStatus_ParentWordPause);
                            CheckBox checkBox_ACOnlineStatus_Pause = new CheckBox() { Content = OnlineStatus.CreativePause.GetAttachBinderData(), Tag = (int)OnlineStatus.CreativePause };
                            this.StackPanelContent.Children.Add(checkBox_ACOnlineStatus_Pause);
                            break;
                        // Every Pause column shares the same Status True/False pair, so their
                        // saved values have the same meaning whatever the column type.
                        case EAdSearchColumns.PPause:
                        case EAdSearchColumns.GPause:
                        case EAdSearchColumns.KPause:
                        case EAdSearchColumns.IPause:
                        case EAdSearchColumns.SPause:
                        case EAdSearchColumns.MPPause:
                        case EAdSearchColumns.APause:
                        case EAdSearchColumns.ACPause:
                        case EAdSearchColumns.APPause:
                            CheckBox checkBox_Pause_True = new CheckBox() { Content = Status.True.GetAttachBinderData(), Tag = (int)Status.True };
                            this.StackPanelContent.Children.Add(checkBox_Pause_True);
                            CheckBox checkBox_Pause_False = new CheckBox() { Content = Status.False.GetAttachBinderData(), Tag = (int)Status.False };
                            this.StackPanelContent.Children.Add(checkBox_Pause_False);
                            break;
                        // Every Tag column shares the three OnlineType values.
                        case EAdSearchColumns.PTag:
                        case EAdSearchColumns.GTag:
                        case EAdSearchColumns.KTag:
                        case EAdSearchColumns.ITag:
                        case EAdSearchColumns.STag:
                        case EAdSearchColumns.MPTag:
                        case EAdSearchColumns.ATag:
                        case EAdSearchColumns.ACTag:
                        case EAdSearchColumns.APTag:
                            CheckBox checkBox_Tag_True = new CheckBox() { Content = OnlineType.True.GetAttachBinderData(), Tag = (int)OnlineType.True };
                            this.StackPanelContent.Children.Add(checkBox_Tag_True);
                            CheckBox checkBox_Tag_False = new CheckBox() { Content = OnlineType.False.GetAttachBinderData(), Tag = (int)OnlineType.False };
                            this.StackPanelContent.Children.Add(checkBox_Tag_False);
                            CheckBox checkBox_Tag_None = new CheckBox() { Content = OnlineType.None.GetAttachBinderData(), Tag = (int)OnlineType.None };
                            this.StackPanelContent.Children.Add(checkBox_Tag_None);
                            break;
                        // Builds one box per MatchType member, so a new member appears without
                        // code changes. Unboxing each value as int requires MatchType's underlying
                        // type to be int.
                        case EAdSearchColumns.KMathType:
                            foreach (int value in Enum.GetValues(typeof(MatchType)))
                            {
                                MatchType item = (MatchType)value;
                                CheckBox checkBox_MathType = new CheckBox() { Content = item.GetAttachBinderData(), Tag = (int)item };
                                this.StackPanelContent.Children.Add(checkBox_MathType);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Only in summary mode does a click ask the host to edit this row. Clicks while editing
        /// are ignored, so clicks on the editor controls do not reach the host's edit callback.
        /// </summary>
        private void MyPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.isEdit)
            {
                if (this.ItemsEdit_Click != null)
                {
                    this.ItemsEdit_Click(this);
                }
            }
        }

        /// <summary>
        /// Writes saved values into the editor built for the current column. It branches on
        /// modelValue.ValueType, so that must match MyColumn's value type. The Figure and Date
        /// branches read ValueList[0] and therefore need a non-empty list, which MySearchModel
        /// guarantees by returning null instead of an empty item.
        /// </summary>
        private void SetValues(MSearchItem modelValue)
        {
            switch (modelValue.ValueType)
            {
                case SearchColumnValueType.Enum:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(CheckBox))
                        {
                            CheckBox ce = item as CheckBox;
                            foreach (string value in modelValue.ValueList)
                            {
                                // Only ever checks boxes and never unchecks them. Any box already
                                // checked in a reused editor stays checked.
                                if (ce.Tag.ToString().Equals(value))
                                {
                                    ce.IsChecked = true;
                                }
                            }
                        }
                    }
                    break;
                case SearchColumnValueType.Figure:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(MyTextBox))
                        {
                            MyTextBox txt = item as MyTextBox;
                            string value = modelValue.ValueList[0];
                            // Reverses GetValueList's placeholder mapping, so a saved "0" shows as
                            // an empty box.
                            if (value == "0")
                                txt.Text = "";
                            else
                                txt.Text = value;
                        }
                    }
                    break;
                case SearchColumnValueType.Text:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(MyTextBox))
                        {
                            MyTextBox txt = item as MyTextBox;
                            string value = "";
                            bool first = true;
                            // Rejoins with "\r\n", the separator GetValueList splits on. For
                            // example, ["a","","b"] becomes "a\r\n\r\nb", and a non-URL column
                            // drops the blank line on the next read.
                            foreach (string strTxt in modelValue.ValueList)
                            {
                                if (first)
                                {
                                    first = false;
                                }
                                else
                                {
                                    value += "\r\n";
                                }
                                value += strTxt;
                            }
                            txt.Text = value;
                        }
                    }
                    break;
                case SearchColumnValueType.Date:
                    foreach (var item in this.StackPanelContent.Children)
                    {
                        if (item.GetType() == typeof(Microsoft.Windows.Controls.DatePicker))
                        {
                            Microsoft.Windows.Controls.DatePicker dp = item as Microsoft.Windows.Controls.DatePicker;
                            // Parses the stored yyyy-MM-dd text with Convert.ToDateTime, then
                            // stops after the first picker.
                            dp.SelectedDate = Convert.ToDateTime(modelValue.ValueList[0]);
                            break;
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Wraps a SearchSign so the combo shows its display text through ToString. SetSearchModel
        /// compares the Where values rather than the wrapper objects.
        /// </summary>
        private class MyWhereModel
        {
            public MyWhereModel(SearchSign where)
            {
                this.Where = where;
            }

            public SearchSign Where { get; set; }

            public override string ToString()
            {
                return this.Where.GetAttachBinderData();
            }
        }

        /// <summary>
        /// Combo entry for one column. Column drives selection, ColumnType feeds the grouping and
        /// ToString gives the caption.
        /// </summary>
        private class MyColumnsModel
        {
            public MyColumnsModel(EAdSearchColumns column)
            {
                this.Column = column;
            }

            public EAdSearchColumns Column { get; set; }
            /// <summary>
            /// Derived from Column on each read. The empty setter discards assignments, so the
            /// grouping always reflects the column's metadata.
            /// </summary>
            public SearchColumnType ColumnType
            {
                get
                {
                    return this.Column.AttachSearchColumnData().Type;
                }
                set
                {
                }
            }

            /// <summary>
            /// The caption shown in the drop-down is the same description InitDisplayControl puts
            /// in the summary.
            /// </summary>
            public override string ToString()
            {
                return this.Column.AttachSearchColumnData().Description;
            }
        }

        /// <summary>
        /// No work is done on load. The column list and first editor are already set up by the
        /// constructor.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
