/*
 * Holds one SQL statement with its parameters and connection; Dispose clears only text and
 * parameters and leaves Connection set, and Copy keeps its own parameters when the source has
 * none.
 */
using System.Data.Common;
using System.Data.SQLite;

namespace Pro.BidSqlite
{
    public class ICommand
    {
        public string SqlText
        {
            get;
            set;
        }
        public DbParameter[] Parameters
        {
            get;
            set;
        }
        public DbConnection Connection;
        public void Dispose()
        {
            this.SqlText = string.Empty;
            this.Parameters = null;
        }

        public void Copy(ICommand model)
        {
            this.SqlText = model.SqlText;
            this.Connection = model.Connection;
            if (model.Parameters != null)
            {
                this.Parameters = model.Parameters;
            }
        }
    }
}
