using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Controls.GridTreeView;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 账户树的一个节点：计划或推广组，可勾选，显示是否在推广。
    /// </summary>
    public class AccountTreeNode : TreeViewItemEx
    {
        private bool online = true;

        public TreeViewItemType NodeType { get; set; }

        public long PlanId { get; set; }

        /// <summary>在推广（未暂停）。</summary>
        public bool Online { get { return online; } set { Set(ref online, value); } }
    }

    /// <summary>
    /// 账户的计划/推广组树：载入账户的计划与推广组，给出勾选的计划与推广组，改计划的推广状态。
    /// </summary>
    public class TreeViewHelper
    {
        /// <summary>树的节点（计划，推广组在计划的 Items 中）。</summary>
        public ObservableCollection<AccountTreeNode> Nodes { get; } = new ObservableCollection<AccountTreeNode>();

        public DBKey TreeKey { get; private set; }

        /// <summary>读出账户的计划与推广组。</summary>
        public void Load(DBKey key)
        {
            TreeKey = key;
            List<MPlan> plans = BPlanBase.GetList(key) ?? new List<MPlan>();
            List<MGroup> groups = BGroupBase.GetList(key) ?? new List<MGroup>();
            List<AccountTreeNode> nodes = new List<AccountTreeNode>();
            foreach (MPlan plan in plans.OrderBy(p => p.PlanName))
            {
                AccountTreeNode node = new AccountTreeNode { Id = plan.PlanId, PlanId = plan.PlanId, Header = plan.PlanName, NodeType = TreeViewItemType.Plan, Online = plan.Pause != (int)Pro.BidQH360.Enum.QH360Enum.PauseStatus.Pause };
                foreach (MGroup group in groups.Where(g => g.PlanID == plan.PlanId).OrderBy(g => g.GroupName))
                    node.Items.Add(new AccountTreeNode { Id = group.GroupID, PlanId = plan.PlanId, Header = group.GroupName, NodeType = TreeViewItemType.Group, Online = group.Pause != (int)Pro.BidQH360.Enum.QH360Enum.PauseStatus.Pause, ParentItem = node });
                nodes.Add(node);
            }
            Run(() =>
            {
                Nodes.Clear();
                foreach (AccountTreeNode node in nodes) Nodes.Add(node);
            });
        }

        /// <summary>清空树。</summary>
        public void Clear()
        {
            TreeKey = null;
            Run(() => Nodes.Clear());
        }

        private static void Run(Action action)
        {
            if (System.Windows.Application.Current != null) System.Windows.Application.Current.Dispatcher.Invoke(action); else action();
        }

        private IEnumerable<AccountTreeNode> All()
        {
            foreach (AccountTreeNode plan in Nodes)
            {
                yield return plan;
                foreach (AccountTreeNode group in plan.Items.OfType<AccountTreeNode>()) yield return group;
            }
        }

        /// <summary>
        /// 勾选的计划与推广组（先计划，后推广组：页面的 GetSelectedPlanIds 按 byGroup 取第二个或第一个）。byGroup 为 true 时推广组为勾选的推广组，
        /// 计划为它们所在的计划；否则计划为勾选的计划，推广组为勾选计划下的全部推广组与另外勾选的推广组。
        /// </summary>
        public void GetSelectPlans(out List<long> planIds, out List<long> groupIds, bool byGroup)
        {
            List<AccountTreeNode> checkedNodes = All().Where(n => n.IsCheck == true).ToList();
            if (byGroup)
            {
                groupIds = checkedNodes.Where(n => n.NodeType == TreeViewItemType.Group).Select(n => n.Id).Distinct().ToList();
                planIds = checkedNodes.Where(n => n.NodeType == TreeViewItemType.Group).Select(n => n.PlanId).Distinct().ToList();
                return;
            }
            planIds = checkedNodes.Where(n => n.NodeType == TreeViewItemType.Plan).Select(n => n.Id).Distinct().ToList();
            HashSet<long> plans = new HashSet<long>(planIds);
            groupIds = All().Where(n => n.NodeType == TreeViewItemType.Group && (n.IsCheck == true || plans.Contains(n.PlanId))).Select(n => n.Id).Distinct().ToList();
        }

        /// <summary>改计划（或推广组）节点的暂停状态（pause 为 true 即暂停）。</summary>
        public void UpdatePause(long id, bool pause)
        {
            foreach (AccountTreeNode plan in Nodes)
            {
                if (plan.Id == id) plan.Online = !pause;
                foreach (AccountTreeNode group in plan.Items.OfType<AccountTreeNode>().Where(g => g.Id == id)) group.Online = !pause;
            }
        }
    }
}
