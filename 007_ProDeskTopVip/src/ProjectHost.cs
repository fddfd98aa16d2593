using System.Collections.Generic;
using System.Linq;
using Pro.Log;
using Pro.ProjectInterfaces;
using Pro.ProjectInterfaces.ManagerISettingItem;
using Pro.RoutedProtocol;

namespace Pro.DeskTopVip
{
    /// <summary>
    /// What the main window does with its modules, beneath the screen: it hands each the signed-in
    /// user, the user's accounts (MyAccount.MySettings) and the shell's handlers; a change of the
    /// accounts that one module makes is kept in the user's account database
    /// (ManagerISetting, which the modules read) and handed to every module; a routed request
    /// goes to the module that answers it.
    /// </summary>
    public class ProjectHost
    {
        private readonly List<InterfaceMain> projects = new List<InterfaceMain>();
        private string userIndex;

        public IList<InterfaceMain> Projects
        {
            get { return projects; }
        }

        /// <summary>
        /// Stores the user's accounts in the account database (dropping those the service no longer
        /// lists) and starts every module with them.
        /// </summary>
        public void Load(string userId, IEnumerable<InterfaceMain> modules)
        {
            userIndex = userId;
            ISettings all = new ISettings
            {
                AddItem = new List<ISettingItem>(MyAccount.MySettings.AddItem ?? new List<ISettingItem>()),
                Permissions = MyAccount.MySettings.Permissions
            };
            if (!string.IsNullOrEmpty(userIndex))
            {
                all.RemoveItem = ManagerISetting.GetList(userIndex).Where(old => !all.AddItem.Any(a => a.AccountID == old.AccountID)).ToList();
                ManagerISetting.Save(userIndex, all);
                all.RemoveItem = new List<ISettingItem>();
            }
            foreach (InterfaceMain project in modules)
            {
                project.CurrentUserId = userId;
                project.Set_SettingChanging_Event(SettingChanging);
                project.Set_Routed_Event(RoutedRequest);
                project.Loading(all);
                projects.Add(project);
            }
        }

        /// <summary>
        /// A module changed the accounts: keep the change and tell every module.
        /// </summary>
        public void SettingChanging(ISettings e)
        {
            if (e == null)
                return;
            if (!string.IsNullOrEmpty(userIndex))
                ManagerISetting.Save(userIndex, e);
            if (MyAccount.MySettings.AddItem == null)
                MyAccount.MySettings.AddItem = new List<ISettingItem>();
            e.ApplyTo(MyAccount.MySettings.AddItem);
            foreach (InterfaceMain project in projects)
            {
                try
                {
                    project.Loading(e);
                }
                catch (System.Exception ex)
                {
                    MyLog.DeskTop.Print.Error("模块处理账户变更失败:" + project.GetProjectName(), ex);
                }
            }
        }

        /// <summary>
        /// A routed request goes to the route registered for its target with RoutedManager, else to
        /// every module (each acts on the operations it knows); the answer is the route's, else
        /// the first successful one of a module.
        /// </summary>
        public ResultRouted RoutedRequest(Routed routed)
        {
            ResultRouted result = RoutedManager.Send(routed);
            if (result.State == ResultRouted.EState.Success)
                return result;
            foreach (InterfaceMain project in projects)
            {
                ResultRouted answer = project.ExecuteRouted(routed);
                if (answer != null && answer.State == ResultRouted.EState.Success && result.State != ResultRouted.EState.Success)
                    result = answer;
            }
            return result;
        }

        public void Dispose()
        {
            foreach (InterfaceMain project in projects)
                project.Dispose();
            projects.Clear();
        }
    }
}
