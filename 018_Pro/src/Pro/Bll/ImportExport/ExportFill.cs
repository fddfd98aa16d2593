using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;

namespace Pro.Bll.ImportExport
{
    /// <summary>
    /// Fills an export table with the Shenma rows of the export's scope: one table row per
    /// material row (plans, groups, keywords ... by the data type), each column read from the
    /// row (or its plan / group for "Plan.X" / "Group.X"). The scope is the ExportModel tree:
    /// its leaves are the plans, groups or rows exported; a root without children is the whole
    /// account.
    /// </summary>
    public static class ExportFill
    {
        public static void Fill(List<ColumnItem> columns, DataTable table, ExportModel scope, DataType dataType, DBKey key, bool isExportClipboard, AsyncCallback callback)
        {
            if (columns == null || table == null || key == null) return;
            DBKey account = ShenmaTables.AccountKey(key);
            IList rows = Rows(account, dataType);
            HashSet<string> leaves = Leaves(scope);
            Dictionary<string, VPlan> plans = BPlan.GetList(account, null).ToDictionary(p => p.Planuuid);
            Dictionary<string, VGroup> groups = BGroup.GetList(account, null).ToDictionary(g => g.Groupuuid);
            MyAsyncCallbackModel state = new MyAsyncCallbackModel { Totality = rows.Count, State = MyAsyncCallbackModel.StateType.Start };
            if (callback != null) callback(new MyAsyncResult(state));
            foreach (object row in rows)
            {
                string plan = Read(row, "Planuuid") as string;
                string group = Read(row, "Groupuuid") as string;
                string own = Read(row, ShenmaTables.KeyOf(row.GetType())) as string;
                if (leaves != null && !(leaves.Contains(own ?? "") || leaves.Contains(plan ?? "") || leaves.Contains(group ?? ""))) continue;
                if (Equals(Read(row, "Tag"), ShenmaEnum.OnlineType.Delete)) continue;
                VPlan p = null;
                VGroup g = null;
                if (plan != null) plans.TryGetValue(plan, out p);
                if (group != null) groups.TryGetValue(group, out g);
                DataRow line = table.NewRow();
                foreach (ColumnItem c in columns)
                {
                    object source = row;
                    string name = c.ColumnName;
                    if (name.StartsWith("Plan.")) { source = row is VPlan ? row : p; name = name.Substring(5); }
                    else if (name.StartsWith("Group.")) { source = row is VGroup ? row : g; name = name.Substring(6); }
                    line[c.AdopterColumn] = Text(Read(source, name));
                }
                table.Rows.Add(line);
                state.CurrentNumber++;
                state.State = MyAsyncCallbackModel.StateType.ING;
                if (callback != null) callback(new MyAsyncResult(state));
            }
            state.State = MyAsyncCallbackModel.StateType.Complete;
            if (callback != null) callback(new MyAsyncResult(state));
        }

        private static IList Rows(DBKey key, DataType type)
        {
            switch (type)
            {
                case DataType.Plan: return BPlan.GetList(key, null);
                case DataType.Group: return BGroup.GetList(key, null);
                case DataType.Idea: return BIdea.GetList(key, null);
                case DataType.Sublink: return BSublink.GetList(key, null);
                case DataType.Phone: return BPhone.GetList(key, null);
                case DataType.APP: return BAPP.GetList(key, null);
                case DataType.AdvancedCss: return BAdvancedCss.GetList(key, null);
                case DataType.AdvancedAPP: return BAdvancedAPP.GetList(key, null);
                case DataType.AdvancedGolden: return BAdvancedGolden.GetList(key, null);
                case DataType.AdvancedImgLink:
                case DataType.Images: return BAdvancedImgLink.GetList(key, null);
                default: return BKeyWord.GetList(key, null);
            }
        }

        /// <summary>The uuids of the tree's leaves; null for the whole account.</summary>
        private static HashSet<string> Leaves(ExportModel root)
        {
            if (root == null || root.Children == null || root.Children.Count == 0) return null;
            HashSet<string> result = new HashSet<string>();
            Stack<ExportModel> open = new Stack<ExportModel>(root.Children);
            while (open.Count > 0)
            {
                ExportModel m = open.Pop();
                if (m.Children == null || m.Children.Count == 0) result.Add(m.Uuid ?? "");
                else foreach (ExportModel c in m.Children) open.Push(c);
            }
            return result;
        }

        private static object Read(object row, string name)
        {
            if (row == null) return null;
            PropertyInfo p = Pro.Bll.Shenma.ShenmaTables.Prop(row.GetType(), name);
            return p == null ? null : p.GetValue(row, null);
        }

        private static string Text(object value)
        {
            if (value == null) return "";
            if (value is Enum)
            {
                string text = ((Enum)value).GetAttachBinderData();
                return string.IsNullOrEmpty(text) ? value.ToString() : text;
            }
            if (value is double) return ((double)value).ToString("0.##");
            return Convert.ToString(value);
        }
    }
}
