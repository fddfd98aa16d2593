/*
 * Lists the IP addresses handed to SetExcludeIP, with their count, in a fixed window that the
 * submit button simply closes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pro.ProjectInterfaces;
using Pro.GallaLor.Layer;
using static Pro.GallaLor.Logic.LCenter;
using Pro.GallaLor.Model;
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Window
{
    /// <summary>
    /// Interaction logic for ExcludeIPDetail.xaml
    /// </summary>
    public partial class ExcludeIPDetail : FixedWindow
    {
        public ExcludeIPDetail()
        {
            InitializeComponent();
            Button_Submit.Click += Button_Submit_Click;
        }

        /// <summary>
        /// 设置过滤数据IP
        /// </summary>
        /// <param name="args"></param>
        public void SetExcludeIP(string[] args)
        {
            // ToList copies the array, so later changes to args do not reach the list. A null args
            // throws ArgumentNullException.
            ListBox_Source.ItemsSource = args.ToList();
            // For example, three entries show as "3个".
            Label_Count.Content = args.Length + "个";
        }

        private void Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
