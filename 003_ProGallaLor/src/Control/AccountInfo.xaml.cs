using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.API.Baidu.Model;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Model;
using Pro.RoutedProtocol;

namespace Pro.GallaLor.Control
{
    /// <summary>
    /// 体检左侧的账户信息：当前账户、平台上的账户信息、数据数目与近7天报告。
    /// MAccountInfo fills it and handles its requests.
    /// </summary>
    public partial class AccountInfo : UserControl
    {
        public AccountInfo()
        {
            InitializeComponent();
            Button_AccountChange.Click += (s, e) => Raise(Event_AccountChange, s, e);
            Button_RefreshData.Click += (s, e) => Raise(Event_RefreshData, s, e);
            Button_RefreshReport.Click += (s, e) => Raise(Event_RefreshReport, s, e);
            Button_RegionsDetail.Click += (s, e) => Raise(Event_RegionsDetail, s, e);
            Button_ExcludeIPDetail.Click += (s, e) => Raise(Event_ExcludeIPDetail, s, e);
        }

        /// <summary>请求切换账户</summary>
        public event RoutedEventHandler Event_AccountChange;
        /// <summary>请求更新账户数据</summary>
        public event RoutedEventHandler Event_RefreshData;
        /// <summary>请求更新报告</summary>
        public event RoutedEventHandler Event_RefreshReport;
        /// <summary>请求查看推广地域</summary>
        public event RoutedEventHandler Event_RegionsDetail;
        /// <summary>请求查看排除IP</summary>
        public event RoutedEventHandler Event_ExcludeIPDetail;

        private static void Raise(RoutedEventHandler handler, object sender, RoutedEventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public string AccountName
        {
            get { return TextBlock_AccountName.Text; }
            set { TextBlock_AccountName.Text = value; }
        }

        private PlatformType _AccoutPlatType;
        public PlatformType AccoutPlatType
        {
            get { return _AccoutPlatType; }
            set { _AccoutPlatType = value; TextBlock_Platform.Text = value.ToString(); }
        }

        /// <summary>
        /// 体检中不能切换账户
        /// </summary>
        public bool CanAccountChange
        {
            get { return Button_AccountChange.IsEnabled; }
            set { Button_AccountChange.IsEnabled = value; }
        }

        public void ClearData()
        {
            Dispatcher.Invoke(() =>
            {
                TextBlock_Balance.Text = string.Empty;
                TextBlock_Budget.Text = string.Empty;
                TextBlock_Domains.Text = string.Empty;
                TextBlock_Count.Text = string.Empty;
            });
        }

        public void ClearReport()
        {
            Dispatcher.Invoke(() => ItemsControl_Report.ItemsSource = null);
        }

        public void SetMAccount(MAccountInfo account)
        {
            TextBlock_Balance.Text = "余额:" + account.balance;
            TextBlock_Budget.Text = "预算:" + account.budget;
            TextBlock_Domains.Text = account.openDomains == null ? string.Empty : string.Join(",", account.openDomains);
        }

        public void SetMCount(MCount count)
        {
            TextBlock_Count.Text = "计划:" + count.Plans + " 单元:" + count.Groups + " 关键词:" + count.Keywords + " 创意:" + count.Ideas;
        }

        public void SetReport(List<VAccountReport> list)
        {
            ItemsControl_Report.ItemsSource = list.Select(r => r.ReportDate.ToString("MM-dd") + " 展现:" + r.Impression + " 点击:" + r.Click + " 消费:" + r.Cost).ToList();
        }
    }
}
