/*
 * Chooses the WPF data template for each message item: error messages get ErrorTemplate, and all
 * other messages get CountTemplate.
 */
using System.Windows;
using System.Windows.Controls;
namespace Pro.ProBaidu.SynOnline.UploadClass
{
    public class UploadErrorSelector : DataTemplateSelector
    {
        public DataTemplate CountTemplate { get; set; }
        public DataTemplate ErrorTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The item must be a ShowViewMessage; any other type makes this cast throw
            // InvalidCastException.
            Pro.ProBaidu.SynOnline.Upload.ShowViewMessage message = (Pro.ProBaidu.SynOnline.Upload.ShowViewMessage)item;
            if (message.IsErrorMessage)
            {
                return ErrorTemplate;
            }
            return CountTemplate;
        }
    }
}
