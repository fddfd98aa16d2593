/*
 * Maps a database key to column aliases and per-table column queries, answering only for the
 * JobsDatebase type. QueryColumns dispatches on the key's type to QueryTableColumns, which picks a
 * handler by table name. GetColumnAliases returns a shared alias dictionary.
 */
using System;
using System.Collections.Generic;

namespace DatabaseLookup {
    class SqlSchemaLookup {
        /// <summary>
        /// Three fixed pairs; GetColumnAliases hands out this same instance, so a caller that edits
        /// it changes what every later caller sees.
        /// </summary>
        internal static Dictionary<string, string> ColumnAliases = new Dictionary<string, string>() { { qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4372), qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4400)}, { qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4428), qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4456)}, { qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4484), qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4512)} };

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Dictionary<string, string> GetColumnAliases(Pro.Bidding.SQLite.DBKey dbKey) {
            // A null key throws here, while QueryColumns returns an empty list for it.
            if (dbKey == null) throw new Exception(qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4266));

            switch (dbKey.Type) {
                case Pro.Bidding.SQLite.DBType.JobsDatebase:
                    return ColumnAliases;
                default:
                    // Any other database type gets a fresh empty dictionary on each call.
                    return new Dictionary<string, string>();
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<string> QueryColumns(Pro.Bidding.SQLite.DBKey dbKey, string tableName) {
            if (dbKey == null) return new List<string>();

            switch (dbKey.Type) {
                case Pro.Bidding.SQLite.DBType.JobsDatebase:
                    return QueryTableColumns(dbKey, tableName);
                default:
                    return new List<string>();
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<string> QueryTableColumns(Pro.Bidding.SQLite.DBKey dbKey, string tableName) {
            // Table names are compared exactly, case included, and a name matching none of the
            // three gets an empty list.
            if (tableName == qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4288))
                return ColumnQueries.ColumnChecker.GetSqlStatements(dbKey, tableName);
            if (tableName == qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4316))
                return K1ZpMCTdNeY0RuJF1U.SqliteTableQuery.uqHdISQhkr(dbKey, tableName);
            if (tableName == qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(4344))
                return GDA6nVyddTKxDQtOVL.AlternateQueryRunner.tpvdwLD7pE(dbKey, tableName);
            return new List<string>();
        }
    }
}
