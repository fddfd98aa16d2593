/*
 * A ComboBox subclass that adds nothing beyond the base control.
 */
using System.Windows.Controls;

namespace Pro.BidShenma.Client.Controls.RegionSelectComboBox
{
    public class RegionSelectComboBox : ComboBox
    {
        public RegionSelectComboBox()
        {
        }
    }
}
