/*
 * Edits a search template as a template name plus a vertical stack of up to 10 condition rows
 * (MySearchContorlItem). Every row is created with callbacks back into this control for add,
 * remove and edit, so each row's buttons drive the add, remove and edit handlers here, which
 * rebuild the stack and renumber rows from 1. After a remove or edit, MListSearchModel is emptied
 * and refilled with the models of the current rows, in row order. Callers load a template with
 * SetSearchTemplateItems and SetSearchTemplateName and read it back with GetSearchTemplateItems
 * and GetSearchTemplateName.
 */
using Pro.Model.Shenma;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pro.Model.Common;

namespace Pro.ProShenma.Search
{
    /// <summary>
    /// MySearchTemplate.xaml 的交互逻辑
    /// </summary>
    public partial class MySearchTemplate : UserControl
    {
        /// <summary>
        /// List of row models; set by SetSearchTemplateItems and refilled in place by MoveChildren
        /// and EditChildren, so it mirrors the rows only after one of those runs.
        /// </summary>
        public List<MSearchItem> MListSearchModel
        {
            get { return _mListSearchModel; }
            set { _mListSearchModel = value; }
        }
        private List<MSearchItem> _mListSearchModel;
        /// <summary>
        /// The Clear button is wired here in code, so its handler runs after any handlers declared
        /// in the XAML.
        /// </summary>
        public MySearchTemplate()
        {
            InitializeComponent();
            this.Button_Clear.Click += new System.Windows.RoutedEventHandler(Button_Clear_Click);
        }

        /// <summary>
        /// 搜索狗高级搜索模板新建模板后通过调用这个函数设置焦点和设置TextBox中文本的位置
        /// 这里的实现是为了视觉的需要设置的焦点，是很让人郁闷的。
        /// </summary>
        public void DoFocus()
        {
            // Select(length, 0) selects nothing and puts the caret after the last character, so
            // typing appends to an existing name.
            TextBox_TemplateName.Focus();
            TextBox_TemplateName.Select(TextBox_TemplateName.Text.Length, 0);
        }
        #region 控件点击事件
        /// <summary>
        /// 清空搜索模板命令集
        /// 不清空模板名称，即使保存也认为是出于新建模板之前的状态。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Clear_Click(object sender, RoutedEventArgs e)
        {
            // Resets the stack to one fresh row numbered 1; the template name TextBox is left as
            // it is.
            this.StackPanel_Items.Children.Clear();
            MySearchContorlItem item = new MySearchContorlItem();
            item.ItemsAdd_Click = new MySearchContorlItem.ItemsAdd_Event(AddChildren);
            item.ItemsMove_Click = new MySearchContorlItem.ItemsMove_Event(MoveChildren);
            item.ItemsEdit_Click = new MySearchContorlItem.ItemsMove_Event(EditChildren);
            item.MyIndex = 1;
            this.StackPanel_Items.Children.Add(item);
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the single-row case acts: that row's delete button is turned off so the lone
            // row can't be removed.
            if (this.MListSearchModel == null || this.MListSearchModel.Count == 0 || this.StackPanel_Items.Children.Count == 0)
            {
                if (this.StackPanel_Items.Children.Count == 1)
                {
                    ((MySearchContorlItem)this.StackPanel_Items.Children[0]).Button_Delete.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// 添加前台新的命令集条件到UI界面
        /// 此处为内存交互模式，将该界面上的同级控件遍历（即从StackPanel.Children.OfType<UIElement>()）并设置为禁用状态。
        /// 如果新添加数量大于1之外则设置新添加控件中的删除按钮为可用状态。
        /// </summary>
        private void AddChildren()
        {
            #region 设置同级控件处于禁用状态
            // Every existing row is set to its inactive state before a new one is added, so only
            // the new row is active.
            foreach (UIElement item in StackPanel_Items.Children)
            {
                if (item.GetType() == typeof(MySearchContorlItem))
                {
                    var ctrl = item as MySearchContorlItem;
                    ctrl.RefreshControl(false);
                }
            }
            #endregion
            #region 添加界面条件查询子控件到UI界面上
            // Caps the template at 10 rows; when 10 already exist no row is added.
            if (this.StackPanel_Items.Children.Count < 10)
            {
                #region 添加界面条件查询子控件到UI界面上
                MySearchContorlItem item = new MySearchContorlItem();
                item.ItemsAdd_Click = new MySearchContorlItem.ItemsAdd_Event(AddChildren);
                item.ItemsMove_Click = new MySearchContorlItem.ItemsMove_Event(MoveChildren);
                item.ItemsEdit_Click = new MySearchContorlItem.ItemsMove_Event(EditChildren);
                // MyIndex is 1-based and equals the row's position: with 3 rows present the new
                // row gets 4.
                item.MyIndex = this.StackPanel_Items.Children.Count + 1;
                this.StackPanel_Items.Children.Add(item);
                #endregion 
            }
            #endregion
            #region 当界面上控件个数大于1时，激活所有子控件中的删除按钮
            // With two or more rows any row may be deleted, so every delete button is enabled.
            if (StackPanel_Items.Children.Count > 1)
            {
                foreach (UIElement item in StackPanel_Items.Children)
                {
                    if (item.GetType() == typeof(MySearchContorlItem))
                    {
                        MySearchContorlItem ctrl = item as MySearchContorlItem;
                        ctrl.Button_Delete.IsEnabled = true;
                    }
                }
            }
            #endregion
            #region 如果新添加数量等于10时，则设置新添加控件中的新增按钮为不可用状态
            // At 10 rows no more can be added, so the add button on every row is disabled.
            if (StackPanel_Items.Children.Count >= 10)
            {
                foreach (UIElement item in StackPanel_Items.Children)
                {
                    if (item.GetType() == typeof(MySearchContorlItem))
                    {
                        MySearchContorlItem ctrl = item as MySearchContorlItem;
                        ctrl.Button_Add.IsEnabled = false;
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Same as the parameterless AddChildren, but the new row is filled from the given model;
        /// it doesn't touch delete buttons, so SetSearchTemplateItems handles the single-row case
        /// afterwards.
        /// </summary>
        private void AddChildren(MSearchItem model)
        {
            #region 设置同级控件处于禁用状态
            foreach (UIElement item in StackPanel_Items.Children)
            {
                if (item.GetType() == typeof(MySearchContorlItem))
                {
                    var ctrl = item as MySearchContorlItem;
                    ctrl.RefreshControl(false);
                }
            }
            #endregion
            #region 添加界面条件查询子控件到UI界面上
            if (this.StackPanel_Items.Children.Count < 10)
            {
                #region 添加界面条件查询子控件到UI界面上
                MySearchContorlItem item = new MySearchContorlItem();
                item.ItemsAdd_Click = new MySearchContorlItem.ItemsAdd_Event(AddChildren);
                item.ItemsMove_Click = new MySearchContorlItem.ItemsMove_Event(MoveChildren);
                item.ItemsEdit_Click = new MySearchContorlItem.ItemsMove_Event(EditChildren);
                item.MyIndex = this.StackPanel_Items.Children.Count + 1;
                item.SetSearchModel(model);
                this.StackPanel_Items.Children.Add(item);
                #endregion 
            }
            #endregion
            #region 如果新添加数量等于10时，则设置新添加控件中的新增按钮为不可用状态
            if (StackPanel_Items.Children.Count >= 10)
            {
                foreach (UIElement item in StackPanel_Items.Children)
                {
                    if (item.GetType() == typeof(MySearchContorlItem))
                    {
                        MySearchContorlItem ctrl = item as MySearchContorlItem;
                        ctrl.Button_Add.IsEnabled = false;
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// 清空搜索模板命令集
        /// 不清空模板名称，即使保存也认为是出于新建模板之前的状态。
        /// </summary>
        public void Clear()
        {
            // AddChildren on an empty stack adds exactly one row with MyIndex 1, and its delete
            // button is left as the row creates it.
            this.StackPanel_Items.Children.Clear();
            AddChildren();
        }
        /// <summary>
        /// 移除前台命令集条件到UI界面
        /// 此处为内存交互模式，将该界面上的同级控件遍历（即从StackPanel.Children.OfType<UIElement>()）再遍历并且未选中指定的MySearchContorlItem
        /// 如果界面上控件个数小于等于1时，将控件中的删除按钮设置为不可用状态
        /// 否则统计指定项的索引并重新设置界面控件索引
        /// </summary>
        private void MoveChildren(MySearchContorlItem item)
        {
            #region 如果界面上控件个数小于等于1时，将控件中的删除按钮设置为不可用状态
            // When this is the only row, it isn't removed; its delete button is disabled and the
            // method returns, so the list model isn't refreshed either.
            if (StackPanel_Items.Children.Count <= 1)
            {
                foreach (UIElement item2 in StackPanel_Items.Children)
                {
                    if (item2.GetType() == typeof(MySearchContorlItem))
                    {
                        MySearchContorlItem ctrl = item2 as MySearchContorlItem;
                        ctrl.Button_Delete.IsEnabled = false;
                        return;
                    }
                }
                return;
            }
            #endregion
            else
            {
                StackPanel_Items.Children.Remove(item);
            }
            #region 如果界面上控件个数小于等于1时，将控件中的删除按钮设置为不可用状态
            // After the removal, a single remaining row gets its delete button disabled so the
            // stack never becomes empty.
            if (StackPanel_Items.Children.Count <= 1)
            {
                foreach (UIElement item2 in StackPanel_Items.Children)
                {
                    if (item2.GetType() == typeof(MySearchContorlItem))
                    {
                        MySearchContorlItem ctrl = item2 as MySearchContorlItem;
                        ctrl.Button_Delete.IsEnabled = false;
                    }
                }
            }
            #endregion
            #region 统计指定项的索引并重新设置界面控件索引
            // Renumbers rows by position: removing row 2 from rows 1, 2, 3 leaves two rows
            // numbered 1 and 2.
            int index = 1;
            foreach (UIElement item2 in StackPanel_Items.Children)
            {
                if (item2.GetType() == typeof(MySearchContorlItem))
                {
                    MySearchContorlItem ctrl = item2 as MySearchContorlItem;
                    ctrl.MyIndex = index;
                    index++;
                }
            }
            #endregion
            #region 如果新添加数量小于10时，则设置新添加控件中的新增按钮为可用状态
            // Removing a row brings the count below 10, so adding is allowed again on every row.
            if (StackPanel_Items.Children.Count < 10)
            {
                foreach (UIElement item2 in StackPanel_Items.Children)
                {
                    if (item2.GetType() == typeof(MySearchContorlItem))
                    {
                        MySearchContorlItem ctrl = item2 as MySearchContorlItem;
                        ctrl.Button_Add.IsEnabled = true;
                    }
                }
            }
            #endregion
            if(MListSearchModel == null)
            {
                MListSearchModel=new List<MSearchItem>();
            }
            // The list is emptied and refilled from the current rows.
            MListSearchModel.Clear();
            // GetSearchTemplateItems builds a new list, so clearing MListSearchModel first doesn't
            // lose the rows' models.
            MListSearchModel.AddRange(GetSearchTemplateItems());
        }
        /// <summary>
        /// 编辑命令集条件到界面
        /// 将该界面上的同级控件遍历（即从StackPanel.Children.OfType<UIElement>()），选择显示指定项，禁止显示其他项即可（目前禁止状态下的编辑、删除按钮也是被禁用的状态）。
        /// </summary>
        /// <param name="item"></param>
        private void EditChildren(MySearchContorlItem item)
        {
            // The chosen row is made active and every other row inactive, so one row is edited at
            // a time.
            item.RefreshControl(true);
            #region 设置其他项控件处于不活动的状态
            foreach (UIElement item2 in StackPanel_Items.Children)
            {
                if (item2.GetType() == typeof(MySearchContorlItem))
                {
                    var ctrl = item2 as MySearchContorlItem;
                    if(ctrl!=item)
                    {
                        ctrl.RefreshControl(false);
                    }
                }
            }
            #endregion
            if (MListSearchModel == null)
            {
                MListSearchModel = new List<MSearchItem>();
            }
            MListSearchModel.Clear();
            // Refills the model list from the rows so it reflects the edit state; the list object
            // itself is kept.
            MListSearchModel.AddRange(GetSearchTemplateItems());
        }

        /// <summary>
        /// 获取当前搜索模板的命令条件集
        /// 将该界面上的同级控件遍历（即从StackPanel.Children.OfType<UIElement>()）转换成 MySearchModel 添加到chessPieceList链表中；
        /// 供上下文使用的实体类对象。
        /// </summary>
        public List<MSearchItem> GetSearchTemplateItems()
        {
            List<MSearchItem> chessPieceList = new List<MSearchItem>();
            foreach (UIElement item in StackPanel_Items.Children)
            {
                if (item.GetType() == typeof(MySearchContorlItem))
                {
                    MySearchContorlItem item2 = item as MySearchContorlItem;
                    // Rows without a model are skipped, so the result can be shorter than the row
                    // count and positions may not match MyIndex.
                    if (item2.MySearchModel != null)
                    {
                        chessPieceList.Add(item2.MySearchModel);
                    }
                }
            }
            return chessPieceList;
        }
        /// <summary>
        /// 设置指定的搜索命令条件合集到界面上
        /// </summary>
        /// <param name="listSearchModel"></param>
        public void SetSearchTemplateItems(List<MSearchItem> listSearchModel)
        {
            // Stores the caller's list by reference, so later removes and edits clear and refill
            // that same list object.
            MListSearchModel = listSearchModel;
            this.StackPanel_Items.Children.Clear();
            // A null or empty list still yields one blank row, so the editor always shows at least
            // one row.
            if (MListSearchModel == null || MListSearchModel.Count == 0)
            {
                AddChildren();
            }
            else
            {
                foreach (var item in MListSearchModel)
                {
                    AddChildren(item);
                }
            }
            // A template with one row must keep it, so its delete button is disabled.
            if(this.StackPanel_Items.Children.Count==1)
            {
                ((MySearchContorlItem)this.StackPanel_Items.Children[0]).Button_Delete.IsEnabled = false;
            }
        }
        #endregion
        #region get and set search template name
        /// <summary>
        /// 返回搜索模板名称
        /// </summary>
        /// <returns></returns>
        public string GetSearchTemplateName()
        {
            return TextBox_TemplateName.Text;
        }

        /// <summary>
        /// 设置指定的搜索模板名称到界面上
        /// </summary>
        /// <param name="name"></param>
        public void SetSearchTemplateName(string name)
        {
            TextBox_TemplateName.Text = name;
        }
        #endregion
    }
}
