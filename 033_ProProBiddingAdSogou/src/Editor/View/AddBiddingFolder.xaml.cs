/*
 * Collects a folder name in a dialog, checks it, and fills the caller's MFolder with a new id, the
 * trimmed name, the Sogou network type and current timestamps. Setting DialogResult true tells the
 * caller to read the filled object; Cancel closes without changing it.
 */
using Pro.Common;
using MelriRio;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProjectInterfaces;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProBiddingAd.Sogou.Editor.View
{
    /// <summary>
    /// 新增溢价文件夹
    /// </summary>
    public partial class AddBiddingFolder : FixedWindow
    {
        /// <summary>
        /// The constructor replaces this instance with the caller's folder.
        /// </summary>
        private MFolder myFolder = new MFolder();
        private DBKey _key = new DBKey { Type = DBType.SOUGOU_BIDDING };
        public AddBiddingFolder(MFolder mFolder)
        {
            this.InitializeComponent();

            // The reference is kept, so Submit's changes reach the caller's object.
            this.myFolder = mFolder;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.Btn_Cancel.Click += new RoutedEventHandler(Btn_Cancel_Click);
            this.Btn_Submit.Click += new RoutedEventHandler(Btn_Submit_Click);
        }

        #region 提交
        /// <summary>
        /// 提交
        /// </summary>
        private void Btn_Submit_Click(object sender, RoutedEventArgs e)
        {
            #region 验证
            if (this.TBox_PriceFolder.TextLength > this.TBox_PriceFolder.TextMaxLength)
            {
                MessageDialog.Show("文件夹名称超出字符数限制,请重新输入！", "提示");
                this.TBox_PriceFolder.Focus();
                return;
            }
            // Whitespace-only input such as "   " trims to length 0 and is rejected.
            if (this.TBox_PriceFolder.Text.Trim().Length <= 0)
            {
                MessageDialog.Show("请输入文件夹名称！", "提示");
                this.TBox_PriceFolder.Focus();
                return;
            }
            #endregion

            this.myFolder.Folderuuid = MyTools.NewGuid();
            // The folder starts with no server id and account 0.
            this.myFolder.Serverid = string.Empty;
            this.myFolder.Accountid = 0;
            this.myFolder.Name = this.TBox_PriceFolder.Text.Trim();
            // The key's type is cast to long and stored as the network.
            this.myFolder.Network = (long)this._key.Type;
            this.myFolder.Pause = 0;
            this.myFolder.CreateTime = DateTime.Now;
            this.myFolder.UpdateTime = DateTime.Now;
            // With ShowDialog, this also closes the window.
            DialogResult = true; //关闭窗口
        }
        #endregion

        #region 取消
        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult stays unset, so the folder is left unfilled.
            this.Close();
        }
        #endregion
    }
}
