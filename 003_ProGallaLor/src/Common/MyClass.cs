using System.Collections.Generic;
using System.Linq;
using Pro.ProjectInterfaces;
using Pro.GallaLor.Model;

namespace Pro.GallaLor.Common
{
    /// <summary>
    /// The accounts the shell hands to the check (through the settings events of MainWindow) and
    /// the one being checked. The first Baidu account handed over is checked until another is chosen.
    /// </summary>
    public static class MyClass
    {
        private static readonly object lockobject = new object();
        private static readonly List<ISettingItem> _Settings = new List<ISettingItem>();
        private static string _CurrentUuid;

        /// <summary>
        /// 账户列表
        /// </summary>
        public static List<ISettingItem> Settings
        {
            get { lock (lockobject) { return _Settings.ToList(); } }
        }

        /// <summary>
        /// 当前账户的平台信息（RefreshData 取得）
        /// </summary>
        public static Pro.API.Baidu.Model.MAccountInfo MAccountInfo { get; set; }

        /// <summary>
        /// 当前账户的计划、单元、关键词、创意数目
        /// </summary>
        public static MCount DataCount { get; set; }

        /// <summary>
        /// 当前体检账户；没有账户时为 null
        /// </summary>
        public static ISettingItem GetCurrentItem()
        {
            lock (lockobject)
            {
                return _Settings.FirstOrDefault(s => s.AccountUuid == _CurrentUuid) ?? _Settings.FirstOrDefault(s => s.Platform == Pro.RoutedProtocol.PlatformType.Baidu);
            }
        }

        /// <summary>
        /// 切换体检账户
        /// </summary>
        public static void SetCurrentItem(string accountUuid)
        {
            lock (lockobject) { _CurrentUuid = accountUuid; }
        }

        public static void AddSettingItem(ISettingItem item)
        {
            lock (lockobject)
            {
                _Settings.RemoveAll(s => s.AccountUuid == item.AccountUuid);
                _Settings.Add(item);
            }
        }

        public static void RemoveSettingItem(ISettingItem item)
        {
            lock (lockobject) { _Settings.RemoveAll(s => s.AccountUuid == item.AccountUuid); }
        }

        public static void UpdateSettingItem(ISettingItem item)
        {
            lock (lockobject)
            {
                int index = _Settings.FindIndex(s => s.AccountUuid == item.AccountUuid);
                if (index >= 0)
                {
                    _Settings[index] = item;
                }
            }
        }
    }
}
