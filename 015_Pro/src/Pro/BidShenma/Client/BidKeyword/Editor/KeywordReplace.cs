using System.Collections.Generic;
using System.Windows.Controls;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;

namespace Pro.BidShenma.Client.BidKeyword.Editor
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
                if (KeywordRuleSettings.SetReplaceKeyword(key, keywordIds, text.Text.Trim()))
                {
                    Pro.BidShenma.Bll.BidData.BBidKeyword.BindingDataUpdate(key);
                    return true;
                }
                error.Text = "保存失败，请稍后重试";
                return false;
            }, DialogLayout.Row("替换为", text));
        }
    }
}
