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
    /// 账户的计划/推广组树：载入账户的计划与推广组，给出勾选与未勾选的计划，改计划的推广状态。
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

        private IEnumerable<AccountTreeNode> Plans()
        {
            return Nodes.Where(n => n.NodeType == TreeViewItemType.Plan);
        }

        /// <summary>
        /// 树中的计划分为未勾选的（notChecked）与勾选的（checkedPlans）两组，两组都填。
        /// isSelectCheck 为调用方要用哪一组（true 勾选的）；两组总是都给出。
        /// </summary>
        public void GetSelectPlans(out List<long> notChecked, out List<long> checkedPlans, bool isSelectCheck)
        {
            notChecked = Plans().Where(n => n.IsCheck != true).Select(n => n.Id).Distinct().ToList();
            checkedPlans = Plans().Where(n => n.IsCheck == true).Select(n => n.Id).Distinct().ToList();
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
