using System.Windows;
using System.Windows.Controls;
using Pro.BidShenma.Client.ExControls.Windows;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 删除文件夹的确认：选择在本地删除、在线（云端备份）删除，或两者（云端没有备份的文件夹只能本地删除）。
    /// </summary>
    public class DeleteFolderTip : PopupWindow
    {
        /// <summary>选了在线删除。</summary>
        public bool? OnLineChecked;

        /// <summary>选了本地删除。</summary>
        public bool? LocalChecked;

        private readonly CheckBox checkBoxLocal = new CheckBox { Content = "本地删除" };
        private readonly CheckBox checkBoxLine = new CheckBox { Content = "在线删除", Margin = new Thickness(20, 0, 0, 0) };

        /// <summary>删除一个文件夹（folderid 为它的 uuid）。</summary>
        public DeleteFolderTip(string folderid, string name)
        {
            Build("确定删除文件夹 " + name);
            // 云端没有这个文件夹的备份时不能在线删除。
            if (!SetMainManager.HaveFile(FolderBackupHelper.YunType, folderid, true)) checkBoxLine.IsEnabled = false;
        }

        /// <summary>删除 count 个文件夹。</summary>
        public DeleteFolderTip(int count)
        {
            Build("确定删除选中的 " + count + " 个文件夹");
        }

        private void Build(string tip)
        {
            StackPanel options = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 10, 0, 0) };
            options.Children.Add(checkBoxLocal);
            options.Children.Add(checkBoxLine);
            TextBlock error = null;
            error = DialogLayout.Build(this, "删除提示", () =>
            {
                OnLineChecked = checkBoxLine.IsChecked;
                LocalChecked = checkBoxLocal.IsChecked;
                if (checkBoxLine.IsChecked == true || checkBoxLocal.IsChecked == true) return true;
                error.Text = "请至少选择一个选项";
                return false;
            }, new TextBlock { Text = tip }, options);
            RoutedEventHandler clear = (s, e) => error.Text = string.Empty;
            checkBoxLocal.Checked += clear;
            checkBoxLine.Checked += clear;
        }
    }
}
