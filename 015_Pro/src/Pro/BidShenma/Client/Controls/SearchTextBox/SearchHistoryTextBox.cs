using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pro.BidShenma.Client.Controls.SearchTextBox
{
    /// <summary>
    /// 搜索框：回车（或 Search()）时把输入的文字交给 SetSearchInfo 设定的搜索；记下搜索过的文字（最近的在前，最多 10 条）。
    /// IsExact 为 true 时按整词匹配。
    /// </summary>
    public class SearchHistoryTextBox : TextBox
    {
        private Action<string> searchAction;

        public static readonly DependencyProperty IsExactProperty = DependencyProperty.Register("IsExact", typeof(bool), typeof(SearchHistoryTextBox));

        /// <summary>按整词匹配。</summary>
        public bool IsExact
        {
            get { return (bool)GetValue(IsExactProperty); }
            set { SetValue(IsExactProperty, value); }
        }

        /// <summary>搜索过的文字。</summary>
        public List<string> History { get; } = new List<string>();

        public SearchHistoryTextBox()
        {
            KeyDown += (s, e) =>
            {
                if (e.Key != Key.Enter) return;
                Search();
                e.Handled = true;
            };
        }

        /// <summary>设定搜索时做的事。</summary>
        public void SetSearchInfo(Action<string> action)
        {
            searchAction = action;
        }

        /// <summary>以当前的文字搜索。</summary>
        public void Search()
        {
            string text = (Text ?? string.Empty).Trim();
            if (!string.IsNullOrEmpty(text))
            {
                History.Remove(text);
                History.Insert(0, text);
                if (History.Count > 10) History.RemoveAt(History.Count - 1);
            }
            searchAction?.Invoke(text);
        }
    }
}
