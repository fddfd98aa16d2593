/*
 * Dialog that renames a bidding folder. When it loads, it shows the folder's current name. On
 * submit, it checks the edited name, rejects a name already used in the bidding store, then saves
 * through BFolder and closes with a true dialog result. The constructor's folder object is edited
 * in place, so the caller sees the new name and update time. Cancel only closes, leaving the
 * dialog result unset.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

using MelriRio;
using Pro.Model;
using MelriRio.Controls;
using Pro.ProjectInterfaces;
using Pro.Model.Bidding;
using Pro.Bll;
using Pro.Bll.Bidding;
using Pro.Common;
using Pro.Model.Enum;


namespace Pro.ProBiddingAd.QH360.Editor
{
    /// <summary>
    /// EditBiddingFolder.xaml 的交互逻辑
    /// </summary>
    public partial class EditBiddingFolder : FixedWindow
    {
        MFolder myFolder = new MFolder();

        /// <summary>
        /// Points both the duplicate-name check and the save at the bidding database type.
        /// </summary>
        DBKey _key = new DBKey { Type = DBType.Bidding };


        /// <summary>
        /// 编辑竞价文件夹界面
        /// </summary>
        public EditBiddingFolder(MFolder mFolder)
        {
            InitializeComponent();
            this.myFolder = mFolder;
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            Btn_Cancel.Click += new RoutedEventHandler(Btn_Cancel_Click);
            Btn_Submit.Click += new RoutedEventHandler(Btn_Submit_Click);
            this.Loaded += new System.Windows.RoutedEventHandler(EditBiddingFolder_Loaded);
        }

        void EditBiddingFolder_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // A null folder leaves the text box empty.
            if (this.myFolder != null)
            {
                this.TBox_PriceFolder.Text = myFolder.Name;
            }
        }

        /// <summary>
        /// 确定，新增或者编辑文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Btn_Submit_Click(object sender, RoutedEventArgs e)
        {
            // The length limit is checked before the blank check, so an over-long name is reported
            // first.
            if (this.TBox_PriceFolder.TextLength > this.TBox_PriceFolder.TextMaxLength)
            {
                MessageDialog.Show("文件夹名称超出字符数限制,请重新输入！", "提示");
                this.TBox_PriceFolder.Focus();
                return;
            }
            if (this.TBox_PriceFolder.Text.Trim().Length <= 0)
            {
                MessageDialog.Show("请输入文件夹名称！", "提示");
                this.TBox_PriceFolder.Focus();
                return;
            }
            // The name is trimmed before it is saved and before the duplicate check, so "  Ads  "
            // is stored and compared as "Ads".
            myFolder.Name = this.TBox_PriceFolder.Text.Trim();
            myFolder.UpdateTime = DateTime.Now;
            // The folder's own id is passed along with the name. When the lookup returns true,
            // nothing is saved and the window stays open.
            if (BFolder.IsExistFolderName(_key, myFolder.Name, myFolder.Folderuuid))
            {
                MessageDialog.Show("文件夹名称[" + myFolder.Name + "]已经存在，不能重名！", "提示");
                this.TBox_PriceFolder.Focus();
                return;
            }
            BFolder folderBll = new BFolder();
            folderBll.Update(_key, new List<MFolder> { myFolder }, null);
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;

        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
