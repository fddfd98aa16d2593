/*
 * A ComboBox subclass that adds no behavior of its own; its constructor is empty.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidQH360.Client.Controls.RegionSelectComboBox
{
    public class RegionSelectComboBox:ComboBox
    {

        public RegionSelectComboBox()
        {
           
        }
        
    }
}
