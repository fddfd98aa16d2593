using System;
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
    /// goes to the module that it names.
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
        /// The module a request to the shell (DeskTopVip) names by its operation: a platform's
        /// bidding for an account. The station modules (BaiduStationByID, SogouStationDetailByID,
        /// QH360StationByID) and the 360 bidding module of QH360BiddingByID are not in the repo.
        /// </summary>
        private static readonly Dictionary<OperationType, ProjectType> shellOperations = new Dictionary<OperationType, ProjectType>
        {
            { OperationType.BaiduBiddingByID, ProjectType.ProBiddingAdBaidu },
            { OperationType.SogouBiddingDetailByID, ProjectType.ProSogou }
        };

        /// <summary>
        /// The module another request names by its navigation; GoTo and AssignNavigation name it
        /// by their value, a navigation's name ("账户管理").
        /// </summary>
        private static readonly Dictionary<NavigationType, ProjectType> navigations = new Dictionary<NavigationType, ProjectType>
        {
            { NavigationType.AccountManagement, ProjectType.Pro },
            { NavigationType.ProIdeaSearch, ProjectType.ProIdeaSearch }
        };

        /// <summary>
        /// The requests that go to a module: the main window shows it once it has answered.
        /// </summary>
        private static readonly OperationType[] jumps =
        {
            OperationType.BaiduBiddingByID, OperationType.SogouBiddingDetailByID, OperationType.Change, OperationType.InitPage, OperationType.Tab
        };

        /// <summary>
        /// Shows a module in the main window.
        /// </summary>
        public Action<InterfaceMain> Show;

        /// <summary>
        /// A routed request goes to the route registered for its target with RoutedManager, else to
        /// the module it names, whose answer it returns; one that names no module here fails.
        /// </summary>
        public ResultRouted RoutedRequest(Routed routed)
        {
            ResultRouted result = RoutedManager.Send(routed);
            if (result.State == ResultRouted.EState.Success)
                return result;
            ProjectType type;
            NavigationType navigation = routed.Navigation;
            if (navigation == NavigationType.GoTo || navigation == NavigationType.AssignNavigation)
                Enum.TryParse(routed.Value as string, out navigation);
            bool named = navigation == NavigationType.DeskTopVip ? shellOperations.TryGetValue(routed.Operation, out type) : navigations.TryGetValue(navigation, out type);
            InterfaceMain project = named ? projects.FirstOrDefault(p => p.GetProjectType() == type) : null;
            ResultRouted answer = project == null ? null : project.ExecuteRouted(routed);
            if (answer == null || answer.State != ResultRouted.EState.Success)
                return result;
            if (jumps.Contains(routed.Operation) && Show != null)
                Show(project);
            return answer;
        }

        public void Dispose()
        {
            foreach (InterfaceMain project in projects)
                project.Dispose();
            projects.Clear();
        }
    }
}
