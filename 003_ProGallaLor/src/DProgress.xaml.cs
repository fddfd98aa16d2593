/*
 * Shows a progress window that, once loaded, downloads data and then a report for the current
 * settings item on a thread-pool thread, covering 15 days before now up to one day before now.
 * ProgressCallback is handed to the BAccountReportBothDown object stored in LCenter.BothDown, and
 * it appends each description it receives as a line to a text block that scrolls to the end.
 */
using Pro.ProjectInterfaces;
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.Logic;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Pro.GallaLor
{
    /// <summary>
    /// DProgress.xaml 的交互逻辑
    /// </summary>
    public partial class DProgress : FixedWindow
    {
        public DProgress()
        {
            InitializeComponent();
            Loaded += DProgress_Loaded;
        }

        void DProgress_Loaded(object sender, RoutedEventArgs e)
        {
            ISettingItem current = MyClass.GetCurrentItem();
            LCenter.BothDown = new BAccountReportBothDown(current, ProgressCallback); 
            System.Threading.ThreadPool.QueueUserWorkItem((param) =>
            {
                DateTime startDate = DateTime.Now.AddDays(-15);
                DateTime endDate = DateTime.Now.AddDays(-1);
                LCenter.DataLogic.DownlLoadData(LCenter.BothDown);
                LCenter.DataLogic.DownloadReport(LCenter.BothDown, startDate, endDate);
            });
        }

        private void ProgressCallback(ProgressDelegateEventArgs args)
        {
            // Invoke runs the update on the UI thread and blocks the calling thread until it
            // finishes.
            this.Dispatcher.Invoke(new Action(() =>
                {
                    TextBlock_Desc.Text += args.Desc + "\r\n";
                    ScrollView_Desc.ScrollToBottom();
                }));
        }
    }
}
