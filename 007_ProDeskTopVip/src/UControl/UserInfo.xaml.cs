/*
 * Loads the current user's details from the service when the control is shown, displays them in
 * labels and text boxes, and on Save sends the edited text-box values back, then reports success
 * or logs and shows the failure.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.DeskTopVip.UControl;
using Pro.ProjectInterfaces;

namespace Pro.DeskTopVip.UControl
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public partial class UserInfo : UserControlTemplate
    {
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserInfo()
        {
            // The named controls exist only after InitializeComponent, so the handlers are
            // attached after it.
            InitializeComponent();
            But_Save.Click += new RoutedEventHandler(But_Save_Click);
            this.Loaded += new RoutedEventHandler(UserInfo_Loaded);
        }


        void UserInfo_Loaded(object sender, RoutedEventArgs e)
        {
             WServices.UserInfo userInfo = new WServices.UserInfo();

             MyResultHeader mr = ServiceManage.GetUserInfo(out userInfo);
             // The fields keep their XAML defaults unless the call succeeds and returns an object.
             if (mr.Code == MyResultHeader.ErrorCode.Success && userInfo != null)
             {
                 // Mail and mobile go into Content, so they are shown but not edited; the other
                 // values fill editable text boxes.
                 TB_Mail.Content = userInfo.mail;
                 TB_Mobile.Content = userInfo.mobile;
                 TB_Adreess.Text = userInfo.address;
                 TB_Call.Text = userInfo.call;
                 TB_Company.Text = userInfo.company;
                 TB_Linkman.Text = userInfo.linkMan;
                 TB_WEBSITE.Text = userInfo.domain;
             }

        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void But_Save_Click(object sender, RoutedEventArgs e)
        {
            // Only the five text-box values are copied; mail and mobile are not set on this
            // object.
            WServices.UserInfo userInfo = new WServices.UserInfo();
            userInfo.address = TB_Adreess.Text;
            userInfo.call = TB_Call.Text;
            userInfo.company = TB_Company.Text;
            userInfo.linkMan = TB_Linkman.Text;
           
            userInfo.domain = TB_WEBSITE.Text; 

            MyResultHeader mr = ServiceManage.UpdateUserInfo(userInfo);
            if (mr.Code == MyResultHeader.ErrorCode.Success)
            {
                MelriRio.MessageDialog.Show("用户信息更新成功！", "提示");
               
            }
            else
            {
                // The log records both the message and the code, while the dialog shows only the
                // message.
                Pro.Log.MyLog.DeskTop.Print.Error("修改用户信息失败:" + mr.Message + "   " + mr.Code + "");

                MelriRio.MessageDialog.Show("修改用户信息失败:" + mr.Message + "", "提示" );
            }
        }

    }
}
