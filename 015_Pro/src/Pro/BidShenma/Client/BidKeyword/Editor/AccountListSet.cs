using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 账户的一个名单的编辑：一行一个值，确定后保存（AccountListSettings）。
    /// </summary>
    public abstract class AccountListSet : PopupWindow
    {
        protected AccountListSet(long accountId, string configuuid, string title, string tip)
        {
            TextBox values = new TextBox
            {
                AcceptsReturn = true,
                TextWrapping = TextWrapping.NoWrap,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Height = 220,
                Text = string.Join("\r\n", AccountListSettings.Get(accountId, configuuid))
            };
            TextBlock error = null;
            error = DialogLayout.Build(this, title, () =>
            {
                if (accountId <= 0)
                {
                    error.Text = "请先选择账户";
                    return false;
                }
                if (AccountListSettings.Save(accountId, configuuid, values.Text.Split('\n'))) return true;
                error.Text = "保存失败，请稍后重试";
                return false;
            }, new TextBlock { Text = tip, Margin = new Thickness(0, 0, 0, 6) }, values);
        }
    }

    /// <summary>账户的二级网址名单。</summary>
    public class URLSecoundSet : AccountListSet
    {
        public URLSecoundSet(long accountId) : base(accountId, AccountListSettings.SecondUrls, "二级网址设置", "一行一个网址") { }
    }

    /// <summary>账户的企业网址屏蔽名单。</summary>
    public class URLGroupCompanySet : AccountListSet
    {
        public URLGroupCompanySet(long accountId) : base(accountId, AccountListSettings.CompanyUrls, "企业网址屏蔽", "一行一个网址") { }
    }

    /// <summary>账户的例外关键词名单。</summary>
    public class KeywordExeptionSet : AccountListSet
    {
        public KeywordExeptionSet(long accountId) : base(accountId, AccountListSettings.ExceptionKeywords, "例外关键词", "一行一个关键词") { }
    }

    /// <summary>账户的关键词展现设置（不展现的关键词名单）。</summary>
    public class KeyowrdDisSet : AccountListSet
    {
        public KeyowrdDisSet(long accountId) : base(accountId, AccountListSettings.HiddenKeywords, "关键词展现设置", "一行一个不展现的关键词") { }
    }
}
