/*
 * Options dialog that loads the minimize, exit, tips, start-up, system proxy and sort order
 * settings into its controls. On Sure it stores them in Settings.Default, pushes the sort order
 * and proxy flag into BaiduGlobal and QH360Global, and saves. The proxy check box also acts
 * outside that flow: each toggle writes ServiceManage.IsSysProxy at once, whether the dialog later
 * ends with Sure or Cancel.
 */
using System.Windows;
using Pro.DeskTopVip.Properties;
using Pro.Bll;
using Pro.Model.Enum;
namespace Pro.DeskTopVip.Operation
{
    public partial class Operation : Pro.ProjectInterfaces.FixedWindow
    {
        public Operation()
        {
            this.InitializeComponent();
            base.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            this.Minimize.IsChecked = new bool?(Settings.Default.SettingMinimizeValue);
            this.Exit.IsChecked = new bool?(Settings.Default.SettingExitValue);
            this.Tips.IsChecked = new bool?(Settings.Default.SettingTipsValue);
            this.Start.IsChecked = new bool?(Settings.Default.SettingStartValue);
            this.CB_Proxy.IsChecked = new bool?(Settings.Default.IsSysProxy);
            this.Sure.Click += new RoutedEventHandler(this.Sure_Click);
            this.Cancel.Click += new RoutedEventHandler(this.Cancel_Click);
            this.CB_Proxy.Checked += new RoutedEventHandler(this.CB_Proxy_Checked);
            // Both events go to one handler, which reads the box state rather than relying on
            // which event fired.
            this.CB_Proxy.Unchecked += new RoutedEventHandler(this.CB_Proxy_Checked);
            // If the stored sort type is neither Length nor Pinyin, neither radio button is
            // checked.
            if (DeskTopVip.Properties.Settings.Default.SettingSortType == SortType.Length)
            {
                RadioButton_SortByLength.IsChecked = true;
            }
            else if (DeskTopVip.Properties.Settings.Default.SettingSortType == SortType.Pinyin)
            {
                RadioButton_SortByPinyin.IsChecked = true;
            }

        }

        #region 选择系统代理
        private void CB_Proxy_Checked(object sender, RoutedEventArgs e)
        {
           // HasValue guards the indeterminate state, which counts as false.
           ServiceManage.IsSysProxy = this.CB_Proxy.IsChecked.HasValue && this.CB_Proxy.IsChecked.Value;
        }  
        #endregion
        #region 取消
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;  
            this.Close();
        } 
        #endregion

        #region 确定
        private void Sure_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.SettingMinimizeValue = (bool)this.Minimize.IsChecked;
            Settings.Default.SettingExitValue = (bool)this.Exit.IsChecked;
            Settings.Default.SettingTipsValue = (bool)this.Tips.IsChecked;
            Settings.Default.SettingStartValue = (bool)this.Start.IsChecked;
            Settings.Default.IsSysProxy = this.CB_Proxy.IsChecked.HasValue && this.CB_Proxy.IsChecked.Value;
            // If neither radio button is checked, SettingSortType keeps its stored value.
            if (RadioButton_SortByLength.IsChecked.Value)
            {
                Settings.Default.SettingSortType = SortType.Length;
            }
            else if (RadioButton_SortByPinyin.IsChecked.Value)
            {
                Settings.Default.SettingSortType = SortType.Pinyin;
            }
            // These read back the setting just assigned, so the globals match what Save persists.
            BaiduGlobal.SortType = DeskTopVip.Properties.Settings.Default.SettingSortType;
            QH360Global.SortType = DeskTopVip.Properties.Settings.Default.SettingSortType;
            QH360Global.IsSysProxy = DeskTopVip.Properties.Settings.Default.IsSysProxy;
            Settings.Default.Save();
            // A true DialogResult closes the dialog and tells the ShowDialog caller the settings
            // were accepted.
            this.DialogResult = true;

        } 
        #endregion
    }
}
