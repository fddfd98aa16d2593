using System.Collections;
using System.Windows;
using Pro.ProjectInterfaces;

namespace Pro.ProPreventMaliciousClick.Control
{
    /// <summary>
    /// 选择要防护的账户。确定时 ReturnResult 为真，SelectedAccount 为选中的账户。
    /// </summary>
    public partial class SelectAccount : FixedWindow
    {
        public bool ReturnResult = false;

        public SelectAccount()
        {
            InitializeComponent();
            Button_Sure.Click += (s, e) =>
            {
                if (ListBox_Account.SelectedItem is ISettingItem)
                {
                    SelectedAccount = (ISettingItem)ListBox_Account.SelectedItem;
                    ReturnResult = true;
                }
                Close();
            };
            Button_Cancel.Click += (s, e) => Close();
        }

        public IEnumerable ItemsSource
        {
            get { return ListBox_Account.ItemsSource; }
            set { ListBox_Account.ItemsSource = value; }
        }

        public ISettingItem SelectedAccount
        {
            get { return ListBox_Account.SelectedItem as ISettingItem; }
            set { ListBox_Account.SelectedItem = value; }
        }
    }
}
