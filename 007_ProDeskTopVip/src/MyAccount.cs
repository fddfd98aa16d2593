/*
 * Holds one static, application-wide settings instance that any code can read or replace.
 */
using System.Windows;
using Pro.ProjectInterfaces;
using Pro.DeskTopVip.MyClass;


namespace Pro.DeskTopVip
{
    /// <summary>
    /// 用来保存和检索应用程序设置的类。
    /// </summary>
    public class MyAccount
    {
        public static ISettings MySettings = new ISettings();//应用程序全局配置
    }
}
