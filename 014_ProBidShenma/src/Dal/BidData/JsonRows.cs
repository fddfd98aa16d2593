using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;
using Newtonsoft.Json;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// The rows of a multi-row insert as one parameter: a JSON array holding each row's values in
    /// column order, which the statement reads back with json_each (one parameter, whatever the
    /// number of rows; dates as the spliced inserts wrote them).
    /// </summary>
    internal static class JsonRows
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd HH:mm:ss.FFFFFFF" };

        /// <summary>
        /// " SELECT json_extract([value], '$[0]'), ... FROM json_each(@rows)" for that many columns.
        /// </summary>
        public static string Select(int columns)
        {
            StringBuilder sb = new StringBuilder(" SELECT ");
            for (int i = 0; i < columns; i++) sb.Append((i == 0 ? "" : ",") + "json_extract([value], '$[" + i + "]')");
            return sb.Append(" FROM json_each(@rows)").ToString();
        }

        public static SQLiteParameter Parameter(List<object[]> rows)
        {
            return new SQLiteParameter("rows", JsonConvert.SerializeObject(rows, settings));
        }
    }
}
