/*
 * Declares an ICustomDbOper class based on DParentInterface that adds no members of its own.
 */
using System.Data.SQLite;
using Pro.Common;
using Pro.DalInterface;
using Pro.Log;
using Pro.Model;

namespace Pro.DalSqlite
{
    /// <summary>
    /// sqlite数据库操作类,该类需要在引用了SQLite.Interop.dll的项目中才可生效
    /// </summary>
    public class CustomDbOper : DParentInterface, ICustomDbOper
    {
        /// <summary>
        /// Performs no setup; only the base construction runs.
        /// </summary>
        public CustomDbOper()
        {
        }
    }
}
