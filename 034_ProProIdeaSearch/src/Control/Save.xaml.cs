/*
 * A confirmation window built on FixedWindow whose confirm button just closes it, with no other
 * action.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.ProjectInterfaces;

namespace Pro.ProIdeaSearch.Control
{
    /// <summary>
    /// Save.xaml 的交互逻辑
    /// </summary>
    public partial class Save : FixedWindow
    {
        public Save()
        {
            InitializeComponent();
            Button_Sure.Click += new RoutedEventHandler(Button_Sure_Click);
        }

        private void Button_Sure_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
