/*
 * Builds parameterized SQLite commands for the DKRulesBackup table from MKRulesBackup models and
 * query options, and runs reads through the inherited DBSqliteManager helpers. The insert, update,
 * delete and select builders only assemble an ICommand from the caller's connection, SQL text and
 * parameter array, and leave running it to the caller. GetList and ExecuteScalar build the same
 * kind of SELECT and then run it themselves, through GetDataReader and base.ExecuteScalar. WHERE,
 * GROUP BY, ORDER BY and LIMIT fragments all come from MySQLTools, and GetWhere writes into the
 * same string builder and parameter list that the method is filling. Column names come from
 * MKRulesBackupBase.GetColumnString, and parameter names reuse them, so each @name in the SQL
 * lines up with the parameter of the same name.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;

using System.Data.Common;

using Pro.BidSqlite;

using ICommand = Pro.BidSqlite.ICommand;
using SQLiteParameter = System.Data.SQLite.SQLiteParameter;

using Pro.BidQH360.Model.BidData;
using System.Data.SQLite;
using System.Resources;

namespace Pro.BidQH360.Dal.BidData
{
	public class DKRulesBackupBase : DBSqliteManager
	{
		/// <summary>
		/// The SQL built below writes the table name as a literal, so changing this value alone
		/// does not change any generated statement.
		/// </summary>
		protected string TableName => "DKRulesBackup";

	#region GetColumn
		/// <summary>
		/// Appends the select list for GetList to sb: "* " when no columns are given, otherwise
		/// each enum member's ToString without brackets, e.g. {BackupName, pinyin} gives "
		/// BackupName, pinyin,", which then loses its final comma.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void getColumnsStr(ColumnName.EKRulesBackup[] columns, MySqlString sb)
		{
			if (columns == null || columns.Length == 0)
			{
				sb.Append("* ");
			}
			else
			{
				foreach (ColumnName.EKRulesBackup e in columns)
				{
					sb.Append(" "+e.ToString()+",");
				}
				// Used for the comma the loop leaves after the last column.
				sb.RemoveLast(",");
			}
		}
	#endregion

	#region Insert
		/// <summary>

		/// 获得 插入命令

		/// </summary>
		/// <param name="connection">数据库的连接,请不要提前关闭数据库连接</param>

		/// <param name="model">模型</param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetInsertCommand(DbConnection connection,
			MKRulesBackup model)
		{
			// Every one of the seven columns is inserted, whatever the model's Is* flags say,
			// unlike the update builder below.
			string sqlText = string.Empty;
			List<SQLiteParameter> para = new List<SQLiteParameter>();

			// The column list and the VALUES placeholders are written in the same order, and each
			// placeholder is "@" plus the column name, so the parameters added below bind by name.
			sqlText = @"INSERT INTO [DKRulesBackup] ("
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid) +","
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupName) +","
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Descript) +","
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.pinyin) +","
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupStatus) +","
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime) +","
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime)
				+ ") VALUES ( @" 
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid) +",@"
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupName) +",@"
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Descript) +",@"
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.pinyin) +",@"
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupStatus) +",@"
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime) +",@"
				+ MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime)
				+ ") ";

			para.Add(new SQLiteParameter()
			{
				ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid),
				Value = model.Backupuuid
			});
			para.Add(new SQLiteParameter()
			{
				ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupName),
				Value = model.BackupName
			});
			para.Add(new SQLiteParameter()
			{
				ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Descript),
				Value = model.Descript
			});
			para.Add(new SQLiteParameter()
			{
				ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.pinyin),
				Value = model.pinyin
			});
			// The status enum is stored as its integer value; GetList turns the stored value back
			// into EBackupStatus when reading.
			para.Add(new SQLiteParameter()
			{
				ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupStatus),
				Value = (int)model.BackupStatus
			});
			para.Add(new SQLiteParameter()
			{
				ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime),
				Value = model.CreateTime
			});
			para.Add(new SQLiteParameter()
			{
				ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime),
				Value = model.UpdateTime
			});
			// Nothing runs here: the command carries the caller's open connection, and the caller
			// must execute it.
			return new ICommand()
			{
				Connection = connection,
				SqlText = sqlText,
				Parameters = para.ToArray()
			};
		}
	#endregion

	#region Update
		/// <summary>

		/// 获得 更新命令
		/// </summary>
		/// <param name="connection">数据库的连接,请不要提前关闭数据库连接</param>

		/// <param name="model">模型</param>
		/// <param name="wheres">指定更新条件</param>

		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetUpdateCommand(DbConnection connection,
			MKRulesBackup model, List<SqlWhere> wheres)
		{
			MySqlString sb = new MySqlString(2048);
			// Stays false unless at least one Is* flag below is set; it decides whether a real
			// UPDATE is returned.
			bool bUpdate = false;
			List<SQLiteParameter> para = new List<SQLiteParameter>();

			sb.Append("UPDATE [DKRulesBackup] SET " );
			// Only fields whose Is* flag is true enter the SET list, each as " Name=@Name," with a
			// matching parameter. Backupuuid is never set here because it is the key used below.
			// Example: with only IsBackupName and IsUpdateTime set, the text becomes "UPDATE
			// [DKRulesBackup] SET  BackupName=@BackupName, UpdateTime=@UpdateTime,".
			if (model.IsBackupName)
			{
				bUpdate = true;
				sb.Append(" "
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupName) +"=@"
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupName) +",");

				para.Add(new SQLiteParameter()
				{
					ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupName),
					Value = model.BackupName
				});
			}
			if (model.IsDescript)
			{
				bUpdate = true;
				sb.Append(" "
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Descript) +"=@"
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Descript) +",");

				para.Add(new SQLiteParameter()
				{
					ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Descript),
					Value = model.Descript
				});
			}
			if (model.Ispinyin)
			{
				bUpdate = true;
				sb.Append(" "
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.pinyin) +"=@"
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.pinyin) +",");

				para.Add(new SQLiteParameter()
				{
					ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.pinyin),
					Value = model.pinyin
				});
			}
			// Written as an int, matching the insert path.
			if (model.IsBackupStatus)
			{
				bUpdate = true;
				sb.Append(" "
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupStatus) +"=@"
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupStatus) +",");

				para.Add(new SQLiteParameter()
				{
					ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupStatus),
					Value = (int)model.BackupStatus
				});
			}
			if (model.IsCreateTime)
			{
				bUpdate = true;
				sb.Append(" "
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime) +"=@"
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime) +",");

				para.Add(new SQLiteParameter()
				{
					ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime),
					Value = model.CreateTime
				});
			}
			if (model.IsUpdateTime)
			{
				bUpdate = true;
				sb.Append(" "
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime) +"=@"
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime) +",");

				para.Add(new SQLiteParameter()
				{
					ParameterName = MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime),
					Value = model.UpdateTime
				});
			}
			// Drops the comma left after the last assignment before the WHERE clause is added.
			sb.RemoveLast(",");
			// 生成where语句
			sb.Append(" WHERE ");
			// With no flagged field the built text is thrown away and a harmless "Select 1 " with
			// no parameters is returned, so running the command changes no row.
			if (!bUpdate)
			{
				return new ICommand()
				{
					Connection = connection,
					SqlText = "Select 1 "
				};
			}
			else if (wheres == null)
			{//没有where条件的, 就按 key生成 update 命令
				// With no conditions given, the row is matched by the model's Backupuuid, so the
				// model must carry its key in this case.
				sb.Append(" ");
				sb.Append(" "
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid) +"=@"
					+MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid));

				para.Add(new SQLiteParameter()
				{
					ParameterName = ColumnName.EKRulesBackup.Backupuuid.ToString(),
					Value = model.Backupuuid
				});
			}
			else
			{//按指定的where
				// Caller conditions and their parameters are appended by ref into the same builder
				// and list that already hold the SET part, so the SET parameters come first.
				MySQLTools.GetWhere(wheres, ref sb, ref para);
			}
			return new ICommand()
			{
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = para.ToArray()
			};
		}
	#endregion

	#region Delete
		/// <summary>

		/// 删除 命令

		/// </summary>
		/// <param name="connection">数据库的连接,请不要提前关闭数据库连接</param>

		/// <param name="wheres">指定删除条件</param>
		/// <returns></returns>

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
		{
			// Which rows are deleted depends entirely on the conditions that GetWhere writes after
			// "WHERE".
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> listPara = new List<SQLiteParameter>();
			// 生成where语句
			sb.Append("DELETE FROM [DKRulesBackup] WHERE");

			MySQLTools.GetWhere(wheres, ref sb, ref listPara);

			// 生成Command命令
			return new ICommand()
			{
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = listPara.ToArray()
			};
		}
	#endregion

	#region	Select
		/// <summary>

		/// 获得 Select命令

		/// <param name="connection">数据库的连接,请不要提前关闭数据库连接</param>

		/// <param name="wheres">只读取特定条件数据</param>

		/// <param name="sorts">按特定条件,升序或降序排序</param>

		/// <param name="limit">读取指定数量的记录, 如需读取全部记录则为null</param>

		/// </summary>

		/// <returns></returns>

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection,
			List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
		{
			// The column text is placed into the SQL as given, e.g. "*" or "COUNT(*)", so it is
			// not bound as a parameter.
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> listPara = new List<SQLiteParameter>();

			// The trailing space keeps the table name apart from whatever GetWhere appends next.
			sb.Append("SELECT "+column+" FROM [DKRulesBackup] ");

			MySQLTools.GetWhere(wheres, ref sb, ref listPara);
			// Clauses are appended in the order WHERE, GROUP BY, ORDER BY, LIMIT, so grouping is
			// emitted before sorting.
			sb.Append(MySQLTools.GroupToString(group));
			sb.Append(MySQLTools.SortToString(sorts));
			sb.Append(MySQLTools.LimitToString(limit));

			return new ICommand()
			{
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = listPara.ToArray()
			};
		}

		/// <summary>

		/// 获得 Select命令

		/// <param name="connection">数据库的连接,请不要提前关闭数据库连接</param>

		/// <param name="wheres">只读取特定条件数据</param>

		/// <param name="columns">需要读取之前特定的列</param>

		/// <param name="sorts">按特定条件,升序或降序排序</param>

		/// <param name="limit">读取指定数量的记录, 如需读取全部记录则为null</param>

		/// </summary>

		/// <returns></returns>

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual ICommand GetSelectCommand(DbConnection connection,
			List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKRulesBackup[] columns)
		{
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> listPara = new List<SQLiteParameter>();

			sb.Append("SELECT ");
			
			// Unlike getColumnsStr, this overload wraps each column in brackets, e.g. {BackupName,
			// pinyin} gives " [BackupName], [pinyin]".
			if (columns == null || columns.Length == 0)
				sb.Append(" * ");
			else
			{
				foreach (ColumnName.EKRulesBackup e in columns)
				{
					sb.Append(" [" + MKRulesBackupBase.GetColumnString(e) + "],");
				}
				sb.RemoveLast(",");
			}

			sb.Append(" FROM [DKRulesBackup] ");

			MySQLTools.GetWhere(wheres, ref sb, ref listPara);
			// Same clause order as the string-column overload above.
			sb.Append(MySQLTools.GroupToString(group));
			sb.Append(MySQLTools.SortToString(sorts));
			sb.Append(MySQLTools.LimitToString(limit));

			return new ICommand()
			{
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = listPara.ToArray()
			};
		}
	#endregion GetCommand

	#region	GetList

		/// <summary>

		/// 读取数据，忽略其他字段返回null

		/// </summary>

		/// <param name="connection">数据库的连接,请不要提前关闭数据库连接</param>

		/// <param name="wheres">只读取特定条件数据</param>

		/// <param name="columns">需要读取之前特定的列</param>

		/// <param name="sorts">按特定条件,升序或降序排序</param>

		/// <param name="limit">读取指定数量的记录, 如需读取全部记录则为null</param>

		/// <returns>返回读取到的记录列表</returns>

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<MKRulesBackup> GetList(DbConnection connection,
			List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKRulesBackup[] columns)
		{
			// Builds the SELECT like the overloads above, runs it, and maps each row into a new
			// MKRulesBackup.
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> listPara = new List<SQLiteParameter>();

			sb.Append("SELECT ");

			// The select list comes from getColumnsStr, so requested columns appear unbracketed.
			getColumnsStr(columns, sb);

			sb.Append(" FROM [DKRulesBackup] ");
			MySQLTools.GetWhere(wheres, ref sb, ref listPara);
			sb.Append(MySQLTools.GroupToString(group));
			sb.Append(MySQLTools.SortToString(sorts));
			sb.Append(MySQLTools.LimitToString(limit));
						
			// Records which columns the query actually selected, so the reader below only touches
			// those fields. When no columns are given every entry is true; otherwise all start
			// false and only the requested ones are set true, e.g. {pinyin} leaves just pinyin
			// true.
			Dictionary<ColumnName.EKRulesBackup, bool> DicBools = new Dictionary<ColumnName.EKRulesBackup, bool>();
			foreach (ColumnName.EKRulesBackup e in System.Enum.GetValues(typeof(ColumnName.EKRulesBackup)))
				DicBools[e] = (columns == null || columns.Length == 0);
			// A duplicate column in the array simply sets the same entry true again.
			if (columns != null)
			{
				foreach (var c in columns)
				{
					DicBools[c] = true;
				}
			}

			List<MKRulesBackup> list = new List<MKRulesBackup>();

			// GetDataReader runs the command and hands the reader to this callback; rows are read
			// inside it, so the list is filled before GetDataReader returns.
			GetDataReader(connection, new ICommand()
			{
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = listPara.ToArray()
			},
				
				reader =>
				{
				while (reader.Read())
				{
					// Fields that were not selected, or that hold NULL, keep whatever value a new
					// model starts with, because their setters are never called.
					MKRulesBackup model = new MKRulesBackup();

					Object obj = null;

					// obj is reused for each column; the DBNull check keeps NULL cells from
					// reaching the casts.
					if (DicBools[ColumnName.EKRulesBackup.Backupuuid])
					{
						obj = reader[MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Backupuuid)];
						if (obj != DBNull.Value)
							model.SetBackupuuid((String)obj);
					}

					if (DicBools[ColumnName.EKRulesBackup.BackupName])
					{
						obj = reader[MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupName)];
						if (obj != DBNull.Value)
							model.SetBackupName((String)obj);
					}

					if (DicBools[ColumnName.EKRulesBackup.Descript])
					{
						obj = reader[MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.Descript)];
						if (obj != DBNull.Value)
							model.SetDescript((String)obj);
					}

					if (DicBools[ColumnName.EKRulesBackup.pinyin])
					{
						obj = reader[MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.pinyin)];
						if (obj != DBNull.Value)
							model.Setpinyin((String)obj);
					}

					if (DicBools[ColumnName.EKRulesBackup.BackupStatus])
					{
						obj = reader[MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.BackupStatus)];
						// The stored value is cast straight to EBackupStatus.
						if (obj != DBNull.Value)
							model.SetBackupStatus((BidManager.Enum.EBackupStatus)obj);
					}

					if (DicBools[ColumnName.EKRulesBackup.CreateTime])
					{
						obj = reader[MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.CreateTime)];
						// The cast assumes the provider returns this column as a DateTime.
						if (obj != DBNull.Value)
							model.SetCreateTime((DateTime)obj);
					}

					if (DicBools[ColumnName.EKRulesBackup.UpdateTime])
					{
						obj = reader[MKRulesBackupBase.GetColumnString(ColumnName.EKRulesBackup.UpdateTime)];
						if (obj != DBNull.Value)
							model.SetUpdateTime((DateTime)obj);
					}

					list.Add(model);
				}
			});
			// Empty when the query matches no rows.
			return list;
		}

	#endregion

	#region	ExecuteScalar

		/// <summary>

		/// 按指定条件和列  ExecuteScalar

		/// </summary>

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public object ExecuteScalar(DbConnection connection,
			List<SqlWhere> wheres, 
			List<SqlSort> sorts,
			SqlGroup group,
			SqlLimit limit,
			string sarchvalue)
		{
			// sarchvalue is the select expression placed into the SQL as given, e.g. "COUNT(*)" to
			// count rows matching the conditions.
			MySqlString sb = new MySqlString();
			List<SQLiteParameter> listPara = new List<SQLiteParameter>();

			sb.Append("SELECT ");
			sb.Append(sarchvalue);
			sb.Append(" FROM [DKRulesBackup] ");
			MySQLTools.GetWhere(wheres,ref sb, ref listPara);
			sb.Append(MySQLTools.GroupToString(group));
			sb.Append(MySQLTools.SortToString(sorts));
			sb.Append(MySQLTools.LimitToString(limit));
						
			// base. is needed because this method hides the inherited ExecuteScalar; the single
			// value it yields is returned unchanged.
			return base.ExecuteScalar(connection, new ICommand()
			{
				Connection = connection,
				SqlText = sb.ToString(),
				Parameters = listPara.ToArray()
			});
		}
	#endregion 
	}
}
