using Pro.Bidding.Common;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.Common;
using MBAcountAddOfJeson = Pro.Model.ProConfig.MBAcountAddOfJeson;

namespace Pro.BidQH360.Client.Download
{
    /// <summary>
    /// 下载账户数据：把账户的计划、推广组与关键词从 360 平台下载到本地库（AccountDownloader），进度显示在进度窗口中，完成后刷新关键词列表。
    /// </summary>
    public class DownloadManager
    {
        /// <summary>tags[0] 为要下载的账户，tags[1] 为本地是否已有该账户的库；下载成功返回 true。</summary>
        public static bool DownloadData(params object[] tags)
        {
            MBAcountAddOfJeson account = tags != null && tags.Length > 0 ? tags[0] as MBAcountAddOfJeson : null;
            if (account == null || account.AccountID <= 0) return false;
            bool result = false;
            TaskCommand task = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "下载账户数据", "下载账户：" + account.AccountName,
                (command, args) =>
                {
                    result = AccountDownloader.Download(account.AccountID, (done, total, text) => command.Report(done, total, text));
                    command.Complate(result, null, result ? "下载完成" : "下载失败");
                }, false, true);
            if (task == null) return false;
            EditorProgressBar bar = new EditorProgressBar(task, 500);
            task.Excute(null);
            bar.ShowDialog();
            if (result) BidKeywordHelper.ToDisplayCenter(SetMainManager.CurrentDBKey);
            else MessageDialog.Show("账户数据下载失败，请检查账户的登录状态后重试", "提示");
            return result;
        }
    }
}
