/*
 * Uses reflection to reach the private ActiveX browser object held by the WPF WebBrowser and sets
 * its Silent property. This hides or shows script error dialogs. The call does nothing when the
 * field does not exist or the browser object has not been created yet.
 */
using System.Reflection;
using System.Windows.Controls;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    public static class WebBrowserExtensions
    {
        /// <summary>
        /// 隐藏js错误
        /// </summary>
        /// <param name="webBrowser">编辑器</param>
        /// <param name="hide">是否隐藏错误信息</param>
        public static void SuppressScriptErrors(this WebBrowser webBrowser, bool hide)
        {
            FieldInfo field = typeof(WebBrowser).GetField("_axIWebBrowser2",
                                                          BindingFlags.Instance | BindingFlags.NonPublic);
            if (field == null) return;
            object ax = field.GetValue(webBrowser);
            if (ax == null) return;
            // Late-bound property set, since the ActiveX object's type is only known at runtime.
            ax.GetType().InvokeMember("Silent",
                                      BindingFlags.SetProperty,
                                      null,
                                      ax,
                                      new object[] { hide });
        }
    }
}
