/*
 * Provides a password-change panel whose three password boxes show a hint through their Tag while
 * empty. The constructor sets each box's first hint, wires one shared PasswordChanged handler to
 * all three boxes, and wires the save click. Saving runs its checks in a fixed order. Each failing
 * check shows a message, focuses a box and returns, so only the first failure is reported.
 * ServiceManage.UpdateUserPassword is called only when every check passes.
 */
using System.Windows;
using System.Windows.Controls;


namespace Pro.DeskTopVip.UControl
{
    /// <summary>
    /// SecurityCenter.xaml 的交互逻辑
    /// </summary>
    public partial class SecurityCenter : Pro.ProjectInterfaces.UserControlTemplate
    {
        /// <summary>
        /// Hint strings shown through each PasswordBox's Tag; the constructor and the change
        /// handler both assign them, so the same hint reappears whenever a box is emptied.
        /// </summary>
        private const string tag1 = "请输入您的原始密码";
        private const string tag2 = "请输入您的新密码";
        private const string tag3 = "请确认输入密码";

        public  SecurityCenter()
            : base()
        {
            InitializeComponent();
            this.But_Save.Click += new RoutedEventHandler(But_Save_Click);

            this.TextBox_Passwordold.Tag = tag1;
            this.TextBox_Password.Tag = tag2;
            this.TextBox_Password2.Tag = tag3;


            this.TextBox_Passwordold.PasswordChanged += new RoutedEventHandler(textBox_password_PasswordChanged);
            this.TextBox_Password.PasswordChanged += new RoutedEventHandler(textBox_password_PasswordChanged);
            this.TextBox_Password2.PasswordChanged += new RoutedEventHandler(textBox_password_PasswordChanged);


        }


        /// <summary>
        /// One handler serves all three boxes and picks the hint by the control's Name, so a box
        /// with any other Name gets an empty hintText and its Tag is cleared instead of showing a
        /// hint.
        /// </summary>
        void textBox_password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox origin = (PasswordBox)sender;
            string hintText = string.Empty;
            switch (origin.Name)
            {
                case "TextBox_Passwordold":
                    hintText = tag1;
                    break;
                case "TextBox_Password":

                    hintText = tag2;
                    break;
                case "TextBox_Password2":

                    hintText = tag3;
                    break;
            }

            // An empty box gets its hint back; any input clears the Tag, e.g. typing one character
            // sets Tag to an empty string.
            if (origin.SecurePassword.Length == 0)
            {
                origin.Tag = hintText;
            }
            else
            {
                origin.Tag = string.Empty;
            }

        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void But_Save_Click(object sender, RoutedEventArgs e)
        {
            // Tag is never null here because the constructor and the change handler always assign
            // a string to it; once typing starts the Tag is empty, so the empty-password test is
            // what usually fails.
            if (this.TextBox_Passwordold.Password == this.TextBox_Passwordold.Tag.ToString()|| string.IsNullOrEmpty(this.TextBox_Passwordold.Password))
            {
                MelriRio.MessageDialog.Show("请填写原始密码!","提示", System.Windows.MessageBoxButton.OK);
                this.TextBox_Passwordold.Focus();
                return;
            }
            if (this.TextBox_Password.Password == this.TextBox_Password.Tag.ToString()|| string.IsNullOrEmpty(this.TextBox_Password.Password))
            {
                MelriRio.MessageDialog.Show("请填写新密码!","提示", System.Windows.MessageBoxButton.OK);
                this.TextBox_Password.Focus();
                return;
            }
            if (this.TextBox_Passwordold.Password == this.TextBox_Password.Tag.ToString())
            {

                MelriRio.MessageDialog.Show("原始密码不正确!","提示", System.Windows.MessageBoxButton.OK);
                this.TextBox_Password.Focus();
                return;
            }
            // Both bounds are inclusive: 6 and 16 characters pass, while 5 or 17 fail.
            if (this.TextBox_Password.Password.Length < 6||this.TextBox_Password.Password.Length>16)
            {
                MelriRio.MessageDialog.Show("密码长度必须在6-16位!","提示", System.Windows.MessageBoxButton.OK);
                this.TextBox_Password.Focus();
                return;
            }
            // The confirmation is checked after the length rule, so a short password that also
            // mismatches reports the length message.
            if (this.TextBox_Password.Password != this.TextBox_Password2.Password)
            {
                MelriRio.MessageDialog.Show("您两次输入的密码不一致,请重新输入!","提示", System.Windows.MessageBoxButton.OK);
                this.TextBox_Password2.Focus();
                return;
            }
           

            // Reached only when every check has passed; the result's Code picks the message, and
            // on failure its Message text is appended.
            MyResultHeader myresult = ServiceManage.UpdateUserPassword(this.TextBox_Passwordold.Password, this.TextBox_Password.Password);

            if (myresult.Code == MyResultHeader.ErrorCode.Success)
            {
                MelriRio.MessageDialog.Show("修改成功!","提示", System.Windows.MessageBoxButton.OK);
            }
            else
            {
                MelriRio.MessageDialog.Show("修改失败! 错误信息:" + myresult.Message,"提示", System.Windows.MessageBoxButton.OK);
            }
        }
    }
}
