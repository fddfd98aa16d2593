/*
 * Chooses the WPF data template for an account list entry by whether it has been checked. An entry
 * with no LastPhysicalTime gets PhysicalNeverTemplate, and any other gets PhysicalOverTemplate.
 */
using System.Windows;
using System.Windows.Controls;


namespace Pro.GallaLor.Model
{
    public class PhysicalScoreDataTemplateSelector:DataTemplateSelector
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
            // Items that are not VAccountItemModel fall back to the base selector. Only the
            // presence of a time decides the choice, not its value or the score.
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
