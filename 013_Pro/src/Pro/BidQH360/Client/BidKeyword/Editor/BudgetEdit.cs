using System.Collections.Generic;
using System.Windows.Controls;
using BidSync;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.Common;
using DialogLayout = Pro.BidShenma.Client.BidKeyword.Editor.DialogLayout;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 限额的输入：大于 0 的金额，交给限额任务（BidUpdater.StartBudgetUpdate：不给计划时改账户限额）。
    /// </summary>
    public abstract class BudgetEditBase : PopupWindow
    {
        protected void Build(DBKey key, List<long> planIds, string title)
        {
            TextBox budget = new TextBox();
            TextBlock error = null;
            error = DialogLayout.Build(this, title, () =>
            {
                double value = MyConvert.ToDouble(budget.Text, -1);
                if (value <= 0)
                {
                    error.Text = "请输入大于 0 的限额";
                    return false;
                }
                return new BidUpdater(key, new List<long>()).StartBudgetUpdate(MyConvert.ToLong(key.Key), planIds, value, title);
            }, DialogLayout.Row("每日限额(元)", budget));
        }
    }

    /// <summary>账户限额调整。</summary>
    public class AccountBudgetEdit : BudgetEditBase
    {
        public AccountBudgetEdit(DBKey key)
        {
            Build(key, null, "账户限额");
        }
    }

    /// <summary>选中计划的限额调整。</summary>
    public class PlanBudgetEdit : BudgetEditBase
    {
        public PlanBudgetEdit(DBKey key, List<long> planIds)
        {
            Build(key, planIds, "计划限额");
        }
    }
}
