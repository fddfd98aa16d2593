/*
 * Builds SQLite commands for the TabRelationBackupDetail table, whose columns are Backupuuid,
 * TabRelationID and TabID, and runs select and scalar queries through the inherited
 * DBSqliteManager helpers. The insert, update, delete and select builders only return an ICommand
 * holding the connection, SQL text and SQLiteParameter array. GetList and ExecuteScalar build the
 * same kind of command and then execute it. Each where clause and its parameters come from
 * MySQLTools.GetWhere, which appends to the sql builder and parameter list passed by ref. Group,
 * sort and limit text follow the where clause.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
namespace Pro.BidQH360.Dal.BidData
{
	/// <summary>
	/// Data-access base for the table; the command builders are virtual so a derived class can
	/// replace the SQL they produce.
	/// </summary>
	public class DKTabRelationBackupDetailBase : DBSqliteManager
	{
		/// <summary>
		/// Writes the select list into sb: an asterisk when no columns are given, otherwise each
		/// enum name in square brackets, e.g. {TabID, Backupuuid} gives [TabID],[Backupuuid] once
		/// the trailing comma is removed; names here come from the enum's ToString, not from
		/// GetColumnString.
		/// </summary>
		protected void getColumnsStr(ColumnName.EKTabRelationBackupDetail[] columns, MySqlString sb)
		{
            if (columns == null || columns.Length == 0)
                sb.Append("*");
            else
            {
                foreach (ColumnName.EKTabRelationBackupDetail item in columns)
                    sb.Append("[" + item.ToString() + "],");
                sb.RemoveLast(",");
            }
        }
		public virtual ICommand GetInsertCommand(DbConnection connection, MKTabRelationBackupDetail model)
		{
			string sql = @"insert into TabRelationBackupDetail(
Backupuuid,
TabRelationID,
TabID)
values(
@Backupuuid,
@TabRelationID,
@TabID);";
			List<System.Data.SQLite.SQLiteParameter> lparams = new List<System.Data.SQLite.SQLiteParameter>();
			lparams.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid),
				Value = model.Backupuuid
			});
			lparams.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID),
				Value = model.TabRelationID
			});
			lparams.Add(new System.Data.SQLite.SQLiteParameter
			{
				ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID),
				Value = model.TabID
			});
			return new ICommand
			{
				Connection = connection,
				SqlText = sql,
				Parameters = lparams.ToArray()
			};
		}
		/// <summary>
		/// Builds a partial update in which only columns whose Is* flag is set on the model get an
		/// assignment and a parameter, so unset properties keep their stored values.
		/// </summary>
		public virtual ICommand GetUpdateCommand(DbConnection connection, MKTabRelationBackupDetail model,List<SqlWhere> wheres)
		{
			MySqlString sql = new MySqlString(2048);
            // Records whether any assignment was added, because without one the set clause would
            // be empty.
            bool hasPSs = false;
			List<System.Data.SQLite.SQLiteParameter> lparams = new List<System.Data.SQLite.SQLiteParameter>();
			sql.Append(@"update TabRelationBackupDetail set ");
					if (model.IsBackupuuid)
					{
						hasPSs = true;
						// Appends a pair such as TabID=@TabID followed by a comma that is stripped
						// after the last flag check.
						sql.Append(MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid) + @"=@"+ MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid) + @",");
						lparams.Add(new System.Data.SQLite.SQLiteParameter
						{
							ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid),
							Value = model.Backupuuid
						});
					}
					if (model.IsTabRelationID)
					{
						hasPSs = true;
						sql.Append(MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID) + @"=@"+ MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID) + @",");
						lparams.Add(new System.Data.SQLite.SQLiteParameter
						{
							ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID),
							Value = model.TabRelationID
						});
					}
					if (model.IsTabID)
					{
						hasPSs = true;
						sql.Append(MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID) + @"=@"+ MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID) + @",");
						lparams.Add(new System.Data.SQLite.SQLiteParameter
						{
							ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID),
							Value = model.TabID
						});
					}
				// Drops the comma after the final assignment so the text ends cleanly before the
				// where keyword.
				sql.RemoveLast(",");
			sql.Append(" where ");
			// With no flagged column the method returns a parameterless select 0 instead of an
			// update, so callers still get a command to run and no row changes.
			if (!hasPSs)
			{
				return new ICommand
				{
					Connection = connection,
					SqlText = "select 0"
				};
			}
            else
            {                                if (wheres==null)
                {
                    MySQLTools.GetWhere(wheres, ref sql, ref lparams);
                }
                else
                {
                    MySQLTools.GetWhere(wheres, ref sql, ref lparams);
                }
				// The where parameters were added to the same list as the set parameters, so the
				// returned array carries both groups.
				return new ICommand
				{
					Connection = connection,
					SqlText = sql.ToString(),
					Parameters = lparams.ToArray()
				};
			}
            
		}
		/// <summary>
		/// Rows removed are exactly those matched by the where text that GetWhere appends; the
		/// statement has no other filter.
		/// </summary>
		public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
		{
			MySqlString sql = new MySqlString();
			List<System.Data.SQLite.SQLiteParameter> lparams = new List<System.Data.SQLite.SQLiteParameter>();
			sql.Append(@"delete from TabRelationBackupDetail");
			MySQLTools.GetWhere(wheres,ref sql, ref lparams);
			return new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = lparams.ToArray()
			};
		}
		/// <summary>
		/// Takes the select list as raw text, so an expression such as count(*) can be passed; it
		/// is placed unchanged between select and from.
		/// </summary>
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
		{
			MySqlString sql = new MySqlString();
			List<System.Data.SQLite.SQLiteParameter> lparams = new List<System.Data.SQLite.SQLiteParameter>();
			sql.Append(@"select " + column + @" from TabRelationBackupDetail");
			MySQLTools.GetWhere(wheres, ref sql, ref lparams);
			// Group, sort and limit are appended in that order after the where clause, so the text
			// follows that sequence.
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));
			return new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = lparams.ToArray()
			};
		}
		/// <summary>
		/// Same query shape as the string overload, but the select list is built from enum columns
		/// through GetColumnString, with * when none are given.
		/// </summary>
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKTabRelationBackupDetail[] columns)
		{
			MySqlString sql = new MySqlString();
			List<System.Data.SQLite.SQLiteParameter> lparams = new List<System.Data.SQLite.SQLiteParameter>();
			sql.Append(@"select ");
            if (columns == null || columns.Length == 0)
                sql.Append("*");
            else
            {
                foreach (ColumnName.EKTabRelationBackupDetail item in columns)
                    sql.Append("[" + MKTabRelationBackupDetailBase.GetColumnString(item) + "],");
                sql.RemoveLast(",");
            }
            sql.Append(" from TabRelationBackupDetail");
			MySQLTools.GetWhere(wheres, ref sql, ref lparams);
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));
			return new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = lparams.ToArray()
			};
		}
		/// <summary>
		/// Runs the select and maps each row into a new model, reading only the requested columns
		/// so the reader is never asked for a column the query did not return.
		/// </summary>
		public List<MKTabRelationBackupDetail> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKTabRelationBackupDetail[] columns)
		{
			MySqlString sql = new MySqlString();
			List<System.Data.SQLite.SQLiteParameter> lparams = new List<System.Data.SQLite.SQLiteParameter>();
			sql.Append(@"select ");
                        getColumnsStr(columns, sql);
			sql.Append(" from TabRelationBackupDetail");
			MySQLTools.GetWhere(wheres,ref sql, ref lparams);
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));

            // DicBools marks which columns are in the result set; e.g. columns = {TabID} leaves
            // Backupuuid and TabRelationID false, while no columns makes every entry true to match
            // select *.
            Dictionary<ColumnName.EKTabRelationBackupDetail, bool> DicBools = new Dictionary<ColumnName.EKTabRelationBackupDetail, bool>();
            foreach (ColumnName.EKTabRelationBackupDetail t in System.Enum.GetValues(typeof(ColumnName.EKTabRelationBackupDetail)))
                DicBools[t] = columns == null || columns.Length == 0;
            //以上设置了默认查询所有列
            if (columns != null)
                foreach (ColumnName.EKTabRelationBackupDetail other in columns)
                    DicBools[other] = true;
            //以上设置了要查询的列

            List<MKTabRelationBackupDetail> list = new List<MKTabRelationBackupDetail>();
			// The delegate fills list from the open reader, and list is returned once this call
			// comes back.
			GetDataReader(connection, new ICommand
			  {
				  Connection = connection,
				  SqlText = sql.ToString(),
				  Parameters = lparams.ToArray()
			  }, delegate(DbDataReader reader)
			  {
				  while (reader.Read())
				  {
					  MKTabRelationBackupDetail model = new MKTabRelationBackupDetail();
					  object ovalue=null;
                    if (DicBools[ColumnName.EKTabRelationBackupDetail.Backupuuid])
                    {
                        ovalue = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid)];
                        // A DBNull value skips the setter, so that model property stays at its
                        // default.
                        if (ovalue != System.DBNull.Value)
                            model.SetBackupuuid((string)ovalue);

                    }
                    if (DicBools[ColumnName.EKTabRelationBackupDetail.TabRelationID])
                    {
                        ovalue = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID)];
                        // INTEGER columns are cast to long, the type System.Data.SQLite returns
                        // for SQLite integers.
                        if (ovalue != System.DBNull.Value)
                            model.SetTabRelationID((long)ovalue);

                    }
                    if (DicBools[ColumnName.EKTabRelationBackupDetail.TabID])
                    {
                        ovalue = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID)];
                        if (ovalue != System.DBNull.Value)
                            model.SetTabID((long)ovalue);

                    }
                    // Each row yields one model, even when all of its requested columns were null.
                    list.Add(model);
				  }
			  }
			  );
			return list;
		}
		/// <summary>
		/// Runs a single-value query whose select text is sarchvalue, e.g. count(*) or max(TabID),
		/// with the same where, group, sort and limit handling as the list queries, and returns the
		/// inherited ExecuteScalar's result.
		/// </summary>
		public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
		{
			MySqlString sql = new MySqlString();
			List<System.Data.SQLite.SQLiteParameter> lparams = new List<System.Data.SQLite.SQLiteParameter>();
			sql.Append(@"select ");
			sql.Append(sarchvalue);
			sql.Append(" from TabRelationBackupDetail");
			MySQLTools.GetWhere(wheres,ref sql, ref lparams);
			sql.Append(MySQLTools.GroupToString(group));
			sql.Append(MySQLTools.SortToString(sorts));
			sql.Append(MySQLTools.LimitToString(limit));
			return ExecuteScalar(connection, new ICommand
			{
				Connection = connection,
				SqlText = sql.ToString(),
				Parameters = lparams.ToArray()
			});
		}
	}
}
