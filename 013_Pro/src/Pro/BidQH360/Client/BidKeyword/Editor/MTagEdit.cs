/*
 * Holds MTabs in pending add, update and delete lists and a selection, plus keyword ids, as plain
 * data.
 */
using Pro.BidQH360.Model.BidData;
using System.Collections.Generic;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    public class MTagEdit
    {
        /// <summary>
        /// No property has an initializer, so each list stays null until assigned.
        /// </summary>
        public List<MTabs> WaitAdd { get; set; }
        public List<MTabs> WaitUpdate { get; set; }
        public List<MTabs> WaitDelete { get; set; }
        public List<MTabs> Selected { get; set; }
        public List<long> KeywordIds { get; set; }

    }
}
