/*
 * Holds the login window and two login pages in static fields shared across the process. Each
 * getter returns whatever its setter last stored, or null before any set. GetPreviousPage and
 * SetPreviousPage read and write the field _mRegPage.
 */
using System.Windows;
using Jwsem.ClientShell;
using Jwsem.Login.Interface;

namespace App.LoginState
{
    class LoginSession
    {
        private static IWindow _mLoginWindow = null;

        private static IPage _mLoginPage = null;

        private static IPage _mRegPage = null;

        internal static IWindow GetCurrentWindow()
        {
            return _mLoginWindow;
        }

        internal static void SetCurrentWindow(IWindow window)
        {
            _mLoginWindow = window;
        }

        internal static IPage GetCurrentPage()
        {
            return _mLoginPage;
        }

        internal static void SetCurrentPage(IPage page)
        {
            _mLoginPage = page;
        }

        internal static IPage GetPreviousPage()
        {
            return _mRegPage;
        }

        internal static void SetPreviousPage(IPage page)
        {
            _mRegPage = page;
        }
    }
}
