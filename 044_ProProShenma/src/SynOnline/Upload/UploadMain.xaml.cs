/*
 * Runs a wizard window for uploading one account's data by swapping three user controls in and out
 * of the Carrier panel: a plan selector, an upload check and an uploading view, all created in the
 * constructor for the same user. SetUploadByTab runs on Loaded and picks the first page from
 * SelectTab. After that, Next and Pre move between pages and keep CurrentWin and the buttons'
 * enabled state in step with the control shown. Upload checks the access token, gives the check
 * step's UploadInfos to the uploading view and starts its background worker. Export copies the
 * error file reported by that worker, and closing while it runs asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pro.ProjectInterfaces;
using Pro.ProShenma.CommonClass;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProShenma.Manager;
using Pro.ProShenma.SynOnline.UploadClass;
using Pro.Log;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;
using MelriRio;

namespace Pro.ProShenma.SynOnline.Upload
{
    /// <summary>
    /// UploadMain.xaml 的交互逻辑
    /// </summary>
    public partial class UploadMain : FixedWindow
    {
        #region -> Property
        /// <summary>
        /// Read only by SetUploadByTab, where the Account value starts the wizard on the plan
        /// selector and every other value starts it on the check step.
        /// </summary>
        public DataType SelectTab { get; set; }

        /// <summary>
        /// The three page controls live for the whole window, so moving back and forth re-adds the
        /// same instances and keeps their state.
        /// </summary>
        private UploadChecking checking = null;

        private UploadSelector selector = null;

        private Uploading uploading = null;

        /// <summary>
        /// Tracks which page is in Carrier so Pre and Next know which swap to make; it is None only
        /// for the moment between removing one page and adding the next.
        /// </summary>
        private ControlType CurrentWin = ControlType.None;

        private SelectedData _object = null;

        private ISettingItem _user = null;

        /// <summary>
        /// Stays empty until the uploader raises OnErrorFileFinished, and while it is empty the
        /// Export button does nothing.
        /// </summary>
        private string errFilePath = string.Empty;

        public List<String> ExcludeUuids { get; set; }

        //aDBKey
        private DBKey aDBKey = null;

        //搜标上传状态
        public ShenmaEnum.UploadState State { get; set; }

        //是否所有计划
        private bool isSelectAll = false;
        #endregion

        #region -> Methods

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="user"></param>
        /// <param name="obj"></param>
        public UploadMain(DataType tab, ISettingItem user, SelectedData obj, bool isSelectAll, List<string> excludeUuids)
        {
            // This must run first, because the named buttons and Carrier used below exist only
            // after the XAML is loaded.
            InitializeComponent();

            //属性初始化
            SelectTab = tab;
            _user = user;
            this.isSelectAll = isSelectAll;
            ExcludeUuids = excludeUuids;
            // The account ID is turned into a string for the key, and the match database type is
            // paired with it.
            aDBKey = new DBKey { Key = user.AccountID.ToString(), Type = DBType.ShenmaMatch };

            //加载内容
            checking = new UploadChecking(_user);
            selector = new UploadSelector(_user);
            uploading = new Uploading(_user, this);
            // The only writer of errFilePath, so Export has something to copy only after the
            // uploader has produced an error file.
            uploading.Upload.OnErrorFileFinished += Upload_OnErrorFileFinished;

            _object = obj;

            //绑定事件
            this.Loaded += new RoutedEventHandler(UploadMain_Loaded);
            Button_Next.Click += new RoutedEventHandler(Button_Next_Click);
            Button_Pre.Click += new RoutedEventHandler(Button_Pre_Click);
            Button_Upload.Click += new RoutedEventHandler(Button_Upload_Click);
            Button_Close.Click += new RoutedEventHandler(Button_Close_Click);
            Button_Export.Click += new RoutedEventHandler(Button_Export_Click);
            this.Closed += UploadMain_Closed;
            this.Closing += new System.ComponentModel.CancelEventHandler(UploadMain_Closing);

            // Close and Export start hidden, and nothing in this class makes them visible.
            Button_Close.Visibility = Visibility.Collapsed;
            Button_Export.Visibility = Visibility.Collapsed;
        }

        private void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(errFilePath))
            {
                // Opening the file for writing and closing it at once checks that it exists and is
                // not locked; on failure the user sees a message and no save dialog opens.
                try
                {
                    using (System.IO.FileStream tmpFs = System.IO.File.OpenWrite(errFilePath))
                    {
                        tmpFs.Close();
                    }
                }
                catch (Exception ex)
                {
                    MessageDialog.Show("文件生成错误", "提示信息", MessageBoxButton.OK);
                    MyLog.Shenma.Print.Error("Source Error-File Error:" + ex.ToString());
                    return;
                }

                try
                {
                    Microsoft.Win32.SaveFileDialog theDialog = new Microsoft.Win32.SaveFileDialog();
                    // The suggested name is the part after the last backslash, so a path such as
                    // C:\tmp\err.csv suggests err.csv.
                    theDialog.FileName = errFilePath.Substring(errFilePath.LastIndexOf(@"\") + 1);
                    theDialog.DefaultExt = ".csv";
                    theDialog.Filter = "csv|*.csv";
                    if (theDialog.ShowDialog() == true)
                    {
                        // The copy overwrites any file already at the chosen location, because the
                        // overwrite flag is true.
                        System.IO.File.Copy(errFilePath, theDialog.FileName, true);
                        MessageDialog.Show("导出成功", "提示信息", MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    MessageDialog.Show(ex.Message, "提示信息", MessageBoxButton.OK);
                    MyLog.Shenma.Print.Error("Remove Error-File Error:" + ex.ToString());
                }
            }
        }

        private void Upload_OnErrorFileFinished(string filePath)
        {
            errFilePath = filePath;
        }

        /// <summary>
        /// 上传窗体关闭事件取消命令
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">CancelEventArgs</param>
        private void UploadMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The prompt appears only while the worker is busy; an idle window closes without
            // asking.
            if (uploading.Upload.BackWorker.IsBusy)
            {
                MessageBoxResult result = MessageDialog.Show("上传正在进行，确定取消吗？", "提示信息", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // Cancellation is only requested here, and the window is allowed to close
                    // without waiting for the worker to stop.
                    uploading.Upload.BackWorker.CancelAsync();
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 上传窗体关闭事件
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void UploadMain_Closed(object sender, EventArgs e)
        {
            // Runs after every close path, including the title-bar close, so the uploading control
            // is always told the user ended the session.
            uploading.IsUserCancel = true;
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            uploading.IsUserCancel = true;
        }

        /// <summary>
        /// 当从账户选择页面跳转的状态
        /// </summary>
        private void ButtonStatusByAccount()
        {
            // Given to the check control as ButtonStatusEvent on the account path, and it is what
            // re-enables Pre and Upload after Next disables all three buttons.
            Button_Pre.IsEnabled = true;
            Button_Upload.IsEnabled = true;
        }

        /// <summary>
        /// 当从物料选择页面跳转的状态
        /// </summary>
        private void ButtonStatusBySub()
        {
            // The sub-page path hides Pre, so only Upload needs to be enabled again.
            Button_Upload.IsEnabled = true;
        }


        /// <summary>
        /// 上传事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            bool success = false;
            DBKey aDBKey = new DBKey()
            {
                Key = _user.AccountID,
                Type = DBType.ShenmaMatch
            };
            //验证令牌
            ComandManager comandManger = new ComandManager(aDBKey, DataType.Material_Attribute);
            // If the token check fails the click ends here and no page changes; the true argument
            // is passed through to CheckAccessTokenComand unchanged.
            success = comandManger.CheckAccessTokenComand(_user, true);
            if (!success)
            {
                return;
            }

            // A second click while the worker is busy is ignored, so a running upload is never
            // restarted.
            if (!uploading.Upload.BackWorker.IsBusy)
            {
                //检测上传是否存在成功的物料
                if (checking.SuccessCount <= 0)
                {
                    MessageDialog.Show("没有可发布的物料！", "提示信息", MessageBoxButton.OK);
                    return;
                }
                if (Carrier.Children.Contains(checking))
                {
                    Carrier.Children.Remove(checking);
                    CurrentWin = ControlType.None;
                }

                if (!Carrier.Children.Contains(uploading))
                {
                    Carrier.Children.Add(uploading);
                    // The upload list is taken from the check step only when the uploading view is
                    // first added, at the same time as all three buttons are disabled.
                    uploading.Upload.Uploads = checking.UploadInfos;
                    CurrentWin = ControlType.UploadingWin;
                    Button_Pre.IsEnabled = false;
                    Button_Next.IsEnabled = false;
                    Button_Upload.IsEnabled = false;
                }

                // Runs on every accepted click, including when the uploading view was already
                // shown.
                uploading.Upload.BackWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 事件调用控件
        /// </summary>
        public void SetUploadByTab()
        {
            // The account tab (the tree's 上传, 上传全部) starts on the plan selector and reaches the
            // account check of the ticked plans through Next. Every other tab (the plan grid's
            // among them) goes straight to the check step with the data passed to the
            // constructor, and the Pre and Next buttons are hidden.
            switch (SelectTab)
            {
                case DataType.Account:
                    // Pre and Upload stay disabled on the selector page; Next is the only way
                    // forward.
                    Carrier.Children.Add(selector);
                    checking.Tab = this.SelectTab;
                    checking.ButtonStatusEvent = () => { ButtonStatusByAccount(); };
                    CurrentWin = ControlType.SelecterWin;
                    Button_Pre.IsEnabled = false;
                    Button_Upload.IsEnabled = false;
                    Button_Next.IsEnabled = true;
                    break;
                default:
                    // Removes any selector or uploading page left over, so Carrier holds only the
                    // check page on this path.
                    if (Carrier.Children.Contains(selector))
                    {
                        Carrier.Children.Remove(selector);
                    }
                    if (Carrier.Children.Contains(uploading))
                    {
                        Carrier.Children.Remove(uploading);
                    }    

                    checking.Tab = this.SelectTab;
                    // The selection passed to the constructor goes straight to the check step,
                    // with no plan list from the selector.
                    checking.SelectedData = _object;
                    checking.ButtonStatusEvent = () => { ButtonStatusBySub(); };
                    Carrier.Children.Add(checking);
                    CurrentWin = ControlType.UploadCheckWin;
                    Button_Pre.Visibility =Visibility.Collapsed;
                    // Upload stays disabled until the check step calls ButtonStatusBySub.
                    Button_Upload.IsEnabled = false;
                    Button_Next.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// 上一步事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Pre_Click(object sender, RoutedEventArgs e)
        {
            switch (CurrentWin)
            {
                //添加Checking窗体隐藏
                case ControlType.UploadCheckWin:
                    // Going back from the check step puts the selector back; the selector's Loaded
                    // guard keeps the ticks the user already made.
                    if (Carrier.Children.Contains(checking))
                    {
                        Carrier.Children.Remove(checking);
                        CurrentWin = ControlType.None;
                    }
                    if (!Carrier.Children.Contains(selector))
                    {
                        Carrier.Children.Add(selector);
                        CurrentWin = ControlType.SelecterWin;
                        Button_Pre.IsEnabled = false;
                        Button_Next.IsEnabled = true;
                        Button_Upload.IsEnabled = false;
                    }
                    break;
                case ControlType.UploadingWin:
                    // Going back from the uploading view re-adds the check page without clearing
                    // the UploadInfos already given to the uploader.
                    if (Carrier.Children.Contains(uploading))
                    {
                        Carrier.Children.Remove(uploading);
                        CurrentWin = ControlType.None;
                    }
                    if (!Carrier.Children.Contains(checking))
                    {
                        Carrier.Children.Add(checking);
                        CurrentWin = ControlType.UploadCheckWin;
                        Button_Pre.IsEnabled = true;
                        Button_Next.IsEnabled = true;
                        Button_Upload.IsEnabled = false;
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// 下一步处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Next_Click(object sender, RoutedEventArgs e)
        {
            switch (CurrentWin)
            {
                case ControlType.SelecterWin:
                    // An empty selection is stored as null rather than as an empty list.
                    List<string> use = selector.GetSelectedPlanId();
                    if (use != null && use.Count > 0)
                    {
                        checking.SelectPlanUuids = use;
                    }
                    else
                    {
                        checking.SelectPlanUuids = null;
                    }

                    if (Carrier.Children.Contains(selector))
                    {
                        Carrier.Children.Remove(selector);
                        CurrentWin = ControlType.None;
                    }

                    // The check control gets a reference to this window before it is shown.
                    checking.UploadMainControl = this;
                    if (!Carrier.Children.Contains(checking))
                    {
                        Carrier.Children.Add(checking);
                        CurrentWin = ControlType.UploadCheckWin;
                        // All three buttons stay disabled until the check control invokes
                        // ButtonStatusByAccount.
                        Button_Pre.IsEnabled = false;
                        Button_Next.IsEnabled = false;
                        Button_Upload.IsEnabled = false;
                    }
                    break;
                default: break;
            }
        }

        #endregion

        #region enum
        /// <summary>
        /// Names the page currently in Carrier, using the values that CurrentWin holds.
        /// </summary>
        public enum ControlType { None, SelecterWin, UploadCheckWin, UploadingWin }
        #endregion

        private void UploadMain_Loaded(object sender, RoutedEventArgs e)
        {
            this.SetUploadByTab();
        }
    }
}
