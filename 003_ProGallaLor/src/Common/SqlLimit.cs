/*
 * Holds the two numbers that MySQLTools.LimitToString writes into LIMIT. Equality compares hashes
 * of the "Index,Length" text, so 20,10 equals another 20,10.
 */
using System;

namespace Pro.BidSqlite
{
    /// <summary>
    /// Limit
    /// </summary>
    public class SqlLimit
    {
        public int Index { get; set; }
        public int Length { get; set; }
        public override string ToString()
        {
            return Index + "," + Length.ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (typeof(SqlLimit) != obj.GetType())
                return false;
            if (GetHashCode() == obj.GetHashCode())
                return true;
            return false;
        }
    }
}
