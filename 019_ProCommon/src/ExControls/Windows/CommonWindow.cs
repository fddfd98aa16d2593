using System.Windows;
using System.Windows.Controls;

namespace Pro.Common.ExControls.Windows
{
    /// <summary>
    /// Base of the parts' custom-chrome windows: each names the grid of its template that overlays are placed on.
    /// </summary>
    public abstract class CommonWindow : Window
    {
        public abstract Grid WindowLayer { get; }
    }
}
