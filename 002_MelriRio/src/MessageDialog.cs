using System.Windows;
using System.Windows.Documents;

namespace MelriRio
{
    /// <summary>
    /// Shows a MessageTipDialog modally and returns the button that closed it. It may be called
    /// from any thread: the dialog always opens on the application's UI thread.
    /// </summary>
    public static class MessageDialog
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(null, messageBoxText, string.Empty, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return Show(null, messageBoxText, caption, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Show(null, messageBoxText, caption, button);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            return Show(owner, messageBoxText, string.Empty, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            return ShowDialog(owner, messageBoxText, caption, button, 0);
        }

        /// <summary>
        /// Shows formatted text (for example a Span with coloured runs) and the number of items
        /// the message concerns.
        /// </summary>
        public static MessageBoxResult Show(Window owner, Inline content, string caption, MessageBoxButton button, long count)
        {
            return ShowDialog(owner, content, caption, button, count);
        }

        private static MessageBoxResult ShowDialog(Window owner, object message, string caption, MessageBoxButton button, long count)
        {
            MessageBoxResult result = MessageBoxResult.None;
            ThreadContext.InvokeOnCheck(() =>
            {
                MessageTipDialog dialog = new MessageTipDialog(message, caption, button, count);
                SetOwner(dialog, owner);
                dialog.ShowDialog();
                result = dialog.Result;
            }, owner);
            return result;
        }

        /// <summary>
        /// The dialog is centred on the given owner, or on the main window when none is given;
        /// a window that is not shown cannot own it.
        /// </summary>
        internal static void SetOwner(Window dialog, Window owner)
        {
            if (owner == null && Application.Current != null && Application.Current.CheckAccess())
            {
                owner = Application.Current.MainWindow;
            }
            if (owner != null && owner != dialog && owner.IsVisible && owner.CheckAccess())
            {
                dialog.Owner = owner;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
    }
}
