/*
 * Deletes task record rows whose Taskuuid column equals the given task id, by building one
 * equality condition and handing it with the database key to the inherited Delete.
 */
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using System.Collections.Generic;

namespace Pro.BidShenma.Bll.BidTaskRecord
{
    /// <summary>
    /// A层 - 提供数据库实体表【B_TaskRecord】的业务层方法集合类
    /// </summary> 
    public class BTaskRecord : Model.BidTaskRecord.BTaskRecordBase
    {
        /// <summary>
        /// 根据taskuuid删除任务记录信息
        /// </summary>
        /// <param name="key">数据库实例</param>
        /// <param name="taskid">关联的任务ID</param>
        /// <returns></returns>
        public static bool DeleteRecByTaskuuid(DBKey key, string taskid)
        {
            // The column name comes from the enum member's ToString, so renaming that member
            // changes the column matched.
            List<SqlWhere> lstWhere = new List<SqlWhere>() { 
                new SqlWhere(){ColumnName = Model.BidTaskRecord.ColumnName.ETaskRecord.Taskuuid.ToString(), Search = SearchSign.Equal,Value = taskid},
            };

            // The bool is passed straight back from the inherited Delete.
            return Delete(key, lstWhere);
        }
    }
}
