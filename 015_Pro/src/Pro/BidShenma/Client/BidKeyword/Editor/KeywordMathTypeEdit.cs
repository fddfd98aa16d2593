using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.Common;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 修改选中关键词的匹配方式：先在平台上修改，成功后改本地关键词库并刷新列表。
    /// </summary>
    public class KeywordMathTypeEdit : PopupWindow
    {
        public KeywordMathTypeEdit(DBKey key, List<long> keywordIds)
        {
            ComboBox matchType = new ComboBox
            {
                ItemsSource = Enum.GetValues(typeof(ShenmaEnum.MatchType)).Cast<ShenmaEnum.MatchType>().Distinct().Select(m => new KeyValuePair<ShenmaEnum.MatchType, string>(m, m.GetAttachBinderData())).ToList(),
                DisplayMemberPath = "Value",
                SelectedIndex = 0
            };
            TextBlock error = null;
            error = DialogLayout.Build(this, "修改匹配方式（" + keywordIds.Count + " 个关键词）", () =>
            {
                ShenmaEnum.MatchType type = ((KeyValuePair<ShenmaEnum.MatchType, string>)matchType.SelectedItem).Key;
                string message;
                if (KeywordMatchTypeUpdater.EditMatchType(key, keywordIds, type, out message)) return true;
                error.Text = message;
                return false;
            }, DialogLayout.Row("匹配方式", matchType));
        }
    }
}
