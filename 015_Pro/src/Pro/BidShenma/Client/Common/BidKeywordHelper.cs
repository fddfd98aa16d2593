using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Common;
using Pro.BidShenma.DBFactory.Model.BidData;
using Pro.BidShenma.DBFactory.Model.Config;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using Pro.BidSqlite;
using Pro.Common.FileHelper;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// 关键词竞价页的公用操作：刷新关键词列表、按当前的文件夹与筛选载入关键词、用户设置（筛选模板、窗口提示）的读写。
    /// </summary>
    public static class BidKeywordHelper
    {
        private const string SettingSection = "BidKeyword";

        private static string SettingFile
        {
            get { return Path.Combine(ManagerFile.CurrentUserDataPath, "BidConfig.ini"); }
        }

        /// <summary>
        /// 按页面当前选中的文件夹与筛选，在后台重新读出账户的关键词并刷新列表；key 为 null 时用当前账户。
        /// </summary>
        public static void ToDisplayCenter(DBKey key)
        {
            DBKey target = key ?? BidKeywordSet.CurrentDbKey;
            if (target == null || string.IsNullOrEmpty(target.Key)) return;
            List<SqlWhere> wheres = SetMainManager.mCenter == null ? null : SetMainManager.mCenter.GetCurrentWheres();
            ThreadPool.QueueUserWorkItem(o => BBidKeyword.LoadBindingDataIndex(target, wheres));
        }

        /// <summary>清空关键词列表（没有账户时）。</summary>
        public static void ToClearDisplayCenter()
        {
            BBidKeyword.BindingDataClear();
        }

        /// <summary>选中的文件夹变了：按新的文件夹重新载入关键词。</summary>
        public static void BidFolderSelected()
        {
            ToDisplayCenter(BidKeywordSet.CurrentDbKey);
        }

        /// <summary>账户载入后刷新其余部分（文件夹的云备份状态）。</summary>
        public static void OtherRefresh()
        {
            DBKey key = BidKeywordSet.CurrentDbKey;
            if (key == null || string.IsNullOrEmpty(key.Key)) return;
            BBidFolder.ResetMFolderMemory(key);
        }

        /// <summary>把文件夹的备份状态显示到文件夹列表的对应行。</summary>
        public static void SetMFolderStatus(MBidFolder folder)
        {
            if (folder == null || SetMainManager.mCenter == null) return;
            foreach (object row in SetMainManager.mCenter.ListView_BiddingFolder.Items)
            {
                BidFolderItemEx item = row as BidFolderItemEx;
                if (item == null || item.QuickSearch == null || !Equals(item.QuickSearch.Value, folder.Folderuuid)) continue;
                item.BackupStatus = folder.BackupStatus;
            }
        }

        /// <summary>关键词从列表中移除后去掉它的显示与选中。</summary>
        public static void RemoveBidKeywordPML(long keywordId)
        {
            int index;
            BBidKeyword.SelectIndexDic.TryRemove(keywordId, out index);
            BBidKeyword.BindingDataIndex.Remove(keywordId);
            BBidKeyword.BindingDataUpdate(BidKeywordSet.CurrentDbKey);
        }

        /// <summary>批量修改关键词（转到编辑器，编辑器不在本客户端中，只记下请求）。</summary>
        public static void PopupMenusBatchModifyKeyword()
        {
            OperatorLog.SetDisplayLog("批量修改关键词请在推广编辑器中进行");
        }

        public static void PopupMenusBatchModifyLink()
        {
            OperatorLog.SetDisplayLog("批量修改链接请在推广编辑器中进行");
        }

        public static void PopupMenusBatchModifyCreative()
        {
            OperatorLog.SetDisplayLog("批量修改创意请在推广编辑器中进行");
        }

        #region 用户设置
        public static string ReadIniValue(string path, string section, string key)
        {
            return new IniFileHelper(path).ReadString(section, key, string.Empty);
        }

        public static void WriteIniValue(string path, string section, string key, string value)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            new IniFileHelper(path).WriteString(section, key, value);
        }

        private static T ReadSetting<T>(string key) where T : class
        {
            try
            {
                if (!File.Exists(SettingFile)) return null;
                string json = ReadIniValue(SettingFile, SettingSection, key);
                return string.IsNullOrEmpty(json) ? null : MyJson.Deserialize<T>(json);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("读取设置出错：" + key, ex);
                return null;
            }
        }

        private static bool WriteSetting(string key, object value)
        {
            try
            {
                WriteIniValue(SettingFile, SettingSection, key, MyJson.SerializeObject(value));
                return true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("保存设置出错：" + key, ex);
                return false;
            }
        }

        /// <summary>当前用户保存的筛选模板。</summary>
        public static MSearchTemplates GetSearchTemplates()
        {
            return ReadSetting<MSearchTemplates>("SearchTemplates") ?? new MSearchTemplates();
        }

        public static MSearchTemplates GetSearchTemplatesByUserId()
        {
            return GetSearchTemplates();
        }

        /// <summary>保存筛选模板，成功返回 true。</summary>
        public static bool CheckSearchTemplate(MSearchTemplates templates)
        {
            return templates != null && WriteSetting("SearchTemplates", templates);
        }

        /// <summary>窗口上的提示（哪些提示用户已看过）。</summary>
        public static MWindowHeadTip GetWindowHeadTip()
        {
            if (MWindowHeadTip.CurrendWindowHeadTip == null)
                MWindowHeadTip.CurrendWindowHeadTip = ReadSetting<MWindowHeadTip>("WindowHeadTip") ?? new MWindowHeadTip();
            return MWindowHeadTip.CurrendWindowHeadTip;
        }

        public static void SetWindowHeadTip(WindowHeadTipType type, bool show)
        {
            MWindowHeadTip tip = GetWindowHeadTip();
            tip.WindowHeadTipDic[type] = show;
            WriteSetting("WindowHeadTip", tip);
        }
        #endregion
    }
}
