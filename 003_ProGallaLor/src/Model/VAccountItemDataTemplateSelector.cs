/*
 * WPF template selector for account list entries. Entries without a LastPhysicalTime use
 * PhysicalNeverTemplate, and entries that have one use PhysicalOverTemplate.
 */
using System.Windows;
using System.Windows.Controls;


namespace Pro.GallaLor.Model
{
    public class VAccountItemDataTemplateSelector:DataTemplateSelector
    {
        /// <summary>
        /// 未体检模板
        /// </summary>
        public DataTemplate PhysicalNeverTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// 已体检模板
        /// </summary>
        public DataTemplate PhysicalOverTemplate
        {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var model = item as VAccountItemModel;
            // Non-account items go to the base selector. The choice rests only on whether a time
            // is present, so an entry's score has no effect on which template it gets.
            if (model == null)
            {
                return base.SelectTemplate(item, container);
            }
            if (!model.LastPhysicalTime.HasValue)
            {
                return PhysicalNeverTemplate;
            }

            return PhysicalOverTemplate;
            
        }
    }
}
