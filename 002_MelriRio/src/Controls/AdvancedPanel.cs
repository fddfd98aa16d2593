/*
 * Constructor applies the AdvancedPanelTView resource as this panel's style.
 */
using MelriRio.Component;

namespace MelriRio.Controls
{
    public class AdvancedPanel: ProAdvancedPanel
    {
        public AdvancedPanel()
            : base()
        {
        object resource = FindResource("AdvancedPanelTView");

        // Non-Style resources leave the default style unchanged.
        if (resource is System.Windows.Style)

            this.Style = resource as System.Windows.Style;
        }
    }
}
