/*
 * Holds one account's keyword list and builds that account's config id from a shared parent id
 * plus the account number.
 */
using System.Collections.Generic;

namespace Pro.Model.ProConfig
{
    public class MReplaceKeyword
    {
        private long accountId;
        public static readonly string ConfigParentuuid = ProConst.ReplaceKeywordUUid;
        public string Configuuid
        {
            get
            {
                // For example, accountId 42 yields the parent id followed by "_42".
                return MReplaceKeyword.ConfigParentuuid + "_" + this.accountId.ToString();
            }
        }
        public long AccountId
        {
            get
            {
                return accountId;
            }
        }
        private List<string> _Keywords;
        public List<string> Keywords
        {
            get { return _Keywords; }
            set { _Keywords = value; }
        }
        public MReplaceKeyword(long accountId)
        {
            // Starts as an empty list, so Keywords is non-null until the setter replaces it.
            _Keywords = new List<string>();
            this.accountId = accountId;
        }
    }
}
