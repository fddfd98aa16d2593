/*
 * Keeps the current window and page, plus the previous page, in shared static properties.
 */
using Jwsem.Login.Interface;

namespace Navigation
{
    internal class NavigationState
    {
        internal static IWindow CurrentWindow { get; set; }

        internal static IPage CurrentPage { get; set; }

        internal static IPage LastPage { get; set; }
    }
}
