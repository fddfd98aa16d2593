/*
 * Code-behind for the domain panel, which keeps a domain list row and a domain-check row in one
 * grid and switches between them. A command carrying a domain string builds a VDomainInfoModel and
 * hands it to the Control_Physical child. It then gives the check row all the star height.
 * Clicking the domain link button reverses this, and the second link button shows the current
 * domain while the check row is open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.ProjectInterfaces;
using Pro.GallaLor.Core;

namespace Pro.GallaLor
{
    /// <summary>
    /// DomainControl.xaml 的交互逻辑
    /// </summary>
    public partial class DomainControl : UserControlTemplate
    {
        public DomainControl()
        {
            InitializeComponent();
            LinkButton_Domain.Click += LinkButton_Domain_Click;
            LinkButton_Physical.Click += LinkButton_Physical_Click;
        }

        void LinkButton_Physical_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 点击自身回到自身样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LinkButton_Domain_Click(object sender, RoutedEventArgs e)
        {
            // Only acts while the check panel is shown. Heights of 1* and 0* give one row all the
            // space, and clearing the content removes the domain name from the link button before
            // its panel collapses.
            if (LinkPanel_Physical.Visibility == System.Windows.Visibility.Visible)
            {
                Row_Domain.Height = new GridLength(1, GridUnitType.Star);
                Row_Physical.Height = new GridLength(0, GridUnitType.Star);
                LinkButton_Physical.Content = "";
                LinkPanel_Physical.Visibility = Visibility.Collapsed;
            }
        }

        #region 命令绑定
        /// <summary>
        /// 复写命令绑定能否被状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 进入域名页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter that is not a string gives a null Domain, which still opens the check
            // row, with empty text on the link button.
            string domain = e.Parameter as string;
            var m = new Model.VDomainInfoModel() { Domain = domain};
            IntoDomainPhysical(m);
        }
        #endregion
        #region 方法    
        
            /// <summary>
            /// 进入域名体检
            /// </summary>
            /// <param name="m"></param>
        private void IntoDomainPhysical(Model.VDomainInfoModel m)
        {
            // Mirror of LinkButton_Domain_Click: the child gets its model, the two star heights
            // are swapped the other way, and the domain text appears on the link button marking
            // the open check view.
            Control_Physical.Model = m;
            Row_Domain.Height = new GridLength(0, GridUnitType.Star);
            Row_Physical.Height = new GridLength(1, GridUnitType.Star);
            LinkButton_Physical.Content = m.Domain;
            LinkPanel_Physical.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
