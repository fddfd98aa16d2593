/*
 * A confirmation dialog shown before a report is saved. It displays the account, date range,
 * report type and daily flag of one report item, and lets the user edit the file name. Callers
 * should use the two-argument constructor, set mainControl and set FileName; the labels are filled
 * when the window loads. Save checks the name, builds a .zip path in the report folder and settles
 * any clash with an existing file. After Close, ReturnResult and FileName hold the outcome.
 */
using System;
using System.IO;
using System.Windows;
using Pro.API.QH360;
using Pro.Bll.QH360;
using MelriRio;
using Pro.Log;
using Pro.Model;
using static Pro.Model.Enum.QH360Enum;
using Pro.ProjectInterfaces;
using Pro.ProReportCenter.Model;

namespace Pro.ProReportCenter.Control
{
    /// <summary>
    /// Interaction logic for ConfrimInfo.xaml
    /// </summary>
    public partial class ConfrimInfo : FixedWindow
    {
        /// <summary>
        /// Becomes true only on a successful save; Cancel or closing the window any other way
        /// leaves it false.
        /// </summary>
        public bool ReturnResult = false;

        private MReportItem mReportItem;
        internal MainControl mainControl;
        private ISettingItem user;
        /// <summary>
        /// Read on load as the suggested name, and replaced with the trimmed name after a
        /// successful save.
        /// </summary>
        public string FileName { get; set; }

        public ConfrimInfo()
        {
            InitializeComponent();
            Button_Cancle.Click += Button_Cancle_Click;
            Button_Save.Click += Button_Save_Click;
            Loaded += ConfrimInfo_Loaded;
        }

        private void ConfrimInfo_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeComponentValue();
        }

        private void InitializeComponentValue()
        {
            // With no item, the labels and the text box keep their XAML values.
            if (mReportItem != null)
            {
                Label_Account.Content = mReportItem.accountName;
                Label_TimeRangeStart.Content = mReportItem.dateRange;
                Label_ReportType.Content = GetReportTypeName(mReportItem.SearchType, mReportItem.rDataType);
                Label_DayPart.Content = mReportItem.isDaily ? "按日" : "不按日";
                TextBox_FileName.Text = FileName;
            }
        }

        /// <summary>
        /// 获取报表类型名称
        /// </summary>
        /// <param name="searchType">区/大区分类</param>
        /// <param name="rDataType">分类</param>
        /// <returns></returns>
        private string GetReportTypeName(ReportItemType searchType, string rDataType)
        {
            // Maps the type to a fixed label and appends "-" plus rDataType when rDataType is
            // non-empty. A type not listed in the switch yields only the suffix, for example "-X",
            // or "" when there is no suffix.
            string returnName = "";
            string rDataTypeName = "";
            if (!string.IsNullOrEmpty(rDataType))
            {
                rDataTypeName = "-" + rDataType;
            }
            switch (searchType)
            {
                case ReportItemType.区下详细:
                    returnName = "小代理商产品信息";
                    break;
                case ReportItemType.全部分析:
                    returnName = "全部分析";
                    break;
                case ReportItemType.大区分析:
                    returnName = "大区分析";
                    break;
                case ReportItemType.顾问分析:
                    returnName = "顾问分析";
                    break;
                case ReportItemType.销售下属分析:
                    returnName = "销售下属分析";
                    break;
                case ReportItemType.区域分析:
                    returnName = "区域分析";
                    break;
                case ReportItemType.顾问下属分析:
                    returnName = "顾问下属分析";
                    break;
            }
            returnName += rDataTypeName;
            return returnName;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the components and handlers are set up first.
        /// </summary>
        public ConfrimInfo(MReportItem item, ISettingItem user)
            : this()
        {
            this.mReportItem = item;
            this.user = user;
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            var fileValue = TextBox_FileName.Text.Trim();
            // An empty or whitespace-only name keeps the dialog open and puts focus back on the
            // text box.
            if (string.IsNullOrEmpty(fileValue))
            {
                TextBox_FileName.Focus();
                return;
            }
            // mainControl must be set before Save is clicked, because the report folder comes from
            // it.
            var path = Path.Combine(mainControl.GetReportPath(), fileValue + ".zip");
            if (File.Exists(path))
            {
                try
                {
                    // If the existing file cannot be opened, for instance because another program
                    // holds it, the error is logged, the user is told, and the dialog stays open.
                    using (var fs = File.OpenRead(path))
                    {
                        fs.Close();
                    }
                }
                catch (Exception ex)
                {
                    MyLog.QH360.Print.Error("文件操作失败!" + ex);
                    MessageDialog.Show("该文件已经被打开，请关闭后再进行操作", "提示", MessageBoxButton.OK);
                    return;
                }
                // Yes removes the old file from disk and deletes its records by file name, using a
                // key built the same way DownLoadReport builds its own. This happens before any
                // new export runs. No keeps the dialog open.
                var result = MessageDialog.Show("文件夹下已经存在改文件名的文件，该文件会被覆盖，请确认!", "提示", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    //物理删除
                    File.Delete(path);
                    //从数据库删除
                    DBKey key = new DBKey() { Key = user.AccountID.ToString(), Type = Pro.Model.DBType.QH360 };
                    BReport.DeleteByFileName(key, fileValue);
                }
                else
                {
                    TextBox_FileName.Focus();
                    return;
                }
            }
            // Both values are set before Close so the caller can read them once the window has
            // closed.
            ReturnResult = true;
            FileName = fileValue;
            Close();
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            Close();
        }
    }
}
