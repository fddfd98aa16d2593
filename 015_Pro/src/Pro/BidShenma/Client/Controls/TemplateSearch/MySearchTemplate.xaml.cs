/*
 * Edits a list of saved search templates, each holding rows of search conditions. On construction
 * it loads the templates through BidKeywordHelper, makes sure at least one exists, selects the
 * first and builds one MySearchControlItem row per condition in StackPanel_Items. The rows are the
 * live editing state: ConvertToWheres copies them back into the selected template's Conditions. It
 * must run before the selection changes, because the SelectionChanged handler clears the panel
 * without saving, so it is called before adding a template and on item mouse-down. Each row
 * receives RefreshItems, AddNewTemplateCondition and DeleteTemplateCondition as callbacks, and
 * RefreshItems renumbers the rows, sets their button mode from the row count and marks one row
 * selected.
 */
namespace Pro.BidShenma.Client.Controls.TemplateSearch
{
    using Pro.BidShenma.Client.BidKeyword;
    using Pro.BidShenma.Client.Common;
    using Pro.BidShenma.Client.ExControls.Windows;
    using Pro.BidShenma.DBFactory.Model.BidData;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;


    /// <summary>
    /// MySearchTemplate.xaml 的交互逻辑
    /// </summary>
    public partial class MySearchTemplate : UserControl
    {
        #region RouteEvent

        /// <summary>
        /// The same instance becomes Tempalte_ListView's ItemsSource in InitMSearchTemplates, so
        /// assigning a new collection later does not reach the list without rebinding.
        /// </summary>
        private MSearchTemplates searchTemplates;
        public MSearchTemplates SearchTemplates
        {
            get
            {
                return searchTemplates;
            }
            set { searchTemplates = value; }
        }

        public MySearchTemplate()
        {
            // InitMSearchTemplates runs before HookUpEvents, so setting SelectedIndex during
            // initialisation does not raise the selection handler and load the conditions a second
            // time.
            this.InitializeComponent();
            this.InitMSearchTemplates();
            this.HookUpEvents();
        }

        private void HookUpEvents()
        {
            this.AddTemplateView.Click += AddTemplateView_Click;
            this.Tempalte_ListView.SelectionChanged += Tempalte_ListView_SelectionChanged;
            this.TextBox_TemplateName.LostFocus += TextBox_TemplateName_LostFocus;
        }

        private void InitMSearchTemplates()
        {
            this.SearchTemplates = BidKeywordHelper.GetSearchTemplates();
            // A null result is replaced by an empty collection, and an empty collection gets one
            // fresh template, so index 0 always exists below.
            if (this.SearchTemplates == null)
                this.SearchTemplates = new MSearchTemplates();

            if (!(this.SearchTemplates.Count > 0))
            {
                var mSearchTemplate = new MSearchTemplate();
                mSearchTemplate.GenUuid();
                mSearchTemplate.InitTemplate();
                this.SearchTemplates.Add(mSearchTemplate);

            }

            this.Tempalte_ListView.ItemsSource = this.SearchTemplates;
            this.Tempalte_ListView.SelectedIndex = 0;

            // This is called directly because the SelectionChanged handler is not attached yet.
            this.LoadConditions(this.SearchTemplates[0]);

            this.TextBox_TemplateName.Text = this.SearchTemplates[0].TemplateName;

            this.RefreshItems();
        }

        private void TextBox_TemplateName_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var templateObj = this.Tempalte_ListView.SelectedItem as MSearchTemplate;

                if (templateObj == null)
                    return;

                if (this.TextBox_TemplateName.Text.Trim() == string.Empty)
                {
                    MessageDialog.Show("模板名称不能为空");
                    return;
                }

                // Limits length in GB2312 bytes, where ASCII takes one byte and Chinese characters
                // take two: 10 Chinese characters plus 10 letters is 30 bytes and passes, while 16
                // Chinese characters is 32 and is rejected.
                if (System.Text.Encoding.GetEncoding("GB2312").GetBytes(this.TextBox_TemplateName.Text.Trim()).Length > 30)
                {
                    MessageDialog.Show("模板名称不能超过30个字符，中文占两个字符");
                    return;
                }

                // The collection performs the rename, and a false return is reported as a name
                // clash. On any rejection the text box keeps the rejected text.
                if (!this.SearchTemplates.UpdateTemplateName(templateObj, this.TextBox_TemplateName.Text))
                {
                    MessageDialog.Show("相同的模板名已存在，无法设置为当前的模板名。");
                    return;
                }

            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error("查询内容相关的自动保存报错：", ex);
            }


        }

        private void Tempalte_ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rows are discarded here without being saved, so the previous template's edits
            // survive only if ConvertToWheres ran first.
            this.StackPanel_Items.Children.Clear();
            if(e.AddedItems.Count > 0 && e.AddedItems[0] is MSearchTemplate item)
            {
                this.TextBox_TemplateName.Text = item.TemplateName;
                this.LoadConditions(item);
            }
            else
            {
                // With nothing newly selected, for example after the selected template is removed,
                // the first template is reselected, which raises this handler again and loads that
                // template.
                this.TextBox_TemplateName.Text = string.Empty;
                if (this.SearchTemplates.Count > 0)
                    this.Tempalte_ListView.SelectedIndex = 0;
            }

        }

        private void AddTemplateView_Click(object sender, RoutedEventArgs e)
        {
            AddMSearchTemplate();
        }

        private void Button_DeleteTemplate(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null)
                return;

            // The button's Tag carries its template. Removal asks no confirmation, and nothing
            // here stops the last template from being removed.
            var item = button.Tag as MSearchTemplate;
            if (item == null)
                return;

            this.SearchTemplates.Remove(item);
        }

        private void ListViewItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Preview events tunnel before the ListViewItem handles the click, so the current rows
            // are saved into the old selection before it changes.
            this.ConvertToWheres();
        }
        #endregion RouteEvent

        #region Private Method
        private void AddMSearchTemplate()
        {
            if (this.SearchTemplates.Count >= 10)
            {
                MessageDialog.Show("最多只能添加10个搜索内容模板，请删除无需使用的模板。");
            }
            else
            {
                // The rows are saved first because setting SelectedIndex below raises
                // SelectionChanged, which clears the panel. For example, with 3 templates the new
                // one is added at index 3 and selected.
                this.ConvertToWheres();
                var mSearchTemplate = new MSearchTemplate();
                mSearchTemplate.GenUuid();
                mSearchTemplate.InitTemplate();
                this.SearchTemplates.Add(mSearchTemplate);
                this.Tempalte_ListView.SelectedIndex = this.SearchTemplates.Count - 1;

            }
        }

        private void LoadConditions(MSearchTemplate item)
        {
            if (item == null) return;

            // A null list is replaced on the template itself. An empty template gets one blank
            // row, and that row reaches Conditions only through a later ConvertToWheres.
            if (item.Conditions == null)
                item.Conditions = new List<MSearchTemplateCondition>();

            if (item.Conditions.Count == 0)
            {
                this.AddNewTemplateCondition();
            }
            else
            {
                foreach (var condition in item.Conditions)
                    this.LoadControlItem(condition);
            }

            this.RefreshItems();
        }

        public void ConvertToWheres()
        {
            // An empty panel leaves the template's existing conditions untouched. Otherwise the
            // list is rebuilt from scratch, and rows whose GetCondition returns false are dropped.
            if (this.StackPanel_Items.Children.Count <= 0) return;
            var templateItem = this.Tempalte_ListView.SelectedItem as MSearchTemplate;

            if (templateItem == null)
                return;

            templateItem.Conditions = new List<MSearchTemplateCondition>();

            foreach (var ctrl in this.StackPanel_Items.Children)
            {
                if (!(ctrl is MySearchControlItem temp))
                    continue;

                MSearchTemplateCondition myCondition;
                if (temp.GetCondition(out myCondition))
                    templateItem.Conditions.Add(myCondition);
            }
        }

        #endregion Private Method

        #region Item Methods

        /// <summary>
        /// 刷新所有的Item的状态
        /// </summary>
        private void RefreshItems(int snoIndex = -1)
        {
            // snoIndex is the 1-based SNo of the row to mark selected, and -1 selects the first
            // row. The button mode is 2 for 10 or more rows, 3 for a single row and 1 otherwise.
            // With 4 rows and snoIndex 4, the rows are numbered 1 to 4 and only the last is
            // selected.
            if (this.StackPanel_Items.Children.Count <= 0) return;

            var sno = 1;
            foreach (var item in this.StackPanel_Items.Children)
            {
                var control = item as MySearchControlItem;
                if (control == null)
                    continue;

                control.SNo = sno;

                if (this.StackPanel_Items.Children.Count >= 10)
                    control.SetButtonVisibility(2);
                else if (this.StackPanel_Items.Children.Count <= 1)
                    control.SetButtonVisibility(3);
                else
                    control.SetButtonVisibility(1);

                if (sno == snoIndex)
                    control.IsSelected = true;
                else
                    control.IsSelected = false;

                sno++;
            }


            if (snoIndex == -1)
            {
                if (this.StackPanel_Items.Children.Count > 0)
                {
                    var item = this.StackPanel_Items.Children[0] as MySearchControlItem;
                    if (item == null)
                        return;
                    item.IsSelected = true;
                }
            }

            // A single row also has its delete button hidden, matching the refusal in
            // DeleteTemplateCondition.
            if (this.StackPanel_Items.Children.Count == 1)
            {
                var item = this.StackPanel_Items.Children[0] as MySearchControlItem;
                if (item == null)
                    return;
                item.Button_Delete.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 加载控件内容 
        /// </summary>
        private void LoadControlItem(MSearchTemplateCondition myCondition)
        {
            try
            {
                // The row gets the three callbacks so it can trigger renumbering, adding and
                // deleting from inside itself. Renumbering is left to LoadConditions after all
                // rows are built, and a failing row is logged and skipped.
                var control = new MySearchControlItem(myCondition,
                                        RefreshItems, AddNewTemplateCondition, DeleteTemplateCondition);

                this.StackPanel_Items.Children.Add(control);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("LoadControlItem", ex);
            }
        }

        private void AddNewTemplateCondition()
        {
            try
            {
                // Enforces the same 10-row cap that RefreshItems uses for button mode 2.
                if(this.StackPanel_Items.Children.Count >= 10)
                {
                    MessageDialog.Show("最多只能有10行条件，超过将不生效");
                    return;
                }
                var myCondition = new MSearchTemplateCondition();
                var control = new MySearchControlItem(RefreshItems, AddNewTemplateCondition, DeleteTemplateCondition);
                this.StackPanel_Items.Children.Add(control);
                // Passing the new count selects the row just added, for example SNo 3 when it
                // becomes the third row.
                this.RefreshItems(this.StackPanel_Items.Children.Count);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("LoadControlItem", ex);
            }

        }

        private void DeleteTemplateCondition(MySearchControlItem deleteItem)
        {
            try
            {
                if (deleteItem == null) return;
                // The last remaining row is never removed.
                if (this.StackPanel_Items.Children.Count == 1) return;
                var snoIndex = -1;
                for (var i = 0; i < this.StackPanel_Items.Children.Count; i++)
                {
                    var item = this.StackPanel_Items.Children[i] as MySearchControlItem;
                    if (item == null)
                        continue;

                    if (item.IsSelected)
                        snoIndex = i;
                }

                // Turns the selected row's 0-based index into its SNo, then shifts it down when
                // the selection is at or after the deleted row, so it still points to the same row
                // after removal. With rows 1 to 4, row 3 selected and row 2 deleted, 3 becomes 2.
                // If the selected row 3 is itself deleted, row 2 is selected. If row 1 is deleted
                // while selected, the value becomes 0 and no row is marked selected.
                snoIndex++;
                if (snoIndex >= deleteItem.SNo)
                    snoIndex--;

                if (snoIndex < 0)
                    snoIndex = -1;

                this.StackPanel_Items.Children.Remove(deleteItem);
                this.RefreshItems(snoIndex);

            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error("删除搜索条件时报错", ex);
            }
        }

        #endregion
    }
}
