using Pro.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// 下拉框的一项：编号、文字与它代表的值（两个值的项，如排名的起止）。
    /// </summary>
    public class CommonControlItem
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public object Value { get; set; }

        public object ValueTwo { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// 规则编辑器中目标排名的选项与排名规则之间的转换：编号 0 为排名最低，100 为首位的一个位置，200 为广告线的一个位置，
    /// 300 与 400 为首位与广告线的一段位置。
    /// </summary>
    public static class CommonDataSource
    {
        public static CommonControlItem GetTargetRankItem(EBiddingRulesType ruleType, int startRank, int endRank)
        {
            switch (ruleType)
            {
                case EBiddingRulesType.None:
                    return new CommonControlItem { Id = -1, Value = 1, ValueTwo = 1, Text = "不设置排名" };
                case EBiddingRulesType.Rank6:
                    return new CommonControlItem { Id = 0, Value = 1, ValueTwo = 1, Text = "排名最低（位置6）" };
                case EBiddingRulesType.Line:
                    return new CommonControlItem { Id = 200, Value = startRank, ValueTwo = endRank, Text = "广告线位置" + startRank };
                case EBiddingRulesType.FirstHalf:
                    return startRank == endRank
                        ? new CommonControlItem { Id = 100, Value = startRank, ValueTwo = endRank, Text = "首位位置" + startRank }
                        : new CommonControlItem { Id = 300, Value = startRank, ValueTwo = endRank, Text = "首位位置" + startRank + "-" + endRank };
                case EBiddingRulesType.AfterSecondLine:
                    return startRank == endRank
                        ? new CommonControlItem { Id = 200, Value = startRank, ValueTwo = endRank, Text = "广告线位置" + startRank }
                        : new CommonControlItem { Id = 400, Value = startRank, ValueTwo = endRank, Text = "广告线位置" + startRank + "-" + endRank };
                default:
                    return new CommonControlItem { Id = 100, Value = startRank, ValueTwo = endRank, Text = "首位位置" + startRank };
            }
        }

        /// <summary>选项对应的排名规则与起止排名；不认识的选项返回 false。</summary>
        public static bool GetTargetRankValue(CommonControlItem rankItem, ref EBiddingRulesType ruleType, ref int startRank, ref int endRank)
        {
            if (rankItem == null) return false;
            switch (rankItem.Id)
            {
                case 0: ruleType = EBiddingRulesType.Rank6; startRank = 1; endRank = 1; return true;
                case 100: ruleType = EBiddingRulesType.TopPosition; break;
                case 200: ruleType = EBiddingRulesType.Line; break;
                case 300: ruleType = EBiddingRulesType.FirstHalf; break;
                case 400: ruleType = EBiddingRulesType.AfterSecondLine; break;
                default:
                    BidShenmaLog.BidShenma.Print.Error("未定义的目标排名选项：" + rankItem.Id);
                    return false;
            }
            startRank = rankItem.Value.ToInt();
            endRank = rankItem.ValueTwo.ToInt();
            return true;
        }
    }
}
