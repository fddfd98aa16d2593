using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 竞价文件夹：文件夹本身（名称、规则）与其中的关键词（关键词规则的 Folderuuid）。
    /// 每个账户的文件夹在内存中缓存一份，改动文件夹后重读。
    /// </summary>
    public class BBidFolder : BBidFolderBase
    {
        private static readonly ConcurrentDictionary<string, List<MBidFolder>> Memory = new ConcurrentDictionary<string, List<MBidFolder>>();

        private static string MemoryKey(DBKey key)
        {
            return key == null ? string.Empty : key.Type + "_" + key.Key;
        }

        private static List<MBidFolder> Folders(DBKey key)
        {
            return Memory.GetOrAdd(MemoryKey(key), k => GetList(key) ?? new List<MBidFolder>());
        }

        /// <summary>重读账户的文件夹。</summary>
        public static void ResetMFolderMemory(DBKey key)
        {
            List<MBidFolder> removed;
            Memory.TryRemove(MemoryKey(key), out removed);
        }

        public static MBidFolder GetMForder(DBKey key, string folderuuid)
        {
            return Folders(key).FirstOrDefault(f => f.Folderuuid == folderuuid);
        }

        public static MBidFolder GetFolderByID(DBKey key, string folderuuid)
        {
            return GetMForder(key, folderuuid);
        }

        public static List<MBidFolder> GetFoldersByID(DBKey key, List<string> folderuuids)
        {
            if (folderuuids == null) return new List<MBidFolder>();
            return Folders(key).Where(f => folderuuids.Contains(f.Folderuuid)).ToList();
        }

        public static List<string> GetMFolderuuidAllMemory(DBKey key)
        {
            return Folders(key).Select(f => f.Folderuuid).ToList();
        }

        /// <summary>文件夹 id → 名称。</summary>
        public static List<KeyValue> GetMFolderAllMemory(DBKey key)
        {
            return Folders(key).Select(f => new KeyValue { Key = f.Folderuuid, Value = f.Name }).ToList();
        }

        /// <summary>另一个同名文件夹的 id（没有为空串；不给 folderuuid 时为同名文件夹的 id）。</summary>
        public static string GetMFolderuuidMemoryByName(DBKey key, string name, string folderuuid = null)
        {
            MBidFolder same = Folders(key).FirstOrDefault(f => f.Name == name && f.Folderuuid != folderuuid);
            return same == null ? string.Empty : same.Folderuuid;
        }

        /// <summary>
        /// 把关键词放进文件夹（folderuuid 为空即移出文件夹）；规则模式不给时，放进文件夹的用文件夹的规则，移出的用自己的规则。
        /// </summary>
        public static bool UpdateBidFolder(DBKey key, string folderuuid, List<long> keywordIds, ERuleMode? ruleMode = null)
        {
            if (keywordIds == null || keywordIds.Count == 0) return false;
            MBidKeywordRules change = new MBidKeywordRules
            {
                Folderuuid = folderuuid ?? string.Empty,
                RuleMode = ruleMode ?? (string.IsNullOrEmpty(folderuuid) ? ERuleMode.UseSelfRule : ERuleMode.UseFolderRule)
            };
            bool ok = BBidKeywordRulesBase.Update(key, change, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() }
            });
            ResetMFolderMemory(key);
            return ok;
        }

        /// <summary>删除文件夹，其中的关键词移出文件夹；message 为文件夹的名称。</summary>
        public static bool DeleteFolder(DBKey key, string folderuuid, ref string message)
        {
            if (string.IsNullOrEmpty(folderuuid)) return false;
            MBidFolder folder = GetMForder(key, folderuuid);
            if (folder == null) return false;
            message = folder.Name;
            BBidKeywordRulesBase.Update(key, new MBidKeywordRules { Folderuuid = string.Empty, RuleMode = ERuleMode.UseSelfRule }, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeywordRules.Folderuuid.ToString(), Search = SearchSign.Equal, Value = folderuuid }
            });
            bool ok = Delete(key, new List<SqlWhere> { new SqlWhere { ColumnName = EBidFolder.Folderuuid.ToString(), Search = SearchSign.Equal, Value = folderuuid } });
            ResetMFolderMemory(key);
            return ok;
        }
    }
}
