/*
 * Groups a command, its database key, a list of column names and a string tag in one object.
 */
using Pro.BidQH360.Model;
using Pro.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using System.Collections.Generic;

namespace CommandState {
    class SqlCommandContext {
        internal ICommand Command { get; set; }
        internal DBKey DatabaseKey { get; set; }
        internal List<string> ColumnNames { get; set; }
        public string Tag { get; set; }
    }
}
