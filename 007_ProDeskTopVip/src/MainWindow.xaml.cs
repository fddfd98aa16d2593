using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Pro.DeskTopVip.Properties;
using Pro.Log;
using Pro.ProjectInterfaces;

namespace Pro.DeskTopVip
{
    /// <summary>
    /// The shell's main window: one navigation button per module (ProjectRegistry); a module's
    /// button shows its child menu and its main page. SystemLogin opens it after sign-in and hides
    /// itself once it has loaded (CustomLoadedDelegate).
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly ProjectHost host = new ProjectHost();
        private InterfaceMain currentProject;

        /// <summary>
        /// Raised once the window has loaded.
        /// </summary>
        public event RoutedEventHandler CustomLoadedDelegate;

        public MainWindow()
        {
            InitializeComponent();
            this.Loaded += MainWindow_Loaded;
            this.Closing += MainWindow_Closing;
            this.btnAbout.Click += delegate { new About { Owner = this }.ShowDialog(); };
            host.Show = project => Dispatcher.Invoke(() => ShowProject(project));
        }

        /// <summary>
        /// Creates every module for the signed-in user and makes its navigation button; the first
        /// module is shown.
        /// </summary>
        public void LoadInterface(string userId)
        {
            Label_UserName.Content = GetAuthHeader.UserName;
            List<InterfaceMain> projects = new List<InterfaceMain>();
            foreach (InterfaceMain project in ProjectRegistry.CreateProjects())
            {
                projects.Add(project);
                Button button = new Button { Content = project.GetProjectTitle(), Margin = new Thickness(2), Tag = project };
                button.Click += (s, e) => ShowProject((InterfaceMain)((Button)s).Tag);
                spMenus.Children.Add(button);
            }
            host.Load(userId, projects);
            if (projects.Count > 0)
                ShowProject(projects[0]);
        }

        /// <summary>
        /// Shows a module: its child menu and main page. The pages of the module that is left hear
        /// MenuLeaved; a page whose menu button is clicked hears ChildMenuClick. A click the module
        /// raises on its own ButtonMenu (a page going to another) does what the menu button does.
        /// </summary>
        private void ShowProject(InterfaceMain project)
        {
            if (currentProject != null && currentProject != project)
            {
                foreach (ButtonMenu menu in currentProject.ChildMenu())
                {
                    UserControlTemplate page = menu.Control as UserControlTemplate;
                    if (page != null)
                        page.RaiseMenuLeaved();
                }
            }
            currentProject = project;
            spChildMenu.Children.Clear();
            foreach (ButtonMenu menu in project.ChildMenu())
            {
                Button button = new Button { Content = menu.Header, Margin = new Thickness(2), Tag = menu.Control };
                button.Click += ChildMenu_Click;
                spChildMenu.Children.Add(button);
                menu.Tag = menu.Control;
                menu.Click -= ChildMenu_Click;
                menu.Click += ChildMenu_Click;
            }
            ContentProject.Content = project.MainControl();
            Title = project.GetProjectTitle();
        }

        private void ChildMenu_Click(object sender, RoutedEventArgs e)
        {
            ContentProject.Content = ((Button)sender).Tag;
            UserControlTemplate page = ((Button)sender).Tag as UserControlTemplate;
            if (page != null)
                page.RaiseChildMenuClick(sender, e);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (CustomLoadedDelegate != null)
                CustomLoadedDelegate(this, e);
        }

        /// <summary>
        /// Asks what closing means when the user wants to be asked (Closing); minimizing keeps the
        /// program running, else it ends.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (Settings.Default.SettingTipsValue)
            {
                Operation.Closing closing = new Operation.Closing { Owner = this };
                if (closing.ShowDialog() != true)
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (Settings.Default.SettingMinimizeValue && !Settings.Default.SettingExitValue)
            {
                e.Cancel = true;
                WindowState = WindowState.Minimized;
                return;
            }
            try
            {
                host.Dispose();
            }
            catch (Exception ex)
            {
                MyLog.DeskTop.Print.Error("关闭模块失败", ex);
            }
            Application.Current.Shutdown();
        }
    }
}
