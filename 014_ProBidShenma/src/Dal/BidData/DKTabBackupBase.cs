/*
 * Builds parameterised SQLite statements for the TabBackup table: insert, update, delete and
 * select. It also runs selects, either to fill MKTabBackup models or to return one scalar value.
 * The Get*Command methods only assemble an ICommand holding the connection, SQL text and parameter
 * array, and the caller runs it. GetList and ExecuteScalar run their SQL through the inherited
 * GetDataReader and ExecuteScalar methods. Each where-based method writes " where " and then lets
 * MySQLTools.GetWhere append conditions and parameters into the same buffer and list; group, sort
 * and limit text follow in that order. MKTabBackupBase.GetColumnString supplies both the bracketed
 * column names and the parameter names, which keeps the "@" placeholders and parameters matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using System.Data.SQLite;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 数据访问抽象基础类(Model)
    /// </summary>	
    public class DKTabBackupBase : DBSqliteManager
    {
        #region >>>超级常用函数
        /// <summary>
        /// 获取字段字符串
        /// </summary>
        /// <param name="columns">属性数组</param>
        /// <param name="sb">sql字符</param>
        protected void getColumnsStr(ColumnName.EKTabBackup[] columns,MySqlString sb)
        {
            // A null or empty array selects every column with "*".
            if (columns == null || columns.Length == 0)
                sb.Append("*");
            else
            {
                // Each column becomes its bracketed enum member name plus a comma, so {BackupName,
                // Pinyin} gives "[BackupName],[Pinyin],". The call below is made with that same
                // separator, which the loop leaves after the last name.
                foreach (ColumnName.EKTabBackup e in columns)
                {
                    sb.Append("[" + e.ToString() + "],");
                }
                sb.RemoveLast(",");
            }
        }
        #endregion
        #region >>>操作
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public virtual ICommand GetInsertCommand(System.Data.Common.DbConnection connection,MKTabBackup model)
        {           
            string sql = string.Empty;
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // All seven columns are written on every insert, whatever the model's Is* flags say,
            // unlike the update below. Each placeholder is "@" plus the same name later given to
            // its parameter.
            sql = "insert into TabBackup "+
                        "("+
                        "["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid)+"],"+
                        "["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupName)+"],"+
                        "["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Descript)+"],"+
                        "["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Pinyin)+"],"+
                        "["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupStatus)+"],"+
                        "["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.CreateTime)+"],"+
                        "["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.UpdateTime)+"]"+
                        ") "+
                        "values ("+
                        "@"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid)+","+
                        "@"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupName)+","+
                        "@"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Descript)+","+
                        "@"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Pinyin)+","+
                        "@"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupStatus)+","+
                        "@"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.CreateTime)+","+
                        "@"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.UpdateTime)+
                        ")";

            // Parameters are added in the same order as the column list, and each name ties it to
            // its "@" placeholder.
            parms.Add(new SQLiteParameter()
            {
                ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid),
                Value = model.Backupuuid
            });
            parms.Add(new SQLiteParameter()
            {
                ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupName),
                Value = model.BackupName
            });
            parms.Add(new SQLiteParameter()
            {
                ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Descript),
                Value = model.Descript
            });
            parms.Add(new SQLiteParameter()
            {
                ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Pinyin),
                Value = model.Pinyin
            });
            // The status enum is stored as its int value, and GetList reads it back into the enum
            // type.
            parms.Add(new SQLiteParameter()
            {
                ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupStatus),
                Value = (int)model.BackupStatus
            });
            parms.Add(new SQLiteParameter()
            {
                ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.CreateTime),
                Value = model.CreateTime
            });
            parms.Add(new SQLiteParameter()
            {
                ParameterName = MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.UpdateTime),
                Value = model.UpdateTime
            });
            // Nothing is executed here; the returned command carries the connection so the caller
            // can run it.
            return new ICommand()
            {
                Connection = connection,
                SqlText = sql,
                Parameters = parms.ToArray()
            }; 
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public virtual ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, MKTabBackup model, List<SqlWhere> wheres)
        {
            MySqlString sb = new MySqlString();
            // Becomes true as soon as any flagged column is added to the set list, and decides
            // below whether a real update can be built.
            bool exists = false;     //是否存在需要更新的字段
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("update TabBackup set ");
            // Only properties whose Is* flag is true get an "[Col] = @Col," assignment and a
            // matching parameter, so unflagged columns keep their stored values. Backupuuid is
            // never assigned here; it is only used as the default key below.
            if (model.IsBackupName)
            {
                exists=true;             
                sb.Append("["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupName)+"] = @"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupName)+",");
                parms.Add(new SQLiteParameter() { ParameterName=MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupName), Value = model.BackupName });
            }
            if (model.IsDescript)
            {
                exists=true;             
                sb.Append("["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Descript)+"] = @"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Descript)+",");
                parms.Add(new SQLiteParameter() { ParameterName=MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Descript), Value = model.Descript });
            }
            if (model.IsPinyin)
            {
                exists=true;             
                sb.Append("["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Pinyin)+"] = @"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Pinyin)+",");
                parms.Add(new SQLiteParameter() { ParameterName=MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Pinyin), Value = model.Pinyin });
            }
            if (model.IsBackupStatus)
            {
                exists=true;             
                sb.Append("["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupStatus)+"] = @"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupStatus)+",");
                parms.Add(new SQLiteParameter() { ParameterName=MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupStatus), Value = (int)model.BackupStatus });
            }
            if (model.IsCreateTime)
            {
                exists=true;             
                sb.Append("["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.CreateTime)+"] = @"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.CreateTime)+",");
                parms.Add(new SQLiteParameter() { ParameterName=MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.CreateTime), Value = model.CreateTime });
            }
            if (model.IsUpdateTime)
            {
                exists=true;             
                sb.Append("["+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.UpdateTime)+"] = @"+MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.UpdateTime)+",");
                parms.Add(new SQLiteParameter() { ParameterName=MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.UpdateTime), Value = model.UpdateTime });
            }
            // Called with the separator that follows the last assignment.
            sb.RemoveLast(",");
            sb.Append(" where ");
            // With no flagged property the set list would be empty. Instead a delete whose
            // condition 1!=1 never matches is returned, so running it changes no rows, and it has
            // no parameters.
            if (!exists)
            {
                   return new ICommand()
            {
                Connection = connection,
                SqlText = "delete from tabbackup where 1!=1"
            };
            }
            // A null wheres list falls back to matching the model's own key. For example, a model
            // with only IsBackupName set gives "update TabBackup set [BackupName] = @BackupName
            // where [Backupuuid] = @Backupuuid". An empty but non-null list goes to GetWhere
            // instead of this fallback.
            if (wheres == null)
            {
                sb.Append("[" + ColumnName.EKTabBackup.Backupuuid.ToString() + "] = @" + ColumnName.EKTabBackup.Backupuuid.ToString()+"");
                // The key parameter is added after the set parameters, and its name matches the
                // placeholder written just above.
                parms.Add(new SQLiteParameter() { ParameterName = ColumnName.EKTabBackup.Backupuuid.ToString(), Value = model.Backupuuid });
            }
            else
                MySQLTools.GetWhere(wheres, ref sb, ref parms);     //格式化where条

            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            };            
        }

      
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public virtual ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // Unlike the update there is no key fallback; which rows are deleted depends entirely
            // on what GetWhere appends from wheres.
            sb.Append("delete from TabBackup where ");
            //生成语句
            MySQLTools.GetWhere(wheres, ref sb, ref parms);     //格式化where条
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            };
        }

        /// <summary>
        /// 获得一个查询条件下的数据列表(使用命名属性)
        /// </summary>
        public virtual ICommand GetSelectCommand(System.Data.Common.DbConnection connection,
            List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // The column text is inserted as given, without brackets, so a caller can pass an
            // expression such as "count(*)" or a prepared list such as "[BackupName],[Pinyin]".
            sb.Append("select "+column+" from tabbackup where ");
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
          
            // Group, sort and limit text are appended in this order after the where clause.
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            }; 
        }
        #endregion
        #region >>>查询
        /// <summary>
        /// 获得一个查询条件下的数据列表
        /// </summary>
        public virtual ICommand GetSelectCommand(System.Data.Common.DbConnection connection,
            List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKTabBackup[] columns)
        {
            // This overload takes enum columns and builds the same column text as getColumnsStr,
            // inline.
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("select ");
            if (columns == null||columns.Length==0)
                sb.Append("*");
            else
            {
                foreach (ColumnName.EKTabBackup e in columns)
                {
                    sb.Append("["+ e.ToString() +"],");
                }
                sb.RemoveLast(",");
            }
            sb.Append(" from tabbackup where ");
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
          
            // The tail is the same as in the string-column overload: group, then sort, then limit.
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            }; 
        }

        /// <summary>
        /// 获得一个查询条件下的数据列表
        /// </summary>
        public List<MKTabBackup> GetList(System.Data.Common.DbConnection connection,List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKTabBackup[] columns)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("select ");
            // Column text comes from the shared helper, so null or empty columns select "*".
            getColumnsStr(columns, sb);
            sb.Append(" from tabbackup where ");
            MySQLTools.GetWhere(wheres, ref sb, ref parms);
       
            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // Records which columns the reader callback may read, and must agree with the columns
            // put into the SQL above.
            Dictionary<ColumnName.EKTabBackup, bool> DicBools = new Dictionary<ColumnName.EKTabBackup,bool>();     //记录各属性是否可用
            // Every enum member starts true only when no columns were requested, which matches the
            // "*" select.
            foreach (ColumnName.EKTabBackup column in Enum.GetValues(typeof(ColumnName.EKTabBackup)))
                DicBools[column] = columns == null || columns.Length == 0;
            // The requested columns are then switched on. For columns {BackupName}, the SQL
            // selects only [BackupName] and only that entry is true. The callback then skips the
            // other six columns, which are not in the result set and so cannot be read by name.
            if (columns != null)
            {
                foreach (ColumnName.EKTabBackup column in columns)
                    DicBools[column] = true;
            }
            List<MKTabBackup> list = new List<MKTabBackup>();
            // The SQL goes through the inherited GetDataReader with a callback that receives the
            // reader. The list is filled inside the callback and returned once GetDataReader comes
            // back.
            GetDataReader(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            }, new DBDataReaderCallBack(delegate(System.Data.Common.DbDataReader reader)
            {
                // Each row yields a new model, so the list has one entry per returned row, in
                // reader order.
                while (reader.Read())
                {
                    MKTabBackup model = new MKTabBackup();
                    object ojb = null;            
                    if (DicBools[ColumnName.EKTabBackup.Backupuuid])
                    {                    
	                    ojb = reader[MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Backupuuid)];
	                    // A DBNull value skips the setter, leaving that property as the new model
	                    // holds it. Non-null values are cast straight to the model's property
	                    // types.
	                    if(ojb != DBNull.Value)
	                        model.SetBackupuuid((string)ojb);               
                    }
                    if (DicBools[ColumnName.EKTabBackup.BackupName])
                    {                    
	                    ojb = reader[MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupName)];
	                    if(ojb != DBNull.Value)
	                        model.SetBackupName((string)ojb);               
                    }
                    if (DicBools[ColumnName.EKTabBackup.Descript])
                    {                    
	                    ojb = reader[MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Descript)];
	                    if(ojb != DBNull.Value)
	                        model.SetDescript((string)ojb);               
                    }
                    if (DicBools[ColumnName.EKTabBackup.Pinyin])
                    {                    
	                    ojb = reader[MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.Pinyin)];
	                    if(ojb != DBNull.Value)
	                        model.SetPinyin((string)ojb);               
                    }
                    // The stored int is cast back into the status enum type that the insert
                    // converted from.
                    if (DicBools[ColumnName.EKTabBackup.BackupStatus])
                    {                    
	                    ojb = reader[MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.BackupStatus)];
	                    if(ojb != DBNull.Value)
	                        model.SetBackupStatus((BidManager.Enum.EBackupStatus)ojb);               
                    }
                    if (DicBools[ColumnName.EKTabBackup.CreateTime])
                    {                    
	                    ojb = reader[MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.CreateTime)];
	                    if(ojb != DBNull.Value)
	                        model.SetCreateTime((DateTime)ojb);               
                    }
                    if (DicBools[ColumnName.EKTabBackup.UpdateTime])
                    {                    
	                    ojb = reader[MKTabBackupBase.GetColumnString(ColumnName.EKTabBackup.UpdateTime)];
	                    if(ojb != DBNull.Value)
	                        model.SetUpdateTime((DateTime)ojb);               
                    }
                    list.Add(model);
                }
            }));
            return list;
        }
        /// <summary>
        /// sarchvalue is the select expression, for example "count(*)". It is followed by the same
        /// where, group, sort and limit tail as the selects above.
        /// </summary>
        public object ExecuteScalar(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            sb.Append("select ");
            sb.Append(sarchvalue);
            sb.Append(" from tabbackup where ");
            MySQLTools.GetWhere(wheres, ref sb, ref parms);

            sb.Append(MySQLTools.GroupToString(group));
            sb.Append(MySQLTools.SortToString(sorts));
            sb.Append(MySQLTools.LimitToString(limit));
            // Hands the finished command to the inherited ExecuteScalar overload and returns
            // whatever object it yields, leaving any conversion to the caller.
            return this.ExecuteScalar(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString(),
                Parameters = parms.ToArray()
            });
        }
        #endregion
    }
}
