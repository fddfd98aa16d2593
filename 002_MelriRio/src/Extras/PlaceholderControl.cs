/*
 * Internal WPF control with an empty constructor, adding nothing to Control.
 */
using System.Windows.Controls;
using System.Windows;

namespace MelriRio.Extras
{
    internal class PlaceholderControl : System.Windows.Controls.Control
    {
        public PlaceholderControl()
        {

        }
    }
}
