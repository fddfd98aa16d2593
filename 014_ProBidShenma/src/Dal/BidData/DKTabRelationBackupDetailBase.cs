/*
 * Builds and runs SQLite commands for the TabRelationBackupDetail table, which has three columns:
 * Backupuuid, TabRelationID and TabID. Insert, update, delete and select methods each put the SQL
 * text together in a MySqlString and collect SQLiteParameter objects. Each returns an ICommand
 * that joins the connection, the text and the parameters. Condition text and its parameters are
 * added by MySQLTools.GetWhere, which gets both builders by ref. GetList and ExecuteScalar go one
 * step further and run their query through the inherited DBSqliteManager methods. GetList also
 * maps each result row back into an MKTabRelationBackupDetail model.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Pro.BidSqlite;
using System.Data.Common;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Core;
using System.Runtime.CompilerServices;
using Pro.BidShenma.Model.BidData;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;
namespace Pro.BidShenma.Dal.BidData
{
    public class DKTabRelationBackupDetailBase:DBSqliteManager
    {
        /// <summary>
        /// Writes the select list into sb: " * " when no columns are given, or else each column as
        /// the enum member's own name. The trailing separator from the loop is then passed to
        /// RemoveLast. GetList uses this helper, while the second GetSelectCommand uses
        /// GetColumnString for its names.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(ColumnName.EKTabRelationBackupDetail[] columns,MySqlString sb)
        {
		if(columns == null || columns.Length == 0)
			sb.Append(" * ");
		else
		{
			foreach (ColumnName.EKTabRelationBackupDetail o in columns)
				sb.Append( " " + o.ToString() + ",");
			sb.RemoveLast(",");
		}
		
        }

        /// <summary>
        /// Builds an insert that always lists all three columns, whatever the model's Is* flags
        /// say. Each parameter's name is the column string without the "@" that prefixes its
        /// placeholder in the Values list.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MKTabRelationBackupDetail model)
        {
            string cmdText = string.Empty;
            List<SQLiteParameter> wherePars = new List<SQLiteParameter>();
            cmdText = "Insert into TabRelationBackupDetail (" +
MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid) +","+
MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID) +","+
MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID) +")" +
" Values (@"+MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid)+","+
"@"+MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID)+","+
"@"+MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID)+")";
// The parameters are added in the same order as the placeholders, and each one takes the model's
// current property value.
wherePars.Add(new SQLiteParameter() {ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid),
Value = model.Backupuuid });
wherePars.Add(new SQLiteParameter() {ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID),
Value = model.TabRelationID });
wherePars.Add(new SQLiteParameter() {ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID),
Value = model.TabID });
return new ICommand()
	{
	    Connection = connection,
	    SqlText = cmdText,
	    Parameters =wherePars.ToArray()
	};
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MKTabRelationBackupDetail model, List <SqlWhere> wheres)
        {
            // A 2048 capacity is passed here, while the other builders in this class use the
            // parameterless constructor.
            MySqlString sbText = new MySqlString(2048);
            // Turns true as soon as any column is added. It decides whether a real update is
            // returned at all.
            bool hasValue = false;
List <SQLiteParameter> wherePars = new List<SQLiteParameter>();
sbText.Append("Update TabRelationBackupDetail set ");
   if(model.IsBackupuuid)
	{
	    hasValue = true;
	    sbText.Append("" + MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid) + "=@" + MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid) + ",");
	    wherePars.Add(new SQLiteParameter() {ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid),
		Value = model.Backupuuid });
}
   if(model.IsTabRelationID)
	{
	    hasValue = true;
	    sbText.Append("" + MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID) + "=@" + MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID) + ",");
	    wherePars.Add(new SQLiteParameter() {ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID),
		Value = model.TabRelationID });
}
   if(model.IsTabID)
	{
	    hasValue = true;
	    sbText.Append("" + MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID) + "=@" + MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID) + ",");
	    wherePars.Add(new SQLiteParameter() {ParameterName = MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID),
		Value = model.TabID });
}
// Each assignment above ends with a comma, so the last one is handed to RemoveLast before the
// condition text is added.
sbText.RemoveLast(",");
sbText.Append(" Where ");
// When no flag is set there is nothing to assign. The method then returns "select 1=2" with no
// parameters, so running it changes no rows.
if (!hasValue)
{
	return new ICommand()
	{
	    Connection = connection,
	    SqlText = "select 1=2"
	};
}
else
{
                // Both branches make the same call, so a null condition list goes to GetWhere just
                // as a filled one does.
                if (wheres == null)
                    MySQLTools.GetWhere(wheres, ref sbText, ref wherePars);
                else
                    MySQLTools.GetWhere(wheres, ref sbText, ref wherePars);
	return new ICommand()
	{
	    Connection = connection,
	    SqlText = sbText.ToString(),
	    Parameters = wherePars.ToArray()
	};
}
        }

        /// <summary>
        /// Builds "Delete from TabRelationBackupDetail " and then adds whatever conditions GetWhere
        /// appends. No " where " is written here, unlike the select methods.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            MySqlString sbText = new MySqlString();
            List<SQLiteParameter> wherePars = new List<SQLiteParameter>();
            sbText.Append("Delete from " + "TabRelationBackupDetail" + " ");
            MySQLTools.GetWhere(wheres, ref sbText, ref wherePars);
            ICommand reval = new ICommand()
            {
                Connection = connection,
                SqlText = sbText.ToString(),
                Parameters = wherePars.ToArray()
            };
            return reval;
        }

        /// <summary>
        /// The column argument is put into the text as given, so it can be any select expression,
        /// such as a list of columns or an aggregate. The literal " where " is always written
        /// before GetWhere adds the conditions.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit,string column)
        {
            MySqlString sbText = new MySqlString();
            List<SQLiteParameter> wherePars = new List<SQLiteParameter>();
            sbText.Append("Select " + column + " from " + "TabRelationBackupDetail" + " where ");
            MySQLTools.GetWhere(wheres, ref sbText, ref wherePars);
            // Group, sort and limit text are appended in this order after the conditions.
            sbText.Append(MySQLTools.GroupToString(group));
            sbText.Append(MySQLTools.SortToString(sorts));
            sbText.Append(MySQLTools.LimitToString(limit));
            ICommand reval = new ICommand()
            {
                Connection = connection,
                SqlText = sbText.ToString(),
                Parameters = wherePars.ToArray()
            };
            return reval;
        }


        /// <summary>
        /// This overload takes the columns as enum values and turns each into text with
        /// GetColumnString. An empty or null array selects " * ".
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKTabRelationBackupDetail[] columns)
        {
            MySqlString sbText = new MySqlString();
            List<SQLiteParameter> wherePars = new List<SQLiteParameter>();
            sbText.Append("Select ");
		if(columns == null || columns.Length == 0)
			sbText.Append( " * ");
		else
		{
			foreach (ColumnName.EKTabRelationBackupDetail o in columns)
				sbText.Append( " " + MKTabRelationBackupDetailBase.GetColumnString(o) + ",");
			sbText.RemoveLast(",");
		}
				// From here on the text is built the same way as in the string-column overload:
				// conditions, then group, sort and limit.
				sbText.Append(" from " + "TabRelationBackupDetail" + " where ");
            MySQLTools.GetWhere(wheres, ref sbText, ref wherePars);
            sbText.Append(MySQLTools.GroupToString(group));
            sbText.Append(MySQLTools.SortToString(sorts));
            sbText.Append(MySQLTools.LimitToString(limit));
            ICommand reval = new ICommand()
            {
                Connection = connection,
                SqlText = sbText.ToString(),
                Parameters = wherePars.ToArray()
            };
            return reval;
        }




        /// <summary>
        /// Builds the select the same way as GetSelectCommand, runs it through the inherited
        /// GetDataReader, and turns each row into a new MKTabRelationBackupDetail in the callback.
        /// The list is filled inside the callback and returned after GetDataReader finishes. If the
        /// query returns no rows, the list is empty.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public List<MKTabRelationBackupDetail> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EKTabRelationBackupDetail[] columns)
        {
            var list = new List<MKTabRelationBackupDetail>();
            MySqlString sbText = new MySqlString();
            List<SQLiteParameter> wherePars = new List<SQLiteParameter>();
            sbText.Append("Select ");
            getColumnsStr(columns, sbText);
            sbText.Append(" from " + "TabRelationBackupDetail" + " where ");
            MySQLTools.GetWhere(wheres, ref sbText, ref wherePars);
            sbText.Append(MySQLTools.GroupToString(group));
            sbText.Append(MySQLTools.SortToString(sorts));
            sbText.Append(MySQLTools.LimitToString(limit));
            // Records, for each enum column, whether it is part of the result set. A column that
            // is not in the result cannot be read by name from the reader.
            Dictionary<ColumnName.EKTabRelationBackupDetail, bool> DicBools = new Dictionary< ColumnName.EKTabRelationBackupDetail, bool> ();
            // Every entry starts as true when the query selects " * ". Otherwise every entry
            // starts as false.
            foreach (ColumnName.EKTabRelationBackupDetail o in Enum.GetValues(typeof(ColumnName.EKTabRelationBackupDetail))) 
                DicBools[o] = columns == null || columns.Length == 0;
            // The requested columns are then turned on. For example, columns = [TabID] leaves
            // Backupuuid and TabRelationID false and sets TabID true, so only TabID is read from
            // each row.
            if (columns != null)
            {
                foreach (ColumnName.EKTabRelationBackupDetail o in columns)
                    DicBools[o]=true;
            }

   		 GetDataReader(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sbText.ToString(),
                Parameters = wherePars.ToArray()
            }, (DbDataReader reader) =>
            {
                // Each Read call moves to the next row, and each row creates its own model.
                while (reader.Read())
                {
                    MKTabRelationBackupDetail model = new MKTabRelationBackupDetail();
                    // A DBNull value skips the setter, so that property keeps the default from the
                    // model's constructor.
                    object ovalue = null;
                    // Backupuuid is cast to string, while the two ID columns below are cast to
                    // Int64, the type System.Data.SQLite uses for INTEGER values.
                    if (DicBools[ColumnName.EKTabRelationBackupDetail.Backupuuid])
                    {
                        ovalue = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.Backupuuid)];
                        if (ovalue != System.DBNull.Value)
                            model.SetBackupuuid((string)ovalue);
                    }
                    if (DicBools[ColumnName.EKTabRelationBackupDetail.TabRelationID])
                    {
                        ovalue = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabRelationID)];
                        if (ovalue != System.DBNull.Value)
                            model.SetTabRelationID((Int64)ovalue);
                    }
                    if (DicBools[ColumnName.EKTabRelationBackupDetail.TabID])
                    {
                        ovalue = reader[MKTabRelationBackupDetailBase.GetColumnString(ColumnName.EKTabRelationBackupDetail.TabID)];
                        if (ovalue != System.DBNull.Value)
                            model.SetTabID((Int64)ovalue);
                    }
  
                    // The model is added even when every selected value was DBNull.
                    list.Add(model);
                }
            });
            return list;
        }


        /// <summary>
        /// sarchvalue becomes the select expression, for example "count(*)", and the rest of the
        /// query is built as in the select methods. The first column of the first row is returned
        /// by the inherited ExecuteScalar.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {
            MySqlString sbText = new MySqlString();
            List<SQLiteParameter> wherePars = new List<SQLiteParameter>();
            sbText.Append("Select ");
            sbText.Append(sarchvalue);
            sbText.Append(" from ");
            sbText.Append( "TabRelationBackupDetail");
            sbText.Append(" where ");
            MySQLTools.GetWhere(wheres, ref sbText, ref wherePars);
            sbText.Append(MySQLTools.GroupToString(group));
            sbText.Append(MySQLTools.SortToString(sorts));
            sbText.Append(MySQLTools.LimitToString(limit));
            return base.ExecuteScalar(connection, new ICommand()
            {
                Connection = connection,
                SqlText = sbText.ToString(),
                Parameters = wherePars.ToArray()
            });
        }
    }

}
