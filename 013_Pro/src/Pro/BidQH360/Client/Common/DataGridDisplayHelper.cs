using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 列表重读前比较查询条件：账户、分组、排序与筛选条件与上次相同时不必重读。
    /// </summary>
    public static class DataGridDisplayHelper
    {
        public static bool CompareDBKey(DBKey a, DBKey b)
        {
            if (a == null || b == null) return a == b;
            return a.Type == b.Type && a.Key == b.Key;
        }

        public static bool CompareSqlGroup(SqlGroup a, SqlGroup b)
        {
            if (a == null || b == null) return a == b;
            return (a.ColumnName ?? new string[0]).SequenceEqual(b.ColumnName ?? new string[0]);
        }

        public static bool CompareSqlSort(List<SqlSort> a, List<SqlSort> b)
        {
            if (a == null || b == null) return (a == null || a.Count == 0) && (b == null || b.Count == 0);
            return a.Count == b.Count && a.Zip(b, (x, y) => x.ColumnName == y.ColumnName && x.Order == y.Order).All(same => same);
        }

        public static bool CompareSqlWhere(List<SqlWhere> a, List<SqlWhere> b)
        {
            if (a == null || b == null) return (a == null || a.Count == 0) && (b == null || b.Count == 0);
            if (a.Count != b.Count) return false;
            for (int i = 0; i < a.Count; i++)
            {
                SqlWhere x = a[i], y = b[i];
                if (x.ColumnName != y.ColumnName || x.Search != y.Search || x.Connection != y.Connection) return false;
                if (!Equals(x.Value, y.Value) && Convert.ToString(x.Value) != Convert.ToString(y.Value)) return false;
                if (!CompareSqlWhere(x.Wheres, y.Wheres)) return false;
            }
            return true;
        }
    }
}
