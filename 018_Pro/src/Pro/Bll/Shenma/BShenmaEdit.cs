using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// The local edits shared by every Shenma material type. A row that only exists locally
    /// (Tag Add) is changed in place or removed; a row that is online keeps its online values in
    /// its *Backup columns and is marked Update or Delete, so an upload can send the change and a
    /// restore can undo it. Jobs run on a worker thread and report through the callback: Start,
    /// one ING per row (Tag = the row), then Complete (Tag = the rows) or Error.
    /// </summary>
    public abstract partial class BShenmaGrid<TView, TColumn>
    {
        private const BindingFlags Public = BindingFlags.Public | BindingFlags.Instance;

        protected static PropertyInfo Prop(string name)
        {
            return ShenmaTables.Prop(typeof(TView), name);
        }

        protected static object Get(TView row, string name)
        {
            PropertyInfo p = Prop(name);
            return p == null ? null : p.GetValue(row, null);
        }

        protected static void Set(TView row, string name, object value)
        {
            PropertyInfo p = Prop(name);
            if (p != null && p.CanWrite) p.SetValue(row, value, null);
        }

        protected static ShenmaEnum.OnlineType TagOf(TView row)
        {
            object tag = Get(row, "Tag");
            return tag == null ? ShenmaEnum.OnlineType.Default : (ShenmaEnum.OnlineType)tag;
        }

        /// <summary>
        /// Runs a job over rows on a worker thread and reports it through the callback.
        /// </summary>
        protected static void RunJob(List<TView> rows, AsyncCallback callback, Func<TView, TView> work, Action<List<TView>> done = null, Func<TView, TView, object> tagOf = null)
        {
            ThreadPool.QueueUserWorkItem(o => RunJobNow(rows, callback, work, done, tagOf));
        }

        /// <summary>
        /// The job of RunJob on the calling thread.
        /// </summary>
        public static void RunJobNow(List<TView> rows, AsyncCallback callback, Func<TView, TView> work, Action<List<TView>> done = null, Func<TView, TView, object> tagOf = null)
        {
            MyAsyncCallbackModel state = new MyAsyncCallbackModel { Totality = rows.Count };
            List<TView> result = new List<TView>();
            try
            {
                Report(callback, state, MyAsyncCallbackModel.StateType.Start, null);
                foreach (TView row in rows)
                {
                    TView changed = work(row);
                    state.CurrentNumber++;
                    if (changed != null)
                    {
                        result.Add(changed);
                        Report(callback, state, MyAsyncCallbackModel.StateType.ING, tagOf == null ? changed : tagOf(row, changed));
                    }
                }
                if (done != null) done(result);
                Report(callback, state, MyAsyncCallbackModel.StateType.Complete, result);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("Shenma " + typeof(TView).Name + " job failed", ex);
                state.Exception = ex;
                Report(callback, state, MyAsyncCallbackModel.StateType.Error, null);
            }
        }

        private static void Report(AsyncCallback callback, MyAsyncCallbackModel state, MyAsyncCallbackModel.StateType type, object tag)
        {
            if (callback == null) return;
            state.State = type;
            state.Tag = tag;
            callback(new MyAsyncResult(state));
        }

        protected static List<TView> Selected(DBKey key, SelectedData data)
        {
            return data == null || data.Uuids == null ? new List<TView>() : GetViewModel(key, data.Uuids);
        }

        /// <summary>
        /// First change of an online row: its values go to the *Backup columns and it is marked
        /// Update.
        /// </summary>
        protected static void MarkChanged(TView row)
        {
            ShenmaEnum.OnlineType tag = TagOf(row);
            if (tag == ShenmaEnum.OnlineType.Add || tag == ShenmaEnum.OnlineType.Update) return;
            foreach (PropertyInfo backup in typeof(TView).GetProperties(Public).Where(p => p.Name.EndsWith("Backup") && p.CanWrite))
            {
                PropertyInfo value = typeof(TView).GetProperty(backup.Name.Substring(0, backup.Name.Length - "Backup".Length), Public);
                if (value != null && value.CanRead && backup.PropertyType == value.PropertyType)
                {
                    backup.SetValue(row, value.GetValue(row, null), null);
                }
            }
            Set(row, "Tag", ShenmaEnum.OnlineType.Update);
        }

        /// <summary>
        /// Deletes the rows: local ones are removed (reported with Tag None), online ones are
        /// marked Delete.
        /// </summary>
        protected static void RunDelete(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunJob(Selected(key, data), callback, row =>
            {
                if (TagOf(row) == ShenmaEnum.OnlineType.Add)
                {
                    Table(key).DeleteByKeys(new[] { KeyOf(row) });
                    Set(row, "Tag", ShenmaEnum.OnlineType.None);
                }
                else
                {
                    if (TagOf(row) != ShenmaEnum.OnlineType.Delete) Set(row, "TagBackup", TagOf(row));
                    Set(row, "Tag", ShenmaEnum.OnlineType.Delete);
                    Set(row, "UpdateTime", DateTime.Now);
                    Table(key).Update(new[] { row }, "Tag", "TagBackup", "UpdateTime");
                }
                return row;
            });
        }

        /// <summary>
        /// Writes the given columns of the model to every selected row.
        /// </summary>
        protected static void RunEdit(DBKey key, TView model, SelectedData data, AsyncCallback callback, TColumn[] columns)
        {
            List<string> names = (columns ?? new TColumn[0]).Select(c => c.ToString()).Where(n => Prop(n) != null).ToList();
            RunJob(Selected(key, data), callback, row =>
            {
                MarkChanged(row);
                foreach (string name in names)
                {
                    Set(row, name, Get(model, name));
                    // The column's own tag (Budget → BudgetTag), where the row keeps one: the upload's account check reads it.
                    if (Prop(name + "Tag")?.PropertyType == typeof(ShenmaEnum.ColumnState)) Set(row, name + "Tag", ShenmaEnum.ColumnState.Changed);
                }
                Set(row, "UpdateTime", DateTime.Now);
                SetRepeatTag(row);
                Table(key).Update(new[] { row });
                return row;
            });
        }

        protected static void SetRepeatTag(TView row)
        {
            MethodInfo m = typeof(TView).GetMethod("GetRepeatTag", Public, null, Type.EmptyTypes, null);
            if (m != null) Set(row, "RepeatTag", m.Invoke(row, null));
        }

        /// <summary>
        /// Undoes the local changes: a deleted row gets its former tag back, an updated row its
        /// online (*Backup) values; local rows are left as they are.
        /// </summary>
        protected static void RunRestore(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunJob(Selected(key, data), callback, row =>
            {
                ShenmaEnum.OnlineType tag = TagOf(row);
                if (tag == ShenmaEnum.OnlineType.Delete)
                {
                    object before = Get(row, "TagBackup");
                    ShenmaEnum.OnlineType back = before == null ? ShenmaEnum.OnlineType.Default : (ShenmaEnum.OnlineType)before;
                    Set(row, "Tag", back == ShenmaEnum.OnlineType.Delete ? ShenmaEnum.OnlineType.Default : back);
                }
                else if (tag == ShenmaEnum.OnlineType.Update)
                {
                    foreach (PropertyInfo backup in typeof(TView).GetProperties(Public).Where(p => p.Name.EndsWith("Backup") && p.Name != "TagBackup"))
                    {
                        PropertyInfo value = typeof(TView).GetProperty(backup.Name.Substring(0, backup.Name.Length - "Backup".Length), Public);
                        if (value != null && value.CanWrite && value.PropertyType == backup.PropertyType) value.SetValue(row, backup.GetValue(row, null), null);
                    }
                    foreach (PropertyInfo columnTag in typeof(TView).GetProperties(Public).Where(p => p.CanWrite && p.PropertyType == typeof(ShenmaEnum.ColumnState))) columnTag.SetValue(row, ShenmaEnum.ColumnState.UnChanged, null);
                    Set(row, "Tag", ShenmaEnum.OnlineType.Default);
                }
                else
                {
                    return null;
                }
                SetRepeatTag(row);
                Table(key).Update(new[] { row });
                return row;
            });
        }

        /// <summary>
        /// Copies (or moves, for a cut) the clipboard rows into the target plan or group of the
        /// clipboard: each copy is a new local row.
        /// </summary>
        protected static void RunPaste(DBKey key, CopyEditor editor, AsyncCallback callback)
        {
            DBKey source = editor == null ? null : editor.SourceKey ?? key;
            List<TView> rows = editor == null ? new List<TView>() : Selected(source, editor.SourceData);
            bool cut = editor != null && (editor.EditType == EditType.Cut || editor.EditType == EditType.Move);
            RunJob(rows, callback, row =>
            {
                TView copy = CopyOf(row);
                if (!string.IsNullOrEmpty(editor.TargetPlanUuid))
                {
                    Set(copy, "Planuuid", editor.TargetPlanUuid);
                    Set(copy, "PlanID", editor.TargetPlanId);
                }
                if (!string.IsNullOrEmpty(editor.TargetGroupUuid))
                {
                    Set(copy, "Groupuuid", editor.TargetGroupUuid);
                    Set(copy, "GroupID", editor.TargetGroupId);
                }
                SetRepeatTag(copy);
                Table(key).Insert(new[] { copy });
                if (cut)
                {
                    RunDeleteNow(source, row);
                }
                return copy;
            }, null, (row, copy) => new PasteHelper<TView> { CopyEditorInfo = editor, Source = row, Target = copy });
        }

        /// <summary>
        /// A new local row (Tag Add, a key of its own, no platform id) with the values of the row.
        /// </summary>
        protected static TView CopyOf(TView row)
        {
            TView copy = new TView();
            foreach (PropertyInfo p in typeof(TView).GetProperties(Public).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                p.SetValue(copy, p.GetValue(row, null), null);
            }
            Set(copy, KeyColumn, MyTools.NewGuid());
            ClearOnlineId(copy);
            Set(copy, "Tag", ShenmaEnum.OnlineType.Add);
            Set(copy, "LocalState", 0L);
            Set(copy, "CreateTime", DateTime.Now);
            Set(copy, "UpdateTime", DateTime.Now);
            return copy;
        }

        /// <summary>
        /// The platform id of a row (the *ID column of its own type) is cleared on a copy.
        /// </summary>
        protected static void ClearOnlineId(TView row)
        {
            string own = KeyColumn.Substring(0, KeyColumn.Length - 4);
            foreach (string name in new[] { own + "ID", own + "Id" })
            {
                PropertyInfo p = Prop(name);
                if (p != null && p.CanWrite && p.PropertyType == typeof(long)) p.SetValue(row, 0L, null);
            }
        }

        protected static void RunDeleteNow(DBKey key, TView row)
        {
            if (TagOf(row) == ShenmaEnum.OnlineType.Add)
            {
                Table(key).DeleteByKeys(new[] { KeyOf(row) });
            }
            else
            {
                Set(row, "TagBackup", TagOf(row));
                Set(row, "Tag", ShenmaEnum.OnlineType.Delete);
                Table(key).Update(new[] { row }, "Tag", "TagBackup");
            }
        }

        /// <summary>
        /// Applies a word edit (replace, insert, delete text, change URLs) to the chosen columns of
        /// the selected rows; rows where nothing changes are skipped. With NeedCopy (复制原内容后再…)
        /// the originals stay as they are and the edit goes to a new local copy of each (reported
        /// instead of the original).
        /// </summary>
        protected static void RunWordEdit(DBKey key, WordEditorHelper<TColumn> helper, SelectedData data, AsyncCallback callback)
        {
            RunJob(Selected(key, data), callback, original =>
            {
                TView row = helper.NeedCopy ? CopyOf(original) : original;
                bool changed = false;
                List<string> columns = (helper.Coloums ?? new TColumn[0]).Select(WordColumn).ToList();
                bool marked = false;
                foreach (string name in columns)
                {
                    PropertyInfo p = Prop(name);
                    if (p == null || p.PropertyType != typeof(string)) continue;
                    string before = (string)p.GetValue(row, null) ?? string.Empty;
                    string after = WordEdit.Apply(helper, before);
                    if (after == before) continue;
                    if (!marked)
                    {
                        MarkChanged(row);
                        marked = true;
                    }
                    p.SetValue(row, after, null);
                    changed = true;
                }
                if (!changed) return null;
                Set(row, "UpdateTime", DateTime.Now);
                SetRepeatTag(row);
                if (helper.NeedCopy) Table(key).Insert(new[] { row });
                else Table(key).Update(new[] { row });
                return row;
            });
        }

        /// <summary>
        /// The column a member of the word editor's range lists stands for: the lists name most
        /// columns by members of their own (EKeyWord.关键词, EIdea.AccessUrl, EGroup.推广单元名称 ...);
        /// any other member is the column of its name.
        /// </summary>
        private static string WordColumn(TColumn member)
        {
            string column;
            return WordEdit.Columns.TryGetValue(typeof(TColumn).Name + "." + member, out column) ? column : member.ToString();
        }

        /// <summary>
        /// Changes the price column of the selected rows as the price helper says.
        /// </summary>
        protected static void RunModifyPrice(DBKey key, SelectedData data, MyPriceHelper helper, AsyncCallback callback, string priceColumn)
        {
            RunJob(Selected(key, data), callback, row =>
            {
                double before = Convert.ToDouble(Get(row, priceColumn) ?? 0d);
                double after = helper.Apply(before);
                if (after == before) return null;
                MarkChanged(row);
                Set(row, priceColumn, after);
                Set(row, "UpdateTime", DateTime.Now);
                Table(key).Update(new[] { row });
                return row;
            });
        }

        /// <summary>
        /// Marks as repeats (LocalState = the repeat code) the rows of the parents that share
        /// their RepeatTag with another row of the same parent; other rows of those parents lose a
        /// repeat mark they had. Deleted rows do not count.
        /// </summary>
        protected static void Validate(DBKey key, IEnumerable<string> parents, string parentColumn, long repeatCode)
        {
            List<SqlWhere> wheres = parents == null ? null : new List<SqlWhere> { new SqlWhere { ColumnName = parentColumn, Search = SearchSign.Contain, Value = parents.ToList() } };
            List<TView> rows = Table(key).GetList(wheres, null);
            List<TView> changed = new List<TView>();
            foreach (IGrouping<string, TView> parent in rows.GroupBy(r => Convert.ToString(Get(r, parentColumn))))
            {
                List<TView> alive = parent.Where(r => TagOf(r) != ShenmaEnum.OnlineType.Delete).ToList();
                HashSet<long> repeated = new HashSet<long>(alive.GroupBy(r => Convert.ToInt64(Get(r, "RepeatTag") ?? 0L)).Where(g => g.Count() > 1).Select(g => g.Key));
                foreach (TView row in parent)
                {
                    long state = Convert.ToInt64(Get(row, "LocalState") ?? 0L);
                    bool repeat = TagOf(row) != ShenmaEnum.OnlineType.Delete && repeated.Contains(Convert.ToInt64(Get(row, "RepeatTag") ?? 0L));
                    long next = repeat ? repeatCode : (state == repeatCode ? 0L : state);
                    if (next != state)
                    {
                        Set(row, "LocalState", next);
                        changed.Add(row);
                    }
                }
            }
            if (changed.Count > 0) Table(key).Update(changed, "LocalState");
        }

        /// <summary>
        /// The most rows of one kind the platform takes in one group.
        /// </summary>
        public const int MaxRowsPerParent = 5000;

        /// <summary>
        /// Marks (LocalState = Error) the rows of each parent beyond the platform's limit of rows
        /// per parent, in the order they were made; rows within the limit lose that mark.
        /// </summary>
        protected static void ValidateCount(DBKey key, IEnumerable<string> parents, string parentColumn)
        {
            if (Prop(parentColumn) == null) return;
            List<SqlWhere> wheres = parents == null ? null : new List<SqlWhere> { new SqlWhere { ColumnName = parentColumn, Search = SearchSign.Contain, Value = parents.ToList() } };
            List<TView> changed = new List<TView>();
            long code = (long)ShenmaEnum.ErrorCode.Error;
            foreach (IGrouping<string, TView> parent in Table(key).GetList(wheres, null).GroupBy(r => Convert.ToString(Get(r, parentColumn))))
            {
                int n = 0;
                foreach (TView row in parent.OrderBy(r => Get(r, "CreateTime") as DateTime? ?? DateTime.MinValue))
                {
                    if (TagOf(row) == ShenmaEnum.OnlineType.Delete) continue;
                    n++;
                    long state = Convert.ToInt64(Get(row, "LocalState") ?? 0L);
                    long next = n > MaxRowsPerParent ? code : (state == code ? 0L : state);
                    if (next != state)
                    {
                        Set(row, "LocalState", next);
                        changed.Add(row);
                    }
                }
            }
            if (changed.Count > 0) Table(key).Update(changed, "LocalState");
        }

        /// <summary>
        /// Removes every row whose parent column holds one of the uuids (the children of removed
        /// plans or groups).
        /// </summary>
        public static void DeleteByParents(DBKey key, string parentColumn, IEnumerable<string> parents)
        {
            List<string> list = parents == null ? new List<string>() : parents.ToList();
            if (list.Count == 0 || Prop(parentColumn) == null) return;
            Table(key).Delete(new List<SqlWhere> { new SqlWhere { ColumnName = parentColumn, Search = SearchSign.Contain, Value = list } });
        }
    }

    /// <summary>
    /// The text changes of the word editor.
    /// </summary>
    public static class WordEdit
    {
        /// <summary>The row columns of the word editor's range members (see BShenmaGrid.WordColumn).</summary>
        public static readonly Dictionary<string, string> Columns = new Dictionary<string, string>
        {
            { "EKeyWord.关键词", "KeyWord" }, { "EKeyWord.访问URL", "Url" }, { "EKeyWord.TargetUrl", "Url" },
            { "EIdea.标题", "Title" }, { "EIdea.描述一", "Description1" }, { "EIdea.访问URL", "VisitUrl" }, { "EIdea.AccessUrl", "VisitUrl" }, { "EIdea.显示URL", "ShowUrl" }, { "EIdea.DispUrl", "ShowUrl" },
            { "EGroup.推广单元名称", "GroupName" }, { "EPlan.推广计划名称", "PlanName" }, { "EPhone.电话号码", "PhoneNum" },
            { "EAPP.推荐APP名称", "APPName" }, { "EAdvancedAPP.推荐APP名称", "APPName" }, { "EAdvancedCss.标题", "Title" },
            { "ESublink.子链一名称", "Description1" }, { "ESublink.子链二名称", "Description2" }, { "ESublink.子链三名称", "Description3" }, { "ESublink.子链四名称", "Description4" },
            { "ESublink.子链一URL", "DescriptionUrl1" }, { "ESublink.子链二URL", "DescriptionUrl2" }, { "ESublink.子链三URL", "DescriptionUrl3" }, { "ESublink.子链四URL", "DescriptionUrl4" },
            { "ESublink.SL1Url", "DescriptionUrl1" }, { "ESublink.SL2Url", "DescriptionUrl2" }, { "ESublink.SL3Url", "DescriptionUrl3" }, { "ESublink.SL4Url", "DescriptionUrl4" },
            { "EAdvancedGolden.标题", "Title" }, { "EAdvancedGolden.描述", "Description" }, { "EAdvancedGolden.访问URL", "DestinationUrl" }, { "EAdvancedGolden.AccessUrl", "DestinationUrl" },
            { "EAdvancedGolden.显示URL", "DisplayUrl" }, { "EAdvancedGolden.DispUrl", "DisplayUrl" }, { "EAdvancedGolden.IOS应用下载地址", "IosDownloadAddr" }, { "EAdvancedGolden.IOSDownloadUrl", "IosDownloadAddr" },
            { "EAdvancedGolden.Android应用下载地址", "AndroidDownloadAddr" }, { "EAdvancedGolden.AndDownloadUrl", "AndroidDownloadAddr" },
            { "EAdvancedGolden.Link_Sublink11Url", "SubdestinationUrl11" }, { "EAdvancedGolden.Link_Sublink12Url", "SubdestinationUrl12" }, { "EAdvancedGolden.Link_Sublink13Url", "SubdestinationUrl13" },
            { "EAdvancedGolden.Link_Sublink21Url", "SubdestinationUrl21" }, { "EAdvancedGolden.Link_Sublink22Url", "SubdestinationUrl22" }, { "EAdvancedGolden.Link_Sublink23Url", "SubdestinationUrl23" },
            { "EAdvancedGolden.Link_Sublink31Url", "SubdestinationUrl31" }, { "EAdvancedGolden.Link_Sublink32Url", "SubdestinationUrl32" }, { "EAdvancedGolden.Link_Sublink33Url", "SubdestinationUrl33" },
            { "EAdvancedImgLink.标题", "Title" }, { "EAdvancedImgLink.描述", "Description" }, { "EAdvancedImgLink.访问URL", "DestinationUrl" }, { "EAdvancedImgLink.AccessUrl", "DestinationUrl" },
            { "EAdvancedImgLink.显示URL", "DisplayUrl" }, { "EAdvancedImgLink.DispUrl", "DisplayUrl" }, { "EAdvancedImgLink.子链1", "SubDescription1" }, { "EAdvancedImgLink.子链2", "SubDescription2" },
            { "EAdvancedImgLink.子链1URL", "SubDescriptionUrl1" }, { "EAdvancedImgLink.Target1Url", "SubDescriptionUrl1" }, { "EAdvancedImgLink.子链2URL", "SubDescriptionUrl2" }, { "EAdvancedImgLink.Target2Url", "SubDescriptionUrl2" }
        };

        public static string Apply<T>(WordEditorHelper<T> helper, string text)
        {
            text = text ?? string.Empty;
            string target = helper.TargetValue ?? string.Empty;
            string source = helper.SourceValue ?? string.Empty;
            switch (helper.EditType)
            {
                case WordEditType.Insert:
                    switch (helper.Index)
                    {
                        case InsertIndex.StartIndex:
                        case InsertIndex.PrefixInsert:
                            return target + text;
                        case InsertIndex.StartEndIndex:
                        case InsertIndex.PrefixAndSuffixInsert:
                        case InsertIndex.BoundText:
                            return target + text + target;
                        case InsertIndex.BeforeText:
                            return string.IsNullOrEmpty(source) ? text : text.Replace(source, target + source);
                        case InsertIndex.AfterText:
                            return string.IsNullOrEmpty(source) ? text : text.Replace(source, source + target);
                        default:
                            return text + target;
                    }
                case WordEditType.Replace:
                    return Replace(text, source, target, helper.ROpt);
                case WordEditType.DelText:
                    // 删除文字 names no text: it empties the chosen columns.
                    return string.Empty;
                case WordEditType.Delete:
                    return Replace(text, string.IsNullOrEmpty(source) ? target : source, string.Empty, helper.ROpt);
                case WordEditType.URL:
                case WordEditType.Url:
                    // 删除URL empties the link; 移除URL参数 takes the named parameter (target) off its query.
                    if (helper.UOpt == UrlOpt.Delete) return string.Empty;
                    if (helper.UOpt == UrlOpt.Remove) return RemoveParameter(text, target);
                    return string.IsNullOrEmpty(target) ? text : target;
                default:
                    return string.IsNullOrEmpty(target) ? text : target;
            }
        }

        /// <summary>
        /// The URL without the query parameters of the name (name=value).
        /// </summary>
        private static string RemoveParameter(string url, string name)
        {
            int query = url.IndexOf('?');
            if (query < 0 || name.Length == 0) return url;
            string[] kept = url.Substring(query + 1).Split('&').Where(p => p.Split('=')[0] != name).ToArray();
            return kept.Length == 0 ? url.Substring(0, query) : url.Substring(0, query + 1) + string.Join("&", kept);
        }

        /// <summary>
        /// Replaces source by target: ignoring case (RegManySplit), case-sensitive (RegIgnoreCase),
        /// whole text only (RegIgnoreNullAndCase), or only at the start or end (RegIgnoreAtom).
        /// </summary>
        private static string Replace(string text, string source, string target, RegexOpt option)
        {
            if (string.IsNullOrEmpty(source)) return text;
            switch (option)
            {
                case RegexOpt.RegIgnoreCase:
                    return text.Replace(source, target);
                case RegexOpt.RegIgnoreNullAndCase:
                    return text == source ? target : text;
                case RegexOpt.RegIgnoreAtom:
                    if (text.StartsWith(source)) text = target + text.Substring(source.Length);
                    if (text.EndsWith(source)) text = text.Substring(0, text.Length - source.Length) + target;
                    return text;
                default:
                    return System.Text.RegularExpressions.Regex.Replace(text, System.Text.RegularExpressions.Regex.Escape(source), target.Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
        }
    }
}
