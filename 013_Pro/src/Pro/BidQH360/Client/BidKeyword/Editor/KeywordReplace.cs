using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using DialogLayout = Pro.BidShenma.Client.BidKeyword.Editor.DialogLayout;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 替换关键词：选中关键词查排名时改用的词（竞价规则的 ReplaceKeyword），留空为不替换。
    /// </summary>
    public class KeywordReplace : PopupWindow
    {
        public KeywordReplace(DBKey key, List<long> keywordIds)
        {
            TextBox text = new TextBox();
            TextBlock error = null;
            error = DialogLayout.Build(this, "替换关键词（" + keywordIds.Count + " 个关键词）", () =>
            {
                bool ok = BBidKeywordRulesBase.Update(key, new MBidKeywordRules { ReplaceKeyword = text.Text.Trim() }, new List<SqlWhere>
                {
                    new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() }
                });
                if (ok)
                {
                    BBidKeyword.BindingDataUpdate(key);
                    return true;
                }
                error.Text = "保存失败，请稍后重试";
                return false;
            }, DialogLayout.Row("替换为", text));
        }
    }
}
