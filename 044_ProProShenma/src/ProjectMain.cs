using Pro.Bll;
using Pro.ProjectInterfaces;
using Pro.ProShenma.Manager;
using Pro.RoutedProtocol;

namespace Pro.ProShenma
{
    /// <summary>
    /// The Shenma account editor module: one page (MainControl: the account tree, the grids of
    /// plans, groups, keywords ... with their editors, upload, download, import and export).
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        private readonly MainControl mainControl = new MainControl();

        public ProjectMain()
        {
            setButton("But_ProShenma", "神马推广", true, mainControl, null, null);
        }

        public override PlatformType GetPlatformType()
        {
            return PlatformType.Shenma;
        }

        public ProjectType GetProjectType()
        {
            return ProjectType.ShenmaBidding;
        }

        public string GetProjectName()
        {
            return "ProShenma";
        }

        public string GetProjectTitle()
        {
            return "神马推广";
        }

        /// <summary>
        /// LocationTree keeps the account to show (read when the page is next shown); a change
        /// of the accounts reloads the tree.
        /// </summary>
        public ResultRouted ExecuteRouted(Routed routed)
        {
            if (routed != null)
            {
                switch (routed.Operation)
                {
                    case OperationType.LocationTree:
                        ShenmaGlobal.RoutedArgs.Set(OperationType.LocationTree, routed.Value);
                        break;
                    case OperationType.UpdateAllSetting:
                    case OperationType.ReloadAllSetting:
                        if (MainManager.Main != null) MainManager.InitTreeData();
                        break;
                }
            }
            return new ResultRouted { State = ResultRouted.EState.OK };
        }
    }
}
