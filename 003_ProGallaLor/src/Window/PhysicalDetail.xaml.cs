/*
 * Code-behind for a fixed window whose constructor only builds its XAML-defined content.
 */
using Pro.ProjectInterfaces;
using System.Windows;
using System.Windows.Controls;

namespace Pro.GallaLor.Window
{
    /// <summary>
    /// PhysicalDetail.xaml 的交互逻辑
    /// </summary>
    public partial class PhysicalDetail : FixedWindow
    {
        public PhysicalDetail()
        {
            InitializeComponent();
        }
    }
}
