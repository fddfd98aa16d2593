/*
 * A completion dialog shown after a download. It displays FileName and lets the user open the
 * file, show it in Explorer, or just close. Callers set FileName and FilePath, which is the
 * folder, before showing it. Every button closes the dialog after its action, even when nothing
 * could be opened.
 */
using System.Diagnostics;
using System.IO;
using System.Windows;
using Pro.ProjectInterfaces;

namespace Pro.ProReportCenter.Control
{
    /// <summary>
    /// Interaction logic for DownloadComplete.xaml
    /// </summary>
    public partial class DownloadComplete : FixedWindow
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }

        public DownloadComplete()
        {
            InitializeComponent();
            Button_Cancel.Click += Button_Cancle_Click;
            Button_OpenFile.Click += Button_OpenFile_Click;
            Button_OpenFolder.Click += Button_OpenFolder_Click;
            Loaded += DownloadComplete_Loaded;
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void DownloadComplete_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock_Name.Text = FileName;
        }

        private void Button_OpenFolder_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(FilePath) && !string.IsNullOrEmpty(FileName)
                && Directory.Exists(FilePath))
            {
                // If the file exists, Explorer opens with it selected through /select; otherwise
                // only the folder is opened. Paths are quoted so that spaces survive.
                if (File.Exists(Path.Combine(FilePath, FileName))) //选中文件
                {
                    System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + Path.Combine(FilePath, FileName) + "\"");
                }
                else //打开目录
                { System.Diagnostics.Process.Start("explorer.exe", "\"" + FilePath + "\""); }
            }
            Close();
        }

        private void Button_OpenFile_Click(object sender, RoutedEventArgs e)
        {
            // Passes the full path to explorer.exe to open the file. Unlike the folder button,
            // this does not check that the file or folder exists.
            if (!string.IsNullOrEmpty(FilePath) && !string.IsNullOrEmpty(FileName))
            {
                System.Diagnostics.Process.Start("explorer.exe", "\"" + Path.Combine(FilePath, FileName) + "\"");
            }
            Close();
        }
    }
}
