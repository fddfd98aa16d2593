/*
 * Registers this project as a navigable plugin and answers routed requests for it: the constructor
 * builds one MainWindow and hands it to setButton with default and focus images, the identity
 * methods return fixed values, and ExecuteRouted acts only on AssignOperateTime requests.
 */
using System;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Pro.Error;
using Pro.GallaLor.Common;

namespace Pro.GallaLor
{
    /// <summary>
    /// One MainWindow instance is created per ProjectMain, and the registered button displays it.
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        
        //账户体检界面
        private MainWindow aAccountControl = new MainWindow();

        //构造函数
        public ProjectMain()
        {
            //（1）账户体检按钮
            setButton("But_AccountPhysical",//随便写，至少要保证唯一
                            "账户体检",//显示名称
                            true,//是否导航按钮
                            aAccountControl,//改写为显示对应的控件
                            //第二个流畅页面的样式，默认样式资源，关注状态样式资源
                            new BitmapImage(new Uri("/Pro.Resources;component/PhysicalResource/png_physical_logon_default.png", UriKind.RelativeOrAbsolute)), //默认样式
                            new BitmapImage(new Uri("/Pro.Resources;component/PhysicalResource/png_physical_logon_focus.png", UriKind.RelativeOrAbsolute)));
 //获取焦点样式
        }

        #region 重写基类方法

        public override PlatformType GetPlatformType()
        {
            // The platform type is fixed and does not depend on any state.
            return PlatformType.SigleClient;
        }

        #endregion

        /// <summary>
        /// 获取项目类型
        /// </summary>
        public ProjectType GetProjectType()
        {
            return ProjectType.GallaLor;
        }

        /// <summary>
        /// 获取项目名称
        /// </summary>
        public string GetProjectName()
        {
            return "GallaLor";
        }

        /// <summary>
        /// 获取项目标题
        /// </summary>
        public string GetProjectTitle()
        {
            return "体检";
        }



        /// <summary>
        /// 重写接口类方法
        /// </summary>
        public ResultRouted ExecuteRouted(Routed routed)
        {
            //路由协议中所规定的值
            // tbi.Operation 代表要调用插件的功能
            OperationType tbi_Operation = routed.Operation;

            //tbi.Value 代表要传递的参数
            //操作一个人的身体体检数据结束跳转项目。
            if (tbi_Operation == OperationType.AssignOperateTime)
            {

                // The value must implement ISettingItem, or the cast throws InvalidCastException;
                // its OperateTime overwrites the one on the current item.
                MyClass.GetCurrentItem().OperateTime = ((ISettingItem)routed.Value).OperateTime;

            }

            // Null is returned for every operation, including unhandled ones, so callers get no
            // result object.
            return null;

        }



    }
}
