using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Pro.Bidding.BidEnum;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Common;
using Pro.BidQH360.Common.DataGrid;
using Pro.BidQH360.DBFactory.Model.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>最近打开过的推广账户（编辑器的账户列表）。</summary>
    public class MRecentlyAccountTree
    {
        public string AccessToken { get; set; }
        public string AccountName { get; set; }
        public string ApiUrl { get; set; }
        public string CurrentAccountName { get; set; }
        public int TokenIsDelete { get; set; }
        public string UserName { get; set; }
        public string paydeptid { get; set; }
    }

    /// <summary>最近打开过的账户，最新的在前。</summary>
    public class MRecentlyAccountTrees : List<MRecentlyAccountTree>
    {
        /// <summary>去掉满足条件的账户，返回去掉的个数。</summary>
        public int RemoveWhere(Predicate<MRecentlyAccountTree> match)
        {
            return RemoveAll(match);
        }
    }

    /// <summary>编辑器为账户下载的设置：文件所在的目录与下载时间。</summary>
    public class MEditorDownloadSetting
    {
        public string FilePath { get; set; }
        public DateTime DownloadTime { get; set; }
    }

    /// <summary>
    /// 360 关键词竞价页的公用操作：按当前账户、文件夹与筛选重载关键词列表，文件夹的备份状态，筛选模板，
    /// 用户设置（提示、快捷筛选高度、左侧展开状态）的读写。
    /// </summary>
    public static class BidKeywordHelper
    {
        /// <summary>用户设置文件（在用户数据目录下）。</summary>
        public const string EditorSettingPath = "BidKeywordSetting.xml";
        /// <summary>设置文件中关键词页的节。</summary>
        public const string BIDKEYWORD = "BidKeyword";
        /// <summary>是否已看过页头提示的节点，与它看过时的值。</summary>
        public const string SHOWHEADERME = "ShowHeaderMessage";
        public const string SHOWHEADERMESSAGE = "1";
        /// <summary>快捷筛选高度的节点。</summary>
        public const string QUICKSEARCHHEIGHT = "QuickSearchHeight";

        private const string TemplatesNode = "SearchTemplates";

        /// <summary>编辑器内嵌时各账户的余额价格（有即在本地出价）。</summary>
        public static ConcurrentDictionary<long, decimal> BidBalancePriceCache { get; } = new ConcurrentDictionary<long, decimal>();

        /// <summary>编辑器为各账户下载的设置（账户 → 设置所在目录与下载时间）。</summary>
        public static Dictionary<long, MEditorDownloadSetting> EditorDownloadSettings { get; } = new Dictionary<long, MEditorDownloadSetting>();

        /// <summary>各账户已处理过的编辑器临时人群设置。</summary>
        public static Dictionary<long, DateTime> EditorSettingCrmHistory { get; } = new Dictionary<long, DateTime>();

        /// <summary>最近打开过的推广账户。</summary>
        public static MRecentlyAccountTrees RecentlyAccountHistory { get; } = new MRecentlyAccountTrees();

        /// <summary>新功能红点已看过的功能。</summary>
        private static readonly Dictionary<string, bool> NewPointStates = new Dictionary<string, bool>();

        private static string SettingFile
        {
            get { return Path.Combine(Pro.Bidding.ManagerFile.UserDataPath, EditorSettingPath); }
        }

        #region 关键词列表
        /// <summary>
        /// 按页面当前的文件夹、文字与选中的筛选模板（FilterType，模板名称）筛选，在后台重新读出账户的关键词并刷新列表；key 为 null 时用当前账户。
        /// </summary>
        public static void ToDisplayCenter(DBKey key)
        {
            DBKey target = key ?? BidKeywordSet.DbKey;
            if (target == null || string.IsNullOrEmpty(target.Key)) return;
            string folderuuid = SelectedFolderuuid();
            string text = SetMainManager.RefreshFilterAndGetString(ESearchDataType.SearchType, target);
            string template = SetMainManager.RefreshFilterAndGetString(ESearchDataType.FilterType, target);
            ThreadPool.QueueUserWorkItem(o => LoadDisplayData(target, folderuuid, text, template));
        }

        private static string SelectedFolderuuid()
        {
            BidKeywordSet page = SetMainManager.mCenter;
            if (page == null) return null;
            string uuid = null;
            page.Dispatcher.Invoke(() =>
            {
                if (page.TabControl_AccountFolder.SelectedIndex != 1) return;
                BidFolderItemEx folder = page.ListView_BiddingFolder.SelectedItem as BidFolderItemEx;
                if (folder != null) uuid = folder.Folderuuid;
            });
            return uuid;
        }

        /// <summary>读出账户（文件夹）的关键词，按筛选模板与文字筛选，重建列表的行并通知列表。</summary>
        private static void LoadDisplayData(DBKey key, string folderuuid, string text, string templateName)
        {
            try
            {
                List<SqlWhere> wheres = new List<SqlWhere>();
                if (!string.IsNullOrEmpty(folderuuid))
                {
                    List<long> ids = (BBidFolderKeywordBase.GetList(key, new List<SqlWhere>
                    {
                        new SqlWhere { ColumnName = EBidFolderKeyword.Folderuuid.ToString(), Search = SearchSign.Equal, Value = folderuuid }
                    }) ?? new List<MBidFolderKeyword>()).Select(f => f.KeywordID).ToList();
                    if (ids.Count == 0) { Rebuild(key, new List<MBidKeyword>()); return; }
                    wheres.Add(new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.In, Value = ids.ToArray() });
                }
                MSearchTemplate template = string.IsNullOrEmpty(templateName) ? null : LoadTemplates().FirstOrDefault(t => t.TemplateName == templateName);
                foreach (MSearchTemplateCondition condition in template?.Conditions ?? new List<MSearchTemplateCondition>())
                {
                    List<SqlWhere> saved = ((condition.DeserializeCondition() as List<SqlWhere>) ?? new List<SqlWhere>()).Where(w => w.Wheres != null && w.Wheres.Exists(v => v.Value != null)).ToList();
                    // 保存的一组条件（MySearchControlItem.ConvertWheres：与前面的条件“且”，组内按各条的 Connection 相连）；只有没选值的占位条时不筛选。
                    if (saved.Count == 0) continue;
                    if (saved.SelectMany(w => w.Wheres).All(w => System.Enum.IsDefined(typeof(EBidKeyword), w.ColumnName ?? string.Empty))) { wheres.AddRange(saved); continue; }
                    // 列在关键词规则表上：换成规则满足它的关键词。
                    List<long> ids = (BBidKeywordRulesBase.GetList(key, saved, null, null, null, EBidKeywordRules.KeyWordID) ?? new List<MBidKeywordRules>()).Select(r => r.KeyWordID).ToList();
                    if (ids.Count == 0) { Rebuild(key, new List<MBidKeyword>()); return; }
                    wheres.Add(new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Connection = ConnectionSign.And, Search = SearchSign.In, Value = ids.ToArray() });
                }
                if (!string.IsNullOrEmpty(text))
                    wheres.Add(new SqlWhere { ColumnName = EBidKeyword.Keyword.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Like, Value = "%" + text + "%" });
                List<MBidKeyword> keywords = BBidKeywordBase.GetList(key, wheres.Count == 0 ? null : wheres) ?? new List<MBidKeyword>();
                Rebuild(key, keywords);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("载入关键词列表出错", ex);
            }
        }

        private static void Rebuild(DBKey key, List<MBidKeyword> keywords)
        {
            BBidKeyword.BindingDataIndex.Clear();
            BBidKeyword.BindingDataIndex.indexKey = key;
            // 行带着关键词规则的标签组合（标签窗口据此勾选已有的标签）。
            Dictionary<long, long> tabs = (BBidKeywordRulesBase.GetList(key, null, null, null, null, EBidKeywordRules.KeyWordID, EBidKeywordRules.Tabs) ?? new List<MBidKeywordRules>()).ToDictionary(r => r.KeyWordID, r => r.Tabs);
            foreach (MBidKeyword keyword in keywords)
            {
                BidKeywordDataGridIndexData<long> index = BBidKeyword.ConvertToIndexData(key, keyword.KeywordID, keyword.PlanID, keyword.GroupID);
                tabs.TryGetValue(keyword.KeywordID, out index.TabsIndex);
                BBidKeyword.BindingDataIndex.AddLast(index);
            }
            BBidKeyword.SelectIndexDic.Clear();
            BBidKeyword.BindingDataUpdate(key);
        }

        /// <summary>清空关键词列表（没有账户时）。</summary>
        public static void ToClearDisplayCenter()
        {
            BBidKeyword.BindingDataIndex.Clear();
            BBidKeyword.SelectIndexDic.Clear();
            BBidKeyword.BindingDataUpdate(null);
        }

        /// <summary>选中的文件夹变了：按新的文件夹重新载入关键词。</summary>
        public static void BidFolderSelected()
        {
            ToDisplayCenter(BidKeywordSet.DbKey);
        }

        /// <summary>只刷新一个关键词在列表中的出价状态（行上的出价按钮按下时）。</summary>
        public static void SetDataTaskModuleBidKeywordStatusOnly(long keywordId)
        {
            BBidKeyword.BindingDataUpdate(BidKeywordSet.DbKey);
        }
        #endregion

        #region 文件夹
        /// <summary>账户载入后刷新其余部分（神马客户端的 OtherRefresh）：重读文件夹的缓存。</summary>
        public static void OtherRefresh()
        {
            DBKey key = BidKeywordSet.DbKey;
            if (key == null || string.IsNullOrEmpty(key.Key)) return;
            BBidFolder.ResetMFolderMemory(key);
        }

        /// <summary>把文件夹的备份状态与同步标记显示到文件夹列表的对应行。</summary>
        public static void SetMFolderStatus(MBidFolder folder)
        {
            if (folder == null || SetMainManager.mCenter == null) return;
            foreach (object row in SetMainManager.mCenter.ListView_BiddingFolder.Items)
            {
                BidFolderItemEx item = row as BidFolderItemEx;
                if (item == null || item.Folderuuid != folder.Folderuuid) continue;
                item.BackupStatus = folder.BackupStatus;
                item.IsSync = folder.IsSync;
            }
        }
        #endregion

        #region 筛选模板
        /// <summary>当前用户保存的筛选模板（没有时为空的一组）。</summary>
        public static MSearchTemplates LoadTemplates()
        {
            try
            {
                string json = XmlRead(SettingFile, BIDKEYWORD, TemplatesNode);
                MSearchTemplates templates = string.IsNullOrEmpty(json) ? null : MyJson.Deserialize<MSearchTemplates>(json);
                return templates ?? new MSearchTemplates();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("读取筛选模板出错", ex);
                return new MSearchTemplates();
            }
        }

        /// <summary>当前用户保存的筛选模板。</summary>
        public static MSearchTemplates GetSearchTemplates()
        {
            return LoadTemplates();
        }

        /// <summary>
        /// 检查并保存筛选模板：每个模板要有名称与至少一个条件，名称不重复；通过则写入用户设置并返回 true。
        /// </summary>
        public static bool CheckTemplateEffective(MSearchTemplates templates)
        {
            if (templates == null) return false;
            HashSet<string> names = new HashSet<string>();
            foreach (MSearchTemplate template in templates)
            {
                if (template == null || string.IsNullOrWhiteSpace(template.TemplateName)) return false;
                if (template.Conditions == null || template.Conditions.Count == 0) return false;
                if (!names.Add(template.TemplateName.Trim())) return false;
            }
            return XmlWrite(SettingFile, BIDKEYWORD, TemplatesNode, MyJson.SerializeObject(templates));
        }
        #endregion

        #region 用户设置
        /// <summary>读设置文件中 section 下 node 的值（没有为 null）。</summary>
        public static string XmlRead(string path, string section, string node)
        {
            try
            {
                if (!File.Exists(path)) return null;
                XElement root = XDocument.Load(path).Root;
                XElement value = root == null ? null : root.Element(section)?.Element(node);
                return value == null ? null : value.Value;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("读取设置出错：" + node, ex);
                return null;
            }
        }

        /// <summary>把 value 写到设置文件中 section 下的 node（文件与节没有时新建）。</summary>
        public static bool XmlWrite(string path, string section, string node, object value)
        {
            try
            {
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                XDocument doc = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Setting"));
                XElement part = doc.Root.Element(section);
                if (part == null) doc.Root.Add(part = new XElement(section));
                part.SetElementValue(node, value == null ? string.Empty : value.ToString());
                doc.Save(path);
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("保存设置出错：" + node, ex);
                return false;
            }
        }

        /// <summary>读状态文件（一行一项“键.字段=值”）中的值，没有为空串。</summary>
        public static string ReadFromState(string path, string key, string field)
        {
            try
            {
                if (!File.Exists(path)) return string.Empty;
                string prefix = key + "." + field + "=";
                string line = File.ReadAllLines(path).FirstOrDefault(l => l.StartsWith(prefix, StringComparison.Ordinal));
                return line == null ? string.Empty : line.Substring(prefix.Length);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("读取状态出错：" + key, ex);
                return string.Empty;
            }
        }

        /// <summary>把值写到状态文件（替换同一键与字段的旧值）。</summary>
        public static void WriteToState(string path, string key, string field, string value)
        {
            try
            {
                string prefix = key + "." + field + "=";
                List<string> lines = File.Exists(path) ? File.ReadAllLines(path).Where(l => !l.StartsWith(prefix, StringComparison.Ordinal)).ToList() : new List<string>();
                lines.Add(prefix + (value ?? string.Empty));
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllLines(path, lines);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("保存状态出错：" + key, ex);
            }
        }

        /// <summary>记下功能的新功能红点是否还要显示。</summary>
        public static void SetNewPointState(object type, bool show)
        {
            lock (NewPointStates)
            {
                NewPointStates[type == null ? string.Empty : type.ToString()] = show;
            }
            XmlWrite(SettingFile, BIDKEYWORD, "NewPoint_" + type, show ? "1" : "0");
        }
        #endregion


        #region 帮助命令
        /// <summary>列设置（帮助菜单的“页面设置”）：打开关键词列表的列设置。</summary>
        public static void ToCfgPageSet()
        {
            BidKeywordSet page = SetMainManager.mCenter;
            if (page != null) page.Dispatcher.Invoke(() => page.OpenColumnSettings());
        }

        /// <summary>竞价系统设置（帮助菜单的“设置”）。</summary>
        public static void ToSettingView()
        {
            BidKeywordSet page = SetMainManager.mCenter;
            if (page != null) page.Dispatcher.Invoke(() => page.OpenSystemSettings());
        }

        /// <summary>筛选模板的设置（帮助菜单的“搜索设置”）：打开新建筛选模板的窗口，保存后刷新快捷筛选。</summary>
        public static void ToSearchSetting()
        {
            BidKeywordSet page = SetMainManager.mCenter;
            if (page == null) return;
            page.Dispatcher.Invoke(() =>
            {
                BidKeyword.Editor.TemplateSearchAdd window = new BidKeyword.Editor.TemplateSearchAdd(advid => page.LoadQuickSearch(advid));
                window.Owner = SetMainManager.MainForm;
                window.ShowDialog();
            });
        }
        #endregion

        /// <summary>
        /// 打开推广编辑器（制造商的另一个程序，不在本程序中）：只记下请求（模板、域名、会话、账户、媒体）。
        /// </summary>
        public static void LaunchEditor(string tplid, string pcDomain, string sessionId, Pro.Bidding.Model.Common.MBidAccount account, string mediaId)
        {
            BidQH360ClientLog.BidKeyword.Print.Error("推广编辑器不在本程序中，未打开：" + tplid + " " + pcDomain + " " + (account == null ? string.Empty : account.AccountId.ToString()) + " " + mediaId);
        }

        #region 编辑器
        /// <summary>
        /// 读出编辑器为各账户下载的设置（设置文件中“EditorDownload”节，每个账户一项：目录|下载时间）。
        /// </summary>
        public static void GetEditorDownloadSetting()
        {
            try
            {
                Dictionary<long, MEditorDownloadSetting> read = new Dictionary<long, MEditorDownloadSetting>();
                if (File.Exists(SettingFile))
                {
                    XElement part = XDocument.Load(SettingFile).Root?.Element("EditorDownload");
                    foreach (XElement item in part == null ? Enumerable.Empty<XElement>() : part.Elements())
                    {
                        long accountId;
                        string[] values = item.Value.Split('|');
                        DateTime time;
                        if (!long.TryParse(item.Name.LocalName.TrimStart('A'), out accountId) || values.Length < 2 || !DateTime.TryParse(values[1], out time)) continue;
                        read[accountId] = new MEditorDownloadSetting { FilePath = values[0], DownloadTime = time };
                    }
                }
                lock (EditorDownloadSettings)
                {
                    EditorDownloadSettings.Clear();
                    foreach (KeyValuePair<long, MEditorDownloadSetting> pair in read) EditorDownloadSettings[pair.Key] = pair.Value;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("读取编辑器下载设置出错", ex);
            }
        }

        /// <summary>删去账户的编辑器下载设置（处理过后）。</summary>
        public static void DeleteEditorSettingInfo(string accountKey)
        {
            long accountId;
            if (!long.TryParse(accountKey, out accountId)) return;
            lock (EditorDownloadSettings) EditorDownloadSettings.Remove(accountId);
            try
            {
                if (!File.Exists(SettingFile)) return;
                XDocument doc = XDocument.Load(SettingFile);
                doc.Root?.Element("EditorDownload")?.Element("A" + accountId)?.Remove();
                doc.Save(SettingFile);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("删除编辑器下载设置出错", ex);
            }
        }
        #endregion
    }
}
