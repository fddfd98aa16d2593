/*
 * Builds the AccountInfo editor and links it to the current account item from MyClass. GetEditor
 * creates the control, and InitData copies the account name and platform into it and subscribes to
 * its request events. The first Loaded event clears and reloads both panels. Account data and the
 * seven-day report are fetched on thread-pool threads through DataLogic with LCenter.BothDown and
 * pushed back through the editor's Dispatcher, with each refresh button disabled until its fetch
 * ends. Choosing a different account in the selector reloads both panels and raises
 * AccountChanged, and the detail dialogs read the MyClass.MAccountInfo cached by the last data
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using static Pro.GallaLor.Logic.LCenter;
using Pro.ProjectInterfaces;
using Pro.GallaLor.Common;


namespace Pro.GallaLor.Control.Manager
{
    public class MAccountInfo
    {
        /// <summary>
        /// Raised after the account selector closes with a current item whose AccountID differs
        /// from the one read before the dialog, once both refreshes have been started.
        /// </summary>
        public event DelegatePhysicalStateChanged AccountChanged;

        /// <summary>
        /// Replaced on each GetEditor call, and every other member works on the latest instance, so
        /// GetEditor must run before CanAccountChange or any refresh.
        /// </summary>
        private AccountInfo _Editor;
        private ISettingItem _CurrentItem;

        #region 成员方法（公开）
        /// <summary>
        /// 获取账户信息编辑器
        /// </summary>
        /// <returns></returns>
        public AccountInfo GetEditor()
        {
            _Editor = new AccountInfo();
            _Editor.Loaded += new RoutedEventHandler(_Editor_Loaded);
            InitData(_Editor);
            return _Editor;
        }

        /// <summary>
        /// 获取或设置是否能切换账户
        /// </summary>
        public bool CanAccountChange
        {
            get
            {
                bool vResult = false;
                // Invoke runs synchronously on the editor's UI thread, so vResult is filled before
                // it is returned and the getter can be called from any thread.
                _Editor.Dispatcher.Invoke(new Action(delegate { vResult = _Editor.CanAccountChange; }));
                return vResult;
            }
            set
            {
                // BeginInvoke only queues the write and returns at once, so a read straight after
                // a set from another thread may still see the old value.
                _Editor.Dispatcher.BeginInvoke(new Action(delegate { _Editor.CanAccountChange = value; }));
            }
        }
        #endregion


        #region 成员方法（私有）
        /// <summary>
        /// Belongs to this instance, not to the editor: once the first Loaded sets it, editors made
        /// by later GetEditor calls skip this initial reload.
        /// </summary>
        bool isloaded;
        private void _Editor_Loaded(object sender, RoutedEventArgs e)
        {
            if (!isloaded)
            {
                isloaded = true;
                // Without a current item both panels are left as they are.
                if (MyClass.GetCurrentItem() != null)
                {
                    _Editor.ClearData();
                    _Editor.ClearReport();
                    RefreshData();
                    RefreshReport();
                }
            }
        }

        /// <summary>
        /// 初始化编辑控件中的数据
        /// </summary>
        /// <param name="control"></param>
        public void InitData(AccountInfo control)
        {
            // Works on _Editor, so GetEditor must have assigned it first.
            _CurrentItem = MyClass.GetCurrentItem();

            if (_CurrentItem != null)
            {
                _Editor.AccountName = _CurrentItem.AccountName;
                _Editor.AccoutPlatType = _CurrentItem.Platform;
            }

            // Handlers are added with no matching removal, so InitData should run once per editor
            // or each request would be handled more than once.
            _Editor.Event_AccountChange += new RoutedEventHandler(_Editor_Event_AccountChange);

            _Editor.Event_RefreshData += new RoutedEventHandler(_Editor_Event_RefreshData);
            _Editor.Event_RefreshReport += new RoutedEventHandler(_Editor_Event_RefreshReport);
            _Editor.Event_RegionsDetail += new RoutedEventHandler(_Editor_Event_RegionsDetail);
            _Editor.Event_ExcludeIPDetail += new RoutedEventHandler(_Editor_Event_ExcludeIPDetail);
        }

        private void _Editor_Event_AccountChange(object sender, RoutedEventArgs e)
        {
            bool vCanChange = true;

            // Read before the dialog so a changed account can be detected afterwards; null when
            // there is no current item.
            string accountID = MyClass.GetCurrentItem() != null ? MyClass.GetCurrentItem().AccountID : null;
            if (vCanChange)
            {
                // After the dialog this handler reads the current item back from MyClass rather
                // than from the selector.
                AccountSelector vSelector = new AccountSelector(MyClass.GetCurrentItem());
                vSelector.Owner = System.Windows.Application.Current.MainWindow;
                if (vSelector.ShowDialog().Value)
                {
                    _CurrentItem = MyClass.GetCurrentItem();
                    _Editor.AccountName = _CurrentItem.AccountName;
                    _Editor.AccoutPlatType = _CurrentItem.Platform;
                }

                // Refresh and broadcast only when the account ID differs from the one read before
                // the dialog; for example, no item before and an item after counts as a change,
                // while reselecting the same account does nothing.
                if (MyClass.GetCurrentItem() != null && accountID != MyClass.GetCurrentItem().AccountID)
                {
                    RefreshData();
                    RefreshReport();
                    //进行选择账户后

                    //广播
                    if (this.AccountChanged != null)
                    {
                        this.AccountChanged(this, new PhysicalStateChangedArgs());
                    }
                }
            }
        }

        private void _Editor_Event_RefreshData(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }

        void RefreshData()
        {
            try
            {
                // Disabled on the calling thread before the work is queued, so further clicks
                // cannot start a second fetch until a Dispatcher callback enables the button
                // again.
                _Editor.Button_RefreshData.IsEnabled = false;
                ThreadPool.QueueUserWorkItem(delegate
                {
                    //清除原有数据
                    _Editor.ClearData();
                    // Results are cached on MyClass so the region and excluded-IP dialogs can read
                    // them later.
                    MyClass.MAccountInfo = DataLogic.GetAccountInfo(Logic.LCenter.BothDown);
                    MyClass.DataCount = DataLogic.GetDataCounts(Logic.LCenter.BothDown);
                    // Both values must be non-null for the panel to be filled; otherwise only the
                    // button is enabled again and the panel stays cleared.
                    if (MyClass.MAccountInfo != null && MyClass.DataCount != null)
                    {
                        _Editor.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            _Editor.SetMAccount(MyClass.MAccountInfo);
                            _Editor.SetMCount(MyClass.DataCount);
                            _Editor.Button_RefreshData.IsEnabled = true;
                        }));
                    }
                    else
                    {
                        _Editor.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            _Editor.Button_RefreshData.IsEnabled = true;
                        }));
                    }
                });
            }
            catch (Exception ex)
            {
                // Covers the synchronous part, which disables the button and queues the work; the
                // worker delegate itself runs later on another thread.
                Log.MyLog.GallaLor.Print.Error("体检左侧更新账户数据出错", ex);
                _Editor.Dispatcher.BeginInvoke(new Action(delegate
                {
                    _Editor.Button_RefreshData.IsEnabled = true;
                }));
            }
        }

        private void _Editor_Event_RefreshReport(object sender, RoutedEventArgs e)
        {
            RefreshReport();
        }

        void RefreshReport()
        {
            try
            {
                _Editor.Button_RefreshReport.IsEnabled = false;
                ThreadPool.QueueUserWorkItem(delegate
                {
                    _Editor.ClearReport();
                    List<Pro.GallaLor.DalModel.Baidu.MAccountReport> reportList = DataLogic.GetAccountReportSevenDay(Logic.LCenter.BothDown);
                    // A null or empty list leaves the report panel cleared and only enables the
                    // button again.
                    if (reportList == null || reportList.Count < 1)
                    {
                        _Editor.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            _Editor.Button_RefreshReport.IsEnabled = true;
                        }));
                        return;
                    }
                    List<Pro.GallaLor.DalModel.Baidu.VAccountReport> VList = new List<Pro.GallaLor.DalModel.Baidu.VAccountReport>();

                    // Starting one day before the first row makes that row fall into the
                    // contiguous branch.
                    var preDate = reportList[0].ReportDate.AddDays(-1);
                    foreach (var item in reportList)
                    {
                        // Rows for Day1, Day2 and Day5 give Day1 and Day2 unchanged, then zero
                        // rows for Day3 and Day4, then Day5; a row dated on or before the previous
                        // one matches neither branch and is not added.
                        if (item.ReportDate == preDate.AddDays(1))
                        {
                            Pro.GallaLor.DalModel.Baidu.VAccountReport vr = new DalModel.Baidu.VAccountReport(item);
                            VList.Add(vr);
                        }
                        else if (item.ReportDate > preDate.AddDays(1))
                        {
                            for (var date = preDate.AddDays(1); date < item.ReportDate; date = date.AddDays(1))
                            {
                                // Each missing day copies the following real row and then zeroes
                                // its metrics, so any field not reset below keeps that row's
                                // value.
                                Pro.GallaLor.DalModel.Baidu.VAccountReport vr = new DalModel.Baidu.VAccountReport(item);
                                vr.ReportDate = date;
                                vr.Impression = 0;
                                vr.Click = 0;
                                vr.Conversion = 0;
                                vr.Cost = 0;
                                vr.Cpc = 0;
                                vr.Cpm = 0;
                                vr.Ctr = 0;
                                VList.Add(vr);
                            }
                            VList.Add(new DalModel.Baidu.VAccountReport(item));
                        }
                        // The real row after a gap is added after its zero rows.
                        preDate = item.ReportDate;
                    }

                    _Editor.Dispatcher.BeginInvoke(new Action(delegate
                    {
                        _Editor.SetReport(VList);
                        _Editor.Button_RefreshReport.IsEnabled = true;
                    }));
                });
            }
            catch (Exception ex)
            {
                Log.MyLog.GallaLor.Print.Error("体检左侧更新报告数据出错", ex);
            }
        }
        void _Editor_Event_ExcludeIPDetail(object sender, RoutedEventArgs e)
        {
            //打开排除IP地域详情
            if (MyClass.MAccountInfo == null) return;
            // Reached only once a data refresh has cached MyClass.MAccountInfo; the dialog is
            // modal over the main window.
            Window.ExcludeIPDetail vDialog = new Window.ExcludeIPDetail();
            vDialog.Owner = System.Windows.Application.Current.MainWindow;
            vDialog.SetExcludeIP(MyClass.MAccountInfo.excludeIp);
            vDialog.ShowDialog();
        }

        private void _Editor_Event_RegionsDetail(object sender, RoutedEventArgs e)
        {
            //打开地域详情
            if (MyClass.MAccountInfo == null) return;
            Window.RegionsDetail vDialog = new Window.RegionsDetail();
            vDialog.Owner = System.Windows.Application.Current.MainWindow;
            vDialog.Label = "账户名称";
            // The name is read from the current item, while the regions come from the account info
            // cached by the last refresh.
            vDialog.Name = MyClass.GetCurrentItem().AccountName;
            vDialog.SetRegions(MyClass.MAccountInfo.regionTarget);
            vDialog.ShowDialog();
        }
        #endregion
    }
}
