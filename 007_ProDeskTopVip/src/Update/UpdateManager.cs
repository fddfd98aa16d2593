using System;
using System.Diagnostics;
using System.Reflection;
using Jw.SDK.Xiaolu.V4;
using UpdateService = Jw.SDK.Xiaolu.V4.App;
using Pro.Common;
using Pro.Log;

namespace Pro.DeskTopVip.Update
{
    /// <summary>
    /// Asks the maker's update service whether a newer version of the program is published and,
    /// if the user agrees, opens its installer.
    /// </summary>
    public static class UpdateManager
    {
        /// <summary>
        /// The check at start: says nothing unless there is something newer.
        /// </summary>
        public static void StartUpdate()
        {
            Check(false);
        }

        /// <summary>
        /// The check the user asked for: also says when the program is up to date.
        /// </summary>
        public static void CheckUpdate()
        {
            Check(true);
        }

        /// <summary>
        /// The newer version the update service publishes, or null.
        /// </summary>
        public static UpdateService.UpdateConfig GetNewerVersion()
        {
            Result<UpdateService.UpdateConfig> result = UpdateService.GetUpdateConfig((int)ProSystemConfig.ProType);
            Version published;
            if (result == null || result.Data == null || !Version.TryParse(result.Data.Version, out published))
                return null;
            return published > Assembly.GetExecutingAssembly().GetName().Version ? result.Data : null;
        }

        private static void Check(bool tellUpToDate)
        {
            try
            {
                UpdateService.UpdateConfig newer = GetNewerVersion();
                System.Windows.Application application = System.Windows.Application.Current;
                if (application == null)
                    return;
                application.Dispatcher.BeginInvoke(new Action(delegate
                {
                    if (newer == null)
                    {
                        if (tellUpToDate)
                            MyMessageDialog.Show("当前已是最新版本。");
                        return;
                    }
                    if (MelriRio.MessageDialog.Show("发现新版本 " + newer.Version + "，是否立即更新？\n" + newer.Content, "软件更新", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                        Process.Start(new ProcessStartInfo(newer.InstallUrl) { UseShellExecute = true });
                }));
            }
            catch (Exception ex)
            {
                MyLog.DeskTop.Print.Error("检查更新失败", ex);
            }
        }
    }
}
