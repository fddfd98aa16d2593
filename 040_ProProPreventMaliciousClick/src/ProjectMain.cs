using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using Pro.ProjectInterfaces;
using Pro.ProPreventMaliciousClick.CenterGrid;
using Pro.RoutedProtocol;

namespace Pro.ProPreventMaliciousClick
{
    /// <summary>
    /// 防恶意点击模块：防护概况、防护设置、防护记录、访客管理四个页面。
    /// The pages share the account chosen on any of them (currentSelectedAccount) and switch to
    /// one another by page title (gotocontrol).
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        /// <summary>
        /// 各页面共用的当前账户
        /// </summary>
        public static ISettingItem currentSelectedAccount;

        /// <summary>
        /// 路由带来的账户 ID（防护概况打开时选中该账户）
        /// </summary>
        public static string accountID;

        /// <summary>
        /// 按页面标题切换页面
        /// </summary>
        public static goToDel gotocontrol;

        public ProjectMain()
        {
            setButton("But_PreventView", "防护概况", true, new PreventView(), null);
            setButton("But_PreventSet", "防护设置", true, new PreventSet(), null);
            setButton("But_PreventRecord", "防护记录", true, new PreventRecord(), null);
            setButton("But_PreventVisitorManage", "访客管理", true, new PreventVisitorManage(), null);
            gotocontrol = GoToControl;
        }

        /// <summary>
        /// Clicks the page's menu button, so the shell shows that page as if the user had.
        /// </summary>
        private void GoToControl(string controlName)
        {
            ButtonMenu button = ChildMenu().FirstOrDefault(b => b.Header == controlName);
            if (button != null)
            {
                button.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            }
        }

        public override PlatformType GetPlatformType()
        {
            return PlatformType.Baidu;
        }

        public ProjectType GetProjectType()
        {
            return ProjectType.ProPreventMaliciousClick;
        }

        public string GetProjectName()
        {
            return "ProPreventMaliciousClick";
        }

        public string GetProjectTitle()
        {
            return "防恶意点击";
        }

        /// <summary>
        /// A routed value names the account to show first.
        /// </summary>
        public ResultRouted ExecuteRouted(Routed routed)
        {
            if (routed != null && routed.Value != null)
            {
                accountID = routed.Value.ToString();
            }
            return null;
        }
    }
}
