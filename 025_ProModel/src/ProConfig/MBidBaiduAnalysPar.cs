using System;

namespace Pro.Model.ProConfig
{
    /// <summary>
    /// When an account's bid analysis last ran: a configuration record per account.
    /// </summary>
    public class MBidBaiduAnalysPar
    {
        public const string ConfigParentuuid = "BidAnalys";

        public MBidBaiduAnalysPar(long accountId)
        {
            AccountId = accountId;
        }

        public long AccountId { get; private set; }

        /// <summary>
        /// The parent key, an underscore and the account id, so each account has its own record.
        /// </summary>
        public string Configuuid
        {
            get { return ConfigParentuuid + "_" + AccountId; }
        }

        public DateTime AnalysDate { get; set; }
    }
}
