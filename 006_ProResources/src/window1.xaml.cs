/*
 * WPF window code-behind adding no behavior beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using Telerik.Windows.Controls;

namespace Pro.Resources
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {
            // Builds the XAML-declared content; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
