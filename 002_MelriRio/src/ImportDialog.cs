using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace MelriRio
{
    /// <summary>
    /// The end of an import: how many rows were read, imported and refused, and a button that opens
    /// the result file (the rows with their outcome).
    /// </summary>
    public class ImportDialog : Window
    {
        private readonly string resultFilePath;
        private readonly TextBlock counts = new TextBlock { Margin = new Thickness(20, 20, 20, 10) };

        public ImportDialog(string resultFilePath)
        {
            this.resultFilePath = resultFilePath;
            Title = "导入结果";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            MinWidth = 280;

            StackPanel buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(10)
            };
            Button open = new Button { Content = "查看结果", MinWidth = 75, Margin = new Thickness(5, 0, 0, 0) };
            open.IsEnabled = !string.IsNullOrEmpty(resultFilePath) && File.Exists(resultFilePath);
            open.Click += (s, e) => Process.Start(new ProcessStartInfo(this.resultFilePath) { UseShellExecute = true });
            Button close = new Button { Content = "关闭", MinWidth = 75, Margin = new Thickness(5, 0, 0, 0), IsCancel = true, IsDefault = true };
            close.Click += (s, e) => Close();
            buttons.Children.Add(open);
            buttons.Children.Add(close);

            StackPanel root = new StackPanel();
            root.Children.Add(counts);
            root.Children.Add(buttons);
            Content = root;
        }

        /// <summary>
        /// Shows the counts of the import.
        /// </summary>
        public void SetCount(int total, int success, int fail)
        {
            counts.Text = "共 " + total + " 条，成功导入 " + success + " 条，失败 " + fail + " 条。";
        }
    }
}
