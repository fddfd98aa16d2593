using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BidKeywordPricing;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using PriceRatioSettings = PriceRatioModels.PriceRatioSettings;
using DialogLayout = Pro.BidShenma.Client.BidKeyword.Editor.DialogLayout;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 出价比例的输入：比例类型与移动出价比例（%），交给计划出价比例任务（BidKeywordPriceUpdater.UpdateCampaignPriceRatios）。
    /// </summary>
    public abstract class PriceRatioEditBase : PopupWindow
    {
        private protected void Build(DBKey key, string title, QH360Enum.PriceRatioType ratioType, double priceRatio, System.Action<PriceRatioSettings> fill, List<long> campaignIds, params System.Windows.UIElement[] head)
        {
            ComboBox type = new ComboBox
            {
                ItemsSource = new[] { QH360Enum.PriceRatioType.None, QH360Enum.PriceRatioType.Mobile, QH360Enum.PriceRatioType.PC },
                SelectedItem = ratioType
            };
            TextBox ratio = new TextBox { Text = priceRatio.ToString() };
            TextBlock error = null;
            List<System.Windows.UIElement> rows = new List<System.Windows.UIElement>(head);
            rows.Add(DialogLayout.Row("比例类型", type));
            rows.Add(DialogLayout.Row("移动出价比例(%)", ratio));
            error = DialogLayout.Build(this, title, () =>
            {
                double value = MyConvert.ToDouble(ratio.Text, -1);
                if (value < 0)
                {
                    error.Text = "请输入不小于 0 的比例";
                    return false;
                }
                PriceRatioSettings settings = new PriceRatioSettings();
                settings.SetAccountId(MyConvert.ToLong(key.Key));
                settings.SetRatioType(type.SelectedItem is QH360Enum.PriceRatioType ? (QH360Enum.PriceRatioType)type.SelectedItem : QH360Enum.PriceRatioType.None);
                settings.SetIsRateEnabled(true);
                settings.SetMobilePriceRate(value);
                fill?.Invoke(settings);
                return new BidKeywordPriceUpdater().UpdateCampaignPriceRatios(key, settings, campaignIds);
            }, rows.ToArray());
        }
    }

    /// <summary>选中计划的移动出价比例。</summary>
    public class PlanPriceRatioEdit : PriceRatioEditBase
    {
        public PlanPriceRatioEdit(DBKey key, List<MPlan> plans)
        {
            List<MPlan> list = plans ?? new List<MPlan>();
            Build(key, "计划出价比例（" + list.Count + " 个计划）", QH360Enum.PriceRatioType.Mobile, 100, null, list.Select(p => p.PlanId).ToList());
        }
    }

    /// <summary>关键词所在计划的移动出价比例。</summary>
    public class KeywordPriceRatioEdit : PriceRatioEditBase
    {
        public KeywordPriceRatioEdit(DBKey key, long accountId, long planId, long groupId, double priceRatio, QH360Enum.PriceRatioType ratioType, string groupName, string planName)
        {
            Build(key, "出价比例", ratioType, System.Math.Round(priceRatio * 100, 2), settings =>
            {
                settings.SetAccountId(accountId);
                settings.SetCampaignId(planId);
                settings.SetGroupId(groupId);
            }, null, new TextBlock { Text = "计划：" + planName + "    推广组：" + groupName });
        }
    }
}
