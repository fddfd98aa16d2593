/*
 * Turns user actions on the login form into public events and exposes the form's fields as
 * properties, so the host does all the work and the control does no checks of its own. Edits to
 * the user name, password and code all raise the one Event_TextChanged with this control as
 * sender. Choosing a saved name from the list raises Event_UserChanged instead. A refresh request
 * comes from either the refresh button or a click on the code label.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Pro.Launcher.Model;

namespace Pro.Launcher.Controls
{
    /// <summary>
    /// 用户登陆控件
    /// </summary>
    public partial class Login : UserControl
    {


        /// <summary>
        /// Raised by both the refresh button and a left click on the code label, so the host
        /// handles either the same way.
        /// </summary>
        public event RoutedEventHandler Event_RefreshImageCode;
        /// <summary>
        /// Raised by the login button with that button as sender, and by Return in
        /// UserControl_KeyDown with this control as sender and fresh empty args.
        /// </summary>
        public event RoutedEventHandler Event_Login;
        public event RoutedEventHandler Event_Login_Guest;
        public event RoutedEventHandler Event_FindPassword;
        public event RoutedEventHandler Event_Register;
        public event RoutedEventHandler Event_TextChanged;
        /// <summary>
        /// Passes on the combo box as sender with its SelectionChangedEventArgs, so the host can
        /// see the old and new items.
        /// </summary>
        public event RoutedEventHandler Event_UserChanged;
        /// <summary>
        /// Carries the entry to remove in UserDeleteEventArgs.User, read from the clicked button's
        /// Tag.
        /// </summary>
        public event UserDeleteEventHandler Event_UserDelete;
        #region 属性
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            // Reads Text rather than SelectedItem, so a name typed by hand that is not in the list
            // is returned too.
            get { return ComboBox_UserName.Text; }
            set { ComboBox_UserName.Text = value; }
        }
        /// <summary>
        /// 用户名下拉列表
        /// </summary>
        public List<string> UserSource
        {
            // Write-only. The list becomes the combo box's ItemsSource, and List raises no change
            // notices, so later edits to the same list do not show until a list is assigned again.
            set { ComboBox_UserName.ItemsSource = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get { return PasswordBox_Password.Password; }
            set { PasswordBox_Password.Password = value; }
        }

        /// <summary>
        /// 验证码
        /// </summary>
        public string ImageCode
        {
            // Read-only. The typed code is returned as entered, with no trimming.
            get { return TextBox_Code.Text; }
        }

        /// <summary>
        /// 验证码图片元码
        /// </summary>
        public BitmapImage ImageCodeSource
        {
            // Uses as, so an image source of any other kind reads back as null instead of
            // throwing.
            get { return (Image_VCode.ImageSource as BitmapImage); }
            set { Image_VCode.ImageSource = value; }
        }

        /// <summary>
        /// 记住密码选项
        /// </summary>
        public bool RemeberPassword
        {
            get { return CheckBox_RememberPwd.IsChecked.Value; }
            set { CheckBox_RememberPwd.IsChecked = value; }
        }

        /// <summary>
        /// 自动登录选项
        /// </summary>
        public bool AutoLogin
        {
            get { return CheckBox_AutoLogin.IsChecked.Value; }
            set { CheckBox_AutoLogin.IsChecked = value; }
        }
        #endregion

        public Login()
        {
            InitializeComponent();
            this.Label_Vcode.MouseLeftButtonDown += Label_Vcode_MouseLeftButtonDown;
            this.Button_Login.Click += Button_Login_Click;
            this.Button_FindPassword.Click += Button_FindPassword_Click;
            this.Button_Register.Click += Button_Register_Click;
            // Runs on every change to the code text.
            this.TextBox_Code.TextChanged += TextBox_Code_TextChanged;
            this.PasswordBox_Password.PasswordChanged += PasswordBox_Password_PasswordChanged;
            this.ComboBox_UserName.SelectionChanged += ComboBox_UserName_SelectionChanged;
            this.Loaded += Login_Loaded;
            Button_Refresh.Click += Button_Refresh_Click;
            // AddHandler catches TextChanged bubbling up from the editable combo box's inner text
            // box, which ComboBox does not expose as its own event. Without it, typing a name
            // would not reach Event_TextChanged.
            this.ComboBox_UserName.AddHandler(TextBox.TextChangedEvent, new RoutedEventHandler(Text_Changed));
        }

        void ComboBox_UserName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Event_UserChanged != null)
                Event_UserChanged(sender,e);
        }

        void Button_Register_Click(object sender, RoutedEventArgs e)
        {
            if (Event_Register != null)
                Event_Register(sender, e);
        }

        void Button_FindPassword_Click(object sender, RoutedEventArgs e)
        {
            if (Event_FindPassword != null)
                Event_FindPassword(sender, e);
        }

        void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            if (Event_RefreshImageCode != null)
                Event_RefreshImageCode(sender, e);
        }

        /// <summary>
        /// Treats focus on the user name box as a text change, with this control as sender.
        /// </summary>
        void ComboBox_UserName_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Event_TextChanged != null)
                Event_TextChanged(this, e);
        }
        /// <summary>
        /// Like the other input handlers, it sends this control as sender rather than the inner
        /// box, so the host reads all fields through the properties.
        /// </summary>
        void Text_Changed(object sender, RoutedEventArgs e)
        {
            if (Event_TextChanged != null)
                Event_TextChanged(this, e);
        }
        /// <summary>
        /// PasswordChanged fires on each keystroke and also when Password is set from code.
        /// </summary>
        void PasswordBox_Password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (Event_TextChanged != null)
                Event_TextChanged(this, e);
        }
        void TextBox_Code_TextChanged(object sender, RoutedEventArgs e)
        {
            if (Event_TextChanged != null)
                Event_TextChanged(this, e);

        }

        /// <summary>
        /// Forwards a guest login request with the clicked element as sender.
        /// </summary>
        void Button_Guest_Click(object sender, RoutedEventArgs e)
        {
            if (Event_Login_Guest != null)
                Event_Login_Guest(sender, e);
        }

        void Login_Loaded(object sender, RoutedEventArgs e)
        {

        }

        void Button_Login_Click(object sender, RoutedEventArgs e)
        {
            if (Event_Login != null)
                Event_Login(sender, e);
        }
        void Label_Vcode_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            if (Event_RefreshImageCode != null)
                Event_RefreshImageCode(sender, e);
        }

        /// <summary>
        /// Return typed in any child bubbles up here and logs in, as the button does, but with this
        /// control as sender. Other keys are ignored.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (Event_Login != null)
                    Event_Login(this, new RoutedEventArgs());
            }
        }

        private void Button_User_Delete_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's Tag is read as an MUserTemp, and any other Tag value gives a
            // null User.
            var user = (sender as Button).Tag as MUserTemp;
            if (Event_UserDelete != null)
            {
                // The sender is the delete button, not this control.
                Event_UserDelete(sender, new UserDeleteEventArgs() {User = user});
            }
        }
    }

    /// <summary>
    /// Event data for Event_UserDelete. It adds only the user, and the parameterless constructor
    /// leaves RoutedEvent unset.
    /// </summary>
    public class UserDeleteEventArgs : RoutedEventArgs
    {
        private MUserTemp _user;

        public UserDeleteEventArgs()
        {
        }

        public MUserTemp User
        {
            get { return _user; }
            set { _user = value; }
        }
    }

    /// <summary>
    /// Typed handler so subscribers get User without a cast.
    /// </summary>
    public delegate void UserDeleteEventHandler(object sender, UserDeleteEventArgs args);
}
