/*
 * A popup that builds search templates from the advanced search control and passes a template UUID
 * to the callback given at construction. The screen button validates and converts without a
 * success message, then passes the selected template's UUID, or an empty string when none is
 * selected, and sets DialogResult to true. The push button converts with a success message, passes
 * an empty string and leaves the window open. Both buttons go through buildSearchTemplates, which
 * checks the name, converts the conditions and validates the result.
 */
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.DBFactory.Model.BidData;
using System;
using System.Windows;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    /// <summary>
    /// TemplateSearchAdd.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateSearchAdd : PopupWindow
    {
        Action<string> loadQuickSearch;
        public TemplateSearchAdd(Action<string> loadQuickSearch)
        {
            InitializeComponent();
            this.loadQuickSearch = loadQuickSearch;
            this.Button_Push_Template.Click += Button_Push_Template_Click;
            this.Button_Cancel_Template.Click += Button_Cancel_Template_Click;
            this.Button_Screen_Template.Click += Button_Screen_Template_Click;
        }

        private void Button_Cancel_Template_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Button_Screen_Template_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passing false suppresses only the success message; a failed check still shows
                // its error.
                if (!buildSearchTemplates(false)) return;
                MSearchTemplate tempTemplate = MyAdvanced.Tempalte_ListView.SelectedItem as MSearchTemplate;
                if (tempTemplate != null)
                    loadQuickSearch?.Invoke(tempTemplate.UUID);
                else
                    loadQuickSearch?.Invoke(string.Empty);
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error(this.ToString(), ex);
            }
        }

        /// <summary>
        /// A name is required only when a template is selected in the list; with no selection the
        /// check passes even if the name box is blank.
        /// </summary>
        private bool checkTemplateAdd()
        {
            MSearchTemplate tempTemplate = MyAdvanced.Tempalte_ListView.SelectedValue as MSearchTemplate;
            if (tempTemplate != null && MyAdvanced.TextBox_TemplateName.Text.Trim() == string.Empty)
            {
                MessageDialog.Show("模板名字不能为空！");
                return false;
            }
            return true;
        }

        private bool buildSearchTemplates(bool msg) 
        { 
            try
            {
                if (!checkTemplateAdd()) return false;
                // The conditions are converted before validation, so CheckSearchTemplates sees the
                // current input.
                MyAdvanced.ConvertToWheres();
                if (BidKeywordHelper.CheckSearchTemplates(MyAdvanced.SearchTemplates))
                {
                    if (msg) MessageDialog.Show("筛选模板添加成功！");
                    return true;
                }
                else
                {
                    MessageDialog.Show("筛选模板添加失败！");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and treated as a failure, so neither button invokes the
                // callback.
                BidSogouClientLog.BidKeyword.Print.Error(this.ToString()+"DoConvert():", ex);
                return false;
            }
        }
        #region 事件
        private void Button_Push_Template_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (buildSearchTemplates(true))
                    loadQuickSearch?.Invoke(string.Empty);
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error(this.ToString(), ex);
            }
        }

        #endregion
    }
}
