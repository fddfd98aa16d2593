/*
 * Holds three lists of folders, keyword rules and rule backup details, carried together as one
 * backup unit.
 */
using Pro.BidShenma.Model.BidData;
using System.Collections.Generic;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public class FolderBackupItem
    {
        public List<MBidFolder> ThisFolder { get; set; }
        public List<MBidKeywordRules> FolderBackupItems { get; set; }
        public List<MKRulesBackupDetail> RulesBackupItems { get; set; }

        /// <summary>
        /// Each list starts empty rather than null, so callers can add or enumerate at once.
        /// </summary>
        public FolderBackupItem()
        {
            ThisFolder = new List<MBidFolder>();
            FolderBackupItems = new List<MBidKeywordRules>();
            RulesBackupItems = new List<MKRulesBackupDetail>();
        }
    }
}
