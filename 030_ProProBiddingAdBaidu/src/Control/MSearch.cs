/*
 * Pairs a quick-search kind with an untyped value to search by.
 */
using System;
using Pro.Common;

namespace Pro.ProBiddingAd.Baidu.Control
{
    public class MSearch
    {
        public EQuickSearch Type { get; set; }

        public object Value { get; set; }
    }
}
