using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pro.RoutedProtocol;

namespace Pro.DeskTopVip.UControl
{
    /// <summary>
    /// One account in the account manager's list (AccountManager): its name, platform and
    /// balance, and buttons that go to its management or bidding, refresh it, sign it in or
    /// remove it. Each button raises the matching event with the account's model.
    /// </summary>
    public class UUserItem : UserControl
    {
        public delegate void UserItemRemove(UserItemModel model);
        public delegate void UserItemUpdate(UserItemModel model);
        public delegate void UserItemLogin(UserItemModel model);
        public delegate void UserItemGotoManage(PlatformType platform, UserItemModel model);
        public delegate void UserItemGotoBidding(PlatformType platform, UserItemModel model);

        public event UserItemRemove UserItemRemove_Event;
        public event UserItemUpdate UserItemUpdate_Event;
        public event UserItemLogin UserItemLogin_Event;
        public event UserItemGotoManage UserItemGotoManage_Event;
        public event UserItemGotoBidding UserItemGotoBidding_Event;

        private readonly UserItemModel userModel = new UserItemModel();

        public UserItemModel UserModel
        {
            get { return userModel; }
        }

        public UUserItem()
        {
            DataContext = userModel;
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            panel.Children.Add(Bound("AccountName", 160));
            panel.Children.Add(Bound("Platform", 80));
            panel.Children.Add(Bound("Balance", 80));
            panel.Children.Add(Button("推广管理", () => { if (UserItemGotoManage_Event != null) UserItemGotoManage_Event(userModel.Platform, userModel); }));
            panel.Children.Add(Button("调价", () => { if (UserItemGotoBidding_Event != null) UserItemGotoBidding_Event(userModel.Platform, userModel); }));
            panel.Children.Add(Button("登录", () => { if (UserItemLogin_Event != null) UserItemLogin_Event(userModel); }));
            panel.Children.Add(Button("更新", () => { if (UserItemUpdate_Event != null) UserItemUpdate_Event(userModel); }));
            panel.Children.Add(Button("删除", () => { if (UserItemRemove_Event != null) UserItemRemove_Event(userModel); }));
            Content = panel;
        }

        private static TextBlock Bound(string path, double width)
        {
            TextBlock text = new TextBlock { Width = width, VerticalAlignment = VerticalAlignment.Center };
            text.SetBinding(TextBlock.TextProperty, new Binding(path));
            return text;
        }

        private static Button Button(string text, System.Action click)
        {
            Button button = new Button { Content = text, Margin = new Thickness(4, 0, 0, 0) };
            button.Click += (s, e) => click();
            return button;
        }
    }
}
