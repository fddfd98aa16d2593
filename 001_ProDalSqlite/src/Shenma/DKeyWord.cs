/*
 * Writes a list of keyword values into a SQL string buffer, separated by commas.
 */
using Pro.Common;
using System.Linq;
using System.Data.SQLite;
using Pro.DalSqlite.Common;
using Pro.BidSqlite;
using Pro.Model.Shenma;
using log4net;
using Pro.DalInterface.Shenma;
using System.Runtime.CompilerServices;

namespace Pro.DalSqlite.Shenma
{
    public partial class DKeyWord : DParentInterface, IKeyWord
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AppendKeyWords(EKeyWord[] keyWords, MySqlString sql)
        {
            // A null or empty array returns early, so the separator cleanup below only runs after
            // the loop has added at least one entry.
            if (keyWords == null || keyWords.Length == 0)
            {
                sql.Append(@"");
                return;
            }
            foreach (EKeyWord keyWord in keyWords)
            {
                // Each keyword's ToString text is followed by ", ", so keywords a and b give "a,
                // b, ".
                sql.Append(keyWord.ToString() + @", ");
            }
            sql.RemoveLast(@", ");
        }
    }
}
