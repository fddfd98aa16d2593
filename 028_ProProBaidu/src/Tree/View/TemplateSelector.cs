/*
 * Chooses the WPF data template for each tree item from its data type, and for search-rank items
 * also from its item type. The eight template properties must be assigned before the tree asks for
 * templates.
 */
using Pro.Model.TreeModels;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProBaidu.Tree.View
{
    public class TemplateSelector : DataTemplateSelector
    {
        public DataTemplate BiddingTemplate { get; set; }
        public DataTemplate EditorTemplate { get; set; }
        public DataTemplate ExportTemplate { get; set; }
        public DataTemplate SearchModelTemplate { get; set; }
        public DataTemplate SearchModelValueTemplate { get; set; }
        public DataTemplate SearchTemplate { get; set; }
        public DataTemplate SearchValueTemplate { get; set; }
        public DataTemplate UploadTemplate { get; set; }
        /// <summary>
        /// Returns the matching property as it stands, so a template property that was never
        /// assigned yields null.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Every item is expected to be a TreeBaseModel; any other item leaves model null, and
            // the DataType read below then throws.
            TreeBaseModel model = item as TreeBaseModel;
            switch (model.DataType)
            {
                case TreeDataType.DataEditor:
                    return EditorTemplate;
                case TreeDataType.Export:
                    return ExportTemplate;
                case TreeDataType.Bidding:
                    return BiddingTemplate;
                case TreeDataType.Upload:
                    return UploadTemplate;
                case TreeDataType.SearchRank:
                    // Any search-rank item type not matched here, such as one that is neither a
                    // page variant nor a keyword, gets SearchValueTemplate.
                    if (model.ItemType == TreeItemType.PageWithUnderLine)
                        return SearchModelTemplate;
                    else if (model.ItemType == TreeItemType.PageWithUniqueAndUnderLine)
                        return SearchModelValueTemplate;
                    else if (model.ItemType == TreeItemType.Page || model.ItemType == TreeItemType.Keyword)
                        return SearchTemplate;
                    else
                        return SearchValueTemplate;
                // Data types without their own case share the editor template with DataEditor.
                default:
                    return EditorTemplate;
            }
        }
    }
}
