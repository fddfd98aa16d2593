/*
 * Pairs a position type and a rank with a price range, and keeps a derived CompareValue that both
 * setters update.
 */
using System;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidSogou.Platform
{
    public class MRankingPrice
    {
        private int _compareValue = 0;
        private EPostionType _postion = EPostionType.无位置;

        public EPostionType Postion
        {
            get
            {
                return this._postion;
            }
            set
            {
                this._postion = value;
                // CompareValue is the enum's integer followed by the rank as decimal text, parsed
                // back to an int. For example, position 2 with rank 3 gives 23, and rank 12 gives
                // 212.
                this._compareValue = Convert.ToInt32(((int)this._postion).ToString() + this._ranking.ToString());
            }
        }

        private int _ranking = 0;

        public int Ranking
        {
            get
            {
                return this._ranking;
            }
            set
            {
                this._ranking = value;
                this._compareValue = Convert.ToInt32(((int)this._postion).ToString() + this._ranking.ToString());
            }
        }

        public double MaxPrice { get; set; }
        public double MinPrice { get; set; }

        public int CompareValue
        {
            get
            {
                return this._compareValue;
            }
        }

        /// <summary>
        /// CompareValue starts at 0, not at the concatenation of the defaults, and changes only
        /// once a setter runs.
        /// </summary>
        public MRankingPrice()
        {
            this._compareValue = 0;
            this._postion = EPostionType.无位置;
            this._ranking = 0;
        }
    }
}
