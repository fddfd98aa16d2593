/*
 * Edits a collection of search templates: a list view shows the templates loaded through
 * BidKeywordHelper, and a stack panel shows one MySearchControlItem row per condition of the
 * selected template. Selecting a template clears the panel and rebuilds it from that template's
 * conditions, while ConvertToWheres does the reverse and writes the panel's rows back into the
 * selected template's Conditions. Each row is built with three callbacks into this control
 * (renumbering, adding a blank row, removing a row), so rows change the panel only through these
 * methods. Templates and rows are each capped at ten, and removing the last remaining row is
 * refused.
 */
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.DBFactory.Model.BidData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Pro.BidQH360.Client.Controls.TemplateSearch
{
    /// <summary>
    /// MySearchTemplate.xaml 的交互逻辑
    /// </summary>
    public partial class MySearchTemplate : UserControl
    {
        /// <summary>
        /// Collection bound to the list view; it is filled once in InitData and then changed by
        /// adding, removing and renaming templates.
        /// </summary>
        public MSearchTemplates SearchTemplates { get; set; }
        public MySearchTemplate()
        {
            InitializeComponent();
            // InitData runs before Init wires the handlers, so setting SelectedIndex to 0 there
            // triggers no SelectionChanged rebuild, and InitData adds the first template's rows
            // itself; wiring the handlers first would let that selection rebuild the panel as well
            // as the loop in InitData.
            InitData();
            Init();
        }
        private void Init()
        {
            AddTemplateView.Click += AddTempate_Click;
            Tempalte_ListView.SelectionChanged += Tempalte_ListView_SelectionChanged;
            TextBox_TemplateName.LostFocus += TextBox_TemplateName_LostFocus;
        }
        private void InitData()
        {
            //获取当前模板列表
            SearchTemplates = BidKeywordHelper.LoadTemplates();
            //没有模板？默认添加一个模板
            if (SearchTemplates == null)
                SearchTemplates = new MSearchTemplates();
            // A null or empty load gets one freshly initialised template, so after this block the
            // list has at least one entry for index 0 below.
            if (SearchTemplates.Count <= 0)
            {
                var template = new MSearchTemplate();
                template.GenUuid();
                template.InitTemplate();
                SearchTemplates.Add(template);
            }
            Tempalte_ListView.ItemsSource = SearchTemplates;
            Tempalte_ListView.SelectedIndex = 0;
            // Unlike linkTemplate, no blank row is added here when the first template has no
            // conditions.
            foreach (var condition in SearchTemplates[0].Conditions)
            {
                AddMySearchControlItem(condition);
            }
            TextBox_TemplateName.Text = SearchTemplates[0].TemplateName;
            // With no id passed, the first row becomes the selected one.
            setCondtionOrder(); //默认选中第一条
        }

        private void TextBox_TemplateName_LostFocus(object sender, RoutedEventArgs e)
        {

            try
            {
                var template = Tempalte_ListView.SelectedItem as MSearchTemplate;
                if (template == null) return;
                if (TextBox_TemplateName.Text.Trim() == string.Empty)
                {
                    MessageDialog.Show(UIStrings.TemplateName0);//模板名称不能为空！
                    return;
                }
                // Length is counted in code page 936 bytes, where a Chinese character takes two
                // bytes and ASCII one, so 15 Chinese characters (30 bytes) pass but 16 (32 bytes)
                // are refused.
                if (Encoding.GetEncoding(936).GetBytes(TextBox_TemplateName.Text.Trim()).Length > 30)
                {
                    MessageDialog.Show(UIStrings.TemplateName1);
                    return;
                }
                // The untrimmed text is passed on; a false return shows a message, and none of
                // these failures put the previous name back into the text box.
                if(!SearchTemplates.UpdateTemplateName(template, TextBox_TemplateName.Text))
                {
                    MessageDialog.Show(UIStrings.TemplateName2);//默认模板不能编辑名字！
                    return;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Controls.Print.Error(UIStrings.UpdateTemplateError, ex);//更新模板名字出错
            }
            
        }
        /// <summary>
        /// 菜单项选择事件，加载当前模板对应的子项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tempalte_ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The panel is cleared first so the previous template's rows never mix with the new
            // one's.
            StackPanel_Items.Children.Clear();
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is MSearchTemplate template)
            {
                TextBox_TemplateName.Text = template.TemplateName;
                linkTemplate(template);
            }
            else
            {
                // Nothing was newly selected, as when the selected template is removed;
                // reselecting index 0 raises this handler again and rebuilds the panel for the
                // first template.
                TextBox_TemplateName.Text = string.Empty;
                if (SearchTemplates.Count > 0)
                    Tempalte_ListView.SelectedIndex = 0;
            }
                
        }
         
        /// <summary>
        /// 添加微模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddTempate_Click(object sender, RoutedEventArgs e)
        {
            addTemplate();

        }
        private void deleteX_Click(object sender, RoutedEventArgs e)
        {
            // The template to delete travels in the button's Tag; any other sender or tag is
            // ignored.
            var btn = sender as Button;
            if (btn == null) return;
            var template = btn.Tag as MSearchTemplate;
            if (template == null) return;
            SearchTemplates.Remove(template);
        }
        private void MyTempate_PreMouseDown(object sender, MouseButtonEventArgs e)
        {
            // As a preview handler it runs before bubbling mouse-down handling, so the rows on
            // screen are written back to the still-selected template before, for example, a
            // selection change clears the panel.
            ConvertToWheres();
        }
        /// <summary>
        /// 添加微模板
        /// </summary>
        private void addTemplate()
        {
            // Counts the templates, not the rows; the row cap is checked separately in
            // AddEmptyCondtion.
            if (SearchTemplates.Count >= 10)
            {
                MessageDialog.Show(UIStrings.SearXX);//微模板最多只能设置10个！请先删除其它微模板！
                return;
            }
            var template = new MSearchTemplate();
            template.GenUuid();
            template.InitTemplate();
            SearchTemplates.Add(template);
            // Selecting the new last entry raises SelectionChanged, which clears the panel and
            // builds rows for the new template through linkTemplate.
            Tempalte_ListView.SelectedIndex = SearchTemplates.Count-1;//选中新添加当菜单项
            
        }
        /// <summary>
        /// 微模板菜单单击的时候关联数据到前端
        /// </summary>
        /// <param name="template"></param>
        private void linkTemplate(MSearchTemplate template)
        {
            if (template == null) return;
            // A null list is replaced on the template itself, and an empty one gets a single blank
            // row so a selected template is never shown with no rows.
            if (template.Conditions == null)
                template.Conditions = new List<MSearchTemplateCondition>();
            if (template.Conditions.Count <= 0)
            {
                AddEmptyCondtion();//添加一个空条件记录
            }
            else
            {
                foreach (var condition in template.Conditions)
                {
                    AddMySearchControlItem(condition);
                }
            }
            // AddEmptyCondtion already selected its row; this call with no id selects the first
            // row, which for a single row is the same one.
            setCondtionOrder();
        }
        /// <summary>
        /// 设置序号，有时候我们会删除一个，或者添加一个
        /// </summary>
        private void setCondtionOrder(int currId = -1)
        {
            if (StackPanel_Items.Children.Count <= 0) return;
            // Rows are numbered from 1 in panel order, and that number is both SNo and what currId
            // is matched against; with 3 rows and currId 3, rows get SNo 1, 2, 3 and only the
            // third is selected.
            int index = 1;
            foreach (var child in StackPanel_Items.Children)
            {
                if (child is MySearchControlItem control)
                {
                    control.SNo = index;
                    // Button mode follows the total child count: 2 at ten or more, 3 for a single
                    // row, 1 otherwise; what each mode shows is decided by MySearchControlItem.
                    if (StackPanel_Items.Children.Count >= 10)
                        control.SetButtonVisibility(2);
                    else if (StackPanel_Items.Children.Count <= 1)
                        control.SetButtonVisibility(3);
                    else
                        control.SetButtonVisibility(1);
                    if (index == currId)
                        control.IsSelected = true;
                    else control.IsSelected = false;
                    index++;
                }
                    
            }
            // An id of -1 matched no row in the loop, so every row was deselected; the first row
            // is then selected.
            if (currId == -1&&StackPanel_Items.Children.Count>0)
            {
                if (StackPanel_Items.Children[0] is MySearchControlItem control) control.IsSelected = true;
                else return;
            }
            //最后一个控件不允许删除，所以这里把删除按钮隐藏
            if (StackPanel_Items.Children.Count == 1)
            {
                if (StackPanel_Items.Children[0] is MySearchControlItem control) control.Button_Delete.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 把微模板参数用索引视图的列表的时候需要
        /// </summary>
        private void AddMySearchControlItem(MSearchTemplateCondition condition)
        {
            try
            {
                // The row receives callbacks for renumbering, adding a blank row and removing
                // itself, all handled by this control.
                var item = new MySearchControlItem(condition, setCondtionOrder, AddEmptyCondtion,cotrolAddNew);            
                StackPanel_Items.Children.Add(item);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(UIStrings.AddMySearch, ex);//添加参数控件到UI出错
            }
        }
        /// <summary>
        /// 添加一个空的控件
        /// </summary>
        private void AddEmptyCondtion()
        {
            try
            {
                if (StackPanel_Items.Children.Count>=10)
                {
                    MessageDialog.Show(UIStrings.SearXXX);//最多只能配置10个参数条件！
                    return;
                }
                var condition = new MSearchTemplateCondition();
                var item = new MySearchControlItem(setCondtionOrder, AddEmptyCondtion,cotrolAddNew);
                StackPanel_Items.Children.Add(item);
                // The new row's number equals the child count, so passing the count selects it.
                setCondtionOrder(StackPanel_Items.Children.Count);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(UIStrings.AddMySearch, ex);//添加参数控件到UI出错
            }
        }
        /// <summary>
        /// 壳控件的删除按钮
        /// </summary>
        /// <param name="item"></param>
        private void cotrolAddNew(MySearchControlItem item)
        {
            try
            {
                if (item == null) return;
                //至少保留一个
                if (StackPanel_Items.Children.Count == 1) return;
                //获取selected下表
                int index = -1;
                // Finds the 0-based position of the last selected row; the increment below turns
                // it into a 1-based number, or 0 when none is selected.
                for (int i = 0; i < StackPanel_Items.Children.Count; i++)
                {
                    var child = StackPanel_Items.Children[i] as MySearchControlItem;
                    if (child == null) continue;
                    if (child.IsSelected) index = i;
                }
                index++;
                // Rows at or after the removed one move up by one, so the number is lowered: with
                // 4 rows, the 3rd selected and the 1st removed, it becomes 2, that same row's new
                // number; removing a selected 2nd row gives 1, selecting the row before it.
                if (index >= item.SNo)
                    index--;
                // Zero covers both no selection and removal of a selected first row; -1 makes
                // setCondtionOrder select the new first row.
                if (index <= 0) index = -1; //如果找不到选中的选中第一条

                // Removal comes after the number is worked out, because SNo values stay the old
                // ones until setCondtionOrder renumbers.
                StackPanel_Items.Children.Remove(item);
                setCondtionOrder(index);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Controls.Print.Error(UIStrings.Deleat, ex);//删除出错
            }
        }
        /// <summary>
        /// 微模板保存的时候转换微模板UI条件为搜索里面的where条件
        /// </summary>
        public void ConvertToWheres()
        {
            // An empty panel or no selected template leaves the stored conditions untouched
            // instead of clearing them.
            if (StackPanel_Items.Children.Count <= 0) return;
            var template = Tempalte_ListView.SelectedItem as MSearchTemplate;
            if (template == null) return;
            // The list is replaced, not merged, so rows removed on screen disappear from the
            // template, and rows whose GetCondition returns false are left out.
            template.Conditions = new List<MSearchTemplateCondition>();
            foreach (var child in StackPanel_Items.Children)
            {
                var item = child as MySearchControlItem;
                if (item == null) continue;
                MSearchTemplateCondition condition;
                if (item.GetCondition(out condition))
                    template.Conditions.Add(condition);
            }
        }

    }
}
