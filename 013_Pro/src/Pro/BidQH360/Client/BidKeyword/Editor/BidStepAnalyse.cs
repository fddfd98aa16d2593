using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 竞价分析：一个关键词的出价、排名（出价前与现在）、前后位的推广网址与规则说明。
    /// </summary>
    public class BidStepAnalyse : PopupWindow
    {
        public BidStepAnalyse(long keywordId, DBKey key)
        {
            Title = "竞价分析";
            MBidKeywordView view = BBidKeyword.GetKeywordViewList(key, new List<long> { keywordId }).FirstOrDefault();
            Grid grid = new Grid { Margin = new Thickness(20), MinWidth = 360 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            List<KeyValuePair<string, string>> rows = view == null
                ? new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("关键词", "没有找到这个关键词") }
                : new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("关键词", view.Keyword),
                    new KeyValuePair<string, string>("推广计划/单元", view.PlanName + " / " + view.GroupName),
                    new KeyValuePair<string, string>("电脑出价", view.InitPCPrice + " → " + view.PCPrice),
                    new KeyValuePair<string, string>("移动出价", view.InitMBPrice + " → " + view.MBPrice),
                    new KeyValuePair<string, string>("电脑排名", Rank(view.PCMadpostionOrg) + " → " + Rank(view.PCMadpostionCur)),
                    new KeyValuePair<string, string>("移动排名", Rank(view.MBMadpostionOrg) + " → " + Rank(view.MBMadpostionCur)),
                    new KeyValuePair<string, string>("出价状态", view.BiddingStatus + " / " + view.Status),
                    new KeyValuePair<string, string>("完成时间", view.FinishDate.ToString("yyyy-MM-dd HH:mm:ss")),
                    new KeyValuePair<string, string>("上一位", view.PreAdUrl),
                    new KeyValuePair<string, string>("下一位", view.LastAdUrl),
                    new KeyValuePair<string, string>("出价网址", view.BidUrl),
                    new KeyValuePair<string, string>("规则", view.ShowRuleDescript)
                };
            for (int i = 0; i < rows.Count; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                TextBlock name = new TextBlock { Text = rows[i].Key + "：", Margin = new Thickness(0, 3, 10, 3) };
                TextBlock value = new TextBlock { Text = rows[i].Value ?? string.Empty, Margin = new Thickness(0, 3, 0, 3), TextWrapping = TextWrapping.Wrap, MaxWidth = 420 };
                Grid.SetRow(name, i);
                Grid.SetRow(value, i);
                Grid.SetColumn(value, 1);
                grid.Children.Add(name);
                grid.Children.Add(value);
            }
            Content = grid;
        }

        private static string Rank(MAdPostion postion)
        {
            return postion == null ? "-" : postion.Postion + " " + postion.Ranking;
        }
    }
}
