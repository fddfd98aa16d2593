/*
 * Picks the WPF template for each upload status entry: ErrorTemplate for entries flagged as
 * errors, CountTemplate for all others.
 */
using Pro.ProShenma.SynOnline.Upload;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProShenma.SynOnline.UploadClass
{
    /// <summary>
    /// 上传状态信息面板选择器
    /// </summary>
    public class UploadErrorSelector : DataTemplateSelector
    {
        public DataTemplate CountTemplate { get; set; }

        public DataTemplate ErrorTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The direct cast requires every item to be a ShowViewMessage.
            ShowViewMessage tempView = (ShowViewMessage)item;
            if (tempView.IsErrorMessage)
            {
                return this.ErrorTemplate;
            }
            return this.CountTemplate;
        }

    }
}
