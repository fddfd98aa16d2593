using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Pro.RoutedProtocol;

namespace Pro.ProjectInterfaces
{
    /// <summary>
    /// Raised by a project when it changes the user's accounts; the shell hands the change on to
    /// every project (InterfaceMain.Loading).
    /// </summary>
    public delegate void SettingChanging_Event(ISettings iSettings);

    /// <summary>
    /// Raised on a project's pages when the shell hands them a change of the accounts.
    /// </summary>
    public delegate void SettingChanged_Event(ISettings iSettings);

    /// <summary>
    /// What the shell calls on each project (plug-in).
    /// </summary>
    public interface InterfaceMain
    {
        string CurrentUserId { get; set; }
        ButtonMenu[] ChildMenu();
        void Loading(ISettings e);
        void Set_SettingChanging_Event(SettingChanging_Event e);
        void Set_Routed_Event(Routed_Event e);
        void Dispose();
        UserControl MainControl();
        ResultRouted ExecuteRouted(Routed routed);
        PlatformType GetPlatformType();
        ProjectType GetProjectType();
        string GetProjectName();
        string GetProjectTitle();
    }

    /// <summary>
    /// One button of a project in the shell's menu and the page it shows.
    /// </summary>
    public class ButtonMenu : Button
    {
        public string ID { get; set; }
        public string Header { get; set; }
        public bool IsNavigation { get; set; }
        public UserControl Control { get; set; }
        public BitmapImage DefaultImage { get; set; }
        public BitmapImage FocusImage { get; set; }
    }

    /// <summary>
    /// The common part of every project: its buttons and pages, the accounts the shell handed it,
    /// and the shell's handlers, which it passes on to its pages.
    /// </summary>
    public abstract class ProjectTemplate
    {
        readonly List<ButtonMenu> buttons = new List<ButtonMenu>();
        readonly List<ISettingItem> settings = new List<ISettingItem>();
        SettingChanging_Event settingChanging;
        Routed_Event routed;

        public string CurrentUserId { get; set; }

        /// <summary>
        /// The accounts the shell handed the project (its pages' Settings).
        /// </summary>
        protected List<ISettingItem> Accounts
        {
            get { return settings; }
        }

        /// <summary>
        /// The user's permissions, from the last change the shell handed over that had any.
        /// </summary>
        public List<IPermissionItem> Permissions { get; private set; } = new List<IPermissionItem>();

        /// <summary>
        /// Adds a button whose page is control; the first button with isNavigation set gives the
        /// project's main page.
        /// </summary>
        protected void setButton(string id, string header, bool isNavigation, UserControl control, BitmapImage defaultImage, BitmapImage focusImage = null)
        {
            buttons.Add(new ButtonMenu { ID = id, Header = header, IsNavigation = isNavigation, Control = control, DefaultImage = defaultImage, FocusImage = focusImage });
            UserControlTemplate page = control as UserControlTemplate;
            if (page != null)
                page.Attach(this, settings, OnSettingChanging, r => routed == null ? null : routed(r));
        }

        public ButtonMenu[] ChildMenu()
        {
            return buttons.ToArray();
        }

        public UserControl MainControl()
        {
            ButtonMenu main = buttons.FirstOrDefault(b => b.IsNavigation) ?? buttons.FirstOrDefault();
            return main == null ? null : main.Control;
        }

        /// <summary>
        /// Takes a change of the accounts from the shell and tells every page of it.
        /// </summary>
        public void Loading(ISettings e)
        {
            if (e == null)
                return;
            e.ApplyTo(settings);
            if (e.Permissions != null && e.Permissions.Count > 0)
                Permissions = e.Permissions;
            foreach (UserControlTemplate page in buttons.Select(b => b.Control).OfType<UserControlTemplate>())
                page.RaiseSettingChanged(e);
        }

        public void Set_SettingChanging_Event(SettingChanging_Event e)
        {
            settingChanging = e;
        }

        public void Set_Routed_Event(Routed_Event e)
        {
            routed = e;
        }

        public virtual void Dispose()
        {
            buttons.Clear();
            settings.Clear();
        }

        public abstract PlatformType GetPlatformType();

        /// <summary>
        /// A page's change goes to the shell, which hands it to every project; without a shell
        /// handler this project takes it itself.
        /// </summary>
        void OnSettingChanging(ISettings e)
        {
            if (settingChanging != null)
                settingChanging(e);
            else
                Loading(e);
        }
    }
}
