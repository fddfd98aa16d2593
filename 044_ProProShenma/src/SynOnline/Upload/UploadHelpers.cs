using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pro.Model;
using Pro.Model.Enum;
using Pro.ProjectInterfaces;
using Pro.ProShenma.SynOnline.UploadClass;

namespace Pro.ProShenma.SynOnline.Upload
{
    /// <summary>
    /// A line of the check page's message lists.
    /// </summary>
    public class ErrorMessageType : INotifyPropertyChanged
    {
        private string message;

        public ErrorMessageType(string message)
        {
            this.message = message;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs("Message"));
            }
        }

        public override string ToString()
        {
            return message;
        }
    }

    /// <summary>
    /// The page of the upload window that runs the upload: a progress bar and a line per kind
    /// (counts done and failed); Upload is the job, IsUserCancel stops it between calls.
    /// </summary>
    public class Uploading : UserControl
    {
        public Uploading(ISettingItem user, UploadMain main)
        {
            UploadingProgress = new ProgressBar { Height = 18, Margin = new Thickness(8), Minimum = 0, Maximum = 100 };
            UploadingInfo = new ListBox { Margin = new Thickness(8, 0, 8, 8) };
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("ShowText"));
            UploadingInfo.ItemTemplate = new DataTemplate { VisualTree = text };
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(UploadingProgress, Dock.Top);
            panel.Children.Add(UploadingProgress);
            panel.Children.Add(UploadingInfo);
            Content = panel;
            Upload = new Pro.ProShenma.SynOnline.UploadClass.UploadClass(this, user, main);
        }

        public ProgressBar UploadingProgress { get; private set; }

        public ListBox UploadingInfo { get; private set; }

        public Pro.ProShenma.SynOnline.UploadClass.UploadClass Upload { get; private set; }

        /// <summary>Set when the user cancels; the upload stops before its next call.</summary>
        public bool IsUserCancel { get; set; }
    }

    /// <summary>
    /// Opens the upload window for the user's account and remembers how the upload ended.
    /// </summary>
    public static class CommonUploadMain
    {
        public static ShenmaEnum.UploadState State { get; private set; }

        public static void Upload(DataType type, ISettingItem user, SelectedData selected, bool isSelectAll, List<string> excludeUuids)
        {
            State = ShenmaEnum.UploadState.StandBy;
            UploadMain window = new UploadMain(type, user, selected, isSelectAll, excludeUuids ?? new List<string>());
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
                window.Owner = Application.Current.MainWindow;
            window.ShowDialog();
            State = window.State;
        }
    }
}
