/*
 * Pairs a quick-search type with an untyped value to search for.
 */
using System;

namespace Pro.ProBiddingAd.Shenma.Control
{
    public class MSearch
    {
        public EQuickSearch Type { get; set; }
        public object Value { get; set; }
    }
}
