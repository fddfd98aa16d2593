using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Pro.DalInterface.Shenma;
using Pro.DalSqlite.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Shenma;

namespace Pro.DalInterface.Shenma
{
    /// <summary>
    /// Shenma groups of the desktop database: batch writes.
    /// </summary>
    public interface IGroup
    {
        /// <summary>Writes the rows of the lines (BatchHelper.Model) in a transaction the caller commits.</summary>
        void ExecuteTransaction(DBKey key, List<BatchHelper> lines, out DbTransaction transaction);
    }

    /// <summary>
    /// Shenma sublinks of the desktop database.
    /// </summary>
    public interface ISublink
    {
        DbConnection GetDbConnection(DBKey key);
        void ExecuteTransaction(DBKey key, List<BatchHelper> lines, out DbTransaction transaction);
    }

    /// <summary>
    /// Shenma day reports of the desktop database (the members come with the report rows
    /// B's report code reads; see B.md).
    /// </summary>
    public partial interface IReportDay
    {
        /// <summary>The stored day-report rows of an account (all days, every report kind).</summary>
        List<Pro.Bll.Shenma.MyReportall> GetModelReportAll(DBKey key, string accountId);

        /// <summary>The INSERT (or replace, by ReportDayuuid) of one report row on the caller's connection.</summary>
        Pro.BidSqlite.ICommand GetInsertCommand(DbConnection connection, Pro.Model.ShenmaReport.MReportDay model);

        /// <summary>The DELETE of the report rows the conditions select, on the caller's connection.</summary>
        Pro.BidSqlite.ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres);

        /// <summary>Runs a command of GetInsertCommand/GetDeleteCommand (or any SQL text) on its connection.</summary>
        int ExecuteNonQuery(Pro.BidSqlite.ICommand command);
    }
}

namespace Pro.DalSqlite.Shenma
{
    /// <summary>
    /// The batch writes shared by the Shenma data-access classes: rows of BatchHelper lines are
    /// inserted (or replaced) on the account database's pooled connection in one transaction
    /// that the caller commits or rolls back.
    /// </summary>
    public static class DShenmaBatch
    {
        /// <summary>The account database a key names (every Shenma type of an account is the one database).</summary>
        public static DBKey AccountKey(DBKey key)
        {
            return key == null ? null : new DBKey { Type = DBType.Shenma, Key = key.Key, Tag = key.Tag };
        }

        public static DbConnection GetDbConnection(DBKey key)
        {
            return ManagerConnection.GetSQLiteConnection(AccountKey(key), AcquireType.None);
        }

        public static void ExecuteTransaction<TModel>(DBKey key, string keyColumn, List<BatchHelper> lines, out DbTransaction transaction) where TModel : class, new()
        {
            DBKey account = AccountKey(key);
            SQLiteConnection connection = ManagerConnection.GetSQLiteConnection(account, AcquireType.None);
            DShenmaTable<TModel> table = new DShenmaTable<TModel>(account, new TableNames().GetTableName<TModel>(), keyColumn, null);
            SQLiteTransaction tran = connection.BeginTransaction();
            transaction = tran;
            table.InsertOn(connection, (lines ?? new List<BatchHelper>()).Select(l => l.Model as TModel).Where(m => m != null));
        }
    }

    public partial class DPlan
    {
        public void ExecuteTransaction(DBKey key, List<BatchHelper> lines, out DbTransaction transaction)
        {
            DShenmaBatch.ExecuteTransaction<VPlan>(key, "Planuuid", lines, out transaction);
        }
    }

    public class DGroup : DParentInterface, IGroup
    {
        public void ExecuteTransaction(DBKey key, List<BatchHelper> lines, out DbTransaction transaction)
        {
            DShenmaBatch.ExecuteTransaction<VGroup>(key, "Groupuuid", lines, out transaction);
        }
    }

    public partial class DKeyWord
    {
        public DbConnection GetDbConnection(DBKey key)
        {
            return DShenmaBatch.GetDbConnection(key);
        }

        public void ExecuteTransaction(DBKey key, List<BatchHelper> lines, out DbTransaction transaction)
        {
            DShenmaBatch.ExecuteTransaction<VKeyWord>(key, "KeyWorduuid", lines, out transaction);
        }
    }

    public class DSublink : DParentInterface, ISublink
    {
        public DbConnection GetDbConnection(DBKey key)
        {
            return DShenmaBatch.GetDbConnection(key);
        }

        public void ExecuteTransaction(DBKey key, List<BatchHelper> lines, out DbTransaction transaction)
        {
            DShenmaBatch.ExecuteTransaction<VSublink>(key, "Sublinkuuid", lines, out transaction);
        }
    }

    /// <summary>
    /// Shenma day reports (members: see IReportDay).
    /// </summary>
    public partial class DReportDay : DParentInterface, IReportDay
    {
        /// <summary>The table of the account database holding the day-report rows.</summary>
        public const string ReportTable = "MyReportall";

        /// <summary>
        /// Columns the table carries besides the model's: the account/element names the report
        /// readers set, and the material columns the material totals are summed on (MaterialsID =
        /// the group, RDataType = the material kind, and the element's id under its material name).
        /// </summary>
        private static readonly string[] ExtraColumns =
        {
            "Accountid", "AccountName", "Accountuuid", "RDateTime", "RType", "PlanID", "PlanName", "GroupID", "GroupName",
            "KeywordID", "KeywordName", "IdeaID", "IdeaTitle", "SublinkID", "Sublink", "PhoneID", "Phone", "APPID",
            "AdvanceAppId", "AdvanceCssId", "RImpression", "RClick", "RCost", "RCpc", "RCpm", "RCtr",
            "MaterialsID", "RDataType", "CreativeID", "DestLinkID", "MaterialImageID", "AdvAppID", "AdvCssID"
        };

        public static DShenmaTable<Pro.Model.ShenmaReport.MReportDay> Table(DBKey key)
        {
            return new DShenmaTable<Pro.Model.ShenmaReport.MReportDay>(key == null ? null : DShenmaBatch.AccountKey(key), ReportTable, "ReportDayuuid", ExtraColumns);
        }

        public List<Pro.Bll.Shenma.MyReportall> GetModelReportAll(DBKey key, string accountId)
        {
            List<SqlWhere> wheres = new List<SqlWhere>();
            long id;
            if (long.TryParse(accountId, out id)) wheres.Add(new SqlWhere { ColumnName = "Accountid", Search = SearchSign.Equal, Value = id });
            List<Pro.Bll.Shenma.MyReportall> rows = new List<Pro.Bll.Shenma.MyReportall>();
            Table(key).GetDataReader(wheres, null, 0, 0, reader =>
            {
                Dictionary<string, int> at = new Dictionary<string, int>(System.StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < reader.FieldCount; i++) at[reader.GetName(i)] = i;
                System.Func<string, long> L = n => { int i; return at.TryGetValue(n, out i) && !reader.IsDBNull(i) ? System.Convert.ToInt64(reader.GetValue(i)) : 0L; };
                System.Func<string, double> D = n => { int i; return at.TryGetValue(n, out i) && !reader.IsDBNull(i) ? System.Convert.ToDouble(reader.GetValue(i)) : 0d; };
                while (reader.Read())
                {
                    int t;
                    rows.Add(new Pro.Bll.Shenma.MyReportall
                    {
                        RDateTime = at.TryGetValue("RDateTime", out t) && !reader.IsDBNull(t)
                            ? (System.DateTime)DShenmaTable<Pro.Model.ShenmaReport.MReportDay>.FromDb(reader.GetValue(t), typeof(System.DateTime)) : default(System.DateTime),
                        RType = L("RType"),
                        PlanID = L("PlanID"),
                        GroupID = L("GroupID"),
                        KeywordID = L("KeywordID"),
                        IdeaID = L("IdeaID"),
                        PhoneID = L("PhoneID"),
                        APPID = L("APPID"),
                        SublinkID = L("SublinkID"),
                        AdvAppID = L("AdvanceAppId"),
                        AdvCssID = L("AdvanceCssId"),
                        RClick = L("RClick"),
                        RImpression = L("RImpression"),
                        RCost = D("RCost"),
                        RCpc = D("RCpc"),
                        RCtr = L("RCtr")
                    });
                }
            });
            return rows;
        }

        public Pro.BidSqlite.ICommand GetInsertCommand(DbConnection connection, Pro.Model.ShenmaReport.MReportDay model)
        {
            DShenmaTable<Pro.Model.ShenmaReport.MReportDay> table = Table(null);
            SQLiteConnection sqlite = (SQLiteConnection)connection;
            table.EnsureOn(sqlite);
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string text = table.InsertStatement(model, MaterialColumns(model), parameters);
            return new Pro.BidSqlite.ICommand { Connection = connection, SqlText = text, Parameters = parameters.ToArray() };
        }

        public Pro.BidSqlite.ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            DShenmaTable<Pro.Model.ShenmaReport.MReportDay> table = Table(null);
            table.EnsureOn((SQLiteConnection)connection);
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            string text = "DELETE FROM [" + ReportTable + "]" + table.WhereText(wheres, parameters);
            return new Pro.BidSqlite.ICommand { Connection = connection, SqlText = text, Parameters = parameters.ToArray() };
        }

        public int ExecuteNonQuery(Pro.BidSqlite.ICommand command)
        {
            if (command == null || command.Connection == null || string.IsNullOrEmpty(command.SqlText)) return 0;
            using (DbCommand c = command.Connection.CreateCommand())
            {
                c.CommandText = command.SqlText;
                if (command.Parameters != null) c.Parameters.AddRange(command.Parameters);
                return c.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The material columns of a row: its group as the material folder, the material kind
        /// (21 keyword, 12 creative/sublink/advanced app, 14 advanced code, 26 phone, 25 app) and
        /// its element id under the material's column.
        /// </summary>
        private static Dictionary<string, object> MaterialColumns(Pro.Model.ShenmaReport.MReportDay model)
        {
            Dictionary<string, object> extra = new Dictionary<string, object>();
            Dictionary<string, object> values = new Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);
            foreach (System.Reflection.PropertyInfo p in model.GetType().GetProperties())
            {
                if (p.CanRead && p.GetIndexParameters().Length == 0) values[p.Name] = p.GetValue(model, null);
            }
            System.Func<string, long> L = n => { object v; return values.TryGetValue(n, out v) && v != null ? System.Convert.ToInt64(v) : 0L; };
            extra["MaterialsID"] = L("GroupID");
            long rdataType = 0;
            switch (L("RType"))
            {
                case (long)Pro.Model.Enum.ShenmaEnum.ReportItemType.Keyword: rdataType = 21; break;
                case (long)Pro.Model.Enum.ShenmaEnum.ReportItemType.Idea: rdataType = 12; extra["CreativeID"] = L("IdeaID"); break;
                case (long)Pro.Model.Enum.ShenmaEnum.ReportItemType.Sublink: rdataType = 12; break;
                case (long)Pro.Model.Enum.ShenmaEnum.ReportItemType.AdvanceApp: rdataType = 12; extra["AdvAppID"] = L("AdvanceAppId"); break;
                case (long)Pro.Model.Enum.ShenmaEnum.ReportItemType.AdvanceCss: rdataType = 14; extra["AdvCssID"] = L("AdvanceCssId"); break;
                case (long)Pro.Model.Enum.ShenmaEnum.ReportItemType.Phone: rdataType = 26; break;
                case (long)Pro.Model.Enum.ShenmaEnum.ReportItemType.App: rdataType = 25; break;
            }
            extra["RDataType"] = rdataType;
            return extra;
        }
    }
}
