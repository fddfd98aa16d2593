/*
 * Opens the single-account download dialog modally over the main window for the account passed as
 * the first argument, then returns false.
 */
using System.Windows;
using Pro.BidShenma.Client.Controls;
using Pro.BidShenma.Client.Controls.Download;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Model.Config;
using MBAcountAddOfJeson = Pro.Model.ProConfig.MBAcountAddOfJeson;

namespace Pro.BidShenma.Client.Download
{
    public class DownloadManager
    {
        public static bool DownloadData(params object[] tags)
        {
            // The first argument must be an account entry, and its AccountID is what the download
            // view receives.
            var theAccount = tags != null && tags.Length > 0
                ? tags[0] as MBAcountAddOfJeson : null;
            var IsShow = tags != null && tags.Length > 1
                ? (bool)tags[1] : true;
            ShellWindow.PopupShowDialog("下载账户数据", new DownloadSingle(theAccount.AccountID),
                            Application.Current.MainWindow);
            return false;
        }
    }
}
