/*
 * Renames an existing bidding folder. The constructor keeps the folder and wires up the buttons,
 * and Loaded fills the text box from the folder's name. Submit checks the name, writes it back to
 * the same MFolder object, checks for a duplicate name and saves through BFolder.Update, then
 * closes with DialogResult true.
 */
using System.Windows;
using Pro.Bll;
using Pro.Bll.Bidding;
using Pro.Common.Extensions;
using MelriRio;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Enum;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Baidu.Editor
{
	/// <summary>
	/// EditBiddingFolder.xaml 的交互逻辑
	/// </summary>
	public partial class EditBiddingFolder : FixedWindow
	{
        private MFolder myFolder;
        /// <summary>
        /// Every lookup and save in this window uses a Bidding-type key.
        /// </summary>
        private DBKey _key = new DBKey(){Type=DBType.Bidding};

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="mFolder">调价文件夹（编辑删除前传网来一个文件夹）</param>
        public EditBiddingFolder(MFolder mFolder)
		{
			this.InitializeComponent();

            this.myFolder = mFolder;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            this.Btn_Cancel.Click += new RoutedEventHandler(Btn_Cancel_Click);
            this.Btn_Submit.Click += new RoutedEventHandler(Btn_Submit_Click);
            this.Loaded +=new RoutedEventHandler(EditBiddingFolder_Loaded);
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditBiddingFolder_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.myFolder != null)
            {
                this.TBox_PriceFolder.Text = myFolder.Name;
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Btn_Submit_Click(object sender, RoutedEventArgs e)
        {
            // The length limit is checked before the blank check and uses the untrimmed text.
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
            // The caller's MFolder gets the trimmed name and the current time here, before the
            // duplicate check. A rejected name therefore stays on the object.
            this.myFolder.Name = this.TBox_PriceFolder.Text.Trim();
            this.myFolder.UpdateTime = System.DateTime.Now;

            // The folder's own uuid is passed along with the trimmed name.
            if(BFolder.IsExistFolderName(_key,this.myFolder.Name,this.myFolder.Folderuuid))
            {
                MessageDialog.Show(string.Format("文件夹名称[{0}]已经存在，不能重名！",this.myFolder.Name), "提示");
                this.TBox_PriceFolder.Focus();
                return;
            }
         
            BFolder bll = new BFolder();

            bll.Update(_key,new System.Collections.Generic.List<MFolder>() { this.myFolder },null);
            // Setting DialogResult closes a window opened with ShowDialog and returns true to the
            // caller.
            this.DialogResult = true;
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            this.Close();
        }
	}
}
