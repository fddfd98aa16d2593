using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Model;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Bidding.BidHandler
{
    /// <summary>
    /// Decides the next price of a bid run from the position seen at the current price. It keeps
    /// every position seen by price and halves the gap between the highest price that missed the
    /// rule's rank range and the lowest price that met it, inside MinBid..MaxBid, until the gap is
    /// one price step.
    /// </summary>
    public class BidAdPriceHalf
    {
        private readonly MBidRunRule rule;

        public BidAdPriceHalf(MBidRunRule rule)
        {
            this.rule = rule;
            DicADPostion = new Dictionary<decimal, MAdPostion>();
        }

        /// <summary>
        /// Positions seen in this run, by price.
        /// </summary>
        public Dictionary<decimal, MAdPostion> DicADPostion { get; private set; }

        /// <summary>
        /// Smallest price step: the rule's, else one cent.
        /// </summary>
        private decimal Step => rule.FixMininterval > 0 ? rule.FixMininterval : 0.01m;

        private bool Reached(MAdPostion postion)
        {
            return postion.ComparePostion(rule.RuleMinTargetPostion) >= 0;
        }

        /// <summary>
        /// The decision for the position seen at its price: Active with the next price to try,
        /// Succeed with the lowest price that meets the rule, or, when MaxBid cannot meet it, what
        /// the rule's strategy says (best rank at MaxBid, the restore price, or the start price).
        /// </summary>
        public MBidResult GetBidResult(MAdPostion current)
        {
            decimal price = current.Price;
            DicADPostion[price] = current.Copy();
            MBidResult result = new MBidResult { PrePrice = price, Price = price };

            // Highest price seen that missed the range, lowest that met it.
            decimal low = rule.MinBid - Step;
            decimal high = decimal.MaxValue;
            foreach (KeyValuePair<decimal, MAdPostion> seen in DicADPostion)
            {
                if (Reached(seen.Value)) high = Math.Min(high, seen.Key);
                else low = Math.Max(low, seen.Key);
            }

            if (Reached(current))
            {
                // Met at this price: go lower while a whole step is left above the highest miss.
                if (price - low <= Step || price <= rule.MinBid)
                {
                    result.Status = price >= rule.MaxBid ? ECompleteStatus.MaxBidRetain : ECompleteStatus.Succeed;
                    return result;
                }
                result.Status = ECompleteStatus.Active;
                result.Price = Half(Math.Max(low, rule.MinBid), price);
                return result;
            }

            if (high != decimal.MaxValue)
            {
                // A higher price met it already: halve up to it, or take it once a step apart.
                result.Status = high - price <= Step ? ECompleteStatus.Succeed : ECompleteStatus.Active;
                result.Price = high - price <= Step ? high : Half(price, high);
                return result;
            }

            if (price < rule.MaxBid)
            {
                // Nothing met it yet, also when the ad is not shown at all: halve up to MaxBid.
                result.Status = ECompleteStatus.Active;
                result.Price = rule.MaxBid - price <= Step ? rule.MaxBid : Half(price, rule.MaxBid);
                return result;
            }

            // MaxBid misses the range.
            switch (rule.Strategy)
            {
                case EBiddingRulesStrategy.OptimalRanking:
                    result.Status = ECompleteStatus.MaxBidBestRank;
                    result.Price = rule.MaxBid;
                    break;
                case EBiddingRulesStrategy.SetPrice:
                    result.Status = ECompleteStatus.MaxBidSetRestore;
                    result.Price = rule.RestorePrice;
                    break;
                default:
                    result.Status = ECompleteStatus.MaxBidRestore;
                    break;
            }
            return result;
        }

        private decimal Half(decimal from, decimal to)
        {
            decimal half = Math.Round((from + to) / 2, 2, MidpointRounding.AwayFromZero);
            if (half <= from) half = from + Step;
            return Math.Min(Math.Max(half, rule.MinBid), rule.MaxBid);
        }

        /// <summary>
        /// The position already seen at the given price, if any, in place of the given one.
        /// </summary>
        public bool TryDownAdPrice(ref MAdPostion postion)
        {
            MAdPostion seen;
            if (postion == null || !DicADPostion.TryGetValue(postion.Price, out seen)) return false;
            postion = seen.Copy();
            return true;
        }

        /// <summary>
        /// Step by which the not-shown price is moved on each probe: a fifth of its distance from
        /// the keyword's price, and at least one price step. For example 2.00 and 1.50 give 0.10.
        /// </summary>
        public decimal GetNotBidMininterval(decimal keywordPrice, decimal notbidPrice)
        {
            decimal interval = Math.Round(Math.Abs(keywordPrice - notbidPrice) / 5, 2, MidpointRounding.AwayFromZero);
            return Math.Max(interval, Step);
        }
    }
}
