/*
 * Renames a bidding folder. The current name is shown on Loaded. On submit the name is checked for
 * length, non-empty and uniqueness, then saved through BFolder.Update under the SogouBidding key.
 * The name and update time are written onto the passed-in folder before the uniqueness check, so a
 * rejected name stays on that object.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Pro.Bll.Bidding;
using MelriRio;
using MelriRio.Controls;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Enum;
using Pro.ProjectInterfaces;
using Pro.Log;

namespace Pro.ProBiddingAd.Sogou.Editor
{
    public partial class EditBiddingFolder : FixedWindow
    {
        private MFolder myFolder = new MFolder();

        private DBKey _key = new DBKey()
        {
            Type = DBType.SogouBidding
        };

        public EditBiddingFolder(MFolder mFolder)
        {
            this.InitializeComponent();

            myFolder = mFolder;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Btn_Cancel.Click += new RoutedEventHandler(Btn_Cancel_Click);
            Btn_Submit.Click += new RoutedEventHandler(Btn_Submit_Click);
            this.Loaded+=new RoutedEventHandler(EditBiddingFolder_Loaded);
        }
            
        private void EditBiddingFolder_Loaded(object sender, RoutedEventArgs e)
        {
            if (myFolder != null)
            {
                TBox_PriceFolder.Text = myFolder.Name;
            }
        }
        private void Btn_Submit_Click(object sender, RoutedEventArgs e)
        {
            // Checked before trimming, so leading and trailing spaces count toward the limit.
            if (TBox_PriceFolder.TextLength > TBox_PriceFolder.TextMaxLength)
            {
                MessageDialog.Show("文件夹名称超出字符数限制,请重新输入！", "提示");
                TBox_PriceFolder.Focus();
                return;
            }

            if (TBox_PriceFolder.Text.Trim().Length <= 0)
            {
                MessageDialog.Show("请输入文件夹名称！", "提示");
                TBox_PriceFolder.Focus();
                return;
            }
          
            // The trimmed name is used both for the duplicate check and for saving.
            myFolder.Name = TBox_PriceFolder.Text.Trim();
            myFolder.UpdateTime = DateTime.Now;

            // The folder's own uuid is passed with the name to the existence check.
            if (BFolder.IsExistFolderName(_key, myFolder.Name,myFolder.Folderuuid))
            {
                MessageDialog.Show("文件夹名称[" + myFolder.Name + "]已经存在，不能重名！", "提示");
                TBox_PriceFolder.Focus();
                return;
            }
            var tmp = new BFolder();
            // Saves the single edited folder as a one-item list.
            tmp.Update(_key, new List<MFolder>() { myFolder }, null);

            this.DialogResult = true;
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
