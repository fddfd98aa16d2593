/*
 * Groups the SEMAd records for one keyword into four lists (top, bottom, right and inline)
 * alongside a long receipt number. The constructor creates all four lists empty, so callers can
 * add to them at once, while Keyword stays null and ReceiptNumber 0.
 */
using System.Collections.Generic;

namespace Pro.BidSogou.Platform
{
    public class SearchResultBean
    {
        private string keyword;

        private long receiptNumber;

        private List<SEMAd> topAds;

        private List<SEMAd> bottomAds;

        private List<SEMAd> rightAds;

        private List<SEMAd> inlineAds;

        public string Keyword
        {
            get => keyword; set => keyword = value;
        }

        public long ReceiptNumber
        {
            get => receiptNumber; set => receiptNumber = value;
        }

        /// <summary>
        /// These setters replace the whole list by reference, so the caller and this object share
        /// it afterwards; assigning null makes later Add calls on it throw.
        /// </summary>
        public List<SEMAd> TopAds
        {
            get => topAds; set => topAds = value;
        }

        public List<SEMAd> BottomAds
        {
            get => bottomAds; set => bottomAds = value;
        }

        public List<SEMAd> RightAds
        {
            get => rightAds; set => rightAds = value;
        }

        public List<SEMAd> InlineAds
        {
            get => inlineAds; set => inlineAds = value;
        }

        public SearchResultBean()
        {
            TopAds = new List<SEMAd>();
            BottomAds = new List<SEMAd>();
            RightAds = new List<SEMAd>();
            InlineAds = new List<SEMAd>();
        }
    }
}
