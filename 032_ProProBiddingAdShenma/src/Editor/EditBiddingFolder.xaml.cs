/*
 * Lets the user rename one bidding folder in a modal window. The constructor keeps the folder and
 * wires the buttons, and on load the text box is filled with the folder's current name. On submit
 * the name is checked for length, emptiness and uniqueness in the Bidding database, then written
 * to the folder with the current time and saved through BFolder.Update. A successful save closes
 * the dialog with DialogResult true.
 */
using Pro.Bll.Bidding;
using MelriRio;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Pro.ProBiddingAd.Shenma.Editor
{
    public partial class EditBiddingFolder : FixedWindow
    {
        private MFolder myFolder;
        /// <summary>
        /// Both the duplicate-name lookup and the update use this same Bidding key, so they check
        /// and write one store.
        /// </summary>
        private DBKey _key = new DBKey() { Type = DBType.Bidding };

        public EditBiddingFolder(MFolder mFolder)
        {
            InitializeComponent();
            myFolder = mFolder;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Btn_Cancel.Click += Btn_Cancel_Click;
            Btn_Submit.Click += Btn_Submit_Click;
            this.Loaded += EditBiddingFolder_Loaded;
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
            // Length is checked on the raw text, so leading and trailing spaces count toward the
            // limit even though they are trimmed before saving.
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
            // The caller's folder object is changed here, before the duplicate check, so a name
            // rejected below remains on that object.
            myFolder.Name = TBox_PriceFolder.Text.Trim();
            myFolder.UpdateTime = DateTime.Now;
            if (BFolder.IsExistFolderName(_key, myFolder.Name, myFolder.Folderuuid))
            {
                MessageDialog.Show("文件夹名称[" + myFolder.Name + "]已经存在，不能重名！", "提示");
                TBox_PriceFolder.Focus();
                return;
            }
            BFolder folderBll = new BFolder();
            folderBll.Update(_key, new List<MFolder>() { myFolder }, null);
            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }

        private void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
