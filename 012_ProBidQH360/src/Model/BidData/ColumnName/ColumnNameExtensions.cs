namespace Pro.BidQH360.Model.BidData.ColumnName
{
    public static class ColumnNameExtensions
    {
        /// <summary>
        /// The database column a column enum member stands for: its own name.
        /// </summary>
        public static string ToDBString(this System.Enum column)
        {
            return column.ToString();
        }
    }
}
