/*
 * Code-behind for a domain overview control; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pro.GallaLor.Control
{
    /// <summary>
    /// DomainMain.xaml 的交互逻辑
    /// </summary>
    public partial class DomainMain : UserControl
    {
        public DomainMain()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
