using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Threading;
using Pro.DalSqlite;
using Pro.DalSqlite.Shenma;
using Pro.Log;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.Bll
{
    /// <summary>
    /// One entry of a grid's row index: the uuid of the row.
    /// </summary>
    public class IndexNode
    {
        public IndexNode(string index)
        {
            Index = index;
        }

        public string Index { get; set; }
    }

    /// <summary>
    /// The ordered uuids of the rows a virtual grid shows; the grid loads the rows it scrolls to by
    /// position.
    /// </summary>
    public class DataIndexHelper
    {
        private readonly List<IndexNode> nodes = new List<IndexNode>();
        private readonly object sync = new object();

        public int GetCount()
        {
            lock (sync) return nodes.Count;
        }

        public List<string> GetAll()
        {
            lock (sync) return nodes.Select(n => n.Index).ToList();
        }

        /// <summary>
        /// The node at a position; null outside the list.
        /// </summary>
        public IndexNode this[int position]
        {
            get
            {
                lock (sync) return position >= 0 && position < nodes.Count ? nodes[position] : null;
            }
        }

        /// <summary>
        /// The nodes from position begin to position end, both included (clipped to the list).
        /// </summary>
        public List<IndexNode> this[int begin, int end]
        {
            get
            {
                lock (sync)
                {
                    begin = Math.Max(0, begin);
                    end = Math.Min(nodes.Count - 1, end);
                    return end < begin ? new List<IndexNode>() : nodes.GetRange(begin, end - begin + 1);
                }
            }
        }

        /// <summary>
        /// A linked copy of the index, for walking it from the first node.
        /// </summary>
        public MyLinkedList<IndexNode> ListDynamic
        {
            get
            {
                lock (sync) return new MyLinkedList<IndexNode>(nodes);
            }
        }

        public void Reset(IEnumerable<string> uuids)
        {
            lock (sync)
            {
                nodes.Clear();
                nodes.AddRange(uuids.Select(u => new IndexNode(u)));
            }
        }

        public void AddFirst(string uuid)
        {
            AddFirst(new[] { uuid });
        }

        /// <summary>
        /// Puts the uuids at the front, in their order; a uuid already listed is not added twice.
        /// </summary>
        public void AddFirst(IEnumerable<string> uuids)
        {
            if (uuids == null) return;
            lock (sync)
            {
                HashSet<string> have = new HashSet<string>(nodes.Select(n => n.Index));
                nodes.InsertRange(0, uuids.Where(u => u != null && have.Add(u)).Select(u => new IndexNode(u)).ToList());
            }
        }

        public void AddLast(string uuid)
        {
            AddLast(new[] { uuid });
        }

        /// <summary>
        /// Puts the uuids at the end, in their order; a uuid already listed is not added twice.
        /// </summary>
        public void AddLast(IEnumerable<string> uuids)
        {
            if (uuids == null) return;
            lock (sync)
            {
                HashSet<string> have = new HashSet<string>(nodes.Select(n => n.Index));
                nodes.AddRange(uuids.Where(u => u != null && have.Add(u)).Select(u => new IndexNode(u)).ToList());
            }
        }

        public void Add(IEnumerable<string> uuids)
        {
            AddLast(uuids);
        }

        public void Remove(string uuid)
        {
            lock (sync) nodes.RemoveAll(n => n.Index == uuid);
        }

        public void Remove(IEnumerable<string> uuids)
        {
            lock (sync)
            {
                HashSet<string> gone = new HashSet<string>(uuids);
                nodes.RemoveAll(n => gone.Contains(n.Index));
            }
        }

        public bool Contains(string uuid)
        {
            lock (sync) return nodes.Any(n => n.Index == uuid);
        }

        public void Clear()
        {
            lock (sync) nodes.Clear();
        }
    }

    /// <summary>
    /// A singly linked list made from a sequence, walked from GetFirst through Next.
    /// </summary>
    public class MyLinkedList<T>
    {
        private readonly MyLinkedListNode<T> first;

        public MyLinkedList(IEnumerable<T> items)
        {
            MyLinkedListNode<T> last = null;
            foreach (T item in items)
            {
                MyLinkedListNode<T> node = new MyLinkedListNode<T> { Data = item };
                if (last == null) first = node; else last.Next = node;
                last = node;
            }
        }

        public MyLinkedListNode<T> GetFirst()
        {
            return first;
        }
    }

    public class MyLinkedListNode<T>
    {
        public T Data { get; set; }
        public MyLinkedListNode<T> Next { get; set; }
    }
}

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// Table and key column of each Shenma row model of the local database.
    /// </summary>
    public static class ShenmaTables
    {
        /// <summary>
        /// The public instance property of the name: the exact name first, else the first whose
        /// name differs only in case (the models carry alias pairs like Groupuuid/GroupUUID).
        /// </summary>
        public static System.Reflection.PropertyInfo Prop(Type type, string name)
        {
            if (type == null || string.IsNullOrEmpty(name)) return null;
            return type.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                ?? type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                    .FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);
        }

        private static readonly Dictionary<Type, string> Keys = new Dictionary<Type, string>
        {
            { typeof(VAccount), "Accountuuid" },
            { typeof(VPlan), "Planuuid" },
            { typeof(VGroup), "Groupuuid" },
            { typeof(VKeyWord), "KeyWorduuid" },
            { typeof(VIdea), "Ideauuid" },
            { typeof(VSublink), "Sublinkuuid" },
            { typeof(VPhone), "Phoneuuid" },
            { typeof(VAPP), "APPuuid" },
            { typeof(VAdvancedAPP), "AdvancedAPPUuid" },
            { typeof(VAdvancedCss), "AdvancedCssUuid" },
            { typeof(VAdvancedImgLink), "AdvancedImgLinkUuid" },
            { typeof(VAdvancedGolden), "AdvancedGoldenUuid" },
            { typeof(VProducts), "Uuid" }
        };

        public static string KeyOf(Type view)
        {
            string key;
            return Keys.TryGetValue(view, out key) ? key : "uuid";
        }

        /// <summary>
        /// The table of a view model, e.g. VPlan gives Shenma_Plan.
        /// </summary>
        public static DShenmaTable<TView> Table<TView, TColumn>(DBKey key) where TView : class, new() where TColumn : struct
        {
            return new DShenmaTable<TView>(AccountKey(key), new TableNames().GetTableName<TView>(), KeyOf(typeof(TView)), Enum.GetNames(typeof(TColumn)));
        }

        /// <summary>
        /// The table of a view model with the columns of its model only.
        /// </summary>
        public static DShenmaTable<TView> TableOf<TView>(DBKey key) where TView : class, new()
        {
            return new DShenmaTable<TView>(AccountKey(key), new TableNames().GetTableName<TView>(), KeyOf(typeof(TView)), null);
        }

        /// <summary>
        /// The database of the account a key names. The screens name the one Shenma database of
        /// an account under several database types; all of them mean the account's Shenma
        /// database, which is found by the account id (Key) alone.
        /// </summary>
        public static DBKey AccountKey(DBKey key)
        {
            return key == null ? null : new DBKey { Type = DBType.Shenma, Key = key.Key, Tag = key.Tag };
        }
    }

    /// <summary>
    /// The grid side shared by every Shenma material type: the row index of the grid (built from
    /// the last filter), the ticked rows, the callbacks into the grid page and the plain reads of
    /// its table. Each closed type (BPlan's, BGroup's ...) keeps its own static state.
    /// </summary>
    public abstract partial class BShenmaGrid<TView, TColumn> where TView : class, new() where TColumn : struct
    {
        public static DBKey SourceDBKey;
        public static List<SqlWhere> SourceWheres;
        public static List<SqlSort> SourceLoadSorts;

        /// <summary>
        /// Uuids of the rows the grid shows, in display order.
        /// </summary>
        public static DataIndexHelper BindingDataIndex = new DataIndexHelper();

        /// <summary>
        /// The ticked rows: uuid to position. Shared with the grid control.
        /// </summary>
        public static Dictionary<string, int> DicIndexPos = new Dictionary<string, int>();

        /// <summary>
        /// False while an index load runs.
        /// </summary>
        public static bool LoadComplate = true;

        public static Action ProClearMateInfo;
        public static Action ProBindingGridData;
        public static Action ProUpdateGridData;
        public static Action ProUpdateGridSrcoll;
        public static Action<bool> ProUpdateGridBusy;

        private static readonly object IndexLock = new object();

        public static DShenmaTable<TView> Table(DBKey key)
        {
            return ShenmaTables.Table<TView, TColumn>(key);
        }

        public static DBKey AccountKey(DBKey key)
        {
            return ShenmaTables.AccountKey(key);
        }

        protected static string KeyColumn
        {
            get { return ShenmaTables.KeyOf(typeof(TView)); }
        }

        protected static string KeyOf(TView view)
        {
            return Convert.ToString(ShenmaTables.Prop(typeof(TView), KeyColumn).GetValue(view, null));
        }

        protected static string[] Names(TColumn[] columns)
        {
            return columns == null ? null : columns.Select(c => c.ToString()).ToArray();
        }

        #region grid index

        public static void AsyncGetBindingDataIndex(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            LoadComplate = false;
            ThreadPool.QueueUserWorkItem(o => GetBindingDataIndex(key, wheres, sorts));
        }

        /// <summary>
        /// Rebuilds the row index from the conditions and sorts; ticks of rows that left the index
        /// are dropped.
        /// </summary>
        public static void GetBindingDataIndex(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts)
        {
            Action<bool> busy = ProUpdateGridBusy;
            if (busy != null) busy(true);
            try
            {
                lock (IndexLock)
                {
                    LoadComplate = false;
                    SourceDBKey = key;
                    SourceWheres = wheres;
                    SourceLoadSorts = sorts;
                    List<string> keys = key == null ? new List<string>() : Table(key).GetKeys(wheres, sorts);
                    BindingDataIndex.Reset(keys);
                    HashSet<string> kept = new HashSet<string>(keys);
                    lock (DicIndexPos)
                    {
                        foreach (string gone in DicIndexPos.Keys.Where(k => !kept.Contains(k)).ToList()) DicIndexPos.Remove(gone);
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("加载" + typeof(TView).Name + "索引失败", ex);
                BindingDataIndex.Clear();
            }
            finally
            {
                LoadComplate = true;
                Invoke(ProBindingGridData);
                Invoke(ProUpdateGridData);
                if (busy != null) busy(false);
            }
        }

        private static void Invoke(Action action)
        {
            if (action != null) action();
        }

        /// <summary>
        /// The rows at positions start .. start+count-1 of the index, ticked as in DicIndexPos.
        /// </summary>
        public static ObservableCollection<object> LoadDataByIndex(int start, int count)
        {
            ObservableCollection<object> result = new ObservableCollection<object>();
            if (SourceDBKey == null || count <= 0) return result;
            List<string> keys = BindingDataIndex[start, start + count - 1].Select(n => n.Index).ToList();
            foreach (TView view in GetViewModel(SourceDBKey, keys))
            {
                SetSelected(view, DicIndexPos.ContainsKey(KeyOf(view)));
                result.Add(view);
            }
            return result;
        }

        private static void SetSelected(TView view, bool value)
        {
            System.Reflection.PropertyInfo p = typeof(TView).GetProperty("ProSelected");
            if (p != null) p.SetValue(view, value, null);
        }

        /// <summary>
        /// The rows of the uuids, in their order.
        /// </summary>
        public static List<TView> GetViewModel(DBKey key, List<string> uuids)
        {
            if (key == null || uuids == null || uuids.Count == 0) return new List<TView>();
            return Table(key).GetByKeys(uuids);
        }

        public static TView GetViewModel(DBKey key, string uuid)
        {
            return GetViewModel(key, new List<string> { uuid }).FirstOrDefault();
        }

        /// <summary>
        /// Tells the grid to reload the rows it shows.
        /// </summary>
        public static void BindingDataUpdate(DBKey key)
        {
            Invoke(ProUpdateGridData);
        }

        public static void BindingDataAdd(DBKey key, List<string> added)
        {
            BindingDataAddAndDelete(key, added, null);
        }

        /// <summary>
        /// Adds new rows to the end of the index and takes deleted ones out (with their ticks).
        /// </summary>
        public static void BindingDataAddAndDelete(DBKey key, List<string> added, List<string> deleted)
        {
            if (added != null && added.Count > 0) BindingDataIndex.Add(added);
            if (deleted != null && deleted.Count > 0)
            {
                BindingDataIndex.Remove(deleted);
                lock (DicIndexPos)
                {
                    foreach (string uuid in deleted) DicIndexPos.Remove(uuid);
                }
            }
            Invoke(ProUpdateGridSrcoll);
            Invoke(ProUpdateGridData);
        }

        public static void BindingDataClear()
        {
            BindingDataIndex.Clear();
            lock (DicIndexPos) DicIndexPos.Clear();
            SourceWheres = null;
            Invoke(ProClearMateInfo);
        }

        #endregion

        #region reads

        public static List<TView> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, Pro.BidSqlite.SqlGroup group = null, Pro.BidSqlite.SqlLimit limit = null, params TColumn[] columns)
        {
            return Table(key).GetList(wheres, sorts, limit == null ? 0 : limit.Index, limit == null ? 0 : limit.Length, Names(columns));
        }

        public static void GetDataReader(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, Pro.BidSqlite.IDbDataReaderCallBack callback, params TColumn[] columns)
        {
            Table(key).GetDataReader(wheres, sorts, limit == null ? 0 : limit.Index, limit == null ? 0 : limit.Length, reader => callback(reader), Names(columns));
        }

        public static object ExecuteScalar(DBKey key, string column, List<SqlWhere> wheres, List<SqlSort> sorts = null, Pro.BidSqlite.SqlGroup group = null, Pro.BidSqlite.SqlLimit limit = null)
        {
            return Table(key).ExecuteScalar(column, wheres);
        }

        /// <summary>
        /// The rows whose column holds the value.
        /// </summary>
        public static List<TView> GetBy(DBKey key, TColumn column, object value)
        {
            return Table(key).GetList(new List<SqlWhere> { new SqlWhere { ColumnName = column.ToString(), Search = SearchSign.Equal, Value = value } }, null);
        }

        public static List<TView> GetIn(DBKey key, TColumn column, System.Collections.IEnumerable values)
        {
            return Table(key).GetList(new List<SqlWhere> { new SqlWhere { ColumnName = column.ToString(), Search = SearchSign.Contain, Value = values } }, null);
        }

        /// <summary>
        /// Writes the columns that are set on the model (its Is* flag is true, or every stored
        /// column for a model without flags) to the rows the conditions select.
        /// </summary>
        public static int UpdateSet(DBKey key, object model, List<SqlWhere> wheres)
        {
            if (model == null) return 0;
            DShenmaTable<TView> table = Table(key);
            System.Reflection.PropertyInfo[] props = model.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            bool hasFlags = props.Any(p => p.Name.StartsWith("Is") && p.PropertyType == typeof(bool) && props.Any(q => q.Name == p.Name.Substring(2)));
            int n = 0;
            foreach (System.Reflection.PropertyInfo p in props)
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0) continue;
                if (!table.Columns.Any(c => string.Equals(c, p.Name, StringComparison.OrdinalIgnoreCase))) continue;
                if (string.Equals(p.Name, table.KeyColumn, StringComparison.OrdinalIgnoreCase)) continue;
                if (hasFlags)
                {
                    System.Reflection.PropertyInfo flag = props.FirstOrDefault(q => q.Name == "Is" + p.Name && q.PropertyType == typeof(bool));
                    if (flag == null || !(bool)flag.GetValue(model, null)) continue;
                }
                object value = p.GetValue(model, null);
                if (value is Enum) value = Convert.ToInt64(value);
                n = Math.Max(n, table.UpdateColumn(p.Name, value, wheres));
            }
            return n;
        }

        #endregion
    }
}
