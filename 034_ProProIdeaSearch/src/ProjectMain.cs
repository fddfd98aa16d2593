using Pro.Common;
using Pro.ProIdeaSearch.Model;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;

namespace Pro.ProIdeaSearch
{
    /// <summary>
    /// 创意拓展模块：按关键词搜索同行创意，可换一批、导出
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        public ProjectMain()
        {
            setButton("But_IdeaSearch", "创意拓展", true, new MainControl(), null);
        }

        public override PlatformType GetPlatformType()
        {
            return PlatformType.Baidu;
        }

        public ProjectType GetProjectType()
        {
            return ProjectType.ProIdeaSearch;
        }

        public string GetProjectName()
        {
            return "ProIdeaSearch";
        }

        public string GetProjectTitle()
        {
            return "创意拓展";
        }

        /// <summary>
        /// LoadBaiduRouted (the search asks for a Baidu account to search with) answers the first
        /// Baidu account the shell handed the module, as the page reads it (AInfo as JSON); other
        /// requests fail.
        /// </summary>
        public ResultRouted ExecuteRouted(Routed routed)
        {
            ISettingItem item = routed.Operation == OperationType.LoadBaiduRouted ? Accounts.Find(a => a.Platform == PlatformType.Baidu) : null;
            if (item == null)
                return new ResultRouted { State = ResultRouted.EState.fail };
            return new ResultRouted { State = ResultRouted.EState.OK, Value = MyJson.SerializeObject(new AInfo { a = item.AccountName, p = item.AccountPassword, t = item.AccessToken }) };
        }
    }
}
