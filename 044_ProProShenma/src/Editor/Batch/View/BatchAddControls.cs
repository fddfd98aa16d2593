using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProShenma.CommonClass;

namespace Pro.ProShenma.Editor.Batch.View
{
    /// <summary>
    /// The choices of the paste step: add to the groups ticked in the tree (IsSelect) or to the
    /// plans and groups the lines name; replace rows that exist (NeedReplace).
    /// </summary>
    public class BatchAddModel
    {
        public bool IsSelect { get; set; }
        public bool NeedReplace { get; set; }
    }

    /// <summary>
    /// The paste step of the batch window: a text box of one row per line, the tree of plans
    /// (and groups) to add to, and "下一步", which checks the lines (see ShenmaBatch) and hands
    /// the classed lines to the check step (ValidateEvent).
    /// </summary>
    public abstract class BatchAddBase : UserControl
    {
        private readonly TextBox text = new TextBox { AcceptsReturn = true, AcceptsTab = true, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, MinHeight = 220 };
        private readonly RadioButton selectMode = new RadioButton { Content = "添加到下面勾选的单元", Margin = new Thickness(0, 0, 12, 0) };
        private readonly RadioButton containMode = new RadioButton { Content = "内容中包含推广计划和推广单元名称" };
        private readonly CheckBox replace = new CheckBox { Content = "覆盖已存在的内容", Margin = new Thickness(0, 4, 0, 4) };
        private readonly TreeView tree = new TreeView { MinHeight = 160 };
        private readonly List<MyTreeViewItem> roots = new List<MyTreeViewItem>();
        private readonly bool groupsAreItems;

        public DBKey mKey;
        public List<string> DocumentList = new List<string>();
        public List<BatchHelper> ErrorLines = new List<BatchHelper>();
        public List<BatchHelper> PlanInsertLines = new List<BatchHelper>();
        public List<BatchHelper> GroupInsertLines = new List<BatchHelper>();
        public BatchAddModel model = new BatchAddModel();
        public Action ValidateEvent;

        /// <summary>The rows checked and their kind's insert / update lines.</summary>
        protected List<BatchHelper> ItemInsertLines = new List<BatchHelper>();
        protected List<BatchHelper> ItemUpdateLines = new List<BatchHelper>();

        /// <summary>The ticked targets, in the order the lines were checked against them.</summary>
        protected List<MyTreeViewItem> SelectedTargets = new List<MyTreeViewItem>();

        protected BatchAddBase(DBKey key, string planUuid, string groupUuid, string textValues, string columnsHint, bool groupsAreItems)
        {
            mKey = key;
            this.groupsAreItems = groupsAreItems;
            if (groupsAreItems) containMode.Content = "内容中包含推广计划名称";
            text.Text = textValues ?? "";
            StackPanel top = new StackPanel();
            top.Children.Add(new TextBlock { Text = "每行一条，列之间用Tab或逗号分隔：" + columnsHint, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 4) });
            StackPanel modes = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 4, 0, 4) };
            modes.Children.Add(selectMode);
            modes.Children.Add(containMode);
            Button next = new Button { Content = "下一步", Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            next.Click += (s, e) => Validate();
            DockPanel root = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(top, Dock.Top);
            DockPanel.SetDock(next, Dock.Bottom);
            root.Children.Add(top);
            root.Children.Add(next);
            StackPanel body = new StackPanel();
            body.Children.Add(text);
            body.Children.Add(modes);
            body.Children.Add(replace);
            body.Children.Add(tree);
            root.Children.Add(body);
            Content = root;
            BuildTree(planUuid, groupUuid);
            selectMode.IsChecked = roots.Any(r => r.IsChecked != false);
            containMode.IsChecked = selectMode.IsChecked != true;
        }

        private void BuildTree(string planUuid, string groupUuid)
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Mode = BindingMode.TwoWay });
            panel.AppendChild(check);
            FrameworkElementFactory name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetBinding(TextBlock.TextProperty, new Binding("Header"));
            panel.AppendChild(name);
            tree.ItemTemplate = new HierarchicalDataTemplate { ItemsSource = new Binding("ItemsSource"), VisualTree = panel };
            if (mKey == null) return;
            foreach (MPlan plan in BPlan.GetTreePlans(mKey))
            {
                MyTreeViewItem p = new MyTreeViewItem { Header = plan.PlanName, Uid = plan.Planuuid, ItemId = plan.PlanId, DBKey = mKey, ItemType = TreeItemType.Plan };
                if (!groupsAreItems)
                {
                    List<MyTreeViewItem> children = BGroup.GetSubChildAddTreeGroups(mKey, plan.Planuuid)
                        .Select(g => new MyTreeViewItem { Header = g.GroupName, Uid = g.Groupuuid, ItemId = g.GroupID, DBKey = mKey, ItemType = TreeItemType.Group }).ToList();
                    p.ItemsSource = children;
                    foreach (MyTreeViewItem c in children) if (c.Uid == groupUuid) { c.IsChecked = true; p.IsExpanded = true; }
                }
                else if (plan.Planuuid == planUuid) p.IsChecked = true;
                roots.Add(p);
            }
            tree.ItemsSource = roots;
        }

        /// <summary>Checks the lines of the kind against the targets (none: the lines name them).</summary>
        protected abstract ShenmaBatchLines Check(List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets);

        private void Validate()
        {
            DocumentList = (text.Text ?? "").Replace("\r", "").Split('\n').Where(l => l.Trim().Length > 0).ToList();
            if (DocumentList.Count == 0)
            {
                MelriRio.MessageDialog.Show("请输入要添加的内容", "提示信息", MessageBoxButton.OK);
                return;
            }
            model.IsSelect = selectMode.IsChecked == true;
            model.NeedReplace = replace.IsChecked == true;
            SelectedTargets = new List<MyTreeViewItem>();
            List<ShenmaBatchTarget> targets = new List<ShenmaBatchTarget>();
            if (model.IsSelect)
            {
                foreach (MyTreeViewItem p in roots)
                {
                    if (groupsAreItems)
                    {
                        if (p.IsChecked != true) continue;
                        SelectedTargets.Add(p);
                        targets.Add(new ShenmaBatchTarget { Planuuid = p.Uid, PlanId = p.ItemId, PlanName = Convert.ToString(p.Header) });
                    }
                    else
                    {
                        foreach (MyTreeViewItem g in p.Items.Where(g => g.IsChecked == true))
                        {
                            SelectedTargets.Add(g);
                            targets.Add(new ShenmaBatchTarget { Planuuid = p.Uid, PlanId = p.ItemId, PlanName = Convert.ToString(p.Header), Groupuuid = g.Uid, GroupId = g.ItemId, GroupName = Convert.ToString(g.Header) });
                        }
                    }
                }
                if (targets.Count == 0)
                {
                    MelriRio.MessageDialog.Show(groupsAreItems ? "请勾选推广计划" : "请勾选推广单元", "提示信息", MessageBoxButton.OK);
                    return;
                }
            }
            ShenmaBatchLines result = Check(DocumentList, model.NeedReplace, model.IsSelect ? targets : null);
            ErrorLines = result.ErrorLines;
            PlanInsertLines = result.PlanInsertLines;
            GroupInsertLines = result.GroupInsertLines;
            ItemInsertLines = result.InsertLines;
            ItemUpdateLines = result.UpdateLines;
            Taken(result);
            if (ValidateEvent != null) ValidateEvent();
        }

        /// <summary>Hands the classed lines to the kind's fields.</summary>
        protected virtual void Taken(ShenmaBatchLines result)
        {
        }
    }

    /// <summary>The paste step for groups (to plans): 推广单元名称, 启用/暂停, 出价, 投放系统.</summary>
    public class GroupBatchAdd : BatchAddBase
    {
        public List<BatchHelper> GroupUpdateLines = new List<BatchHelper>();
        public List<MyTreeViewItem> selectedPlanTreeItems = new List<MyTreeViewItem>();

        public GroupBatchAdd(DBKey key, string planUuid, string textValues)
            : base(key, planUuid, null, textValues, "[推广计划名称,] 推广单元名称, 启用/暂停, 出价, 投放系统", true)
        {
        }

        protected override ShenmaBatchLines Check(List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return BGroup.GroupBatchCheck(mKey, lines, needReplace, targets);
        }

        protected override void Taken(ShenmaBatchLines result)
        {
            GroupInsertLines = ItemInsertLines;
            GroupUpdateLines = ItemUpdateLines;
            selectedPlanTreeItems = SelectedTargets;
        }
    }

    /// <summary>The paste step for ideas: 标题, 描述, 访问URL, 显示URL, 启用/暂停.</summary>
    public class IdeaBatchAdd : BatchAddBase
    {
        public List<BatchHelper> IdeaInsertLines = new List<BatchHelper>();
        public List<BatchHelper> IdeaUpdateLines = new List<BatchHelper>();
        public List<MyTreeViewItem> selectedGroupTreeItems = new List<MyTreeViewItem>();

        public IdeaBatchAdd(DBKey key, string planUuid, string groupUuid, string textValues)
            : base(key, planUuid, groupUuid, textValues, "[推广计划名称, 推广单元名称,] 创意标题, 创意描述, 访问URL, 显示URL, 启用/暂停", false)
        {
        }

        protected override ShenmaBatchLines Check(List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return BIdea.IdeaBatchCheck(mKey, lines, needReplace, targets);
        }

        protected override void Taken(ShenmaBatchLines result)
        {
            IdeaInsertLines = ItemInsertLines;
            IdeaUpdateLines = ItemUpdateLines;
            selectedGroupTreeItems = SelectedTargets;
        }
    }

    /// <summary>The paste step for sublinks: 子链一名称, 子链一URL ... 子链五URL.</summary>
    public class SublinkBatchAdd : BatchAddBase
    {
        public List<BatchHelper> SublinkInsertLines = new List<BatchHelper>();
        public List<BatchHelper> SublinkUpdateLines = new List<BatchHelper>();
        public List<MyTreeViewItem> selectedGroupTreeItems = new List<MyTreeViewItem>();

        public SublinkBatchAdd(DBKey key, string planUuid, string groupUuid, string textValues)
            : base(key, planUuid, groupUuid, textValues, "[推广计划名称, 推广单元名称,] 子链一名称, 子链一URL, …, 子链五名称, 子链五URL", false)
        {
        }

        protected override ShenmaBatchLines Check(List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return BSublink.SublinkBatchCheck(mKey, lines, needReplace, targets);
        }

        protected override void Taken(ShenmaBatchLines result)
        {
            SublinkInsertLines = ItemInsertLines;
            SublinkUpdateLines = ItemUpdateLines;
            selectedGroupTreeItems = SelectedTargets;
        }
    }

    /// <summary>The paste step for phones: 电话号码, 启用/暂停.</summary>
    public class PhoneBatchAdd : BatchAddBase
    {
        public List<BatchHelper> PhoneInsertLines = new List<BatchHelper>();
        public List<BatchHelper> PhoneUpdateLines = new List<BatchHelper>();
        public List<MyTreeViewItem> selectedGroupTreeItems = new List<MyTreeViewItem>();

        public PhoneBatchAdd(DBKey key, string planUuid, string groupUuid, string textValues)
            : base(key, planUuid, groupUuid, textValues, "[推广计划名称, 推广单元名称,] 电话号码, 启用/暂停", false)
        {
        }

        protected override ShenmaBatchLines Check(List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return BPhone.PhoneBatchCheck(mKey, lines, needReplace, targets);
        }

        protected override void Taken(ShenmaBatchLines result)
        {
            PhoneInsertLines = ItemInsertLines;
            PhoneUpdateLines = ItemUpdateLines;
            selectedGroupTreeItems = SelectedTargets;
        }
    }

    /// <summary>The paste step for keywords: 关键词, 匹配模式, 出价, 访问URL, 启用/暂停.</summary>
    public class KeywordBatchAdd : BatchAddBase
    {
        public List<BatchHelper> KeywordInsertLines = new List<BatchHelper>();
        public List<BatchHelper> KeywordUpdateLines = new List<BatchHelper>();
        public List<MyTreeViewItem> selectedGroupTreeItems = new List<MyTreeViewItem>();

        public KeywordBatchAdd(DBKey key, string planUuid, string groupUuid, string textValues)
            : base(key, planUuid, groupUuid, textValues, "[推广计划名称, 推广单元名称,] 关键词, 匹配模式, 出价, 访问URL, 启用/暂停", false)
        {
        }

        protected override ShenmaBatchLines Check(List<string> lines, bool needReplace, List<ShenmaBatchTarget> targets)
        {
            return BKeyWord.KeyWordBatchCheck(mKey, lines, needReplace, targets);
        }

        protected override void Taken(ShenmaBatchLines result)
        {
            KeywordInsertLines = ItemInsertLines;
            KeywordUpdateLines = ItemUpdateLines;
            selectedGroupTreeItems = SelectedTargets;
        }
    }
}
