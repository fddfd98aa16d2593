using System.Windows;

namespace Pro.PlatformSogou.Platform
{
    /// <summary>
    /// 精简（悬浮）形态的主窗口。它是主窗口时，登录窗口不以它为所有者。
    /// </summary>
    public class WindowQCool : Window
    {
    }
}
