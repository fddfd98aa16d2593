using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Pro.Common;
using Pro.RoutedProtocol;

namespace Pro.ProjectInterfaces
{
    /// <summary>
    /// A page of a project. It sees the accounts the shell handed the project (Settings), hears of
    /// their changes (SettingChanged_Event), reports its own changes (SettingChanging) and sends
    /// routed requests to the shell (Routed_Event).
    /// </summary>
    public class UserControlTemplate : UserControl
    {
        List<ISettingItem> settings = new List<ISettingItem>();
        SettingChanging_Event settingChanging;
        ProjectTemplate project;

        public event SettingChanged_Event SettingChanged_Event;

        /// <summary>
        /// The shell tells the page that one of its project's menu buttons was clicked.
        /// </summary>
        public event RoutedEventHandler ChildMenuClick_Event;

        /// <summary>
        /// The shell tells the page that the user left its project's menu.
        /// </summary>
        public event MelriRio.IsNullDelegate MenuLeaved_Event;

        public void RaiseChildMenuClick(object sender, RoutedEventArgs e)
        {
            if (ChildMenuClick_Event != null)
                ChildMenuClick_Event(sender, e);
        }

        public void RaiseMenuLeaved()
        {
            if (MenuLeaved_Event != null)
                MenuLeaved_Event();
        }

        public Routed_Event Routed_Event;

        public List<ISettingItem> Settings
        {
            get { return settings; }
        }

        /// <summary>
        /// The signed-in user's id, as the shell gave it to the project.
        /// </summary>
        public string CurrentUserId
        {
            get { return project == null ? null : project.CurrentUserId; }
        }

        /// <summary>
        /// Whether the project has an account to work on.
        /// </summary>
        public bool ProIsEnabled
        {
            get { return settings.Count > 0; }
        }

        /// <summary>
        /// The user's permission of the given project type: its value (JSON) read as T; null when
        /// the user has none.
        /// </summary>
        public T GetPermission<T>(ProjectType type) where T : class
        {
            IPermissionItem item = project == null ? null : project.Permissions.Find(p => p.Type == type);
            if (item == null || string.IsNullOrEmpty(item.Value))
                return null;
            return MyJson.Deserialize<T>(item.Value);
        }

        public void SettingChanging(ISettings iSettings)
        {
            if (settingChanging != null)
                settingChanging(iSettings);
        }

        internal void Attach(ProjectTemplate owner, List<ISettingItem> projectSettings, SettingChanging_Event changing, Routed_Event routed)
        {
            project = owner;
            settings = projectSettings;
            settingChanging = changing;
            Routed_Event = routed;
        }

        internal void RaiseSettingChanged(ISettings iSettings)
        {
            if (SettingChanged_Event != null)
                SettingChanged_Event(iSettings);
        }
    }

    /// <summary>
    /// A dialog window of a project, of a fixed size and kept out of the taskbar.
    /// </summary>
    public class FixedWindow : Window
    {
        const int GWL_STYLE = -16;
        const int WS_SYSMENU = 0x80000;

        [DllImport("user32.dll")]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        public FixedWindow()
        {
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            SourceInitialized += (s, e) => ApplyCloseButton();
        }

        bool isShowClose = true;

        /// <summary>
        /// Whether the window shows its close button (the system menu of the title bar).
        /// </summary>
        public bool IsShowClose
        {
            get { return isShowClose; }
            set { isShowClose = value; ApplyCloseButton(); }
        }

        void ApplyCloseButton()
        {
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            if (hwnd == IntPtr.Zero)
                return;
            int style = GetWindowLong(hwnd, GWL_STYLE);
            SetWindowLong(hwnd, GWL_STYLE, isShowClose ? style | WS_SYSMENU : style & ~WS_SYSMENU);
        }
    }

    /// <summary>
    /// A message box window of the shell.
    /// </summary>
    public class MessageWindow : FixedWindow
    {
    }
}
