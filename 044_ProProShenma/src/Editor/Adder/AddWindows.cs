using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProShenma.CommonClass;

namespace Pro.ProShenma.Editor.Adder
{
    /// <summary>
    /// The add window of one kind of row under a group: the plan and group to add to (chosen
    /// from the account's plans and groups, the given ones preselected) and the row's text
    /// fields. OK stores a new row (to be uploaded) and refreshes the grid of the kind.
    /// </summary>
    public abstract class RowAddWindow<TView> : FormWindow where TView : class, new()
    {
        private readonly DBKey key;
        private readonly ComboBox plans = new ComboBox { DisplayMemberPath = "Text" };
        private readonly ComboBox groups = new ComboBox { DisplayMemberPath = "Text" };
        private readonly List<Tuple<PropertyInfo, TextBox>> inputs = new List<Tuple<PropertyInfo, TextBox>>();

        protected RowAddWindow(string title, DBKey key, string planuuid, string groupuuid, params string[] fields)
            : base(title)
        {
            this.key = key;
            AddField("推广计划：", plans);
            AddField("推广单元：", groups);
            plans.ItemsSource = BPlan.GetPlanComboBoxSource(key);
            plans.SelectionChanged += (s, e) => LoadGroups(null);
            plans.SelectedItem = ((List<MyItem>)plans.ItemsSource).FirstOrDefault(p => Equals(p.Value, planuuid));
            LoadGroups(groupuuid);
            foreach (string spec in fields)
            {
                string[] parts = spec.Split('|');
                PropertyInfo p = typeof(TView).GetProperty(parts[0]);
                if (p == null || !p.CanWrite) continue;
                inputs.Add(Tuple.Create(p, AddText(parts.Length > 1 ? parts[1] : parts[0])));
            }
        }

        protected DBKey Key { get { return key; } }

        private void LoadGroups(string groupuuid)
        {
            MyItem plan = plans.SelectedItem as MyItem;
            List<MyItem> source = plan == null ? new List<MyItem>() : BGroup.GetSubChildAddTreeGroups(key, Convert.ToString(plan.Value))
                .Select(g => new MyItem { Text = g.GroupName, Value = g.Groupuuid, Id = g.GroupID }).ToList();
            groups.ItemsSource = source;
            groups.SelectedItem = source.FirstOrDefault(g => Equals(g.Value, groupuuid)) ?? source.FirstOrDefault();
        }

        /// <summary>Checks a filled row; the reason it is refused, or null.</summary>
        protected virtual string Check(TView row)
        {
            return null;
        }

        /// <summary>The text of the row that must be unique in its group.</summary>
        protected abstract string TextOf(TView row);

        protected override string Accept()
        {
            MyItem plan = plans.SelectedItem as MyItem;
            MyItem group = groups.SelectedItem as MyItem;
            if (plan == null) return "请选择一个推广计划";
            if (group == null) return "请选择一个推广单元";
            TView row = new TView();
            foreach (Tuple<PropertyInfo, TextBox> input in inputs)
            {
                string text = (input.Item2.Text ?? "").Trim();
                Type t = input.Item1.PropertyType;
                if (t == typeof(string)) input.Item1.SetValue(row, text, null);
                else if (t == typeof(double))
                {
                    double d;
                    if (!double.TryParse(text, out d)) return "请输入正确的数字";
                    input.Item1.SetValue(row, d, null);
                }
            }
            string problem = Check(row) ?? RowAdder.Store(key, row, plan, group, TextOf);
            if (problem != null) return problem;
            Manager.MainManager.FreshDisplay(key, KindOf(), ShenmaGlobal.FilterArgs, true);
            return null;
        }

        protected abstract DataType KindOf();
    }

    /// <summary>
    /// The store of an add window: a filled row goes into the plan and group chosen, unless its
    /// text is in that group already, as a new row (to be uploaded).
    /// </summary>
    public static class RowAdder
    {
        /// <summary>Stores the row; the reason it is refused, or null.</summary>
        public static string Store<TView>(DBKey key, TView row, MyItem plan, MyItem group, Func<TView, string> textOf) where TView : class, new()
        {
            Set(row, "Planuuid", plan.Value);
            Set(row, "PlanID", plan.Id);
            Set(row, "Groupuuid", group.Value);
            Set(row, "GroupID", group.Id);
            string keyColumn = ShenmaTables.KeyOf(typeof(TView));
            var table = ShenmaTables.TableOf<TView>(key);
            if (table.GetList(new List<SqlWhere> { new SqlWhere { ColumnName = "Groupuuid", Search = SearchSign.Equal, Value = group.Value } }, null)
                .Any(r => textOf(r) == textOf(row) && !Equals(Get(r, "Tag"), ShenmaEnum.OnlineType.Delete)))
                return "该推广单元中已存在相同的内容";
            Set(row, keyColumn, MyTools.NewGuid());
            Set(row, "Tag", ShenmaEnum.OnlineType.Add);
            Set(row, "Pause", ShenmaEnum.Status.enable);
            Set(row, "CreateTime", DateTime.Now);
            Set(row, "UpdateTime", DateTime.Now);
            Set(row, "RepeatTag", typeof(TView).GetMethod("GetRepeatTag", Type.EmptyTypes).Invoke(row, null));
            table.Insert(new[] { row });
            return null;
        }

        /// <summary>The column of the name, whatever its case (the product rows say PlanUUid, GroupUUid).</summary>
        private static object Get(object row, string name)
        {
            PropertyInfo p = ShenmaTables.Prop(row.GetType(), name);
            return p == null ? null : p.GetValue(row, null);
        }

        private static void Set(object row, string name, object value)
        {
            PropertyInfo p = ShenmaTables.Prop(row.GetType(), name);
            if (p == null || !p.CanWrite || value == null) return;
            p.SetValue(row, p.PropertyType.IsEnum ? Enum.ToObject(p.PropertyType, value) : Convert.ChangeType(value, p.PropertyType), null);
        }
    }

    public class KeywordAddDefault : RowAddWindow<VKeyWord>
    {
        public KeywordAddDefault(DBKey key, string planuuid, string groupuuid)
            : base("添加关键词", key, planuuid, groupuuid, "KeyWord|关键词：", "Price|出价：", "Url|访问URL：")
        {
        }

        protected override string TextOf(VKeyWord row) { return row.KeyWord; }
        protected override DataType KindOf() { return DataType.KeyWord; }

        protected override string Check(VKeyWord row)
        {
            if (string.IsNullOrEmpty(row.KeyWord)) return "关键词不能为空";
            if (row.KeyWord.Length > 40) return "关键词不能超过40个字符";
            if (row.Price < 0.01 || row.Price > 999.99) return "出价必须在0.01到999.99之间";
            row.MatchType = ShenmaEnum.MatchType.Shenma_MathType_Exacet;
            return null;
        }
    }

    /// <summary>The keyword window shown after a group is added.</summary>
    public class KeywordAdd : KeywordAddDefault
    {
        public KeywordAdd(DBKey key, string planuuid, string groupuuid) : base(key, planuuid, groupuuid)
        {
        }
    }

    public class IdeaAddDefault : RowAddWindow<VIdea>
    {
        public IdeaAddDefault(DBKey key, string planuuid, string groupuuid)
            : base("添加创意", key, planuuid, groupuuid, "Title|标题：", "Description1|描述：", "VisitUrl|访问URL：", "ShowUrl|显示URL：")
        {
        }

        protected override string TextOf(VIdea row) { return row.Title + "\u0001" + row.Description1; }
        protected override DataType KindOf() { return DataType.Idea; }

        protected override string Check(VIdea row)
        {
            if (string.IsNullOrEmpty(row.Title)) return "标题不能为空";
            if (string.IsNullOrEmpty(row.Description1)) return "描述不能为空";
            if (string.IsNullOrEmpty(row.VisitUrl)) return "访问URL不能为空";
            return null;
        }
    }

    public class SublinkAddDefault : RowAddWindow<VSublink>
    {
        public SublinkAddDefault(DBKey key, string planuuid, string groupuuid)
            : base("添加子链", key, planuuid, groupuuid, "Description1|子链一名称：", "DescriptionUrl1|子链一URL：", "Description2|子链二名称：", "DescriptionUrl2|子链二URL：",
                "Description3|子链三名称：", "DescriptionUrl3|子链三URL：", "Description4|子链四名称：", "DescriptionUrl4|子链四URL：")
        {
        }

        protected override string TextOf(VSublink row) { return row.Description1 + "\u0001" + row.DescriptionUrl1; }
        protected override DataType KindOf() { return DataType.Sublink; }

        protected override string Check(VSublink row)
        {
            return string.IsNullOrEmpty(row.Description1) || string.IsNullOrEmpty(row.DescriptionUrl1) ? "至少需要一个子链名称和URL" : null;
        }
    }

    public class PhoneAddDefault : RowAddWindow<VPhone>
    {
        public PhoneAddDefault(DBKey key, string planuuid, string groupuuid)
            : base("添加电话", key, planuuid, groupuuid, "PhoneNum|电话号码：")
        {
        }

        protected override string TextOf(VPhone row) { return row.PhoneNum; }
        protected override DataType KindOf() { return DataType.Phone; }

        protected override string Check(VPhone row)
        {
            List<string> errors = BPhone.ToValidate(new List<VPhone> { row }, new List<EPhone> { EPhone.PhoneNum }, false, true);
            return errors.Count > 0 ? errors[0] : null;
        }
    }

    public class AppAdd : RowAddWindow<VAPP>
    {
        public AppAdd(DBKey key, string planuuid, string groupuuid)
            : base("添加APP推广", key, planuuid, groupuuid, "APPName|APP名称：")
        {
        }

        protected override string TextOf(VAPP row) { return row.APPName; }
        protected override DataType KindOf() { return DataType.APP; }
        protected override string Check(VAPP row) { return string.IsNullOrEmpty(row.APPName) ? "APP名称不能为空" : null; }
    }

    public class AppAddNew : AppAdd
    {
        public AppAddNew(DBKey key, string planuuid, string groupuuid) : base(key, planuuid, groupuuid)
        {
        }
    }

    public class AdvancedAPPAdd : RowAddWindow<VAdvancedAPP>
    {
        public AdvancedAPPAdd(DBKey key, string planuuid, string groupuuid)
            : base("添加应用下载创意", key, planuuid, groupuuid, "APPName|APP名称：", "Title|标题：", "Description|描述：")
        {
        }

        protected override string TextOf(VAdvancedAPP row) { return row.APPName; }
        protected override DataType KindOf() { return DataType.AdvancedAPP; }
        protected override string Check(VAdvancedAPP row) { return string.IsNullOrEmpty(row.APPName) ? "APP名称不能为空" : null; }
    }

    public class AdvancedAPPAddNew : AdvancedAPPAdd
    {
        public AdvancedAPPAddNew(DBKey key, string planuuid, string groupuuid) : base(key, planuuid, groupuuid)
        {
        }
    }

    public class AdvancedCssAdd : RowAddWindow<VAdvancedCss>
    {
        public AdvancedCssAdd(DBKey key, string planuuid, string groupuuid)
            : base("添加图文创意", key, planuuid, groupuuid, "Title|标题：", "Description1|描述一：", "Description2|描述二：")
        {
        }

        protected override string TextOf(VAdvancedCss row) { return row.Title; }
        protected override DataType KindOf() { return DataType.AdvancedCss; }
        protected override string Check(VAdvancedCss row) { return string.IsNullOrEmpty(row.Title) ? "标题不能为空" : null; }
    }

    public class AdvancedGoldenAdd : RowAddWindow<VAdvancedGolden>
    {
        public AdvancedGoldenAdd(DBKey key, string planuuid, string groupuuid)
            : base("添加幻灯片创意", key, planuuid, groupuuid, "Title|标题：", "Description|描述：")
        {
        }

        protected override string TextOf(VAdvancedGolden row) { return Convert.ToString(typeof(VAdvancedGolden).GetProperty("Title") == null ? null : typeof(VAdvancedGolden).GetProperty("Title").GetValue(row, null)); }
        protected override DataType KindOf() { return DataType.AdvancedGolden; }
    }

    public class AdvancedImgLinkAdd : RowAddWindow<VAdvancedImgLink>
    {
        public AdvancedImgLinkAdd(DBKey key, string planuuid, string groupuuid)
            : base("添加图片链接创意", key, planuuid, groupuuid, "Title|标题：", "Description|描述：")
        {
        }

        protected override string TextOf(VAdvancedImgLink row) { return Convert.ToString(typeof(VAdvancedImgLink).GetProperty("Title") == null ? null : typeof(VAdvancedImgLink).GetProperty("Title").GetValue(row, null)); }
        protected override DataType KindOf() { return DataType.AdvancedImgLink; }
    }

    public class AdvancedProductsAdd : RowAddWindow<VProducts>
    {
        public AdvancedProductsAdd(DBKey key, string planuuid, string groupuuid)
            : base("添加高级样式", key, planuuid, groupuuid, "Content|内容：")
        {
        }

        protected override string TextOf(VProducts row) { return row.Content; }
        protected override DataType KindOf() { return DataType.Products; }
    }
}

namespace Pro.ProShenma.Editor.Adder.View
{
    /// <summary>
    /// The add window of a plan: its name and budget; OK stores a new plan (to be uploaded) and
    /// puts it in the tree.
    /// </summary>
    public class PlanAdd : FormWindow
    {
        private readonly DBKey key;
        private readonly TextBox name;
        private readonly TextBox budget;

        public PlanAdd(DBKey key) : base("添加推广计划")
        {
            this.key = key;
            name = AddText("推广计划名称：");
            budget = AddText("每日预算(元)：", "0");
            AddNote("预算为0表示不限。");
        }

        protected override string Accept()
        {
            string planName = (name.Text ?? "").Trim();
            if (planName.Length == 0) return "推广计划名称不能为空";
            if (planName.Length > 30) return "推广计划名称不能超过30个字符";
            double value;
            if (!double.TryParse(budget.Text, out value) || value < 0) return "请输入正确的预算";
            if (BPlan.GetTreePlans(key).Any(p => p.PlanName == planName)) return "推广计划名称已存在";
            VPlan plan = new VPlan { Planuuid = MyTools.NewGuid(), PlanName = planName, Budget = value, Pause = ShenmaEnum.Status.enable, Tag = ShenmaEnum.OnlineType.Add, CreateTime = DateTime.Now, UpdateTime = DateTime.Now, RepeatTag = MyTools.GetRepeatTag(planName) };
            if (ShenmaGlobal.CurrentAccount != null)
            {
                plan.Accountuuid = ShenmaGlobal.CurrentAccount.Accountuuid;
                plan.AccountID = ShenmaGlobal.CurrentAccount.AccountID;
            }
            BPlan.Table(key).Insert(new[] { plan });
            Manager.TreeViewManager.AddPlan(key, plan, BPlan.GetPlanChildren, BPlan.SetPlanFlag);
            Manager.MainManager.FreshDisplay(key, DataType.Plan, ShenmaGlobal.FilterArgs, true);
            return null;
        }
    }
}
