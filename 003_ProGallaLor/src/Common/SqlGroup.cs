/*
 * Holds GROUP BY column names. ToString joins them with commas, and equality compares hashes of
 * that text, so a group of A and B equals another group of A and B. Equals reads obj's type first,
 * so obj must not be null.
 */
using System.Linq;

namespace Pro.BidSqlite
{
    /// <summary>
    /// Group对象
    /// </summary>
    public class SqlGroup
    {
        public string[] ColumnName { get; set; }

        public override string ToString()
        {
            if (ColumnName == null || ColumnName.Length == 0)
                return string.Empty;
            return string.Join(",", ColumnName);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (typeof(SqlGroup) != obj.GetType())
                return false;
            if (GetHashCode() == obj.GetHashCode())
                return true;
            return false;
        }

    }
}
