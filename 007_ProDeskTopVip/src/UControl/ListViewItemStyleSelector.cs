/*
 * Gives ListView rows alternating styles by position, so even container indexes get DefaultStyle
 * and odd ones get ColorStyle.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pro.DeskTopVip.UControl {
    public class ListViewItemStyleSelector : StyleSelector {

        private Style _defaultStyle;
        private Style _colorStyle;

        public Style DefaultStyle {
            get { return _defaultStyle; }
            set { _defaultStyle = value; }
        }

        public Style ColorStyle {
            get { return _colorStyle; }
            set { _colorStyle = value; }
        }

        public override Style SelectStyle( object item, DependencyObject container ) {
            ListView list = ItemsControl.ItemsControlFromItemContainer( container ) as ListView;
            // The index comes from the container's position in the list, not from the item, so
            // index 0 gets DefaultStyle and index 1 gets ColorStyle.
            int index = list.ItemContainerGenerator.IndexFromContainer( container );
            if( index % 2 == 0 ) {
                return _defaultStyle;
            } else {
                return _colorStyle;
            }
        }

    }
}
