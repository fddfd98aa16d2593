using System.Collections.Generic;

namespace Pro.BidSqlite
{
    /// <summary>
    /// lambda查询转SQL查询条件
    /// </summary>
    public class SqlWhere
    {
        /// <summary>
        /// 数据表名称
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// 搜索方式
        /// </summary>
        public SearchSign Search { get; set; }

        /// <summary>
        /// 连接方式
        /// </summary>
        public ConnectionSign Connection { get; set; }

        /// <summary>
        /// 子条件，查询加括号（）
        /// </summary>
        public List<SqlWhere> Wheres { get; set; }

        /// <summary>
        /// When true, Value is written into the SQL text without a parameter, for example another
        /// column name. Only comparison signs are honored then.
        /// </summary>
        public bool ValueIsColumn { get; set; }

        /// <summary>
        /// 创建一个where执行类
        /// </summary>
        public SqlWhere()
        {
            ValueIsColumn = false;
        }

        /// <summary>
        /// 自定义sql
        /// </summary>
        public string Tag { get; set; }
    }
}
