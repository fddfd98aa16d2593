/*
 * Shows the Baidu bidding view: when loaded, it fills an account list with the Baidu-platform
 * entries from Settings and preselects the account named by the shared ProjectMain.accountID,
 * which it then clears. The list's selection handler passes the chosen account to ContentChange.
 * The constructor wires the load, splitter and button handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Pro.ProjectInterfaces;
using Pro.ProBiddingAd.Baidu.CenterGrid;
using MelriRio;
using MelriRio.Controls;

namespace Pro.ProBiddingAd.Baidu.CenterGrid
{
    public partial class BiddingControl : UserControlTemplate
    {
        public delegate void Delgate_TitleChange(bool save);

        public BiddingControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(BiddingControl_Loaded);
            Grid_Spliter.CloseEvent += Grid_Spliter_CloseEvent;
            Grid_Spliter.OpenEvent += Grid_Spliter_OpenEvent;

            Button_Clear.Click += Button_Clear_Click;
            Button_Save.Click += Button_Save_Click;
        }

        #region 加载 初始化

        private void BiddingControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Filled on Loaded rather than in the constructor, so Settings is read when the
            // control is shown; the list is built once per load. The account a routed request
            // named (ProjectMain.accountID) is selected once.
            List<ISettingItem> source = GetSource();
            ListBox_Accounts.ItemsSource = source;
            // If no item's AccountID equals the stored id, Find returns null and the list starts
            // with nothing selected.
            ListBox_Accounts.SelectedItem = source.Find(a => a.AccountID == ProjectMain.accountID);
            // Reset after use so a later Loaded event, such as when the control is shown again,
            // does not reapply the same id.
            ProjectMain.accountID = null;
        }

        //获取元数据源
        private List<ISettingItem> GetSource()
        {
            List<ISettingItem> source = new List<ISettingItem>();
            foreach (ISettingItem item in this.Settings)
            {
                // Items from any other platform are dropped, and the Settings order is kept for
                // the ones added.
                if (Pro.RoutedProtocol.PlatformType.Baidu == item.Platform)
                {
                    source.Add(item);
                }
            }

            return source;
        }

        #endregion

        #region 左侧面板扩展事件

        /// <summary>
        /// The two splitter handlers switch between fixed widths: 20 when the panel is closed, 10
        /// when it is open.
        /// </summary>
        private void Grid_Spliter_CloseEvent(object sender, RoutedEventArgs e)
        {
            Grid_Spliter.Width = 20;
        }

        private void Grid_Spliter_OpenEvent(object sender, RoutedEventArgs e)
        {
            Grid_Spliter.Width = 10;
        }

        #endregion

        #region 控件应用事件或方法

        private void Grid_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged is a routed event, so e.Source is the text control inside the grid that
            // raised it, not the grid the handler is attached to.
            var changedObj = e.Source as FrameworkElement;

            System.Console.WriteLine(changedObj.Name);
        }

        /// <summary>应用正对显示的内容</summary>
        private void ListBox_Accounts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var Account = (sender as ListBox).SelectedItem as ISettingItem;
                System.Console.WriteLine(Account.AccountName);

                ContentChange(Account);
            }
            catch (Exception)
            {
            }
        }

        private void ContentChange(ISettingItem account)
        {
        }

        void Button_Clear_Click(object sender, RoutedEventArgs e)
        {
            MessageDialog.Show(Application.Current.MainWindow, "清除完毕", "提示");
        }

        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion
    }
}
