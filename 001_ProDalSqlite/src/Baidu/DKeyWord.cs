/*
 * Appends a keyword condition to a shared MySqlString, either a fixed device-type test or the
 * keyword enum names joined by OR.
 */
using System.Linq;

using System.Data.SQLite;

using Pro.Log;
using Pro.Model.Baidu;
using Pro.Common;
using Pro.DalInterface.Baidu;
using Pro.DalSqlite.Common;
using Pro.BidSqlite;

using System.Runtime.CompilerServices;

namespace Pro.DalSqlite.Baidu
{
    /// <summary>
    /// 百度推 关键词 数据操作类
    /// </summary>
    public partial class DKeyWord : DParentInterface, IKeyWord
    {
        /// <summary>
        /// 将关键词枚举转换成SQL条件语句
        /// </summary>
        /// <param name="keyWords">关键词枚举</param>
        /// <param name="mySqlString">SQL条件语句</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AppendKeyWordCondition(EKeyWord[] keyWords, MySqlString mySqlString)
        {
            // Null or empty input falls back to a fixed device-type condition, so the clause is
            // never left empty.
            if (null == keyWords || keyWords.Length == 0)
            {
                mySqlString.Append("device_type_id = 1 ");
                return;
            }
            foreach (EKeyWord keyWord in keyWords)
            {
                // Enum names are written as is, so keywords A and B give "A OR B OR ".
                mySqlString.Append(keyWord.ToString() + " OR ");
            }
            // The trailing "OR " is passed to RemoveLast so the clause does not end on an
            // operator.
            mySqlString.RemoveLast("OR ");
        }
    }
}
