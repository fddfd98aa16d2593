/*
 * Window around an advanced search editor, MyAdvanced, that saves search templates and refreshes
 * the caller's quick-search list. Every save path runs the name check, then ConvertToWheres, then
 * BidKeywordHelper.CheckSearchTemplate, and the loadQuickSearch callback runs only when that check
 * returns true. The screen button sends the selected template's UUID, or an empty id, and sets
 * DialogResult true. The push button shows a success message, sends an empty id and keeps the
 * window open.
 */
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.DBFactory.Model.BidData;
using System;
using System.Windows;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// TemplateSearchAdd.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateSearchAdd 
    {
        /// <summary>
        /// <para>载入统一的方法，用来更新查询列表</para>
        /// </summary>
        private readonly Action<string> _LoadQuickSearch;

        /// <summary>
        /// The callback may be null; every call uses ?. so a null callback only skips the refresh.
        /// </summary>
        public TemplateSearchAdd(Action<string> loadQuickSearch)
        {
            InitializeComponent();
            _LoadQuickSearch = loadQuickSearch;
            Button_Push_Template.Click += Button_SearchTemplatePushed;
            Button_Cancel_Template.Click += Btn_SearchTemplateClickoff;
            Button_Screen_Template.Click += Button_SearchTemplateScreen;
        }
        /// <summary>
        /// <para>关闭当前窗体</para>
        /// </summary>
        private void Btn_SearchTemplateClickoff(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 二级窗口点击确定--添加当前为快速筛选
        /// </summary>
        private void Button_SearchTemplateScreen(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passes false so no success message appears, since the window closes right after.
                if (!Btn_SaveSearchTemplate(false)) return;
                MSearchTemplate selectedTemplate = MyAdvanced.Tempalte_ListView.SelectedItem as MSearchTemplate;
                if (selectedTemplate != null)
                {
                    _LoadQuickSearch?.Invoke(selectedTemplate.UUID);
                }
                else
                {
                    // With no template selected in the list, the refresh gets an empty id.
                    _LoadQuickSearch?.Invoke(string.Empty);
                }       
                // Setting DialogResult closes a window opened with ShowDialog; any exception it
                // throws is caught and logged below.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("Window_SearchAdvancedRatio_Loaded_出错", ex);
            }       
        }
        /// <summary>
        /// 保存模板时进行判断
        /// </summary>
        private bool AdvancedRatioValidation()
        {
            MSearchTemplate selectedTemplate = MyAdvanced.Tempalte_ListView.SelectedValue as MSearchTemplate;
            // A name is required only while a template is selected; with no selection an empty
            // name passes.
            if (selectedTemplate != null && MyAdvanced.TextBox_TemplateName.Text.Trim() == string.Empty)
            {
                MessageDialog.Show("模板名称不能为空");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存模板
        /// </summary>
        private bool Btn_SaveSearchTemplate(bool saveScreen)
        {
            try
            {
                if (!AdvancedRatioValidation()) return false;

                // Runs before the check below reads SearchTemplates.
                MyAdvanced.ConvertToWheres();
                if (BidKeywordHelper.CheckSearchTemplate(MyAdvanced.SearchTemplates))
                {
                    // Only the push path shows this message; the screen path stays silent on
                    // success.
                    if(saveScreen) MessageDialog.Show("保存成功！");
                    return true;
                }
                else
                {
                    MessageDialog.Show("保存失败！");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged without a message box and count as a failed save.
                BidShenmaClientLog.BidKeyword.Print.Error("Window_SearchAdvancedRatio_Loaded_出错", ex);
                return false;
            }
        }
        /// <summary>
        /// 二级窗口点击推送模板
        /// </summary>
        private void Button_SearchTemplatePushed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unlike the screen button, this refreshes with an empty id and leaves the window
                // open.
                if(Btn_SaveSearchTemplate(true)) _LoadQuickSearch?.Invoke(string.Empty);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("Window_SearchAdvancedRatio_Loaded_出错", ex);
            }
        }
    }
}
