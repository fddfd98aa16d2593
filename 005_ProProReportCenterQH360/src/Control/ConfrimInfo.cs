/*
 * Confirmation dialog shown before a report is saved. It shows the account, date range, report
 * kind and daily flag of an MReportItem and lets the user edit the file name. On save it checks
 * the target under the main control's SavePath. If that file exists, it must be openable and the
 * user must agree to replace it; the file and its database record are then deleted. Callers read
 * ReturnResult and FileName after the dialog closes. _reportMainControl must be set before Save is
 * clicked.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.Bll.QH360;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.ProjectInterfaces;
using Pro.ProReportCenterQH360.Model;

namespace Pro.ProReportCenterQH360.Control
{
    /// <summary>
    /// ConfrimInfo.xaml 的交互逻辑
    /// </summary>
    public partial class ConfrimInfo : FixedWindow
    {
        /// <summary>
        /// 设置是否需要导出
        /// </summary>
        public bool ReturnResult = false;
        /// <summary>
        /// 存储create_UUID,与TimeRangeTitleStr属性进行页面绑定
        /// </summary>
        private MReportItem _confirmItem;
        /// <summary>
        /// 设置返回的文件名称
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Set by the caller. Save reads SavePath from it to build the target path.
        /// </summary>
        internal MainControl _reportMainControl;

        /// <summary>
        /// Used only to build the DBKey when an existing report is replaced.
        /// </summary>
        private ISettingItem _user;

        public ConfrimInfo()
        {
            InitializeComponent();
            Button_Cancle.Click += Button_Cancle_Click;
            Button_Save.Click += Button_Save_Click;
            this.Loaded += ConfrimInfo_Loaded;
        }

        /// <summary>
        /// Filling happens on Loaded, not in the constructor. The two-argument constructor sets
        /// _confirmItem only after this() has run, and a caller may set FileName after
        /// construction.
        /// </summary>
        void ConfrimInfo_Loaded(object sender, RoutedEventArgs e)
        {
            InitFormContent();
        }

        /// <summary>
        /// 初始化弹窗里的文本框
        /// </summary>
        private void InitFormContent()
        {
            // Without an item the labels and text box keep their designed content.
            if (_confirmItem != null)
            {
                Label_Account.Content = _confirmItem.accountName;
                Label_TimeRangeStart.Content = _confirmItem.dateRange;
                Label_ReportType.Content = GetReportName(_confirmItem.SearchType, _confirmItem.rDataType);
                Label_DayPart.Content = _confirmItem.isDaily ? "分日" : "不分日";
                TextBox_FileName.Text = FileName;
            }
        }

        /// <summary>
        /// 自定义报告类型
        /// </summary>
        /// <param name="level"></param>
        /// <param name="datatype"></param>
        /// <returns></returns>
        private string GetReportName(Pro.Model.Enum.QH360Enum.ReportItemType level, string datatype) {
            // Maps the report type to a label and appends " - " plus datatype when one is given.
            // APlan with datatype "X" gives "计划 - X". An unlisted type yields only the suffix.
            string ret = "";
            string bindedatatype = "";
            if (!string.IsNullOrEmpty(datatype)) {
                bindedatatype = " - " + datatype;
            }

            switch (level)
            {
                case Pro.Model.Enum.QH360Enum.ReportItemType.Create:
                    ret = "账户";
                    break;
                case Pro.Model.Enum.QH360Enum.ReportItemType.APlan:
                    ret = "计划";
                    break;
                case Pro.Model.Enum.QH360Enum.ReportItemType.AGroup:
                    ret = "推广组";
                    break;
                case Pro.Model.Enum.QH360Enum.ReportItemType.AKeyWord:
                    ret = "关键词";
                    break;
                case Pro.Model.Enum.QH360Enum.ReportItemType.ACreate:
                    ret = "创意";
                    break;
                case Pro.Model.Enum.QH360Enum.ReportItemType.ASearchWord:
                    ret = "搜索词";
                    break;
                case Pro.Model.Enum.QH360Enum.ReportItemType.ASendUrl:
                    ret = "子链";
                    break;
            }
            ret += bindedatatype;
            return ret;
        
        }
        public ConfrimInfo(MReportItem item,ISettingItem user)
            : this()
        {
            _confirmItem = item;
            _user = user;
        }
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            // An empty name keeps the dialog open. The report's extension (".csv", an analysis
            // report's ".xlsx") is always appended to the typed name, whatever extension it
            // already has.
            string fileName = TextBox_FileName.Text.Trim();
            if (string.IsNullOrEmpty(fileName))
            {
                TextBox_FileName.Focus();
                return;
            }
            //判断保存的文件是否存在
            string targetPath = Path.Combine(_reportMainControl.SavePath, fileName + _confirmItem.Extension);
            // The target combines SavePath, the trimmed name and the item's extension.
            if (File.Exists(targetPath))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(targetPath))
                    {
                        fs.Close();   //文件是否占用
                    }
                }
                catch (Exception ex)
                {
                    MyLog.ProReportCenterQH360.Print.Error("文件正在使用，请关闭后重试：" + ex);
                    MessageDialog.Show("文件正在使用，请关闭后重试", "提示", MessageBoxButton.OK);
                    return;
                }
                MessageBoxResult result = MessageDialog.Show("存在同名文件,是否继续并替换文件？", "信息确认", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    //删除文件
                    File.Delete(targetPath);
                    //删除文件记录
                    DBKey adbKey = new DBKey() { Key = _user.AccountID.ToString(), Type = DBType.ProReportCenterQH360 };
                    // The database record is removed by the bare name without extension, matching
                    // the FileName column.
                    BReport.DeleteByFileName(adbKey,fileName);
                }
                else
                {
                    TextBox_FileName.Focus();
                    return;
                }
            }
            // FileName is overwritten with the trimmed name, and the caller uses that name once
            // ReturnResult is true.
            ReturnResult = true;
            FileName = fileName;
            this.Close();

        }
        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            ReturnResult = false;
            this.Close();
        }
    }
}
