using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Pro.DalSqlite;
using Pro.DalSqlite.Shenma;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    public partial class BSublink
    {
        /// <summary>
        /// The word edit of SublinkWordEdit on the selected sublinks, on the account database's
        /// connection (the caller holds its write lock): Delete/DelText empty the chosen columns,
        /// Insert adds the text where Index says (ApplyWordEdits), Replace puts TargetValue for
        /// each SourceValue. Only rows whose chosen columns change are written, in one
        /// transaction. Returns false when nothing could be written.
        /// </summary>
        private static bool OnUpdateSublinkWord(WordEditorHelper<ESublink> wordEditorHelper, UpdateAsyncCallbackEvnetResult result, DbConnection connection, SelectedData items)
        {
            if (connection == null || items == null || items.Count == 0) return false;
            string table = new TableNames().GetTableName<VSublink>();
            ESublink[] columns = wordEditorHelper.Coloums;
            List<VSublink> rows = new List<VSublink>();
            foreach (string uuid in items.Uuids)
            {
                using (DbCommand select = connection.CreateCommand())
                {
                    select.CommandText = "SELECT * FROM [" + table + "] WHERE [Sublinkuuid] = @uuid";
                    DbParameter p = select.CreateParameter();
                    p.ParameterName = "@uuid";
                    p.Value = uuid;
                    select.Parameters.Add(p);
                    using (DbDataReader reader = select.ExecuteReader())
                    {
                        if (reader.Read()) rows.Add(DShenmaTable<VSublink>.Read(reader));
                    }
                }
            }

            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                foreach (VSublink row in rows)
                {
                    CopyTexts(row, row);
                    MSublink before = new MSublink();
                    CopyTexts(row, before);
                    MSublink after = row;
                    bool changed;
                    switch (wordEditorHelper.EditType)
                    {
                        case WordEditType.Delete:
                        case WordEditType.DelText:
                            changed = ClearAndDetectChanges(ref after, before, columns, wordEditorHelper);
                            break;
                        case WordEditType.Replace:
                            changed = ReplaceTexts(after, before, columns, wordEditorHelper);
                            break;
                        default:
                            changed = ApplyWordEdits(ref after, before, columns, wordEditorHelper);
                            break;
                    }
                    result.CurrentNumber++;
                    if (!changed) continue;
                    using (DbCommand update = connection.CreateCommand())
                    {
                        update.Transaction = transaction;
                        List<string> sets = new List<string>();
                        foreach (ESublink column in columns.Distinct().Where(c => TextColumns.Contains(c)))
                        {
                            string name = column.ToString();
                            sets.Add("[" + name + "] = @" + name);
                            DbParameter p = update.CreateParameter();
                            p.ParameterName = "@" + name;
                            p.Value = (object)Text(after, column) ?? DBNull.Value;
                            update.Parameters.Add(p);
                        }
                        DbParameter key = update.CreateParameter();
                        key.ParameterName = "@uuid";
                        key.Value = row.Sublinkuuid;
                        update.Parameters.Add(key);
                        update.CommandText = "UPDATE [" + table + "] SET " + string.Join(", ", sets) + " WHERE [Sublinkuuid] = @uuid";
                        update.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
                return true;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                result.Exception = ex;
                MyLog.Bll.Print.Error("附加创意批量编辑失败", ex);
                return false;
            }
        }

        private static readonly ESublink[] TextColumns =
        {
            ESublink.Description1, ESublink.Description2, ESublink.Description3, ESublink.Description4, ESublink.Description5,
            ESublink.DescriptionUrl1, ESublink.DescriptionUrl2, ESublink.DescriptionUrl3, ESublink.DescriptionUrl4, ESublink.DescriptionUrl5
        };

        private static void CopyTexts(MSublink from, MSublink to)
        {
            foreach (ESublink column in TextColumns) SetText(to, column, Text(from, column) ?? string.Empty);
        }

        private static bool ReplaceTexts(MSublink after, MSublink before, ESublink[] columns, WordEditorHelper<ESublink> helper)
        {
            if (string.IsNullOrEmpty(helper.SourceValue)) return false;
            bool changed = false;
            foreach (ESublink column in columns)
            {
                string old = Text(before, column) ?? string.Empty;
                string now = old.Replace(helper.SourceValue, helper.TargetValue ?? string.Empty);
                SetText(after, column, now);
                if (now != old) changed = true;
            }
            return changed;
        }

        private static string Text(MSublink row, ESublink column)
        {
            switch (column)
            {
                case ESublink.Description1: return row.Description1;
                case ESublink.Description2: return row.Description2;
                case ESublink.Description3: return row.Description3;
                case ESublink.Description4: return row.Description4;
                case ESublink.Description5: return row.Description5;
                case ESublink.DescriptionUrl1: return row.DescriptionUrl1;
                case ESublink.DescriptionUrl2: return row.DescriptionUrl2;
                case ESublink.DescriptionUrl3: return row.DescriptionUrl3;
                case ESublink.DescriptionUrl4: return row.DescriptionUrl4;
                case ESublink.DescriptionUrl5: return row.DescriptionUrl5;
                default: return null;
            }
        }

        private static void SetText(MSublink row, ESublink column, string value)
        {
            switch (column)
            {
                case ESublink.Description1: row.Description1 = value; break;
                case ESublink.Description2: row.Description2 = value; break;
                case ESublink.Description3: row.Description3 = value; break;
                case ESublink.Description4: row.Description4 = value; break;
                case ESublink.Description5: row.Description5 = value; break;
                case ESublink.DescriptionUrl1: row.DescriptionUrl1 = value; break;
                case ESublink.DescriptionUrl2: row.DescriptionUrl2 = value; break;
                case ESublink.DescriptionUrl3: row.DescriptionUrl3 = value; break;
                case ESublink.DescriptionUrl4: row.DescriptionUrl4 = value; break;
                case ESublink.DescriptionUrl5: row.DescriptionUrl5 = value; break;
            }
        }
    }
}
