using System.Collections.Generic;
using System.Windows.Controls;
using KeywordBidSync;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.Common;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 预算的输入：大于 0 的金额，交给预算任务（BidPriceUpdater.StartBudgetTask）。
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
                    error.Text = "请输入大于 0 的预算";
                    return false;
                }
                return new BidPriceUpdater(key, new List<long>()).StartBudgetTask(MyConvert.ToLong(key.Key), planIds, value, title);
            }, DialogLayout.Row("每日预算(元)", budget));
        }
    }

    /// <summary>账户预算调整。</summary>
    public class AccountBudgetEdit : BudgetEditBase
    {
        public AccountBudgetEdit(DBKey key)
        {
            Build(key, null, "账户预算调整");
        }
    }

    /// <summary>选中计划的预算调整。</summary>
    public class PlanBudgetEdit : BudgetEditBase
    {
        public PlanBudgetEdit(DBKey key, List<long> planIds)
        {
            Build(key, planIds, "计划预算调整");
        }
    }
}
