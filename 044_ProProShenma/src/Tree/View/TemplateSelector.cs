/*
 * Chooses which WPF data template shows each tree node, mostly by the node's DataType and, for
 * search nodes, also by its ItemType; the templates are supplied through the settable properties
 * and a null is returned for any that is left unset.
 */
namespace Pro.ProShenma.Tree.View
{
	using System.Windows;
	using System.Windows.Controls;
	using Pro.Model.TreeModels;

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

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// The item must be a TreeBaseModel, because any other item, or null, leaves current
			// null and the switch below throws.
			var current = item as TreeBaseModel;
			switch (current.DataType)
			{
				case TreeDataType.Vertical:
					return this.EditorTemplate;
				case TreeDataType.Export:
					return this.ExportTemplate;
				case TreeDataType.Bid:
					return this.BiddingTemplate;
				case TreeDataType.Import:
					return this.UploadTemplate;
				// Search nodes are told apart by ItemType, and any item type not tested here gets
				// SearchValueTemplate.
				case TreeDataType.Search:
					{
						if (current.ItemType == TreeItemType.Guandi)
						{
							return SearchModelTemplate;
						}
						else if (current.ItemType == TreeItemType.GuandiDetail)
						{
							return SearchModelValueTemplate;
						}
						else if (current.ItemType == TreeItemType.ChuangyiType
							|| current.ItemType == TreeItemType.ChuangyiTypeDetail)
						{
							return this.SearchTemplate;
						}
						return this.SearchValueTemplate;
					}
				// Data types without their own case share the editor template with Vertical.
				default:
					return this.EditorTemplate;
			}
		}
	}
}
