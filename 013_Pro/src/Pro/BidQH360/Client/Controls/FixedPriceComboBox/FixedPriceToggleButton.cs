/*
 * A toggle button that, once its template is applied, finds its price text box, price text block
 * and bid-type text block by name. It then raises OnApplyTemplated with those three elements.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Pro.BidQH360.Client.Controls.FixedPriceComboBox
{
    public class FixedPriceToggleButton : ToggleButton
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Parts that are missing or of another type are passed as null, and the button itself
            // is passed as the sender.
            OnApplyTemplated?.Invoke(this, Template.FindName("TextBox_Price", this) as TextBox,
                Template.FindName("TextBlock_Price", this) as TextBlock, Template.FindName("TextBlock_Per", this) as TextBlock);
        }
        public event Action<object, TextBox, TextBlock, TextBlock> OnApplyTemplated;
    }
}
