/*
 * Builds the DataTable an export writes into. CreateTableByList turns the column list into an
 * empty schema, one column per item in list order, and ExportForTable hands that table, with the
 * model, data type, key and optional callback, to ExportFill.Fill before returning it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Common;

namespace Pro.Bll.ImportExport
{
    public class ExportAdapter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable ExportForTable(List<ColumnItem> ExportColumns, ExportModel accountModel,
            DataType dataType, DBKey dbKey, bool isExportClipboard = false, AsyncCallback asyncCallback = null)
        {
            DataTable myexportdt = new DataTable();
            myexportdt = CreateTableByList(ExportColumns);

            // Fill gets the table with its schema already built, so the columns exist before it
            // runs.
            ExportFill.Fill(ExportColumns, myexportdt, accountModel, dataType, dbKey, isExportClipboard, asyncCallback);

            return myexportdt;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable CreateTableByList(List<ColumnItem> myColumnList)
        {
            DataTable mydt = new DataTable();
            // A null or empty list gives a table with no columns rather than an error.
            if (myColumnList == null || myColumnList.Count == 0)
            {
                return mydt;
            }

            foreach (var item in myColumnList)
            {
                DataColumn mydc = new DataColumn();
                // The column key is the AdopterColumn text, so two items sharing an AdopterColumn
                // make Columns.Add throw a DuplicateNameException. The item's ColumnName is kept
                // in Namespace instead.
                mydc.ColumnName = item.AdopterColumn.ToString();
                mydc.Caption = item.Caption;
                mydc.Namespace = item.ColumnName;
                mydt.Columns.Add(mydc);
            }

            return mydt;
        }
    }
}
