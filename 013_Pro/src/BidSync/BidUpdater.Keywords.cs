using System.Collections.Generic;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Model.BidData;

namespace BidSync
{
    internal partial class BidUpdater
    {
        /// <summary>
        /// 读出要改价的关键词（当前价格、出价比例类型），存入 dicKPriceBackupKeyword，供改价与恢复时按关键词取用。
        /// </summary>
        private void ImportKeywordData()
        {
            dicKPriceBackupKeyword.Clear();
            if (_DBKey == null || l_KeywordID == null || l_KeywordID.Count == 0) return;
            foreach (MBidKeyword keyword in BBidKeyword.GetList(_DBKey, l_KeywordID) ?? new List<MBidKeyword>())
                dicKPriceBackupKeyword[keyword.KeywordID] = keyword;
        }
    }
}
