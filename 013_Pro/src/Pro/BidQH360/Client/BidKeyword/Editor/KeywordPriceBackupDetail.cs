using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using BidSync;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.DataGridView;
using Pro.BidQH360.Client.ExControls.Controls;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 关键词历史价格（出价备份）：左边是账户的出价备份，右边是选中备份里的关键词与备份时的出价；
    /// 勾选关键词后“恢复”把它们的出价改回备份价格，“删除备份”删掉选中的备份（云端与本地）。
    /// 右侧列表由 KeywordPriceBackupHelper 分页装载。
    /// </summary>
    public class KeywordPriceBackupDetail : PopupWindow
    {
        private readonly DBKey currentDBKey;
        private readonly ListBox ListBox_List = new ListBox { DisplayMemberPath = "BackupName", Margin = new Thickness(0, 0, 10, 0) };
        private readonly TextBox TextBox_Search = new TextBox { Width = 200, Margin = new Thickness(10, 0, 0, 0) };
        private readonly Label Lable_ErrorTs = new Label { Foreground = System.Windows.Media.Brushes.Red };
        private readonly ScrollBar MyScrollBar = new ScrollBar { Orientation = Orientation.Vertical };

        public readonly CheckBox SelectAllCheck = new CheckBox();
        public readonly CustomDataGrid CustomeGridList = new CustomDataGrid();
        public readonly CountLabel RecordCount = new CountLabel { VerticalAlignment = VerticalAlignment.Center };

        public KeywordPriceBackupDetail(DBKey dbkey)
        {
            currentDBKey = dbkey;
            Title = "关键词历史价格";
            Width = 1000;
            Height = 640;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Content = BuildLayout();

            SelectAllCheck.Checked += (s, e) => KeywordPriceBackupHelper.RefreshBindingData();
            SelectAllCheck.Unchecked += (s, e) => KeywordPriceBackupHelper.ClearSelection();
            ListBox_List.SelectionChanged += (s, e) => LoadCenter();
            TextBox_Search.TextChanged += (s, e) => KeywordPriceBackupHelper.ToDisplayCenter(currentDBKey);
            Closing += (s, e) => KeywordPriceBackupHelper.PriceBackupDetail = null;

            KeywordPriceBackupHelper.PriceBackupDetail = this;
            CustomeGridList.SelectIndexDic = BKPriceBackupDetail.SelectIndexDic;
            CustomeGridList.MScrollBar = MyScrollBar;
            CustomeGridList.InitControl();
            CustomeGridList.GridCopyItem = KeywordPriceBackupHelper.CopyDetail;
            CustomeGridList.GridGetIndexByPost = KeywordPriceBackupHelper.GetBindingIndexRange;
            CustomeGridList.GridLoadDataByPost = KeywordPriceBackupHelper.LoadDisplayData;
            CustomeGridList.GridSetSelectValue = KeywordPriceBackupHelper.SetItemSelected;
            CustomeGridList.GridSortBindingDataIndex = KeywordPriceBackupHelper.ApplySort;
            CustomeGridList.GridSelectCountChanged = KeywordPriceBackupHelper.UpdateSelectAllState;
            BKPriceBackupDetail.GridClearMateInfo = KeywordPriceBackupHelper.ResetBindingDisplay;
            BKPriceBackupDetail.GridUpdateData = KeywordPriceBackupHelper.UpdateGridStatus;
            BKPriceBackupDetail.GridUpdateSrcoll = KeywordPriceBackupHelper.UpdateGridScroll;
            BKPriceBackupDetail.ToSelectAll = KeywordPriceBackupHelper.RefreshBindingData;
            PreviewMouseMove += CustomeGridList.ParentControl_PreviewMouseMove;

            LoadLeft();
            KeywordPriceBackupHelper.SyncData(currentDBKey, (backup, removed) => Dispatcher.Invoke(LoadLeft), null);
        }

        /// <summary>
        /// 搜索框中的关键词筛选（空时没有条件），与所选备份的条件一起决定右侧列表。
        /// </summary>
        public List<SqlWhere> GetSqlWhere()
        {
            List<SqlWhere> wheres = new List<SqlWhere>();
            string text = null;
            Dispatcher.Invoke(() => text = TextBox_Search.Text);
            if (!string.IsNullOrWhiteSpace(text))
                wheres.Add(new SqlWhere { ColumnName = EKPriceBackupDetail.Keyword.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Like, Value = text.Trim() });
            return wheres;
        }

        private UIElement BuildLayout()
        {
            Grid root = new Grid { Margin = new Thickness(10) };
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            DockPanel top = new DockPanel { Margin = new Thickness(0, 0, 0, 8) };
            DockPanel.SetDock(RecordCount, Dock.Right);
            top.Children.Add(RecordCount);
            top.Children.Add(new Label { Content = "搜索关键词：", Margin = new Thickness(250, 0, 0, 0) });
            top.Children.Add(TextBox_Search);
            Grid.SetRow(top, 0);
            root.Children.Add(top);

            Grid body = new Grid();
            body.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(240) });
            body.ColumnDefinitions.Add(new ColumnDefinition());
            body.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetColumn(ListBox_List, 0);
            body.Children.Add(ListBox_List);

            DataGridTemplateColumn check = new DataGridTemplateColumn { Header = SelectAllCheck, Width = 40 };
            FrameworkElementFactory box = new FrameworkElementFactory(typeof(CheckBox));
            box.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            box.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsSelected") { Mode = BindingMode.OneWay });
            check.CellTemplate = new DataTemplate { VisualTree = box };
            CustomeGridList.Columns.Add(check);
            CustomeGridList.Columns.Add(new DataGridTextColumn { Header = "关键词", Binding = new Binding("Keyword"), SortMemberPath = EKPriceBackupDetail.Keyword.ToString(), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
            CustomeGridList.Columns.Add(new DataGridTextColumn { Header = "推广计划", Binding = new Binding("PlanName"), SortMemberPath = EKPriceBackupDetail.PlanName.ToString(), Width = 140 });
            CustomeGridList.Columns.Add(new DataGridTextColumn { Header = "推广组", Binding = new Binding("GroupName"), SortMemberPath = EKPriceBackupDetail.GroupName.ToString(), Width = 140 });
            CustomeGridList.Columns.Add(new DataGridTextColumn { Header = "PC出价", Binding = new Binding("PCPrice"), SortMemberPath = EKPriceBackupDetail.PCPrice.ToString(), Width = 80 });
            CustomeGridList.Columns.Add(new DataGridTextColumn { Header = "移动出价", Binding = new Binding("MBPrice"), SortMemberPath = EKPriceBackupDetail.MBPrice.ToString(), Width = 80 });
            CustomeGridList.IsReadOnly = true;
            Grid.SetColumn(CustomeGridList, 1);
            body.Children.Add(CustomeGridList);
            Grid.SetColumn(MyScrollBar, 2);
            body.Children.Add(MyScrollBar);
            Grid.SetRow(body, 1);
            root.Children.Add(body);

            DockPanel bottom = new DockPanel { Margin = new Thickness(0, 8, 0, 0) };
            Button restore = new Button { Content = "恢复", Width = 80, Margin = new Thickness(0, 0, 10, 0) };
            Button delete = new Button { Content = "删除备份", Width = 80, Margin = new Thickness(0, 0, 10, 0) };
            Button cancel = new Button { Content = "取消", Width = 80 };
            restore.Click += (s, e) => RestorePrice();
            delete.Click += (s, e) => DeleteBackup();
            cancel.Click += (s, e) => Close();
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(restore);
            buttons.Children.Add(delete);
            buttons.Children.Add(cancel);
            DockPanel.SetDock(buttons, Dock.Right);
            bottom.Children.Add(buttons);
            bottom.Children.Add(Lable_ErrorTs);
            Grid.SetRow(bottom, 2);
            root.Children.Add(bottom);
            return root;
        }

        private void LoadLeft()
        {
            string selected = (ListBox_List.SelectedItem as MKPriceBackup)?.Backupuuid;
            List<MKPriceBackup> backups = (BKPriceBackup.GetList(currentDBKey) ?? new List<MKPriceBackup>()).OrderByDescending(b => b.CreateTime).ToList();
            ListBox_List.ItemsSource = backups;
            ListBox_List.SelectedItem = backups.FirstOrDefault(b => b.Backupuuid == selected) ?? backups.FirstOrDefault();
        }

        private void LoadCenter()
        {
            MKPriceBackup backup = ListBox_List.SelectedItem as MKPriceBackup;
            if (backup == null)
            {
                KeywordPriceBackupHelper.CurrentBackupUuid = null;
                KeywordPriceBackupHelper.ToClearDisplayCenter();
                return;
            }
            KeywordPriceBackupHelper.CurrentBackupUuid = backup.Backupuuid;
            KeywordPriceBackupHelper.ToDisplayCenter(currentDBKey);
        }

        private void RestorePrice()
        {
            try
            {
                MKPriceBackup backup = ListBox_List.SelectedItem as MKPriceBackup;
                if (backup == null)
                {
                    MessageDialog.Show("没有需要恢复的备份");
                    return;
                }
                List<long> keywordIds = BKPriceBackupDetail.SelectIndexDic.Keys.ToList();
                if (keywordIds.Count == 0)
                {
                    MessageDialog.Show("请选择你要恢复的关键词");
                    return;
                }
                BidTaskOptions options = new BidTaskOptions { backupuuid = backup.Backupuuid };
                options.SetModuleCode(BidModuleCode.Backup);
                if (new BidUpdater(currentDBKey, keywordIds).StartKeywordUpdate(options, backup.Backupuuid))
                    DialogResult = true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("恢复备份价格", ex);
            }
        }

        private void DeleteBackup()
        {
            try
            {
                MKPriceBackup backup = ListBox_List.SelectedItem as MKPriceBackup;
                if (backup == null) return;
                if (MessageDialog.Show("确认删除备份：" + backup.BackupName + " 吗？", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
                var result = APIServiceV2.DelSoftDataFile(new FileSoftData_DelReq { fids = new List<string> { backup.Backupuuid } });
                if (result.status != ResutStatus.成功)
                {
                    Lable_ErrorTs.Content = result.GetFirstErroMsg();
                    return;
                }
                BKPriceBackup.DeletePriceBackup(currentDBKey, backup.Backupuuid);
                LoadLeft();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("删除备份失败:", ex);
            }
        }
    }
}
