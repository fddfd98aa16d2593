using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Jwsem.qh360api.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.Bll.ProConfig.BidQH360;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// 一个账户的一份列表设置（每行一项）：打开时列出已保存的，确定后保存。
    /// </summary>
    public abstract class AccountListSetWindow : PopupWindow
    {
        protected AccountListSetWindow(long accountId, EAccountListKind kind, string title, string label)
        {
            TextBox list = new TextBox
            {
                AcceptsReturn = true,
                TextWrapping = TextWrapping.NoWrap,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Height = 160,
                Text = string.Join(Environment.NewLine, BidAccountListConfig.Get(accountId, kind))
            };
            TextBlock error = null;
            error = SettingsDialog.Build(this, title, () =>
            {
                if (accountId <= 0)
                {
                    error.Text = "请先选择账户";
                    return false;
                }
                var values = list.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(v => v.Trim()).Where(v => v.Length > 0).Distinct().ToList();
                if (BidAccountListConfig.Set(accountId, kind, values)) return true;
                error.Text = "保存失败";
                return false;
            }, (label, list));
        }
    }

    /// <summary>二级网址设置。</summary>
    public class URLSecoundSet : AccountListSetWindow
    {
        public URLSecoundSet(long accountId) : base(accountId, EAccountListKind.SecondUrl, "二级网址设置", "二级网址（每行一个）") { }
    }

    /// <summary>集团公司网址设置。</summary>
    public class URLGroupCompanySet : AccountListSetWindow
    {
        public URLGroupCompanySet(long accountId) : base(accountId, EAccountListKind.GroupCompanyUrl, "集团公司设置", "集团公司网址（每行一个）") { }
    }

    /// <summary>关键词屏蔽设置。</summary>
    public class KeywordExeptionSet : AccountListSetWindow
    {
        public KeywordExeptionSet(long accountId) : base(accountId, EAccountListKind.ExceptKeyword, "关键词屏蔽", "屏蔽的关键词（每行一个）") { }
    }

    /// <summary>
    /// 地域设置：关键词展现（查排名）的地域。
    /// </summary>
    public class KeyowrdDisSet : PopupWindow
    {
        public KeyowrdDisSet(long accountId)
        {
            string saved = BidAccountListConfig.Get(accountId, EAccountListKind.DisplayRegion).FirstOrDefault();
            ComboBox region = new ComboBox
            {
                ItemsSource = RegionBiddingManager.AllRegionList,
                DisplayMemberPath = "areaname",
                SelectedValuePath = "areacode"
            };
            region.SelectedValue = saved;
            if (region.SelectedIndex < 0) region.SelectedIndex = 0;
            TextBlock error = null;
            error = SettingsDialog.Build(this, "地域设置", () =>
            {
                if (accountId <= 0)
                {
                    error.Text = "请先选择账户";
                    return false;
                }
                if (!(region.SelectedValue is string code))
                {
                    error.Text = "请选择地域";
                    return false;
                }
                if (BidAccountListConfig.Set(accountId, EAccountListKind.DisplayRegion, new System.Collections.Generic.List<string> { code })) return true;
                error.Text = "保存失败";
                return false;
            }, ("展现地域", region));
        }
    }
}
