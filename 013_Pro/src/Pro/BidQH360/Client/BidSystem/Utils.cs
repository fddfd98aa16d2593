/*
 * Walks up the WPF visual tree from a given element and returns the nearest element of the
 * requested type, checking the element itself first.
 */
using System.Windows;
using System.Windows.Media;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// 侧边栏公共接口
    /// </summary>
    static class Utils
    {
        /// <summary>
        /// 查找元素的父控件（根据类型）。
        /// </summary>
        /// <typeparam name="T">父控件类型。</typeparam>
        /// <param name="obj">控件。</param>
        /// <returns>返回父控件。</returns>
        public static T FindVisualParent<T>(DependencyObject obj) where T : class
        {
            // The loop ends with null when the root is passed without a match, because default(T)
            // of a class type is null.
            while (obj != null)
            {
                if (obj is T)
                    return obj as T;

                obj = VisualTreeHelper.GetParent(obj);
            }
            return default(T);
        }

    }
}
