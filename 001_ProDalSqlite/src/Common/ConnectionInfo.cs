using Pro.Model;
using System.Data.SQLite;

namespace Pro.DalSqlite.Common
{
    /// <summary>
    /// 数据库连接信息
    /// </summary>
    public class ConnectionInfo
    {
        /// <summary>
        /// 数据库对象
        /// </summary>
        public SQLiteConnection Conn { get; set; }
        /// <summary>
        /// 对象的hashcode
        /// </summary>
        public long ConnHashCode { get; set; }

        /// <summary>
        /// 连接信息
        /// </summary>
        public DBKey Key { get; set; }

        /// <summary>
        /// 链接状态
        /// </summary>
        public AcquireType Status { get; set; }
    }
}
