/*
 * Plugs the account-management module in through InterfaceMain. Every interface member is
 * implemented explicitly and forwards to the ProjectTemplate base, so callers holding an
 * InterfaceMain reference reach the base behaviour. The constructor registers three menu buttons,
 * each with its page control and icon, and the remaining methods report fixed identity values such
 * as the platform, project type, name and title. Routed requests are answered with success without
 * being inspected.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Pro.DeskTopVip.AccountControl;
using Pro.DeskTopVip.UControl;

namespace Pro.DeskTopVip
{
    public class ProjectMainAccount : ProjectTemplate, InterfaceMain
    {
        /// <summary>
        /// Explicit implementations are reachable only through an InterfaceMain reference; each
        /// delegates to the base member of the same name.
        /// </summary>
        string InterfaceMain.CurrentUserId
        {
            get
            {
                return base.CurrentUserId;
            }
            set
            {
                base.CurrentUserId = value;
            }
        }

        ButtonMenu[] InterfaceMain.ChildMenu()
        {
            return base.ChildMenu();
        }

        void InterfaceMain.Loading(ISettings e)
        {
            base.Loading(e);
        }

        void InterfaceMain.Set_SettingChanging_Event(SettingChanging_Event e)
        {
            base.Set_SettingChanging_Event(e);
        }
        void InterfaceMain.Set_Routed_Event(Routed_Event e)
        {
            base.Set_Routed_Event(e);
        }
        void InterfaceMain.Dispose()
        {
            base.Dispose();
        }
        System.Windows.Controls.UserControl InterfaceMain.MainControl()
        {
            return base.MainControl();
        }

        /// <summary>
        /// Constant module identifier; neither the constructor nor the methods here read it.
        /// </summary>
        public const string ProjectID = "ProAccountManager";

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProjectMainAccount()
        {
            // Buttons are registered in this order; only the first passes true, and each page
            // control is created here at construction.
            base.setButton("账号管理", "AccountManager", true, new AccountManager(), new BitmapImage(new Uri("/Images/中心/用户.png", UriKind.RelativeOrAbsolute)));
            base.setButton("个人资料", "UserInfo", false, new UserInfo(), new BitmapImage(new Uri("/Images/中心/资料.png", UriKind.RelativeOrAbsolute)));
            base.setButton("安全中心", "SecurityCenter", false, new SecurityCenter(), new BitmapImage(new Uri("/Images/中心/安全.png", UriKind.RelativeOrAbsolute)));
        }

        /// <summary>
        /// 来自项目Routed的执行委托处理
        /// </summary>
        /// <returns></returns>
        public ResultRouted ExecuteRouted(Routed routed)
        {
            // The routed argument is ignored; every request gets a Success result.
            return new ResultRouted() { State = ResultRouted.EState.Success };
        }

        /// <summary>
        /// 平台类型
        /// </summary>
        /// <returns></returns>
        public override PlatformType GetPlatformType()
        {
           // Overrides the base; platform type and project type both report Pro.
           return PlatformType.Pro;
        }
        /// <summary>
        /// 项目的所有类型
        /// </summary>
        /// <returns></returns>
        public ProjectType GetProjectType()
        {
            return ProjectType.Pro;
        }
        /// <summary>
        /// 项目名称
        /// </summary>
        /// <returns></returns>
        public string GetProjectName()
        {
            return "我的账号";
        }

        /// <summary>
        /// 项目标题
        /// </summary>
        /// <returns></returns>
        public string GetProjectTitle()
        {
            return "我的账号-欢迎";
        }

    }
}
