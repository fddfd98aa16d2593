/*
 * Hosts an account list that takes its data from an MAccountManager model and filters the visible
 * accounts by the text in a search box. Assigning Model makes the model the DataContext and sets
 * the model's Owner back to this control. Each constructor assigns Model first and then subscribes
 * the model's handler to SettingChanged_Event. MAccountItemTemplateSelector gives each
 * MAccountItem in the list one of three per-platform DataTemplates, chosen by its PlatType.
 */
using Pro.DeskTopVip.AccountControl.Model;
using Pro.ProjectInterfaces;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pro.DeskTopVip.AccountControl
{
    /// <summary>
    /// AccountManager.xaml 的交互逻辑
    /// </summary>
    public partial class AccountManager : UserControlTemplate
    {
        /// <summary>
        /// Backing field, written only through Model so that DataContext and Owner always match it.
        /// </summary>
        private MAccountManager _Model;

        /// <summary>
        /// 模型
        /// </summary>
        public MAccountManager Model
        {
            get { return _Model; }
            set
            {
                // The field is written first because the next two lines read it back through the
                // getter.
                _Model = value;
                this.DataContext = this.Model;
                this.Model.Owner = this;
            }
        }

        /// <summary>
        /// A初始化方法
        /// </summary>
        public AccountManager()
        {
            InitializeComponent();
            this.Model = new MAccountManager();

            // The handler belongs to the model present at construction, and assigning Model later
            // leaves this subscription on that earlier model.
            this.SettingChanged_Event += this.Model.AccountManager_SettingChanged_Event;
        }

        /// <summary>
        /// A初始化方法
        /// </summary>
        /// <param name="m"></param>
        public AccountManager(MAccountManager m)
        {
            InitializeComponent();
            this.Model = m;

            this.SettingChanged_Event += this.Model.AccountManager_SettingChanged_Event;
        }

        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // Filters the default view shared by every binding to the same ItemsSource rather than
            // the source collection itself, and the cast expects a list-backed source.
            System.Windows.Data.ListCollectionView view = (ListCollectionView)CollectionViewSource.GetDefaultView(ListView_Account.ItemsSource);
            if (TextBox_Search.Text.Trim().Length > 0)
            {
                string str = TextBox_Search.Text.Trim();
                // Contains is ordinal and case-sensitive, so searching "abc" keeps "xabcy" but
                // drops "ABC"; str holds the trimmed text captured at click time.
                Predicate<object> predicate = p => ((MAccountItem)p).AccountName.Contains(str);
                view.Filter = predicate;
            }
            else
            {
                // Blank or whitespace-only search text removes any filter, so all accounts show
                // again.
                if (view.Filter != null)
                {
                    view.Filter = null;
                }
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute hands the address to the shell, which opens it with the default
            // handler.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://www.vendor.example/siterep/contact.html") { UseShellExecute = true });
        }
    }
}

namespace Pro.DeskTopVip.AccountControl.Model
{
    #region 模板选择
    /// <summary>
    /// 模板选择器
    /// </summary>
    public class MAccountItemTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public MAccountItemTemplateSelector()
        {

        }
        private DataTemplate _BaiduTemplate;

        /// <summary>
        /// 百度账户模板
        /// </summary>
        public DataTemplate BaiduTemplate
        {
            get { return _BaiduTemplate; }
            set { _BaiduTemplate = value; }
        }
        private DataTemplate _QH360Template;

        /// <summary>
        /// 360账户模板
        /// </summary>
        public DataTemplate QH360Template
        {
            get { return _QH360Template; }
            set { _QH360Template = value; }
        }
        private DataTemplate _SogouTemplate;

        /// <summary>
        /// 搜狗账户模板
        /// </summary>
        public DataTemplate SogouTemplate
        {
            get { return _SogouTemplate; }
            set { _SogouTemplate = value; }
        }

        /// <summary>
        /// 获取模板
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Stays null for anything other than an MAccountItem, and for a platform with no case
            // below.
            DataTemplate dataTemplate = null;

            // This is an exact type comparison, so a subclass of MAccountItem also gets no
            // template.
            if (item.GetType() == typeof(MAccountItem))
            {
                MAccountItem m = item as MAccountItem;
                switch (m.PlatType)
                {
                    case RoutedProtocol.PlatformType.Sogou:
                        dataTemplate = this.SogouTemplate;
                        break;
                    case RoutedProtocol.PlatformType.QH360:
                        dataTemplate = this.QH360Template;
                        break;
                    case RoutedProtocol.PlatformType.Baidu:
                        dataTemplate = this.BaiduTemplate;
                        break;
                    default:
                        break;
                }
            }

            return dataTemplate;
        }
    }
    #endregion
}
