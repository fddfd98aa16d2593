/*
 * A WPF delete-confirmation popup with online and local checkboxes, in two modes: deleting a named
 * folder, or deleting a count of items from the material library. Both parameterised constructors
 * hide StackPanel_Display and wire the Save and Cancel buttons to the handlers below. Save copies
 * the checkbox states into OnLineChecked and LocalChecked, which the caller reads afterwards. The
 * dialog closes with DialogResult true only if at least one box is ticked.
 */
using Pro.BidQH360.Client.ExControls.Windows;

using System.Windows;
using System.Windows.Controls;


namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// DeleteFolderTip.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteFolderTip : PopupWindow
    {
        /// <summary>
        /// 在线删除
        /// </summary>
        public bool? OnLineChecked;
        /// <summary>
        /// 本地删除
        /// </summary>
        public bool? LocalChecked;
        /// <summary>
        /// 点击删除文件夹
        /// </summary>
        public DeleteFolderTip()
        {
            InitializeComponent();
        }
        public DeleteFolderTip(string folderid, string name)
        {
            InitializeComponent();
            Title = "删除提示";

            // The online option is disabled when HaveFile reports no file for this folder id under
            // YunType.
            if (!SetMainManager.HaveFile(FolderBackupHelper.YunType, folderid,true))
            {
                CheckBox_Line.IsEnabled = false;
            }


            StackPanel_Display.Visibility = Visibility.Collapsed;

            this.Button_Save.Click += this.Button_Backup_Click;
            this.Button_Cancle.Click += this.Button_Cancle_Click;
            Text_FolderName.Text = name;
        }

        /// <summary>
        /// 删除素材
        /// </summary>
        public DeleteFolderTip(int count)
        {
            InitializeComponent();
            Title = "删除提示";
            StackPanel_Display.Visibility = Visibility.Collapsed;
            // In this mode the count is shown in the folder-name text block, with the extra tip
            // line made visible.
            TextBlock_Tip.Text = "确定从素材库删除";
            Text_FolderName.Text = count.ToString();
            TextBlock_Tip1.Visibility = Visibility.Visible;
            this.Button_Save.Click += this.Button_Backup_Click;
            this.Button_Cancle.Click += this.Button_Cancle_Click;

        }


        void Button_Cancle_Click(object a, RoutedEventArgs b)
        {
            // Closes without setting DialogResult, so both public fields keep whatever they held
            // before.
            this.Close();
            return;
        }
        void Button_Backup_Click(object a, RoutedEventArgs b)
        {
            // Both fields are stored before validation, so a rejected attempt still overwrites
            // them.
            OnLineChecked = CheckBox_Line.IsChecked;
            LocalChecked = CheckBox_Loc.IsChecked;
            // IsChecked is bool?, so comparing with true treats a null state as unchecked.
            if (CheckBox_Line.IsChecked == true || CheckBox_Loc.IsChecked == true)
            {
                this.DialogResult = true;
                this.Close();
            }
            else

                Lable_ErrorTs.Content = "请至少选择一个选项";
        }

        private void CheckBox_Line_Checked(object sender, RoutedEventArgs e)
        {
            // Clears the "select at least one option" message once a box is ticked.
            Lable_ErrorTs.Content = string.Empty;
        }
    }
}
