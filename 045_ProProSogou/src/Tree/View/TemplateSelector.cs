/*
 * Chooses the WPF template for each tree node, first by the node's DataType and, for Search nodes
 * only, by its ItemType; the templates are properties set from outside the class.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.Model.TreeModels;

namespace Pro.ProSogou.Tree.View
{
    public class TemplateSelector : DataTemplateSelector
    {
        public DataTemplate EditorTemplate { get; set; }

        public DataTemplate ExportTemplate { get; set; }

        public DataTemplate UploadTemplate { get; set; }

        public DataTemplate BiddingTemplate { get; set; }

        public DataTemplate SearchTemplate { get; set; }

        public DataTemplate SearchValueTemplate { get; set; }

        public DataTemplate SearchModelTemplate { get; set; }

        public DataTemplate SearchModelValueTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items must be TreeBaseModel instances, because `as` gives null for anything else and
            // reading DataType on null throws.
            TreeBaseModel model = item as TreeBaseModel;
            switch (model.DataType)
            {
                case TreeDataType.Editor:
                    return EditorTemplate;
                case TreeDataType.Export:
                    return ExportTemplate;
                case TreeDataType.Bidding:
                    return BiddingTemplate;
                case TreeDataType.Upload:
                    return UploadTemplate;
                case TreeDataType.Search:
                    // Search nodes branch on ItemType, and SearchItem and SearchRouted share
                    // SearchTemplate.
                    if (model.ItemType == TreeItemType.SearchModel)
                    {
                        return SearchModelTemplate;
                    }
                    else if (model.ItemType == TreeItemType.SearchModelValue)
                    {
                        return SearchModelValueTemplate;
                    }
                    else if (model.ItemType == TreeItemType.SearchItem || model.ItemType == TreeItemType.SearchRouted)
                    {
                        return SearchTemplate;
                    }

                    // Any other Search item type gets SearchValueTemplate.
                    return SearchValueTemplate;
                default:
                    // DataType values with no case of their own fall back to EditorTemplate.
                    return EditorTemplate;
            }
        }
    }
}
