using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using DialogLayout = Pro.BidShenma.Client.BidKeyword.Editor.DialogLayout;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 导入规则：选择规则文件（一行一个关键词的时段规则，见 KeywordRuleImport），导入后刷新列表。
    /// </summary>
    public class ImportRule : PopupWindow
    {
        public ImportRule(DBKey key)
        {
            TextBox path = new TextBox { IsReadOnly = true };
            Button browse = new Button { Content = "选择文件", Margin = new Thickness(6, 0, 0, 0) };
            browse.Click += (s, e) =>
            {
                OpenFileDialog dialog = new OpenFileDialog { Filter = "规则文件(*.txt;*.csv)|*.txt;*.csv|所有文件(*.*)|*.*" };
                if (dialog.ShowDialog(this) == true) path.Text = dialog.FileName;
            };
            DockPanel file = new DockPanel();
            DockPanel.SetDock(browse, Dock.Right);
            file.Children.Add(browse);
            file.Children.Add(path);
            TextBlock error = null;
            error = DialogLayout.Build(this, "导入规则", () =>
            {
                if (!File.Exists(path.Text))
                {
                    error.Text = "请选择规则文件";
                    return false;
                }
                List<string> errors;
                int count = KeywordRuleImport.Import(key, File.ReadAllLines(path.Text), out errors);
                Pro.BidQH360.Bll.BidData.BBidKeyword.BindingDataUpdate(key);
                MessageDialog.Show("导入了 " + count + " 个关键词的规则" + (errors.Count > 0 ? "\n" + string.Join("\n", errors) : string.Empty), "提示");
                return true;
            }, DialogLayout.Row("规则文件", file));
        }
    }
}
