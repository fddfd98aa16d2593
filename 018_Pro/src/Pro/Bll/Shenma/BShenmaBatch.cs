using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Pro.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// Where a checked batch line goes: the rows it makes or changes are in BatchHelper.Model,
    /// and in its Tag, where the batch windows read them when the line is saved.
    /// </summary>
    public class ShenmaBatchLines
    {
        public List<BatchHelper> ErrorLines = new List<BatchHelper>();
        public List<BatchHelper> PlanInsertLines = new List<BatchHelper>();
        public List<BatchHelper> GroupInsertLines = new List<BatchHelper>();
        public List<BatchHelper> InsertLines = new List<BatchHelper>();
        public List<BatchHelper> UpdateLines = new List<BatchHelper>();
    }

    /// <summary>
    /// A target of a batch (a plan, or a group of a plan) chosen in the tree.
    /// </summary>
    public class ShenmaBatchTarget
    {
        public string Planuuid { get; set; }
        public long PlanId { get; set; }
        public string PlanName { get; set; }
        public string Groupuuid { get; set; }
        public long GroupId { get; set; }
        public string GroupName { get; set; }
    }

    /// <summary>
    /// The batch add of the editor: pasted lines (tab or comma separated) are checked and
    /// classed (new plan / group, new row, row to replace, error), then saved. With selected
    /// targets each line goes to every target; else the first cells of each line name its plan
    /// (and group), which are made when missing.
    /// </summary>
    public static class ShenmaBatch
    {
        /// <summary>
        /// Checks the lines. parse fills a row from the cells after the names and returns the
        /// reason it is wrong (null when it is right); text is the row's text that must be unique
        /// in its parent.
        /// </summary>
        public static ShenmaBatchLines Check<TView>(DBKey key, List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets, bool groupsAreItems,
            Func<string[], TView, string> parse, Func<TView, string> text, BatchType insertType, BatchType updateType) where TView : class, new()
        {
            DBKey account = ShenmaTables.AccountKey(key);
            ShenmaBatchLines result = new ShenmaBatchLines();
            List<VPlan> plans = BPlan.GetList(account, null).Where(p => p.Tag != ShenmaEnum.OnlineType.Delete).ToList();
            List<VGroup> groups = BGroup.GetList(account, null).Where(g => g.Tag != ShenmaEnum.OnlineType.Delete).ToList();
            List<TView> held = groupsAreItems ? new List<TView>() : ShenmaTables.TableOf<TView>(account).GetList(null, null);
            HashSet<string> seen = new HashSet<string>();
            ReadCSV reader = new ReadCSV();
            bool select = targets != null && targets.Count > 0;
            int names = select ? 0 : (groupsAreItems ? 1 : 2);
            List<ShenmaBatchTarget> each = select ? targets : new List<ShenmaBatchTarget> { null };
            foreach (ShenmaBatchTarget chosen in each)
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    BatchHelper line = new BatchHelper { LineNum = i, Planuuid = chosen == null ? null : chosen.Planuuid, Groupuuid = chosen == null ? null : chosen.Groupuuid };
                    string[] cells = reader.GetBatchLine(lines[i]) ?? new string[0];
                    if (cells.All(c => string.IsNullOrWhiteSpace(c)))
                    {
                        line.Type = BatchType.EmptyLine;
                        line.ErrorStr = "空行";
                        result.ErrorLines.Add(line);
                        continue;
                    }
                    ShenmaBatchTarget target = chosen ?? new ShenmaBatchTarget
                    {
                        PlanName = Cell(cells, 0),
                        GroupName = groupsAreItems ? null : Cell(cells, 1)
                    };
                    TView row = new TView();
                    string error = parse(cells.Skip(names).ToArray(), row);
                    if (error == null && string.IsNullOrEmpty(target.PlanName) && target.Planuuid == null) error = "推广计划名称不能为空";
                    if (error == null && !groupsAreItems && string.IsNullOrEmpty(target.GroupName) && target.Groupuuid == null) error = "推广单元名称不能为空";
                    if (error != null)
                    {
                        line.Type = BatchType.CheckError;
                        line.ErrorStr = error;
                        result.ErrorLines.Add(line);
                        continue;
                    }

                    // the plan
                    VPlan plan = target.Planuuid != null ? plans.FirstOrDefault(p => p.Planuuid == target.Planuuid) : plans.FirstOrDefault(p => p.PlanName == target.PlanName);
                    if (plan == null)
                    {
                        plan = new VPlan { Planuuid = MyTools.NewGuid(), PlanName = target.PlanName, Pause = ShenmaEnum.Status.enable, Tag = ShenmaEnum.OnlineType.Add, CreateTime = DateTime.Now, UpdateTime = DateTime.Now, RepeatTag = MyTools.GetRepeatTag(target.PlanName) };
                        plans.Add(plan);
                        result.PlanInsertLines.Add(new BatchHelper { Type = BatchType.PlanInsert, LineNum = i, Planuuid = plan.Planuuid, Model = plan, Tag = plan });
                    }
                    line.Planuuid = plan.Planuuid;
                    line.Planid = plan.PlanId;
                    Set(row, "Planuuid", plan.Planuuid);
                    Set(row, "PlanID", plan.PlanId);
                    Set(row, "PlanId", plan.PlanId);
                    string parent = plan.Planuuid;
                    if (!groupsAreItems)
                    {
                        VGroup group = target.Groupuuid != null ? groups.FirstOrDefault(g => g.Groupuuid == target.Groupuuid) : groups.FirstOrDefault(g => g.Planuuid == plan.Planuuid && g.GroupName == target.GroupName);
                        if (group == null)
                        {
                            group = new VGroup { Groupuuid = MyTools.NewGuid(), Planuuid = plan.Planuuid, PlanID = plan.PlanId, GroupName = target.GroupName, Price = 1, Pause = ShenmaEnum.Status.enable, Tag = ShenmaEnum.OnlineType.Add, CreateTime = DateTime.Now, UpdateTime = DateTime.Now, RepeatTag = MyTools.GetRepeatTag(target.GroupName) };
                            groups.Add(group);
                            result.GroupInsertLines.Add(new BatchHelper { Type = BatchType.GroupInsert, LineNum = i, Planuuid = plan.Planuuid, Groupuuid = group.Groupuuid, Model = group, Tag = group });
                        }
                        line.Groupuuid = group.Groupuuid;
                        line.Groupid = group.GroupID;
                        Set(row, "Groupuuid", group.Groupuuid);
                        Set(row, "GroupID", group.GroupID);
                        parent = group.Groupuuid;
                    }

                    string unique = parent + "\u0001" + text(row);
                    if (!seen.Add(unique))
                    {
                        line.Type = BatchType.CheckError;
                        line.ErrorStr = "与前面的行重复";
                        result.ErrorLines.Add(line);
                        continue;
                    }
                    TView existing = groupsAreItems
                        ? groups.FirstOrDefault(g => g.Planuuid == parent && g.GroupName == text(row)) as TView
                        : held.FirstOrDefault(h => Equals(Get(h, "Groupuuid"), parent) && text(h) == text(row) && !Equals(Get(h, "Tag"), ShenmaEnum.OnlineType.Delete));
                    string keyColumn = ShenmaTables.KeyOf(typeof(TView));
                    if (existing != null)
                    {
                        if (!needReplace)
                        {
                            line.Type = BatchType.CheckError;
                            line.ErrorStr = "已存在";
                            result.ErrorLines.Add(line);
                            continue;
                        }
                        Set(row, keyColumn, Get(existing, keyColumn));
                        string idColumn = keyColumn.Substring(0, keyColumn.Length - 4) + "ID";
                        Set(row, idColumn, Get(existing, idColumn));
                        Set(row, "Tag", Equals(Get(existing, "Tag"), ShenmaEnum.OnlineType.Add) ? ShenmaEnum.OnlineType.Add : ShenmaEnum.OnlineType.Update);
                        Set(row, "CreateTime", Get(existing, "CreateTime"));
                        line.Type = updateType;
                        result.UpdateLines.Add(line);
                    }
                    else
                    {
                        Set(row, keyColumn, MyTools.NewGuid());
                        Set(row, "Tag", ShenmaEnum.OnlineType.Add);
                        Set(row, "CreateTime", DateTime.Now);
                        line.Type = insertType;
                        result.InsertLines.Add(line);
                    }
                    Set(row, "UpdateTime", DateTime.Now);
                    Set(row, "RepeatTag", typeof(TView).GetMethod("GetRepeatTag", Type.EmptyTypes).Invoke(row, null));
                    line.Itemuuid = Convert.ToString(Get(row, keyColumn));
                    line.Model = line.Tag = row;
                }
            }
            return result;
        }

        /// <summary>
        /// Saves the rows of the lines (BatchHelper.Model) on a worker thread: one progress
        /// report per line (State Succeed, Tag the line), then Complete (or Error).
        /// </summary>
        public static void Save(DBKey key, AsyncCallback callback, params List<BatchHelper>[] lists)
        {
            DBKey account = ShenmaTables.AccountKey(key);
            List<BatchHelper> all = lists.Where(l => l != null).SelectMany(l => l).ToList();
            ThreadPool.QueueUserWorkItem(o => SaveNow(account, callback, all));
        }

        public static void SaveNow(DBKey account, AsyncCallback callback, List<BatchHelper> all)
        {
            UpdateAsyncCallbackEvnetResult state = new UpdateAsyncCallbackEvnetResult { Totality = all.Count, State = MyAsyncCallbackModel.StateType.Start };
            try
            {
                if (callback != null) callback(new MyAsyncResult(state));
                foreach (BatchHelper line in all)
                {
                    Write(account, line.Model);
                    state.CurrentNumber++;
                    state.State = MyAsyncCallbackModel.StateType.Succeed;
                    state.Tag = line;
                    if (callback != null) callback(new MyAsyncResult(state));
                }
                state.State = MyAsyncCallbackModel.StateType.Complete;
                state.Tag = null;
                if (callback != null) callback(new MyAsyncResult(state));
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.Bll.Print.Error("批量保存失败", ex);
                state.State = MyAsyncCallbackModel.StateType.Error;
                state.Exception = ex;
                if (callback != null) callback(new MyAsyncResult(state));
            }
        }

        private static void Write(DBKey account, object model)
        {
            if (model is VPlan) BPlan.Table(account).Insert(new[] { (VPlan)model });
            else if (model is VGroup) BGroup.Table(account).Insert(new[] { (VGroup)model });
            else if (model is VKeyWord) BKeyWord.Table(account).Insert(new[] { (VKeyWord)model });
            else if (model is VIdea) BIdea.Table(account).Insert(new[] { (VIdea)model });
            else if (model is VSublink) BSublink.Table(account).Insert(new[] { (VSublink)model });
            else if (model is VPhone) BPhone.Table(account).Insert(new[] { (VPhone)model });
            else if (model is VAPP) BAPP.Table(account).Insert(new[] { (VAPP)model });
        }

        public static string Cell(string[] cells, int index)
        {
            return cells != null && index < cells.Length && cells[index] != null ? cells[index].Trim() : string.Empty;
        }

        public static ShenmaEnum.Status Pause(string text)
        {
            return text != null && text.Contains("暂停") ? ShenmaEnum.Status.Pasue : ShenmaEnum.Status.enable;
        }

        public static string Url(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            return text.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || text.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? text : "http://" + text;
        }

        private static object Get(object row, string name)
        {
            PropertyInfo p = ShenmaTables.Prop(row.GetType(), name);
            return p == null ? null : p.GetValue(row, null);
        }

        private static void Set(object row, string name, object value)
        {
            PropertyInfo p = row.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (p == null || !p.CanWrite) return;
            if (value == null) { if (!p.PropertyType.IsValueType) p.SetValue(row, null, null); return; }
            if (p.PropertyType.IsInstanceOfType(value)) p.SetValue(row, value, null);
            else if (p.PropertyType.IsEnum) p.SetValue(row, Enum.ToObject(p.PropertyType, value), null);
            else p.SetValue(row, Convert.ChangeType(value, p.PropertyType), null);
        }
    }

    public partial class BKeyWord
    {
        /// <summary>Checks keyword lines: 关键词, 匹配模式, 出价, 访问URL, 启用/暂停.</summary>
        public static ShenmaBatchLines KeyWordBatchCheck(DBKey key, List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return ShenmaBatch.Check<VKeyWord>(key, lines, needReplace, targets, false, (c, row) =>
            {
                row.KeyWord = ShenmaBatch.Cell(c, 0);
                if (row.KeyWord.Length == 0) return "关键词不能为空";
                if (row.KeyWord.Length > 40) return "关键词不能超过40个字符";
                string match = ShenmaBatch.Cell(c, 1);
                row.MatchType = match.Contains("精确") ? ShenmaEnum.MatchType.Shenma_MathType_Exacet : match.Contains("短语") ? ShenmaEnum.MatchType.Shenma_MathType_GroupCore : ShenmaEnum.MatchType.Shenma_MathType_Widely;
                double price;
                string p = ShenmaBatch.Cell(c, 2);
                if (p.Length == 0) price = 0.3;
                else if (!double.TryParse(p, out price) || price < 0.01 || price > 999.99) return "出价必须是0.01到999.99之间的数字";
                row.Price = price;
                row.Url = ShenmaBatch.Url(ShenmaBatch.Cell(c, 3));
                row.Pause = ShenmaBatch.Pause(ShenmaBatch.Cell(c, 4));
                return null;
            }, r => r.KeyWord, BatchType.KeywordInsert, BatchType.KeywordUpdate);
        }

        public static void KeyWordBatchSelectSave(DBKey key, List<string> documentList, bool needReplace, List<BatchHelper> insertLines, List<BatchHelper> updateLines, AsyncCallback callback)
        {
            ShenmaBatch.Save(key, callback, insertLines, updateLines);
        }
    }

    public partial class BIdea
    {
        /// <summary>Checks idea lines: 标题, 描述, 访问URL, 显示URL, 启用/暂停.</summary>
        public static ShenmaBatchLines IdeaBatchCheck(DBKey key, List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return ShenmaBatch.Check<VIdea>(key, lines, needReplace, targets, false, (c, row) =>
            {
                row.Title = ShenmaBatch.Cell(c, 0);
                row.Description1 = ShenmaBatch.Cell(c, 1);
                if (row.Title.Length == 0) return "创意标题不能为空";
                if (row.Description1.Length == 0) return "创意描述不能为空";
                row.VisitUrl = ShenmaBatch.Url(ShenmaBatch.Cell(c, 2));
                if (row.VisitUrl.Length == 0) return "访问URL不能为空";
                row.ShowUrl = ShenmaBatch.Cell(c, 3).Replace("https://", "").Replace("http://", "");
                row.Pause = ShenmaBatch.Pause(ShenmaBatch.Cell(c, 4));
                return null;
            }, r => r.Title + "\u0001" + r.Description1, BatchType.InsertIdea, BatchType.UpdateIdea);
        }

        public static void IdeaBatchSelectSave(DBKey key, List<string> documentList, bool needReplace, List<BatchHelper> insertLines, List<BatchHelper> updateLines, AsyncCallback callback)
        {
            ShenmaBatch.Save(key, callback, insertLines, updateLines);
        }

        public static void IdeaBatchContainSave(DBKey key, List<string> documentList, bool needReplace, List<BatchHelper> planLines, List<BatchHelper> groupLines, List<BatchHelper> insertLines, List<BatchHelper> updateLines, AsyncCallback callback)
        {
            ShenmaBatch.Save(key, callback, planLines, groupLines, insertLines, updateLines);
        }
    }

    public partial class BPhone
    {
        /// <summary>Checks phone lines: 电话号码, 启用/暂停, (空), 设备.</summary>
        public static ShenmaBatchLines PhoneBatchCheck(DBKey key, List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return ShenmaBatch.Check<VPhone>(key, lines, needReplace, targets, false, (c, row) => PhoneRow(ShenmaBatch.Cell(c, 0), ShenmaBatch.Cell(c, 1), row),
                r => r.PhoneNum, BatchType.PhoneInsert, BatchType.PhoneUpdate);
        }

        private static string PhoneRow(string number, string pause, VPhone row)
        {
            row.PhoneNum = number;
            if (number.Length == 0) return "电话号码不能为空";
            if (!System.Text.RegularExpressions.Regex.IsMatch(number, @"^[0-9\-]{5,20}$")) return "电话号码格式不正确";
            row.Pause = ShenmaBatch.Pause(pause);
            return null;
        }

        /// <summary>Checks one phone against the rules (the fields given); an empty list when it is right.</summary>
        public static List<string> ToValidate(List<VPhone> phones, List<EPhone> columns, bool checkRepeat, bool checkEmpty)
        {
            List<string> errors = new List<string>();
            foreach (VPhone p in phones ?? new List<VPhone>())
            {
                string e = PhoneRow(p.PhoneNum ?? "", p.Pause == ShenmaEnum.Status.Pasue ? "暂停" : "启用", new VPhone());
                if (e != null) errors.Add(e);
            }
            return errors;
        }

        /// <summary>Adds the phone (one number) to each group given (group uuid to plan uuid).</summary>
        public static void PhoneAdds(DBKey key, Dictionary<string, string> groupPlan, string phone, AsyncCallback callback)
        {
            DBKey account = AccountKey(key);
            List<VPhone> rows = new List<VPhone>();
            foreach (KeyValuePair<string, string> gp in groupPlan ?? new Dictionary<string, string>())
            {
                VGroup g = BGroup.GetViewModel(account, gp.Key);
                rows.Add(new VPhone
                {
                    Phoneuuid = MyTools.NewGuid(),
                    Groupuuid = gp.Key,
                    GroupID = g == null ? 0 : g.GroupID,
                    Planuuid = gp.Value,
                    PlanID = g == null ? 0 : g.PlanID,
                    PhoneNum = phone,
                    Pause = ShenmaEnum.Status.enable,
                    Tag = ShenmaEnum.OnlineType.Add,
                    CreateTime = DateTime.Now,
                    UpdateTime = DateTime.Now,
                    RepeatTag = MyTools.GetRepeatTag(gp.Key, phone)
                });
            }
            RunJob(rows, callback, r =>
            {
                Table(account).Insert(new[] { r });
                return r;
            });
        }

        public static void PhoneBatchSelectSave(DBKey key, List<string> documentList, bool needReplace, List<BatchHelper> insertLines, List<BatchHelper> updateLines, AsyncCallback callback)
        {
            ShenmaBatch.Save(key, callback, insertLines, updateLines);
        }

        public static void PhoneBatchContainSave(DBKey key, List<string> documentList, bool needReplace, List<BatchHelper> planLines, List<BatchHelper> groupLines, List<BatchHelper> insertLines, List<BatchHelper> updateLines, AsyncCallback callback)
        {
            ShenmaBatch.Save(key, callback, planLines, groupLines, insertLines, updateLines);
        }
    }

    public partial class BGroup
    {
        /// <summary>Checks group lines: 推广单元名称, 启用/暂停, 出价, 投放系统.</summary>
        public static ShenmaBatchLines GroupBatchCheck(DBKey key, List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return ShenmaBatch.Check<VGroup>(key, lines, needReplace, targets, true, (c, row) =>
            {
                row.GroupName = ShenmaBatch.Cell(c, 0);
                if (row.GroupName.Length == 0) return "推广单元名称不能为空";
                if (row.GroupName.Length > 30) return "推广单元名称不能超过30个字符";
                row.Pause = ShenmaBatch.Pause(ShenmaBatch.Cell(c, 1));
                double price;
                string p = ShenmaBatch.Cell(c, 2);
                if (p.Length == 0) price = 1;
                else if (!double.TryParse(p, out price) || price < 0.01 || price > 999.99) return "出价必须是0.01到999.99之间的数字";
                row.Price = price;
                string os = ShenmaBatch.Cell(c, 3).ToLowerInvariant();
                bool ios = os.Contains("ios"), android = os.Contains("安卓") || os.Contains("android"), other = os.Contains("其他") || os.Contains("other");
                row.AdPlatformOS = !ios && !android && !other ? ShenmaEnum.AdPlatform.IOS_Android_Other
                    : ios && android && other ? ShenmaEnum.AdPlatform.IOS_Android_Other
                    : ios && android ? ShenmaEnum.AdPlatform.IOS_Android : ios && other ? ShenmaEnum.AdPlatform.IOS_Other
                    : android && other ? ShenmaEnum.AdPlatform.Android_Other : ios ? ShenmaEnum.AdPlatform.IOS : android ? ShenmaEnum.AdPlatform.Android : ShenmaEnum.AdPlatform.Other;
                return null;
            }, r => r.GroupName, BatchType.GroupInsert, BatchType.GroupUpdate);
        }

        public static void GroupBatchSelectSave(DBKey key, List<string> documentList, List<BatchHelper> insertLines, List<BatchHelper> updateLines, AsyncCallback callback)
        {
            ShenmaBatch.Save(key, callback, insertLines, updateLines);
        }

        public static void GroupBatchContainSave(DBKey key, List<string> documentList, List<BatchHelper> planLines, List<BatchHelper> insertLines, List<BatchHelper> updateLines, AsyncCallback callback)
        {
            ShenmaBatch.Save(key, callback, planLines, insertLines, updateLines);
        }
    }
}

namespace Pro.Bll.Shenma
{
    public partial class BSublink
    {
        /// <summary>Checks sublink lines: 子链一名称, 子链一URL ... 子链五URL (the cells after the names).</summary>
        public static ShenmaBatchLines SublinkBatchCheck(DBKey key, List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return ShenmaBatch.Check<VSublink>(key, lines, needReplace, targets, false, (c, row) =>
            {
                string[] d = new string[5], u = new string[5];
                for (int i = 0; i < 5; i++)
                {
                    d[i] = ShenmaBatch.Cell(c, i * 2);
                    u[i] = ShenmaBatch.Url(ShenmaBatch.Cell(c, i * 2 + 1));
                }
                if (d[0].Length == 0 || u[0].Length == 0) return "至少需要一个子链名称和URL";
                row.Description1 = d[0]; row.DescriptionUrl1 = u[0];
                row.Description2 = d[1]; row.DescriptionUrl2 = u[1];
                row.Description3 = d[2]; row.DescriptionUrl3 = u[2];
                row.Description4 = d[3]; row.DescriptionUrl4 = u[3];
                row.Description5 = d[4]; row.DescriptionUrl5 = u[4];
                row.Pause = ShenmaEnum.Status.enable;
                return null;
            }, r => r.Description1 + "\u0001" + r.DescriptionUrl1, BatchType.InsertSublink, BatchType.UpdateSublink);
        }

        public static void SublinkBatchSelectSave(DBKey key, List<string> documentList, bool needReplace, List<BatchHelper> insertLines, List<BatchHelper> updateLines, AsyncCallback callback)
        {
            ShenmaBatch.Save(key, callback, insertLines, updateLines);
        }

        public static void SublinkBatchContainSave(DBKey key, List<string> documentList, bool needReplace, List<BatchHelper> planLines, List<BatchHelper> groupLines, List<BatchHelper> insertLines, List<BatchHelper> updateLines, AsyncCallback callback)
        {
            ShenmaBatch.Save(key, callback, planLines, groupLines, insertLines, updateLines);
        }
    }
}
