using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// 列设置：勾选要显示的列，上下调整列的顺序；确定后各项的 IsShow 与 Index 即所选（DialogResult 为 true）。
    /// </summary>
    public class SystemColumnOption : PopupWindow
    {
        /// <summary>报表列：不显示报表时这些列保持原样，不随列设置变动。</summary>
        public static readonly List<string> _remShowCol = new List<string>
        {
            "RImpression", "RClick", "RCost", "RCtr", "RCpc", "AvgRank", "Itr", "Wsr",
            "Conv", "ConvCost", "Phone", "PhoneCost", "Download", "DownloadCost", "Register", "RegisterCost",
            "Login", "LoginCost", "Dialogue", "DialogueCost", "Cart", "CartCost", "Order", "OrderCost",
            "Payment", "PaymentCost", "Signup", "SignupCost", "Activity", "ActivityCost", "Submit", "SubmitCost",
            "Customer", "CustomerCost", "Conversation", "ConversationCost", "Message", "MessageCost",
            "ClickWx", "ClickWxCost", "CopyWx", "CopyWxCost", "OpenWx", "OpenWxCost", "ScanWx", "ScanWxCost",
            "ClickBtnWx", "ClickBtnWxCost", "Car", "TConv1", "TConv1Cost", "TConv2", "TConv2Cost", "TConv3", "TConv3Cost"
        };

        private readonly ObservableCollection<ColumnItem> columns;
        private readonly ListBox list = new ListBox { Height = 360, Width = 260 };

        public SystemColumnOption(ref ObservableCollection<ColumnItem> columns)
        {
            this.columns = columns;
            Title = "列设置";
            list.ItemsSource = columns;
            list.ItemTemplate = BuildTemplate();

            StackPanel moves = new StackPanel { Margin = new Thickness(8, 0, 0, 0) };
            moves.Children.Add(NewButton("上移", (s, e) => Move(-1)));
            moves.Children.Add(NewButton("下移", (s, e) => Move(1)));

            StackPanel body = new StackPanel { Orientation = Orientation.Horizontal };
            body.Children.Add(list);
            body.Children.Add(moves);

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
            buttons.Children.Add(NewButton("确定", (s, e) => { Renumber(); DialogResult = true; }));
            buttons.Children.Add(NewButton("取消", (s, e) => DialogResult = false));

            StackPanel root = new StackPanel { Margin = new Thickness(16) };
            root.Children.Add(body);
            root.Children.Add(buttons);
            Content = root;
        }

        private static DataTemplate BuildTemplate()
        {
            FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetBinding(CheckBox.IsCheckedProperty, new System.Windows.Data.Binding("IsShow"));
            check.SetBinding(ContentControl.ContentProperty, new System.Windows.Data.Binding("DisplayName"));
            return new DataTemplate { VisualTree = check };
        }

        private static Button NewButton(string text, RoutedEventHandler click)
        {
            Button b = new Button { Content = text, Width = 70, Margin = new Thickness(4) };
            b.Click += click;
            return b;
        }

        private void Move(int step)
        {
            int index = list.SelectedIndex;
            int target = index + step;
            if (index < 0 || target < 0 || target >= columns.Count) return;
            columns.Move(index, target);
            list.SelectedIndex = target;
        }

        /// <summary>显示顺序即列表中的顺序：这些列原来占的位置按新的先后分给它们（其余的列不动）。</summary>
        private void Renumber()
        {
            List<int> slots = columns.Select(c => c.Index).OrderBy(i => i).ToList();
            for (int i = 0; i < columns.Count; i++) columns[i].Index = slots[i];
        }
    }
}
