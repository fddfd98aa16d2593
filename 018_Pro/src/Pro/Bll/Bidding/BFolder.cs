using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using static Pro.Bll.Bidding.BiddingStore;

namespace Pro.Bll.Bidding
{
    /// <summary>
    /// The bidding folders.
    /// </summary>
    public class BFolder
    {
        public static FolderList GetTreeFolders(DBKey key)
        {
            FolderList list = new FolderList();
            list.AddRange(Folder(key).GetList(null, new List<SqlSort> { new SqlSort { ColumnName = "Name", Order = Order.Asc } }));
            return list;
        }

        public List<MFolder> GetList(DBKey key)
        {
            return GetTreeFolders(key);
        }

        public static MFolder GetMFolder(DBKey key, string folderuuid)
        {
            return Folder(key).GetByKeys(new[] { folderuuid }).FirstOrDefault();
        }

        public static string GetFolderuuid(DBKey key, string name)
        {
            MFolder folder = Folder(key).GetList(new List<SqlWhere> { Is("Name", name) }, null).FirstOrDefault();
            return folder == null ? null : folder.Folderuuid;
        }

        /// <summary>
        /// Whether another folder (not the given one) has the name.
        /// </summary>
        public static bool IsExistFolderName(DBKey key, string name, string folderuuid)
        {
            return Folder(key).GetList(new List<SqlWhere> { Is("Name", name) }, null).Any(f => f.Folderuuid != folderuuid);
        }

        public static int Insert(DBKey key, MFolder folder)
        {
            if (string.IsNullOrEmpty(folder.Folderuuid)) folder.Folderuuid = MyTools.NewGuid();
            if (folder.CreateTime == default(DateTime)) folder.CreateTime = DateTime.Now;
            folder.UpdateTime = DateTime.Now;
            return Folder(key).Insert(new[] { folder });
        }

        /// <summary>Writes the folders (their name and settings).</summary>
        public int Update(DBKey key, List<MFolder> folders, List<SqlWhere> wheres)
        {
            int n = 0;
            foreach (MFolder f in folders ?? new List<MFolder>()) n += Update(key, f);
            return n;
        }

        public int Update(DBKey key, MFolder folder)
        {
            folder.UpdateTime = DateTime.Now;
            return Folder(key).Update(new[] { folder });
        }

        /// <summary>
        /// Deletes the folder; its keywords leave it.
        /// </summary>
        public static bool Delete(DBKey key, string folderuuid)
        {
            FolderRelation(key).Delete(new List<SqlWhere> { Is("Folderuuid", folderuuid) });
            return Folder(key).DeleteByKeys(new[] { folderuuid }) > 0;
        }

        public bool DeleteFolderRelation(DBKey key, string[] keywordIds)
        {
            BFolderRelation.Delete(key, keywordIds.ToList());
            return true;
        }

        /// <summary>
        /// Saves the folder (new or renamed) and puts the keywords in it.
        /// </summary>
        public void SaveFolder(DBKey key, MFolder folder, List<string> keywordIds, out bool saved)
        {
            if (GetMFolder(key, folder.Folderuuid) == null) Insert(key, folder); else Update(key, folder);
            BFolderRelation.Insert(key, keywordIds.Select(id => new MFolderRelation { Folderuuid = folder.Folderuuid, keywordid = long.Parse(id) }).ToList());
            saved = true;
        }

        /// <summary>
        /// Adds the keywords to the folder (a keyword in another folder moves); a folder not saved yet is saved
        /// first, a saved one keeps its stored row (the page hands on only its id and name).
        /// </summary>
        public void ResetFolder(DBKey key, MFolder folder, List<string> keywordIds)
        {
            bool saved;
            SaveFolder(key, GetMFolder(key, folder.Folderuuid) ?? folder, keywordIds, out saved);
        }
    }

    /// <summary>
    /// The keywords of the bidding folders.
    /// </summary>
    public class BFolderRelation
    {
        public static int Insert(DBKey key, List<MFolderRelation> relations)
        {
            return FolderRelation(key).Insert(relations);
        }

        public static int Delete(DBKey key, System.Collections.IEnumerable keywordIds)
        {
            return FolderRelation(key).DeleteByKeys(Ids(keywordIds).Select(i => i.ToString()));
        }

        public static string FolderName(DBKey key, long keywordId)
        {
            MFolderRelation relation = FolderRelation(key).GetByKeys(new[] { keywordId.ToString() }).FirstOrDefault();
            MFolder folder = relation == null ? null : BFolder.GetMFolder(key, relation.Folderuuid);
            return folder == null ? string.Empty : folder.Name;
        }

        /// <summary>
        /// The ids of the folders' keywords: the conditions on the folder table's columns pick the keywords, whose
        /// bidding rows the other conditions filter and the sorts order.
        /// </summary>
        public static List<string> GetKeywordIds(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null)
        {
            var relation = FolderRelation(key);
            List<SqlWhere> own = (wheres ?? new List<SqlWhere>()).Where(w => relation.Columns.Contains(w.ColumnName ?? string.Empty, StringComparer.OrdinalIgnoreCase)).ToList();
            List<long> ids = relation.GetList(own, null).Select(r => r.keywordid).ToList();
            return BBidding.GetKeywordIds(key, new[] { In("KeywordId", ids) }.Concat((wheres ?? own).Except(own)).ToList(), sorts);
        }

        public static void GetKeywordIds(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, Action<Pro.Common.CommonHandler.CallBackEventArgs, List<string>> display)
        {
            BBidding.Deliver(GetKeywordIds(key, wheres, sorts), display);
        }

        public static int GetKeywordBiddingCountOnFoldByWhere(DBKey key, List<SqlWhere> wheres)
        {
            return FolderRelation(key).Count(wheres);
        }
    }

    /// <summary>
    /// The bidding folders; the tree pages read them as folders (MFolder) or as tree nodes
    /// (MBiddingFolder: id, name, no parent).
    /// </summary>
    public class FolderList : List<MFolder>
    {
        public static implicit operator List<MBiddingFolder>(FolderList folders)
        {
            return folders == null ? null : folders.Select(f => new MBiddingFolder { Id = f.Folderuuid, Name = f.Name, ParentId = "" }).ToList();
        }
    }
}
