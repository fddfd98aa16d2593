/*
 * Holds a list of price backup records alongside a list of price backup detail rows.
 */
using Pro.BidShenma.Model.BidData;
using System.Collections.Generic;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public class PriceBackupItem
    {
        public List<MKPriceBackup> ThisPriceBackup { get; set; }
        public List<MKPriceBackupDetail> PriceBackupItems { get; set; }
    }
}
