/*
 * Holds one quick-search condition: its EQuickSearch kind and an untyped value.
 */
using System;
using EQuickSearch = Pro.ProBiddingAd.Shenma.Control.EQuickSearch;

namespace Pro.ProBiddingAd.QH360.Control
{
    public class MSearch
    {
        public EQuickSearch Type { get; set; }
        public object Value { get; set; }
    }
}
