using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.IO;
using Pro.ProjectInterfaces;


namespace Pro.ProReportCenterQH360.Control
{
    /// <summary>
    /// DownloadComplete.xaml 的交互逻辑
    /// </summary>
    public partial class DownloadComplete : FixedWindow
    {
        public string FileName { get; set; }

        public string FilePath { get; set; }

        public DownloadComplete()
        {
            InitializeComponent();

            Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);//关闭窗口
            Button_OpenFile.Click += new RoutedEventHandler(Button_OpenFile_Click);//打开文件
            Button_OpenFolder.Click += new RoutedEventHandler(Button_OpenFolder_Click);//打开文件目录
            Loaded += DownloadComplete_Loaded;//加载
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void DownloadComplete_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock_Name.Text = this.FileName;
        }
        private void Button_OpenFolder_Click(object sender, RoutedEventArgs e)
        {
            // Both parts must be set and the folder must exist, or Explorer is not started; the
            // window closes either way.
            if (!string.IsNullOrEmpty(this.FilePath) && !string.IsNullOrEmpty(FileName)
                && Directory.Exists(this.FilePath))
            {
                // If the file is gone, Explorer opens the folder itself instead of selecting a
                // missing entry.
                if (File.Exists(Path.Combine(this.FilePath, FileName)))
                {
                    // Explorer takes "/select,<full path>" as one argument to open the folder with
                    // that file highlighted.
                    System.Diagnostics.Process.Start("explorer.exe", "/select," + Path.Combine(this.FilePath, FileName));
                }
                else
                {
                    System.Diagnostics.Process.Start("explorer.exe", this.FilePath);
                }
                
            }
            this.Close();
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_OpenFile_Click(object sender, RoutedEventArgs e)
        {
            // A CSV is passed to Notepad whether or not it exists on disk, an analysis report's
            // workbook opened by the shell as a document; the window closes in every case.
            if (!string.IsNullOrEmpty(this.FilePath) && !string.IsNullOrEmpty(FileName))
            {
                if (FileName.EndsWith(".xlsx")) Process.Start(new ProcessStartInfo(Path.Combine(this.FilePath, FileName)) { UseShellExecute = true });
                else Process.Start("notepad.exe", Path.Combine(this.FilePath, FileName));
            }
            this.Close();
        }
    }
}
