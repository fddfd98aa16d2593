/*
 * Holds four independently settable values, InitPrice, CurrentPrice, PostionChange and
 * PcPriceChange, each a plain property over its own private field, with no validation or derived
 * computation.
 */
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Bll;

namespace PositionTracking {
    internal class PositionPriceInfo
    {
        private double initPrice;
        public double InitPrice {
            get {
                return this.initPrice;
            }
            set {
                this.initPrice = value;
            }
        }

        private double currentPrice;
        public double CurrentPrice {
            get {
                return this.currentPrice;
            }
            set {
                this.currentPrice = value;
            }
        }

        /// <summary>
        /// Unlike the three double-valued fields, this one is an int, so it cannot hold fractional
        /// values.
        /// </summary>
        private int postionChange;
        public int PostionChange {
            get {
                return this.postionChange;
            }
            set {
                this.postionChange = value;
            }
        }

        /// <summary>
        /// This is not computed from InitPrice or CurrentPrice; it keeps whatever value was last
        /// assigned.
        /// </summary>
        private double pcPriceChange;
        public double PcPriceChange {
            get {
                return this.pcPriceChange;
            }
            set {
                this.pcPriceChange = value;
            }
        }

    }
}
