using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Common.Tools;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 出价文件夹的名称：新建文件夹（只给账户时）、把关键词放进按名称找到或新建的文件夹（给了关键词时）、
    /// 给文件夹改名（给了文件夹 id 时）。CheckBox_SetRule 勾上时，放进文件夹的关键词改用文件夹的规则。
    /// 确定且写入成功时 DialogResult 为 true。
    /// </summary>
    public class BidFolderEditor : PopupWindow
    {
        private readonly DBKey dbKey;
        private readonly List<long> keywordIds;
        private readonly string folderuuid;
        private readonly Label Lable_ErrorTs = new Label { Foreground = System.Windows.Media.Brushes.Red };

        public readonly TextBox TextBox_BidFolder = new TextBox { Width = 260, Margin = new Thickness(0, 0, 0, 8) };
        public readonly CheckBox CheckBox_SetRule = new CheckBox { Content = "关键词使用文件夹的规则", Margin = new Thickness(0, 0, 0, 8) };

        public BidFolderEditor(DBKey dbkey)
            : this(dbkey, null, null)
        {
        }

        public BidFolderEditor(DBKey dbkey, List<long> keywordIds)
            : this(dbkey, keywordIds, null)
        {
        }

        public BidFolderEditor(DBKey dbkey, string folderuuid)
            : this(dbkey, null, folderuuid)
        {
        }

        private BidFolderEditor(DBKey dbkey, List<long> keywordIds, string folderuuid)
        {
            dbKey = dbkey;
            this.keywordIds = keywordIds;
            this.folderuuid = folderuuid;
            Title = string.IsNullOrEmpty(folderuuid) ? "新建文件夹" : "修改文件夹";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new Label { Content = "文件夹名称：" });
            panel.Children.Add(TextBox_BidFolder);
            panel.Children.Add(CheckBox_SetRule);
            panel.Children.Add(Lable_ErrorTs);
            panel.Children.Add(OkCancelButtons(Save));
            Content = panel;

            if (!string.IsNullOrEmpty(folderuuid))
            {
                MBidFolder folder = BBidFolder.GetMForder(dbKey, folderuuid);
                if (folder != null) TextBox_BidFolder.Text = folder.Name;
                CheckBox_SetRule.Visibility = Visibility.Collapsed;
            }
            else if (keywordIds != null && keywordIds.Count > 0)
            {
                CheckBox_SetRule.IsChecked = true;
            }
            else
            {
                CheckBox_SetRule.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>“确定”（调 save）与“取消”两个按钮，靠右排（文件夹选择窗口也用）。</summary>
        internal static StackPanel OkCancelButtons(Action save)
        {
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button { Content = "确定", Width = 80, Margin = new Thickness(0, 0, 10, 0), IsDefault = true };
            Button cancel = new Button { Content = "取消", Width = 80, IsCancel = true };
            ok.Click += (s, e) => save();
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            return buttons;
        }

        private void Save()
        {
            try
            {
                string name = (TextBox_BidFolder.Text ?? string.Empty).Trim();
                if (name.Length == 0)
                {
                    Lable_ErrorTs.Content = "请输入文件夹名称";
                    return;
                }
                string same = BBidFolder.GetMFolderuuidMemoryByName(dbKey, name, folderuuid ?? string.Empty);
                if (!string.IsNullOrEmpty(folderuuid))
                {
                    if (!string.IsNullOrEmpty(same))
                    {
                        Lable_ErrorTs.Content = "已有同名的文件夹";
                        return;
                    }
                    MBidFolder change = new MBidFolder { Name = name, Pinyin = PinYinConverter.GetFirst(name), UpdateTime = DateTime.Now };
                    if (!BBidFolderBase.Update(dbKey, change, new List<SqlWhere> { new SqlWhere { ColumnName = EBidFolder.Folderuuid.ToString(), Search = SearchSign.Equal, Value = folderuuid } }))
                    {
                        Lable_ErrorTs.Content = "保存失败";
                        return;
                    }
                    BBidFolder.ResetMFolderMemory(dbKey);
                    DialogResult = true;
                    return;
                }
                string target = same;
                if (string.IsNullOrEmpty(target))
                {
                    target = MyTools.NewGuid();
                    DateTime now = DateTime.Now;
                    MBidFolder folder = new MBidFolder { Folderuuid = target, Name = name, Pinyin = PinYinConverter.GetFirst(name), CreateTime = now, UpdateTime = now };
                    if (!BBidFolderBase.Insert(dbKey, folder))
                    {
                        Lable_ErrorTs.Content = "保存失败";
                        return;
                    }
                }
                else if (keywordIds == null || keywordIds.Count == 0)
                {
                    // 新建时同名的文件夹已有，不再建；放关键词时就放进那个文件夹。
                    Lable_ErrorTs.Content = "已有同名的文件夹";
                    return;
                }
                if (keywordIds != null && keywordIds.Count > 0)
                {
                    if (!BBidFolder.UpdateBidFolder(dbKey, target, keywordIds))
                    {
                        Lable_ErrorTs.Content = "保存失败";
                        return;
                    }
                    if (CheckBox_SetRule.IsChecked != true)
                        BBidKeywordRulesBase.Update(dbKey, new MBidKeywordRules { RuleMode = ERuleMode.UseSelfRule }, new List<SqlWhere>
                        {
                            new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() }
                        });
                }
                BBidFolder.ResetMFolderMemory(dbKey);
                DialogResult = true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("保存文件夹", ex);
            }
        }
    }

    /// <summary>
    /// 把关键词移到选中的出价文件夹。CheckBox_UseRule 勾上时关键词改用文件夹的规则，否则用自己的规则。
    /// 确定后 SelectedFolderName、BackupUuid 为所选文件夹的名称与 id，DialogResult 为 true。
    /// </summary>
    public class BidFolderSelecter : PopupWindow
    {
        private readonly DBKey dbKey;
        private readonly List<long> keywordIds;
        private readonly ListBox ListBox_Folder = new ListBox { Height = 260, Width = 280, DisplayMemberPath = "Value", Margin = new Thickness(0, 0, 0, 8) };
        private readonly Label Lable_ErrorTs = new Label { Foreground = System.Windows.Media.Brushes.Red };

        public readonly CheckBox CheckBox_UseRule = new CheckBox { Content = "关键词使用文件夹的规则", IsChecked = true, Margin = new Thickness(0, 0, 0, 8) };

        public string SelectedFolderName { get; private set; }

        public string BackupUuid { get; private set; }

        public BidFolderSelecter(DBKey dbkey, List<long> keywordIds)
        {
            dbKey = dbkey;
            this.keywordIds = keywordIds ?? new List<long>();
            Title = "移动到文件夹";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new Label { Content = "选择文件夹：" });
            ListBox_Folder.ItemsSource = BBidFolder.GetMFolderAllMemory(dbKey);
            panel.Children.Add(ListBox_Folder);
            panel.Children.Add(CheckBox_UseRule);
            panel.Children.Add(Lable_ErrorTs);
            panel.Children.Add(BidFolderEditor.OkCancelButtons(Save));
            Content = panel;
        }

        private void Save()
        {
            try
            {
                KeyValue folder = ListBox_Folder.SelectedItem as KeyValue;
                if (folder == null)
                {
                    Lable_ErrorTs.Content = "请选择文件夹";
                    return;
                }
                string uuid = Convert.ToString(folder.Key);
                if (!BBidFolder.UpdateBidFolder(dbKey, uuid, keywordIds))
                {
                    Lable_ErrorTs.Content = "移动失败";
                    return;
                }
                if (CheckBox_UseRule.IsChecked != true)
                    BBidKeywordRulesBase.Update(dbKey, new MBidKeywordRules { RuleMode = ERuleMode.UseSelfRule }, new List<SqlWhere>
                    {
                        new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() }
                    });
                SelectedFolderName = Convert.ToString(folder.Value);
                BackupUuid = uuid;
                DialogResult = true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("移动到文件夹", ex);
            }
        }
    }
}
