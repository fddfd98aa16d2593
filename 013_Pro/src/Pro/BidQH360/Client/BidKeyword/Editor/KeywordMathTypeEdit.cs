using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Jwsem.qh360api.Api;
using Jwsem.qh360api.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using keywordUpdateReq = Jwsem.qh360api.Model.MKeywordInfo.keywordUpdateReq;
using DialogLayout = Pro.BidShenma.Client.BidKeyword.Editor.DialogLayout;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 修改选中关键词的匹配方式：先在平台上修改（每次 500 个），平台改成功的再改本地关键词库并刷新列表。
    /// </summary>
    public class KeywordMathTypeEdit : PopupWindow
    {
        private static readonly QH360Enum.MatchType[] Types = { QH360Enum.MatchType.Exact, QH360Enum.MatchType.Phrase, QH360Enum.MatchType.Broad };

        public KeywordMathTypeEdit(DBKey key, List<long> keywordIds)
        {
            ComboBox matchType = new ComboBox { ItemsSource = Types.Select(t => t.GetAttachBinderData()).ToList(), SelectedIndex = 0 };
            TextBlock error = null;
            error = DialogLayout.Build(this, "修改匹配方式（" + keywordIds.Count + " 个关键词）", () =>
            {
                QH360Enum.MatchType type = Types[Math.Max(0, matchType.SelectedIndex)];
                string message;
                if (EditMatchType(key, keywordIds, type, out message)) return true;
                error.Text = message;
                return false;
            }, DialogLayout.Row("匹配方式", matchType));
        }

        /// <summary>平台上改匹配方式，成功的关键词再写入本地；全部成功为 true，否则 message 为第一个失败的原因。</summary>
        private static bool EditMatchType(DBKey key, List<long> keywordIds, QH360Enum.MatchType type, out string message)
        {
            message = string.Empty;
            try
            {
                KeywordService service = new KeywordService(AppGlobal.GetAuthHeader(MyConvert.ToLong(key.Key)));
                List<long> done = new List<long>();
                for (int i = 0; i < keywordIds.Count; i += 500)
                {
                    List<keywordUpdateReq> reqs = keywordIds.Skip(i).Take(500).Select(id => new keywordUpdateReq { id = id, matchType = type.ToString().ToLower() }).ToList();
                    APIResult<Jwsem.qh360api.Model.MKeywordInfo.keywordUpdateRsp> result = service.update(reqs);
                    if (result.status != ResultStatus.SUCCESS || result.body == null)
                    {
                        message = "修改匹配方式失败" + (result.failures != null && result.failures.Count > 0 ? "：" + result.failures[0].message : string.Empty);
                        break;
                    }
                    done.AddRange(result.body.affectedIds);
                    if (result.body.failures.Count > 0 && message.Length == 0)
                        message = "部分关键词修改失败：" + result.body.failures[0].message;
                }
                if (done.Count > 0)
                {
                    BBidKeywordBase.Update(key, new MBidKeyword { MatchType = type }, new List<SqlWhere>
                    {
                        new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.In, Value = done.ToArray() }
                    });
                    BBidKeyword.BindingDataUpdate(key);
                }
                return message.Length == 0;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("修改匹配方式", ex);
                message = "修改匹配方式失败";
                return false;
            }
        }
    }
}
