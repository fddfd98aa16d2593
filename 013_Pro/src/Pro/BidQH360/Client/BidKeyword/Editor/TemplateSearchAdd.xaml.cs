/*
 * A popup window where the user edits search templates in an embedded advanced-search control,
 * then saves them or saves and runs a search. Both actions validate through SaveTeplate, which
 * checks the template name, calls ConvertToWheres, and tests MyAdvanced.SearchTemplates with
 * BidKeywordHelper. Only when that succeeds is the constructor's callback invoked, with a template
 * UUID or an empty string.
 */
using System;
using System.Windows;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.TemplateSearch;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.DBFactory.Model.BidData;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    public partial class TemplateSearchAdd : PopupWindow
    {
        /// <summary>
        /// Callback from the opener, run after a successful save. It may be null, so every call
        /// uses the null-conditional operator.
        /// </summary>
        private Action<string> loadQuickSearch;

        public TemplateSearchAdd(Action<string> loadQuickSearch)
        {
            InitializeComponent();
            this.loadQuickSearch = loadQuickSearch;
            Button_Push_Template.Click += Button_Push_Template_Click;
            Button_Cancel_Template.Click += Button_Cancel_Template_Click;
            Button_Screen_Template.Click += Button_Screen_Template_Click;
        }
        #region 按钮

        private void Button_Cancel_Template_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Button_Screen_Template_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!SaveTeplate(false))
                {
                    return;
                }
                // With no selected template, the callback gets String.Empty instead of a UUID.
                var selItem = MyAdvanced.Tempalte_ListView.SelectedItem as MSearchTemplate;
                if (selItem != null)
                {
                    loadQuickSearch?.Invoke(selItem.UUID);
                }
                else
                {
                    loadQuickSearch?.Invoke(String.Empty);
                }
                // Setting DialogResult ends a ShowDialog call and closes the window, whereas the
                // push button leaves it open.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("搜索", ex);
            }
        }
        private bool CheckSearchTemplate()
        {
            var seltempalte = MyAdvanced.Tempalte_ListView.SelectedValue as MSearchTemplate;
            // The name is required only when a template is selected; with no selection the check
            // passes.
            if (seltempalte != null )
            {
                if (MyAdvanced.TextBox_TemplateName.Text.Trim() == string.Empty)
                {
                    MessageDialog.Show("模板名称不能为空");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// showMsg only controls the success message, while failure messages are always shown.
        /// Exceptions are logged and reported as false.
        /// </summary>
        private bool SaveTeplate( bool showMsg)
        {
            try
            {
                if (!CheckSearchTemplate())
                {
                    return false;
                }
                // Runs before CheckTemplateEffective so that the check sees the control's current
                // input.
                MyAdvanced.ConvertToWheres();
                if (BidKeywordHelper.CheckTemplateEffective(MyAdvanced.SearchTemplates))
                {
                    if (showMsg)
                    {
                        MessageDialog.Show("模板保存成功");
                    }
                    return true;
                }
                else
                {
                    MessageDialog.Show("保存失败！检查字段是否完善！");
                    return false;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("保存模板失败",ex);
                return false;
            }
        }
        private void Button_Push_Template_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (SaveTeplate(true))
                {
                    // Always passes an empty string, even when a template is selected.
                    loadQuickSearch?.Invoke(string.Empty);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("搜索", ex);
            }
        }

        #endregion
    }
}
