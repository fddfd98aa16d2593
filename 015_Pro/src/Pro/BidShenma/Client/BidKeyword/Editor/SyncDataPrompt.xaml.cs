/*
 * Confirmation window asking whether to sync downloaded data for one account. The constructor
 * shows the account name and download date, and the two buttons close the window with DialogResult
 * false or true, so a caller using ShowDialog learns the choice. The sync button logs an error and
 * leaves the window open when the user, file path or account id is missing.
 */
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Model.Config;
using System.Windows;
using System.Windows.Controls;
using MBAcountAddOfJeson = Pro.Model.ProConfig.MBAcountAddOfJeson;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public partial class SyncDataPrompt
    {
        public MBAcountAddOfJeson _user { get; set; }
        public string _filePath { get; set; }
        public long _accountid { get; set; }
        public SyncDataPrompt(MBAcountAddOfJeson user, string filePath, string downDate)
        {
            InitializeComponent();
            _user = user;
            _filePath = filePath;
            // Read straight from user, so the constructor needs a non-null user.
            _accountid = user.AccountID;
            Label_AccountName.Content = user.AccountName;
            Label_DownDate.Content = downDate;

            Btn_NoSync.Click += Button_SearchTemplateClosed;
            Btn_Sync.Click += Button_SearchTemplateSync;
        }
        private void Button_SearchTemplateClosed(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Button_SearchTemplateSync(object sender, RoutedEventArgs e)
        {
            // Account ids of zero or below count as invalid; DialogResult stays unset and the
            // window stays open.
            if (_user == null || string.IsNullOrEmpty(_filePath) || _accountid <=0) {
                BidShenmaClientLog.Client.Print.Error("创建文件夹时，账户选择错误！");
                return;
            }
            DialogResult = true;
            Close();
        }
    }
}
